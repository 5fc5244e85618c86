// Stand-in for Microsoft.Office.Interop.Excel Worksheet, Range and Font (Excel cannot be had here):
// only the members the code calls. A sheet keeps the values written into its cells; ranges are
// given as A1 references ("B3", "A1:D4") or by their corner cells (named ranges are not known).
// Paste takes the clipboard text, rows split at line breaks and cells at tabs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
	public class Worksheet
	{
		private readonly Workbook book;
		private string name;
		private Dictionary<(int row, int col), object> cells = new Dictionary<(int row, int col), object>();
		private int rows;

		internal Worksheet(Workbook book, string name)
		{
			this.book = book;
			this.name = name;
		}

		/// <summary>
		/// Throws when another sheet of the workbook has the name.
		/// </summary>
		public string Name
		{
			get { return name; }
			set
			{
				if (book.Sheets.List.Exists(s => s != this && string.Compare(s.name, value, true) == 0))
					throw new ArgumentException("Sheet name already in use: " + value);
				name = value;
			}
		}

		public XlSheetVisibility Visible { get; set; } = XlSheetVisibility.xlSheetVisible;

		public Range Cells => new Range(this, 1, 1, 1048576, 16384);

		public void Activate()
		{
			book.ActiveSheet = this;
			book.App.ActiveWorkbook = book;
		}

		public Range get_Range(object Cell1, object Cell2)
		{
			Range first = toRange(Cell1);
			if (Cell2 == null || Cell2 is Missing)
				return first;
			Range second = toRange(Cell2);
			return new Range(this, Math.Min(first.Row1, second.Row1), Math.Min(first.Col1, second.Col1),
				Math.Max(first.Row2, second.Row2), Math.Max(first.Col2, second.Col2));
		}

		/// <summary>
		/// Copies the sheet with its values after the given sheet, which may be in another
		/// workbook; the copy becomes that workbook's active sheet.
		/// </summary>
		public void Copy(object Before, object After)
		{
			Worksheet after = (Worksheet)After;
			Worksheet copy = after.book.Sheets.Add(name, after);
			copy.cells = new Dictionary<(int row, int col), object>(cells);
			copy.rows = rows;
			copy.Activate();
		}

		/// <summary>
		/// The chart objects (none) without an index; with one, a chart object that draws nowhere.
		/// </summary>
		public object ChartObjects(object Index)
		{
			if (Index is Missing)
				return new ChartObjects();
			return new ChartObject();
		}

		public void Paste(object Destination, object Link)
		{
			Range dest = (Range)Destination;
			string[] lines = System.Windows.Forms.Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string[] values = lines[i].Split('\t');
				for (int j = 0; j < values.Length; j++)
					Set(dest.Row1 + i, dest.Col1 + j, values[j]);
			}
		}

		internal object Get(int row, int col)
		{
			object value;
			cells.TryGetValue((row, col), out value);
			return value;
		}

		internal void Set(int row, int col, object value)
		{
			if (value == null || "".Equals(value))
				cells.Remove((row, col));
			else
				cells[(row, col)] = value;
		}

		internal void AddRow(string[] values)
		{
			rows++;
			for (int j = 0; j < values.Length; j++)
				Set(rows, j + 1, values[j]);
		}

		/// <summary>
		/// Moves the cells of columns col1 to col2 from row on by count rows (up when negative).
		/// </summary>
		internal void Shift(int row, int col1, int col2, int count)
		{
			Dictionary<(int row, int col), object> moved = new Dictionary<(int row, int col), object>();
			foreach (KeyValuePair<(int row, int col), object> cell in cells)
			{
				if (cell.Key.col >= col1 && cell.Key.col <= col2 && cell.Key.row >= row)
					moved[(cell.Key.row + count, cell.Key.col)] = cell.Value;
				else
					moved[cell.Key] = cell.Value;
			}
			cells = moved;
		}

		internal void WriteText(StringBuilder text)
		{
			text.Append("[[").Append(name).Append("]]\n");
			int lastRow = cells.Count == 0 ? 0 : cells.Keys.Max(c => c.row);
			for (int r = 1; r <= lastRow; r++)
			{
				int lastCol = cells.Keys.Where(c => c.row == r).Select(c => c.col).DefaultIfEmpty(0).Max();
				for (int c = 1; c <= lastCol; c++)
					text.Append(c > 1 ? "\t" : "").Append(Convert.ToString(Get(r, c), CultureInfo.InvariantCulture));
				text.Append('\n');
			}
		}

		private Range toRange(object cell)
		{
			if (cell is Range)
				return (Range)cell;
			string[] parts = ((string)cell).Replace("$", "").Split(':');
			int row1, col1, row2, col2;
			parseCell(parts[0], out row1, out col1);
			parseCell(parts[parts.Length - 1], out row2, out col2);
			return new Range(this, row1, col1, row2, col2);
		}

		private static void parseCell(string cell, out int row, out int col)
		{
			int i = 0;
			col = 0;
			for (; i < cell.Length && char.IsLetter(cell[i]); i++)
				col = col * 26 + char.ToUpperInvariant(cell[i]) - 'A' + 1;
			if (col == 0 || !int.TryParse(cell.Substring(i), out row) || row < 1)
				throw new ArgumentException("Not a cell reference: " + cell);
		}
	}

	public class Range
	{
		private readonly Worksheet sheet;
		internal readonly int Row1, Col1, Row2, Col2;

		internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
		{
			this.sheet = sheet;
			Row1 = row1;
			Col1 = col1;
			Row2 = row2;
			Col2 = col2;
		}

		/// <summary>
		/// The cell at the row and column counted from the range's first cell (from 1).
		/// </summary>
		public object this[object RowIndex, object ColumnIndex]
		{
			get
			{
				int row = Row1 + Convert.ToInt32(RowIndex) - 1;
				int col = Col1 + Convert.ToInt32(ColumnIndex) - 1;
				return new Range(sheet, row, col, row, col);
			}
		}

		/// <summary>
		/// The value of the first cell; setting it sets every cell of the range.
		/// </summary>
		public object Value2
		{
			get { return sheet.Get(Row1, Col1); }
			set
			{
				for (int r = Row1; r <= Row2; r++)
					for (int c = Col1; c <= Col2; c++)
						sheet.Set(r, c, value);
			}
		}

		public Font Font { get; } = new Font();

		/// <summary>
		/// Inserts empty cells in place of the range, moving the cells below down.
		/// </summary>
		public object Insert(object Shift)
		{
			sheet.Shift(Row1, Col1, Col2, Row2 - Row1 + 1);
			return true;
		}

		/// <summary>
		/// Deletes the cells of the range, moving the cells below up.
		/// </summary>
		public object Delete(object Shift)
		{
			Value2 = null;
			sheet.Shift(Row2 + 1, Col1, Col2, Row1 - Row2 - 1);
			return true;
		}
	}

	public class Font
	{
		public object Bold { get; set; }
	}
}
