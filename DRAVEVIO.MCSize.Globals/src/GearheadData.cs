/*
 * Bundles one gearhead's catalog figures, two strings and thirteen floats, into a mutable record.
 * Every field has a get/set property that stores and returns the value unchanged. Nothing is
 * computed, range-checked or kept consistent between fields, so whatever fills the object is
 * responsible for units and plausibility.
 */
namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Holds gearhead catalog values
	/// </summary>
	public class GearheadData
	{
		#region Fields
		/// <summary>
		/// Until they are set, the string fields are null and the float fields are 0, so a
		/// half-filled record reads as zeros rather than failing.
		/// </summary>
		private string typeDesignation;
		private string family;
		/// <summary>
		/// All numeric figures, including Stages, are floats and accept any value, negative, zero
		/// or NaN alike.
		/// </summary>
		private float ratio;
		private float rtdPower;
		private float stages;
		private float rtdSpeed;
		private float maxSpeed;
		private float rtdM1;
		private float m1acc;
		private float rtdSpeedOut;
		private float rtdM2;
		private float m2acc;
		private float inertia;
		private float backlash;
		private float efficiency;
		#endregion

		#region Properties
		public string TypeDesignation
		{
			get {return typeDesignation;}
			set {typeDesignation = value;}
		}
		
		public string Family
		{
			get {return family;}
			set {family = value;}
		}
		
		public float Ratio
		{
			get {return ratio;}
			set {ratio = value;}
		}

		public float RtdPower
		{
			get {return rtdPower;}
			set {rtdPower = value;}
		}

		public float Stages
		{
			get {return stages;}
			set {stages = value;}
		}

		public float RtdSpeed
		{
			get {return rtdSpeed;}
			set {rtdSpeed = value;}
		}

		public float MaxSpeed
		{
			get {return maxSpeed;}
			set {maxSpeed = value;}
		}

		public float RtdM1
		{
			get {return rtdM1;}
			set {rtdM1 = value;}
		}

		public float M1acc
		{
			get {return m1acc;}
			set {m1acc = value;}
		}

		public float RtdSpeedOut
		{
			get {return rtdSpeedOut;}
			set {rtdSpeedOut = value;}
		}

		public float RtdM2
		{
			get {return rtdM2;}
			set {rtdM2 = value;}
		}

		public float M2acc
		{
			get {return m2acc;}
			set {m2acc = value;}
		}

		public float Inertia
		{
			get {return inertia;}
			set {inertia = value;}
		}

		public float Backlash
		{
			get {return backlash;}
			set {backlash = value;}
		}

		public float Efficiency
		{
			get {return efficiency;}
			set {efficiency = value;}
		}
		#endregion
	}
}
