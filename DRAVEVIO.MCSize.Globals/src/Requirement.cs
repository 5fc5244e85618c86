/*
 * Requirement value holders for sizing: an empty UnitRequirements base, MotionRequirements for the
 * movement profile, classes for conveyor, rack and pinion, lead screw, feed roll, winder and other
 * mechanisms and gearings, and MotorRequirements for motor and supply choices. Each class is a set
 * of private fields behind plain get/set properties, with no validation or computed values, so any
 * number, including negative, zero or NaN, is stored as given. Fields without an initializer start
 * at their type's default: 0 for numbers, null for strings and arrays. The base declares no
 * members, so code holding a UnitRequirements reference must cast to the concrete class to reach
 * any value.
 */
using System;

namespace DRAVEVIO.MCSize.Globals
{
    /// <summary>
    /// This class serves as a parent class for all the requirement value classes
    /// </summary>
    public class UnitRequirements
    {
        /// <summary>
        /// Empty public constructor; derived classes reach it through the implicit base call, and
        /// the base adds no state of its own.
        /// </summary>
        public UnitRequirements()
        {
        }
    }

    /// <summary>
    /// This class serves as a parent for all the motion system.
    /// </summary>
    public class MotionRequirements : UnitRequirements
    {
        #region Variable declarations
        /// <summary>
        /// No initializer here, so each of these fields holds its type's default until a caller
        /// sets it through the matching property.
        /// </summary>
        private LoadType loadType;
        private CurveType curveType;
        private ProfileType profileType;
        /// <summary>
        /// The explicit = 0 initializers equal the float default, so they change nothing; distance,
        /// time and dwell time all start at 0 and are never checked for sign or order.
        /// </summary>
        private float movementDistance = 0;
        private float movementTime = 0;
        private float movementDwellTime = 0;
        /// <summary>
        /// graphType is declared apart from the other type fields but behaves the same way, keeping
        /// its default until MotionGraphType is set.
        /// </summary>
        private GraphType graphType;
        /// <summary>
        /// distanceUnit starts null, so DistanceUnit returns null, not an empty string, on an
        /// instance whose unit was never assigned.
        /// </summary>
        private string distanceUnit = null;
        #endregion

        #region Constructors

        #endregion

        #region Properties
        /// <summary>
        /// Pass-through property: the setter stores the value with no check and raises no
        /// notification, so nothing else in the object updates when it changes.
        /// </summary>
        public GraphType MotionGraphType
        {
            get
            {
                return graphType;
            }
            set
            {
                graphType = value;
            }

        }
        public LoadType MotionLoadType
        {
            get
            {
                return loadType;
            }
            set
            {
                loadType = value;
            }
        }
        public CurveType MotionCurveType
        {
            get
            {
                return curveType;
            }
            set
            {
                curveType = value;
            }
        }
        public ProfileType MotionProfileType
        {
            get
            {
                return profileType;
            }
            set
            {
                profileType = value;
            }
        }
        /// <summary>
        /// MovementDistance, MovementTime and MovementDwellTime are independent; setting one never
        /// adjusts the others, so a time of 0 with a nonzero distance is stored as is.
        /// </summary>
        public float MovementDistance
        {
            get
            {
                return movementDistance;
            }
            set
            {
                movementDistance = value;
            }
        }

        public float MovementTime
        {
            get
            {
                return movementTime;
            }
            set
            {
                movementTime = value;
            }
        }

        public float MovementDwellTime
        {
            get
            {
                return movementDwellTime;
            }
            set
            {
                movementDwellTime = value;
            }
        }

