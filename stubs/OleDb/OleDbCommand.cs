// Stand-in for System.Data.OleDb.OleDbCommand on SQLite. Gives Jet's answers where the code relies
// on them: integers come back as Int32 (Jet has no 64-bit integer, so COUNT is Int32), and
// "DELETE * FROM" is accepted.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace OleDbStandIn
{
	public class OleDbCommand
	{
		private readonly SqliteCommand command;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			command = new SqliteCommand(Regex.Replace(cmdText, @"^\s*DELETE\s+\*\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase), connection.Sqlite);
		}

		public OleDbDataReader ExecuteReader()
		{
			try
			{
				return new OleDbDataReader(command.ExecuteReader());
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e);
			}
		}

		public object ExecuteScalar()
		{
			try
			{
				object result = command.ExecuteScalar();
				return result is long ? (object)checked((int)(long)result) : result;
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e);
			}
		}
	}
}
