// The spreadsheet importer's part: fills the data assets Entity_Pockle and Entity_Novel from the
// tab-separated sheets in data/ (header = field names, first column the row index; rows not listed
// are empty).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class DataLoader
{
	public static string Folder = Path.Combine(AppContext.BaseDirectory, "data");

	public static Entity_Pockle LoadPockle()
	{
		Entity_Pockle data = new Entity_Pockle();
		data.sheets.Add(new Entity_Pockle.Sheet { list = Rows<Entity_Pockle.Param>("Pockle.tsv") });
		return data;
	}

	public static Entity_Novel LoadNovel()
	{
		Entity_Novel data = new Entity_Novel();
		foreach (string sheet in new[] { "Tutorial", "Main", "Shop" })
			data.sheets.Add(new Entity_Novel.Sheet { list = Rows<Entity_Novel.Param>("Novel_" + sheet + ".tsv") });
		return data;
	}

	static List<T> Rows<T>(string file) where T : new()
	{
		string[] lines = File.ReadAllLines(Path.Combine(Folder, file));
		string[] header = lines[0].Split('\t');
		List<T> rows = new List<T>();
		foreach (string line in lines.Skip(1).Where(l => l.Length > 0))
		{
			string[] cells = line.Split('\t');
			int index = int.Parse(cells[0]);
			while (rows.Count <= index) rows.Add(new T());
			for (int c = 1; c < header.Length; c++)
			{
				FieldInfo field = typeof(T).GetField(header[c]);
				string value = c < cells.Length ? cells[c] : string.Empty;
				field.SetValue(rows[index], field.FieldType == typeof(int) ? (object)(value == string.Empty ? 0 : int.Parse(value)) : value);
			}
		}
		// A range may read one row past its last line, which is empty.
		for (int i = 0; i < 10; i++) rows.Add(new T());
		return rows;
	}
}
