using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The creature sheet, filled by the spreadsheet importer. Row n is creature number n; row 0 is
/// unused.
/// </summary>
public class Entity_Pockle : ScriptableObject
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
		public int Heart;
		public string Name_Ja = string.Empty;
		public string Name_En = string.Empty;
		public string Caption_Ja = string.Empty;
		public string Caption_En = string.Empty;
		public string Caption_Tw = string.Empty;
		public string Caption_Cn = string.Empty;
	}
}
