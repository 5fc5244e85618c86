using System;
using System.Collections;

namespace DRAVEVIO.MCSize.Import
{
	/// <summary>
	/// UserGears class that defines the fieldname of the Gear in excel template.
	/// </summary>
	internal class UserGears
	{
		#region	private data
		/// <summary>
		/// Static and built on first use, so all instances share one header map.
		/// </summary>
		private static Hashtable colFieldNames;
		private static int noOfGearColumns;
		#endregion

		#region constructor/destructor
		public UserGears()
		{
		}
		#endregion
		#region public methods
		/// <summary>
		/// Get the fieldnames for the master table, excel
		/// sheet names and number of columns
		/// </summary>
		/// <param name="parName"></param>
		/// <returns></returns>
		public Hashtable GetFieldNames(string parName)
		{
			#region local data
			#endregion
			
			#region implementation
			// Only the PlanetaryGearheads sheet is known; any other name gives null.
			if(parName.Equals("PlanetaryGearheads"))
			{
				if(colFieldNames == null)
				{
					colFieldNames				= new Hashtable();
					colFieldNames.Add("A1"		, "TypeDesignation");
					colFieldNames.Add("B1"		, "Family");
					colFieldNames.Add("C1"		, "Ratio");
					colFieldNames.Add("D1"		, "RtdPower");
					colFieldNames.Add("E1"		, "Stages");
					colFieldNames.Add("F1"		, "RtdSpeed");
					colFieldNames.Add("G1"		, "MaxSpeed");
					colFieldNames.Add("H1"		, "RtdM1");
					colFieldNames.Add("I1"		, "M1acc");
					colFieldNames.Add("J1"		, "RtdSpeedOut");
					colFieldNames.Add("K1"		, "RtdM2");
					colFieldNames.Add("L1"		, "M2acc");
					colFieldNames.Add("M1"		, "Inertia");
					colFieldNames.Add("N1"		, "Backlash");
					colFieldNames.Add("O1"		, "Efficiency");
					
					// Matches the 15 header cells A1 to O1 above.
					noOfGearColumns	= 15;
				}
				return colFieldNames;
			}
		
			return null;

			#endregion
		}

		/// <summary>
		/// Get the Number of sheet columns for the master table
		/// </summary>
		/// <param name="parName"></param>
		/// <returns></returns>
		public int GetNoOfFields(string parName)
		{
			#region local data
			#endregion
			
			#region implementation
			// Keyed by "Gears", not by the sheet name, and returns 0 until GetFieldNames has built
			// the map.
			if(parName.Equals("Gears"))
			{
				return noOfGearColumns;
			}
			
			return 0;
			#endregion
		}
		#endregion
	}
}
