/*
 * Loads the General table into a list of General objects from either the MCSD or the transformer
 * database, chosen by a product key. Unlike the derating loader, the key only selects the
 * connection and is not passed on to the row objects. Persistent creates one instance per product,
 * and each caches its own list.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerGeneral
	{
		private Persistent thePersistent;
		private HashList colGeneral;

		public PerGeneral()
		{
		}
		public HashList ColGeneral
		{
		    get { return colGeneral; }
		    set { colGeneral = value; }
		}
		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		internal ReturnType Load(string prod)
		{
			string theSQL = "";
			PersistentDB theConnection = null;
			OleDbDataReader theResult;
            General theGeneral = null;

            // The match is case-sensitive. A null or unknown key returns Fail without opening
            // anything.
            switch (prod)
            {
                case "MCSD":
                    theConnection = thePersistent.ConnectionMCSD();
                    break;
                case "Trafo":
                    theConnection = thePersistent.ConnectionTrafo();
                    break;
                default:
                    return ReturnType.Fail;
            }

			// On Exec the previous ColGeneral value, possibly null, is kept, so a later lazy call
			// retries the load.
			if (theConnection is null) return ReturnType.Exec;

            theSQL = "SELECT * FROM [General]";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            // A fresh list replaces the old one only once the query has produced a reader. An
            // empty table gives an empty, non-null list.
            colGeneral = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theGeneral = new General();
                    theGeneral.FillDBValues(theResult);
                    colGeneral.Add("", theGeneral);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}

		/// <summary>
		/// Sets the list to null after clearing it, which forces a reload on next use.
		/// </summary>
		internal void PerClose()
		{
			colGeneral.Clear();
			colGeneral = null;
		}
	}
}
