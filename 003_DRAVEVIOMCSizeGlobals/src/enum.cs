using System;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// StringToEnum parses this enum by name, so renaming a member breaks values stored as text.
	/// </summary>
	public enum State{NotDimensioned,Dimensioned,Modified};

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
	/// Types of Mechanics.
	/// </summary>
	public enum MechanicsType{Conveyor, Cylinder, FeedRoll, LeadScrew, RackAndPinion, RotatingTable, UserDefined, Winder, UnWinder};

	/// <summary>
	/// Types of movement-curve.
	/// </summary>
	public enum CurveType{Linear, OneByFourScurve, FiveByEightScurve, FullSCurve};

	/// <summary>
	/// Types of Motors.
	/// </summary>
	public enum MotorType{ServoMotor, InductionMotor, ExistingServoMotor, ExistingInductionMotor, UserDefinedServoMotor, UserDefinedInductionMotor};

	/// <summary>
	/// Types of products.
	/// </summary>
	public enum ProductType{MCSD, MCMD};

	/// <summary>
	/// Types of load profile.
	/// </summary>
	public enum LoadType{SimpleCyclic, MultiformCyclic};

	/// <summary>
	/// Types of temprise class.
	/// </summary>
	public enum TempRiseClasstype{B, F, H};

	/// <summary>
	/// Types of motor speed-torque profile.
	/// </summary>
	public enum ProfileType{TrapezoidalOneByThree, TrapezoidalOneByFour, TriangularOneByTwo, UserDefined};

	/// <summary>
	/// Types of Distance unit.
	/// </summary>
	public enum DistanceUnitType{Meter, MeterPerSec, Degree, Revolutions, RPM};

	/// <summary>
	/// Types of units to be used.
	/// </summary>
	public enum MeasurementUnits{Metric, Imperial};

	/// <summary>
	/// Types of feedback.
	/// </summary>
	public enum FeedbackType{Encoder, Resolver};

	/// <summary>
	/// Types of error messages.
	/// </summary>
	public enum ErrorType {None, Critical, Exclamation, Information, Question};

	/// <summary>
	/// Types of nodes.
	/// </summary>
	public enum NodeType{Global, Transformer, Supply, Inverter, Motor, Reduction, Motion, Mechanics};

	/// <summary>
	/// Types of IC Classes.
	/// </summary>
	public enum ICClassType{IC411, IC416};

	/// <summary>
	/// Types of Class F Parameters.
	/// </summary>
	public enum ParameterType{TXT_TYPE,NUM_TYPE,ENUM_TYPE,ARRAY_TYPE,DYNENUM_TYPE};

	/// <summary>
	/// Types of Graph to be displayed.
	/// </summary>
	public enum GraphType{SpeedVsTime,DisplacementVsTime};

	/// <summary>
	/// Types of Gear used.
	/// </summary>
	public enum GearType{None,GearGear,GearBox,ChainAndSprocket,BeltAndPulley,Gearhead};

	/// <summary>
	/// Types of return values from a method
	/// </summary>
	public enum ReturnType{Zero,One,Two,Three,Four,Five};

	/// <summary>
	/// Types of imports
	/// </summary>
	public enum ImportType{ServoMotors,InductionMotors,PlanetaryGearheads};

	/// <summary>
	/// Types of Inverter used.
	/// </summary>
	public enum InverterRequiredType{ACSM1,MicroFlex,MicroFlexe100,MicroFlexe150,MotiFlexe100,MotiFlexe180};
}
