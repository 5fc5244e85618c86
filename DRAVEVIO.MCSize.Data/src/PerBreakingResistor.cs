/*
 * Reads the braking resistor table from the MCSD database into a list of BreakingResistor objects,
 * one per row, each filled from the current reader row. Load depends on ThePersistent for its
 * connection, so it must be assigned first. ColResistors is null until a successful load and is
 * replaced on each later successful one.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	internal class PerBreakingResistor
	{
		private Persistent thePersistent;
		private HashList colResistors;

		internal PerBreakingResistor()
		{
		}
		public HashList ColResistors
		{
		    get { return colResistors; }
		    set { colResistors = value; }
		}
		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		/// <summary>
		/// Every failure path returns Exec before the new list is created, so a failed call leaves
		/// ColResistors exactly as it was. The reader is closed before the connection, and both are
		/// closed before Ok is returned.
		/// </summary>
		internal ReturnType Load()
		{
			string theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult = null;
			BreakingResistor theBreakingResistor = null;

            theConnection = thePersistent.ConnectionMCSD();
            if (theConnection is null) return ReturnType.Exec;

            theSQL = "Select * from [BrakingResistors]";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            colResistors = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theBreakingResistor = new BreakingResistor();
                    theBreakingResistor.FillDBValues(theResult);
                    colResistors.Add("", theBreakingResistor);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}
        
		/// <summary>
		/// Resets the cache to null after clearing it, which makes the next lazy access load the
		/// table again.
		/// </summary>
		internal void PerClose()
		{
			colResistors.Clear();
			colResistors = null;
		}

	}
}
