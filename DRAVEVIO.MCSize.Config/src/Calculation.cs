using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	//Defines what values to use in network fault calcualtions if they are missing in the DB
	internal struct NetworkCheckDefaultParams
	{
		private float pdcDCFilter;
		private float pdcACFilter;
		private float pdcISUFilter;
		private float udcDCFilter;
		private float udcACFilter;
		private float udcISUFilter;
		private float lDCFilter;
		private float lACFilter;
		private float lISUFilter;
		private float l2ISUFilter;
		private float cdcDCFilter;
		private float cdcACFilter;
		private float cdcISUFilter;
		private float cacISUFilter;
		private float cableQty;

		#region properties

		internal float PdcDCFilter {
			get {
				return this.pdcDCFilter;
			}
			set {
				this.pdcDCFilter = value;
			}
		}

		internal float PdcACFilter {
			get {
				return this.pdcACFilter;
			}
			set {
				this.pdcACFilter = value;
			}
		}

		internal float PdcISUFilter {
			get {
				return this.pdcISUFilter;
			}
			set {
				this.pdcISUFilter = value;
			}
		}

		internal float UdcDCFilter {
			get {
				return this.udcDCFilter;
			}
			set {
				this.udcDCFilter = value;
			}
		}

		internal float UdcACFilter {
			get {
				return this.udcACFilter;
			}
			set {
				this.udcACFilter = value;
			}
		}

		internal float UdcISUFilter {
			get {
				return this.udcISUFilter;
			}
			set {
				this.udcISUFilter = value;
			}
		}

		internal float LDCFilter {
			get {
				return this.lDCFilter;
			}
			set {
				this.lDCFilter = value;
			}
		}

		internal float LACFilter {
			get {
				return this.lACFilter;
			}
			set {
				this.lACFilter = value;
			}
		}

		internal float LISUFilter {
			get {
				return this.lISUFilter;
			}
			set {
				this.lISUFilter = value;
			}
		}

		internal float L2ISUFilter {
			get {
				return this.l2ISUFilter;
			}
			set {
				this.l2ISUFilter = value;
			}
		}

		internal float CdcDCFilter {
			get {
				return this.cdcDCFilter;
			}
			set {
				this.cdcDCFilter = value;
			}
		}

		internal float CdcACFilter {
			get {
				return this.cdcACFilter;
			}
			set {
				this.cdcACFilter = value;
			}
		}

		internal float CdcISUFilter {
			get {
				return this.cdcISUFilter;
			}
			set {
				this.cdcISUFilter = value;
			}
		}

		internal float CacISUFilter {
			get {
				return this.cacISUFilter;
			}
			set {
				this.cacISUFilter = value;
			}
		}

		internal float CableQty {
			get {
				return this.cableQty;
			}
			set {
				this.cableQty = value;
			}
		}

		#endregion
	}

