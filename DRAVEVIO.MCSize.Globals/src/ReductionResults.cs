/*
 * Holds the results of a reduction stage calculation: per-element speed, torque, ratio,
 * efficiency, acceleration and air-gap arrays, overall scalar totals, a two-dimensional inertia
 * table, quadrant values and two graph lists. Every field is exposed through a get/set property
 * that returns the stored reference or value unchanged. Totals such as TotalGearRatio and
 * TotalEfficiency are stored, not computed from the GearRatio and GearEff arrays, so the code that
 * fills the object must keep them in step.
 */
using System.Collections;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Globals
{
	public class ReductionResults : UnitResults
	{
		#region Fields
		private float[] redSpeed;
		private float[] redTorque;
        private float[] redMaxSpeed;
		private float maxSpeed;
		private float totalGearRatio;
		private float totalEfficiency;
		private float reflInertia;
		private float totalGearInertia;
		private float maxPower;
		private float rmsPower;
		private float mTotalrms;
		private float[] omega;
		private float[] omegaDynPwr;
		
		private float[] gearRatio;
		private float[] gearEff;
		private float[] alpharms;
		private float[] alphamax;
		private float[] alin;
		private float[] m;
		private float[] mMax;
		/// <summary>
		/// Two-dimensional; this class fixes neither dimension, so readers must query GetLength for
		/// each before indexing.
		/// </summary>
		private float[,] inertia;
		/// <summary>
		/// Null until assigned; individual elements may also be unset.
		/// </summary>
		private QuadrantValues[] quadrantVal;
		/// <summary>
		/// Untyped lists; element types are checked only when a reader casts them.
		/// </summary>
		private ArrayList performanceCurve, performanceGraphAlphaAndOmega;
		/// <summary>
		/// The air-gap arrays and their winder counterparts are independent fields with no enforced
		/// matching length.
		/// </summary>
		private float[] airGapM;
		private float[] airGapOmega;
		private float[] airGapAlpha;
		private float[] winderAirGapM;
		private float[] winderAirGapOmega;
		private float[] winderAirGapAlpha;
		#endregion

		#region Properties
		public float[] RedSpeed
		{
			get {return redSpeed;}
			set {redSpeed = value;}
		}

		public  float[] RedMaxSpeed
		{
			get {return redMaxSpeed;}
			set {redMaxSpeed = value;}
		}

		public  float[] RedTorque
		{
			get {return redTorque;}
			set {redTorque = value;}
		}

		public float TotalGearRatio
		{
			get {return totalGearRatio;}
			set {totalGearRatio = value;}
		}
		
		public float TotalGearInertia
		{
			get {return totalGearInertia;}
			set {totalGearInertia = value;}
		}

		public float TotalEfficiency
		{
			get {return totalEfficiency;}
			set {totalEfficiency = value;}
		}

		
		public float ReflInertia
		{
			get {return reflInertia;}
			set {reflInertia = value;}
		}

		public float MaxPower
		{
			get {return maxPower;}
			set {maxPower = value;}
		}

		public float RmsPower
		{
			get {return rmsPower;}
			set {rmsPower = value;}
		}

		public float MTotalrms
		{
			get {return mTotalrms;}
			set {mTotalrms = value;}
		}

		public float[] Omega
		{
			get {return omega;}
			set {omega = value;}
		}

		public float[] OmegaDynPwr
		{
			get {return omegaDynPwr;}
			set {omegaDynPwr = value;}
		}

		public float[] GearRatio
		{
			get {return gearRatio;}
			set {gearRatio = value;}
		}
		
		public float[] GearEff
		{
			get {return gearEff;}
			set {gearEff = value;}
		}

		public float[] M
		{
			get {return m;}
			set {m=value;}
		}


		/// <summary>
		/// Backed by the field mMax.
		/// </summary>
		public float[] MMax
		{
			get {return mMax;}
			set {mMax = value;}
		}

		public float[] Alpharms
		{
			get {return alpharms;}
			set {alpharms = value;}
		}

		/// <summary>
		/// Backed by the field alphamax.
		/// </summary>
		public float[] AlphaMax
		{
			get {return alphamax;}
			set {alphamax = value;}
		}

		public float[] Alin
		{
			get {return alin;}
			set {alin = value;}
		}

		/// <summary>
		/// Hands out the array itself, so callers that write into it change the stored results.
		/// </summary>
		public float[,] Inertia
		{
			get {return inertia;}
			set {inertia = value;}
		}

		public QuadrantValues[] QuadrantVal
		{
			get {return quadrantVal;}
			set {quadrantVal = value;}
		}

		/// <summary>
		/// A single scalar, separate from the RedMaxSpeed array; neither is derived from the other.
		/// </summary>
		public float MaxSpeed
		{
			get {return maxSpeed;}
			set {maxSpeed =value;}
		}

		public ArrayList PerformanceCurve
		{
			get {return performanceCurve;}
			set {performanceCurve = value;}
		}

		public ArrayList PerformanceGraphAlphaAndOmega
		{
			get { return performanceGraphAlphaAndOmega; }
			set { performanceGraphAlphaAndOmega = value; }
		}
	
		public float[] AirGapM
		{
			get {return airGapM;}
			set {airGapM = value;}
		}
 
		public float[] AirGapOmega
		{
			get {return airGapOmega;}
			set {airGapOmega = value;}
		}
  
		public float[] AirGapAlpha
		{
			get {return airGapAlpha;}
			set {airGapAlpha = value;}
		}
 
		public float[] WinderAirGapM
		{
			get {return winderAirGapM;}
			set {winderAirGapM = value;}
		}
 
		public float[] WinderAirGapOmega
		{
			get {return winderAirGapOmega;}
			set {winderAirGapOmega  = value;}
		}
 
		public float[] WinderAirGapAlpha
		{
			get {return winderAirGapAlpha;}
			set {winderAirGapAlpha  = value;}
		}
	
		#endregion
  }
}
