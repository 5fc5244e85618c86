// Stand-in for System.Data.OleDb.OleDbConnection: opens, as SQLite, the file named after
// "Data Source=" (backslashes read as '/'); Provider and Jet OLEDB keys (System database) are ignored.
// With Extended Properties naming Excel (Jet's Excel driver), the data source is a workbook in the
// Excel stand-in's text format, read into an in-memory database (ExcelSheets.cs).
using System;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace OleDbStandIn
{
	public class OleDbConnection
	{
		internal readonly SqliteConnection Sqlite;
		private readonly string workbook;

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(JetTextCompare));
		}

		public OleDbConnection(string connectionString)
		{
			string dataSource = "";
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
					dataSource = part.Substring(eq + 1).Trim().Replace('\\', '/');
			}
			if (Regex.IsMatch(connectionString, @"Extended Properties\s*=\s*""?Excel", RegexOptions.IgnoreCase))
			{
				workbook = dataSource;
				dataSource = ":memory:";
			}
			Sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dataSource, FailIfMissing = true }.ToString());
		}

		public ConnectionState State
		{
			get { return Sqlite.State; }
		}

		public void Open()
		{
			try
			{
				Sqlite.Open();
				if (workbook != null)
					ExcelSheets.Load(workbook, Sqlite);
			}
			catch (Exception e)
			{
				throw new OleDbException(e);
			}
		}

		public void Close()
		{
			Sqlite.Close();
		}
	}

	/// <summary>
	/// Jet compares text without regard to case (=, &lt;&gt;, DISTINCT, ORDER BY); this replaces
	/// SQLite's default BINARY collation on every connection the stand-in opens.
	/// </summary>
	[SqliteFunction(Name = "BINARY", FuncType = FunctionType.Collation)]
	internal class JetTextCompare : SqliteFunction
	{
		public override int Compare(string param1, string param2)
		{
			return string.Compare(param1, param2, StringComparison.OrdinalIgnoreCase);
		}
	}
}
