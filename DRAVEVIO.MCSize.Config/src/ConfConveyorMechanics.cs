/*
 * Models a belt conveyor for drive sizing. String parameters fill a ConveyorRequirements object,
 * and Calculate turns them into driver-shaft inertia and a direction-dependent opposing torque. It
 * then hands over to the shared per-segment routine in ConfMechanics. The steps must run in order:
 * initilizeResults prepares the results and the sized motion, and computeJmechanics and
 * computeMopp fill JMechanics, MoppQ1 and MoppQ2. ComputeCommonResults then reads those values
 * together with Rconversion and Efficiency.
 */
using System;

namespace DRAVEVIO.MCSize.Config
{
	internal class ConfConveyorMechanics : ConfMechanics
	{
		private DRAVEVIO.MCSize.Globals.ConveyorRequirements mechanicsRequirements; 
		internal ConfConveyorMechanics()
		{
			this.mechanicsRequirements = new DRAVEVIO.MCSize.Globals.ConveyorRequirements();
			// The base Requirements property and mechanicsRequirements refer to the same object,
			// so values parsed by SetUnitParValue are what the base class sees.
			this.Requirements = mechanicsRequirements;
			this.DimState = DRAVEVIO.MCSize.Globals.State.NOT_DONE;
			// Keeping IsWinder false makes ComputeCommonResults run its full per-segment torque
			// and speed calculation instead of returning straight away.
			base.IsWinder = false; 
		}
		
		internal override DRAVEVIO.MCSize.Globals.ReturnType SetUnitParValue(string parName,string [] Values )
		{
			// Only Values[0] is read. An empty array throws IndexOutOfRangeException, which the
			// catch turns into AS_NOT_OK, the same result as a null array or a string that
			// float.Parse or Enum.Parse rejects.
			if (Values == null)
			{
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK ;
			}
			try
			{
				switch(parName)
				{
					case "RequiredType":
						base.ConfMechanicsType = (DRAVEVIO.MCSize.Globals.MechanicsType)Enum.Parse(typeof(DRAVEVIO.MCSize.Globals.MechanicsType),Values[0]); 
						break;
					case "CouplingInertia":
						// float.Parse follows the current culture, so the decimal separator
						// expected in these strings depends on the machine settings.
						this.mechanicsRequirements.CouplingInertia = float.Parse(Values[0]); 
						break;
					case "DriverRollerInertia":
						this.mechanicsRequirements.DriverRollerInertia = float.Parse(Values[0]); 
						break; 
					case "DrivenRollerInertia":
						this.mechanicsRequirements.DrivenRollerInertia = float.Parse(Values[0]); 
						break; 
					case "DriverRollerDiameter":
						this.mechanicsRequirements.DriverRollerDia = float.Parse(Values[0]); 
						break; 
					case "DrivenRollerDiameter":
						this.mechanicsRequirements.DrivenRollerDia = float.Parse(Values[0]); 
						break; 
					case "IdlerRollerDiameter":
						this.mechanicsRequirements.IdlerRollerDia = float.Parse(Values[0]); 
						break; 
					case "IdlerRollerInertia":
						this.mechanicsRequirements.IdlerRollerInertia = float.Parse(Values[0]); 
						break; 
					case "Efficiency":
						this.mechanicsRequirements.Efficiency = float.Parse(Values[0]); 
						break; 
					case "LoadMass":
						this.mechanicsRequirements.LoadMass = float.Parse(Values[0]);
						break;
                    case "BeltMass":
                        this.mechanicsRequirements.BeltMass = float.Parse(Values[0]);
                        break;
					case "CoefficientFriction":
						this.mechanicsRequirements.CoefficientFriction = float.Parse(Values[0]); 
						break;
					case "InclineAngle":
						this.mechanicsRequirements.InclinedAngle = float.Parse(Values[0]); 
						break;
                    case "OpposingForce":
                        this.mechanicsRequirements.OpposingForce = float.Parse(Values[0]);
                        break;
					case "DimState":
						// A string matching none of the three states leaves DimState as it was and
						// still returns AS_OK.
						if ( Values[0] == DRAVEVIO.MCSize.Globals.State.SIZING_DONE.ToString())
						{
							this.DimState = DRAVEVIO.MCSize.Globals.State.SIZING_DONE; 
						}
						else if ( Values[0] == DRAVEVIO.MCSize.Globals.State.NOT_DONE.ToString())
						{
							this.DimState = DRAVEVIO.MCSize.Globals.State.NOT_DONE; 
						}
						else if ( Values[0] == DRAVEVIO.MCSize.Globals.State.CHECKING_DONE.ToString())
						{
							this.DimState = DRAVEVIO.MCSize.Globals.State.CHECKING_DONE; 
						}
						break; 
					default:
						return DRAVEVIO.MCSize.Globals.ReturnType.INVALID_INPUT ;
				}
				
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK;
			}
			catch ( Exception )
			{
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK;
			}
		}
		internal override DRAVEVIO.MCSize.Globals.ReturnType Calculate()
		{
			//Initilize the results
			if (this.initilizeResults() != DRAVEVIO.MCSize.Globals.ReturnType.AS_OK)
			{
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
			}

			// initilizeResults zeroes JMechanics and Mopp when the motion is unchanged. The two
			// compute steps must therefore come after it and before ComputeCommonResults, which
			// reads them.
			if (this.computeJmechanics() != DRAVEVIO.MCSize.Globals.ReturnType.AS_OK)
			{
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK;
			}
			if (this.computeMopp() != DRAVEVIO.MCSize.Globals.ReturnType.AS_OK)
			{
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
			}

			//Set the rconversion , efficiency values in results
			this.Results.Rconversion = this.mechanicsRequirements.DriverRollerDia/2;
			// Rconversion is the driver roller radius, used later to turn linear values into
			// angular ones. Efficiency is a percentage, applied downstream as efficiency/100.
			this.Results.Efficiency = this.mechanicsRequirements.Efficiency; 

			//compute common results
			this.ComputeCommonResults(this.mechanicsRequirements.DriverRollerDia,this.mechanicsRequirements.Efficiency);
			return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK; 
		}

