/*
 * Loads the TauN table from the MCSD database into a list of ThermalConst objects, sorted by Poles
 * and then RtdPower. The list can only be set by Load and remains null until a load succeeds.
 * ThePersistent must be assigned beforehand, because the connection comes from it.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerThermalConst
	{
		private HashList colThermalconstant;
		private Persistent thePersistent;

		public PerThermalConst()
		{
		}

		internal  HashList ColThermalconstant
		{
		    get { return colThermalconstant; }
		}

		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		/// <summary>
		/// A missing connection or reader gives Exec and keeps the previous list. On success a new
		/// list replaces it, and both the reader and the connection are closed before Ok is
		/// returned.
		/// </summary>
		internal  ReturnType Load()
		{
			
			string theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult;
            ThermalConst theTNConstant = null;

            theConnection = thePersistent.ConnectionMCSD();
            if(theConnection is null) return ReturnType.Exec;

            theSQL = "Select * FROM [TauN] ORDER BY Poles, RtdPower";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            colThermalconstant = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theTNConstant = new ThermalConst();
                    theTNConstant.FillDBValues(theResult);
                    colThermalconstant.Add("", theTNConstant);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}

		/// <summary>
		/// Clears the list and sets it to null, so it is reloaded on next use.
		/// </summary>
		internal  void PerClose()
		{
			colThermalconstant.Clear();
			colThermalconstant = null;
		}

	}
}
