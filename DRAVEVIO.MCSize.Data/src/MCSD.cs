/*
 * Holds one product row read from an OleDbDataReader that the caller has already moved onto a row.
 * FillDBValues and FillFlexDBValues each start with FillCommon for the columns every table shares,
 * then read their own set. All reads go through Str, Dbl and Int, which look the column up by name
 * on every call. Neither fill method clears fields first, so an object filled twice keeps any
 * value the second fill does not touch.
 */
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	/// <summary>
	/// One catalogue row of the MCSD database: a drive ([2Q-drives]), a supply ([4Q-supplies]), an
	/// inverter ([Inverters]) or a Flex drive ([Flex]). Each field is filled from the column of the
	/// same name; fields the row's table does not have stay zero or null, and NULL reads as 0 or "".
	/// </summary>
	public class MCSD
	{
		// all four tables
		public string TypeDesignation, InuFamily, FrameType, DefaultIP;
		/// <summary>
		/// Voltage, Fsw and KAlt are read as doubles and narrowed to float, so a stored value keeps
		/// only float precision (about seven significant digits).
		/// </summary>
		public float Voltage, Fsw, KAlt;
		// [Flex]
		public float Umin, Umax, IContOL, Ipeakduration;
		public string OLType;
		// [Flex], [2Q-drives], [Inverters]
		public double Pn, Inn;
		public float Ipeak, PMax;
		// [2Q-drives], [4Q-supplies], [Inverters]
		public double N, Vceo, Rceo, Vfo, Rfo, Esw, Edsw, PLLmax, PLnoload, Rth3, Rth4, Rth5, tau3, tau4, tau5, Tmax;
		public float Vrated;
		// [2Q-drives], [Inverters]
		public float Icont_max, Icont_max8, Icont_max16, Capacitance, Rmin;
		/// <summary>
		/// Lac and Ldc are the only fields read with GetInt32, so their columns must hold integers;
		/// GetInt32 does no conversion and throws on a floating-point column.
		/// </summary>
		public int Lac, Ldc;
		public double Lacnom, Uor, rR, Udcbraking, Kbrchopper, Vbcce, fbcsw, rbcre, Rthchopper, Irated;
		public float ImaxfswminThsmin, ImaxfswminThsmiddle, ImaxfswminThsmax, ImaxfswmidThsmin, ImaxfswmidThsmiddle, ImaxfswmidThsmax, ImaxfswmaxThsmin, ImaxfswmaxThsmiddle, ImaxfswmaxThsmax;
		public double Thsmin, Thsmid, Thsmax, Imax0hsmin, Imax0hsmidle, Imax0hsmax;
		public string ACChoke, DCChoke, BrakingResistor, EMCFilter;
		// [4Q-supplies]
		public double PdcN, I1N, Rth1, Rth2, Rdth1, Rdth2, tau1, tau2, Dtau1, Dtau2, rigbt1, rigbt2, rdiode1, rdiode2, Tilow, Tihigh;
		public float I1Max;
		public string LineFilter;

		public MCSD()
		{
		}

		/// <summary>
		/// prodType "MCMD" reads a [4Q-supplies] row; "MCSD" ([2Q-drives]) and "MCMDI" ([Inverters])
		/// read the same drive columns.
		/// </summary>
		internal void FillDBValues(OleDbDataReader r1, string prodType)
		{
			// The shared columns are read first for every prodType, so a row missing any of them
			// fails before the type-specific reads start.
			FillCommon(r1);
			// These thermal and loss columns are read for supplies, drives and inverters alike, so
			// every non-Flex table must have all of them.
			N = Dbl(r1, "N");
			Vceo = Dbl(r1, "Vceo");
			Rceo = Dbl(r1, "Rceo");
			Vfo = Dbl(r1, "Vfo");
			Rfo = Dbl(r1, "Rfo");
			Esw = Dbl(r1, "Esw");
			Edsw = Dbl(r1, "Edsw");
			Vrated = (float)Dbl(r1, "Vrated");
			PLLmax = Dbl(r1, "PLLmax");
			PLnoload = Dbl(r1, "PLnoload");
			Rth3 = Dbl(r1, "Rth3");
			Rth4 = Dbl(r1, "Rth4");
			Rth5 = Dbl(r1, "Rth5");
			tau3 = Dbl(r1, "tau3");
			tau4 = Dbl(r1, "tau4");
			tau5 = Dbl(r1, "tau5");
			Tmax = Dbl(r1, "Tmax");
			// Equals is an exact, case-sensitive match. Any other prodType, including an unknown
			// one, falls through to the drive columns below, and a null prodType throws.
			if (prodType.Equals("MCMD"))
			{
				PdcN = Dbl(r1, "PdcN");
				I1N = Dbl(r1, "I1N");
				I1Max = (float)Dbl(r1, "I1Max");
				LineFilter = Str(r1, "LineFilter");
				Rth1 = Dbl(r1, "Rth1");
				Rth2 = Dbl(r1, "Rth2");
				Rdth1 = Dbl(r1, "Rdth1");
				Rdth2 = Dbl(r1, "Rdth2");
				tau1 = Dbl(r1, "tau1");
				tau2 = Dbl(r1, "tau2");
				Dtau1 = Dbl(r1, "Dtau1");
				Dtau2 = Dbl(r1, "Dtau2");
				rigbt1 = Dbl(r1, "rigbt1");
				rigbt2 = Dbl(r1, "rigbt2");
				rdiode1 = Dbl(r1, "rdiode1");
				rdiode2 = Dbl(r1, "rdiode2");
				Tilow = Dbl(r1, "Tilow");
				Tihigh = Dbl(r1, "Tihigh");
				// Returning here keeps a supply row from being asked for drive-only columns, which
				// GetOrdinal would reject.
				return;
			}
			// Reached for every prodType except MCMD, so the row's table needs each of these
			// columns.
			Pn = Dbl(r1, "Pn");
			Inn = Dbl(r1, "Inn");
			Ipeak = (float)Dbl(r1, "Ipeak");
			PMax = (float)Dbl(r1, "PMax");
			Icont_max = (float)Dbl(r1, "Icont_max");
			Icont_max8 = (float)Dbl(r1, "Icont_max8");
			Icont_max16 = (float)Dbl(r1, "Icont_max16");
			Capacitance = (float)Dbl(r1, "Capacitance");
			Lac = Int(r1, "Lac");
			Lacnom = Dbl(r1, "Lacnom");
			Ldc = Int(r1, "Ldc");
			Uor = Dbl(r1, "Uor");
			rR = Dbl(r1, "rR");
			Udcbraking = Dbl(r1, "Udcbraking");
			Rmin = (float)Dbl(r1, "Rmin");
			Kbrchopper = Dbl(r1, "Kbrchopper");
			Vbcce = Dbl(r1, "Vbcce");
			fbcsw = Dbl(r1, "fbcsw");
			rbcre = Dbl(r1, "rbcre");
			Rthchopper = Dbl(r1, "Rthchopper");
			Irated = Dbl(r1, "Irated");
			ImaxfswminThsmin = (float)Dbl(r1, "ImaxfswminThsmin");
			ImaxfswminThsmiddle = (float)Dbl(r1, "ImaxfswminThsmiddle");
			ImaxfswminThsmax = (float)Dbl(r1, "ImaxfswminThsmax");
			ImaxfswmidThsmin = (float)Dbl(r1, "ImaxfswmidThsmin");
			ImaxfswmidThsmiddle = (float)Dbl(r1, "ImaxfswmidThsmiddle");
			ImaxfswmidThsmax = (float)Dbl(r1, "ImaxfswmidThsmax");
			ImaxfswmaxThsmin = (float)Dbl(r1, "ImaxfswmaxThsmin");
			ImaxfswmaxThsmiddle = (float)Dbl(r1, "ImaxfswmaxThsmiddle");
			ImaxfswmaxThsmax = (float)Dbl(r1, "ImaxfswmaxThsmax");
			Thsmin = Dbl(r1, "Thsmin");
			Thsmid = Dbl(r1, "Thsmid");
			Thsmax = Dbl(r1, "Thsmax");
			Imax0hsmin = Dbl(r1, "Imax0hsmin");
			Imax0hsmidle = Dbl(r1, "Imax0hsmidle");
			Imax0hsmax = Dbl(r1, "Imax0hsmax");
			ACChoke = Str(r1, "ACChoke");
			DCChoke = Str(r1, "DCChoke");
			BrakingResistor = Str(r1, "BrakingResistor");
			EMCFilter = Str(r1, "EMCFilter");
		}

		/// <summary>
		/// Reads a [Flex] row; Fsw is in Hz.
		/// </summary>
		internal void FillFlexDBValues(OleDbDataReader r1)
		{
			// Unlike FillDBValues, no thermal or loss columns are read here, so those fields stay
			// at their defaults or at whatever an earlier fill left.
			FillCommon(r1);
			Umin = (float)Dbl(r1, "Umin");
			Umax = (float)Dbl(r1, "Umax");
			Pn = Dbl(r1, "Pn");
			Inn = Dbl(r1, "Inn");
			IContOL = (float)Dbl(r1, "IContOL");
			Ipeak = (float)Dbl(r1, "Ipeak");
			Ipeakduration = (float)Dbl(r1, "Ipeakduration");
			PMax = (float)Dbl(r1, "PMax");
			OLType = Str(r1, "OLType");
		}

		private void FillCommon(OleDbDataReader r1)
		{
			TypeDesignation = Str(r1, "TypeDesignation");
			InuFamily = Str(r1, "InuFamily");
			FrameType = Str(r1, "FrameType");
			DefaultIP = Str(r1, "DefaultIP");
			Voltage = (float)Dbl(r1, "Voltage");
			Fsw = (float)Dbl(r1, "Fsw");
			KAlt = (float)Dbl(r1, "KAlt");
		}

		private static string Str(OleDbDataReader r1, string column)
		{
			// GetOrdinal is called for each read rather than cached, and it throws when the column
			// is not in the result set.
			int i = r1.GetOrdinal(column);
			return r1.IsDBNull(i) ? "" : r1.GetString(i);
		}

		/// <summary>
		/// GetDouble does no conversion, so a column of another type, such as an integer or decimal
		/// column, throws; only NULL is turned into 0.
		/// </summary>
		private static double Dbl(OleDbDataReader r1, string column)
		{
			int i = r1.GetOrdinal(column);
			return r1.IsDBNull(i) ? 0 : r1.GetDouble(i);
		}

		private static int Int(OleDbDataReader r1, string column)
		{
			int i = r1.GetOrdinal(column);
			return r1.IsDBNull(i) ? 0 : r1.GetInt32(i);
		}
	}
}
