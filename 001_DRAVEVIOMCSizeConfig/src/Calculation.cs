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
