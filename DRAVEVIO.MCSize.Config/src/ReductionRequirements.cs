/*
 * Stores the mechanical transmission inputs for a reduction: the required GearType, efficiency,
 * ratio and overall inertia, plus separate groups of inertias, diameters, teeth counts and masses
 * for gears, pulleys with a belt, and sprockets with a chain. Every property passes straight
 * through to its field with no checks, so values are kept exactly as set and read as 0 until
 * assigned. Which group a caller fills is up to the caller; nothing here ties the groups to
 * RequiredType.
 */
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for RedRequirements.
	/// </summary>
	internal class ReductionRequirements
	{
		#region Private declarations

		private GearType requiredType;
		/// <summary>
		/// Coupling, gearbox and gearhead inertias sit beside the per-element ones. All are stored
		/// independently, and no total is kept in step with Inertia.
		/// </summary>
		private float couplingInertia;
		private float driverGearInertia;
		private float drivenGearInertia;
		/// <summary>
		/// Teeth counts are floats, so fractional values are accepted unchanged.
		/// </summary>
		private float driverGearTeeth;
		private float drivenGearTeeth;
		private float efficiency;
		private float gearBoxInertia;
		private float gearheadInertia;
		private float gearRatio;
		private float driverPulleyInertia;
		private float drivenPulleyInertia;
		private float driverPulleyDia;
		private float drivenPulleyDia;
		private float beltMass;
		private float driverSprocketInertia;
		private float drivenSprocketInertia;
		/// <summary>
		/// The sprocket group stores a diameter for the driver side only; the driven side has only
		/// teeth and inertia.
		/// </summary>
		private float driverSprocketDia;
		private float driverSprocketTeeth;
		private float drivenSprocketTeeth;
		private float chainMass;
		private float inertia;

		#endregion

		#region Constructor

		internal ReductionRequirements()
		{
			
		}

		#endregion
		
		#region Internal Properties

		/// <summary>
		/// Until set, this holds the enum value 0, like any unassigned enum field.
		/// </summary>
		internal GearType RequiredType
		{
			get {return this.requiredType;}
			set {requiredType = value;}
		}

		internal float CouplingInertia
		{
			get {return couplingInertia;}
			set {couplingInertia = value;}
		}

		internal float DriverGearInertia
		{
			get {return driverGearInertia;}
			set {driverGearInertia = value;}
		}

		internal float DrivenGearInertia
		{
			get {return drivenGearInertia;}
			set {drivenGearInertia = value;}
		}

		internal float DriverGearTeeth
		{
			get {return driverGearTeeth;}
			set {driverGearTeeth = value;}
		}

		internal float DrivenGearTeeth
		{
			get {return drivenGearTeeth;}
			set {drivenGearTeeth = value;}
		}

		internal float Efficiency
		{
			get {return efficiency;}
			set {efficiency = value;}
		}

		internal float GearBoxInertia
		{
			get {return gearBoxInertia;}
			set {gearBoxInertia = value;}
		}

		internal float GearheadInertia
		{
			get {return gearheadInertia;}
			set {gearheadInertia = value;}
		}

		internal float GearRatio
		{
			get {return gearRatio;}
			set {gearRatio = value;}
		}

		internal float DriverPulleyInertia
		{
			get {return driverPulleyInertia;}
			set {driverPulleyInertia = value;}
		}

		internal float DrivenPulleyInertia
		{
			get {return drivenPulleyInertia;}
			set {drivenPulleyInertia = value;}
		}

		internal float DriverPulleyDia
		{
			get {return driverPulleyDia;}
			set {driverPulleyDia = value;}
		}

		internal float DrivenPulleyDia
		{
			get {return drivenPulleyDia;}
			set {drivenPulleyDia = value;}
		}

		internal float BeltMass
		{
			get {return beltMass;}
			set {beltMass = value;}
		}

		internal float DriverSprocketInertia
		{
			get {return driverSprocketInertia;}
			set {driverSprocketInertia = value;}
		}

		internal float DrivenSprocketInertia
		{
			get {return drivenSprocketInertia;}
			set {drivenSprocketInertia = value;}
		}

		internal float DriverSprocketDia
		{
			get {return driverSprocketDia;}
			set {driverSprocketDia = value;}
		}

		internal float DriverSprocketTeeth
		{
			get {return driverSprocketTeeth;}
			set {driverSprocketTeeth = value;}
		}

		internal float DrivenSprocketTeeth
		{
			get {return drivenSprocketTeeth;}
			set {drivenSprocketTeeth = value;}
		}

		internal float ChainMass
		{
			get {return chainMass;}
			set {chainMass = value;}
		}

		internal float Inertia
		{
			get {return inertia;}
			set {inertia = value;}
		}

		#endregion
	}
}
