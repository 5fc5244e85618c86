/*
 * Sizes up to three reduction stages that sit between a motor and its mechanics, storing each
 * stage's requirements and producing values for the combined reduction. Stage parameters are
 * written and read by name through SetUnitParValue and GetUnitParValue, which route on the "R1",
 * "R2" or "R3" prefix to one of three ReductionRequirements objects. Calculate first makes sure
 * Mechanics is dimensioned, then turns each stage into primary, secondary and coupling inertia, a
 * gear ratio and an efficiency. It hands these tables to a new ConfCombinedReduction and runs it.
 * GetUnitResult reports values from Results by name, and GetAirgapValues later reuses the combined
 * reduction built by Calculate, so Calculate must succeed first.
 */
using System;
using System.Collections;

namespace DRAVEVIO.MCSize.Config
{
	internal class ConfReduction
	{
		private string id;

		private ConfMotor  confMotor;
		private ConfMechanics confMechanics;
		/// <summary>
		/// EMPTY from construction and at the start of every Calculate, DONE only after the
		/// combined reduction has run without throwing; SetUnitParValue can also set it directly
		/// from a state name.
		/// </summary>
		internal  Globals.State DimState
		{
			get { return dimState; }
			set { dimState = value; }
		}
		internal string ID
		{
			get { return id; }
			set { id = value; }
		}
		internal ConfMotor  Motor
		{
			get { return confMotor; }
			set { confMotor = value; }
		}
		internal ConfMechanics  Mechanics
		{
			get { return confMechanics; }
			set { confMechanics = value; }
		}
		internal Globals.ReductionResults Results
		{
			get { return reductionResults; }
			set { reductionResults = value; }
		}
		internal ReductionRequirements R1Requirements
		{
			get { return r1Requirements; }
			set { r1Requirements = value; }
		}
		internal ReductionRequirements R2Requirements
		{
			get { return r2Requirements; }
			set { r2Requirements = value; }
		}
		internal ReductionRequirements R3Requirements
		{
			get { return r3Requirements; }
			set { r3Requirements = value; }
		}

		//values that are calculated in prepareRequirements prepared for _CombinedReduction
		private float[,] inertia = new float[3, 3];
		/// <summary>
		/// One entry per stage, filled by Calculate from PrepareRequirements; index 0 is stage R1,
		/// 1 is R2, 2 is R3.
		/// </summary>
		private float[] gearRatio = new float[3];
		/// <summary>
		/// Copied unchanged from each stage's Efficiency, in the same stage order as gearRatio and
		/// the rows of inertia.
		/// </summary>
		private float[] gearEfficiency = new float[3];
		private ReductionRequirements r1Requirements;
		private ReductionRequirements r2Requirements;
		private ReductionRequirements r3Requirements;
		private Globals.State dimState;
		/// <summary>
		/// This class never assigns this field itself; it is only set through the Results property,
		/// and every result read in GetUnitResult goes through it.
		/// </summary>
		private Globals.ReductionResults reductionResults;
		/// <summary>
		/// Rebuilt on every Calculate and kept afterwards, because GetAirgapValues calls into it;
		/// before the first Calculate it is null.
		/// </summary>
		private ConfCombinedReduction combinedReduction;

		/// <summary>
		/// The three requirement sets are created up front so that SetRequirements and
		/// GetRequirements always have an object to work on; Motor and Mechanics are not set here
		/// and must be assigned before Calculate.
		/// </summary>
		internal ConfReduction()
		{
			r1Requirements = new ReductionRequirements();
			r2Requirements = new ReductionRequirements();
			r3Requirements = new ReductionRequirements();
			DimState = Globals.State.EMPTY;

		}

