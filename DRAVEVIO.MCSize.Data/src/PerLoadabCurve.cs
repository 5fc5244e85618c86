/*
 * Loads the loadability curve table into a list of LoadabCurve objects from either the MCSD or the
 * transformer database, chosen by a product key. Rows come sorted by InuFamily, LoadabilityCurve
 * and MotorFamily. The backing field is public as well as the property, so the list can be
 * replaced from outside without going through Load.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerLoadabCurve
	{
		private Persistent thePersistent;
		public HashList colLoadabCurve;

		public PerLoadabCurve()
		{
		}
		public HashList ColLoadabCurve
		{
		    get { return colLoadabCurve; }
		    set { colLoadabCurve = value; }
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
            LoadabCurve theLoadability = null;

            // Exact, case-sensitive match. For example, "trafo" or null gives Fail with no
            // connection requested.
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

            // A missing connection or a null reader returns Exec and leaves colLoadabCurve
            // unchanged.
            if (theConnection is null) return ReturnType.Exec;

            theSQL = "SELECT * FROM [LoadabCurve] ORDER BY InuFamily, LoadabilityCurve, MotorFamily";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            // The new list replaces the old one as soon as a reader exists, so a table with no
            // rows yields an empty, non-null list.
            colLoadabCurve = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theLoadability = new LoadabCurve();
                    theLoadability.FillDBValues(theResult);
                    colLoadabCurve.Add("", theLoadability);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}

		/// <summary>
		/// Clears and nulls the list, so lazy accessors load it again.
		/// </summary>
		internal void PerClose()
		{
			colLoadabCurve.Clear();
			colLoadabCurve = null;
		}

	}
}
