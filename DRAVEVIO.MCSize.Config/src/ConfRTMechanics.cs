using System;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configuration user interface for rotating table mechanics.
    /// </summary>
    internal class ConfRTMechanics : ConfMechanics
    {
        private RotatingTableRequirements mechanicsRequirements;
        #region constructor
        /// <summary>
        /// ConfRTMechanics constructor
        /// </summary>
        internal ConfRTMechanics()
        {
            mechanicsRequirements = new RotatingTableRequirements();
            Requirements = mechanicsRequirements;
            DimState = State.NoDimensioning;
            IsWinder = false;
        }
        #endregion
        //---------------------------------------
        #region Methods 
        /// <summary>
        /// Parses an unit parameter that belongs to the object's System.Data.DataRow 
        /// and sets the corresponding internal variable.
        /// </summary>
        /// <param name="parName">The parameter name</param>
        /// <param name="Values">The parameter values</param>
        /// <returns>Returns CUIReturnType.NoError when the parameter value belongs to the active 
        /// system. Otherwise it returns CUIReturnType.ParNotImplemented</returns>
        internal override ReturnType SetUnitParValue(string parName, string[] Values)
        {
            if (Values == null)
            { return ReturnType.Error; }
            ReturnType result;
            try
            {
                switch (parName)
                {
                    case "RequiredType":
                        // Values has been checked for null, but an empty array still throws and is
                        // reported as Error.
                        ConfMechanicsType = (MechanicsType)System.Enum.Parse(typeof(MechanicsType), Values[0]);
                        break;
                    case "CouplingInertia":
                        mechanicsRequirements.CouplingInertia = float.Parse(Values[0]);
                        break;
                    case "LoadMass":
                        mechanicsRequirements.LoadMass = float.Parse(Values[0]);
                        break;
                    case "TableInertia":
                        mechanicsRequirements.TableInertia = float.Parse(Values[0]);
                        break;
                    // The parameter name contains a hyphen and must match the incoming text
                    // exactly.
                    case "Load-centerDistance":
                        mechanicsRequirements.LoadCenterDistance = float.Parse(Values[0]);
                        break;
                    case "OpposingForceDistance":
                        // Stored as the lever arm that converts OpposingForce into torque in
                        // computeMopp.
                        mechanicsRequirements.OpposinForceDistance = float.Parse(Values[0]);
                        break;
                    case "Efficiency":
                        mechanicsRequirements.Efficiency = float.Parse(Values[0]);
                        break;
                    case "OpposingForce":
                        mechanicsRequirements.OpposingForce = float.Parse(Values[0]);
                        break;
                    case "DimState":
                        // An unrecognised DimState text leaves the state unchanged while still
                        // reporting NoError.
                        if (Values[0] == State.Dimensioning.ToString())
                        { DimState = State.Dimensioning; }
                        else if (Values[0] == State.NoDimensioning.ToString())
                        { DimState = State.NoDimensioning; }
                        else if (Values[0] == State.Dimensioned.ToString())
                        { DimState = State.Dimensioned; }
                        break;
                    default:
                        // Returns directly so an unknown name reports ParNotImplemented rather
                        // than NoError or Error.
                        return ReturnType.ParNotImplemented;
                }
                result = ReturnType.NoError;
            }
            catch (System.Exception /*e*/)
            {
                result = ReturnType.Error;
            }
            return result;

        }
        /// <summary>
        /// Calculates the dimensioning results.
        /// </summary>
        /// <returns>Returns CUIReturnType.NoError when there is no configuration error 
        /// that prevents results calculation. Otherwise it returns CUIReturnType.Error</returns>
        internal override ReturnType Calculate()
        {
            if (initilizeResults() != ReturnType.NoError)
                return ReturnType.Error;
            // Inertia follows initilizeResults because the Results fields are written into the
            // object it prepares.
            if (computeJmechanics() != ReturnType.NoError)
                return ReturnType.Error;
            // this has to computed after computeJmechanics()
            if (computeMopp() != ReturnType.NoError)
                return ReturnType.Error;
            // Rconversion
            Results.Rconversion = 1.0f;
            // efficiency 
            Results.Efficiency = mechanicsRequirements.Efficiency;
            //common results
            // For the radius is added an arrow value of 1 to avoid a zero divider in the formula.
            ComputeCommonResults(2, mechanicsRequirements.Efficiency);
            return ReturnType.NoError;
        }
        /// <summary>
        /// It calculates the moment of inertia of the machine at the load.
        /// </summary>
        /// <returns>Returns CUIReturnType.NoError when there is no error.</returns>
        private ReturnType computeJmechanics()
        {
            try
            {
                // it calculates the moment of inertia of the load measured at motor end:
                Results.JMechanics = mechanicsRequirements.CouplingInertia +
                    mechanicsRequirements.TableInertia + mechanicsRequirements.LoadMass *
                    (float)Math.Pow(mechanicsRequirements.LoadCenterDistance, 2);
                return ReturnType.NoError;
            }
            catch (System.Exception /*e*/)
            {
                return ReturnType.Error;
            }
        }
        /// <summary>
        /// It calculates the opposing torque at the motor in the two directions: positive (clockwise) or negative (counterclockwise).
        /// </summary>
        /// <returns>If no error CUIReturnType.NoError</returns>
        private ReturnType computeMopp()
        {
            const float One = 1;
            const float MinusOne = -1;
            try
            {
                // it calculates the opposing torque at the motor
                Results.MoppQ1 = One * mechanicsRequirements.OpposingForce *
                    mechanicsRequirements.OpposinForceDistance;
                Results.MoppQ2 = MinusOne * mechanicsRequirements.OpposingForce *
                    mechanicsRequirements.OpposinForceDistance;
                // in the rotatoing case there is not speed dependent loss factor
                Results.Mopp = Utility.Max(Math.Abs(Results.MoppQ1),
                    Math.Abs(Results.MoppQ2));
                return ReturnType.NoError;
            }
            catch
            {
                return ReturnType.Error;
            }
        }
        #endregion
    }
}
