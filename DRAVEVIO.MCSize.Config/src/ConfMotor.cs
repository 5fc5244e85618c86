/*
 * Holds the requirements, results and catalogue data of one motor for drive sizing, and shares
 * static motor database handles and loadability/derating curve tables across all instances.
 * Callers set inputs through SetUnitParValue using string keys and read values back through the
 * two GetUnitResult overloads. InitMotDBReferences opens the database handles.
 * InitLoadabilityCurves must run before InitDeratingCurves, which then merges in user curves from
 * the user database. For the dynamic torque graphs, GetDynamicTorque runs twice, first without and
 * then with a known motor inertia. GetMaxDynamicTorques then turns the motor-shaft torque samples
 * into per-quadrant graph series. Static helpers turn selection indexes into family, size, cooling
 * and voltage filters for a motor query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Class used for defining and operating motor
	/// </summary>
	internal class ConfMotor
	{
		#region "ConfMotor member declaration"
		/// <summary>
		/// Bound for the size loops, which run from 0 up to and including this value, so each
		/// derating curve gets three size entries keyed "0", "1" and "2".
		/// </summary>
		private const int MAX_LC_SIZE=2;
		private string id,unitName;
		/// <summary>
		/// Sizing state. SetUnitParValue sets it from text, and a ReqSelection of 0 forces
		/// ST_DEFAULT. ST_DEFAULT makes the empty-name result query return no table. ST_PASS makes
		/// GetSpeedPoints use the motor's own maximum speed.
		/// </summary>
		private State dimState;
		private ConfInverter confInverter;
		private MotorType motorType;
		private ConfReduction confReduction;
		private ConfAmbient confAmbient;
		private MotorRequirements motorRequirements;
		/// <summary>
		/// Computed motor data read by GetUnitResult and the graph code. Nothing in this class
		/// creates it, so it must be assigned through the Results property before those reads.
		/// </summary>
		private MotorResults motorResults;
		/// <summary>
		/// Motion segments, refreshed from Reduction.Mechanics.Motion.MotionSegmentData at every
		/// GetDynamicTorque call. GetMaxDynamicTorques reads their curve types.
		/// </summary>
		private SegmentData[] segmentData;
		/// <summary>
		/// Catalogue values of a motor entered by the user, filled by the StdCat* and ServoCat*
		/// keys of SetUnitParValue. Standard and servo keys write the same fields.
		/// </summary>
		private MotorResults existingMotor;
		//Motor dependent Derating curves
		internal static HashList colDerating;
		/// <summary>
		/// Raw loadability rows as passed to InitLoadabilityCurves, kept so that the curve tree can
		/// be rebuilt from them.
		/// </summary>
		internal static HashList colLoadability;
		/// <summary>
		/// Static curve tree shared by every instance. InuFamily maps a family to its supply types.
		/// LoadCurves maps a curve name to derating types, then temperature-rise curves, then
		/// sizes, then points. InitDeratingCurves dereferences it, so InitLoadabilityCurves must
		/// run first.
		/// </summary>
		internal static Loadability loadability;
		/// <summary>
		/// Stored by InitPowerLossConstatnts; this class does not read it itself.
		/// </summary>
		internal static HashList colPowerConstants;
        /// <summary>
        /// Stored by InitThermalConstants; this class does not read it itself.
        /// </summary>
        internal static HashList colTauN;
		/// <summary>
		/// Set by GetUeserEnteredValues when any quadrant has both a nonzero speed and a nonzero
		/// torque. GetMaxDynamicTorques then graphs those user points instead of searching the
		/// segments.
		/// </summary>
		protected bool isUserValues;

		/// <summary>
		/// Count of motion segments, taken from segmentData in GetDynamicTorque and used as the
		/// second dimension of every per-level array below.
		/// </summary>
		private int numSegments;
		/// <summary>
		/// Sampled torque curves indexed by gear level, segment and sample. Level 3 is the load
		/// side and level 0 is the motor shaft. Even sample indexes hold a speed and the following
		/// odd index holds its torque, giving 11 pairs in the 22 slots.
		/// </summary>
		protected float[,,] torqueDynPwr;
		/// <summary>
		/// Accelerations per gear level and segment. Level 3 comes from the mechanics results, and
		/// each lower level is scaled by that level's gear ratio.
		/// </summary>
		private float[,] alin;
		/// <summary>
		/// Segment speeds per gear level, scaled level by level through the gear ratios.
		/// </summary>
		private float[,] omega;
		/// <summary>
		/// Speeds at which each segment's sampled curve starts, per gear level.
		/// </summary>
		private float[,] omegaDynPwr;
		/// <summary>
		/// Per-level inertia term that feeds the acceleration-torque square root. The load-side
		/// value is stored as an absolute value and gets its sign from the segment's end speed.
		/// </summary>
		private float[,] jangular;
		/// <summary>
		/// Jerk times per gear level. Level 3 comes from the mechanics results, and lower levels
		/// are the curve's AcelJerkFactor times the segment time.
		/// </summary>
		private float[,] tj;

		protected string prevMotor;

		/// <summary>
		/// Pairs a segment index with a value. GetMaxDynamicTorques uses segNumber -1 to mean that
		/// no segment was found for a quadrant.
		/// </summary>
		struct segValue
		{
			public int segNumber;
			public float Value;
		}

		#region Properties
		internal ConfAmbient Ambient
		{
            get { return confAmbient; }
            set { confAmbient = value; }
		} 
		internal ConfReduction Reduction
		{
            get { return confReduction; }
            set { confReduction = value; }
		}
		internal MotorType ConfMotorType
		{
            get { return motorType; }
            set { motorType = value; }
		}
		internal ConfInverter Inverter
		{
            get { return confInverter; }
            set { confInverter = value; }
		} 
		internal string UnitName 
		{
            get { return unitName; }
            set { unitName = value; }
		}
		internal string ID// Unique identity of the motor
		{
            get { return id; }
            set { id = value; }
		}
		internal State DimState
		{
            get { return dimState; }
            set { dimState = value; }
		}
		internal SegmentData[] SegmentData
		{
            get { return segmentData; }
            set { segmentData = value; }
		}
		internal MotorRequirements Requirements
		{
            get { return motorRequirements; }
            set { motorRequirements = value; }
		}
		internal MotorResults Results
		{
            get { return motorResults; }
            set { motorResults = value; }
		}
		internal MotorResults ExistingMotor
		{
            get { return existingMotor; }
            set { existingMotor = value; }
		}
		#endregion

		#endregion
        #region "ConfMotor member functions"

		#region "Interface functions"

		/// <summary>
		/// Class constructor
		/// </summary>
        internal ConfMotor()
		{
			// Requirements reads this field, so it has to be created before QuadrantVal is
			// assigned on the next line.
			motorRequirements = new MotorRequirements();
			// One entry per quadrant: indexes 0 to 3 back the Q1 to Q4 keys in SetUnitParValue and
			// the quadrant loops below.
			Requirements.QuadrantVal=new QuadrantValues[4];
			existingMotor = new MotorResults();
        }

		/// <summary>
		/// Base version accepts every motor type unchanged and does not modify the ref argument.
		/// </summary>
		internal virtual bool ChkMotor(ref MotorType motorType)
		{
			return true;
		}

		/// <summary>
		/// Base version does no work and reports success.
		/// </summary>
		internal virtual ReturnType Calculate()
		{
			return ReturnType.RT_SUCCESS;
		}

        //functions for database connection
		internal static ReturnType InitMotDBReferences()
		{			
			// static fields
			string dbFileName;
			// The same system database name is passed to every PersistentDB handle opened below.
			string sysDBFileName="System.mdw";
			string sysConString=string.Empty;

			// registry fields
			ModifyRegistry key = new ModifyRegistry();
			string pathtoDB = null;

			// decision data objects
			if(Utility.perInductionMotor == null)
			{
				// get path to db
				if (VersionChecker.VersionCheckerObj != null && VersionChecker.VersionCheckerObj.IsUSVersion)
				{
					// The US flag selects the registry branch and the database file name. Without
					// a VersionChecker object the non-US choice is used.
					key.SubKey=@"SOFTWARE\DRAVEVIO Oy\DriveSize2US\Components\4.0\VsdSize\Data\";
					dbFileName = "motorsUS.accdb";
				}
				else
				{
					key.SubKey=@"SOFTWARE\DRAVEVIO Oy\DriveSize2\Components\4.0\VsdSize\Data\";
					dbFileName = "motors.accdb";
				}
				// The ConnString value is the folder that holds the database files.
				pathtoDB = key.Read("ConnString");
				if (pathtoDB != null)
				{
					// Adds a backslash to the folder before it is handed to PersistentDB together
					// with the file name.
					pathtoDB=pathtoDB + @"\";
					Utility.perInductionMotor= new PersistentDB(dbFileName, sysDBFileName, pathtoDB);
				}
				else
				{
					// Falls back to the "4.b" component key when the "4.0" key has no ConnString.
					// If that key has none either, the induction handle stays null and the method
					// goes on without failing.
					if (VersionChecker.VersionCheckerObj != null && VersionChecker.VersionCheckerObj.IsUSVersion)
					{
						key.SubKey=@"SOFTWARE\DRAVEVIO Oy\DriveSize2US\Components\4.b\VsdSize\Data\";
						dbFileName = "motorsUS.accdb";
					}
					else
					{
						key.SubKey=@"SOFTWARE\DRAVEVIO Oy\DriveSize2\Components\4.b\VsdSize\Data\";
						dbFileName = "motors.accdb";
					}
					pathtoDB = key.Read("ConnString");
					if (pathtoDB == null)
					{
						Utility.perInductionMotor = null;
					}
					else
					{
						pathtoDB=pathtoDB + @"\";
						Utility.perInductionMotor= new PersistentDB(dbFileName, sysDBFileName, pathtoDB);
					}
				}
			}

			// The servo database, unlike the induction one, is required: with no ConnString the
			// method returns RT_FAILED before the user and drive handles are opened.
			if(Utility.perServoMotor == null)
			{
				// get path to db
				if (VersionChecker.VersionCheckerObj != null && VersionChecker.VersionCheckerObj.IsUSVersion)
				{
					key.SubKey=@"SOFTWARE\DRAVEVIO Oy\DriveSize2US\Components\4.0\MCSize\Data\";
				}
				else
				{
					key.SubKey=@"SOFTWARE\DRAVEVIO Oy\DriveSize2\Components\4.0\MCSize\Data\";
				}
				pathtoDB = key.Read("ConnString");
				if (pathtoDB == null)
				{
					return ReturnType.RT_FAILED;
				}
				pathtoDB=pathtoDB + @"\";
				dbFileName = "ServoMotors.accdb";
				Utility.perServoMotor= new DRAVEVIO.MCSize.Globals.PersistentDB(dbFileName, sysDBFileName, pathtoDB);
			}

			// pathtoDB here holds whatever the most recent registry read left. If both earlier
			// handles already existed, no read happened in this call and it is still null.
			if(Utility.perUserMotor == null)
			{
				dbFileName = "UserMot.accdb";
				Utility.perUserMotor= new DRAVEVIO.MCSize.Globals.PersistentDB(dbFileName, sysDBFileName, pathtoDB);
			}

			// The drive database file name is fixed and shares the same folder and system database
			// as the other handles.
			if(Utility.perDrive == null)
			{
				dbFileName = "00518546.accdb";
				Utility.perDrive = new DRAVEVIO.MCSize.Globals.PersistentDB(dbFileName, sysDBFileName, pathtoDB);
			}

			return ReturnType.RT_SUCCESS;
		}		
		
		/// <summary>
		/// Gets different types of motor results
		/// </summary>
		/// <param name="resName">Name of the result</param>
		/// <param name="resValues">Value of the result</param>
		/// <returns>ReturnType</returns>
		internal ReturnType GetUnitResult(string resName, out string[,] resValues)
		{
			// Stays null for a DimState outside the three checked states, and for the empty-name
			// query while in ST_DEFAULT.
			resValues = null;
			string[,] tempResVals=null;
			try
			{
				// Each named key returns a 1×1 array holding the value as text. Names are case
				// sensitive, unknown names return RT_INVALIDPARAM, and any exception, such as one
				// from an unassigned Results, returns RT_FAILED.
				switch(resName)
				{
					case "DimState":
						resValues = new string[1,1];
						if(DimState == State.ST_DEFAULT)
							resValues[0,0]= State.ST_DEFAULT.ToString();
						else if(DimState == State.ST_OVERLOAD)
							resValues[0,0]= State.ST_OVERLOAD.ToString();
						else if(DimState == State.ST_PASS)
							resValues[0,0]= State.ST_PASS.ToString();
						break;

					case "TypeDesignation":
						resValues = new string[1,1];
						resValues[0,0]= Results.TypeDesignation;
						break;

					case "PU":
						resValues = new string[1,1];
						resValues[0,0]= Results.PU;
						break;
		
					case "Catno":
						resValues = new string[1,1];
						resValues[0,0]= Results.CatNo;
						break;

					case "Voltage":
						resValues = new string[1,1];
						resValues[0,0]= Results.Voltage.ToString();
						break;
		
					case "MaxSpeed":
						resValues = new string[1,1];
						// A catalogue maximum speed of 0 is shown as a single space instead of
						// "0".
						if(Results.CatMaxSpeed == 0)
							resValues[0,0]= " ";
						else
							resValues[0,0]= Results.CatMaxSpeed.ToString();
						break;
		
					case "Power":
						resValues = new string[1,1];
						resValues[0,0]= Results.Power.ToString();
						break;
		
					case "Tmax":
						resValues = new string[1,1];
						resValues[0,0]= Results.TMax.ToString();
						break;
		
					case "ConstTorque":
						resValues = new string[1,1];
						resValues[0,0]= Results.Mcs.ToString();
						break;
		
					// PeakTorque and Mp0 both report Mp0, and ConstTorque and Mcs both report Mcs,
					// so either name can be used.
					case "PeakTorque":
						resValues = new string[1,1];
						resValues[0,0]= Results.Mp0.ToString();
						break;
		
					case "PeakCurrent":
						resValues = new string[1,1];
						resValues[0,0]= Results.Ics.ToString();
						break;
		
					case "BackEMF":
						resValues = new string[1,1];
						resValues[0,0]= Results.BackEMF.ToString();
						break;
		
					case "Poles":
						resValues = new string[1,1];
						resValues[0,0]= Results.PoleNo.ToString();
						break;
		
					case "Speed":
						resValues = new string[1,1];
						resValues[0,0]= Results.Speed.ToString();
						break;
		
					case "Frequency":
						resValues = new string[1,1];
						resValues[0,0]= Results.Frequency.ToString();
						break;
		
					case "Current":
						resValues = new string[1,1];
						resValues[0,0]= Results.Current.ToString();
						break;
		
					case "Torque":
						resValues = new string[1,1];
						resValues[0,0]= Results.MN.ToString();
						break;
		
					case "TempRiseClass":
						resValues = new string[1,1];
						resValues[0,0]= Results.TempRiseClass.ToString();
						break;
		
					case "Cooling":
						resValues = new string[1,1];
						resValues[0,0]= Results.Cooling;
						break;

					case "Jrot":
						resValues = new string[1,1];
						resValues[0,0]= Results.Jrot.ToString();
						break;

					case "kt":
						resValues = new string[1,1];
						resValues[0,0]= Results.Kt.ToString();
						break;

					case "Efficiency":
						resValues = new string[1,1];
						resValues[0,0]= Results.Efficiency.ToString();
						break;

					case "Icont":
						resValues = new string[1,1];
						resValues[0,0]= Results.Icont.ToString();
						break;

					case "IMax":
						resValues = new string[1,1];
						resValues[0,0]= Results.IMax.ToString();
						break;

					case "Np1":
						resValues = new string[1,1];
						resValues[0,0]= Results.Np1.ToString();
						break;

					case "Np2":
						resValues = new string[1,1];
						resValues[0,0]= Results.Np2.ToString();
						break;

					case "Np3":
						resValues = new string[1,1];
						resValues[0,0]= Results.Np3.ToString();
						break;

					case "Mp0":
						resValues = new string[1,1];
						resValues[0,0]= Results.Mp0.ToString();
						break;

					case "Mp1":
						resValues = new string[1,1];
						resValues[0,0]= Results.Mp1.ToString();
						break;

					case "Mp2":
						resValues = new string[1,1];
						resValues[0,0]= Results.Mp2.ToString();
						break;

					case "TContMargin":
						resValues = new string[1,1];
						resValues[0,0]= Results.TContMargin.ToString();
						break;

					case "TMaxMargin":
						resValues = new string[1,1];
						resValues[0,0]= Results.TMaxMargin.ToString();
						break;

					case "FswN":
						resValues = new string[1,1];
						resValues[0,0]= Results.FswN.ToString();
						break;

					case "MN":
						resValues = new string[1,1];
						resValues[0,0]= Results.MN.ToString();
						break;

					case "Mcs":
						resValues = new string[1,1];
						resValues[0,0]= Results.Mcs.ToString();
						break;

					case "NN":
						resValues = new string[1,1];
						resValues[0,0]= Results.MN.ToString();
						break;

					case "ReqTnrms":
						resValues = new string[1,1];
						resValues[0,0]= Results.ReqTnrms.ToString();
						break;

					case "ReqTnmin":
						resValues = new string[1,1];
						resValues[0,0]= Results.ReqTnmin.ToString();
						break;

					case "ResTnrms":
						resValues = new string[1,1];
						resValues[0,0]= Results.ResTnrms.ToString();
						break;

					case "ResTnmin":
						resValues = new string[1,1];
						resValues[0,0]= Results.ResTnmin.ToString();
						break;

					case "MargTnrms":
						resValues = new string[1,1];
						resValues[0,0]= Results.MarTnrms.ToString();
						break;

					case "MargTnmin":
						resValues = new string[1,1];
						resValues[0,0]= Results.MarTnmin.ToString();
						break;

					case "ReqPnrms":
						resValues = new string[1,1];
						resValues[0,0]= Results.ReqPnrms.ToString();
						break;

					case "ResPnrms":
						resValues = new string[1,1];
						resValues[0,0]= Results.ResPnrms.ToString();
						break;

					case "MargPnrms":
						resValues = new string[1,1];
						resValues[0,0]= Results.MarPnrms.ToString();
						break;

					case "MargTemp":
						resValues = new string[1,1];
						resValues[0,0]= Results.ThermalMargin.ToString();
						break;

					case "IsUserValues":
						resValues = new string[1,1];
						// The flag is reported as "1" or "0".
						if(Results.IsUserValues)
							resValues[0,0]= "1";
						else
							resValues[0,0]= "0";
						break;

					case "MotLosses":
						resValues = new string[1,1];
						// Motor losses are rounded to two decimals.
						resValues[0,0]= Math.Round(Results.Plossmotor,2).ToString();
						break;
					case "InertiaRatio":
						resValues = new string[1, 1];
						// Reflected load inertia divided by rotor inertia, passed through
						// Module.ConvDecimals with 0. For example, 0.006 / 0.002 gives 3.
						resValues[0, 0] = Module.ConvDecimals( Reduction.Results.ReflInertia / Results.Jrot, 0 ).ToString();
						break;
					case "Imax":
						resValues = new string[1, 1];
						// Keys are case sensitive: "Imax" gives IMax rounded to three decimals,
						// while "IMax" gives the unrounded value.
						resValues[0, 0] = Math.Round(Results.IMax, 3).ToString();
						break;
					case "Irms":
						resValues = new string[1, 1];
						resValues[0, 0] = Math.Round(Results.RMSCurrent, 3).ToString();
						break;
					case "Mmax_motor":
						resValues = new string[1, 1];
						// Mmax_motor and Mrms_motor both go through Module.ConvDecimals with 0,
						// like InertiaRatio.
						resValues[0, 0] = Module.ConvDecimals(Results.Mmax_motor, 0).ToString();
						break;
					case "Mrms_motor":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.MotRmsTorque, 0).ToString();
						break;
					// The position of default among the cases does not matter: C# still tries the
					// empty-name case first, so only names matching no label return
					// RT_INVALIDPARAM.
					default:
						return ReturnType.RT_INVALIDPARAM;
					// The empty name asks for the whole result table, with one row per parameter
					// the designer lists for the required motor type.
					case "":
							
						// With no sizing done, the table is not built: resValues stays null and
						// the call still reports success.
						if(DimState == State.ST_DEFAULT )
						{
							break;
						}
	
						string[,] paramList = null;
						Hashtable attribMap = new Hashtable();
						// The designer fills attribMap, and the table is read from its entry under
						// the empty key. Each row must have at least four columns, because columns
						// 0 to 3 are copied as they are.
						Module.Designer.QueryParameter("Results",NodeType.NT_PLEXIM,Requirements.RequiredType.ToString(), attribMap);			
						paramList = (string[,])attribMap[""];
						// The fifth column holds the value, obtained by calling this method again
						// with the row's name, which is column 0.
						resValues = new string[paramList.GetLength(0),5];
						for(int i=0;i<paramList.GetLength(0);i++)
						{
							GetUnitResult(paramList[i,0], out tempResVals);
							// An unknown row name makes the inner call return RT_INVALIDPARAM with
							// a null array, which is ignored, and "0" is shown instead.
							if(tempResVals == null)
							{
								tempResVals = new string[1,1];
								tempResVals[0,0] = "0";
							}
							resValues[i,0] = paramList[i,0];
							resValues[i,1] = paramList[i,1];
							resValues[i,2] = paramList[i,2];
							resValues[i,3] = paramList[i,3];
							resValues[i,4] = tempResVals[0,0];
						}
						paramList = null;
						break;
				}
			}
			catch(Exception)
			{
				return ReturnType.RT_FAILED;
			}
			return ReturnType.RT_SUCCESS;
		}

		/// <summary>
		/// Gets the HashList results corresponding to the given resName as input
		/// </summary>
		/// <param name="resName">Name of the parameter requred</param>
		/// <param name="resValues">HasList output</param>
		/// <returns>ReturnType</returns>
		internal ReturnType GetUnitResult(string resName, out HashList resValues)
		{
			// The fresh HashList is only what the caller receives on failure. Each known name
			// replaces it with the matching collection from Results.
			resValues = null;			
			resValues = new HashList();

			// Names are compared case sensitively. A null name throws here, because this overload
			// has no try block.
			if(resName.Equals("MotorGraph"))
			{
				resValues = Results.MotorGraphs;
				return ReturnType.RT_SUCCESS;
			}
			else if(resName.Equals("PerformanceGraph"))
			{
				resValues = Results.PerformanceGraphs;
				return ReturnType.RT_SUCCESS;
			}
			else if(resName.Equals("CalcCurrents"))
			{
				resValues = Results.SegmentCurrent;
				return ReturnType.RT_SUCCESS;
			}
			else if(resName.Equals("ActualCurrentGraph"))
			{
				resValues = Results.ActualCurrentGraphs;
				return ReturnType.RT_SUCCESS;
			}
			// An unknown name returns RT_FAILED, not RT_INVALIDPARAM as in the other overload, and
			// leaves the empty HashList.
			return ReturnType.RT_FAILED;
		}
		
		/// <summary>
		/// Set the paramater value
		/// </summary>
		/// <param name="parName">Name of the parameter</param>
		/// <param name="Values">Value associated with the parameter</param>
		/// <returns>ReturnType value</returns>
		internal ReturnType SetUnitParValue(string parName, string[] Values)
		{
			try
			{
				// Only Values[0] is read by any key. An empty array throws inside the try block
				// and returns RT_FAILED.
				if(Values == null)
				{
					return ReturnType.RT_FAILED;
				}
				// Numbers go through int.Parse, float.Parse or Convert.ToSingle with the current
				// culture. Text that cannot be parsed throws and is turned into RT_FAILED, and the
				// target field keeps its old value.
				switch(parName)
				{
					case "DimState":
						// Text matching none of the three state names leaves DimState unchanged
						// and still returns success.
						if(Values[0]== State.ST_DEFAULT.ToString())
						{
							DimState=State.ST_DEFAULT;
						}
						else if(Values[0]==State.ST_PASS.ToString())
						{
							DimState=State.ST_PASS;
						}
						else if(Values[0]==State.ST_OVERLOAD.ToString())
						{
							DimState=State.ST_OVERLOAD;
						}
						break;
						
					case "Name":
						Requirements.Name = Values[0];
						break;
					
					case "Amount":
						Requirements.MotorAmount=int.Parse(Values[0]);
						break;

					case "RequiredType":
						// The index held in Utility.UsrInductionMotIndex maps to MT_USER. Any
						// other integer is cast straight to MotorType.
						if(int.Parse(Values[0]) == Utility.UsrInductionMotIndex)
						{
							Requirements.RequiredType = MotorType.MT_USER;
							break;
						}
						Requirements.RequiredType = (MotorType)int.Parse(Values[0]);
						break;
					
					case "Family":
						Requirements.Family = Values[0];
						break;
					
					case "Polenumber":
						// Requirement pole numbers go through EnumValue.GetPoleNumber, while
						// catalogue motors use GetExistingMotorPoleNumber further down.
						Requirements.PoleNo = EnumValue.GetPoleNumber(Values[0]);
						break;
					
					case "FeedbackType":
						Requirements.Feedback = Values[0];
						break;

					case "MaxInertiaRatio":
						Requirements.JRatio = Values[0];
						break;
					case "Brake":
						Requirements.Brake = Int32.Parse(Values[0]);
						break;
					case "MaxSpeedRule":
						Requirements.MaxSpeedRule = Values[0];
						break;
					case "MotorTmaxMargin":
						Requirements.MaxMargin = Values[0];
						break;					

					case "TempRiseClass":
						Requirements.TempRiseClass = Values[0];
						break;
					
					// Q1 to Q4 map to QuadrantVal indexes 0 to 3. After Terminate the array is
					// null, so these keys then end in RT_FAILED.
					case "Q1Torque":
						Requirements.QuadrantVal[0].Torque=Convert.ToSingle(Values[0]);
						break;
					case "Q2Torque":
						Requirements.QuadrantVal[1].Torque=Convert.ToSingle(Values[0]);
						break;
					case "Q3Torque":
						Requirements.QuadrantVal[2].Torque=Convert.ToSingle(Values[0]);
						break;
					case "Q4Torque":
						Requirements.QuadrantVal[3].Torque=Convert.ToSingle(Values[0]);
						break;


					case "Q1Speed":
						Requirements.QuadrantVal[0].Speed=Convert.ToSingle(Values[0]);
						break;
					case "Q2Speed":
						Requirements.QuadrantVal[1].Speed=Convert.ToSingle(Values[0]);
						break;
					case "Q3Speed":
						Requirements.QuadrantVal[2].Speed=Convert.ToSingle(Values[0]);
						break;
					case "Q4Speed":
						Requirements.QuadrantVal[3].Speed=Convert.ToSingle(Values[0]);
						break;

					case "ICClass":
						Requirements.ICClass = Values[0];
						break;

					case "Size":
						Requirements.Size=Values[0];
						break;
					
					case "RMSTorque":
						Requirements.RMSTorque=Convert.ToSingle(Values[0]);
						break;
					
					case "RMSSpeed":
						Requirements.RMSSpeed=Convert.ToSingle(Values[0]);
						break;
					
					case "ReqTypeDes":
						Requirements.ReqTypeDes = Values[0];
						break;
					
					// A selection of 0 also resets the sizing state to ST_DEFAULT, so earlier
					// results stop being reported.
					case "ReqSelection":
						Requirements.ReqSelection=int.Parse(Values[0]);
						if(Requirements.ReqSelection == 0)
						{
							DimState=State.ST_DEFAULT;
						}
						break;
					
					case "ReqPU":
						Requirements.ReqPu = Values[0];
						break;
					
					// Standard and servo catalogue keys write the same ExistingMotor field; the
					// last one set wins.
					case "StdCatTypeDes":
					case "ServoCatTypeDes":
						ExistingMotor.TypeDesignation = Values[0];
						break;
					
					case "StdCatVoltage":
					case "ServoCatVoltage":
						ExistingMotor.Voltage = Convert.ToSingle(Values[0]);
						break;
					
					case "StdCatFrequency":
					case "ServoCatFrequency":
						ExistingMotor.Frequency = Int32.Parse(Values[0]);
						break;

					case "StdCatPn":
					case "ServoCatPn":
						ExistingMotor.Power = float.Parse(Values[0]);
						break;
					
					case "StdCatPoles":
					case "ServoCatPoles":
						ExistingMotor.PoleNo = EnumValue.GetExistingMotorPoleNumber(Values[0]);
						break;
					
					case "StdCatSpeed":
					case "ServoCatSpeed":
						ExistingMotor.Speed = Convert.ToSingle(Values[0]);
						break;

					case "StdCatEff":
					case "ServoCatEff":
						ExistingMotor.Efficiency = Convert.ToSingle(Values[0]);
						break;
					
					case "StdCatPf":
						ExistingMotor.Cosfi = Convert.ToSingle(Values[0]);
						break;
					
					case "StdCatTmax":
						ExistingMotor.TMax = Convert.ToSingle(Values[0]);
						break;

					case "StdCatTempriseclass":
					case "ServoCatTempriseclass":
						ExistingMotor.TempRiseClass = Values[0];
						break;
					
					case "ServoCatMcs":
						ExistingMotor.Mcs = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatMn":
						ExistingMotor.MN = Convert.ToSingle(Values[0]);
						break;					

					case "ServoCatMp0":
						ExistingMotor.Mp0 = Convert.ToSingle(Values[0]);
						break;

					case "ServoCatMp1":
						ExistingMotor.Mp1 = Convert.ToSingle(Values[0]);
						break;

					case "ServoCatMp2":
						ExistingMotor.Mp2 = Convert.ToSingle(Values[0]);
						break;

					case "ServoCatn1":
						ExistingMotor.Np1 = Convert.ToSingle(Values[0]);
						break;

					case "ServoCatn2":
						ExistingMotor.Np2 = Convert.ToSingle(Values[0]);
						break;

					case "ServoCatn3":
						ExistingMotor.Np3 = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatKt":
						ExistingMotor.Kt = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatInertia":
					case "StdCatInertia":
						ExistingMotor.Jrot = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatLuv":
						ExistingMotor.Luv = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatRuv":
						ExistingMotor.Ruv = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatEMF":
						ExistingMotor.BackEMF = Convert.ToSingle(Values[0]);
						break;
					
					case "ServoCatICClass":
					case "StdCatICClass":
						ExistingMotor.Cooling = Values[0];
						break;				

					// The key is accepted but nothing is stored, so it returns success rather than
					// RT_INVALIDPARAM.
					case "QuadrantValues":
						break;
					
					default:
						return ReturnType.RT_INVALIDPARAM;
				}
			}
			catch (Exception)
			{
				return ReturnType.RT_FAILED;
			}
			return ReturnType.RT_SUCCESS;

		}
		
		/// <summary>
		/// Gets the hashlist of the different calculation steps
		/// </summary>
		/// <param name="outParam"></param>
		/// <returns></returns>
		internal virtual ReturnType GetCalcList(out string[,] outParam)
		{
			// Base version has no calculation steps and returns a null list.
			outParam=null;
			return ReturnType.RT_SUCCESS;
		}

		/// <summary>
		/// Sets the Product and quadrant as per selection by user
		/// </summary>
		/// <param name="selectedIndex">Index of the selection</param>
		internal virtual ReturnType SetSelectedUnit(string[,] selectedIndex)
		{
			
			// Base version ignores the selection and reports success.
			return ReturnType.RT_SUCCESS;
		}

		/// <summary>
		/// Function for stopping back ground computation
		/// </summary>
		/// <returns>RT value</returns>
		internal virtual ReturnType StopBackGroundComputation()
		{
			// Base version has nothing running in the background to stop.
			return ReturnType.RT_SUCCESS;
		}

		/// <summary>
		/// Gets calculation list for display 
		/// </summary>
		/// <param name="calcDef"></param>
		/// <returns></returns>
		internal virtual ReturnType GetCalcDef(out string[,]calcDef)
		{
			// Base version returns a null definition.
			calcDef=null;
			return ReturnType.RT_SUCCESS;
		}

		#endregion

		/// <summary>
		/// Produces four speeds: zero, half the RMS speed, the RMS speed, and the field-weakening
		/// speed. For example, RMS speed 1500 and ST_PASS with MaxSpeed -3000 give {0, 750, 1500,
		/// 3000}.
		/// </summary>
		internal void GetSpeedPoints(ref double[] speedPoints)
		{
			float rmsSpeed = 0f;
			float fieldWeakAreaSpeed=0f;
			
			// The ref argument is replaced by a new array, so any array the caller passed is not
			// filled.
			speedPoints = new double[4];

			// An RMS speed of 0 means none was entered, so the first reduced speed from the
			// reduction results is used.
			if(Requirements.RMSSpeed == 0)
			{
				rmsSpeed = Reduction.Results.RedSpeed[0] ;
			}
			else
			{
				rmsSpeed = Requirements.RMSSpeed;
			}

			// Only a passed sizing uses the motor's own maximum speed, taken as an absolute value.
			// Otherwise the reduction's maximum speed is used.
			if(DimState == State.ST_PASS)
			{
				fieldWeakAreaSpeed = Math.Abs(Results.MaxSpeed);
			}
			else
			{
				fieldWeakAreaSpeed = Reduction.Results.MaxSpeed;
			}

			speedPoints[0] = 0;
			speedPoints[1] = rmsSpeed/2 ;
			speedPoints[2] = rmsSpeed;
			speedPoints[3] = fieldWeakAreaSpeed;
		}	

		/// <summary>
		/// Validating Inputs
		/// </summary>
		/// <returns>false if torque or speed =0 else true</returns>
		protected bool ValidateInputs()
		{
			bool retVal = true;
			// Each check fails only when the entered value and the reduction value are both zero.
			// All checks run, so one call can push several messages.
			if(Requirements.RMSTorque == 0 && Reduction.Results.RedTorque[0] == 0)
			{
				Designer.PushMessage(ID,"Torque should be greater than 0.");
				retVal =  false;
			}
			if(Requirements.RMSSpeed == 0 && Reduction.Results.RedSpeed[0] == 0)
			{
				Designer.PushMessage(ID,"Speed should be greater than 0.");
				retVal =  false;
			}

			// The voltage check applies only to the two induction types and compares catalogue
			// voltage with the transformer's secondary voltage.
			if (ConfMotorType == MotorType.MT_NONSTDINDUCTION || ConfMotorType == MotorType.MT_INDUCTION )
			{
				if (ExistingMotor.Voltage > Inverter.Supply.Transformer.Requirements.SecondaryVoltage)
				{
					Designer.PushMessage(ID,"Catalog voltage must be less than or equal to secondary voltage");
					retVal =  false;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Set All member references to null. Method to be called from child classes only
		/// </summary>
		internal void Terminate()
		{
			// QuadrantVal is cleared before motorRequirements, because the Requirements property
			// reads that field. Afterwards any method that touches Requirements or ExistingMotor
			// throws.
			Requirements.QuadrantVal=null;
			motorRequirements = null;
			existingMotor=null;
		}

		internal static void InitLoadabilityCurves(HashList loadabilityValues)
		{
			// Replaces the whole shared tree, including user curves added earlier by
			// AddUserDefCurves, so InitDeratingCurves has to run again after this.
			loadability = new Loadability();
			colLoadability = loadabilityValues;
			foreach(Data.LoadabCurve value in colLoadability.AllValues)
			{
				// Groups rows by INU family. A new family starts with an empty Supply list, which
				// InitDeratingCurves fills with field-weakening supply types.
				LoadabInuFamily inuFamily=(LoadabInuFamily)loadability.InuFamily[value.InuFamily];
				if(inuFamily==null)
				{
					inuFamily = new LoadabInuFamily();
					inuFamily.InuFamily = value.InuFamily;
					inuFamily.Supply = new HashList();
					loadability.InuFamily.Add(inuFamily.InuFamily, inuFamily);
				}
				

				LoadabLoadCurve lc = (LoadabLoadCurve)loadability.LoadCurves[value.LoadabilityCurve];
				// Rows whose curve name is "None" create no load curve, and with lc null their
				// motor family is not recorded either.
				if(lc == null && !(value.LoadabilityCurve.Equals("None")))
				{
					lc=new LoadabLoadCurve();
					lc.LoadCurve = value.LoadabilityCurve;
					lc.Classification = value.Classification;
					lc.InuFamily = inuFamily;
					lc.LCMotors = new HashList();
					lc.DerType = new HashList();
					loadability.LoadCurves.Add(lc.LoadCurve, lc);
				}			

				//Insert MotorFamily
				if(lc != null && lc.LCMotors[value.MotorFamily]==null)
				{
					// A curve's motor families are stored with the family as both key and value,
					// and repeated families are skipped.
					lc.LCMotors.Add(value.MotorFamily, value.MotorFamily);
				}
			}
		}

		internal static void InitDeratingCurves(HashList deratingValues)
		{
			LoadabDerType tempDerType;
			LoadabCurves tempLCCurves;
			LoadabSize tempSize;
			LoadabSupplyType tempSupplyType;
			LoadabPoint tempPoint;
			// These two lists collect the distinct derating types and temperature-rise classes
			// found in rows where all three key fields are filled.
			HashList colTempDerType=new HashList();
			HashList colTempLCCurves = new HashList();
            colDerating = deratingValues;

			
			//To collect up all curves existing in Database read-> colTempDerType & colTempLCCurves
			HashList curve;
			int pulse;
			foreach(Derating de in colDerating.AllValues)
			{
				if(!de.DeratingType.Equals("") && !de.LoadabilityCurve.Equals("") && !de.TempRiseClass.Equals(""))
				{
					if(colTempDerType[de.DeratingType]==null)
					{
						tempDerType = new LoadabDerType();
						tempDerType.DerType = de.DeratingType;
						colTempDerType.Add(de.DeratingType, tempDerType);
					}

					if(colTempLCCurves[de.TempRiseClass]==null)
					{
						tempLCCurves = new LoadabCurves();
						tempLCCurves.Curve = de.TempRiseClass;
						colTempLCCurves.Add(tempLCCurves.Curve, tempLCCurves);
					}
				}
				//Get the FWP Values for Fwp drives
				else if(de.DeratingType.IndexOf("Fieldweak",0,de.DeratingType.Length) != -1)
				{
					if(de.DeratingType.Equals("Fieldweak12puls")) pulse =12;
					else pulse =6;

					string inuFamily=MapItemToProductStr(de.Item);

					// One supply entry is added under the row's Item to every INU family known so
					// far, so InitLoadabilityCurves must already have filled
					// loadability.InuFamily.
					foreach(LoadabInuFamily supply in loadability.InuFamily.AllValues)
					{
						tempSupplyType = new LoadabSupplyType();
						tempSupplyType.Pulse = pulse;
						tempSupplyType.RealFwp = de.Value;
						tempSupplyType.SupplyType = de.Item;
						supply.Supply.Add(de.Item, tempSupplyType);
					}
				}
			}

			//Fill up Hashlist for each Loadability curve
			foreach(LoadabLoadCurve lc in loadability.LoadCurves.AllValues)
			{
				// Derating curves only for standard curves
				if(lc.Classification.Equals("Standard"))
				{
					//Fill up for Derating Type
					foreach(LoadabDerType dt in colTempDerType.AllValues)
					{
						//Fill up for Temperature rise classes
						foreach(LoadabCurves tempRise in colTempLCCurves.AllValues)
						{
							// Walks every pairing of derating type and temperature-rise class for
							// each curve classified as "Standard". Nodes are created only inside
							// the loop over matching rows, so a pairing without rows leaves no
							// empty branch behind.
							curve = GetDeratingCurves(dt.DerType, tempRise.Curve, lc.LoadCurve);

							foreach(Derating value in curve.AllValues)
							{
								// Derating-type and temperature-rise nodes are created on first
								// use. Later rows reuse the node found under the same key.
								tempDerType = (LoadabDerType)lc.DerType[dt.DerType];
								if(tempDerType==null)
								{
									tempDerType=new LoadabDerType();
									tempDerType.Curves = new HashList();
									tempDerType.DerType = dt.DerType;
									lc.DerType.Add(dt.DerType, tempDerType);
								}

								tempLCCurves = (LoadabCurves)tempDerType.Curves[tempRise.Curve];
								if(tempLCCurves==null)
								{
									tempLCCurves = new LoadabCurves();
									tempLCCurves.Curve = tempRise.Curve;
									tempLCCurves.Size = new HashList();
									((LoadabDerType)lc.DerType[tempDerType.DerType]).Curves.Add(tempLCCurves.Curve, tempLCCurves);
								}

								// The same point is written into all three size entries. CurvePeak
								// keeps the largest value seen for that size, so rows of 0.8, 1.0
								// and 0.95 leave 1.0.
								for(int i=0; i<= MAX_LC_SIZE;i++)
								{					
									tempSize = (LoadabSize)tempLCCurves.Size[i.ToString()];
									if(tempSize==null)
									{
										tempSize = new LoadabSize();
										tempSize.LCSize = i;
										tempSize.Points = new HashList();
										((LoadabCurves)((LoadabDerType)lc.DerType[tempDerType.DerType]).Curves[tempLCCurves.Curve]).Size.Add(i.ToString(), tempSize);
									}
							
									// The lookup and the insert on the next lines both use
									// value.Point as key. The point is filled only after it is
									// added.
									tempPoint = (LoadabPoint)tempSize.Points[value.Point.ToString()];
									if(tempPoint==null)
									{
										tempPoint = new LoadabPoint();
										((LoadabSize)((LoadabCurves)((LoadabDerType)lc.DerType[tempDerType.DerType]).Curves[tempLCCurves.Curve]).Size[tempSize.LCSize.ToString()]).Points.Add(value.Point.ToString(), tempPoint);
									}
									// A repeated point key overwrites the earlier value. The peak,
									// however, still keeps the largest value ever seen.
									tempPoint.Point = value.Point;
									tempPoint.Value = value.Value;
									if(tempSize.CurvePeak < value.Value)
									{
										tempSize.CurvePeak = value.Value;
									}
								}
							}
						}
					}
				}
			}

			//Fill up user defined curves
			AddUserDefCurves();
		}
				
		/// <summary>
		/// Get all user defined curves from User db file and fill Loadability curve hashlist
		/// </summary>
		private static void AddUserDefCurves()
		{
			#region "Forming sql statement"
			string sqlCmd = "";
			// Rows are ordered so that the points of one curve, cooling type and temperature-rise
			// class are read together in frequency order.
			sqlCmd = "SELECT CurveName, Cooling, TempRiseClass, RelativeFreq, DerValue FROM [LoadabCurves]";
			sqlCmd += "ORDER BY CurveName, Cooling, TempRiseClass, RelativeFreq;";
			#endregion
			#region "specific result reading of the data-reader"
			string strCurveName, strCooling, strTempRiseClass;			
			float fltRelativeFreq, fltDerValue;
			LoadabLoadCurve lc;
			LoadabDerType derType;
			LoadabCurves curve;
			LoadabSize size;
			LoadabPoint point;
			//Get the reader on required parameters
			OleDbDataReader dr = Utility.perUserMotor.ExecuteSQL(sqlCmd);
			// Without a reader no user curves are added, but the connection is still closed at the
			// end.
			if (dr != null)
			{
				while (dr.Read())
				{	
					#region "reading every parameter from dataReader"
					// A null curve name is treated as empty, and such rows are skipped.
					if(dr.IsDBNull(dr.GetOrdinal("CurveName")))
						strCurveName = "";
					else
						strCurveName = dr.GetString(dr.GetOrdinal("CurveName"));

					if(!strCurveName.Equals(string.Empty))
					{
						// A user curve with the same name as an existing curve merges its rows
						// into that curve instead of creating a new one.
						lc = (LoadabLoadCurve)loadability.LoadCurves[strCurveName];
						if(lc==null)
						{
							lc=new LoadabLoadCurve();
							lc.LoadCurve = strCurveName;
							// User curves are classified as "standard" and have no INU family.
							lc.Classification = "standard";
							lc.InuFamily = null;
							lc.LCMotors = new HashList();
							lc.DerType = new HashList();
							loadability.LoadCurves.Add(lc.LoadCurve, lc);
						}			

						//Insert MotorFamily
						string tmpStr = (string)lc.LCMotors[strCurveName];
						if(tmpStr == null)
						{
							lc.LCMotors.Add(strCurveName, strCurveName);
						}

						// Unlike CurveName, Cooling and TempRiseClass are read without a null
						// check. The Cooling value is the derating-type key under the curve.
						strCooling = dr.GetString(dr.GetOrdinal("Cooling"));
						//Get corresponding derType from lc.
						derType = (LoadabDerType)lc.DerType[strCooling];
						if(derType==null)
						{
							derType=new LoadabDerType();
							derType.DerType = strCooling;
							derType.Curves = new HashList();
							lc.DerType.Add(strCooling, derType);
						}

						strTempRiseClass = dr.GetString(dr.GetOrdinal("TempRiseClass"));
						curve = (LoadabCurves)derType.Curves[strTempRiseClass];
						if (curve ==null)
						{
							curve = new LoadabCurves();
							curve.Curve = strTempRiseClass;
							curve.Size = new HashList();
							derType.Curves.Add(strTempRiseClass, curve);
						}
						//Update all sizes 
						for(int i=0; i<= MAX_LC_SIZE;i++)
						{					
							size = (LoadabSize)curve.Size[i.ToString()];
							if(size==null)
							{
								size = new LoadabSize();
								size.LCSize = i;
								size.Points = new HashList();
								((LoadabCurves)((LoadabDerType)lc.DerType[strCooling]).Curves[curve.Curve]).Size.Add(i.ToString(), size);
							}
							
							// The relative frequency is multiplied by 50. Its text is the point
							// key, while Point stores the value truncated to an integer. For
							// example, 0.75 gives the key "37.5" and Point 37.
							fltRelativeFreq = (float)dr.GetDouble(dr.GetOrdinal("RelativeFreq"))*50;
							point = (LoadabPoint)size.Points[fltRelativeFreq.ToString()];
							if(point==null)
							{
								point = new LoadabPoint();
								((LoadabSize)((LoadabCurves)((LoadabDerType)lc.DerType[strCooling]).Curves[curve.Curve]).Size[size.LCSize.ToString()]).Points.Add(fltRelativeFreq.ToString(), point);
							}
							fltDerValue = (float)dr.GetDouble(dr.GetOrdinal("DerValue"));
							point.Point = (int)fltRelativeFreq;
							point.Value = fltDerValue;
							// As for the database curves, each size keeps the largest derating
							// value seen in CurvePeak.
							if(size.CurvePeak < fltDerValue)
							{
								size.CurvePeak = fltDerValue;
							}
						}	
						#endregion
					}
				}				
			}
			#endregion
			// The user-motor connection is closed once after all rows are read.
			Utility.perUserMotor.CloseConnection();
		}
		
		/// <summary>
		/// Inits power loss constants
		/// </summary>
		internal static void InitPowerLossConstatnts(HashList powerLoss)
		{
			// Keeps a reference to the list as it is passed in.
			colPowerConstants=powerLoss;
		}

		internal static void InitThermalConstants(HashList tauN)
		{
			// Keeps a reference to the list as it is passed in.
			colTauN = tauN;
		}
		
		/// <summary>
		/// Get the hashlist of derating curves 'Derating' (derType, curve, Point, Point)
		/// as per supply type and loadability curve
		/// </summary>
		/// <param name="derType">Type of power used</param>
		/// <param name="tempRise">Tempareture rise class</param>
		/// <param name="curve">Loadability curve</param>
		/// <returns>A hashlist of 'Derating' (derType, curve, Point, Point)</returns>
		private static HashList GetDeratingCurves(string derType, string tempRise, string curve)
		{
			// Does a linear scan of all derating rows for each call, keeping rows where all three
			// keys match exactly (case sensitive).
			HashList col = new HashList();
			foreach(Data.Derating item in colDerating.AllValues)
			{
				if(item.DeratingType.Equals(derType) && item.TempRiseClass.Equals(tempRise) && item.LoadabilityCurve.Equals(curve))
				{
					// Matches are keyed by their point value as text.
					col.Add(item.Point.ToString(), item);
				}
			}
			return col;
		}


		private static string MapItemToProductStr(string derItem)
		{
			// Only "2Q" maps to itself; every other item, including an empty one, maps to "4Q".
			if(derItem.Equals("2Q"))
				return "2Q";
			else
				return "4Q";
		}

		/// <summary>
		/// Calculates the dynamic torque curves of all segments at each gear level
		/// </summary>
		/// <param name="isMotKnown">Flag for existing motor known or not based on user data</param>
		/// <param name="motInertia">If Data motor is entered then Rotor inertia</param>
		protected void GetDynamicTorque(bool isMotKnown, float motInertia)
		{
			// Acceleration sign and mopp carry over between segments. A segment with zero
			// acceleration reuses the sign and mopp of the last segment that had one, starting
			// from +1 and 0.
			float alinDir=1;
			float inertia; 
			float accTorque;
			float startOmega, endOmega, speedStep, speed;
			CurveConstants curveConstants;
			float mopp=0;

			MotionCurveTable motionCurveCollection = MotionCurveTable.GetInstance();
			#region "Fill up fields with References"

            // refresh the segment data
            segmentData = Reduction.Mechanics.Motion.MotionSegmentData;
			// segmentData is read fresh from the motion data each call, so numSegments follows the
			// current motion profile.
			numSegments = segmentData.Length;

			//Reference to mechanics results
			MechanicsResults confMechRes = Reduction.Mechanics.Results;
			#endregion

			// The first pass, without a known motor, sizes the arrays and fills levels 3 to 1. A
			// later pass with a known motor reuses those arrays and only computes level 0 with
			// motInertia, so it needs an earlier first pass over the same segment count.
			if(!isMotKnown)
			{
				#region "dimension each of the fields acc. to the number of segments"
				alin = new float[4,numSegments];
				omega =  new float[4,numSegments];
				omegaDynPwr =  new float[4,numSegments];
				jangular = new float[4,numSegments];
				tj = new float[4,numSegments];
				torqueDynPwr = new float[4,numSegments,22];
				#endregion

				//fill up the load side level from mechanics results
				for (int i = 0; i < numSegments; i++)
				{
					// Level 3 is the load side, copied from the mechanics results. Jangular is
					// stored as an absolute value and gets its sign later from the segment's end
					// speed.
					omega[3,i] = confMechRes.Omega[i];
					alin[3,i] = confMechRes.Alin[i];
					omegaDynPwr[3,i] = confMechRes.OmegaDynPwr[i];
					jangular[3,i] = System.Math.Abs(confMechRes.JAngular[i]);
					tj[3,i] = confMechRes.tj[i];
				}
			}

			#region "calculate dynamic torque level by level towards the motor shaft"
			for (int level = 3; level > 0; level--)
			{
				for (int i = 0; i < numSegments; i++)
				{
					if(!isMotKnown)
					{
						curveConstants = motionCurveCollection.GetCurveConstants(segmentData[i].CurveType);
						// Each lower level multiplies speed, acceleration and start speed by that
						// level's gear ratio. For example, 10 at level 3 with GearRatio[2] = 5
						// becomes 50 at level 2.
						omega[level-1,i] = omega[level,i]*Reduction.Results.GearRatio[level-1];
						alin[level-1,i] = alin[level,i]*Reduction.Results.GearRatio[level-1];
						omegaDynPwr[level-1,i] = omegaDynPwr[level,i]*Reduction.Results.GearRatio[level-1];
						// Lower-level jerk times come from the curve type's AcelJerkFactor times
						// the segment time.
						tj[level-1,i] = curveConstants.AcelJerkFactor*segmentData[i].Time;

						if(level == 3)
						{
							// At zero speed the previous segment's end speed is used. Segment 0
							// has no previous segment and keeps its own speed.
							if(omega[level-1,i] == 0 && i > 0)
							{
								endOmega = omega[level,i-1];
								startOmega = omegaDynPwr[level,i];
							}
							else
							{
								endOmega = omega[level,i];
								startOmega = omegaDynPwr[level,i];
							}
							// The sign of the end speed gives the load-side inertia term its
							// direction. A zero end speed makes it zero.
							jangular[level,i] = jangular[level,i]*System.Math.Sign(endOmega);

							// Samples 11 points from the start speed to the end speed in ten equal
							// steps. For example, start 0 and end 100 give 0, 10, ..., 100.
							speedStep = (endOmega - startOmega)/10f;
							speed = startOmega;
							if(System.Math.Sign(alin[level,i]) != 0)
							{
								alinDir = System.Math.Sign(alin[level,i]);
								// A positive acceleration takes MoppQ1, a negative one MoppQ2, and
								// zero keeps the previous value.
								if(alinDir > 0)
									mopp = confMechRes.MoppQ1;
								else
									mopp = confMechRes.MoppQ2;
							}

							//load side torque, including mechanics efficiency and first gear inertia
							for(int j = 0; j <= 20; j = j+2)
							{
								torqueDynPwr[level,i,j] = speed*Utility.THIRTYBYPI;
								// Acceleration torque factor is sign × sqrt(|(J·tj)² − 2·(speed −
								// start)·J|). For example, J = 2 and tj = 3 give 6 at the start
								// speed, and 4 once speed − start reaches 5.
								accTorque = alinDir*(float)System.Math.Sqrt(System.Math.Abs((float)System.Math.Pow(jangular[level,i]*tj[level,i],2) - (float)(2f*(speed-startOmega)*jangular[level,i])));
								torqueDynPwr[level,i,j+1] = accTorque*confMechRes.JMechanics + mopp;
								// The exponent is −sign(speed × torque). When speed and torque
								// share a sign, torque is divided by the efficiency; when they are
								// opposite, it is multiplied; when either is zero, it is
								// unchanged. For example, 10 at 90 % becomes 11.11 or 9.
								torqueDynPwr[level,i,j+1] = torqueDynPwr[level,i,j+1]*(float)System.Math.Pow(confMechRes.Efficiency/100f, -1*System.Math.Sign(omega[level,i]*torqueDynPwr[level,i,j+1]));
								// Adds the inertia of the first gear stage below the load, using
								// Inertia[level-1,1].
								torqueDynPwr[level,i,j+1] = torqueDynPwr[level,i,j+1] + accTorque*Reduction.Results.Inertia[level-1,1];
								speed += speedStep;
							}
						}
					}

					// Inertia terms are propagated in both passes, so the known-motor pass
					// rebuilds them down to level 0.
					jangular[level-1,i] = jangular[level,i]*Reduction.Results.GearRatio[level-1];
					// Same rule as on the load side: a zero-speed segment takes its end speed from
					// the previous segment, except segment 0, which keeps its own speed.
					if(omega[level-1,i] == 0 && i > 0)
					{
						endOmega = omega[level-1,i-1];
						startOmega = omegaDynPwr[level-1,i];
					}
					else
					{
						endOmega = omega[level-1,i];
						startOmega = omegaDynPwr[level-1,i];
					}
					speedStep = (endOmega - startOmega)/10f;
					speed = startOmega;

					// The first pass computes torque only for levels 2 and 1, from levels 3 and 2.
					// Level 0, the motor shaft that GetMaxDynamicTorques reads, is computed only
					// by the known-motor pass at level 1.
					if((!isMotKnown && level > 1) || (isMotKnown && level == 1))
					{
						if(!isMotKnown)
						{
							// Each stage adds the inertia of the next stage down, and the motor
							// shaft adds the motor's own inertia.
							inertia = Reduction.Results.Inertia[level-2,1];
						}
						else
						{
							inertia = motInertia;
						}
						if(System.Math.Sign(alin[level-1,i]) != 0)
						{
							alinDir = System.Math.Sign(alin[level-1,i]);
						}

						//torque reduced through the gear, including gear efficiency and inertia
						for(int j = 0; j <= 20; j = j+2)
						{
							torqueDynPwr[level-1,i,j] = speed*Utility.THIRTYBYPI;
							accTorque = alinDir*(float)System.Math.Sqrt(System.Math.Abs((float)System.Math.Pow(jangular[level-1,i]*tj[level-1,i],2) - (float)(2f*(speed-startOmega)*jangular[level-1,i])));
							// The torque of the level above is divided by the gear ratio, and this
							// stage's own inertia term is added. For example, 100 through ratio 5
							// gives 20 plus accTorque times Inertia[level-1,0].
							torqueDynPwr[level-1,i,j+1] = accTorque*Reduction.Results.Inertia[level-1,0] + torqueDynPwr[level,i,j+1]/Reduction.Results.GearRatio[level-1];
							// Gear efficiency uses the same sign rule as mechanics efficiency: it
							// raises motoring torque and lowers braking torque.
							torqueDynPwr[level-1,i,j+1] = torqueDynPwr[level-1,i,j+1]*(float)System.Math.Pow(Reduction.Results.GearEff[level-1]/100f, -1*System.Math.Sign(omega[level-1,i]*torqueDynPwr[level-1,i,j+1]));
							torqueDynPwr[level-1,i,j+1] = torqueDynPwr[level-1,i,j+1] + accTorque*inertia;
							speed += speedStep;
						}
					}
				}
			}
			#endregion
		}

		protected void GetMaxDynamicTorques()
		{
			HashList motorGraph;
			ArrayList series = null;
			FloatPoint point;
			string graphName = string.Empty;
			segValue q1MaxSpeed, q1MaxTorque, q2MaxSpeed, q2MaxTorque, q3MaxSpeed, q3MaxTorque, q4MaxSpeed, q4MaxTorque;
			float speed = 0f;
			point.X = 0;
			point.Y = 0;

			// The "DynamicCurves" entry is rebuilt on each call and added back at the end.
			Results.MotorGraphs.Remove("DynamicCurves");
			motorGraph = new HashList();

			// There are three cases: non-winder segments searched per quadrant, winders with an
			// S-curve, and winders with a linear curve. User quadrant values replace all three.
			if(!isUserValues)
			{
				// A segment number of -1 marks a quadrant with no segment, and no series is added
				// for it.
				q1MaxSpeed.segNumber = -1;
				q1MaxSpeed.Value = 0;
				q2MaxSpeed.segNumber = -1;
				q2MaxSpeed.Value = 0;
				q3MaxSpeed.segNumber = -1;
				q3MaxSpeed.Value = 0;
				q4MaxSpeed.segNumber = -1;
				q4MaxSpeed.Value = 0;
				q1MaxTorque.segNumber = -1;
				q1MaxTorque.Value = 0;
				q2MaxTorque.segNumber = -1;
				q2MaxTorque.Value = 0;
				q3MaxTorque.segNumber = -1;
				q3MaxTorque.Value = 0;
				q4MaxTorque.segNumber = -1;
				q4MaxTorque.Value = 0;

				if(!Reduction.Mechanics.IsWinder)
				{
					#region "search the segments with max speed and max torque in each quadrant"
					for(int i=0; i<numSegments; i++)
					{
						// Quadrants follow the signs of speed and torque. Zero speed counts as
						// positive and zero torque as Q1 or Q4. Strict comparisons keep the
						// earliest segment on ties.
						speed = Reduction.Results.OmegaDynPwr[i];
						//Q1
						if(Reduction.Results.MMax[i] >= 0 && speed >= 0)
						{
							// Because the comparison starts from 0 and is strict, a zero speed or
							// zero torque never becomes the Q1 maximum.
							if(speed > q1MaxSpeed.Value)
							{
								q1MaxSpeed.segNumber = i;
								q1MaxSpeed.Value = speed;
							}
							if(Reduction.Results.MMax[i] > q1MaxTorque.Value)
							{
								q1MaxTorque.segNumber = i;
								q1MaxTorque.Value = Reduction.Results.MMax[i];
							}
						}
						//Q2
						if(speed >= 0 && Reduction.Results.MMax[i] < 0)
						{
							if(speed > q2MaxSpeed.Value)
							{
								q2MaxSpeed.segNumber = i;
								q2MaxSpeed.Value = speed;
							}
							if(Math.Abs(Reduction.Results.MMax[i]) > Math.Abs(q2MaxTorque.Value))
							{
								q2MaxTorque.segNumber = i;
								q2MaxTorque.Value = Reduction.Results.MMax[i];
							}
						}
						//Q3
						if(speed < 0 && Reduction.Results.MMax[i] < 0)
						{
							if(Math.Abs(speed) > Math.Abs(q3MaxSpeed.Value))
							{
								q3MaxSpeed.segNumber = i;
								q3MaxSpeed.Value = speed;
							}
							if(Math.Abs(Reduction.Results.MMax[i]) > Math.Abs(q3MaxTorque.Value))
							{
								q3MaxTorque.segNumber = i;
								q3MaxTorque.Value = Reduction.Results.MMax[i];
							}
						}
						//Q4
						if(speed < 0 && Reduction.Results.MMax[i] >= 0)
						{
							if(Math.Abs(speed) > Math.Abs(q4MaxSpeed.Value))
							{
								q4MaxSpeed.segNumber = i;
								q4MaxSpeed.Value = speed;
							}
							if(Reduction.Results.MMax[i] > q4MaxTorque.Value)
							{
								q4MaxTorque.segNumber = i;
								q4MaxTorque.Value = Reduction.Results.MMax[i];
							}
						}
					}
					#endregion

					#region "Q1"
					if(q1MaxSpeed.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						// Non-linear segments plot the 11 motor-shaft samples from
						// GetDynamicTorque. Linear segments plot a single point: maximum torque
						// plus AlphaMax times rotor inertia, at the converted speed.
						if(segmentData[q1MaxSpeed.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q1MaxSpeed.segNumber,k];
								point.Y = torqueDynPwr[0,q1MaxSpeed.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q1MaxSpeed.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q1MaxSpeed.segNumber]+((Reduction.Results.AlphaMax[q1MaxSpeed.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						// When one segment is both the fastest and the strongest in a quadrant, it
						// appears in both series.
						motorGraph.Add("Q1MaxSpeed",series);
					}

					if(q1MaxTorque.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q1MaxTorque.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q1MaxTorque.segNumber,k];
								point.Y = torqueDynPwr[0,q1MaxTorque.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q1MaxTorque.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q1MaxTorque.segNumber]+((Reduction.Results.AlphaMax[q1MaxTorque.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q1MaxTorque",series);
					}
					#endregion

					#region "Q2"
					if(q2MaxSpeed.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q2MaxSpeed.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q2MaxSpeed.segNumber,k];
								point.Y = torqueDynPwr[0,q2MaxSpeed.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q2MaxSpeed.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q2MaxSpeed.segNumber]+((Reduction.Results.AlphaMax[q2MaxSpeed.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q2MaxSpeed",series);
					}

					if(q2MaxTorque.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q2MaxTorque.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q2MaxTorque.segNumber,k];
								point.Y = torqueDynPwr[0,q2MaxTorque.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q2MaxTorque.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q2MaxTorque.segNumber]+((Reduction.Results.AlphaMax[q2MaxTorque.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q2MaxTorque",series);
					}
					#endregion

					#region "Q3"
					if(q3MaxSpeed.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q3MaxSpeed.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q3MaxSpeed.segNumber,k];
								point.Y = torqueDynPwr[0,q3MaxSpeed.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q3MaxSpeed.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q3MaxSpeed.segNumber]+((Reduction.Results.AlphaMax[q3MaxSpeed.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q3MaxSpeed",series);
					}

					if(q3MaxTorque.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q3MaxTorque.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q3MaxTorque.segNumber,k];
								point.Y = torqueDynPwr[0,q3MaxTorque.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q3MaxTorque.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q3MaxTorque.segNumber]+((Reduction.Results.AlphaMax[q3MaxTorque.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q3MaxTorque",series);
					}
					#endregion

					#region "Q4"
					if(q4MaxSpeed.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q4MaxSpeed.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q4MaxSpeed.segNumber,k];
								point.Y = torqueDynPwr[0,q4MaxSpeed.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q4MaxSpeed.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q4MaxSpeed.segNumber]+((Reduction.Results.AlphaMax[q4MaxSpeed.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q4MaxSpeed",series);
					}

					if(q4MaxTorque.segNumber != -1)
					{
						series = new ArrayList();
						point = new FloatPoint();
						if(segmentData[q4MaxTorque.segNumber].CurveType != CurveType.CT_LINEAR)
						{
							for(int k=0; k<=20; k=k+2)
							{
								point.X = torqueDynPwr[0,q4MaxTorque.segNumber,k];
								point.Y = torqueDynPwr[0,q4MaxTorque.segNumber,k+1];
								series.Add(point);
							}
						}
						else
						{
							point.X = Reduction.Results.OmegaDynPwr[q4MaxTorque.segNumber]*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.MMax[q4MaxTorque.segNumber]+((Reduction.Results.AlphaMax[q4MaxTorque.segNumber])*(Results.Jrot));
							series.Add(point);
						}
						motorGraph.Add("Q4MaxTorque",series);
					}
					#endregion
				}
				else if(Reduction.Mechanics.Motion.Results.Scurve)
				{
					#region "winder with S-curve"
					MotionCurveTable motionCurveCollection = MotionCurveTable.GetInstance();
					// Winder S-curves take their curve constants from the first motion segment
					// only.
					CurveConstants curveConstants = motionCurveCollection.GetCurveConstants(Reduction.Mechanics.Motion.MotionSegmentData[0].CurveType);
					int omegaIndex, startPoint, endPoint;
					float lowSpeed, highSpeed;
					series = new ArrayList();
					// A 1Q winder sweeps winder points from index 0 up to the truncated first
					// OmegaDynPwr value, between Vdynpower × Omega[0] and Omega[0]. Other winders
					// use the first two OmegaDynPwr values as index bounds.
					if(Reduction.Mechanics.ConfMechanicsType == MechanicsType.MECH_WINDER_1Q)
					{
						omegaIndex = 0;
						lowSpeed = Reduction.Results.Omega[omegaIndex]*curveConstants.Vdynpower;
						highSpeed = Reduction.Results.Omega[omegaIndex];
						startPoint = 0;
						endPoint = (int)Reduction.Results.OmegaDynPwr[0];
						graphName = "Q1MaxSpeed";
					}
					else
					{
						if(Reduction.Mechanics.Motion.Requirements.MotionProfileType == ProfileType.PT_UNWINDER)
						{
							omegaIndex = 1;
							startPoint = (int)Reduction.Results.OmegaDynPwr[0];
							endPoint = (int)Reduction.Results.OmegaDynPwr[1];
						}
						else
						{
							omegaIndex = 2;
							startPoint = (int)Reduction.Results.OmegaDynPwr[0];
							endPoint = (int)Reduction.Results.OmegaDynPwr[1];
						}
						// Written as a reduction by (1 − Vdynpower). For example, Omega 100 and
						// Vdynpower 0.8 give a low speed of 80, the same as 100 × 0.8.
						lowSpeed = Reduction.Results.Omega[omegaIndex-1] - Reduction.Results.Omega[omegaIndex-1]*(1f-curveConstants.Vdynpower);
						highSpeed = Reduction.Results.Omega[omegaIndex-1];
						graphName = "Q2MaxSpeed";
					}
					// Points below lowSpeed are skipped. The loop ends after the first point above
					// highSpeed, and that point is still added if it is at or above lowSpeed.
					do
					{
						speed = Reduction.Results.WinderAirGapOmega[startPoint];
						if(speed >= lowSpeed)
						{
							point.X = speed*Utility.THIRTYBYPI;
							point.Y = Reduction.Results.WinderAirGapM[startPoint] + Results.Jrot*Reduction.Results.WinderAirGapAlpha[startPoint];
							series.Add(point);
						}
						startPoint++;
					} while(speed <= highSpeed && startPoint <= endPoint);
					motorGraph.Add(graphName, series);
					#endregion
				}
				else
				{
					#region "winder with linear curve"
					// On linear winders the Q1 holders find the largest absolute speed and torque
					// over all winder points. Strict comparisons keep the earlier index on ties.
					for(int i=0; i<Reduction.Results.WinderAirGapOmega.Length; i++)
					{
						if(Math.Abs(q1MaxSpeed.Value) < Math.Abs(Reduction.Results.WinderAirGapOmega[i]))
						{
							q1MaxSpeed.Value = Math.Abs(Reduction.Results.WinderAirGapOmega[i]);
							q1MaxSpeed.segNumber = i;
						}
						if(Math.Abs(q1MaxTorque.Value) < Math.Abs(Reduction.Results.WinderAirGapM[i]))
						{
							q1MaxTorque.Value = Math.Abs(Reduction.Results.WinderAirGapM[i]);
							q1MaxTorque.segNumber = i;
						}
					}
					series = new ArrayList();
					point.X = Reduction.Results.WinderAirGapOmega[q1MaxSpeed.segNumber]*Utility.THIRTYBYPI;
					point.Y = Reduction.Results.WinderAirGapM[q1MaxSpeed.segNumber];
					series.Add(point);
					motorGraph.Add("Q1MaxSpeed", series);

					// A separate maximum-torque series is added only when it falls at a different
					// winder point from the maximum speed.
					if(q1MaxSpeed.segNumber != q1MaxTorque.segNumber)
					{
						series = new ArrayList();
						point.X = Reduction.Results.WinderAirGapOmega[q1MaxTorque.segNumber]*Utility.THIRTYBYPI;
						point.Y = Reduction.Results.WinderAirGapM[q1MaxTorque.segNumber];
						series.Add(point);
						motorGraph.Add("Q1MaxTorque", series);
					}

					// Flagged reduction quadrants are numbered one after another from Q2, whatever
					// their index, and plotted with their speed as stored. For example, flags at
					// indexes 0 and 2 give Q2MaxTorque and Q3MaxTorque.
					int quadrantNo = 1;
					for(int i=0; i<4; i++)
					{
						if(Reduction.Results.QuadrantVal[i].Quadrant)
						{
							series = new ArrayList();
							quadrantNo++;
							graphName = "Q" + quadrantNo + "MaxTorque";
							point.X = Reduction.Results.QuadrantVal[i].Speed;
							point.Y = Reduction.Results.QuadrantVal[i].Torque;
							series.Add(point);
							motorGraph.Add(graphName, series);
						}
					}
					#endregion
				}
			}	
			else
			{
                #region "Case-Users Values are Entered"
				// Each quadrant with both a nonzero user speed and a nonzero user torque becomes a
				// one-point QnMaxSpeed series.
				for(int i=0; i<4; i++)
				{
					if(motorRequirements.QuadrantVal[i].Speed != 0 && motorRequirements.QuadrantVal[i].Torque != 0)
					{
						switch (i)
						{
							case 0:
								graphName = "Q1MaxSpeed";
								break;
							case 1:
								graphName = "Q2MaxSpeed";
								break;
							case 2:
								graphName = "Q3MaxSpeed";
								break;
							case 3:
								graphName = "Q4MaxSpeed";
								break;
						}
						series = new ArrayList();
						point.X = motorRequirements.QuadrantVal[i].Speed;
						point.Y = motorRequirements.QuadrantVal[i].Torque;
						series.Add(point);
						motorGraph.Add(graphName, series);
					}				
				}
				#endregion
			}

			Results.MotorGraphs.Add("DynamicCurves", motorGraph);
		}

		public static void GetMotorFamilies(MotorType motorType, string familyType, out string[] outParam)
		{
			outParam = null;
			int familyIndex;
			HashList familyList;
			string family;
			switch(motorType)
			{
				case MotorType.MT_SERVO:
				case MotorType.MT_STDINDUCTION:
				case MotorType.MT_USER:
					// Family "0" means no filter. For standard induction it returns every
					// induction family, while user and servo motors return null.
					if(familyType == "0")
					{
						if(motorType == MotorType.MT_USER || motorType == MotorType.MT_SERVO)
						{
							outParam = null;
							return;
						}
						outParam = new string[Utility.inductionFamilyList.Count];
						Array.Copy(Utility.inductionFamilyList.AllValues, outParam, Utility.inductionFamilyList.Count);
						return;
					}
					// Other family values are 1-based and become 0-based keys, so "3" looks up key
					// "2". Non-numeric text throws, as nothing catches it here.
					familyIndex = int.Parse(familyType);
					if(motorType == MotorType.MT_SERVO)
					{
						familyList = Utility.servoFamilyList;
						familyIndex--;
					}
					else if(motorType == MotorType.MT_USER)
					{
						familyList = Utility.usrInductionFamilyList;
						familyIndex--;
					}
					else
					{
						familyList = Utility.inductionFamilyList;
						familyIndex--;
					}
					if(familyList != null && familyList.Count >= familyIndex)
					{
						family = (string)familyList[familyIndex.ToString()];
						if(family != null)
						{
							outParam = new string[1];
							outParam[0] = family;
						}
					}
					// Motor types not listed in the switch leave outParam null.
					return;
			}
		}

		public static void GetICClassString(string icclass, out string[] outParam, MotorType motorType)
		{
			outParam = null;
			int icIndex;
			HashList icClassList;
			string icClassName;
			switch(motorType)
			{
				case MotorType.MT_STDINDUCTION:
				case MotorType.MT_INDUCTION:
				case MotorType.MT_NONSTDINDUCTION:
					// Induction types map "0" to IC411 and "1" to IC416; any other value gives
					// null.
					if(icclass == "0")
					{
						outParam = new string[]{"IC411"};
					}
					else if(icclass == "1")
					{
						outParam = new string[]{"IC416"};
					}
					break;
				default:
					// For the other types the index is used as the key as it is, without the
					// decrement used for families and sizes.
					icIndex = int.Parse(icclass);
					icClassList = null;
					switch(motorType)
					{
						case MotorType.MT_SERVO:
							icClassList = Utility.servoICClassList;
							break;
						case MotorType.MT_USER:
							icClassList = Utility.usrInductionICClassList;
							break;
						case MotorType.MT_USERSERVO:
							icClassList = Utility.usrServoICClassList;
							break;
					}
					icClassName = (string)icClassList[icIndex.ToString()];
					if(icClassName != null)
					{
						outParam = new string[1];
						outParam[0] = icClassName;
					}
					break;
			}
		}

		public static void GetSize(MotorType motorType, string motFamily, string size, out string[] outParam)
		{
			outParam = null;
			int index;
			HashList servoSizes, familySizes;
			string sizeName;
			switch(motorType)
			{
				case MotorType.MT_SERVO:
					// Servo size "0" means no size filter.
					if(size.Equals("0"))
					{
						outParam = null;
						return;
					}
					// The family index is used as a key into the servo size list as it is, while
					// the size index is decremented. For example, family "2" and size "3" read
					// servoSizeList["2"]["2"].
					index = int.Parse(motFamily);
					servoSizes = Utility.servoSizeList;
					familySizes = (HashList)servoSizes[index.ToString()];
					index = int.Parse(size);
					index--;
					sizeName = (string)familySizes[index.ToString()];
					if(sizeName != null)
					{
						outParam = new string[1];
						outParam[0] = sizeName;
					}
					break;

				case MotorType.MT_STDINDUCTION:
					// Standard induction sizes map indexes "1" to "18" onto fixed frame values.
					// Any other text, and any other motor type, gives null.
					switch(size)
					{
						case "1": outParam = new string[]{"56"}; break;
						case "2": outParam = new string[]{"63"}; break;
						case "3": outParam = new string[]{"71"}; break;
						case "4": outParam = new string[]{"80"}; break;
						case "5": outParam = new string[]{"90"}; break;
						case "6": outParam = new string[]{"100"}; break;
						case "7": outParam = new string[]{"112"}; break;
						case "8": outParam = new string[]{"132"}; break;
						case "9": outParam = new string[]{"160"}; break;
						case "10": outParam = new string[]{"180"}; break;
						case "11": outParam = new string[]{"200"}; break;
						case "12": outParam = new string[]{"225"}; break;
						case "13": outParam = new string[]{"250"}; break;
						case "14": outParam = new string[]{"280"}; break;
						case "15": outParam = new string[]{"315"}; break;
						case "16": outParam = new string[]{"355"}; break;
						case "17": outParam = new string[]{"400"}; break;
						case "18": outParam = new string[]{"450"}; break;
					}
					break;
			}
		}

		public static float GetInertiaRatio(string ratio)
		{
			// Selection indexes map to fixed inertia ratios, and unknown text gives 0.
			switch(ratio)
			{
				case "0": return 0f;
				case "1": return 2f;
				case "2": return 3f;
				case "3": return 4f;
				case "4": return 7f;
				case "5": return 10f;
				case "6": return 100f;
				default: return 0f;
			}
		}

		public static void GetTempRiseClass(string size, out string[] outParam)
		{
			outParam = null;
			// "1" maps to class B and "2" to class F; anything else means no filter.
			if(size == "1")
			{
				outParam = new string[]{"B"};
			}
			else if(size == "2")
			{
				outParam = new string[]{"F"};
			}
		}

		/// <summary>
		/// Forms the common condition part of the motor selection query
		/// </summary>
		public static string FormCommonSQL(MotorType motorType, string family, string icClass, string size, string feedBack, string poleNo, string tempRiseClass, float secondaryVoltage, string voltageColumn)
		{
			// Builds the condition without the WHERE keyword. Each clause gets " AND" only when an
			// earlier clause exists, and with no filters the result is an empty string.
			string[] values;
			string condition = "";
			bool hasCondition = false;
			// The family index text is kept separately, because GetSize needs the index rather
			// than the resolved family name.
			string familyIndex = family;
			string coolingColumn = "";

			GetMotorFamilies(motorType, family, out values);
			if(values != null)
			{
				// Several families become an OR group in parentheses, for example " (Family = 'X'
				// OR Family = 'Y')".
				condition = condition + " (Family = '" + values[0] + "'";
				for(int i=1; i<values.Length; i++)
				{
					condition = condition + " OR Family = '" + values[i] + "'";
				}
				condition += ")";
				hasCondition = true;
			}

			if(motorType == MotorType.MT_SERVO)
			{
				GetSize(motorType, familyIndex, size, out values);
				if(values != null)
				{
					if(hasCondition)
						condition = condition + " AND [Size] = '" + values[0] + "'";
					else
						condition = condition + " [Size] = '" + values[0] + "'";
					hasCondition = true;
				}

				GetTempRiseClass(tempRiseClass, out values);
				if(values != null)
				{
					if(hasCondition)
						condition = condition + " AND TempRiseClass = '" + values[0] + "'";
					else
						condition = condition + " TempRiseClass = '" + values[0] + "'";
					hasCondition = true;
				}

				// Feedback "0" adds nothing, "1" selects type E, and any other value selects type
				// R.
				if(feedBack != "0")
				{
					if(feedBack == "1")
					{
						if(hasCondition)
							condition += " AND FeedbackType = 'E'";
						else
							condition += " FeedbackType = 'E'";
					}
					else if(hasCondition)
					{
						condition += " AND FeedbackType = 'R'";
					}
					else
					{
						condition += " FeedbackType = 'R'";
					}
					hasCondition = true;
				}
			}

			if(motorType != MotorType.MT_STDINDUCTION)
			{
				GetICClassString(icClass, out values, motorType);
				// Servo motors filter on the Cooling column, and the other non-standard types on
				// CoolingClass.
				if(motorType != MotorType.MT_SERVO)
					coolingColumn = "CoolingClass";
				else
					coolingColumn = "Cooling";
				if(values != null)
				{
					if(hasCondition)
						condition = condition + " AND " + coolingColumn + " = '" + values[0] + "'";
					else
						condition = condition + " " + coolingColumn + " = '" + values[0] + "'";
					hasCondition = true;
				}
			}
			else
			{
				// Standard induction sizes are compared as numbers, without quotes.
				GetSize(motorType, familyIndex, size, out values);
				if(values != null)
				{
					if(hasCondition)
						condition = condition + " AND [IECH] = " + values[0];
					else
						condition = condition + " [Size] = " + values[0];
					hasCondition = true;
				}
			}

			if(poleNo != "0")
			{
				int poles;
				// Text that TryParse cannot read leaves poles at 0, so the clause becomes "Poles =
				// 0".
				int.TryParse(poleNo, out poles);
				if(hasCondition)
					condition += " AND";
				condition = condition + " Poles = " + poles;
				hasCondition = true;
			}

			if(secondaryVoltage > 0)
			{
				if(hasCondition)
					condition += " AND";
				// The integer part of the voltage picks a band: 100–120, 200–240, 380 and above,
				// or any positive value. For example, 230.5 becomes "230" and selects 200–240. A
				// voltage of 0 or below adds no clause.
				switch(((int)secondaryVoltage).ToString())
				{
					case "100":
					case "110":
					case "115":
					case "120":
						condition = condition + " " + voltageColumn + " >= 100 AND " + voltageColumn + " <= 120";
						break;
					case "200":
					case "208":
					case "220":
					case "230":
					case "240":
						condition = condition + " " + voltageColumn + " >= 200 AND " + voltageColumn + " <= 240";
						break;
					case "380":
					case "400":
					case "415":
					case "440":
					case "460":
					case "480":
					case "500":
						condition = condition + " " + voltageColumn + " >= 380";
						break;
					default:
						condition = condition + " " + voltageColumn + " > 0";
						break;
				}
				hasCondition = true;
			}
			return condition;
		}

		public void GetUeserEnteredValues(MotorRequirements motReq, ReductionResults redRes, ref float[] nMax, ref float[] mMax, ref float rmsSpeed, ref float rmsTorque)
		{
			int count = 0;
			float[] speeds = new float[4];
			float[] torques = new float[4];
			float[] powers;
			isUserValues = false;

			// User values count only when at least one quadrant has both a nonzero speed and a
			// nonzero torque.
			for(int i=0; i<4; i++)
			{
				if(motReq.QuadrantVal[i].Speed != 0 && motReq.QuadrantVal[i].Torque != 0)
				{
					isUserValues = true;
				}
			}

			if(isUserValues)
			{
				// In user mode each quadrant gives its user pair if complete, or else the
				// reduction's values if that quadrant is flagged. For example, user Q1 plus a
				// flagged reduction Q2 gives two entries.
				for(int i=0; i<4; i++)
				{
					if(motReq.QuadrantVal[i].Speed != 0 && motReq.QuadrantVal[i].Torque != 0)
					{
						torques[count] = motReq.QuadrantVal[i].Torque;
						speeds[count] = motReq.QuadrantVal[i].Speed;
						count++;
					}
					else if(redRes.QuadrantVal[i].Quadrant)
					{
						torques[count] = redRes.QuadrantVal[i].Torque;
						speeds[count] = redRes.QuadrantVal[i].Speed;
						count++;
					}
				}
			}
			else
			{
				// Without user values, one entry per reduction segment is returned, with speed
				// converted through Utility.THIRTYBYPI.
				nMax = new float[redRes.MMax.Length];
				mMax = new float[redRes.MMax.Length];
				for(int i=0; i<redRes.MMax.Length; i++)
				{
					mMax[i] = redRes.MMax[i];
					nMax[i] = redRes.Omega[i]*Utility.THIRTYBYPI;
				}
			}

			if(isUserValues)
			{
				nMax = new float[count];
				mMax = new float[count];
				for(int i=0; i<count; i++)
				{
					nMax[i] = speeds[i];
					mMax[i] = torques[i];
				}
			}

			// A zero RMS speed or RMS torque falls back to the first reduced value of the
			// reduction results.
			if(motorRequirements.RMSSpeed != 0)
				rmsSpeed = motReq.RMSSpeed;
			else
				rmsSpeed = redRes.RedSpeed[0];

			if(motReq.RMSTorque != 0)
				rmsTorque = motReq.RMSTorque;
			else
				rmsTorque = redRes.RedTorque[0];

			// RMS power is speed divided by Utility.THIRTYBYPI, times torque, divided by 1000.
			redRes.RmsPower = rmsSpeed/Utility.THIRTYBYPI*rmsTorque/1000f;

			if(isUserValues)
			{
				powers = new float[mMax.Length];
				// Maximum power uses the largest |torque × speed| among the user points, converted
				// the same way. Outside user mode MaxPower is not touched.
				for(int i=0; i<nMax.Length; i++)
				{
					powers[i] = Math.Abs(mMax[i]*nMax[i])/Utility.THIRTYBYPI;
				}
				redRes.MaxPower = powers[Utility.MaxArray(powers)]/1000f;
			}
		}

		protected void setOtherRequirements()
		{
			// A DSU supply gives family 2Q; every other supply type is treated as 4Q with ISU.
			if(Inverter.Supply.confSupplyType == SupplyType.SUP_DSU)
			{
				Requirements.InuFamily = "2Q";
				Requirements.SupplyType = "DSU";
			}
			else
			{
				Requirements.InuFamily = "4Q";
				Requirements.SupplyType = "ISU";
			}
			// Minimum voltage is 5 below the secondary voltage; for example, 400 gives 395. The
			// supply pulse is fixed at 6.
			Requirements.MinVoltage = Inverter.Supply.Transformer.Requirements.SecondaryVoltage - 5f;
			Requirements.MotorVoltage = Inverter.Supply.Transformer.Requirements.SecondaryVoltage;
			Requirements.MotorFreq = (float)Inverter.Supply.Transformer.Requirements.Frequency;
			Requirements.SupplyPulse = 6;
			Requirements.MotorTemperature = (float)Ambient.MotorTemperature;
			Requirements.MotorAltitude = (float)Ambient.MotorAltitude;
			Requirements.SwitchingFreq = Inverter.Requirements.Fsw;
		}

		public static void CalculateTmaxDrop(string maxMargin, float minVoltage, float motorVoltage, out float kfwp, out float kTMaxDrop)
		{
			// Margin "0" gives a drop factor of 0.7, and any other text gives 0.833.
			if(maxMargin.Equals("0"))
				kTMaxDrop = 0.7f;
			else
				kTMaxDrop = 0.833f;
			// kfwp is the minimum voltage over 90 % of the motor voltage, capped at 1. For
			// example, 395 / 360 caps to 1, and 300 / 360 gives 0.833.
			kfwp = (float)(minVoltage/(motorVoltage*0.9f));
			kfwp = Utility.Min(1f, kfwp);
		}

		internal void GetMotorMaxAndRMSTorqueForWinder(float Jmotor, ref float Mmax_motor, ref float Mrms_motor, ref float[] m, bool IsDynPwrMargin)
		{
			int i = 0;
			float torque = 0f;
			// Needs NumWinderPts entries in each winder array, and in m when the copy is
			// requested.
			float[] torques = new float[Reduction.Mechanics.Results.NumWinderPts];
			Mmax_motor = 0f;
			for(i=0; i<Reduction.Mechanics.Results.NumWinderPts; i++)
			{
				// Motor torque at each winder point is load torque plus acceleration times motor
				// inertia. Mmax_motor starts at 0 and keeps the largest absolute value.
				torque = Reduction.Results.WinderAirGapAlpha[i]*Jmotor + Reduction.Results.WinderAirGapM[i];
				torques[i] = torque;
				// Each point adds torque² × 0.1 to the sum. Mrms_motor is not cleared first, so
				// the sum starts from the value the caller passes in.
				Mrms_motor = Mrms_motor + (float)Math.Pow(torque, 2)*0.1f;
				if(Mmax_motor < Math.Abs(torque))
				{
					Mmax_motor = Math.Abs(torque);
				}
			}
			// RMS is the square root of the sum over the total time. For example, three points of
			// 10 with a total time of 0.3 give sqrt(30 / 0.3) = 10.
			Mrms_motor = (float)Math.Sqrt(Mrms_motor/Reduction.Mechanics.Motion.Results.TotalTime);
			if(IsDynPwrMargin)
			{
				// Copies the per-point motor torques into m only when a dynamic power margin is
				// requested.
				Array.Copy(torques, 0, m, 0, Reduction.Mechanics.Results.NumWinderPts);
			}
		}
		#endregion
	}
}
