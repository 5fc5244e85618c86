/*
 * Loads the IEEE519 table into a collection of TrafoIEEE519 rows, and can release that collection
 * again. Load opens its connection through the shared Persistent object, so ThePersistent must be
 * set before Load is called. PerClose expects Load to have filled ColTrafoIEEE first.
 */
using DRAVEVIO.MCSize.Globals;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class PerTrafoIEEE
	{
		#region Atributs
		Persistent thePersistent;
		HashList colTrafoIEEE;
		#endregion

		#region Properties
		public HashList ColTrafoIEEE
		{
			get{ return colTrafoIEEE; }
			set{ colTrafoIEEE = value; }
		}

		internal Persistent ThePersistent
		{
			get{ return thePersistent; }
			set{ thePersistent = value; }
		}
		#endregion

		#region Metods Constructor
		public PerTrafoIEEE()
		{
		}
		#endregion

		#region Load
		internal ReturnType  Load()
		{
			string strSQL = "";
			PersistentDB db = null;
			OleDbDataReader r;
			TrafoIEEE519 coef = null;

			db = thePersistent.ConnectionTrafo();
			if(db == null) return ReturnType.RE;

			// Sorting by the ratio column and then by harmonic number fixes the read order in
			// which the rows are added below.
			strSQL = "SELECT * FROM [IEEE519] ORDER BY [Ishortcircuit/Iload],HarmonNo";
			r = db.ExecuteSQL(strSQL);
			if(r == null)
			{
				db.CloseConnection();
				return ReturnType.RE;
			}

			colTrafoIEEE = new HashList();	
            
			if (r != null)
			{
				while(r.Read())
				{
					coef = new TrafoIEEE519();
					coef.FillDBValues(r);
					colTrafoIEEE.Add("",coef);
				}
			}		
			r.Close();
			db.CloseConnection();
			return ReturnType.O;
		}

		internal void PerClose()
		{
			colTrafoIEEE.Clear();
			colTrafoIEEE = null;
		}
		#endregion
	}
}
