using System;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// StringToEnum parses this enum by name, so renaming a member breaks values stored as text.
	/// Each unit class names its own three states: not dimensioned, dimensioned, and dimensioned
	/// with a user choice (ReqSelection "2", Module.GetDimensionValue). ToString() gives the text
	/// that is compared with "NotDimensioned", "Dimensioned" and "Modified"; for a value with several
	/// names Mono returns the one its binary search over the names, in this order, meets first, so
	/// those three stand 14th, 9th and 4th in their lines. Keep the order and the count per line.
	/// </summary>
	public enum State{
		NOT_DIMENSIONED, Not_dimensioned = NOT_DIMENSIONED, NOTDIMENSIONED = NOT_DIMENSIONED, UNDIMENSIONED = NOT_DIMENSIONED, StateUndimensioned = NOT_DIMENSIONED, NONE = NOT_DIMENSIONED, None = NOT_DIMENSIONED, NOT_DONE = NOT_DIMENSIONED, EMPTY = NOT_DIMENSIONED, NoDimensioning = NOT_DIMENSIONED, Dirty = NOT_DIMENSIONED, Defined = NOT_DIMENSIONED, OutOfScope = NOT_DIMENSIONED, NotDimensioned = NOT_DIMENSIONED, EmptyDim = NOT_DIMENSIONED, In_Progress = NOT_DIMENSIONED, ST_DEFAULT = NOT_DIMENSIONED, Idle = NOT_DIMENSIONED, INPROC = NOT_DIMENSIONED, noinput = NOT_DIMENSIONED,
		DIMENSIONED, DIMENSION_COMPLETE = DIMENSIONED, DIMENSIONING = DIMENSIONED, Dimensioning = DIMENSIONED, SIZING_DONE = DIMENSIONED, DONE = DIMENSIONED, Initialized = DIMENSIONED, Calculated = DIMENSIONED, Dimensioned = DIMENSIONED, NORMAL = DIMENSIONED, UnOptimized = DIMENSIONED, DimOK = DIMENSIONED, Completed = DIMENSIONED, ST_PASS = DIMENSIONED, MCSize = DIMENSIONED, OK = DIMENSIONED, CURRENT_COMPUTED = DIMENSIONED, complete = DIMENSIONED, partly = DIMENSIONED,
		MODIFIED, DIMENSION_COMPLETE_USER_POWERS = MODIFIED, DIM_FORCED = MODIFIED, Modified = MODIFIED, DIM_CALCULATED = MODIFIED, PARIALDIMENSIONED = MODIFIED, WARNING = MODIFIED, CHECKING_DONE = MODIFIED, FAILED = MODIFIED, Finalized = MODIFIED, Data_Error = MODIFIED, Optimized = MODIFIED, DimEdited = MODIFIED, Changed = MODIFIED, ST_OVERLOAD = MODIFIED, PreCalculated = MODIFIED, Manual = MODIFIED, StateTrouble = MODIFIED};

	/// <summary>
	/// Types of products supported. Values represent an index into 
	/// an Array. Hence do not disturb the order of the list or add new 
	/// values in middle.
	/// </summary>
	public enum ProductTypes
	{
		MCSize = 0
	}

	/// <summary>
	/// Types of Mechanics, by the mechanics RequiredType code. ToString() names the picture file.
	/// </summary>
	public enum MechanicsType{
		Conveyor, Cylinder, ELECTRIC_CYLINDER = Cylinder, FreeRotational = FeedRoll, FeedRoll = 2, LeadScrew,
		Linear = LeadScrew, RackAndPinion, RackPinion = RackAndPinion, Rotary = RotatingTable, RotatingTable = 5,
		UNDEFINED = RotatingTable, UserDefined, UpDown = UserDefined, MECH_WINDER_1Q = Winder, Winder = 7, WinderHold = Winder,
		Unwinder = UnWinder, UnWinder = 8, RMD_Unwind = UnWinder, WinderContinuous = UnWinder};

	/// <summary>
	/// Types of movement-curve.
	/// The cur* names key the constants of MotionCurveTable (jerk share 0.01, 1/8, 5/16, 1/2 of the
	/// segment). Linear stands 4th so that ToString() (reports, project files) gives it; NONE is no
	/// curve of the accel-type list.
	/// </summary>
	public enum CurveType{curairDirect, CT_LINEAR = curairDirect, CONSTANT_ACC_DEC = curairDirect, Linear = curairDirect, NoTrapezoidal = curairDirect, TRIANGULAR = curairDirect, curve_s = curairDirect,
		OneByFourScurve, curxxxxTriangle = OneByFourScurve, FiveByEightScurve, curAF15Starter = FiveByEightScurve, FullSCurve, curairDInTriangle = FullSCurve, FULLSINE = FullSCurve, NONE};

	/// <summary>
	/// Types of Motors. The value is the motor's RequiredType index (0 servo, 1 induction catalog,
	/// 2 existing servo, 3 existing induction, 4 user servo, 5 user induction); each other name
	/// stands in the group its callers test it for. UNKNOWN is no RequiredType.
	/// </summary>
	public enum MotorType{
		Servo = ServoMotor, IndMotor = ServoMotor, S1IM = ServoMotor, ASM = ServoMotor, MT_SERVO = ServoMotor, ServoMotor = 0,
		Induction = InductionMotor, Spindle = InductionMotor, DRAVEVIO_AMK = InductionMotor, S3IM = InductionMotor,
		Drive = InductionMotor, InductionMotor = 1, MT_STDINDUCTION = InductionMotor, CENT_WIND = InductionMotor,
		GeneralPurpose = InductionMotor, MCIMStd = InductionMotor,
		Existing_Servo = ExistingServoMotor, ExistingServoMotor = 2, PMSM = ExistingServoMotor, SimotionD = ExistingServoMotor,
		S5IM = ExistingServoMotor, MT_INDUCTION = ExistingServoMotor,
		Existing_Induction = ExistingInductionMotor, ExistingInductionMotor = 3, DRAVEVIO_MA = ExistingInductionMotor,
		S8IM = ExistingInductionMotor, SM = ExistingInductionMotor, MT_NONSTDINDUCTION = ExistingInductionMotor,
		EX_PROOF = ExistingInductionMotor, Dynaric = ExistingInductionMotor, MCIMPlatform = ExistingInductionMotor,
		Servo_NoCooling = UserDefinedServoMotor, FE = UserDefinedServoMotor, S9IM = UserDefinedServoMotor,
		PMSM20 = UserDefinedServoMotor, UserDefinedServoMotor = 4, MT_USERSERVO = UserDefinedServoMotor,
		SERVO_MOTOR = UserDefinedServoMotor,
		Induction_Standard = UserDefinedInductionMotor, NA = UserDefinedInductionMotor, UMR_IM = UserDefinedInductionMotor,
		UserDefinedInductionMotor = 5, SMPLUS = UserDefinedInductionMotor, MT_USER = UserDefinedInductionMotor,
		EFF1_AREAXD = UserDefinedInductionMotor, MCIMServo = UserDefinedInductionMotor,
		INDUCTION_MOTOR = UserDefinedInductionMotor, UNKNOWN};

	/// <summary>
	/// Types of products: 0 single drive, 1 regenerative drive (supply units between transformer and
	/// inverters), stored as ProdTypes. MCSize is the project type named to the host; GENERIC, EDM
	/// and MODRIVE are none of this program's projects.
	/// </summary>
	public enum ProductType{
		SRD = MCSD, DRIVE = MCSD, SOFTLOAD = MCSD, CABINET = MCSD, MCSD = 0, PRODUCT_CM = MCSD, LowVoltage = MCSD,
		PowerDriveSystem = MCSD,
		DMM = MCMD, MCMD = 1, INDRIVE = MCMD, DRIVEGEN = MCMD, MASTER = MCMD, PRODUCT_MD = MCMD, MediumVoltage = MCMD,
		MotionControl = MCMD, MCSize, GENERIC, EDM, MODRIVE};

	/// <summary>
	/// Types of load profile.
	/// </summary>
	public enum LoadType{SimpleCyclic, MultiformCyclic, ROTATIONAL};

	/// <summary>
	/// Types of temprise class.
	/// </summary>
	public enum TempRiseClasstype{B, F, H};

	/// <summary>
	/// Types of motor speed-torque profile.
	/// Motion.UpdateDetails splits the move time 1/3,1/3,1/3 under SYMMETRIC, 1/4,1/2,1/4 under
	/// TRIANGULAR and 1/2,1/2 under TRAPEZOID; under UserDefined the user gives the ramp times.
	/// </summary>
	public enum ProfileType{TrapezoidalOneByThree, TrapezoidalOneByFour, TriangularOneByTwo, UserDefined, CYCLOIDAL, PT_UNWINDER,
		SYMMETRIC = TrapezoidalOneByThree, TRIANGULAR = TrapezoidalOneByFour, TRAPEZOID = TriangularOneByTwo, ProfTypeMaxSpeed = UserDefined, MULTISEG = UserDefined};

	/// <summary>
	/// Types of Distance unit, by the motion DistanceUnit code: 0 distance [m], 1 top speed [m/s],
	/// 2 angle [deg], 3 revolutions, 4 top speed [rpm]; callers name them by their conversion.
	/// </summary>
	public enum DistanceUnitType{
		MovementDistanceMeter = Meter, Millimeter = Meter, Meter = 0,
		TopSpeedMeterPerSecond = MeterPerSec, RAD_PER_SEC = MeterPerSec, MeterPerSec = 1, Inch = MeterPerSec,
		Foot = MeterPerSec, foot = MeterPerSec,
		RotationalAngle = Degree, UNIT_DEGREE = Degree, Radian = Degree, Degree = 2, radian = Degree, Rad = Degree,
		NumberOfRevolutions = Revolutions, REVOLUTION = Revolutions, Revolution = Revolutions, Rev = Revolutions,
		Revolutions = 3, rev = Revolutions,
		TopSpeedRpm = RPM, RPM = 4, RevsPerMin = RPM, revMinute = RPM, Deg = RPM};

	/// <summary>
	/// Types of units to be used.
	/// </summary>
	public enum MeasurementUnits{Metric, Imperial};

	/// <summary>
	/// Types of feedback.
	/// </summary>
	public enum FeedbackType{Encoder, Resolver};

	/// <summary>
	/// Types of error messages; the aliases are the message-box kinds of the callers' switches.
	/// </summary>
	public enum ErrorType {None, Critical, Exclamation, Information, Question,
		none = None, NONE = None, NoError = None, Normal = None, Okay = None,
		critical = Critical, CriticalError = Critical, Error = Critical, ERROR = Critical, ERROR_FATAL = Critical, Failure = Critical, UNRECOVERABLE_ERROR = Critical,
		warning = Exclamation, Warning = Exclamation, WARNING = Exclamation, RECOVERABLE_ERROR = Exclamation, LOGIC = Exclamation, DATA = Exclamation,
		information = Information, INFORMATION = Information, Info = Information,
		question = Question, QUESTION = Question};

	/// <summary>
	/// Types of nodes: one value per unit-id prefix (Utility.GetNodeType: TR, SU, IN, MO, RN, MS, MN);
	/// the other names are the parts' own names for the same node. ROT and IO (Global) are no tree nodes.
	/// ToString() is saved in project files and matched as "Global", "Transformer", ... (DimRules,
	/// DepUnit): for a value with several names Mono returns the one its binary search over the
	/// names, in this order, meets first, so those names stand where that search lands. The same
	/// holds for the other aliased enums of this file: check ToString() after adding a name.
	/// </summary>
	public enum NodeType{
		ambient = Global, ProdType = Global, IO = Global, Global = 0,
		transformer = Transformer, NODE_RO = Transformer, Filter = Transformer, Network = Transformer,
		Transformer = 1, Tran = Transformer, TRAFO = Transformer, TRANSFORMERTYPE = Transformer, totalsystem = Transformer,
		supply = Supply, Data = Supply, Rectifier = Supply, Grid = Supply, Supply = 2, SU = Supply, SUP = Supply,
		SUPPLYTYPE = Supply, SupplyUnit = Supply, supplyunit = Supply, supplysection = Supply, LC = Supply,
		ccu = Inverter, Inverter = 3, MODULE = Inverter, Inv = Inverter, INV = Inverter, INVERTER = Inverter,
		InverterUnit = Inverter, inverter = Inverter, MAINSUPPLYTYPE = Inverter, DRIVE = Inverter,
		Motor, motor = Motor, NT_PLEXIM = Motor, Config = Motor, Mot = Motor, MOT = Motor, MOTOR = Motor, INVERTERTYPE = Motor,
		reduction = Reduction, Reduction = 5, E = Reduction, SwitchDevice = Reduction, Gear = Reduction, RED = Reduction,
		GEARREF = Reduction, GearBox = Reduction, MOTORTYPE = Reduction, CTL = Reduction,
		Motion, motion = Motion, PARAMETER = Motion, Load = Motion, User = Motion, MOTIONSEGTYPE = Motion, FB = Motion,
		mechanics = Mechanics, MECH = Mechanics, Mechanics = 7, Drive = Mechanics, Converter = Mechanics, LIN = Mechanics,
		MACHINEREF = Mechanics, MechanicalUnit = Mechanics, GenMechanics = Mechanics, MECHANICSTYPE = Mechanics, ROT};

	/// <summary>
	/// Types of IC Classes.
	/// </summary>
	public enum ICClassType{IC411, IC416};

	/// <summary>
	/// Types of Class F Parameters.
	/// GetRequirementGrid sends ParamType.ToString() to the grid, which opens a dropdown for
	/// "ENUM_TYPE": Mono's binary search over these names in this order meets ENUM_TYPE first (13th
	/// of 25), so keep the order and the count.
	/// </summary>
	public enum ParameterType{TXT_TYPE, Value = TXT_TYPE, Enumerative = TXT_TYPE, TxtParam = TXT_TYPE, FREE = TXT_TYPE,
		NUM_TYPE, Number = NUM_TYPE, Double = NUM_TYPE, NumParam = NUM_TYPE, RANGE = NUM_TYPE,
		Integer, Enum = Integer, ENUM_TYPE = Integer, ENUMERATION = Integer, EnumParam = Integer,
		ARRAY_TYPE, Matrix = ARRAY_TYPE, Segment = ARRAY_TYPE, ItemParam = ARRAY_TYPE, READONLY = ARRAY_TYPE,
		DYNENUM_TYPE, Text = DYNENUM_TYPE, String = DYNENUM_TYPE, TxtValParam = DYNENUM_TYPE, PLAINTEXT = DYNENUM_TYPE};

	/// <summary>
	/// Types of Graph to be displayed.
	/// </summary>
	public enum GraphType{SpeedVsTime,DisplacementVsTime};

	/// <summary>
	/// Types of Gear used, by the reduction RequiredType code. ToString() names the picture file.
	/// </summary>
	public enum GearType{
		None, DIRECT = None, GearGear, GEARS = GearGear, GearBox, GEARBOX = GearBox, ChainAndSprocket,
		CHAIN = ChainAndSprocket, ChainSproc = ChainAndSprocket, BELT = BeltAndPulley, BeltAndPulley = 4,
		BeltnPulleys = BeltAndPulley, Gearhead, GEARHEAD = Gearhead};

	/// <summary>
	/// Types of return values from a method: 0 OK, 1 failed, 2 warning, 3 information (Dim_All:
	/// the UI recalculates), 4 value corrected to its limits, 5 value rejected, 6 project file that
	/// cannot be read. Each part has its own names; callers compare them across parts.
	/// </summary>
	public enum ReturnType{Zero,One,Two,Three,Four,Five,MD_FILE_BROKEN,
		OK = Zero, Ok = Zero, Okay = Zero, O = Zero, SUCCESS = Zero, Success = Zero, success = Zero, Succeeded = Zero, No_Error = Zero, NoError = Zero, AllOK = Zero, ALLOK = Zero, AS_OK = Zero, Operation_OK = Zero, RET_OK = Zero, RET_SUCCEED = Zero, RET_SUCCESS = Zero, RETURN_OK = Zero, RETURN_MCSIZE_SUCCESS = Zero, RT_SUCCESS = Zero, R_OK = Zero, rtOK = Zero, Valid = Zero,
		Error = One, ERROR = One, FAIL = One, FAILED = One, FAILURE = One, Fail = One, Failed = One, Failure = One, AS_NOT_OK = One, RETURN_NOK = One, RET_ERROR = One, RT_FAILED = One, SYSERROR = One, UNSUCCESSFUL = One, Result_Error = One, Value_Error = One, Exec = One, RE = One,
		INVALID_INPUT = One, INVPARNAME = One, NOT_FOUND = One, NotFound = One, NOT_IN_DATABASE = One, NOVALUES = One, PARAMETER_ERROR = One, ParNotImplemented = One, UnknownPar = One, RETURN_PARAM = One, RT_INVALIDPARAM = One, Unit_Not_Found = One, WrongInput = One, RET_NOEXCEL = One, DATA_ERROR = One,
		Warning = Two, WARNING = Two,
		Information = Three, Dim_All = Three,
		DATA_ADJUSTED = Four, DATA_NOT_VALID = Four, DATA_CRITICAL = Four,
		DATA_INVALID = Five, NotValid = Five};

	/// <summary>
	/// Types of imports
	/// </summary>
	public enum ImportType{
		SERVO_MOTOR = ServoMotors, ServoMotors = 0, INDUCTION_MOTOR = InductionMotors, InductionMotors = 1,
		INDUCT_MOTOR = InductionMotors, PlanetaryGearheads, GEAR = PlanetaryGearheads, GEARHEAD = PlanetaryGearheads};

	/// <summary>
	/// Types of Inverter used, by the inverter RequiredType code. Only an ACSM1 works as converter
	/// (ProdTypes 1), so it is the one a radial inverter can be turned into a line converter from.
	/// </summary>
	public enum InverterRequiredType{
		Converter = ACSM1, InverterRadial = ACSM1, ACSM1 = 0, MicroFlex, MicroFlex_E100 = MicroFlexe100, MicroFlexe100 = 2,
		MicroFlexe150, MicroFlex_E150 = MicroFlexe150, MotiFlexe100, MotiFlex_E100 = MotiFlexe100, MotiFlexe180,
		MotiFlex_E180 = MotiFlexe180};
}