        /// <summary>
        /// Free text with no list of accepted units; any string, including null, is stored.
        /// </summary>
        public string DistanceUnit
        {
            get
            {
                return distanceUnit;
            }
            set
            {
                distanceUnit = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Class for conveyor requirement values.
    /// </summary>
    public class ConveyorRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Thirteen floats in one declaration with no access modifier, so all are private; each
        /// starts at 0 and is exposed below under its capitalized name, in a different order from
        /// this list.
        /// </summary>
        float couplingInertia, driverRollerInertia,
            drivenRollerInertia, driverRollerDia, drivenRollerDia, idlerRollerInertia,
            idlerRollerDia, beltMass, loadMass,
            coefficientFriction, inclinedAngle, opposingForce, efficiency;
        #endregion

        #region Properties
        /// <summary>
        /// CouplingInertia is declared separately in each class that has it, with no shared base
        /// property, so a caller must know the concrete class to read it.
        /// </summary>
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float DriverRollerInertia
        {
            get { return driverRollerInertia; }
            set { driverRollerInertia = value; }
        }
        public float DrivenRollerInertia
        {
            get { return drivenRollerInertia; }
            set { drivenRollerInertia = value; }
        }
        public float IdlerRollerInertia
        {
            get { return idlerRollerInertia; }
            set { idlerRollerInertia = value; }
        }
        /// <summary>
        /// Driver, driven and idler roller diameters are set independently, so nothing keeps them
        /// consistent with each other or with the roller inertias.
        /// </summary>
        public float DriverRollerDia
        {
            get { return driverRollerDia; }
            set { driverRollerDia = value; }
        }
        public float DrivenRollerDia
        {
            get { return drivenRollerDia; }
            set { drivenRollerDia = value; }
        }
        public float IdlerRollerDia
        {
            get { return idlerRollerDia; }
            set { idlerRollerDia = value; }
        }
        public float LoadMass
        {
            get { return loadMass; }
            set { loadMass = value; }
        }
        public float BeltMass
        {
            get { return beltMass; }
            set { beltMass = value; }
        }
        /// <summary>
        /// CoefficientFriction accepts any float; an instance reports 0 before it is set.
        /// </summary>
        public float CoefficientFriction
        {
            get { return coefficientFriction; }
            set { coefficientFriction = value; }
        }
        /// <summary>
        /// Efficiency starts at 0 like every other field here, not at 1, so an instance whose
        /// efficiency was never assigned reports zero; the same holds in every class in this
        /// namespace that has an Efficiency property.
        /// </summary>
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }
        /// <summary>
        /// No unit or range is attached to InclinedAngle here; the stored float is returned
        /// unchanged.
        /// </summary>
        public float InclinedAngle
        {
            get { return inclinedAngle; }
            set { inclinedAngle = value; }
        }

        #endregion

    }

    /// <summary>
    /// Class for Rackpinion requirement values.
    /// </summary>
    public class RackPinionRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Nine private floats, all starting at 0; the friction, angle, force and efficiency
        /// members repeat those of ConveyorRequirements but are declared again, not inherited.
        /// </summary>
        float couplingInertia,
        loadMass, rackMass, pinionInertia, pinionDiameter,
            coefficientFriction, inclinedAngle, opposingForce, efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float LoadMass
        {
            get { return loadMass; }
            set { loadMass = value; }
        }
        /// <summary>
        /// RackMass and LoadMass are separate fields; nothing here adds them or ties one to the
        /// other.
        /// </summary>
        public float RackMass
        {
            get { return rackMass; }
            set { rackMass = value; }
        }
        public float PinionInertia
        {
            get { return pinionInertia; }
            set { pinionInertia = value; }
        }
        /// <summary>
        /// PinionDiameter and PinionInertia are stored independently, so changing the diameter does
        /// not change the inertia.
        /// </summary>
        public float PinionDiameter
        {
            get { return pinionDiameter; }
            set { pinionDiameter = value; }
        }
        public float CoefficientFriction
        {
            get { return coefficientFriction; }
            set { coefficientFriction = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }
        public float InclinedAngle
        {
            get { return inclinedAngle; }
            set { inclinedAngle = value; }
        }

        #endregion

    }

    /// <summary>
    /// Class for LeadScrew requirement values.
    /// </summary>
    public class LeadScrewRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Ten private floats in one declaration, one per line, all starting at 0.
        /// </summary>
        float couplingInertia,
        loadMass,
        tableMass,
        counterBalanceMass,
        leadScrewInertia,
        leadScrewPitch,
        coefficientFriction,
        inclinedAngle,
        opposingForce,
        efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float TableMass
        {
            get { return tableMass; }
            set { tableMass = value; }
        }
        public float LoadMass
        {
            get { return loadMass; }
            set { loadMass = value; }
        }
        /// <summary>
        /// CounterBalanceMass is stored as given, and reads 0 when no value was set.
        /// </summary>
        public float CounterBalanceMass
        {
            get { return counterBalanceMass; }
            set { counterBalanceMass = value; }
        }
        public float LeadScrewInertia
        {
            get { return leadScrewInertia; }
            set { leadScrewInertia = value; }
        }
        /// <summary>
        /// LeadScrewPitch accepts 0 or negative values without a check.
        /// </summary>
        public float LeadScrewPitch
        {
            get { return leadScrewPitch; }
            set { leadScrewPitch = value; }
        }
        public float CoefficientFriction
        {
            get { return coefficientFriction; }
            set { coefficientFriction = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }
        public float InclinedAngle
        {
            get { return inclinedAngle; }
            set { inclinedAngle = value; }
        }

        #endregion

    }

