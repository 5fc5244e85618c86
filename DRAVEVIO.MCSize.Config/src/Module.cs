/*
 * Provides static helpers for the sizing calculations: picking IEEE 519 entries from a list,
 * computing IGBT and diode losses and a thermal current limit from catalogue data, building the
 * header of a result table, and rounding values for display. The helpers share no state apart from
 * the static Designer reference, and none of them calls another, so they can be used in any order.
 * The two calculations report through ref parameters and swallow any exception inside their try
 * blocks.
 */
using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for Module.
	/// </summary>
	internal class Module
	{
		#region Private Fields

		static Designer designer;

		#endregion

		#region Public Properties

		internal static Designer Designer
		{
			get {return designer;}
			set { designer = value;}
		}

		#endregion

		internal Module()
		{

		}

		#region Internal Methods

		/// <summary>
		/// Returns the first entry whose distortion, pulse number and total flag all match. When
		/// useIshortLoad is set, the entry must also have IshortcircuitIload strictly above
		/// iShortLoad. Returns null if no entry fits.
		/// </summary>
		static internal TrafoIEEE519 SelectIEEE519Item(HashList perIEEE, string distortion, int pulseNo, bool total, float iShortLoad, bool useIshortLoad)
		{
			foreach (TrafoIEEE519 IEEE519 in perIEEE.AllValues)
			{
				if (IEEE519.Distortion == distortion && IEEE519.Pulsenumber == pulseNo && IEEE519.Total == total)
				{
					if (!useIshortLoad || (useIshortLoad && IEEE519.IshortcircuitIload > iShortLoad))
						return (IEEE519);
				}
			}
			return null;
		}
		static internal HashList SelectIEEE519Items(HashList perIEEE, string distortion, int pulseNo, bool total, float iShortLoad, bool useIshortLoad)
		{
			HashList IEEE519Array = new HashList();
			// Keeps every entry that SelectIEEE519Item would accept, in list order, each added
			// under an empty key. An empty list means nothing matched.
			foreach (TrafoIEEE519 IEEE519 in perIEEE.AllValues)
			{
				if (IEEE519.Distortion == distortion && IEEE519.Pulsenumber == pulseNo && IEEE519.Total == total)
				{
					if (!useIshortLoad || (useIshortLoad && IEEE519.IshortcircuitIload > iShortLoad))
						IEEE519Array.Add("", IEEE519);
				}
			}
			return IEEE519Array;
		}

		/// <summary>
		/// Compute IGBT & diode losses
		/// </summary>
		/// <param name="catalogData"></param>
		/// <param name="icur"></param>
		/// <param name="M"></param>
		/// <param name="cos_fi"></param>
		/// <param name="tUdc"></param>
		/// <param name="fsw"></param>
        /// <param name="pigbt"></param>
        /// <param name="pdiode"></param>
		/// <param name="isMCMD"></param>
		static internal void ComputeIgbtDiodeLosses(MCSD catalogData, double Icurrent, double M, double Cosfi, double tUdc, int fsw, ref double pigbt, ref double pdiode, bool isMCMD)
		{
			try
			{
				double pigbtCond, pdiodeCond, pigbtSw, pdiodeSw;
                double lIcurrent = 0;

                // Peak current per device is the RMS current times √2, divided by catalogData.N.
                // For example, 100 A with N = 2 gives about 70.7 A.
                lIcurrent = Math.Sqrt(2) * Icurrent / catalogData.N;

                // The IGBT and diode formulas are alike except for opposite signs: conduction loss
                // grows with M·Cosfi for the IGBT and shrinks with it for the diode.
                pigbtCond = catalogData.Vceo * lIcurrent / 2 * (1 / (double)(float)Math.PI + M * Cosfi / 4) + catalogData.Rceo * Math.Pow(lIcurrent, 2) * (1.0 / 8.0 + M * Cosfi / (3 * (double)(float)Math.PI));
                pdiodeCond = catalogData.Vfo * lIcurrent / 2 * (1 / (double)(float)Math.PI - M * Cosfi / 4) + catalogData.Rfo * Math.Pow(lIcurrent, 2) * (1.0 / 8.0 - M * Cosfi / (3 * (double)(float)Math.PI));

				// The two branches scale switching energy differently. One divides by
				// Vrated·Irated; the other multiplies the IGBT term by Vrated and leaves the diode
				// term unscaled.
				if (!isMCMD)	//MSS
				{
					pigbtSw = catalogData.Esw * tUdc * lIcurrent * fsw / ((float)Math.PI * catalogData.Vrated * catalogData.Irated);
					pdiodeSw = catalogData.Edsw * tUdc * lIcurrent * fsw / ((float)Math.PI * catalogData.Vrated * catalogData.Irated);
				}
				else		//MDCIC
				{
					pigbtSw = catalogData.Esw * tUdc * lIcurrent * fsw * catalogData.Vrated / (double)(float)Math.PI;
					pdiodeSw = catalogData.Edsw * tUdc * lIcurrent * fsw / (double)(float)Math.PI;
				}

				// pigbt and pdiode are written only here, so an exception raised earlier leaves
				// the caller's values unchanged.
				pigbt = pigbtCond + pigbtSw;
				pdiode = pdiodeCond + pdiodeSw;
			}
			catch
			{
			}
        }

        /// <summary>
		/// Computes the i thermal limit.
		/// </summary>
		/// <param name="catalogData">The catalog data.</param>
		/// <param name="Fsw">The fsw.</param>
		/// <param name="Tsink">The tsink.</param>
		/// <param name="fout">The fout.</param>
		/// <param name="Ilimit">The ilimit.</param>
        static internal void ComputeIThermalLimit(MCSD catalogData, double Tsink, int Fsw, double fout, ref double Ilimit)
        {
			try
			{
				double IthsinkInterm;
				float IthsinkMin = 0;
				float IthsinkMiddle = 0;
				float IthsinkMax = 0;
				float foutLimitHigh = 5;
				// Ilimit is cleared first, so a failure caught below leaves it at 0. An Fsw other
				// than 4, 8 or 16 leaves all three sink limits at 0.
				Ilimit = 0;

				if (Fsw == 4)
				{
					IthsinkMin = catalogData.ImaxfswminThsmin;
					IthsinkMiddle = catalogData.ImaxfswminThsmiddle;
					IthsinkMax = catalogData.ImaxfswminThsmax;
				}
				else if (Fsw == 8)
				{
					IthsinkMin = catalogData.ImaxfswmidThsmin;
					IthsinkMiddle = catalogData.ImaxfswmidThsmiddle;
					IthsinkMax = catalogData.ImaxfswmidThsmax;
				}
				else if (Fsw == 16)
				{
					IthsinkMin = catalogData.ImaxfswmaxThsmin;
					IthsinkMiddle = catalogData.ImaxfswmaxThsmiddle;
					IthsinkMax = catalogData.ImaxfswmaxThsmax;
				}

				// Interpolates piecewise linearly over sink temperature. For example, with Thsmin
				// 40 and Thsmid 60, and limits of 100 and 80 at those points, Tsink 50 gives 100 +
				// (80 − 100)·10/20 = 90.
				if (Tsink <= catalogData.Thsmid)
					IthsinkInterm = IthsinkMin + (IthsinkMiddle - IthsinkMin) * (Tsink - catalogData.Thsmin) / (catalogData.Thsmid - catalogData.Thsmin);
				else
					IthsinkInterm = IthsinkMiddle + (IthsinkMax - IthsinkMiddle) * (Tsink - catalogData.Thsmid) / (catalogData.Thsmax - catalogData.Thsmid);

				// Up to 5 Hz output frequency, the limit blends linearly from the zero-frequency
				// value to the thermal one; fout 2.5 gives their midpoint. Above 5 Hz the thermal
				// value is used alone.
				if (fout <= foutLimitHigh)
				{
					double Imaxf0;

					if (Tsink <= catalogData.Thsmid)
						Imaxf0 = catalogData.Imax0hsmin + (catalogData.Imax0hsmidle - catalogData.Imax0hsmin) * (Tsink - catalogData.Thsmin) / (catalogData.Thsmid - catalogData.Thsmin);
					else
						Imaxf0 = catalogData.Imax0hsmidle + (catalogData.Imax0hsmax - catalogData.Imax0hsmidle) * (Tsink - catalogData.Thsmid) / (catalogData.Thsmax - catalogData.Thsmid);

					Ilimit = Imaxf0 + (IthsinkInterm - Imaxf0) * (fout / foutLimitHigh);
				}
				else
					Ilimit = IthsinkInterm;
			}
			catch
			{

			}
		}

		/// <summary>
		/// Fills a two-row table definition, with captions in row 0 and units in row 1. It has 9
		/// columns, or 11 when isFlexDrive adds overload mode and switching frequency, and it
		/// always returns OK.
		/// </summary>
		static internal ReturnType GetCalcDef(out string[,] calcDef, bool isFlexDrive = false)
        {
			calcDef = null;
			if(isFlexDrive)
				calcDef = new string[2, 11];
			else
				calcDef = new string[2, 9];
			
			calcDef[0, 0] = "Index";
            calcDef[0, 1] = "#";
            calcDef[0, 2] = "Type designation";
            calcDef[0, 3] = "Power kW";
            calcDef[0, 4] = "Icont [A]";
            calcDef[0, 5] = "Margin";
            calcDef[0, 6] = "Imax [A] (peak)";
            calcDef[0, 7] = "Margin";
            calcDef[0, 8] = "Temp. margin";
			if(isFlexDrive) {
				calcDef[0, 9] = "Overload mode";
				calcDef[0, 10] = "Switching frequency";
			}
            calcDef[1, 0] = "";
            calcDef[1, 1] = "";
            calcDef[1, 2] = "";
            calcDef[1, 3] = "kW";
            calcDef[1, 4] = "[A]";
            calcDef[1, 5] = "[%]";
            calcDef[1, 6] = "[A]";
            calcDef[1, 7] = "[%]";
            calcDef[1, 8] = "[%]";
			if(isFlexDrive) {
				calcDef[1, 9] = "";
				calcDef[1, 10] = "";
			}

            return ReturnType.OK;
        }

        /// <summary>
        /// Convert to n decimal
        /// </summary>
        /// <param name="objValue">Value to be converted</param>
        /// <param name="decimals">Number of decimals</param>
        public static object ConvDecimals(object objValue, object decimals)
        {
			double ldblValue;
            double objValRounded = 0;

            // objValue and decimals must not be null, since both are read through ToString. A
            // non-numeric value yields 0, returned as a boxed double.
            if (Validate.IsNumeric(objValue.ToString()))
            {
				double.TryParse(objValue.ToString(), out ldblValue);
				objValRounded = ldblValue;
				int decStep;
				int.TryParse(decimals.ToString(), out decStep);

				// A decimals value of 0, or text that does not parse as an int, selects rounding
				// by magnitude. An exact 0 matches no branch and stays 0.
				if (decStep == 0)
				{
					if (Math.Abs(ldblValue) > 0 && Math.Abs(ldblValue) < 1) //e.g. convert 0.02653 to 0.027
					{
						objValRounded = Math.Round(ldblValue, 3);
					}
					else if (Math.Abs(ldblValue) >= 1 && Math.Abs(ldblValue) < 10) //e.g. convert 7.4353 to 7.44
					{
						objValRounded = Math.Round(ldblValue, 2);
					}
					else if (Math.Abs(ldblValue) >= 10 && Math.Abs(ldblValue) < 100)//e.g. convert 98.9789 to 99
					{
						objValRounded = Math.Round(ldblValue, 1);
					}
					else if (Math.Abs(ldblValue) >= 100) //e.g. convert 598.9 to 599
					{
						objValRounded = Math.Round(ldblValue);
					}
				}
				else
					objValRounded = Math.Round(ldblValue, decStep);
            }
            return objValRounded;
        }
        #endregion
    }
}
