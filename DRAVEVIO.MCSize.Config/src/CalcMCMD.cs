/*
 * Holds the values of one calculation in mutable fields reached through plain get/set properties:
 * catalog data, current figures, temperature and Tj margins, and power loss. No property checks or
 * converts its value, so callers may fill and read them in any order.
 */
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    internal class CalcMCMD
    {
        private MCSD catalogData;
		private double imax;
		private double irms;
		private double temperatureMargin;
        private double icontMax;
        private double powerLoss;

		private double tjmaxMargin;

		/// <summary>
		/// Starts null and nothing here creates it, so readers must check for null until a caller
		/// assigns a list.
		/// </summary>
		private HashList debugValues = null;

		internal MCSD CatalogData
        {
            get { return catalogData; }
            set { catalogData = value; }
        }

        internal double iMax
        {
            get { return imax; }
            set { imax = value; }
        }

        internal double iRMS
        {
            get { return irms; }
            set { irms = value; }
        }

        internal double TemperatureMargin
        {
            get { return temperatureMargin; }
            set { temperatureMargin = value; }
        }

		internal double TjMaxMargin
		{
			get { return tjmaxMargin; }
			set { tjmaxMargin = value; }
		}

        internal double iContMax
        {
            get { return icontMax; }
            set { icontMax = value; }
        }

        internal double PowerLoss
        {
            get { return powerLoss; }
            set { powerLoss = value; }
        }

		/// <summary>
		/// Public while the other members are internal, so code outside the assembly can read or
		/// replace the debug list.
		/// </summary>
		public HashList DebugValues
		{
			get { return debugValues; }
			set { debugValues = value; }
		}
    }
}
