// Stand-in for Microsoft.Office.Interop.Excel Workbook and Sheets (Excel cannot be had here): only
// the members the code calls. A workbook file is tab-separated text, its sheets one after another,
// each starting with a line "[[sheet name]]"; then one line per row from row 1, cells from column A
// separated by tabs. Rows before any such line belong to a sheet "Sheet1".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
	public class Workbook
	{
		internal readonly Application App;

		internal Workbook(Application app, string fileName)
		{
			App = app;
			Name = Path.GetFileName(fileName);
			Sheets = new Sheets(this);
			Worksheet sheet = null;
			foreach (string line in File.ReadAllLines(fileName))
			{
				if (line.StartsWith("[[") && line.EndsWith("]]") && line.IndexOf('\t') < 0)
				{
					sheet = Sheets.Add(line.Substring(2, line.Length - 4), null);
					continue;
				}
				if (sheet == null)
					sheet = Sheets.Add("Sheet1", null);
				sheet.AddRow(line.Split('\t'));
			}
			if (sheet == null)
				sheet = Sheets.Add("Sheet1", null);
			ActiveSheet = Sheets[1];
		}

		internal string Name { get; private set; }

		public Sheets Sheets { get; private set; }

		public Sheets Worksheets => Sheets;

		public object ActiveSheet { get; internal set; }

		public bool Saved { get; set; }

		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
			App.Workbooks.Remove(this);
		}

		/// <summary>
		/// Prints to the file named in Application.ShownFile; hidden sheets are left out.
		/// </summary>
		public void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null,
			object ActivePrinter = null, object PrintToFile = null, object Collate = null, object PrToFileName = null)
		{
			WriteText(Application.ShownFile(this), false);
		}

		public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
			object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
			object AddToMru, object TextCodepage, object TextVisualLayout)
		{
			WriteText((string)Filename, true);
			Name = Path.GetFileName((string)Filename);
			Saved = true;
		}

		internal void WriteText(string fileName, bool hiddenToo)
		{
			StringBuilder text = new StringBuilder();
			foreach (Worksheet sheet in Sheets)
			{
				if (hiddenToo || sheet.Visible != XlSheetVisibility.xlSheetHidden)
					sheet.WriteText(text);
			}
			File.WriteAllText(fileName, text.ToString());
		}
	}

	public class Sheets : IEnumerable
	{
		private readonly Workbook book;
		internal readonly List<Worksheet> List = new List<Worksheet>();

		internal Sheets(Workbook book)
		{
			this.book = book;
		}

		public int Count => List.Count;

		/// <summary>
		/// A sheet by its number (from 1) or name; throws when there is none.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("_Default")]
		public object this[object index] => get_Item(index);

		public object get_Item(object index)
		{
			if (index is string)
				return List.Find(s => string.Compare(s.Name, (string)index, true) == 0) ?? throw new ArgumentException("No sheet " + index);
			return List[Convert.ToInt32(index, CultureInfo.InvariantCulture) - 1];
		}

		public IEnumerator GetEnumerator() => List.GetEnumerator();

		/// <summary>
		/// A new empty sheet after the given one (at the end when null), named uniquely.
		/// </summary>
		internal Worksheet Add(string name, Worksheet after)
		{
			string unique = name;
			for (int i = 2; List.Exists(s => string.Compare(s.Name, unique, true) == 0); i++)
				unique = name + " (" + i + ")";
			Worksheet sheet = new Worksheet(book, unique);
			List.Insert(after == null ? List.Count : List.IndexOf(after) + 1, sheet);
			return sheet;
		}
	}
}
