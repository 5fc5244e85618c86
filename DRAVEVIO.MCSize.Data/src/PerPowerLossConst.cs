/*
 * Loads the power-loss constants table from the MCSD database into a list of PowerLossConst
 * objects. The list has only a getter, so Load is the only place that sets it. It is null until
 * the first successful load, which the lazy accessor relies on.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerPowerLossConst
	{
		private HashList colPowerLossConst;
		private Persistent thePersistent;

		public PerPowerLossConst()
		{
		}
		internal  HashList ColPowerLossConst
		{
		    get { return colPowerLossConst; }
		}

		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		/// <summary>
		/// Returns Exec, with the list unchanged, if there is no connection or no reader. Otherwise
		/// it builds a new list with one object per row, closes the reader and then the connection,
		/// and returns Ok.
		/// </summary>
		internal  ReturnType Load()
		{
			string theSQL = "";
			PersistentDB theConnection = null;
			OleDbDataReader theResult;
			PowerLossConst thePLC = null;

            theConnection = thePersistent.ConnectionMCSD();
            if(theConnection is null) return ReturnType.Exec;

            theSQL = "SELECT * FROM [PowerLossConstants]";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            colPowerLossConst = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    thePLC = new PowerLossConst();
                    thePLC.FillDBValues(theResult);
                    colPowerLossConst.Add("", thePLC);
                }

            theResult.Close();

            theConnection.CloseConnection();
            
            return ReturnType.Ok;
		}

		/// <summary>
		/// Clears and nulls the list, so the next access reloads it.
		/// </summary>
		internal  void PerClose()
		{
			colPowerLossConst.Clear();
			colPowerLossConst = null;
		}

	}
}