		/// <summary>
		/// Required gear	ratios, inertias, gear-efficiencies and manufacturer are provided to class ConfCombinedReduction.
		/// The calculations for the equivalent description are initiated from there.
		/// When the results are available, creation is indicated via DimState.
		/// </summary>
		/// <returns>Globals.ReturnType</returns>
		internal Globals.ReturnType Calculate()
		{

			float alpha_0 = 0;
			float beta_0 = 0;
			float gamma_0 = 0;
			float k0 = 0;


			// Mechanics must be dimensioned before the reduction, so it is calculated on demand; a
			// failing Mechanics.Calculate stops here with SYSERROR and a message tagged with the
			// mechanics ID.
			if (Mechanics.DimState != Globals.State.DONE )
			{
				if(Mechanics.Calculate() != Globals.ReturnType.SUCCESS )
				{
					Designer.PushMessage(Mechanics.ID,"Unable to dimension the Mechancis");
					return Globals.ReturnType.SYSERROR;
				}
			}
			// Checked again because Mechanics.Calculate may report SUCCESS while its DimState is
			// still not DONE, and the reduction is not built on that.
			if(Mechanics.DimState != Globals.State.DONE)
			{
				Designer.PushMessage(Mechanics.ID,"Unable to dimension the Mechancis");
				return Globals.ReturnType.SYSERROR;
			}

			// Reset before preparing the stages so that an exception in the combined reduction
			// leaves the state EMPTY rather than a stale DONE.
			DimState = Globals.State.EMPTY; 
			// The same four locals are reused for all three stages. PrepareRequirements only
			// writes them inside a matching gear-type branch, so a stage whose RequiredType
			// matches none of its branches carries over the values of the previous stage, or zeros
			// for R1.
			PrepareRequirements(R1Requirements, ref alpha_0, ref beta_0, ref gamma_0, ref k0);

			// Row layout is [stage, 0] primary inertia, [stage, 1] secondary inertia, [stage, 2]
			// coupling inertia, matching the jprim, jsec and jcoupling outputs.
			inertia[0, 0] = alpha_0;
			inertia[0, 1] = beta_0;
			inertia[0, 2] = gamma_0;
			gearRatio[0] = k0;
			gearEfficiency[0] = R1Requirements.Efficiency;

			PrepareRequirements(R2Requirements, ref alpha_0, ref beta_0, ref gamma_0, ref k0);
			inertia[1, 0] = alpha_0;
			inertia[1, 1] = beta_0;
			inertia[1, 2] = gamma_0;
			gearRatio[1] = k0;
			gearEfficiency[1] = R2Requirements.Efficiency;

			PrepareRequirements(R3Requirements, ref alpha_0, ref beta_0, ref gamma_0, ref k0);
			inertia[2, 0] = alpha_0;
			inertia[2, 1] = beta_0;
			inertia[2, 2] = gamma_0;
			gearRatio[2] = k0;
			gearEfficiency[2] = R3Requirements.Efficiency;		
			
			// The reduction receives this object along with the three tables; any exception from
			// its Calculate is logged with its full text and turned into SYSERROR.
			combinedReduction=new ConfCombinedReduction(this,inertia,gearEfficiency,gearRatio);
			try
			{
				combinedReduction.Calculate();
				DimState=Globals.State.DONE;
				return Globals.ReturnType.SUCCESS;

			}
			catch (Exception ex)
			{
				Globals.Utility.errorLog.WriteLine("ConfReduction.cs : Calculate() returns One because of Exception " + ex.ToString() );
				return Globals.ReturnType.SYSERROR;
			}
		}
		/// <summary>
		/// A null out value with SUCCESS is possible: the "" case leaves resValues null when
		/// DimState is EMPTY. Any exception, for example a null Results or a short QuadrantVal
		/// array, is swallowed and returns SYSERROR.
		/// </summary>
		internal Globals.ReturnType GetUnitResult(string  resName, out string[,] resValues)
		{
			string[,] paramArray = null;
			resValues = null;
			
			string[,] tempResValue = null;
			
			try
			{
				switch(resName)
				{
					case "DimState":
						resValues = new string[1, 1];
						// A DimState outside these three values leaves the single cell null.
						if (DimState == Globals.State.EMPTY)
						{
							resValues[0, 0] = Globals.State.EMPTY.ToString();	
						}
						else if (DimState == Globals.State.DONE)
						{
							resValues[0, 0] = Globals.State.DONE.ToString();	
						}
						else if (DimState == Globals.State.FAILED)
						{
							resValues[0, 0] = Globals.State.FAILED.ToString();	
						}
						break;
                    case "TypeDesignation":
                        resValues = new string[1, 1];
                        // The ratio is written with the default ToString of TotalGearRatio,
                        // without the rounding used by most other results.
                        resValues[0, 0] ="Ratio " + Results.TotalGearRatio;
                        break;

					// Red1 to Red3 index 0 to 2 of the per-stage result arrays and are rounded
					// with Globals.Utility.RoundDecimals before formatting.
					case "Red1Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedSpeed[0]).ToString();
						break;
					case "Red1MaxSpeed":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedMaxSpeed[0]).ToString();
						break;
					case "Red1Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedTorque[0]).ToString();
						break;
					case "Red2Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedSpeed[1]).ToString();
						break;
					case "Red2MaxSpeed":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedMaxSpeed[1]).ToString();
						break;
					case "Red2Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedTorque[1]).ToString();
						break;
					case "Red3Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedSpeed[2]).ToString();
						break;
					case "Red3MaxSpeed":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedMaxSpeed[2]).ToString();
						break;
					case "Red3Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.RedTorque[2]).ToString();
						break;
					case "TotalGearRatio":
						resValues = new string[1, 1];
						resValues[0, 0] = Results.TotalGearRatio.ToString();
						break;
					case "InertiaDuetoGears":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.TotalGearInertia).ToString();
						break;
					case "OverallEfficiency":
						resValues = new string[1, 1];
						resValues[0, 0] = Globals.Utility.RoundDecimals(Results.TotalEfficiency).ToString();
						break;
					// Q1 to Q4 read QuadrantVal[0] to [3]; a true Quadrant flag is reported as
					// "1", anything else as "0".
					case "Q1Visible":									
						resValues = new string[1, 1];
						if( Results.QuadrantVal[0].Quadrant== true)										
							resValues[0, 0] = "1";
						else 
							resValues[0, 0] = "0";										
						break;
					case "Q2Visible":
						resValues = new string[1, 1];
						if(Results.QuadrantVal[1].Quadrant == true)
						 resValues[0,0] = "1";
						else 
							resValues[0,0] = "0";
						break;
					case "Q3Visible":									
						resValues = new string[1, 1];
						if(Results.QuadrantVal[2].Quadrant == true)																					
							resValues[0, 0] = "1";
						else
							resValues[0, 0] = "0";										
						break;
					case "Q4Visible":
						resValues = new string[1, 1];
						if(Results.QuadrantVal[3].Quadrant == true)
							resValues[0, 0] = "1";
						else
							resValues[0,0] = "0";
						break;