    /// <summary>
    /// Class for FeedRoll requirement values.
    /// </summary>
    public class FeedRollRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Eight floats, then two counts as ints and efficiency as its own float; splitting the
        /// declarations changes only the types, since all remain private by default.
        /// </summary>
        float couplingInertia,
         loadMass,
         driveFeedRollInertia,
         pinchFeedRollInertia,
         driveFeedRollDia,
         pinchFeedRollDia,
         stripTension,
         frictionalForce;
        int noOfDriveFeedRoll, noOfPinchFeedRoll;
        float efficiency;
        #endregion


        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float LoadMass
        {
            get { return loadMass; }
            set { loadMass = value; }
        }
        public float DriveFeedRollInertia
        {
            get { return driveFeedRollInertia; }
            set { driveFeedRollInertia = value; }
        }
        public float PinchFeedRollInertia
        {
            get { return pinchFeedRollInertia; }
            set { pinchFeedRollInertia = value; }
        }
        public float DriveFeedRollDia
        {
            get { return driveFeedRollDia; }
            set { driveFeedRollDia = value; }
        }
        public float PinchFeedRollDia
        {
            get { return pinchFeedRollDia; }
            set { pinchFeedRollDia = value; }
        }
        /// <summary>
        /// StripTension and FrictionalForce are stored values; neither is derived from the roll or
        /// mass fields.
        /// </summary>
        public float StripTension
        {
            get { return stripTension; }
            set { stripTension = value; }
        }
        public float FrictionalForce
        {
            get { return frictionalForce; }
            set { frictionalForce = value; }
        }
        /// <summary>
        /// Roll counts are int, so they cannot hold fractions, and negative counts are stored
        /// without a check.
        /// </summary>
        public int NoOfDriveFeedRoll
        {
            get { return noOfDriveFeedRoll; }
            set { noOfDriveFeedRoll = value; }
        }
        public int NoOfPinchFeedRoll
        {
            get { return noOfPinchFeedRoll; }
            set { noOfPinchFeedRoll = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion


    }
    /// <summary>
    /// Class for Cylinder requirement values
    /// </summary>
    public class CylinderRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Five private floats; the field converionDia backs the ConversionDia property, so a
        /// search for the property's name will not find its field.
        /// </summary>
        float couplingInertia,
        loadInertia, converionDia, efficiency, opposingForce;

        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        /// <summary>
        /// This class keeps a LoadInertia where the linear mechanism classes keep a LoadMass.
        /// </summary>
        public float LoadInertia
        {
            get { return loadInertia; }
            set { loadInertia = value; }
        }
        public float ConversionDia
        {
            get { return converionDia; }
            set { converionDia = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for rotating table requirement values
    /// </summary>
    public class RotatingTableRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Seven private floats starting at 0; the order of the properties below differs from this
        /// list and has no effect.
        /// </summary>
        float couplingInertia,
        loadMass, tableInertia, loadCenterDistance, opposinForceDistance, opposingForce, efficiency;

        #endregion

        #region Properties
        /// <summary>
        /// TableInertia and LoadMass are stored separately; nothing here combines the load mass
        /// with LoadCenterDistance.
        /// </summary>
        public float TableInertia
        {
            get { return tableInertia; }
            set { tableInertia = value; }
        }
        public float LoadCenterDistance
        {
            get { return loadCenterDistance; }
            set { loadCenterDistance = value; }
        }
        /// <summary>
        /// OpposinForceDistance pairs with OpposingForce only by name; neither setter reads or
        /// changes the other.
        /// </summary>
        public float OpposinForceDistance
        {
            get { return opposinForceDistance; }
            set { opposinForceDistance = value; }
        }
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float LoadMass
        {
            get { return loadMass; }
            set { loadMass = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for user defined requirement
    /// </summary>
    public class UserDefinedRequirements : UnitRequirements
    {
        #region Variable declarations
        /// <summary>
        /// Six private floats; ConversionDia again reads and writes the field converionDia.
        /// </summary>
        float couplingInertia,
        loadMass, converionDia, coefficientFriction, opposingForce, efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float LoadMass
        {
            get { return loadMass; }
            set { loadMass = value; }
        }
        /// <summary>
        /// Friction, force and efficiency are declared again here rather than inherited from
        /// another mechanism class.
        /// </summary>
        public float CoefficientFriction
        {
            get { return coefficientFriction; }
            set { coefficientFriction = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }
        public float ConversionDia
        {
            get { return converionDia; }
            set { converionDia = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for winder requirement values
    /// </summary>
    public class WinderRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Nine private floats, one per line, all starting at 0.
        /// </summary>
        float couplingInertia,
        coreInertia,
        maxRollerDia,
        minRollerDia,
        width,
        density,
        tension,
        opposingForce,
        efficiency;
        #endregion

        #region Properties
        public float CoreInertia
        {
            get { return coreInertia; }
            set { coreInertia = value; }
        }
        /// <summary>
        /// MaxRollerDia and MinRollerDia are set independently; nothing here keeps the minimum at
        /// or below the maximum, so a swapped pair is stored as given.
        /// </summary>
        public float MaxRollerDia
        {
            get { return maxRollerDia; }
            set { maxRollerDia = value; }
        }
        public float MinRollerDia
        {
            get { return minRollerDia; }
            set { minRollerDia = value; }
        }
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float Width
        {
            get { return width; }
            set { width = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }
        public float OpposingForce
        {
            get { return opposingForce; }
            set { opposingForce = value; }
        }
        /// <summary>
        /// Density, Width and Tension are plain stored values; no diameter-dependent result is
        /// computed in this class.
        /// </summary>
        public float Density
        {
            get { return density; }
            set { density = value; }
        }
        public float Tension
        {
            get { return tension; }
            set { tension = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for Gear-gear request values
    /// </summary>
    public class GearGearRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Six private floats; tooth counts are floats here, so fractional or negative counts are
        /// accepted.
        /// </summary>
        float couplingInertia,
        driverGearInertia,
        drivenGearInertia,
        driverGearTeeth,
        drivenGearTeeth,
        efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float DriverGearInertia
        {
            get { return driverGearInertia; }
            set { driverGearInertia = value; }
        }
        public float DrivenGearInertia
        {
            get { return drivenGearInertia; }
            set { drivenGearInertia = value; }
        }
        /// <summary>
        /// DriverGearTeeth and DrivenGearTeeth are separate values; this class computes no ratio
        /// from them, and either may be 0.
        /// </summary>
        public float DriverGearTeeth
        {
            get { return driverGearTeeth; }
            set { driverGearTeeth = value; }
        }
        public float DrivenGearTeeth
        {
            get { return drivenGearTeeth; }
            set { drivenGearTeeth = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion
    }


    /// <summary>
    /// Class for GearBox request values
    /// </summary>
    public class GearBoxRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Four private floats, all starting at 0.
        /// </summary>
        float couplingInertia,
        gearBoxInertia,
        gearRatio,
        efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float GearBoxInertia
        {
            get { return gearBoxInertia; }
            set { gearBoxInertia = value; }
        }
        /// <summary>
        /// GearRatio is stored directly rather than derived, and accepts 0.
        /// </summary>
        public float GearRatio
        {
            get { return gearRatio; }
            set { gearRatio = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for gear head request values
    /// </summary>
    public class GearheadRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Same four-member shape as GearBoxRequirements, but the two classes share only the empty
        /// base, so one cannot be cast to the other.
        /// </summary>
        float couplingInertia,
        gearheadInertia,
        gearRatio,
        efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float GearheadInertia
        {
            get { return gearheadInertia; }
            set { gearheadInertia = value; }
        }
        public float GearRatio
        {
            get { return gearRatio; }
            set { gearRatio = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for belt and pulley request values
    /// </summary>
    public class BeltAndPulleyRequirments : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// type has no initializer, so Type reports the default of GearType until set.
        /// </summary>
        GearType type;
        /// <summary>
        /// Seven private floats starting at 0.
        /// </summary>
        float couplingInertia,
        driverPulleyInertia,
        drivenPulleyInertia,
        driverPulleyDia,
        drivenPulleyDia,
        beltMass,
        efficiency;
        #endregion

        #region Properties
        public GearType Type
        {
            get { return type; }
            set { type = value; }
        }
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float DriverPulleyInertia
        {
            get { return driverPulleyInertia; }
            set { driverPulleyInertia = value; }
        }
        public float DrivenPulleyInertia
        {
            get { return drivenPulleyInertia; }
            set { drivenPulleyInertia = value; }
        }
        /// <summary>
        /// Pulley diameters are independent values; no ratio is computed from them here.
        /// </summary>
        public float DriverPulleyDia
        {
            get { return driverPulleyDia; }
            set { driverPulleyDia = value; }
        }
        public float DrivenPulleyDia
        {
            get { return drivenPulleyDia; }
            set { drivenPulleyDia = value; }
        }
        public float BeltMass
        {
            get { return beltMass; }
            set { beltMass = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for chain and sprocket request values.
    /// </summary>
    public class ChainAndSprocketRequirements : UnitRequirements
    {
        #region Variable Declarations
        /// <summary>
        /// Eight private floats; sprocket teeth are floats, as the gear teeth are in
        /// GearGearRequirements.
        /// </summary>
        float couplingInertia,
        driverSprocketInertia,
        drivenSprocketInertia,
        driverSprocketTeeth,
        drivenSprocketTeeth,
        driverSprocketDia,
        chainMass,
        efficiency;
        #endregion

        #region Properties
        public float CouplingInertia
        {
            get { return couplingInertia; }
            set { couplingInertia = value; }
        }
        public float DriverSprocketInertia
        {
            get { return driverSprocketInertia; }
            set { driverSprocketInertia = value; }
        }
        public float DrivenSprocketInertia
        {
            get { return drivenSprocketInertia; }
            set { drivenSprocketInertia = value; }
        }
        public float DriverSprocketTeeth
        {
            get { return driverSprocketTeeth; }
            set { driverSprocketTeeth = value; }
        }
        public float DrivenSprocketTeeth
        {
            get { return drivenSprocketTeeth; }
            set { drivenSprocketTeeth = value; }
        }
        /// <summary>
        /// Only the driver sprocket has a diameter member; the driven sprocket has teeth and
        /// inertia only.
        /// </summary>
        public float DriverSprocketDia
        {
            get { return driverSprocketDia; }
            set { driverSprocketDia = value; }
        }
        public float ChainMass
        {
            get { return chainMass; }
            set { chainMass = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion
    }

    /// <summary>
    /// No request class
    /// </summary>
    public class NoneRequirements : UnitRequirements
    {
        /// <summary>
        /// Three private floats declared outside the region block; region markers have no effect on
        /// compilation.
        /// </summary>
        float inertia,
        gearRatio,
        efficiency;

        #region Properties
        /// <summary>
        /// This class exposes Inertia and has no CouplingInertia member, unlike the mechanism and
        /// gearing classes.
        /// </summary>
        public float Inertia
        {
            get { return inertia; }
            set { inertia = value; }
        }
        /// <summary>
        /// GearRatio and Efficiency start at 0, as in the other classes.
        /// </summary>
        public float GearRatio
        {
            get { return gearRatio; }
            set { gearRatio = value; }
        }
        public float Efficiency
        {
            get { return efficiency; }
            set { efficiency = value; }
        }

        #endregion
    }

    /// <summary>
    /// Class for Motor requirements
    /// </summary>
    public class MotorRequirements : UnitRequirements
    {
        #region Variable declarations
        /// <summary>
        /// Mixed string, int, float and array fields; strings and the array start null, numbers
        /// start at 0, and requiredType starts at its type's default.
        /// </summary>
        string name;
        MotorType requiredType;
        string family;
        string feedback;
        string iCClass;
        string tempRiseClass;
        int motorAmount;
        /// <summary>
        /// PoleNo, Size and JRatio are strings, not numbers, so any text is stored and a numeric
        /// comparison needs a parse first.
        /// </summary>
        string poleNo;
        string size;
        string jRatio;
        /// <summary>
        /// Brake is an int rather than a bool; this class places no limit on which ints it holds.
        /// </summary>
        int brake;
        /// <summary>
        /// quadrantVal starts null and is never created in this class.
        /// </summary>
        QuadrantValues[] quadrantVal;
        float rmsSpeed, rmsTorque, maxTorque;
        string maxMargin;
        string maxSpeedRule;
        /// <summary>
        /// minVoltage, motorVoltage and motorFreq are independent; nothing here checks the motor
        /// voltage against the minimum.
        /// </summary>
        float minVoltage, motorVoltage, motorFreq;
        string inuFamily, supplyType;
        int supplyPulse;
        string reqTypeDes, reqPu;
        int reqSelection;
        float motorAltitude, motorTemperature;
        int switchingFreq;
        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public MotorType RequiredType
        {
            get { return requiredType; }
            set { requiredType = value; }
        }
        public string Family
        {
            get { return family; }
            set { family = value; }
        }
        public string Feedback
        {
            get { return feedback; }
            set { feedback = value; }
        }
        public string ICClass
        {
            get { return iCClass; }
            set { iCClass = value; }
        }
        public int MotorAmount
        {
            get { return motorAmount; }
            set { motorAmount = value; }
        }
        public string PoleNo
        {
            get { return poleNo; }
            set { poleNo = value; }
        }
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        public string JRatio
        {
            get { return jRatio; }
            set { jRatio = value; }
        }
        public int Brake
        {
            get { return brake; }
            set { brake = value; }
        }
        /// <summary>
        /// The getter returns the stored array itself and the setter keeps the caller's reference,
        /// so writing an element through either reference changes what every holder sees.
        /// </summary>
        public QuadrantValues[] QuadrantVal
        {
            get { return quadrantVal; }
            set { quadrantVal = value; }
        }
        public float RMSSpeed
        {
            get { return rmsSpeed; }
            set { rmsSpeed = value; }
        }
        public float RMSTorque
        {
            get { return rmsTorque; }
            set { rmsTorque = value; }
        }
        public float MaxTorque
        {
            get { return maxTorque; }
            set { maxTorque = value; }
        }
        public string TempRiseClass
        {
            get { return tempRiseClass; }
            set { tempRiseClass = value; }
        }
        /// <summary>
        /// MaxMargin and MaxSpeedRule are strings although the speed and torque values beside them
        /// are floats.
        /// </summary>
        public string MaxMargin
        {
            get { return maxMargin; }
            set { maxMargin = value; }
        }
        public string MaxSpeedRule
        {
            get { return maxSpeedRule; }
            set { maxSpeedRule = value; }
        }
        public float MinVoltage
        {
            get { return minVoltage; }
            set { minVoltage = value; }
        }
        public float MotorVoltage
        {
            get { return motorVoltage; }
            set { motorVoltage = value; }
        }
        public float MotorFreq
        {
            get { return motorFreq; }
            set { motorFreq = value; }
        }
        public string InuFamily
        {
            get { return inuFamily; }
            set { inuFamily = value; }
        }
        public string SupplyType
        {
            get { return supplyType; }
            set { supplyType = value; }
        }
        /// <summary>
        /// SupplyPulse and SwitchingFreq are ints while MotorFreq is a float.
        /// </summary>
        public int SupplyPulse
        {
            get { return supplyPulse; }
            set { supplyPulse = value; }
        }
        public string ReqTypeDes
        {
            get { return reqTypeDes; }
            set { reqTypeDes = value; }
        }
        public string ReqPu
        {
            get { return reqPu; }
            set { reqPu = value; }
        }
        public int ReqSelection
        {
            get { return reqSelection; }
            set { reqSelection = value; }
        }
        public float MotorAltitude
        {
            get { return motorAltitude; }
            set { motorAltitude = value; }
        }
        public float MotorTemperature
        {
            get { return motorTemperature; }
            // The setter only assigns the value; it differs from the others in layout alone.
            set
            {
                motorTemperature = value;
            }
        }
        public int SwitchingFreq
        {
            get { return switchingFreq; }
            set { switchingFreq = value; }
        }

        #endregion
    }
}
