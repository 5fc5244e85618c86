/*
 * Carries the results of a mechanics calculation as plain data, mostly float arrays plus scalar
 * summaries, two ArrayList graph collections and a set of winder air-gap arrays. Every field has a
 * get/set property that hands back exactly what was stored, with no copying or checks. Arrays and
 * lists go out by reference, so a caller that changes an element changes what every other reader
 * sees. Nothing here ties array lengths to each other or to the point counts, so the code that
 * fills the object must keep them consistent.
 */
using System.Collections;

namespace DRAVEVIO.MCSize.Globals
{
	public class MechanicsResults : UnitResults
	{

		#region Fields
		/// <summary>
		/// These arrays stay null until assigned; readers must handle null before indexing.
		/// </summary>
		private float[] omega;
		private float[] alin;
		private float[] alphaLin;
		private float[] alpharms;
		private float[] alphamax;

		private float mopp;
		private float moppQ1;
		private float moppQ2;
		private float[] m;
		private float[] mmax;
		private float[] omegaDynPwr;
		private float[] jAngular;
		private float[] tjvar;
		/// <summary>
		/// Scalar results default to 0 until set, so an unset value cannot be told apart from a
		/// computed zero.
		/// </summary>
		private float jMechanics;
		private float mMaxUI;
		private float mTotalrmsUI;
		private float rmsSpeedUI;
		private float pMaxUI;
		private float maxSpeedUI;
		private int iPmax;
		private float rconversion;
		private float efficiency;
		private float maxDynSpeed;
		/// <summary>
		/// Both lists are untyped ArrayLists, so element types are checked only when a reader casts
		/// them.
		/// </summary>
		private ArrayList performanceGraph, performanceGraphAlphaAndOmega;

		/// <summary>
		/// These counts are stored on their own; setting a winder array does not update them, and
		/// they are not checked against any array's Length.
		/// </summary>
		private int numAirGapPts;
		private int numWinderPts;

		private float[] winderAirGapSpeed;
		private float[] winderAirgapAccln;
		private float[] winderAirGapTime;
		private float[] winderAirGapDia;
		private float[] winderAirGapJ;
		private float[] winderAirGapMOpp;
		private float[] winderAirGapM;
		private float[] winderAirGapAlpha;
		private float[] winderAirGapOmega;

		#endregion

		#region Properties
		public float[] Omega
		{
			get { return omega; }
			set { omega = value; }
		}

		public float[] OmegaDynPwr
		{
			get { return omegaDynPwr ; }
			set { omegaDynPwr  = value; }
		}

        public float[] AlphaLin
		{
			get { return alphaLin; }
			set { alphaLin = value; }
		}

		public float[] Alpharms
		{
			get { return alpharms; }
			set { alpharms = value; }
		}

		public float[] Alphamax
		{
			get { return alphamax; }
			set { alphamax = value; }
		}

		public float Mopp
		{
			get { return mopp; }
			set { mopp = value; }
		}

		public float MoppQ2
		{
			get { return moppQ2; }
			set { moppQ2 = value; }
		}

		public float MoppQ1
		{
			get { return moppQ1; }
			set { moppQ1 = value; }
		}

		public float[] M
		{
			get { return m; }
			set { m = value; }
		}

		public float[] Mmax
		{
			get { return mmax;	}
			set { mmax = value;	}
		}

		public float[] JAngular
		{
			get { return jAngular; }
			set { jAngular = value; }
		}

		/// <summary>
		/// The property is named tj but stores into the field tjvar.
		/// </summary>
		public float[] tj
		{
			get { return tjvar; }
			set { tjvar = value; }
		}

		public float JMechanics
		{
			get { return jMechanics;	}
			set { jMechanics = value;}
		}

        public float MMaxUI
		{
			get { return mMaxUI;	}
			set { mMaxUI = value;}
		}

		public float PMaxUI
		{
			get { return pMaxUI; }
			set { pMaxUI = value; }
		}

		public float MTotalrmsUI
		{
			get { return mTotalrmsUI; }
			set { mTotalrmsUI = value; }
		}

		public float RmsSpeedUI
		{
			get { return rmsSpeedUI;}
			set { rmsSpeedUI = value;}
		}

		public float MaxSpeedUI
		{
			get { return maxSpeedUI; }
			set { maxSpeedUI = value; }
		}

		/// <summary>
		/// Unlike the other scalars here, this one is an int.
		/// </summary>
		public int IPmax
		{
			get { return iPmax; }
			set { iPmax = value; }
		}

		public float Rconversion
		{
			get { return rconversion; }
			set { rconversion = value; }
		}

		public float Efficiency
		{
			get { return efficiency; }
			set { efficiency = value; }
		}

        public float[] Alin
		{
			get { return alin; }
			set { alin = value; }
		}

		public float MaxDynSpeed
		{
			get { return maxDynSpeed; }
			set { maxDynSpeed = value; }
		}

		public ArrayList PerformanceGraph
		{
			get { return performanceGraph;	}
			set { performanceGraph = value; }
		}

		public ArrayList PerformanceGraphAlphaAndOmega
		{
			get { return performanceGraphAlphaAndOmega; }
			set { performanceGraphAlphaAndOmega = value; }
		}
	
		public float[] WinderAirGapDia
		{
			get {return winderAirGapDia;}
			set {winderAirGapDia = value;}
		}

		public float[] WinderAirGapMOpp
		{
			get { return winderAirGapMOpp; }
			set { winderAirGapMOpp = value; }
		}
 
		public float[] WinderAirGapM
		{
			get {return winderAirGapM;}
			set {winderAirGapM  = value;}
		}
 
		public float[] WinderAirGapJ
		{
			get {return winderAirGapJ ;}
			set {winderAirGapJ  = value;}
		}
 
		public float[] WinderAirGapAlpha
		{
			get {return winderAirGapAlpha;}
			set {winderAirGapAlpha  = value;}
		}
	
		public float[] WinderAirGapOmega
		{
			get {return winderAirGapOmega;}
			set {winderAirGapOmega  = value;}
		}
 
		public float[] WinderAirGapSpeed
		{
			get { return winderAirGapSpeed; }
			set { winderAirGapSpeed  = value;}
		}
 
		/// <summary>
		/// The field behind this property is spelled winderAirgapAccln, with a lowercase g, which
		/// matters when searching for it.
		/// </summary>
		public float[] WinderAirGapAccln
		{
			get {return winderAirgapAccln;}
			set {winderAirgapAccln  = value;}
		}
  
		public float[] WinderAirGapTime
		{
			get {return winderAirGapTime;}
			set {winderAirGapTime  = value;}
		}

		public int NumAirGapPts
		{
			get { return numAirGapPts; }
			set { numAirGapPts = value; }
		}

		public int NumWinderPts
		{
			get { return numWinderPts; }
			set { numWinderPts = value; }
		}

	    #endregion						
	}
}
