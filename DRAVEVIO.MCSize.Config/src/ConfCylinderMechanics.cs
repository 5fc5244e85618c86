/*
 * Holds cylinder drive requirements, which are set one named string value at a time, and turns
 * them into mechanics results on the shared Results object. SetUnitParValue parses each value into
 * the typed requirements object, which the constructor also exposes as the base Requirements.
 * Calculate runs three steps in order: result initialization, the inertia sum and the
 * opposing-torque step. It stops with Error at the first failure. It ends by setting a conversion
 * ratio and efficiency and computing the common results.
 */
using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configurator Cylinder Mechanics Class
    /// </summary>
    internal class ConfCylinderMechanics : ConfMechanics
    {
        #region Member Variables

        /// <summary>
        /// CategoryRequirements object to store Requirements
        /// </summary>
        private CylinderRequirements mechanicsRequirements;

        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        internal ConfCylinderMechanics()
        {
            this.mechanicsRequirements = new CylinderRequirements();
            // The typed field and the base Requirements refer to the same object, so values parsed
            // into mechanicsRequirements are the ones the base class sees.
            this.Requirements = this.mechanicsRequirements;
            this.DimState = State.Dirty;
            // IsWinder false makes induction motor sizing take its per-segment torque loop rather
            // than the winder path.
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
            // Null Values returns Error before any parsing. An empty array instead throws at
            // Values[0], which the catch below turns into Error. Only the first element is ever
            // read.
            if (Values == null)
            {
                //return the error type
                return ReturnType.Error;
            }
            #endregion See if we actually have parameter values

            #region Set the Parameter Value
            try
            {
                // Each case parses before it assigns, so a malformed number throws into the catch
                // and leaves the field unchanged. float.Parse uses the current culture's number
                // format.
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
                    case "LoadInertia":
                        this.mechanicsRequirements.LoadInertia = float.Parse(Values[0]);
                        break;
                    case "ConversionDiameter":
                        this.mechanicsRequirements.ConversionDia = float.Parse(Values[0]);
                        break;
                    case "Efficiency":
                        this.mechanicsRequirements.Efficiency = float.Parse(Values[0]);
                        break;
                    case "OpposingForce":
                        this.mechanicsRequirements.OpposingForce = float.Parse(Values[0]);
                        break;
                    case "DimState":
                        // The text must match a State name exactly. Any other text leaves DimState
                        // unchanged and still returns Succeeded.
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
            // Initialization runs first, so a failure there returns before the compute steps write
            // JMechanics and the Mopp values.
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

            // Rconversion is fixed at 1 and ComputeCommonResults is passed a fixed 2. The
            // feed-roll mechanics passes its drive roll radius and diameter at these points
            // instead.
            this.Results.Rconversion = 1.0f;
            this.Results.Efficiency = this.mechanicsRequirements.Efficiency;

            this.ComputeCommonResults(2, this.mechanicsRequirements.Efficiency);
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
                // Inertia is the plain sum of coupling and load inertia, for example 0.01 + 0.05 =
                // 0.06. Float addition does not throw, so the catch is reached only by an
                // exception such as Results being null.
                this.Results.JMechanics = this.mechanicsRequirements.CouplingInertia +
                    this.mechanicsRequirements.LoadInertia;
                #endregion Compute Jmechnical

                //return succeeded type
                return ReturnType.Succeeded;
            }
            catch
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
                // Torque is opposing force times half the conversion diameter, stored with
                // opposite signs for the two quadrants. Force 100 and diameter 0.2 give MoppQ1 =
                // 10 and MoppQ2 = -10.
                this.Results.MoppQ1 = 1.0f * this.mechanicsRequirements.OpposingForce * (this.mechanicsRequirements.ConversionDia / 2);
                this.Results.MoppQ2 = -1.0f * this.mechanicsRequirements.OpposingForce * (this.mechanicsRequirements.ConversionDia / 2);
                // Both magnitudes are equal by construction, so Mopp is that magnitude (10 in the
                // example) whichever one Utility.Max picks.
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
