// Stand-in for System.Data.OleDb.OleDbDataAdapter and OleDbCommandBuilder on SQLite: Fill,
// FillSchema, and Update with the INSERT commands the builder makes.
using System.Data;
using Mono.Data.Sqlite;

namespace OleDbStandIn
{
	public class OleDbDataAdapter
	{
		internal readonly SqliteDataAdapter Adapter;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			Adapter = new SqliteDataAdapter(selectCommandText, selectConnection.Sqlite);
		}

		public int Fill(DataTable dataTable) { return Adapter.Fill(dataTable); }
		public DataTable FillSchema(DataTable dataTable, SchemaType schemaType) { return Adapter.FillSchema(dataTable, schemaType); }
		public int Update(DataTable dataTable) { return Adapter.Update(dataTable); }
	}

	public class OleDbCommandBuilder
	{
		private readonly SqliteCommandBuilder builder;

		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			builder = new SqliteCommandBuilder(adapter.Adapter);
		}
	}
}
