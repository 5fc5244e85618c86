/*
 * Acts as the entry object of the configuration engine. InitComponent must run first: it creates
 * the SystemConfigurator that holds the project's unit tree, opens the databases through
 * PersistentData and loads the parameter-description type from a side assembly. Callers then
 * address units by engine ID strings. The first two characters (TR, SU, IN, MO, RN, MS, MN) pick
 * the configurator collection, and the Set/Get/DoAction methods route each call to the matching
 * Conf* object. Exceptions inside the interface methods are caught and turned into ReturnType
 * codes. Messages gathered in the static colErr list during an action are read back through
 * GetErrors.
 */
namespace DRAVEVIO.MCSize.Config
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Globalization;
	using System.Reflection;
	using DRAVEVIO.MCSize.Globals;
	using DRAVEVIO.MCSize.Data;
	using System.Threading;
	/// <summary>
	/// Summary description for Designer.
	/// </summary>
	public class Designer : IDesignInterface
	{
		#region Private data fields
		/// <summary>
		/// Holds the unit tree of the current project. It is created in InitComponent, replaced by
		/// the Reset action and set to null by ResetComponent. After that, calls that reach through
		/// it end in Error via the caught NullReferenceException.
		/// </summary>
		private SystemConfigurator systemConfigurator;
		#endregion

		#region Internal data fields
		/// <summary>
		/// Static, so it is shared by all Designer instances. SetProperty sets it from the integer
		/// parsed for Preference/ParUnit.
		/// </summary>
		internal static Int32 MetricImperial;	
		/// <summary>
		/// Static. It receives values[0,0] from any SetProperty call that is not
		/// Preference/ParUnit.
		/// </summary>
		internal static string AcmotorsPath;
		/// <summary>
		/// Static message list shared by all instances. Its entries are "ID;Message" strings;
		/// ClearMessages replaces it with a fresh list and PopMessages copies it out.
		/// </summary>
		internal static ArrayList colErr;
		#endregion

		#region Private data members
		/// <summary>
		/// Database access object, created and initialised in InitComponent. DoAction uses it for
		/// the harmonics and DBGENERALINFO actions.
		/// </summary>
		PersistentData persistentData;
        #endregion 

		#region Public data fields
		/// <summary>
		/// Type named DRAVEVIO.MCSize.Parameters.Parameters, loaded by reflection in InitComponent;
		/// QueryParameter creates a new instance of it for each query. It is null before
		/// initialisation and after ResetComponent.
		/// </summary>
		public Type localeParameter;
		#endregion

		#region Properties
		/// <summary>
		/// Gives other classes of the assembly the database object; it is null until InitComponent
		/// has run.
		/// </summary>
		internal PersistentData PerData
		{
			get
			{
				return persistentData;
			}
		}

		/// <summary>
		/// Reads and writes the same public localeParameter field that InitComponent fills.
		/// </summary>
		internal Type LocaleParameter
		{
			get
			{
				return localeParameter;
			}
			set
			{
				localeParameter = value;
			}
		}
		#endregion

		#region Designer methods

		/// <summary>
		/// Constructor parameterless
		/// </summary>
		public Designer()
		{
		}

		/// <summary>
		/// Order matters here. The message list is cleared before the database checks so that their
		/// PushMessage calls have a list to add to. Each failed check returns Error at once,
		/// leaving localeParameter unloaded. Any exception, for example from LoadFrom when the
		/// parameter assembly is absent, also ends in Error.
		/// </summary>
		public ReturnType InitComponent()
		{
			try
			{
				String modulesPath = String.Empty;
				String executablePath = String.Empty;
				    // Registers this instance in the static Module.Designer before the
				    // configurator and databases are created.
				    Module.Designer = this;

				systemConfigurator = new SystemConfigurator();
				systemConfigurator.Designer = this;
					ClearMessages();
				persistentData = new PersistentData();

				if(!persistentData.Init())
				{
					PushMessage("","Application Initilization problem: One of the Drive/Transformer database is not present ");
					return ReturnType.Error;
				}
				if(ConfMotor.InitMotDBReferences()!=ReturnType.OK)
				{
					PushMessage("","Application Initilization problem: Servomotor/Induction motor database is not present.");
					return ReturnType.Error;
				}
				

				// The parameter assembly is looked up next to this assembly's own file, not in the
				// working directory. GetExecutablePath already ends with a backslash, so plain
				// concatenation forms the file path.
				executablePath = GetExecutablePath();
				modulesPath = executablePath + "DRAVEVIO.MCSize.Parameters.dll";
				
				Assembly localeAssembly =Assembly.LoadFrom(modulesPath);
				Type[] types = localeAssembly.GetTypes();
				// When the name is not found in the assembly, GetType yields null; QueryParameter
				// then ends in Error at CreateInstance.
				localeParameter = localeAssembly.GetType("DRAVEVIO.MCSize.Parameters.Parameters");

				return ReturnType.OK;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Event handling
		/// </summary>
		public event Status RaiseStatusEvent;

		/// <summary>
		/// Fires RaiseStatusEvent with the given name and value for its subscribers.
		/// </summary>
		internal void RaiseStatus(String eventName, String Value)
		{
			RaiseStatusEvent(eventName, Value);
		}

		/// <summary>
		/// Drops the configurator and the parameter type; persistentData and the static fields keep
		/// their values.
		/// </summary>
		public ReturnType ResetComponent()
		{
			try
			{
				// clean up 
				systemConfigurator = null;
				localeParameter = null;

				return ReturnType.OK;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// values.Length counts every element of the 2-D array, so only a 1×1 array passes the
		/// check. An empty array throws on values[0,0] and ends in Error, as does a ParUnit string
		/// that Int32.Parse rejects. Example: new String[1,1]{{"1"}} with Preference/ParUnit sets
		/// MetricImperial to 1.
		/// </summary>
		public ReturnType SetProperty(String propType,
			String parName, 
			String[,] values)
		{
			try
			{
				if(values.Length>1)
				{
					return ReturnType.Error;
				}

				if (propType=="Preference" && parName=="ParUnit")
				{
					Designer.MetricImperial = Int32.Parse(values[0,0]);
				}
				else
				{
					// Every other propType/parName pair, whatever its names, is stored as
					// AcmotorsPath.
					Designer.AcmotorsPath = values[0,0];
				}
				return ReturnType.OK;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Maps each of eight fixed names onto a property of systemConfigurator.Ambient. An unknown
		/// name gives Error and nothing is written.
		/// </summary>
		public ReturnType SetGlobalParValue(String propName, 
			Double values)
		{
			try 
			{
				switch(propName)
				{
					case "AltitudeMotor":
						systemConfigurator.Ambient.MotorAltitude = values;
						break;

					case "TemperatureMotor":
						systemConfigurator.Ambient.MotorTemperature = values;
						break;

					case "AltitudeDrive":
						systemConfigurator.Ambient.DriveAltitude = values;
						break;

					case "TemperatureDrive":
						systemConfigurator.Ambient.DriveTemperature = values;
						break;

					case "AltitudeTrafo":
						systemConfigurator.Ambient.TrafoAltitude = values;
						break;

					case "TemperatureTrafo":
						systemConfigurator.Ambient.TrafoTemperature = values; ;
						break;

					case "PrimaryVoltage":
						systemConfigurator.Ambient.PrimaryVoltage = values; ;
						break;

					case "NetworkSk" :
						systemConfigurator.Ambient.NetworkSk = values;
						break;

					default:
						return ReturnType.Error;
				}
				return ReturnType.OK;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		public ReturnType GetGlobalParValue (String propName, out Double resValues)
		{	
			// Set before the try so the out value is defined on every path, including an exception
			// from a null configurator.
			resValues = 0;

			try 
			{
				switch(propName)
				{
					case "AltitudeMotor":
						resValues = systemConfigurator.Ambient.MotorAltitude;
						break;

					case "TemperatureMotor":
						resValues = systemConfigurator.Ambient.MotorTemperature;
						break;

					case "AltitudeDrive":
						resValues = systemConfigurator.Ambient.DriveAltitude;
						break;

					case "TemperatureDrive":
						resValues = systemConfigurator.Ambient.DriveTemperature;
						break;

					case "AltitudeTrafo":
						resValues = systemConfigurator.Ambient.TrafoAltitude;
						break;

					case "TemperatureTrafo":
						resValues = systemConfigurator.Ambient.TrafoTemperature;
						break;

					case "PrimaryVoltage":
						resValues = systemConfigurator.Ambient.PrimaryVoltage;
						break;

					case "NetworkSk":
						resValues = systemConfigurator.Ambient.NetworkSk;
						break;

					default:
						resValues = 0;
						return ReturnType.Error;
				}
				return ReturnType.OK;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Routes a parameter write to one unit. The first two characters of ID select the
		/// configurator collection, the full ID is the key within it, and the unit's own
		/// SetUnitParValue does the work and supplies the return code. An unknown prefix yields
		/// Warning rather than Error; a key with no unit yields Error.
		/// </summary>
		public ReturnType SetUnitParValue(String ID, 
			String parName, 
			String[] Values)
		{
			try 
			{
					ConfTrafo			trafo=null;
					ConfInverter		inverter=null;
					ConfMotor			motor=null;
					ConfReduction		reduction=null;
					ConfMechanics		mech=null;
					ConfMotion			motion=null;
					ConfSupply			supply = null;
					// Empty IDs are refused here. A one-character ID makes Substring throw and
					// ends in Error through the catch.
					if(ID == String.Empty)
					{
						return ReturnType.Error;
					}
					
					switch(ID.Substring(0, 2))
					{
							
						case "TR":
							
							// If the unit stored under this key is not a ConfTrafo, the cast
							// throws and the catch turns that into Error; the same holds in every
							// case below.
							trafo = (ConfTrafo)systemConfigurator.Transformers[ID];
							
							if(trafo == null)
								return ReturnType.Error;
							
							break;

					    case "SU":

							supply = (ConfSupply)systemConfigurator.Supplys[ID];
							
							if(supply == null)
								return ReturnType.Error;

							break;

						case "IN":
							
							inverter = (ConfInverter)systemConfigurator.Inverters[ID];
							
							if(inverter == null)
								return ReturnType.Error;

							break;


						case "MO":
							
							motor = (ConfMotor)systemConfigurator.Motors[ID];
							
							if(motor == null)
								return ReturnType.Error;

							break;
					
						case "RN":
							
							reduction = (ConfReduction)systemConfigurator.Reductions[ID];
							
							if(reduction == null)
								return ReturnType.Error;

							break;

						case "MS":
							
							mech = (ConfMechanics)systemConfigurator.Mechanics[ID];
							
							if(mech == null)
								return ReturnType.Error;

							break;

						case "MN":
							
							motion = (ConfMotion)systemConfigurator.Motions[ID];
							
							if(motion == null)
								return ReturnType.Error;

							break;

						default:
							
							return ReturnType.Warning;
					}

					// Only the local set by the matching case is non-null, so at most one of these
					// calls runs.
					if(trafo!=null)									
						return trafo.SetUnitParValue(parName,Values);

					if (supply != null)									
						return supply.SetUnitParValue(parName,Values);

					if(inverter!=null)	
						return inverter.SetUnitParValue(parName,Values);

					if(motor!=null)	
						return motor.SetUnitParValue(parName,Values);

					if(reduction!=null)	
						return reduction.SetUnitParValue(parName,Values);

					if(mech!=null)	
						return  mech.SetUnitParValue(parName,Values);

					if(motion!=null)	
						return  motion.SetUnitParValue(parName,Values);

					return ReturnType.Error;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Same routing as SetUnitParValue, but with no SU case, so supply IDs fall to the default
		/// and return Warning. Values is set to null before anything else, so every early return
		/// leaves it null.
		/// </summary>
		public ReturnType GetUnitParValue(String ID, 
			String parName, 
			ref String[] Values)
		{
			ConfTrafo			trafo=null;
			ConfInverter		inverter=null;
			ConfMotor			motor=null;
			ConfReduction		reduction=null;
			ConfMechanics		mech=null;
			ConfMotion			motion=null;
			Values = null;

			try
			{
				if(ID == String.Empty)
				{
					return ReturnType.Error;
				}
					
				switch(ID.Substring(0, 2))
				{
							
					case "TR":
							
						trafo = (ConfTrafo)systemConfigurator.Transformers[ID];
							
						if(trafo == null)
							return ReturnType.Error;
							
						break;
						

					case "IN":
							
						inverter = (ConfInverter)systemConfigurator.Inverters[ID];
							
						if(inverter == null)
							return ReturnType.Error;

						break;


					case "MO":
							
						motor = (ConfMotor)systemConfigurator.Motors[ID];
							
						if(motor == null)
							return ReturnType.Error;

						break;
					
					case "RN":
							
						reduction = (ConfReduction)systemConfigurator.Reductions[ID];
							
						if(reduction == null)
							return ReturnType.Error;

						break;

					case "MS":
							
						mech = (ConfMechanics)systemConfigurator.Mechanics[ID];
							
						if(mech == null)
							return ReturnType.Error;

						break;

					case "MN":
							
						motion = (ConfMotion)systemConfigurator.Motions[ID];
							
						if(motion == null)
							return ReturnType.Error;

						break;

					default:
							
						return ReturnType.Warning;
				}

				if(trafo!=null)
					return trafo.GetUnitParValue(parName,out Values);

				if(inverter!=null)
					return inverter.GetUnitParValue(parName,out Values);

				if(motor!=null)
                    return ReturnType.OK;

				if(reduction!=null)
					return reduction.GetUnitParValue(parName,out Values);

				if(mech!=null)
					return mech.GetUnitParValue(parName,out Values);

				if(motion!=null)
					return motion.GetUnitParValue(parName,out Values);

				return ReturnType.Error;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Reads a tabular result of one unit. The seven prefixes route as in SetUnitParValue, and
		/// the unit's GetUnitResult both fills resValues and decides the return code.
		/// </summary>
		public ReturnType GetUnitResult(String ID, 
			String resName, 
			ref String[,] resValues)
		{
			ConfTrafo			trafo=null;
			ConfMotor			motor=null;
			ConfInverter		inverter=null;
			ConfReduction		reduction=null;
			ConfMechanics		mech=null;
			ConfMotion			motion=null;
			ConfSupply			supply=null;

			resValues = null;

			try 
			{
				if(ID == String.Empty)
				{
					return ReturnType.Error;
				}
					
				switch(ID.Substring(0, 2))
				{
					case "TR":
							
						trafo = (ConfTrafo)systemConfigurator.Transformers[ID];
							
						if(trafo == null)
							return ReturnType.Error;
							
						break;

					case "SU":

						supply = (ConfSupply)systemConfigurator.Supplys[ID];
							
						if(supply == null)
							return ReturnType.Error;

						break;

					case "IN":
							
						inverter = (ConfInverter)systemConfigurator.Inverters[ID];
							
						if(inverter == null)
							return ReturnType.Error;

						break;


					case "MO":
							
						motor = (ConfMotor)systemConfigurator.Motors[ID];
							
						if(motor == null)
							return ReturnType.Error;

						break;
					
					case "RN":
							
						reduction = (ConfReduction)systemConfigurator.Reductions[ID];
							
						if(reduction == null)
							return ReturnType.Error;

						break;

					case "MS":
							
						mech = (ConfMechanics)systemConfigurator.Mechanics[ID];
							
						if(mech == null)
							return ReturnType.Error;

						break;

					case "MN":
							
						motion = (ConfMotion)systemConfigurator.Motions[ID];
							
						if(motion == null)
							return ReturnType.Error;

						break;

					default:
							
						return ReturnType.Warning;
				}

				if(trafo!=null)
					return trafo.GetUnitResult(resName,out resValues);

				if(supply != null)
					return supply.GetUnitResult(resName, out resValues);

				if(inverter!=null)
					return inverter.GetUnitResult(resName,out resValues);

				if(motor!=null)
					return motor.GetUnitResult(resName,out resValues);

				if(reduction!=null)
					return reduction.GetUnitResult(resName,out resValues);

				if(mech!=null)
					return mech.GetUnitResult(resName,out resValues);

				if(motion!=null)
					return motion.GetUnitResult(resName,out resValues);

				return ReturnType.Error;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}			

		/// <summary>
		/// Overload for results delivered as a HashList. Only supply, inverter, motor, mechanics
		/// and motion units are routed, so TR and RN IDs return Warning.
		/// </summary>
		public ReturnType GetUnitResult(String ID, 
			String resName, 
			ref HashList resValues)
		{
			ConfMotor			motor=null;
			ConfMotion			motion=null;
			ConfInverter		inverter=null;
			ConfMechanics		mech=null;
			ConfSupply			supply=null;
			resValues = null;

			try 
			{
				if(ID == String.Empty)
				{
					return ReturnType.Error;
				}
					
				switch(ID.Substring(0, 2))
				{

					case "SU":

						supply = (ConfSupply)systemConfigurator.Supplys[ID];

						if(supply == null)
							return ReturnType.Error;

						break;

					case "IN":
							
						inverter = (ConfInverter)systemConfigurator.Inverters[ID];
							
						if(inverter == null)
							return ReturnType.Error;

						break;


					case "MO":
							
						motor = (ConfMotor)systemConfigurator.Motors[ID];
							
						if(motor == null)
							return ReturnType.Error;

						break;
					
					case "MS":
							
						mech = (ConfMechanics)systemConfigurator.Mechanics[ID];
							
						if(mech == null)
							return ReturnType.Error;

						break;

					case "MN":
							
						motion = (ConfMotion)systemConfigurator.Motions[ID];
							
						if(motion == null)
							return ReturnType.Error;

						break;

					default:
							
						return ReturnType.Warning;
				}
				if(supply!=null)
					return supply.GetUnitResult(resName,out resValues);

				if(inverter!=null)
					return inverter.GetUnitResult(resName,out resValues);

				if(motor!=null)
					return motor.GetUnitResult(resName,out resValues);

				if(mech!=null)
					return mech.GetUnitResult(resName,out resValues);

				if(motion!=null)
					return motion.GetUnitResult(resName,out resValues);

				return ReturnType.Error;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}			

		/// <summary>
		/// Hands an action of the project on to the configurator. ID is the engine ID of the unit
		/// the action works on (the father's ID for the Add actions, which return the new ID in
		/// outputValues[0,0]); its first two characters pick the unit kind.
		/// </summary>
		public ReturnType DoAction(String Action, 
			String subAction, 
			String ID, 
			ref String[,] outputValues)
		{
			String newID = "";
			String xmlOutput = String.Empty;
			// The Harmonics action returns this start value after GetDefaults, because that path
			// never assigns ret.
			ReturnType ret = ReturnType.OK;

			try
			{
				switch(Action)
				{
					case "Reset":
						// Builds a new empty configurator and clears the messages; persistentData
						// and localeParameter stay as loaded.
						systemConfigurator = new SystemConfigurator();
						systemConfigurator.Designer = this;
						ClearMessages();
						return ReturnType.No_Error;

					case "AddTransformer":
						// Any subAction other than "2winding" adds a three-winding transformer. ID
						// is not used by this action.
						newID = systemConfigurator.AddTransformer(subAction == "2winding" ? TrafoType.ABBMCSize_Trafo2winding : TrafoType.ABBMCSize_Trafo3winding);
						break;

					case "AddSupply":
						// Enum.Parse ignores case here. A subAction naming no SupplyType throws
						// ArgumentException, which the catch turns into Error; the same holds for
						// the motor and mechanics types below.
						newID = systemConfigurator.AddSupply(ID, (SupplyType)Enum.Parse(typeof(SupplyType), subAction, true));
						break;

					case "AddInverter":
						// An inverter placed straight under the transformer gets its own INU supply;
						// the supply type then decides between the MCSD and MCMD catalogues.
						if(ID.Substring(0, 2) == "TR")
							ID = systemConfigurator.AddSupply(ID, SupplyType.INU);
						newID = systemConfigurator.AddInverter(ID, InverterType.MCSD);
						break;

					case "AddMotor":
						newID = systemConfigurator.AddMotor(ID, (MotorType)Enum.Parse(typeof(MotorType), subAction, true));
						break;

					case "AddReduction":
						// Reductions and motions take no type; ID alone names the father unit.
						newID = systemConfigurator.AddReduction(ID);
						break;

					case "AddMechanics":
						newID = systemConfigurator.AddMechanics(ID, (MechanicsType)Enum.Parse(typeof(MechanicsType), subAction, true));
						break;

					case "AddMotion":
						newID = systemConfigurator.AddMotion(ID);
						break;

					case "RemoveUnit":
						// The prefix picks which Remove method runs. An unknown prefix returns
						// Error without touching the tree.
						switch(ID.Substring(0, 2))
						{
							case "TR": ret = systemConfigurator.RemoveTransformer(ID); break;
							case "SU": ret = systemConfigurator.RemoveSupply(ID); break;
							case "IN": ret = systemConfigurator.RemoveInverter(ID); break;
							case "MO": ret = systemConfigurator.RemoveMotor(ID); break;
							case "RN": ret = systemConfigurator.RemoveReduction(ID); break;
							case "MS": ret = systemConfigurator.RemoveMechanics(ID); break;
							case "MN": ret = systemConfigurator.RemoveMotion(ID); break;
							default: return ReturnType.Error;
						}
						// Success here means RETURN_OK from the configurator, which is reported to
						// the caller as No_Error; any other code becomes Error.
						return (ret == ReturnType.RETURN_OK) ? ReturnType.No_Error : ReturnType.Error;

					case "ReplaceMechanics":
						ret = systemConfigurator.ReplaceMechanics(ID, (MechanicsType)Enum.Parse(typeof(MechanicsType), subAction, true));
						// This action reports success as ReturnType.Ok, whereas the other actions
						// return No_Error.
						return (ret == ReturnType.RETURN_OK) ? ReturnType.Ok : ReturnType.Error;

					case "ResetComputation":
						// Stops a background computation still running on the inverter or motor.
						if(ID.Substring(0, 2) == "IN")
							((ConfInverter)systemConfigurator.Inverters[ID]).BreakComputation();
						else if(ID.Substring(0, 2) == "MO")
							((ConfMotor)systemConfigurator.Motors[ID]).StopBackGroundComputation();
						// IDs with any other prefix do nothing and still return No_Error. An IN or
						// MO ID that finds no unit throws on the call and gives Error.
						return ReturnType.No_Error;

					case "DimUnit":
						// The Project layer reads the messages after dimensioning and user selection:
						// the list holds the messages of this action only.
						ClearMessages();
						// A unit whose required type changed (e.g. servo to existing motor) is
						// replaced by one of the new type before anything is dimensioned.
						systemConfigurator.ChkTransformerChanges();
						switch(ID.Substring(0, 2))
						{
							case "TR": ret = ((ConfTrafo)systemConfigurator.Transformers[ID]).Calculate(); break;
							case "SU": ret = ((ConfSupply)systemConfigurator.Supplys[ID]).Calculate(); break;
							case "IN": ret = ((ConfInverter)systemConfigurator.Inverters[ID]).Calculate(); break;
							case "MO": ret = ((ConfMotor)systemConfigurator.Motors[ID]).Calculate(); break;
							case "RN": ret = ((ConfReduction)systemConfigurator.Reductions[ID]).Calculate(); break;
							case "MS": ret = ((ConfMechanics)systemConfigurator.Mechanics[ID]).Calculate(); break;
							case "MN": ret = ((ConfMotion)systemConfigurator.Motions[ID]).Calculate(); break;
							default: return ReturnType.Error;
						}
						// The unit's Calculate must answer OK for the caller to see No_Error.
						return (ret == ReturnType.OK) ? ReturnType.No_Error : ReturnType.Error;

					case "PartialDimUnit":
						ClearMessages();
						// Only the line converter has a partial step: its DC power profiles.
						ret = ((ConfMCMD)systemConfigurator.Supplys[ID]).CalculatePdcProfiles();
						// The ID must name a supply of type ConfMCMD; any other supply makes the
						// cast throw and ends in Error.
						return (ret == ReturnType.OK) ? ReturnType.No_Error : ReturnType.Error;

					case "Harmonics":
						// GetDefaults returns the parameter XML; Simulate reads it from
						// outputValues[0,0] and returns the result XML in its place.
						String xmlInput = (subAction == "Simulate") ? outputValues[0, 0] : String.Empty;
						// A transformer that feeds a line converter (MCMD) is simulated as that
						// supply, the last one, whose template its defaults are (ConfTrafo.GetDefaultValues).
						if(subAction == "Simulate" && ID.Substring(0, 2) == "TR")
							foreach(ConfSupply supply in ((ConfTrafo)systemConfigurator.Transformers[ID]).Supplys.AllValues)
								if(supply is ConfMCMD)
									ID = supply.ID;
						// After the redirect above, a TR ID here means either GetDefaults or a
						// transformer that has no MCMD supply.
						switch(ID.Substring(0, 2))
						{
							case "TR":
								ConfTrafo trafo = (ConfTrafo)systemConfigurator.Transformers[ID];
								if(subAction == "Simulate")
									ret = trafo.SimulateHarmonics(xmlInput, out xmlOutput, persistentData.TrafoIEEE());
								else
									xmlOutput = trafo.GetDefaultValues();
								break;
							case "SU":
								ConfMCMD mcmd = (ConfMCMD)systemConfigurator.Supplys[ID];
								if(subAction == "Simulate")
									ret = mcmd.SimulateHarmonics(xmlInput, out xmlOutput, persistentData.TrafoIEEE(), systemConfigurator.Harmonics);
								else
									xmlOutput = mcmd.GetDefaultValues();
								break;
							case "IN":
								// Unlike the supply case, the inverter simulation receives false
								// as its last argument instead of the configurator's Harmonics.
								ConfInverter inverter = (ConfInverter)systemConfigurator.Inverters[ID];
								if(subAction == "Simulate")
									ret = inverter.SimulateHarmonics(xmlInput, out xmlOutput, persistentData.TrafoIEEE(), false);
								else
									xmlOutput = inverter.GetDefaultValues();
								break;
							default:
								return ReturnType.Error;
						}
						// Both sub-actions hand back their XML as the single cell of a new 1×1
						// array, replacing what the caller passed in.
						outputValues = new String[,]{{xmlOutput}};
						return ret;

					case "UserSelection":
						ClearMessages();
						// USERGEAR asks for the gearhead catalogue instead of a unit. outputValues
						// carries the selected row for SetSelection and the table otherwise.
						if(ID == "USERGEAR")
						{
							if(subAction == "GetDef")
							{
								GetGearheadCalcDef(out outputValues);
								return ReturnType.No_Error;
							}
							// The return code of this list call is mapped below in the same way as
							// the unit selections.
							ret = GetGearheadCalcList(out outputValues);
						}
						else if(ID.Substring(0, 2) == "SU")
						{
							// Any subAction other than GetDef or GetList is treated as a selection
							// and passes outputValues on to SetSelectedUnit; the inverter and
							// motor branches do the same.
							ConfSupply supply = (ConfSupply)systemConfigurator.Supplys[ID];
							if(subAction == "GetDef") ret = supply.GetCalcDef(out outputValues);
							else if(subAction == "GetList") ret = supply.GetCalcList(out outputValues);
							else ret = supply.SetSelectedUnit(outputValues);
						}
						else if(ID.Substring(0, 2) == "IN")
						{
							ConfInverter inverter = (ConfInverter)systemConfigurator.Inverters[ID];
							if(subAction == "GetDef") ret = inverter.GetCalcDef(out outputValues);
							else if(subAction == "GetList") ret = inverter.GetCalcList(out outputValues);
							else ret = inverter.SetSelectedUnit(outputValues);
						}
						else if(ID.Substring(0, 2) == "MO")
						{
							ConfMotor motor = (ConfMotor)systemConfigurator.Motors[ID];
							if(subAction == "GetDef") ret = motor.GetCalcDef(out outputValues);
							else if(subAction == "GetList") ret = motor.GetCalcList(out outputValues);
							else ret = motor.SetSelectedUnit(outputValues);
						}
						else
						{
							// Other prefixes have no selection lists.
							return ReturnType.Error;
						}
						return (ret == ReturnType.OK) ? ReturnType.No_Error : ReturnType.Error;

					case "DBGENERALINFO":
						// Update records of the drive database, or of the transformer database for
						// "Trafo": table name, updating date, responsible person.
						HashList general = (subAction == "Trafo") ? persistentData.TrafoGeneral() : persistentData.MCSDGeneral();
						// Builds one row per record in the list's index order. UpdatingDate is
						// formatted with the thread's current culture.
						outputValues = new String[general.Count, 3];
						for(int i = 0; i < general.Count; i++)
						{
							General record = (General)general[i].Value;
							outputValues[i, 0] = record.TableName;
							outputValues[i, 1] = record.UpdatingDate.ToString();
							outputValues[i, 2] = record.ResponsiblePerson;
						}
						return ReturnType.No_Error;

					default:
						return ReturnType.Error;
				}

				// Only the Add actions get here; an empty ID means the configurator refused the
				// unit and has left its reason in the messages.
				if(newID == "")
					return ReturnType.Error;
				outputValues = new String[,]{{newID}};
				return ReturnType.No_Error;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Describes parameters or results through the reflected Parameters type. A fresh instance
		/// is created per call, and a method chosen by parGroup, nodeType and whether propName is
		/// empty is invoked on it with ht. The method's return value is stored in oParameter but
		/// not read again, so the caller keeps only what ends up in ht. Reflection errors,
		/// including a null localeParameter, end in Error.
		/// </summary>
		public ReturnType QueryParameter(String parGroup, 
			NodeType nodeType,
			String propName, 
			Hashtable ht)
		{
			Object oParameter;

			try
			{
				oParameter = Activator.CreateInstance(localeParameter);
				switch(parGroup)
				{
					case "Requirements":
						{
							// A non-empty propName asks for that one parameter's details (the
							// Get…ParDetails methods take propName and ht). An empty name asks for
							// the whole parameter list of the node type.
							if(propName != string.Empty)
							{
								switch(nodeType)
								{
									case NodeType.ambient:

										object[] args = new object[]{ propName, ht };

										MethodInfo method = localeParameter.GetMethod("GetGlobalParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;

									case NodeType.transformer:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetTrafoParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;


									case NodeType.supply:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetSupplyParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;

									case NodeType.ccu:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetInverterParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;


									case NodeType.motor:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetMotorParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;
					
									case NodeType.reduction:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetReductionParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;

									case NodeType.mechanics:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetMechanicsParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;

									case NodeType.motion:

										args = new object[]{ propName, ht };
										method = localeParameter.GetMethod("GetMotionParDetails");
										oParameter = method.Invoke(oParameter, args );
										break;

									default:
										return ReturnType.Error;
								}
							}
							else
							{
								// In the full-list case every node type passes ht alone.
								switch (nodeType)
								{
									case NodeType.ambient:

										object[] args = new object[]{ ht };

										MethodInfo method = localeParameter.GetMethod("GetGlobalParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.transformer:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetTrafoParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.ccu:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetInverterParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.supply:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetSupplyParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.motor:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetMotorParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.reduction:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetReductionParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.mechanics:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetMechanicsParameters");
										oParameter = method.Invoke(oParameter, args);
										break;

									case NodeType.motion:

										args = new object[]{ ht };

										method = localeParameter.GetMethod("GetMotionParameters");
										oParameter = method.Invoke(oParameter, args);
										break;


									default:
										return ReturnType.Error;
								}
							}
							break;
						}

					case "Results":
						{
							// Results exist for the seven unit kinds but not for ambient, which
							// answers Warning through the default. Supply, ccu and motor also
							// receive propName; the others receive only ht.
							switch (nodeType)
							{
								case NodeType.transformer:

									object[] args = new object[]{ ht };

									MethodInfo method = localeParameter.GetMethod("GetTrafoResults");
									oParameter = method.Invoke(oParameter, args);
									break;

								case NodeType.supply:

									args = new object[]{ propName, ht };

									method = localeParameter.GetMethod("GetSupplyResults");
									oParameter = method.Invoke(oParameter, args);
									break;

								case NodeType.ccu:

									args = new object[]{ propName, ht };

									method = localeParameter.GetMethod("GetInverterResults");
									oParameter = method.Invoke(oParameter, args);
									break;

								case NodeType.motor:

									args = new object[]{ propName, ht };

									method = localeParameter.GetMethod("GetMotorResults");
									oParameter = method.Invoke(oParameter, args);
									break;

								case NodeType.reduction:

									args = new object[]{ ht };

									method = localeParameter.GetMethod("GetReductionResults");
									oParameter = method.Invoke(oParameter, args);
									break;

								case NodeType.mechanics:

									args = new object[]{ ht };

									method = localeParameter.GetMethod("GetMechanicsResults");
									oParameter = method.Invoke(oParameter, args);
									break;

								case NodeType.motion:

									args = new object[]{ ht };

									method = localeParameter.GetMethod("GetMotionResults");
									oParameter = method.Invoke(oParameter, args);
									break;


								default:
									return ReturnType.Warning;
							}
							break;
						}

					case "DimRules":
						{
							// Validation rules are requested by the enum name of nodeType; for
							// example, NodeType.motor is passed as "motor".
							object[] args = new object[]{ nodeType.ToString(), ht };

							MethodInfo method = localeParameter.GetMethod("GetValidationArray");
							oParameter = method.Invoke(oParameter, args);
							break;
						}

					default:
						return ReturnType.Error;
				}
				return ReturnType.OK;
			}
			catch (Exception)
			{
				return ReturnType.Error;
			}
		}

		/// <summary>
		/// Copies out the messages of the current action without clearing the list, so repeated
		/// calls return the same entries until the next ClearMessages. With no messages, errArray
		/// stays null.
		/// </summary>
		public ReturnType GetErrors(ref string[] errArray)
		{
			errArray = null;
			try
			{
				PopMessages(out errArray);
				return ReturnType.OK;
			}
			catch(Exception)
			{
				return ReturnType.Error;
			}
		}
	
		/// <summary>
		/// Gives colErr a new empty list. InitComponent and the Reset, DimUnit, PartialDimUnit and
		/// UserSelection actions call it, so each of these starts with no messages.
		/// </summary>
		internal static void ClearMessages()
		{
			if (colErr != null)
			{
				colErr.Clear();
				colErr = null;
			}
			colErr = new ArrayList();

		}

		/// <summary>
		/// Stores ID and message joined by a semicolon; for example, PushMessage("", "text") adds
		/// ";text". If colErr is still null, the NullReferenceException is swallowed and the
		/// message is lost.
		/// </summary>
		internal static void PushMessage(String ID, String Message)
		{
			try
			{
				String aMessage = "";
				aMessage = ID + ";" + Message;
				colErr.Add(aMessage);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Returns true both when messages were copied and when there were none. Only an exception,
		/// such as a null colErr, gives false, and errArray is then null.
		/// </summary>
		internal static Boolean PopMessages (out string[] errArray)
		{
			errArray = null;

			try
			{
				if (colErr.Count != 0)
				{
					int i =0;
					errArray = new string[colErr.Count];

					for (i=0; i< colErr.Count; i++)
						errArray.SetValue(colErr[i].ToString(), i);

					return true;
				}

				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
		#endregion
	
		#region Private Methods
		/// <summary>
		/// Returns the directory of the file of this assembly's first module. A trailing backslash
		/// is added unless one is already there, as with a drive root, so file names can be
		/// appended directly.
		/// </summary>
		private String GetExecutablePath()
		{
			string executablePath = "";

			Assembly assem = Assembly.GetExecutingAssembly();
			System.Reflection.Module[] modules = assem.GetModules();
			executablePath = Path.GetDirectoryName(modules[0].FullyQualifiedName);

			if (executablePath != "")
			{
				if (executablePath[executablePath.Length-1] != '\\')
					executablePath += '\\';
			}

			return executablePath;
		}

		/// <summary>
		/// Header for the gearhead selection table: row 0 holds the 15 column captions and row 1
		/// the unit strings, in the column order that GetGearheadCalcList fills.
		/// </summary>
		private void GetGearheadCalcDef(out string[,] outputValues)
		{
			outputValues = new String[2,15];

			outputValues[0,0] = "Type designation";
			outputValues[0,1] = "Family";
			outputValues[0,2] = "Ratio";	
			outputValues[0,3] = "RtdPower [kW]";
			outputValues[0,4] = "Stages";
			outputValues[0,5] = "RtdSpeed";
			outputValues[0,6] = "MaxSpeed";
			outputValues[0,7] = "RtdM1";
			outputValues[0,8] = "M1acc";
			outputValues[0,9] = "RtdSpeedOut";
			outputValues[0,10] = "RtdM2";
			outputValues[0,11] = "M2acc";
			outputValues[0,12] = "Inertia";
			outputValues[0,13] = "Backlash";
			outputValues[0,14] = "Efficiency";

			outputValues[1,0] = "";
			outputValues[1,1] = "";
			outputValues[1,2] = "";	
			outputValues[1,3] = "";
			outputValues[1,4] = "[kW]";
			outputValues[1,5] = "";   
			outputValues[1,6] = "";
			outputValues[1,7] = "";
			outputValues[1,8] = "";   
			outputValues[1,9] = "";
			outputValues[1,10] = "";
			outputValues[1,11] = "";
			outputValues[1,12] = "";
			outputValues[1,13] = "";
			outputValues[1,14] = "";
		}

		/// <summary>
		/// Builds one 15-column row per gearhead in systemConfigurator.Gearheads, in the column
		/// order of GetGearheadCalcDef. An empty list returns Error with calcList null.
		/// </summary>
		private ReturnType GetGearheadCalcList(out string[,] calcList)
		{
			calcList= null;

			HashList tmpGearheads = systemConfigurator.Gearheads;;

			if (tmpGearheads.Count == 0)
			{
				return ReturnType.Error;
			}

			CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
			// Numbers are formatted under en-US so the decimal separator is a point whatever the
			// user's culture; for example, an efficiency of 0.95 becomes "0.95", not "0,95". The
			// old culture is put back after the loop.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			calcList= new String[tmpGearheads.Count,15];

			for (int i = 0; i <tmpGearheads.Count ; i++)				
			{
				GearheadData tmpGearhead = (GearheadData)tmpGearheads[i].Value;

				calcList[i,0] = tmpGearhead.TypeDesignation;
				calcList[i,1] = tmpGearhead.Family;
				calcList[i,2] = tmpGearhead.Ratio.ToString();
				calcList[i,3] = tmpGearhead.RtdPower.ToString();
				calcList[i,4] = tmpGearhead.Stages.ToString();
				calcList[i,5] = tmpGearhead.RtdSpeed.ToString();
				calcList[i,6] = tmpGearhead.MaxSpeed.ToString();
				calcList[i,7] = tmpGearhead.RtdM1.ToString();
				calcList[i,8] = tmpGearhead.M1acc.ToString();
				calcList[i,9] = tmpGearhead.RtdSpeedOut.ToString();
				calcList[i,10] = tmpGearhead.RtdM2.ToString();
				calcList[i,11] = tmpGearhead.M2acc.ToString();
				calcList[i,12] = tmpGearhead.Inertia.ToString();
				calcList[i,13] = tmpGearhead.Backlash.ToString();
				calcList[i,14] = tmpGearhead.Efficiency.ToString();
			}
			Thread.CurrentThread.CurrentCulture = oldCulture;

			return ReturnType.OK;
		}
		#endregion

	}
}
