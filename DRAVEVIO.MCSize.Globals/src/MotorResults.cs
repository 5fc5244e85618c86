/*
 * Holds one motor's data and calculated results as plain fields behind get/set properties: catalog
 * identity strings, electrical and mechanical ratings, loss coefficients, thermal and load
 * margins, and several graph collections. Every field has a matching property that stores and
 * returns the value unchanged, with no validation and no derived values. Related figures such as
 * Cosfi and Sinfi, or each required, result and margin triple, are independent fields, so updating
 * one never recalculates the others. Collections and the loss object are returned by reference and
 * stay null until some caller assigns them.
 */
namespace DRAVEVIO.MCSize.Globals
{
	using System.Windows.Forms ; 

	public class MotorResults : UnitResults
	{
		#region Fields
		
		/// <summary>
		/// The string fields default to null, not an empty string, until set.
		/// </summary>
		private string typeDesignation ;
		private string pu ;
		private string catNo ;
		private float voltage ;
		private float power ;
		private float speed ;
		private float catMaxSpeed;
		/// <summary>
		/// Frequency, PoleNo and IECH are ints while most other numeric values are floats, so
		/// callers must supply whole numbers for them.
		/// </summary>
		private int frequency ;
		private float current ;
		private float eff ;
        private float mN;
		private float mcs, ics ;	
		private float nN ;
		private float ksw, kt ;
		private float jrot,backEMF ;
		private float ruv,ke,luv ;
		private float iCont ;
		private float iMax ;
        private float fwpSpeed;		
		private string family;
		private string tempRiseClass, cooling;
		
		/// <summary>
		/// Cosfi and Sinfi are stored separately; setting one does not update the other, so both
		/// must be assigned for them to stay consistent.
		/// </summary>
		private float tMax,cosfi,sinfi;
		private int poleNo;
		private string loadabilityCurve, thermalMargin;
		private int iech;
		private float rtdTetaMeas, rtdInoload, rtdPnoload;
		private float np1,np2,np3;
		private float mp0,mp1,mp2;
		
		private float fswN;
		private float uol_data;
		/// <summary>
		/// Defaults to false until a caller sets it.
		/// </summary>
		private bool isUserValues;

		private float plossmotor;
	
        private float maxSpeed;
	
        private float ufwpMax ;

		/// <summary>
		/// These three collections stay null until assigned, and their properties return the same
		/// instance, so changes made through one reference are visible to every holder.
		/// </summary>
		private HashList motorGraphs;
		private HashList performanceGraphs;
        private HashList actualCurrentGraphs;
       
        private string icclass;

		/// <summary>
		/// Stays null until a caller assigns a loss object; readers must check for null first.
		/// </summary>
		private InductionMotLoss motLosses ;
		private float inertiaRatio;
		private float mmax_motor;
		
		/// <summary>
		/// Margins are stored as given; none is computed here from the current, torque or
		/// temperature fields.
		/// </summary>
		private float tContMargin, tMaxMargin;
		private float motRmsTorque,rmsCurrent,maxCurrent;
		private HashList segmentCurrent;

		/// <summary>
		/// Each required, result and margin triple is nine separate floats; a margin is not derived
		/// from its required and result values, so all three must be set together.
		/// </summary>
		private float reqTnrms,resTnrms, marTnrms, reqTnmin, resTnmin, 
			marTnmin, reqPnrms, resPnrms, marPnrms;

		#endregion
  
		#region Properties
		public string TypeDesignation
		{
			get {return typeDesignation;}
			set {typeDesignation = value;}
		}

		public string PU
		{
			get {return pu;}
			set {pu = value;}
		}

		public string CatNo
		{
			get {return catNo;}
			set {catNo = value;}
		}

		public float Voltage
		{
			get {return voltage;}
			set {voltage = value;}
		}
		
		public float Speed
		{
			get {return speed;}
			set {speed = value;}
		}
		
		public float Power
		{
			get {return power;}
			set {power = value;}
		}


		public int Frequency
		{
			get {return frequency;}
			set {frequency = value;}
		}

		public float Current
		{
			get {return current;}
			set {current = value;}
		}
		
		/// <summary>
		/// Backed by the field eff.
		/// </summary>
		public float Efficiency
		{
			get {return eff;}
			set {eff = value;}
		}
		
		/// <summary>
		/// Backed by the field iCont; the property name uses a lowercase c.
		/// </summary>
		public float Icont	
		{	
			get {return iCont ;}
			set {iCont = value ;}
		}

		public float IMax	
		{	
			get {return iMax ;}
			set {iMax = value;}
		}

		//MOTOR LOSSES
		public float Np1
		{
			get {return np1;}
			set {np1 = value;}
		}

		public float Np2
		{
			get {return np2;}
			set {np2 = value;}
		}

		public float Np3
		{
			get {return np3;}
			set {np3 = value;}
		}

		public float Mp0
		{	
			get {return mp0 ;}
			set {mp0 = value;}
		}

	
		public float Mp1
		{	
			get {return mp1 ;}
			set {mp1 = value;}
		}

		public float Mp2
		{	
			get {return mp2 ;}
			set {mp2 = value;}
		}

		public float TContMargin
		{	
			get {return tContMargin ;}
			set {tContMargin = value;}
		}

		public float TMaxMargin
		{	
			get {return tMaxMargin ;}
			set {tMaxMargin = value;}
		}
		
		public float FswN
		{	
			get {return fswN ;}
			set {fswN = value;}
		}

		public float Uol_data
		{	
			get {return uol_data ;}
			set {uol_data = value;}
		}

		

		public float MN
		{	
			get {return mN ;}
			set {mN = value;}
		}
				
		public float Mcs
		{	
			get {return mcs ;}
			set {mcs = value;}
		}

