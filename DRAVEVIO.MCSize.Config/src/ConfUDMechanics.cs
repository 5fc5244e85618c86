/*
 * Mechanics model for a user-defined linear load driven through a conversion diameter.
 * SetUnitParValue parses string parameters into a UserDefinedRequirements object, which the
 * constructor also installs as Requirements. Calculate then derives the inertia and the opposing
 * torque from those values. Finally it hands the conversion diameter and efficiency to the shared
 * ComputeCommonResults step.
 */
using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
	internal class ConfUDMechanics : ConfMechanics
	{		
		/// <summary>
		/// Same object as the base Requirements, kept under its concrete type so that the setters
		/// and formulas can reach its fields.
		/// </summary>
		private UserDefinedRequirements mechanicsRequirements = null;
		internal ConfUDMechanics() : base()
		{
			this.mechanicsRequirements = new UserDefinedRequirements();
			this.Requirements = this.mechanicsRequirements;
			this.DimState = State.NOT_DIMENSIONED;
			this.IsWinder = false;
		}

		/// <summary>
		/// Only Values[0] is read. A null array or a parse error gives FAILURE, and an unknown
		/// parName gives NOT_IN_DATABASE.
		/// </summary>
		internal override ReturnType SetUnitParValue(string parName, string[] Values)
		{
			if (Values == null)
				return ReturnType.FAILURE;

			ReturnType retVal = ReturnType.FAILURE;
			try
			{
				switch (parName)
				{					
					case "RequiredType":
						this.ConfMechanicsType = (MechanicsType) System.Enum.Parse(typeof (MechanicsType), Values[0]);
						break;

					case "CouplingInertia":
						this.mechanicsRequirements.CouplingInertia = float.Parse(Values[0]);
						break;

					case "ConversionDiameter":
						this.mechanicsRequirements.ConversionDia = float.Parse(Values[0]);
						break;

					case "Efficiency":
						this.mechanicsRequirements.Efficiency = float.Parse(Values[0]);
						break;

					case "LoadMass":
						this.mechanicsRequirements.LoadMass = float.Parse(Values[0]);
						break;

					case "CoefficientFriction":
						this.mechanicsRequirements.CoefficientFriction = float.Parse(Values[0]);
						break;

					case "OpposingForce":
						this.mechanicsRequirements.OpposingForce = float.Parse(Values[0]);
						break;

					case "DimState":				
						// An unrecognised state string leaves DimState unchanged and still reports
						// SUCCESS.
						if (Values[0] == State.DIMENSION_COMPLETE.ToString())
						{
							this.DimState = State.DIMENSION_COMPLETE;
						}
						else if (Values[0] == State.NOT_DIMENSIONED.ToString())
						{
							this.DimState = State.NOT_DIMENSIONED;
						}
						else if (Values[0] == State.DIMENSION_COMPLETE_USER_POWERS.ToString())
						{
							this.DimState = State.DIMENSION_COMPLETE_USER_POWERS;
						}
						break;

					default:
						return ReturnType.NOT_IN_DATABASE;

				}

				retVal = ReturnType.SUCCESS;
			}
			catch (Exception)
			{
				retVal = ReturnType.FAILURE;
			}

			return retVal;
		}

		internal override ReturnType Calculate()
		{          
			// The first failing step stops the calculation, and results already written stay in
			// place.
			if (this.initilizeResults() != ReturnType.SUCCESS)
                return ReturnType.FAILURE;

			if (this.computeJmechanics() != ReturnType.SUCCESS)
				return ReturnType.FAILURE;

			if (this.computeMopp() != ReturnType.SUCCESS)
				return ReturnType.FAILURE;

			this.Results.Rconversion = this.mechanicsRequirements.ConversionDia/2;
			this.Results.Efficiency = this.mechanicsRequirements.Efficiency;

			this.ComputeCommonResults(this.mechanicsRequirements.ConversionDia, 
				this.mechanicsRequirements.Efficiency);
			return ReturnType.SUCCESS;
		}

		private ReturnType computeJmechanics()
		{
			try
			{
				// The load mass is referred to the shaft as m·D²/4, which equals m·r². Example:
				// coupling 0.01, diameter 0.2 and mass 10 give 0.01 + 0.04·2.5 = 0.11.
				this.Results.JMechanics = this.mechanicsRequirements.CouplingInertia + (float) (Math.Pow(this.mechanicsRequirements.ConversionDia, 2) * (this.mechanicsRequirements.LoadMass/4));
				return ReturnType.SUCCESS;
			}
			catch
			{
				return ReturnType.FAILURE;
			}
		}

		private ReturnType computeMopp()
		{
			try
			{
				// Opposing torque is the radius times the sum of the opposing force and the
				// friction force μ·m·g. Q2 is the same torque with reversed sign, so Mopp is its
				// magnitude. Example: diameter 0.2, force 50 and no friction give 0.1·50 = 5.
				this.Results.MoppQ1 = 1 * (this.mechanicsRequirements.ConversionDia/2) * (this.mechanicsRequirements.OpposingForce + (this.mechanicsRequirements.CoefficientFriction * this.mechanicsRequirements.LoadMass * Utility.GRAVITY)) ;
				this.Results.MoppQ2 = -1 * (this.mechanicsRequirements.ConversionDia/2) * (this.mechanicsRequirements.OpposingForce + (this.mechanicsRequirements.CoefficientFriction * this.mechanicsRequirements.LoadMass * Utility.GRAVITY)) ; 
				this.Results.Mopp = Utility.Max(Math.Abs(this.Results.MoppQ1), Math.Abs(this.Results.MoppQ2));
				return ReturnType.SUCCESS;
			}
			catch
			{
				return ReturnType.FAILURE;
			}
		}
	}
}
