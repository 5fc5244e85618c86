/*
 * Loads the two-winding transformer table from the transformer database into a list of
 * Trafo2winding objects, sorted by TransformerSn and then TrafoPrimVoltClass. Unlike the other
 * loaders here, ThePersistent has a public setter. The list itself is read-only from outside and
 * stays null until Load succeeds.
 */
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerTrafo2winding
	{
		private  HashList colTrafo2winding;
		private Persistent thePersistent;

		public  HashList ColTrafo2winding
		{
		    get { return colTrafo2winding; }
		}

		public Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		public PerTrafo2winding()
		{
		}

		/// <summary>
		/// Exec means no connection or no reader, and in both cases the list is left unchanged.
		/// Otherwise each row becomes one Trafo2winding object, and the reader is closed before the
		/// connection.
		/// </summary>
		internal  ReturnType Load()
		{
			string theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult;
            Trafo2winding theTrafo2winding = null;

            theConnection = thePersistent.ConnectionTrafo();
            if(theConnection is null) return ReturnType.Exec;

            theSQL = "SELECT * FROM [2-winding] ORDER BY TransformerSn,TrafoPrimVoltClass";
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            colTrafo2winding = new HashList();
            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theTrafo2winding = new Trafo2winding();
                    theTrafo2winding.FillDBValues(theResult);
                    colTrafo2winding.Add("", theTrafo2winding);
                }

            theResult.Close();

            theConnection.CloseConnection();

            return ReturnType.Ok;
		}
        /// <summary>
        /// Clears and nulls the list, so the next access loads it again.
        /// </summary>
        internal  void PerClose()
		{
			colTrafo2winding.Clear();
			colTrafo2winding = null;
		}

	}
}
