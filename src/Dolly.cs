	/// <summary>
	/// Two enums: a mouse input choice, and one of five target values it may drive.
	/// </summary>
	public enum MouseCodeEnum
{
	None,
	ScrollWheel,
	X,
	Y
}

	public enum TargetEnum
{
	Height,
	Distance,
	PanX,
	PanY,
	Pivot
}
