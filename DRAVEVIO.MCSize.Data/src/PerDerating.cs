/*
 * Loads the Derating table into a list of Derating objects from either the MCSD or the transformer
 * database, depending on the product key passed to Load. Rows arrive sorted by DeratingType, Item
 * and Point. The same key is handed to each row's FillDBValues. Persistent keeps separate
 * instances for each product, so the two lists are cached apart.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerDerating
	{
		private HashList colDerating;
		private Persistent thePersistent;

		public PerDerating()
		{
		}
		public HashList ColDerating
		{
		    get { return colDerating; }
		    set { colDerating = value; }
		}
		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		internal ReturnType Load(string prod)
		{
			string	theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult;
            Derating theDerating = null;

            // Only "MCSD" and "Trafo" are accepted, matched case-sensitively. Any other value,
            // including null, falls to the default case and returns Fail before a connection is
            // requested.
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

			// Exec here and below signals a connection or query problem, which is distinct from
			// Fail for a bad product key. In both cases ColDerating keeps its previous value.
			if (theConnection is null) return ReturnType.Exec;

            theSQL = "SELECT * FROM [Derating] ORDER BY DeratingType, Item, Point";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }


            // The list is created only after a reader exists, so a successful load always replaces
            // the old list, even when the table has no rows.
            colDerating = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theDerating = new Derating();
                    theDerating.FillDBValues(theResult, prod);
                    colDerating.Add("", theDerating);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}
        
		internal void PerClose()
		{
			colDerating.Clear();
			colDerating = null;
		}

	}
}