		//Computation of net inertia
		private DRAVEVIO.MCSize.Globals.ReturnType computeJmechanics()
		{
			try
			{
                float IdlerRollerDia;
				// A zero idler diameter is replaced by 0.0001 so the ratio below stays finite.
				// With zero idler inertia the idler term then adds 0, instead of 0 times infinity,
				// which would be NaN.
				if ( this.mechanicsRequirements.IdlerRollerDia == 0)
				{
					IdlerRollerDia = 0.0001f;
				}
				else
				{
					IdlerRollerDia = this.mechanicsRequirements.IdlerRollerDia;
				}
				float rad1, rad2, rad3 ;

				rad1 = (float) Math.Pow(this.mechanicsRequirements.DriverRollerDia/this.mechanicsRequirements.DrivenRollerDia,2);
				rad2 = (float) Math.Pow(this.mechanicsRequirements.DriverRollerDia/IdlerRollerDia,2);
				rad3 = (float) Math.Pow(this.mechanicsRequirements.DriverRollerDia,2);
				
                // Each roller inertia is scaled by its squared diameter ratio to the driver, and
                // load plus belt mass by the driver radius squared. Example: driver 0.1 and driven
                // 0.2 with inertia 0.004 gives 0.004*0.25 = 0.001; masses 10 + 2 give 12*0.01/4 =
                // 0.03.
                this.Results.JMechanics = this.mechanicsRequirements.CouplingInertia + this.mechanicsRequirements.DriverRollerInertia +
                    (this.mechanicsRequirements.DrivenRollerInertia * rad1) + (this.mechanicsRequirements.IdlerRollerInertia * rad2) + (this.mechanicsRequirements.LoadMass + this.mechanicsRequirements.BeltMass)*rad3/4;
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK; 
			}
			catch
			{
				Designer.PushMessage(this.ID ,"Error: error occured in inertia calculation. Please check the inputs"); 
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
			}

		}

		private DRAVEVIO.MCSize.Globals.ReturnType computeMopp()
		{
			try
			{
				// The incline angle is converted from degrees to radians for Math.Sin.
				float cosinAngle = this.mechanicsRequirements.InclinedAngle * (float) Math.PI/180;
                // MoppQ1 is the torque for positive travel, where gravity along the incline,
                // friction on load plus belt, and the opposing force all add. Example: radius
                // 0.05, load 10, belt 2, 30 degrees, friction 0.1 and no force give 0.05*(49.05 +
                // 11.772) = 3.041.
                this.Results.MoppQ1 =  this.mechanicsRequirements.DriverRollerDia/2 *
                    (this.mechanicsRequirements.LoadMass * 9.81F * (float) Math.Sin(cosinAngle)
                    + (this.mechanicsRequirements.CoefficientFriction * (this.mechanicsRequirements.LoadMass + this.mechanicsRequirements.BeltMass) * 9.81F
                    + this.mechanicsRequirements.OpposingForce));
               
                // MoppQ2 is for negative travel: friction and the opposing force change sign while
                // gravity does not, and the belt mass is left out of the gravity term in both. In
                // the same example, 0.05*(49.05 - 11.772) = 1.864, so Mopp becomes 3.041.
                this.Results.MoppQ2 =  this.mechanicsRequirements.DriverRollerDia/2 *
                    (this.mechanicsRequirements.LoadMass * 9.81F * (float) Math.Sin(cosinAngle)
                    -( this.mechanicsRequirements.CoefficientFriction * (this.mechanicsRequirements.LoadMass + this.mechanicsRequirements.BeltMass) * 9.81F
                    + this.mechanicsRequirements.OpposingForce));
				//absolute value for reporting
				this.Results.Mopp = Globals.Utility.Max (Math.Abs (this.Results.MoppQ1), Math.Abs (this.Results.MoppQ2));
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK ;
			}
			catch
			{
				Designer.PushMessage(this.ID ,"Error: error occured in opposing torque computation please check the inputs"); 
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK ;
			}
		}
	}
}
