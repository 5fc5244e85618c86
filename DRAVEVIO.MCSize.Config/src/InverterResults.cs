/*
 * Holds the results of sizing an inverter: required, resulting and margin values for maximum
 * current, continuous current and maximum power, plus minimum power, motor currents for the phase
 * peak calculation, drive loss at RMS speed, and lists for catalogue results and graph data. The
 * margins are plain fields, so whoever sets the required and resulting values must also set the
 * matching margin; nothing here recomputes it.
 */
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
    internal class InverterResults : UnitResults
	{
		private float reqImax;		// = MOTOR(source).MaxCurrent;
		private float resImax;		// = AC Drive.Imax peak;
		private float margImax;
		private float reqPmax;		// = MOTOR(source).MaxPower;
		private float resPmax;		// = AC Drive.Pmax;
		private float margPmax;
		private float reqIcont;		// = MOTOR(source).Current
		private float resIcont;		// = AC Drive.Icont
		private float margIcont;
		private float irms;			//Input motor current for iphase peak calculation
		private float immax;		//Input motor current for iphase peak calculation
		/// <summary>
		/// Minimum power has a required value and a margin but no resulting-value field.
		/// </summary>
		private float reqPmin;		// = MOTOR(source).MinPower;
		private float margPmin;
        /// <summary>
        /// CatandResList and InverterGraph start as null, so callers must assign them before
        /// iterating. Every float reads 0 until set.
        /// </summary>
        private ArrayList catAndResList;
        private float lossAtRmsSpeed;
        private HashList inverterGraph;

		#region Constructor

		internal InverterResults()
		{
		}
		#endregion

		#region Internal Properties

        internal ArrayList CatandResList
        {
            get { return catAndResList; }
            set { catAndResList = value; }
        }

        /// <summary>
        /// DrivePLAtRmsSpeed exposes the lossAtRmsSpeed field under a different name.
        /// </summary>
        internal float DrivePLAtRmsSpeed
        {
            get { return lossAtRmsSpeed; }
            set { lossAtRmsSpeed = value; }
        }

		internal float Irms
		{
			get { return irms; }
			set { irms = value; }
		}

		internal float Immax
		{
			get { return immax; }
			set { immax = value; }
		}

		internal float ReqImax
		{
			get { return reqImax; }
			set { reqImax = value; }
		}

		internal float ResImax
		{
			get { return resImax; }
			set { resImax = value; }
		}

		internal float MargImax
		{
			get { return margImax; }
			set { margImax = value; }
		}

		internal float ReqIcont
		{
			get { return reqIcont; }
			set { reqIcont = value; }
		}

		internal float ResIcont
		{
			get { return resIcont; }
			set { resIcont = value; }
		}

		internal float MargIcont
		{
			get { return margIcont; }
			set { margIcont = value; }
		}

		internal float ReqPmax
		{
			get { return reqPmax; }
			set { reqPmax = value; }
		}

		internal float ResPmax
		{
			get { return resPmax; }
			set { resPmax = value; }
		}

		internal float ReqPmin
		{
			get { return reqPmin; }
			set { reqPmin = value; }
		}

		internal float MargPmin
		{
			get { return margPmin; }
			set { margPmin = value; }
		}

		internal float MargPmax
		{
			get { return margPmax; }
			set { margPmax = value; }
		}

        internal HashList InverterGraph
        {
            get { return inverterGraph; }
            set { inverterGraph = value; }
        }
		#endregion
    }
}
