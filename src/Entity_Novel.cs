using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story sheets, filled by the spreadsheet importer: 0 Tutorial, 1 Main, 2 Shop. A row whose
/// Method is set has TextManager call that method before its text.
/// </summary>
public class Entity_Novel : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param
	{
		public string Method = string.Empty;
		public string Name = string.Empty;
		public string Lang_Ja = string.Empty;
		public string Lang_En = string.Empty;
		public string Lang_Tw = string.Empty;
		public string Lang_Cn = string.Empty;
	}
}
