/*
 * Loads every row of the external braking chopper table from the MCSD database into a list of
 * BreakingChopper objects, with each object filling itself from its reader row. The owning
 * Persistent must be assigned before Load, because Load gets its connection from it. ColChoppers
 * stays null until a load succeeds, so callers can treat null as "not loaded yet".
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	internal class PerBreakingChopper
	{
		private Persistent thePersistent;
		private HashList colChoppers;

		internal PerBreakingChopper()
		{
		}
		public HashList ColChoppers
		{
		    get { return colChoppers; }
		    set { colChoppers = value; }
		}
		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		/// <summary>
		/// Returns Exec without touching ColChoppers when no connection is available or the query
		/// gives no reader, so a later call can try again. On success it replaces any earlier list
		/// with a fresh one and closes the reader and the connection before returning Ok.
		/// </summary>
		internal ReturnType Load()
		{
			string theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult = null;
			BreakingChopper theBreakingChopper = null;

            theConnection = thePersistent.ConnectionMCSD();
            if (theConnection is null) return ReturnType.Exec;

            theSQL = "Select * from [ExternalBrakingChoppers]";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            colChoppers = new HashList();
            if (theResult is object)
                while (theResult.Read() ==true)
                {
                    theBreakingChopper = new BreakingChopper();
                    theBreakingChopper.FillDBValues(theResult);
                    colChoppers.Add("", theBreakingChopper);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}
        
		/// <summary>
		/// Empties and drops the list, so the next null check triggers a reload. It expects a
		/// loaded list, because Clear is called on the field as it is.
		/// </summary>
		internal void PerClose()
		{
			colChoppers.Clear();
			colChoppers = null;
		}

	}
}
