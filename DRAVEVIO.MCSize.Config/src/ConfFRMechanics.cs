/*
 * Holds feed-roll drive requirements, which are set one named string value at a time, and turns
 * them into mechanics results. SetUnitParValue parses each value into the typed requirements
 * object, which the constructor also exposes as the base Requirements. Calculate runs result
 * initialization, then the reflected inertia of rolls and load, then the torque from strip tension
 * and friction, stopping with Error at the first failure. It then sets the drive roll radius as
 * the conversion ratio and computes the common results from the drive roll diameter and
 * efficiency.
 */
using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configurator FeedRoll Mechanics Class
    /// </summary>
    internal class ConfFRMechanics : ConfMechanics
    {
        #region Member Variables

        /// <summary>
        /// CategoryRequirements object to store Requirements
        /// </summary>
        private FeedRollRequirements mechanicsRequirements;
        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        internal ConfFRMechanics()
        {
            this.mechanicsRequirements = new FeedRollRequirements();
            // The typed field and the base Requirements share one object, so parsed values reach
            // the base class. IsWinder false keeps induction motor sizing on its per-segment
            // torque loop.
            this.Requirements = this.mechanicsRequirements;
            this.DimState = State.Dirty;
            this.IsWinder = false;
        }

        #endregion Constructors

        #region Operations

        /// <summary>
        /// set the Requirements paramter value
        /// </summary>
        /// <param name="parName">Requirements prameter name</param>
        /// <param name="Values">Requirements parameter value</param>
        /// <returns>ReturnType enum</returns>
        internal override ReturnType SetUnitParValue(string parName, string[] Values)
        {
            #region See if we actually have parameter values
            // Null returns Error at once. An empty array throws at Values[0] and is caught as
            // Error.
            if (Values == null)
            {
                //return the error type
                return ReturnType.Error;
            }
            #endregion See if we actually have parameter values

            #region Set the Parameter Value
            try
            {
                // Each case parses before it assigns, so a bad value leaves the field untouched
                // and returns Error from the catch. Names are matched case-sensitively.
                switch (parName)
                {
                    case "RequiredType":
                        // Enum.Parse throws on an unknown name, which is caught as Error. A
                        // numeric string is accepted even when it names no defined member.
                        this.ConfMechanicsType = (MechanicsType)Enum.Parse(typeof(MechanicsType), Values[0]);
                        break;
                    case "CouplingInertia":
                        this.mechanicsRequirements.CouplingInertia = float.Parse(Values[0]);
                        break;
                    case "LoadMass":
                        this.mechanicsRequirements.LoadMass = float.Parse(Values[0]);
                        break;
                    case "DriveFeedRollInertia":
                        this.mechanicsRequirements.DriveFeedRollInertia = float.Parse(Values[0]);
                        break;
                    case "PinchFeedRollInertia":
                        this.mechanicsRequirements.PinchFeedRollInertia = float.Parse(Values[0]);
                        break;
                    case "DriveFeedRollerDiameter":
                        this.mechanicsRequirements.DriveFeedRollDia = float.Parse(Values[0]);
                        break;
                    case "PinchFeedRollerDiameter":
                        this.mechanicsRequirements.PinchFeedRollDia = float.Parse(Values[0]);
                        break;
                    case "NoOfDriveFeedRoll":
                        // Roll counts go through int.Parse, so a value written as 2.0 is rejected
                        // with Error.
                        this.mechanicsRequirements.NoOfDriveFeedRoll = int.Parse(Values[0]);
                        break;
                    case "NoOfPinchFeedRoll":
                        this.mechanicsRequirements.NoOfPinchFeedRoll = int.Parse(Values[0]);
                        break;
                    case "StripTension":
                        this.mechanicsRequirements.StripTension = float.Parse(Values[0]);
                        break;
                    case "FrictionalForce":
                        this.mechanicsRequirements.FrictionalForce = float.Parse(Values[0]);
                        break;
                    case "Efficiency":
                        this.mechanicsRequirements.Efficiency = float.Parse(Values[0]);
                        break;
                    case "DimState":
                        // Only an exact State name changes DimState. Other text leaves it as it
                        // was and still returns Succeeded.
                        if (Values[0] == State.Dirty.ToString())
                        {
                            this.DimState = State.Dirty;
                        }
                        else if (Values[0] == State.Initialized.ToString())
                        {
                            this.DimState = State.Initialized;
                        }
                        else if (Values[0] == State.Finalized.ToString())
                        {
                            this.DimState = State.Finalized;
                        }                        
                        break;
                    // Any name not listed returns UnknownPar without changing anything.
                    default:
                        //return the unknown par type
                        return ReturnType.UnknownPar;
                }
                //return succeeded type
                return ReturnType.Succeeded;
            }
            catch (Exception)
            {
                #region Error: some problem in conversions

                //return the error type
                return ReturnType.Error;
                #endregion Error: some problem in conversions
            }            
            #endregion Set the Parameter Value
        }

        /// <summary>
        /// Calculate Function
        /// </summary>
        internal override ReturnType Calculate()
        {
            #region Dimension the selected mechanics results
            // Initialization runs first, so a failure there returns before JMechanics and the Mopp
            // values are written.
            ReturnType retVal = this.initilizeResults();
            if (retVal != ReturnType.Succeeded)
            {
                //Error: Mechanics Results cannot be initialized 
                return ReturnType.Error;
            }

            retVal = this.computeJmechanics();
            if (retVal != ReturnType.Succeeded)
            {
                //Error: Jmechanics Results Cannot be calculated 
                return ReturnType.Error;
            }

            retVal = this.computeMopp();
            if (retVal != ReturnType.Succeeded)
            {
                //Error: Mopp Results Cannot be calculated
                return ReturnType.Error;
            }

            // Rconversion is the drive roll radius, so a diameter of 0.2 gives 0.1.
            // ComputeCommonResults receives the full diameter.
            this.Results.Rconversion = this.mechanicsRequirements.DriveFeedRollDia / 2;
            this.Results.Efficiency = this.mechanicsRequirements.Efficiency;
            this.ComputeCommonResults(this.mechanicsRequirements.DriveFeedRollDia, this.mechanicsRequirements.Efficiency);
            #endregion Dimension the selected mechanics results

            //return succeeded type
            return ReturnType.Succeeded;
        }

        /// <summary>
        /// computes the Jmechanics
        /// </summary>
        /// <returns>ReturnType</returns>
        private ReturnType computeJmechanics()
        {
            
            try
            {
                #region Compute Jmechnical
                // Inertia sums four terms: the coupling, each drive roll, each pinch roll
                // reflected through the squared drive-to-pinch diameter ratio, and the strip mass
                // at the drive roll radius (m·D²/4). For example, 0.01 + 2×0.02 +
                // 2×0.01×(0.2/0.1)² + 50×0.2²/4 = 0.01 + 0.04 + 0.08 + 0.5 = 0.63. With no pinch
                // rolls the pinch term is skipped, so a zero pinch diameter adds nothing instead
                // of NaN. With pinch rolls present, float division by zero yields Infinity without
                // an exception.
                this.Results.JMechanics = this.mechanicsRequirements.CouplingInertia +
                    this.mechanicsRequirements.DriveFeedRollInertia * this.mechanicsRequirements.NoOfDriveFeedRoll +
                    (this.mechanicsRequirements.NoOfPinchFeedRoll == 0 ? 0f : this.mechanicsRequirements.NoOfPinchFeedRoll * this.mechanicsRequirements.PinchFeedRollInertia * (float)Math.Pow((this.mechanicsRequirements.DriveFeedRollDia / this.mechanicsRequirements.PinchFeedRollDia), 2)) + 
                    this.mechanicsRequirements.LoadMass * (float)Math.Pow(this.mechanicsRequirements.DriveFeedRollDia,2)/4;
                #endregion Compute Jmechnical

                //return succeeded type
                return ReturnType.Succeeded;
            }
            catch (Exception)
            {
                //Return that the Jmechanics could not be computed
                return ReturnType.Error;
            }
        }

        /// <summary>
        /// computes mopp
        /// </summary>
        /// <returns>ReturnType</returns>
        private ReturnType computeMopp()
        {
            try
            {
                #region Computes the Opperational Torque
                // Torque is the drive roll radius times the sum of strip tension and friction,
                // signed for the two quadrants. For example, 0.1 × (1000 + 200) gives 120 and
                // -120.
                this.Results.MoppQ1 = 1.0f * (this.mechanicsRequirements.DriveFeedRollDia/2) * (this.mechanicsRequirements.StripTension+this.mechanicsRequirements.FrictionalForce);
                this.Results.MoppQ2 = -1.0f * (this.mechanicsRequirements.DriveFeedRollDia / 2) * (this.mechanicsRequirements.StripTension + this.mechanicsRequirements.FrictionalForce);
                // The two magnitudes are equal by construction, so Mopp is 120 here whichever one
                // Utility.Max picks.
                this.Results.Mopp = Utility.Max(Math.Abs(this.Results.MoppQ1), Math.Abs(this.Results.MoppQ2));
                #endregion Computes the Opperational Torque

                //return succeeded type
                return ReturnType.Succeeded;
            }
            catch
            {
                //Return that the Mopp could not be computed
                return ReturnType.Error;
            }
        }
        #endregion Operations
    }
}
