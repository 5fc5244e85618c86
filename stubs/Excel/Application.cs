// Stand-in for Microsoft.Office.Interop.Excel _Application, Application, ApplicationClass and
// Workbooks (Excel cannot be had here): only the members the code calls. Workbooks.Open reads a
// workbook written as tab-separated text (see Workbook.cs); a workbook that is shown (application
// visible and not minimized) or printed is written to <temp folder>/<workbook name without
// extension>.txt.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// The application members (a class of their own, as in Excel, so that Application can have
	/// a member named Application).
	/// </summary>
	public abstract class _Application
	{
		private bool visible;
		private XlWindowState windowState = XlWindowState.xlNormal;

		internal _Application()
		{
			Workbooks = new Workbooks((Application)this);
		}

		public Workbooks Workbooks { get; private set; }

		public Workbook ActiveWorkbook { get; internal set; }

		public Application Application => (Application)this;

		public string Version => "12.0";

		public bool ScreenUpdating { get; set; } = true;

		public bool Visible
		{
			get { return visible; }
			set { visible = value; show(); }
		}

		public XlWindowState WindowState
		{
			get { return windowState; }
			set { windowState = value; show(); }
		}

		public void Quit()
		{
			while (Workbooks.Count > 0)
				Workbooks[1].Close(null, null, null);
		}

		private void show()
		{
			if (!visible || windowState == XlWindowState.xlMinimized)
				return;
			foreach (Workbook book in Workbooks.Books)
				book.WriteText(ShownFile(book), false);
		}

		internal static string ShownFile(Workbook book)
		{
			return Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(book.Name) + ".txt");
		}
	}

	public class Application : _Application
	{
	}

	public class ApplicationClass : Application
	{
	}

	public class Workbooks
	{
		private readonly Application app;
		internal readonly List<Workbook> Books = new List<Workbook>();

		internal Workbooks(Application app)
		{
			this.app = app;
		}

		public int Count => Books.Count;

		public Workbook this[object index] => Books[(int)index - 1];

		/// <summary>
		/// Opens the text workbook; only the file name is used. Backslashes are read as folder
		/// separators.
		/// </summary>
		public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
			object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
			object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
			object Converter = null, object AddToMru = null)
		{
			Workbook book = new Workbook(app, Filename.Replace('\\', Path.DirectorySeparatorChar));
			Books.Add(book);
			app.ActiveWorkbook = book;
			return book;
		}

		internal void Remove(Workbook book)
		{
			Books.Remove(book);
			if (app.ActiveWorkbook == book)
				app.ActiveWorkbook = Books.Count > 0 ? Books[Books.Count - 1] : null;
		}
	}
}
