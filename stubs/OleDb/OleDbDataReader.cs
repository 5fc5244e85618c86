// Stand-in for System.Data.OleDb.OleDbDataReader over a SQLite reader, with the members the code
// calls. As in OleDb, GetOrdinal throws IndexOutOfRangeException for a column the row does not have.
using System;
using Mono.Data.Sqlite;

namespace OleDbStandIn
{
	public class OleDbDataReader
	{
		private readonly SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool HasRows { get { return reader.HasRows; } }
		public bool Read() { return reader.Read(); }
		public void Close() { reader.Close(); }

		public int GetOrdinal(string name)
		{
			int ordinal = reader.GetOrdinal(name);
			if (ordinal < 0)
				throw new IndexOutOfRangeException(name);
			return ordinal;
		}

		public bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
		public string GetString(int ordinal) { return reader.GetString(ordinal); }
		public short GetInt16(int ordinal) { return Convert.ToInt16(reader.GetValue(ordinal)); }
		public int GetInt32(int ordinal) { return Convert.ToInt32(reader.GetValue(ordinal)); }
		public float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
		public double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
		public bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
		public DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
		public string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
	}
}