					// The Calc... results go through Module.ConvDecimals with 0 as its second
					// argument instead of RoundDecimals.
					case "CalcQ1Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[0].Torque, 0).ToString();
						break;

					case "CalcQ2Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[1].Torque, 0).ToString();
						break;
					case "CalcQ3Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[2].Torque, 0).ToString();
						break;
					case "CalcQ4Torque":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[3].Torque, 0).ToString();
						break;
					case "CalcQ1Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[0].Speed, 0).ToString();
						break;
					case "CalcQ2Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[1].Speed, 0).ToString();
						break;
					case "CalcQ3Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[2].Speed, 0).ToString();
						break;
					case "CalcQ4Speed":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.QuadrantVal[3].Speed, 0).ToString();	
						break;
					// Reads the first stage's torque, the same source as "Red1Torque", but
					// formatted through Module.ConvDecimals.
					case "CalcRMSTorque":						
						resValues = new string[1, 1];					
						resValues[0, 0] = Module.ConvDecimals(Results.RedTorque[0], 0).ToString();
						break;
					// Reads the first stage's speed, the same source as "Red1Speed", but formatted
					// through Module.ConvDecimals.
					case "CalcRMSSpeed":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.RedSpeed[0], 0).ToString();
						break;
					case "CalcRMSPower":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.RmsPower, 0).ToString();
						break;
					case "CalcMaxPower":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.MaxPower, 0).ToString();
						break;	
					case "CalcReflInertia":
						resValues = new string[1, 1];
						resValues[0, 0] = Module.ConvDecimals(Results.ReflInertia, 0).ToString();
						break;	
					// Code added for getting all parameters at once.
					case "":
						// An empty name returns every result in one table. The designer is asked
						// for the parameter list under "Results", and the array stored in
						// paramTable under the empty key is taken as rows of at least four
						// columns.
						if (DimState != Globals.State.EMPTY)
						{
							Hashtable paramTable = new Hashtable();				
							Module.Designer.QueryParameter("Results" , Globals.NodeType.E, "", paramTable);
							paramArray = (string[,])paramTable[""];

							// The output has five columns: the first four are copied from the
							// parameter list row, the fifth holds the value looked up for the name
							// in column 0.
							resValues = new string[paramArray.GetLength(0),5];
						
							for (int i=0; i < paramArray.GetLength(0); i++)
							{
							
								// Each row is resolved by a recursive call; its return code is not
								// checked, so an unknown name or a failing lookup yields a null
								// value that is replaced by "0" below.
								GetUnitResult(paramArray[i, 0], out tempResValue);
							
								if (tempResValue == null)
								{
									tempResValue = new string[1,1] {{"0"}};
								}
								resValues[i, 0]  = paramArray[i, 0];
								resValues[i, 1]  = paramArray[i, 1];
								resValues[i, 2]  = paramArray[i, 2];
								resValues[i, 3]  = paramArray[i, 3];
								resValues[i, 4]  = tempResValue[0, 0];
							
							}
							paramArray =null;
						}
						break;
					default:
						return Globals.ReturnType.INVPARNAME;
				}

				return Globals.ReturnType.SUCCESS;
			
			}
			catch (Exception)
			{
				return Globals.ReturnType.SYSERROR;
			}
		}
		/// <summary>
		/// Values must be non-null and hold at least one element; an empty array or a parName
		/// shorter than two characters throws inside the try and returns SYSERROR.
		/// </summary>
		internal Globals.ReturnType SetUnitParValue(string parName, string[] Values)
		{
			try
			{
				if(Values == null)
					return Globals.ReturnType.SYSERROR;
			
				// Routing uses only the first two characters, so the full name is matched again in
				// SetRequirements; for example "R2Efficiency" goes to r2Requirements and then hits
				// the Efficiency case.
				switch (parName.Substring(0, 2))
				{
					case "R1":
						return SetRequirements(r1Requirements, parName, Values);
						
					case "R2":
						return SetRequirements(r2Requirements, parName, Values);

					case "R3":
						return SetRequirements(r3Requirements, parName, Values);
						
					// Any name starting with "Di" lands here. Values[0] is compared with the enum
					// names; a string that matches none of them leaves DimState unchanged but
					// still returns SUCCESS.
					case "Di":
						if (Values[0] == Globals.State.DONE.ToString())
						{
							DimState = Globals.State.DONE;
						}
						else if (Values[0] == Globals.State.EMPTY.ToString())
						{
							DimState = Globals.State.EMPTY;
						}
						else if (Values[0] == Globals.State.FAILED.ToString())
						{
							DimState = Globals.State.FAILED;
						}
						return Globals.ReturnType.SUCCESS;

					default:
						return Globals.ReturnType.INVPARNAME;
				}
			}
			catch (Exception)
			{
				return Globals.ReturnType.SYSERROR;
			}
			
		}
		/// <summary>
		/// Only Value[0] is read. Numbers are parsed with Convert.ToSingle, which follows the
		/// current culture, so the text must use the same decimal format that GetRequirements
		/// produces; a parse failure returns SYSERROR and leaves the field unchanged.
		/// </summary>
		private Globals.ReturnType SetRequirements(ReductionRequirements requirements, string parName, string[] Value)
		{
			try
			{
				switch (parName)
				{
					case "R1RequiredType":
					case "R2RequiredType":
					case "R3RequiredType":
						// The integer is cast to Globals.GearType without a range check, so a
						// number with no named member is stored as is and then matches no branch
						// in PrepareRequirements.
						requirements.RequiredType = (Globals.GearType) int.Parse(Value[0]);
						break;
					case "R1Inertia":
					case "R2Inertia":
					case "R3Inertia":
						requirements.Inertia = Convert.ToSingle(Value[0]);
						break;
					case "R1CouplingInertia":
					case "R2CouplingInertia":
					case "R3CouplingInertia":
						requirements.CouplingInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverGearInertia":
					case "R2DriverGearInertia":
					case "R3DriverGearInertia":
						requirements.DriverGearInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DrivenGearInertia":
					case "R2DrivenGearInertia":
					case "R3DrivenGearInertia":
						requirements.DrivenGearInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverGearTeeth":
					case "R2DriverGearTeeth":
					case "R3DriverGearTeeth":
						requirements.DriverGearTeeth = Convert.ToSingle(Value[0]);
						break;
					case "R1DrivenGearTeeth":
					case "R2DrivenGearTeeth":
					case "R3DrivenGearTeeth":
						requirements.DrivenGearTeeth = Convert.ToSingle(Value[0]);
						break;
					case "R1Efficiency":
					case "R2Efficiency":
					case "R3Efficiency":
						requirements.Efficiency = Convert.ToSingle(Value[0]);
						break;
					case "R1GearBoxInertia":
					case "R2GearBoxInertia":
					case "R3GearBoxInertia":
						requirements.GearBoxInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1GearheadInertia":
					case "R2GearheadInertia":
					case "R3GearheadInertia":
						requirements.GearheadInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1GearRatio":
					case "R2GearRatio":
					case "R3GearRatio":
						requirements.GearRatio = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverPulleyInertia":
					case "R2DriverPulleyInertia":
					case "R3DriverPulleyInertia":
						requirements.DriverPulleyInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DrivenPulleyInertia":
					case "R2DrivenPulleyInertia":
					case "R3DrivenPulleyInertia":
						requirements.DrivenPulleyInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverPulleyDia":
					case "R2DriverPulleyDia":
					case "R3DriverPulleyDia":
						requirements.DriverPulleyDia = Convert.ToSingle(Value[0]);
						break;
					case "R1DrivenPulleyDia":
					case "R2DrivenPulleyDia":
					case "R3DrivenPulleyDia":
						requirements.DrivenPulleyDia = Convert.ToSingle(Value[0]);
						break;
					case "R1BeltMass":
					case "R2BeltMass":
					case "R3BeltMass":
						requirements.BeltMass = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverSprocketInertia":
					case "R2DriverSprocketInertia":
					case "R3DriverSprocketInertia":
						requirements.DriverSprocketInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DrivenSprocketInertia":
					case "R2DrivenSprocketInertia":
					case "R3DrivenSprocketInertia":
						requirements.DrivenSprocketInertia = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverSprocketDia":
					case "R2DriverSprocketDia":
					case "R3DriverSprocketDia":
						requirements.DriverSprocketDia = Convert.ToSingle(Value[0]);
						break;
					case "R1DriverSprocketTeeth":
					case "R2DriverSprocketTeeth":
					case "R3DriverSprocketTeeth":
						requirements.DriverSprocketTeeth = Convert.ToSingle(Value[0]);
						break;
					case "R1DrivenSprocketTeeth":
					case "R2DrivenSprocketTeeth":
					case "R3DrivenSprocketTeeth":
						requirements.DrivenSprocketTeeth = Convert.ToSingle(Value[0]);
						break;
					case "R1ChainMass":
					case "R2ChainMass":
					case "R3ChainMass":
						requirements.ChainMass = Convert.ToSingle(Value[0]);
						break;
					default:
						return Globals.ReturnType.INVPARNAME;
				}

				return Globals.ReturnType.SUCCESS;
			}
			catch (Exception)
			{
				return Globals.ReturnType.SYSERROR;
			}
		}
		/// <summary>
		/// Only stage parameters can be read here; DimState and the results are reported through
		/// GetUnitResult. A null or too-short parName throws inside the try and returns SYSERROR.
		/// </summary>
		internal Globals.ReturnType GetUnitParValue(string parName, out string[] Values)
		{
            Values = null;
            try
			{
				switch (parName.Substring(0, 2))
				{
					case "R1":
						return GetRequirements(r1Requirements, parName, out Values);
						
					case "R2":
                        return GetRequirements(r2Requirements, parName, out Values);

					case "R3":
                        return GetRequirements(r3Requirements, parName, out Values);

					default:
						return Globals.ReturnType.INVPARNAME;
				}
			}
			catch (Exception)
			{
				return Globals.ReturnType.SYSERROR;
			}
		}
		/// <summary>
		/// Values is allocated with one slot before the switch so each case only fills Values[0];
		/// an unknown name sets it back to null and returns INVPARNAME. RequiredType is returned as
		/// its integer value so SetRequirements can parse it back.
		/// </summary>
		private Globals.ReturnType GetRequirements(ReductionRequirements requirements, string parName, out string[] Values)
		{
            Values = null;
			Values = new string[1];
			int ret;
			try
			{
				switch (parName)
				{
					case "R1RequiredType":
					case "R2RequiredType":
					case "R3RequiredType":
						ret = (int)requirements.RequiredType;
						Values[0] = ret.ToString();
						break;
					case "R1Inertia":
					case "R2Inertia":
					case "R3Inertia":
						Values[0] = requirements.Inertia.ToString();
						break;
					case "R1CouplingInertia":
					case "R2CouplingInertia":
					case "R3CouplingInertia":
						Values[0] = requirements.CouplingInertia.ToString();
						break;
					case "R1DriverGearInertia":
					case "R2DriverGearInertia":
					case "R3DriverGearInertia":
						Values[0] = requirements.DriverGearInertia.ToString();
						break;
					case "R1DrivenGearInertia":
					case "R2DrivenGearInertia":
					case "R3DrivenGearInertia":
						Values[0] = requirements.DrivenGearInertia.ToString();
						break;
					case "R1DriverGearTeeth":
					case "R2DriverGearTeeth":
					case "R3DriverGearTeeth":
						Values[0] = requirements.DriverGearTeeth.ToString();
						break;
					case "R1DrivenGearTeeth":
					case "R2DrivenGearTeeth":
					case "R3DrivenGearTeeth":
						Values[0] = requirements.DrivenGearTeeth.ToString();
						break;
					case "R1Efficiency":
					case "R2Efficiency":
					case "R3Efficiency":
						Values[0] = requirements.Efficiency.ToString();
						break;
					case "R1GearBoxInertia":
					case "R2GearBoxInertia":
					case "R3GearBoxInertia":
						Values[0] = requirements.GearBoxInertia.ToString();
						break;
					case "R1GearheadInertia":
					case "R2GearheadInertia":
					case "R3GearheadInertia":
						Values[0] = requirements.GearheadInertia.ToString();
						break;
					case "R1GearRatio":
					case "R2GearRatio":
					case "R3GearRatio":
						Values[0] = requirements.GearRatio.ToString();
						break;
					case "R1DriverPulleyInertia":
					case "R2DriverPulleyInertia":
					case "R3DriverPulleyInertia":
						Values[0] = requirements.DriverPulleyInertia.ToString();
						break;
					case "R1DrivenPulleyInertia":
					case "R2DrivenPulleyInertia":
					case "R3DrivenPulleyInertia":
						Values[0] = requirements.DrivenPulleyInertia.ToString();
						break;
					case "R1DriverPulleyDia":
					case "R2DriverPulleyDia":
					case "R3DriverPulleyDia":
						Values[0] = requirements.DriverPulleyDia.ToString();
						break;
					case "R1DrivenPulleyDia":
					case "R2DrivenPulleyDia":
					case "R3DrivenPulleyDia":
						Values[0] = requirements.DrivenPulleyDia.ToString();
						break;
					case "R1BeltMass":
					case "R2BeltMass":
					case "R3BeltMass":
						Values[0] = requirements.BeltMass.ToString();
						break;
					case "R1DriverSprocketInertia":
					case "R2DriverSprocketInertia":
					case "R3DriverSprocketInertia":
						Values[0] = requirements.DriverSprocketInertia.ToString();
						break;
					case "R1DrivenSprocketInertia":
					case "R2DrivenSprocketInertia":
					case "R3DrivenSprocketInertia":
						Values[0] = requirements.DrivenSprocketInertia.ToString();
						break;
					case "R1DriverSprocketDia":
					case "R2DriverSprocketDia":
					case "R3DriverSprocketDia":
						Values[0] = requirements.DriverSprocketDia.ToString();
						break;
					case "R1DriverSprocketTeeth":
					case "R2DriverSprocketTeeth":
					case "R3DriverSprocketTeeth":
						Values[0] = requirements.DriverSprocketTeeth.ToString();
						break;
					case "R1DrivenSprocketTeeth":
					case "R2DrivenSprocketTeeth":
					case "R3DrivenSprocketTeeth":
						Values[0] = requirements.DrivenSprocketTeeth.ToString();
						break;
					case "R1ChainMass":
					case "R2ChainMass":
					case "R3ChainMass":
						Values[0] = requirements.ChainMass.ToString();
						break;
					default:
						Values = null;
						return Globals.ReturnType.INVPARNAME;
				}
				return Globals.ReturnType.SUCCESS;
			}
			catch (Exception)
			{
				return Globals.ReturnType.SYSERROR;
			}
		}
		/// <summary>
		/// Turns one stage's requirements into primary inertia, secondary inertia, coupling inertia
		/// and gear ratio through the ref parameters. Each branch writes all four, and a type with
		/// no branch writes nothing, so the caller's previous values remain.
		/// </summary>
		private Globals.ReturnType PrepareRequirements(ReductionRequirements requirements, ref float jprim, ref float jsec, ref float jcoupling, ref float gr)
		{
			try
			{
				if (requirements.RequiredType == Globals.GearType.DIRECT)
				{
					// A direct stage has no secondary or coupling inertia; its ratio is taken from
					// GearRatio as entered.
					jprim = requirements.Inertia;
					jsec = 0;
					jcoupling = 0;
					gr = requirements.GearRatio;

				}
				else if (requirements.RequiredType == Globals.GearType.BELT)
				{
					// The belt adds its mass times the square of the driver diameter over four to
					// the driver pulley inertia. Example: pulley inertia 0.01, belt mass 2 and
					// diameter 0.1 give 0.01 + 2 × 0.01 / 4 = 0.015.
					jprim = requirements.DriverPulleyInertia + requirements.BeltMass * (float)(Math.Pow(requirements.DriverPulleyDia, 2) / 4);
					jsec = requirements.DrivenPulleyInertia;
					jcoupling = requirements.CouplingInertia;
					// The ratio is driven diameter over driver diameter, for example 0.3 / 0.1 =
					// 3; a zero or negative driver diameter gives ratio 1 instead of dividing by
					// it.
					if (requirements.DriverPulleyDia <= 0)
						gr =1;
					else 
						gr = requirements.DrivenPulleyDia / requirements.DriverPulleyDia;

				}
				else if (requirements.RequiredType == Globals.GearType.CHAIN)
				{
					// The same form as the belt: the chain mass times the square of the driver
					// sprocket diameter over four is added to the driver sprocket inertia.
					jprim = requirements.DriverSprocketInertia + (float)(requirements.ChainMass * Math.Pow(requirements.DriverSprocketDia, 2) / 4);
					jsec = requirements.DrivenSprocketInertia;
					jcoupling = requirements.CouplingInertia;
					// A zero or negative driver diameter or driver teeth count gives ratio 1, so
					// the division below never divides by zero. Otherwise the ratio is driven
					// teeth over driver teeth.
					if (requirements.DriverSprocketDia <= 0 || requirements.DriverSprocketTeeth <= 0)
						gr = 1;
					else
						gr = requirements.DrivenSprocketTeeth / requirements.DriverSprocketTeeth;
				}
				else if (requirements.RequiredType == Globals.GearType.GEARBOX)
				{
					// A gearbox contributes one inertia on the primary side and none on the
					// secondary side; the ratio is taken from GearRatio as entered.
					jprim = requirements.GearBoxInertia;
					jsec = 0;
					jcoupling = requirements.CouplingInertia;
					gr = requirements.GearRatio;
				}
				else if (requirements.RequiredType == Globals.GearType.GEARHEAD)
				{
					// A gearhead follows the gearbox pattern but uses GearheadInertia.
					jprim = requirements.GearheadInertia;
					jsec = 0;
					jcoupling = requirements.CouplingInertia;
					gr = requirements.GearRatio;
				}
				else if (requirements.RequiredType == Globals.GearType.GEARS)
				{
					// For a gear pair the driver and driven inertias fill the primary and
					// secondary slots.
					jprim = requirements.DriverGearInertia;
					jsec = requirements.DrivenGearInertia;
					jcoupling = requirements.CouplingInertia;
					// The ratio is driven teeth over driver teeth, for example 60 / 20 = 3; a zero
					// or negative driver count gives ratio 1.
					if (requirements.DriverGearTeeth <= 0)
						gr =1;
					else 
						gr = requirements.DrivenGearTeeth / requirements.DriverGearTeeth;
				}

				return Globals.ReturnType.SUCCESS;
                     
                     
			}
			catch (Exception)
			{
				return Globals.ReturnType.SYSERROR;
			}
		}

        /// <summary>
        /// Needs a prior successful Calculate, because it calls combinedReduction, and needs
        /// Results set, because its arrays are replaced here. The motion is sampled, passed through
        /// the mechanics, then through the reduction, and the outcome is copied into
        /// Results.AirGapM and Results.AirGapOmega.
        /// </summary>
        internal void GetAirgapValues()
        {
            // The buffers get one slot per 0.001 step of the total motion time plus one per motion
            // segment plus 5 spare, so a total time of 2 with 4 segments gives roughly 2000 + 4 +
            // 5 slots.
            int MAXSTEPS = (int)(Mechanics.Motion.Results.TotalTime / 0.001f) + Mechanics.Motion.MotionSegmentData.Length + 5;
            int numAirPoints = 0;
            Single[] dSpeed = new float[MAXSTEPS];
            Single[] dTorque = new float[MAXSTEPS];
            Single[] tPoint = new float[MAXSTEPS];

            // The motion fills the time, speed and torque buffers and reports how many points it
            // wrote; only that many are used from here on.
            Mechanics.Motion.ComputeMotionAirGapValues(0.001f, ref tPoint, ref dSpeed, ref dTorque, ref numAirPoints);
            // The point count is stored on the mechanics results and is the length used for the
            // reduction call and both copies below.
            Mechanics.Results.NumAirGapPts = numAirPoints;
            
            float[] omega_1_tmp = new float[numAirPoints];
            float[] torque_1_tmp = new float[numAirPoints];
            
            float[] omega_2_tmp = new float[numAirPoints];
            Results.AirGapM = new float[numAirPoints];
            Results.AirGapOmega = new float[numAirPoints];
            // Winder mechanics are cast to ConfWinderMechanics and use their own routine with an
            // extra true argument; all other mechanics use the common routine. Both fill the same
            // three temporary arrays.
            if (Mechanics.IsWinder)
            {
                ((ConfWinderMechanics)Mechanics).ComputeJandMopp(numAirPoints, tPoint, dSpeed, dTorque, ref omega_1_tmp, ref torque_1_tmp, ref omega_2_tmp, true);
            }
            else
            {
                Mechanics.ComputeMechanicsAirGapValues(numAirPoints, tPoint, dSpeed, dTorque, ref omega_1_tmp, ref torque_1_tmp, ref omega_2_tmp);
            }

            // The same temporary arrays are passed both as inputs and as ref outputs, so the
            // reduction's results replace the mechanics values in place before they are copied.
            combinedReduction.ComputeReductionAirGapValues(Mechanics.Results.NumAirGapPts, omega_2_tmp, omega_1_tmp, torque_1_tmp,
                                              ref omega_2_tmp, ref omega_1_tmp, ref torque_1_tmp, true);
            // omega_2_tmp goes to AirGapM and omega_1_tmp to AirGapOmega; both target arrays were
            // sized to the point count above, so the copies fit exactly.
            Array.Copy(omega_2_tmp, 0, Results.AirGapM, 0, Mechanics.Results.NumAirGapPts);
            Array.Copy(omega_1_tmp, 0, Results.AirGapOmega, 0, Mechanics.Results.NumAirGapPts);
            
        }
    }
}