		public float Ics
		{	
			get {return ics ;}
			set {ics = value;}
		}
		public float NN
		{	
			get {return nN;}
			set {nN = value;}
		}
		public float Ksw
		{	
			get {return ksw ;}
			set {ksw = value;}
		}

		public float Kt
		{	
			get {return kt ;}
			set {kt = value;}
		}

		public float MotRmsTorque
		{	
			get {return motRmsTorque;}
			set {motRmsTorque = value;}
		}
		
		public float RMSCurrent
		{	
			get {return rmsCurrent;}
			set {rmsCurrent = value;}
		}
		
		public float MaxCurrent
		{	
			get {return maxCurrent;}
			set {maxCurrent = value;}
		}
		
		/// <summary>
		/// Returns the stored collection itself, so changes made through it reach every holder of
		/// this object.
		/// </summary>
		public HashList SegmentCurrent
		{
			get {return segmentCurrent;}
			set {segmentCurrent = value;}
		}


		public float ReqTnrms
		{	
			get {return reqTnrms ;}
			set {reqTnrms = value;}
		}
		public float ResTnrms
		{	
			get {return resTnrms ;}
			set {resTnrms = value;}
		}
		public float MarTnrms
		{	
			get {return marTnrms ;}
			set {marTnrms =  value;}
		}

		public float ReqPnrms
		{	
			get {return reqPnrms ;}
			set {reqPnrms = value;}
		}
		public float ResPnrms
		{	
			get {return resPnrms ;}
			set {resPnrms = value;}
		}
		public float MarPnrms
		{	
			get {return marPnrms ;}
			set {marPnrms =  value;}
		}
		
		public float ReqTnmin
		{	
			get {return reqTnmin ;}
			set {reqTnmin = value;}
		}
		public float ResTnmin
		{	
			get {return resTnmin ;}
			set {resTnmin = value;}
		}
		public float MarTnmin
		{	
			get {return marTnmin ;}
			set {marTnmin = value;}
		}

		/// <summary>
		/// MaxSpeed and CatMaxSpeed are separate values, and neither limits or updates the other.
		/// </summary>
		public float MaxSpeed
		{	
			get {return maxSpeed ;}
			set {maxSpeed = value;}
		}
		
		public float Jrot
		{	
			get {return jrot ;}
			set {jrot = value;}
		}

		public float BackEMF
		{	
			get {return backEMF;}
			set {backEMF = value;}
		}

		public float CatMaxSpeed
		{	
			get {return catMaxSpeed ;}
			set {catMaxSpeed = value;}
		}

		public float Plossmotor
		{	
			get {return plossmotor ;}
			set {plossmotor = value;}
		}

        public float Ruv
        {
            get { return ruv; }
            set { ruv = value; }
        }

        public float Ke
        {
            get { return ke; }
            set { ke = value; }
        }

        public float Luv
        {
            get { return luv; }
            set { luv = value; }
        }

		public float FwpSpeed
		{
            get { return fwpSpeed; }
            set { fwpSpeed = value; }
		}

		public string Family
		{	
			get {return family ;}
			set {family = value;}
		}


        public string TempRiseClass
		{	
			get {return tempRiseClass ;}
			set {tempRiseClass = value;}
		}


		public float TMax
		{	
			get {return tMax;}
			set {tMax = value;}
		}
		
		
		public float Cosfi
		{	
			get {return cosfi;}
			set {cosfi = value;}
		}

		public float Sinfi
		{	
			get {return sinfi ;}
			set {sinfi = value;}
		}

		public int PoleNo
		{	
			get {return poleNo ;}
			set {poleNo = value;}
		}

				
	
		/// <summary>
		/// Backed by the string field loadabilityCurve.
		/// </summary>
		public string LC
		{
			get {return loadabilityCurve ;}
			set {loadabilityCurve = value;}
		}


		/// <summary>
		/// Backed by the int field iech.
		/// </summary>
		public int IECH
		{	
			get {return iech;}
			set {iech = value;}
		}
		

		public float RtdTetaMeas
		{	
			get {return rtdTetaMeas ;}
			set {rtdTetaMeas = value;}
		}
		

		public float RtdInoload
		{	
			get {return rtdInoload;}
			set {rtdInoload = value;}
		}

		public float RtdPnoload
		{	
			get {return rtdPnoload ;}
			set {rtdPnoload = value;}
		}

		public bool IsUserValues
		{	
			get {return isUserValues;}
			set {isUserValues = value;}
		}

		public string ThermalMargin
		{	
			get {return thermalMargin;}
			set {thermalMargin = value;}
		}

         public string Cooling
		{	
			get {return cooling ;}
			set {cooling = value;}
		}

         public float UfwpMax
         {
             get { return ufwpMax; }
             set { ufwpMax = value; }
         }

		public HashList MotorGraphs
		{
			get {return motorGraphs ;}
			set {motorGraphs = value;}
		}

		public HashList PerformanceGraphs
		{	
			get {return performanceGraphs;}
			set {performanceGraphs = value;}
		}

		public HashList ActualCurrentGraphs
		{	
			get {return actualCurrentGraphs ;}
			set {actualCurrentGraphs = value;}
		}

		//MOTOR LOSSES
		public InductionMotLoss  MotLosses
		{	
			get {return motLosses ;}
			set {motLosses = value;}
		}

		public string ICClass
		{	
			get {return icclass ;}
			set {icclass = value;}

		}

		public float InertiaRatio
		{	
			get {return inertiaRatio ;}
			set {inertiaRatio = value;}
		}

	
	
		/// <summary>
		/// Kept apart from the torque values above; setting one of them does not change it.
		/// </summary>
		public float Mmax_motor
		{	
			get {return mmax_motor ;}
			set {mmax_motor = value; }
		}


		#endregion
   
	}
}
