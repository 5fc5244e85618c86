// Stand-in for System.Data.OleDb.OleDbException: what the stand-in throws where OleDb would, with
// the SQLite error inside.
using System;
using System.Data.Common;

namespace OleDbStandIn
{
	public class OleDbException : DbException
	{
		internal OleDbException(Exception inner) : base(inner.Message, inner)
		{
		}
	}
}
