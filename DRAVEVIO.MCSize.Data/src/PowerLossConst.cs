/*
 * Holds one row of loss constants copied from an OleDb reader: Kfe, Kcr, r, the three IECH values
 * and a pole count. FillDBValues is internal, so only this assembly sets the values. The public
 * properties are read-only.
 */
using DRAVEVIO.MCSize.Globals;
using System.Data;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class PowerLossConst
	{
		#region Atributs
		float kfe;
		float kcr;
		float r;
		float iech1;
		float iech2;
		float iech3;
		int poles;
		#endregion

		#region Properties
		public float Kfe
		{
			get{ return kfe; }
		}

		public float Kcr
		{
			get{ return kcr; }
		}

		public float R
		{
			get{ return r; }
		}

		public int Poles
		{
			get{ return poles; }
		}

		public float IECH1
		{
			get{ return iech1; }
		}
		public float IECH2
		{
			get{ return iech2; }
		}
		public float IECH3
		{
			get{ return iech3; }
		}

		#endregion

		#region FillDBValues
		/// <summary>
		/// Reads the current row of r1, which the caller must already have advanced with Read.
		/// GetOrdinal throws if any named column is missing. A DBNull column becomes 0 instead of
		/// failing, and every completed call returns O.
		/// </summary>
		internal ReturnType FillDBValues(OleDbDataReader r1)
		{
			if(r1.IsDBNull(r1.GetOrdinal("Poles")))
			{
				poles = 0;
			}
			else
			{
				poles = r1.GetInt16(r1.GetOrdinal("Poles"));
			}

			if(r1.IsDBNull(r1.GetOrdinal("IECH1")))
			{
				iech1 = 0;
			}
			else
			{
				// The double is formatted as text and parsed back as a float. Every float column
				// below uses the same conversion.
				iech1 = float.Parse(r1.GetDouble(r1.GetOrdinal("IECH1")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("IECH2")))
			{
				iech2 = 0;
			}
			else
			{
				iech2 = float.Parse(r1.GetDouble(r1.GetOrdinal("IECH2")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("IECH3")))
			{
				iech3 = 0;
			}
			else
			{
				iech3 = float.Parse(r1.GetDouble(r1.GetOrdinal("IECH3")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("Kcr")))
			{
				kcr = 0;
			}
			else
			{
				kcr = float.Parse(r1.GetDouble(r1.GetOrdinal("Kcr")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("Kfe")))
			{
				kfe = 0;
			}
			else
			{
				kfe = float.Parse(r1.GetDouble(r1.GetOrdinal("Kfe")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("r")))
			{
				r = 0;
			}
			else
			{
				r = float.Parse(r1.GetDouble(r1.GetOrdinal("r")).ToString());
			}
			return ReturnType.O;
		}
		#endregion

		#region Constructor
		public PowerLossConst()
		{
		}
		#endregion
	}
}