#if HARMSIMULATION_PROPERTIES // second copy of HarmSimulationValues: the one in ConfInverter.cs is built
	/// <summary>
	/// Holds both the inputs and the results of a harmonics simulation; a default instance has null
	/// arrays, so they must be assigned before the struct is marshalled.
	/// </summary>
	internal struct HarmSimulationValues
	{
		private float mSk;
		private float mf;
		private float mSNm;
		private float mPk;
		private float mUn1;
		private float mUn2;
		private float mUnD;
		private float mzk;
		private float mzkD;
		private float mlc;
		private int mN;
		private float mL;
		private float mc;
		private float mUf;
		private float mIdc;
		private float mIdcD;
		private int mpn;
		private float mCable_factor;
		private float mAlfa;

		/// <summary>
		/// Field order matters because this struct is marshalled as a block: each array is
		/// marshalled inline as exactly 50 floats, so assigned arrays must hold 50 elements and
		/// fields must not be reordered or inserted.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 50)]
		private float[] mI1harm;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 50)]
		private float[] mI2harm;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 50)]
		private float[] mU1harm;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 50)]
		private float[] mU2harm;

		private float mCalc_Sk;
		private float mCosfii;
		private float mLac;
		private float mLSU;
		private float mIN2;
		private float mpdc;
		private float mPm;
		private float mLmc;
		private float mZmc;
		private float mUer;
		private float mVer;
		private float mWer;
		private float mDer;
		private float mUc;
		private float mUrel;
		private float mIrms;
		private float mRsc1;
		private float mRsc2;
		/// <summary>
		/// Marshalled inline as exactly 10 bytes; an array of any other length does not match this
		/// layout.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
		private byte[] mDllVer;
		/// <summary>
		/// Marshalled inline as exactly 50 bytes, in the same way as the harmonic arrays above.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 50)]
		private byte[] mStatus;
		private float mTHD4;
		private float mTHD2;
		private float mTHD3;
		private float mTHD1;

		#region Properties

		internal float Cable_factor {
			get {
				return this.mCable_factor;
			}
			set {
				this.mCable_factor = value;
			}
		}

		internal float Sk {
			get {
				return this.mSk;
			}
			set {
				this.mSk = value;
			}
		}

		internal float F {
			get {
				return this.mf;
			}
			set {
				this.mf = value;
			}
		}

		internal float SNm {
			get {
				return this.mSNm;
			}
			set {
				this.mSNm = value;
			}
		}

		internal float Pk {
			get {
				return this.mPk;
			}
			set {
				this.mPk = value;
			}
		}

		internal float Un1 {
			get {
				return this.mUn1;
			}
			set {
				this.mUn1 = value;
			}
		}

		internal float Un2 {
			get {
				return this.mUn2;
			}
			set {
				this.mUn2 = value;
			}
		}

		internal float UnD {
			get {
				return this.mUnD;
			}
			set {
				this.mUnD = value;
			}
		}

		internal float zk {
			get {
				return this.mzk;
			}
			set {
				this.mzk = value;
			}
		}

		internal float zkD {
			get {
				return this.mzkD;
			}
			set {
				this.mzkD = value;
			}
		}

		internal float lc {
			get {
				return this.mlc;
			}
			set {
				this.mlc = value;
			}
		}

		internal int N {
			get {
				return this.mN;
			}
			set {
				this.mN = value;
			}
		}

		internal float L {
			get {
				return this.mL;
			}
			set {
				this.mL = value;
			}
		}

		internal float c {
			get {
				return this.mc;
			}
			set {
				this.mc = value;
			}
		}

		internal float Uf {
			get {
				return this.mUf;
			}
			set {
				this.mUf = value;
			}
		}

		internal float Idc {
			get {
				return this.mIdc;
			}
			set {
				this.mIdc = value;
			}
		}

		internal float IdcD {
			get {
				return this.mIdcD;
			}
			set {
				this.mIdcD = value;
			}
		}

		internal int pn {
			get {
				return this.mpn;
			}
			set {
				this.mpn = value;
			}
		}

		internal float Alfa {
			get {
				return this.mAlfa;
			}
			set {
				this.mAlfa = value;
			}
		}

		/// <summary>
		/// Returns the array reference itself, so copies of this struct share the same array and
		/// changes through one copy show in the others.
		/// </summary>
		internal float[] I1harm {
			get {
				return this.mI1harm;
			}
			set {
				this.mI1harm = value;
			}
		}

		internal float[] I2harm {
			get {
				return this.mI2harm;
			}
			set {
				this.mI2harm = value;
			}
		}

		internal float[] U1harm {
			get {
				return this.mU1harm;
			}
			set {
				this.mU1harm = value;
			}
		}

		internal float[] U2harm {
			get {
				return this.mU2harm;
			}
			set {
				this.mU2harm = value;
			}
		}

		internal float Calc_Sk {
			get {
				return this.mCalc_Sk;
			}
			set {
				this.mCalc_Sk = value;
			}
		}

		internal float Cosfii {
			get {
				return this.mCosfii;
			}
			set {
				this.mCosfii = value;
			}
		}

		internal float Lac {
			get {
				return this.mLac;
			}
			set {
				this.mLac = value;
			}
		}

		internal float LSU {
			get {
				return this.mLSU;
			}
			set {
				this.mLSU = value;
			}
		}

		internal float IN2 {
			get {
				return this.mIN2;
			}
			set {
				this.mIN2 = value;
			}
		}

		internal float pdc {
			get {
				return this.mpdc;
			}
			set {
				this.mpdc = value;
			}
		}

		internal float Pm {
			get {
				return this.mPm;
			}
			set {
				this.mPm = value;
			}
		}

		internal float Lmc {
			get {
				return this.mLmc;
			}
			set {
				this.mLmc = value;
			}
		}

		/// <summary>
		/// Motor cable's equivalent impedance
		/// </summary>
		internal float Zmc {
			get {
				return this.mZmc;
			}
			set {
				this.mZmc = value;
			}
		}

		internal float Uer {
			get {
				return this.mUer;
			}
			set {
				this.mUer = value;
			}
		}

		internal float Ver {
			get {
				return this.mVer;
			}
			set {
				this.mVer = value;
			}
		}

		internal float Wer {
			get {
				return this.mWer;
			}
			set {
				this.mWer = value;
			}
		}

		internal float Der {
			get {
				return this.mDer;
			}
			set {
				this.mDer = value;
			}
		}

		internal float Uc {
			get {
				return this.mUc;
			}
			set {
				this.mUc = value;
			}
		}

		internal float Urel {
			get {
				return this.mUrel;
			}
			set {
				this.mUrel = value;
			}
		}

		internal float Irms {
			get {
				return this.mIrms;
			}
			set {
				this.mIrms = value;
			}
		}

		internal float Rsc1 {
			get {
				return this.mRsc1;
			}
			set {
				this.mRsc1 = value;
			}
		}

		internal float Rsc2 {
			get {
				return this.mRsc2;
			}
			set {
				this.mRsc2 = value;
			}
		}

		internal byte[] DllVer {
			get {
				return this.mDllVer;
			}
			set {
				this.mDllVer = value;
			}
		}

		internal byte[] Status {
			get {
				return this.mStatus;
			}
			set {
				this.mStatus = value;
			}
		}

		internal float THD4 {
			get {
				return this.mTHD4;
			}
			set {
				this.mTHD4 = value;
			}
		}

		internal float THD2 {
			get {
				return this.mTHD2;
			}
			set {
				this.mTHD2 = value;
			}
		}

		internal float THD3 {
			get {
				return this.mTHD3;
			}
			set {
				this.mTHD3 = value;
			}
		}

		internal float THD1 {
			get {
				return this.mTHD1;
			}
			set {
				this.mTHD1 = value;
			}
		}

		#endregion
	}

