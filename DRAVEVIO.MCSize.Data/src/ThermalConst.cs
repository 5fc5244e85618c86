/*
 * Holds a pole count, a rated power and a tauN value read from one database row. The properties
 * have public setters, so callers can also change the values after FillDBValues.
 */
using DRAVEVIO.MCSize.Globals;
using System.Data;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class ThermalConst
	{
		#region Attributs
		int poles;
		float power;
		float tauN;	
		#endregion

		#region Properties

		public int Poles
		{
			get{ return poles; }
			set{ poles = value; }
		}

		public float Power
		{
			get{ return power; }
			set{ power = value; }
		}

		public float TauN
		{
			get{ return tauN; }
			set{ tauN = value; }
		}
		#endregion

		#region Methods
		public void FillDBValues(OleDbDataReader r1)
		{
			if(r1.IsDBNull(r1.GetOrdinal("Poles")))
			{
				poles = 0;
			}
			else
			{
				poles = r1.GetInt16(r1.GetOrdinal("Poles"));
			}

			// The RtdPower column fills the Power property. A null leaves it at 0, as with the
			// other columns.
			if(r1.IsDBNull(r1.GetOrdinal("RtdPower")))
			{
				power = 0;
			}
			else
			{
				power = float.Parse(r1.GetDouble(r1.GetOrdinal("RtdPower")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("tauN")))
			{
				tauN = 0;
			}
			else
			{
				tauN = float.Parse(r1.GetDouble(r1.GetOrdinal("tauN")).ToString());
			}
		}
		#endregion
	}
}
