/*
 * Holds the results of sizing a supply unit as required, resulting and margin triples for maximum
 * current, maximum power and continuous current. It also holds a dynamic current limit, a list of
 * catalogue results and graph data. Margins are plain fields, not derived from the other two
 * values, so the code filling this object must set them as well.
 */
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
    internal class SupplyResults : UnitResults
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
		private float dyncurrentLimit;
        /// <summary>
        /// CatandResList and InverterGraph are null until assigned.
        /// </summary>
        private ArrayList catAndResList;
        private HashList inverterGraph;

		#region Constructor

		internal SupplyResults()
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
		/// dynCurrentLimit exposes dyncurrentLimit and, like every float here, reads 0 until set.
		/// </summary>
		internal float dynCurrentLimit
		{
			get { return dyncurrentLimit; }
			set { dyncurrentLimit = value; }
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