#endif
	/// <summary>
	/// Singleton class for retrieving motion curve constants
	/// </summary>
	internal class MotionCurveTable
	{
		private static MotionCurveTable Instance;
		/// <summary>
		/// Separate from Instance so that the table counts as built only once the constructor has
		/// finished.
		/// </summary>
		private static bool InstanceFlag;
		private ColCurveConstants ConstantsTable;

		/// <summary>
		/// Use GetInstance provided by this class to get an instance of this class
		/// </summary>
		private MotionCurveTable()
		{
			// Initialization of values
			ConstantsTable = new ColCurveConstants();
			// Set values for CurveName = curxxxxTriangle
			CurveConstants c = new CurveConstants(CurveType.curxxxxTriangle, 0.125f, 0.75f, 1.14286f, 9.142858f, 1.045f, 0.929f);
			// Each CurveType is added once; the constructor runs only while InstanceFlag is false.
			ConstantsTable.Add(CurveType.curxxxxTriangle, c);
			// Set values for CurveName = curAF15Starter
			c = new CurveConstants(CurveType.curAF15Starter, 0.3125f, 0.375f, 1.4545455f, 4.6545453f, 1.111f, 0.773f);
			ConstantsTable.Add(CurveType.curAF15Starter, c);
			// Set values for CurveName = curairDInTriangle
			c = new CurveConstants(CurveType.curairDInTriangle, 0.5f, 0f, 2f, 4f, 1.155f, 0.5f);
			ConstantsTable.Add(CurveType.curairDInTriangle, c);
			//Set values for CurveName = curairDirect
			c = new CurveConstants(CurveType.curairDirect, 0.01f, 1f, 1f, 101.0101f, 1f, 1f);
			ConstantsTable.Add(CurveType.curairDirect, c);
			// Set last, so if any Add above throws, GetInstance tries to build the table again on
			// the next call.
			InstanceFlag = true;
		}

		/// <summary>
		/// Used for getting an instance of the class
		/// </summary>
		/// <returns>An instance of this class</returns>
		public static MotionCurveTable GetInstance()
		{
			// Builds the table on the first call only; later calls return the same instance.
			if (!InstanceFlag) {
				Instance = new MotionCurveTable();
			}
			return Instance;
		}

		/// <summary>
		/// Used for accessing motion curve constants. 
		/// </summary>
		/// <param name="curveName">For which curve the motion curve constants are to be returned</param>
		/// <returns>An instance of MotionCurveConstants</returns>
		public CurveConstants GetCurveConstants(CurveType curveName)
		{
			// Returns the stored object, so callers share the same CurveConstants instance for a
			// given curve type.
			return ConstantsTable.Item(curveName);
		}
	}
}
