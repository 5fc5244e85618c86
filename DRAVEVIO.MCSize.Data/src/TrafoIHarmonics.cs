/*
 * Fills one transformer current-harmonic entry, whose properties come from the HarmonicData base
 * class, from the current row of an OleDb reader. The fn, Voltage and n columns are read as 32-bit
 * integers, and Iharmonic as a double, divided by 100 and stored as a float. NULL columns become
 * 0, and the thread culture is switched to en-US while the row is read and restored before the
 * method returns.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using System.Globalization;

using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Data
{    
    /// <summary>
    /// The Serializable attribute is not inherited, so HarmonicData carries it too.
    /// </summary>
    [Serializable()]
    public class TrafoIHarmonics: HarmonicData
	{	
	    public TrafoIHarmonics()
		{
		}
				
		/// <summary>
		/// The reader must already be on a row; each column is looked up by name, and a missing
		/// column or a mismatched type throws.
		/// </summary>
		internal ReturnType FillDBValues(OleDbDataReader r1)
		{
			//For querying DB, the sentence shouldn't be C# localized
            CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            
            if (r1.IsDBNull(r1.GetOrdinal("fn")))
			{
                this.Fn = 0;
			}
			else
			{
                // GetInt32 requires a 32-bit integer column.
                this.Fn = r1.GetInt32(r1.GetOrdinal("fn"));
			}

			if (r1.IsDBNull(r1.GetOrdinal("Voltage")))
			{
                this.Voltage = 0;
			}
			else
			{
                this.Voltage = r1.GetInt32(r1.GetOrdinal("Voltage"));
			}

			if (r1.IsDBNull(r1.GetOrdinal("n")))
			{
                this.N = 0;
			}
			else
			{
                this.N = r1.GetInt32(r1.GetOrdinal("n"));
			}

			if (r1.IsDBNull(r1.GetOrdinal("Iharmonic")))
			{
                this.IHarmonic = 0;
			}
			else
			{
                double temp = r1.GetDouble(r1.GetOrdinal("Iharmonic"));
                // The stored value is scaled down by 100 before narrowing, e.g. 4.5 becomes 0.045.
                temp = temp / 100.0;
                this.IHarmonic = (float)temp;
			}
			
			//Restore saved culture
            Thread.CurrentThread.CurrentCulture = savedCulture;
            
            return ReturnType.OK;
		}
	}
}
