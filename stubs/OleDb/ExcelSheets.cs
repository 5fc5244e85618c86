// Stand-in for Jet's Excel driver (Extended Properties "Excel 8.0;HDR=Yes"): reads a workbook in the
// Excel stand-in's text format (a line "[[sheet name]]" starts a sheet, rows before it are "Sheet1";
// one line per row, cells separated by tabs) into a table "<sheet name>$" per sheet, the first row
// giving the column names (F1, F2, ... where empty), so "SELECT * FROM [Sheet$]" reads the sheet.
// As Jet does, a column whose cells are all numbers is Double, any other is text; empty cells are
// null and empty rows are left out (an empty sheet is no table).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace OleDbStandIn
{
	internal static class ExcelSheets
	{
		internal static void Load(string fileName, SqliteConnection connection)
		{
			Dictionary<string, List<string[]>> sheets = new Dictionary<string, List<string[]>>();
			List<string[]> rows = null;
			foreach (string line in File.ReadAllLines(fileName))
			{
				if (line.StartsWith("[[") && line.EndsWith("]]") && line.IndexOf('\t') < 0)
					sheets[line.Substring(2, line.Length - 4)] = rows = new List<string[]>();
				else if (line.Trim('\t') != "")
				{
					if (rows == null)
						sheets["Sheet1"] = rows = new List<string[]>();
					rows.Add(line.Split('\t'));
				}
			}
			foreach (KeyValuePair<string, List<string[]>> sheet in sheets.Where(s => s.Value.Count > 0))
				loadSheet(sheet.Key + "$", sheet.Value, connection);
		}

		private static void loadSheet(string table, List<string[]> rows, SqliteConnection connection)
		{
			int columns = rows.Select(r => Array.FindLastIndex(r, c => c != "") + 1).DefaultIfEmpty(0).Max();
			string[] names = new string[columns];
			bool[] numeric = new bool[columns];
			for (int c = 0; c < columns; c++)
			{
				names[c] = rows[0].Length > c && rows[0][c] != "" ? rows[0][c] : "F" + (c + 1);
				numeric[c] = rows.Skip(1).All(r => r.Length <= c || r[c] == "" || double.TryParse(r[c], NumberStyles.Float, CultureInfo.InvariantCulture, out _));
			}
			using (SqliteCommand create = new SqliteCommand("CREATE TABLE [" + table + "] (" +
				string.Join(", ", names.Select((n, c) => "[" + n + "] " + (numeric[c] ? "DOUBLE" : "TEXT"))) + ")", connection))
				create.ExecuteNonQuery();
			foreach (string[] row in rows.Skip(1))
			{
				using (SqliteCommand insert = new SqliteCommand("INSERT INTO [" + table + "] VALUES (" +
					string.Join(", ", names.Select((n, c) => "@p" + c)) + ")", connection))
				{
					for (int c = 0; c < columns; c++)
					{
						string cell = row.Length > c ? row[c] : "";
						insert.Parameters.AddWithValue("@p" + c, cell == "" ? DBNull.Value
							: numeric[c] ? (object)double.Parse(cell, NumberStyles.Float, CultureInfo.InvariantCulture) : cell);
					}
					insert.ExecuteNonQuery();
				}
			}
		}
	}
}
