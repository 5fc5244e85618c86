/*
 * Loads the planetary gearhead table into a list of Gearhead objects, using the gearhead
 * connection that Persistent provides rather than the MCSD one. ThePersistent must be set before
 * Load. ColGearheads remains null until a successful load, which is what the lazy accessors test.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	internal class PerGearhead
	{
		private Persistent thePersistent;
		private HashList colGearheads;

		internal PerGearhead()
		{
		}
		public HashList ColGearheads
		{
		    get { return colGearheads; }
		    set { colGearheads = value; }
		}
		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		/// <summary>
		/// A missing connection or reader returns Exec and leaves ColGearheads unchanged. Otherwise
		/// each row becomes one Gearhead, and the reader and connection are closed before returning
		/// Ok.
		/// </summary>
		internal ReturnType Load()
		{
			string theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult = null;
			Gearhead theGearhead = null;

            theConnection = thePersistent.ConnectionGearhead();
            if (theConnection is null) return ReturnType.Exec;

            theSQL = "Select * from [PlanetaryGearheads]";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            colGearheads = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theGearhead = new Gearhead();
                    theGearhead.FillDBValues(theResult);
                    colGearheads.Add("", theGearhead);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}
        
		/// <summary>
		/// Clears the list and sets it to null, so the next access reloads it.
		/// </summary>
		internal void PerClose()
		{
			colGearheads.Clear();
			colGearheads = null;
		}

	}
}
