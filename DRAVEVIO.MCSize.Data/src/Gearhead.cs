/*
 * Fills a gearhead record, whose properties come from the GearheadData base class, from the
 * current row of an OleDb reader. FillDBValues saves the thread's culture, switches it to en-US,
 * reads every column and puts the saved culture back before it returns. Numeric columns are read
 * as doubles, formatted as text and parsed as floats while en-US is active. NULL values become
 * zero or an empty string.
 */
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Threading;
using System.Globalization;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class Gearhead: GearheadData
	{       
		public Gearhead()
		{
		}
	
		/// <summary>
		/// Copies the current row, each column looked up by name, into the base-class properties;
		/// the reader must already be on a row.
		/// </summary>
		internal Globals.ReturnType FillDBValues(OleDbDataReader r1)
		{
            //For querying DB, the sentence shouldn't be C# localized
            CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;
            // With en-US active, the ToString and float.Parse calls below both use '.' as the
            // decimal separator, whatever culture the caller's thread has.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            
            //Gets the data from the current row after query
            if (r1.IsDBNull(r1.GetOrdinal("TypeDesignation")))
            {
                base.TypeDesignation = "";
            }
            else
            {
                base.TypeDesignation =
                    r1.GetString(r1.GetOrdinal("TypeDesignation")).ToString();
            }

            if (r1.IsDBNull(r1.GetOrdinal("Family")))
            {
                base.Family = "";
            }
            else
            {
                base.Family = r1.GetString(r1.GetOrdinal("Family")).ToString();
            }

            if (r1.IsDBNull(r1.GetOrdinal("Ratio")))
            {
                base.Ratio = 0;
            }
            else
            {
                // Same pattern for every numeric column: NULL gives 0, otherwise double text is
                // parsed back as float, e.g. 3.5 becomes "3.5" and then 3.5f.
                base.Ratio = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Ratio")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdPower")))
            {
                base.RtdPower = 0;
            }
            else
            {
                base.RtdPower = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("RtdPower")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Stages")))
            {
                base.Stages = 0;
            }
            else
            {
                // Stages is kept as a float, read from a double column like the other numbers.
                base.Stages = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Stages")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdSpeed")))
            {
                base.RtdSpeed = 0;
            }
            else
            {
                base.RtdSpeed = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("RtdSpeed")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("MaxSpeed")))
            {
                base.MaxSpeed = 0;
            }
            else
            {
                base.MaxSpeed = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("MaxSpeed")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdM1")))
            {
                base.RtdM1 = 0;
            }
            else
            {
                base.RtdM1 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("RtdM1")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("M1acc")))
            {
                base.M1acc = 0;
            }
            else
            {
                base.M1acc = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("M1acc")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdSpeedOut")))
            {
                base.RtdSpeedOut = 0;
            }
            else
            {
                base.RtdSpeedOut = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("RtdSpeedOut")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdM2")))
            {
                base.RtdM2 = 0;
            }
            else
            {
                base.RtdM2 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("RtdM2")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("M2acc")))
            {
                base.M2acc = 0;
            }
            else
            {
                base.M2acc = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("M2acc")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Inertia")))
            {
                base.Inertia = 0;
            }
            else
            {
                base.Inertia = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Inertia")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Backlash")))
            {
                base.Backlash = 0;
            }
            else
            {
                base.Backlash = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Backlash")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Efficiency")))
            {
                base.Efficiency = 0;
            }
            else
            {
                base.Efficiency = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Efficiency")).ToString());
            }

            //Restore saved culture
            Thread.CurrentThread.CurrentCulture = savedCulture;
            
            // The caller's culture has been restored by this point, so the switch stays inside
            // this method.
            return ReturnType.OK;
		}
	}
}
