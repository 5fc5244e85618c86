/*
 * Holds one row of the IEEE519 table: a distortion label, a pulse number, a harmonic number, the
 * Ishortcircuit/Iload value, a harmonics value and a total flag. PerTrafoIEEE.Load creates one
 * instance per row read and calls FillDBValues on it. After that the values can only be read.
 */
using DRAVEVIO.MCSize.Globals;
using System.Data;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class TrafoIEEE519
	{
		#region Attributs
		string distortion;
		int pulseNo;
		float harmonNo;
		float iShortCircuitIload;
		float harmonics;
		bool total;
		#endregion

		#region Properties
		public string Distortion
		{
			get{ return distortion;}
		}
		public int Pulsenumber
		{
			get{ return pulseNo;}
		}
		public float HarmonNo
		{
			get{ return harmonNo;}
		}
		public float IshortcircuitIload
		{
			get{ return iShortCircuitIload;}
		}
		public float Harmonics
		{
			get{ return harmonics;}
		}
		public bool Total
		{
			get{ return total;}
		}
		#endregion

		#region Constructor
		public TrafoIEEE519()
		{
		}
		#endregion

		#region FillDBValues
		/// <summary>
		/// Reads the row r1 is positioned on. Null text becomes string.Empty, null numbers become
		/// 0, and each double passes through text on its way to float.
		/// </summary>
		internal ReturnType FillDBValues(OleDbDataReader r1)
		{
			if(r1.IsDBNull(r1.GetOrdinal("Distortion")))
			{
				distortion = string.Empty;
			}
			else
			{
				distortion = r1.GetString(r1.GetOrdinal("Distortion")).ToString();
			}

			if(r1.IsDBNull(r1.GetOrdinal("Pulsenumber")))
			{
				pulseNo = 0;
			}
			else
			{
				pulseNo = r1.GetInt16(r1.GetOrdinal("Pulsenumber"));
			}

			if(r1.IsDBNull(r1.GetOrdinal("HarmonNo")))
			{
				harmonNo = 0;
			}
			else
			{
				harmonNo = float.Parse(r1.GetDouble(r1.GetOrdinal("HarmonNo")).ToString());
			}
			// This is the same Ishortcircuit/Iload column that PerTrafoIEEE.Load sorts by, and its
			// value lands in IshortcircuitIload.
			if(r1.IsDBNull(r1.GetOrdinal("Ishortcircuit/Iload")))
			{
				iShortCircuitIload = 0;
			}
			else
			{
				iShortCircuitIload = float.Parse(r1.GetDouble(r1.GetOrdinal("Ishortcircuit/Iload")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("Harmonics")))
			{
				harmonics = 0;
			}
			else
			{
				harmonics = float.Parse(r1.GetDouble(r1.GetOrdinal("Harmonics")).ToString());
			}

			// A null Total becomes false. Otherwise GetBoolean needs a boolean column and throws
			// on any other type.
			if(r1.IsDBNull(r1.GetOrdinal("Total")))
			{
				total = false;
			}
			else
			{
				total = r1.GetBoolean(r1.GetOrdinal("Total"));
			}

			return ReturnType.O;
		}
		#endregion
	}
}
