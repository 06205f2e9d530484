using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

/// <summary>
/// Reads a table: a header row of field names, then one object per row, each public field of
/// that name set from its column. Lines starting with # are comments; a value may be quoted.
/// </summary>
public class CSVReader
{
	public static Array GetObects(Type type, string path)
	{
		// The tables ship beside the build, so a path is found from any working directory.
		if (!File.Exists(path))
			path = Path.Combine(AppContext.BaseDirectory, path);
		List<string[]> rows = new List<string[]>();
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Trim().Length > 0 && !line.StartsWith("#"))
				rows.Add(Split(line));
		}
		string[] header = rows[0];
		Array result = Array.CreateInstance(type, rows.Count - 1);
		for (int r = 1; r < rows.Count; r++)
		{
			object item = Activator.CreateInstance(type);
			for (int c = 0; c < header.Length && c < rows[r].Length; c++)
			{
				FieldInfo field = type.GetField(header[c].Trim());
				if (field != null)
					field.SetValue(item, Convert.ChangeType(rows[r][c], field.FieldType, CultureInfo.InvariantCulture));
			}
			result.SetValue(item, r - 1);
		}
		return result;
	}

	static string[] Split(string line)
	{
		List<string> cells = new List<string>();
		int i = 0;
		while (i <= line.Length)
		{
			string cell;
			if (i < line.Length && line[i] == '"')
			{
				int end = line.IndexOf('"', i + 1);
				cell = line.Substring(i + 1, end - i - 1);
				i = end + 2;
			}
			else
			{
				int end = line.IndexOf(',', i);
				if (end < 0)
					end = line.Length;
				cell = line.Substring(i, end - i);
				i = end + 1;
			}
			cells.Add(cell);
		}
		return cells.ToArray();
	}
}
