/*
 * Holds the parameters of a lead-screw drive, read from text values, and computes the inertia and
 * opposing torque the screw reflects to the motor. The constructor creates one
 * LeadScrewRequirements object and shares it with the base class as Requirements, so values set
 * through SetUnitParValue are the ones the base sees. Calculate runs result initialisation, the
 * inertia step and the torque step in order, then hands a pitch-derived conversion ratio and the
 * efficiency to the base class's ComputeCommonResults.
 */
using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    class ConfLSMechanics : ConfMechanics
    {
        /// <summary>
        /// Typed reference to the same object stored in the base Requirements, so fields can be set
        /// without casting.
        /// </summary>
        LeadScrewRequirements mechanicsRequirements;

        internal ConfLSMechanics()
            : base()
        {
            mechanicsRequirements = new LeadScrewRequirements();
            // Both references must point to one instance, otherwise values parsed here would not
            // reach the base class's calculations.
            Requirements = mechanicsRequirements;

            DimState = State.UNDIMENSIONED;

            IsWinder = false;
        }

        internal override ReturnType SetUnitParValue(string parName, string[] Values)
        {
            // A null array is rejected here; an empty array throws on Values[0] inside the try and
            // also returns ERROR.
            if (Values == null)
            {
                return ReturnType.ERROR;
            }
            try
            {
                switch (parName)
                {
                    case "RequiredType":
                        // Enum.Parse accepts a member name or a numeric string; any other text
                        // throws and ends up as ERROR.
                        ConfMechanicsType = (MechanicsType)Enum.Parse(typeof(MechanicsType), Values[0]); 
                break;
                    case "CouplingInertia":
                        // float.Parse follows the current culture's number format; text it cannot
                        // parse throws and the method returns ERROR with earlier values kept.
                        mechanicsRequirements.CouplingInertia = float.Parse(Values[0]);
                        break;
                    case "Efficiency":
                        mechanicsRequirements.Efficiency = float.Parse(Values[0]);
                        break;
                    case "LoadMass":
                        mechanicsRequirements.LoadMass = float.Parse(Values[0]);
                        break;
                    case "TableMass":
                        mechanicsRequirements.TableMass = float.Parse(Values[0]);
                        break;
                    case "CoefficientFriction":
                        mechanicsRequirements.CoefficientFriction = float.Parse(Values[0]);
                        break;
                    case "InclineAngle":
                        mechanicsRequirements.InclinedAngle = float.Parse(Values[0]);
                        break;
                    case "OpposingForce":
                        mechanicsRequirements.OpposingForce = float.Parse(Values[0]);
                        break;
                    case "LeadScrewPitch":
                        mechanicsRequirements.LeadScrewPitch = float.Parse(Values[0]);
                        break;
                    case "LeadScrewInertia":
                        mechanicsRequirements.LeadScrewInertia = float.Parse(Values[0]);
                        break;
                    case "CounterBalanceMass":
                        mechanicsRequirements.CounterBalanceMass = float.Parse(Values[0]);
                        break;
                    case "DimState":
                        // Text matching none of the three states leaves DimState unchanged, yet
                        // the method still returns SUCCESS.
                        if (Values[0] == State.DIMENSIONED.ToString())
                        {
                            DimState = State.DIMENSIONED;
                        }
                        else if (Values[0] == State.UNDIMENSIONED.ToString())
                        {
                            DimState = State.UNDIMENSIONED;
                        }
                        else if (Values[0] == State.PARIALDIMENSIONED.ToString() )
                        {
                            DimState = State.PARIALDIMENSIONED;
                        }
                        break;
                    // Unknown parameter names change nothing and report WARNING rather than ERROR.
                    default: return ReturnType.WARNING;
                }
                return ReturnType.SUCCESS;
            }
            catch (Exception)
            {
                return ReturnType.ERROR;
            }

        }

        internal override ReturnType Calculate()
        {
            // Each step must succeed before the next runs; the first failure returns ERROR and
            // leaves any later results unset.
            if (initilizeResults() != ReturnType.SUCCESS)
                return ReturnType.ERROR;

            if (computeJmechanics() != ReturnType.SUCCESS)
                return ReturnType.ERROR;

            if (computeMopp() != ReturnType.SUCCESS)
                return ReturnType.ERROR;

            // Pitch in millimetres becomes metres per radian, then is doubled. Example: 10 mm
            // gives 0.01 / 6.2832 ≈ 0.0015915, so this value is ≈ 0.003183 and Results.Rconversion
            // stores ≈ 0.0015915.
            float Rconversion = 2 * (mechanicsRequirements.LeadScrewPitch / 1000 / (2 * (float)Math.PI));
            Results.Rconversion = Rconversion / 2;

            Results.Efficiency = mechanicsRequirements.Efficiency;

            ComputeCommonResults(Rconversion, mechanicsRequirements.Efficiency);

            return ReturnType.SUCCESS;
        }



        private ReturnType computeJmechanics()
        {
            try
            {
                // Squaring the metres-per-radian ratio converts the moving mass into rotary
                // inertia. Example: 10 mm pitch gives ≈ 2.533e-6, so 50 kg of table plus load adds
                // ≈ 1.27e-4.
                float Tp = (float)Math.Pow((mechanicsRequirements.LeadScrewPitch / 1000 / (2 * (float)Math.PI)), 2);

                Results.JMechanics = mechanicsRequirements.CouplingInertia + mechanicsRequirements.LeadScrewInertia +
                    Tp * (mechanicsRequirements.TableMass + mechanicsRequirements.LoadMass);

                return ReturnType.SUCCESS;
            }
            catch
            {
                return ReturnType.ERROR;
            }
        }

        private ReturnType computeMopp()
        {
            try
            {
                // Converts the incline from degrees to radians for Math.Sin and Math.Cos.
                float theta = mechanicsRequirements.InclinedAngle * (float)Math.PI / 180;

                // MoppQ1 adds friction and the opposing force to the gravity component along the
                // incline. The counterbalance weight is then subtracted, and the force is scaled
                // by the pitch ratio into torque.
                Results.MoppQ1 = (mechanicsRequirements.LeadScrewPitch / 1000 / (2 * (float)Math.PI)) *
                    (float)(((mechanicsRequirements.LoadMass + mechanicsRequirements.TableMass) * Utility.GRAVITY *
                        Math.Sin(theta))
                    + 1 * ((mechanicsRequirements.CoefficientFriction *
                    (mechanicsRequirements.LoadMass + mechanicsRequirements.TableMass) * Utility.GRAVITY * Math.Cos(theta)) +
                    mechanicsRequirements.OpposingForce) - mechanicsRequirements.CounterBalanceMass * Utility.GRAVITY);
                // MoppQ2 subtracts friction and opposing force instead, giving the torque for the
                // other direction of travel.
                Results.MoppQ2 = (mechanicsRequirements.LeadScrewPitch / 1000 / (2 * (float)Math.PI)) *
                    (float)(((mechanicsRequirements.LoadMass + mechanicsRequirements.TableMass) * Utility.GRAVITY *
                        Math.Sin(theta))
                    + (-1) * ((mechanicsRequirements.CoefficientFriction *
                    (mechanicsRequirements.LoadMass + mechanicsRequirements.TableMass) * Utility.GRAVITY * Math.Cos(theta)) +
                    mechanicsRequirements.OpposingForce) - mechanicsRequirements.CounterBalanceMass * Utility.GRAVITY);
                // Only magnitudes are compared, so Mopp carries no sign. At 0° the gravity term
                // vanishes and the two cases differ only in the sign of the friction plus force
                // term.
                Results.Mopp = Utility.Max(Math.Abs(Results.MoppQ1), Math.Abs(Results.MoppQ2));

                return ReturnType.SUCCESS;
            }
            catch
            {
                return ReturnType.ERROR;
            }
        }
    }
}
