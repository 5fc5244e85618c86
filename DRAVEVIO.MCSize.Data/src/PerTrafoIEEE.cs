/*
 * Loads the IEEE two-winding transformer table from the transformer database into a list of
 * TrafoIEEE objects. The list is null until a successful Load, and only Load assigns it.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerTrafoIEEE
	{
		private HashList colTrafoIEEE;
		private Persistent thePersistent;

		internal  HashList ColTrafoIEEE
		{
		    get { return colTrafoIEEE; }
		}

		internal  Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		/// <summary>
		/// Failure to get a connection or a reader returns Exec and keeps the list unchanged.
		/// Success builds a new list, one object per row.
		/// </summary>
		internal  ReturnType Load()
		{
			string theSQL = "";
			PersistentDB theConnection = null;
			OleDbDataReader theResult;
			TrafoIEEE theTrafoIEEE = null;

			theConnection = thePersistent.ConnectionTrafo();
			if (theConnection is null) return ReturnType.Exec;

			theSQL = "Select * from [2-winding,IEE]";
			theResult = theConnection.ExecuteSQL(theSQL);
			if (theResult is null)
			{
				theConnection.CloseConnection();
				return ReturnType.Exec;
			}

			colTrafoIEEE = new HashList();
			if(theResult is object)
				while(theResult.Read() == true)
				{
					theTrafoIEEE = new TrafoIEEE();
					theTrafoIEEE.FillDBValues(theResult);
					colTrafoIEEE.Add("", theTrafoIEEE);
				}
        
			theResult.Close();

			theConnection.CloseConnection();
            
			return ReturnType.Ok;
		}
        
		/// <summary>
		/// Resets the list to null after clearing it, to force a reload.
		/// </summary>
		internal void PerClose()
		{
			colTrafoIEEE.Clear();
			colTrafoIEEE = null;
		}

	}
}
