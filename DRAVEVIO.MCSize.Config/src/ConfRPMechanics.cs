using System;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configuration user interface for Rack & pinion mechanics.
    /// </summary>
    internal class ConfRPMechanics: ConfMechanics
    {
        /// <summary>
        /// Typed view of the same object assigned to the base Requirements, so values parsed here
        /// are the ones the base class sees.
        /// </summary>
        private RackPinionRequirements mechanicsRequirements;
        #region constructor
        /// <summary>
        /// ConfRPMechanics constructor
        /// </summary>
        internal ConfRPMechanics()
        {
            mechanicsRequirements = new RackPinionRequirements();
            // Requirements must point at this instance; replacing mechanicsRequirements later
            // without reassigning it would split the two views.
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
        internal override ReturnType SetUnitParValue(string parName, string[] Values)
        {
            ReturnType result;
            try
            {
                // Only Values[0] is read; a null or empty Values array throws, which the catch
                // turns into ReturnType.Error.
                switch (parName)
                {
                    case "RequiredType":
                        // Enum.Parse is case sensitive here and throws on an unknown name, giving
                        // ReturnType.Error.
                        ConfMechanicsType = (MechanicsType)System.Enum.Parse(typeof(MechanicsType), Values[0]);
                        break;
                    case "CouplingInertia":
                        // float.Parse uses the current culture, so a decimal comma or point is
                        // read according to the machine settings.
                        mechanicsRequirements.CouplingInertia = float.Parse(Values[0]);
                        break;
                    case "Efficiency":
                        mechanicsRequirements.Efficiency = float.Parse(Values[0]);
                        break;
                    case "LoadMass":
                        mechanicsRequirements.LoadMass = float.Parse(Values[0]);
                        break;
                    case "RackMass":
                        mechanicsRequirements.RackMass = float.Parse(Values[0]);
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
                    case "PinionInertia":
                        mechanicsRequirements.PinionInertia = float.Parse(Values[0]);
                        break;
                    case "PinionDiameter":
                        mechanicsRequirements.PinionDiameter = float.Parse(Values[0]);
                        break;
                    case "DimState":
                        // A DimState text matching none of the three states leaves DimState
                        // unchanged and still returns NoError.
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
            Results.Rconversion = mechanicsRequirements.PinionDiameter / 2.0f;
            // efficiency
            Results.Efficiency = mechanicsRequirements.Efficiency;
            //common results
            ComputeCommonResults (mechanicsRequirements.PinionDiameter, mechanicsRequirements.Efficiency);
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
                float DiameterSquare = (float)Math.Pow(mechanicsRequirements.PinionDiameter, 2);
                // Mass on the pinion reflects as m * r^2 with r = d / 2, hence d^2 / 4. Example:
                // 10 kg load, 2 kg rack, d = 0.1 gives 12 * 0.01 / 4 = 0.03 added to coupling and
                // pinion inertia.
                Results.JMechanics = mechanicsRequirements.CouplingInertia + mechanicsRequirements.PinionInertia +
                    (mechanicsRequirements.LoadMass + mechanicsRequirements.RackMass) * DiameterSquare / 4.0f;
                return ReturnType.NoError;
            }
            catch
            {
                return ReturnType.Error;
            }
        }
        /// <summary>
        /// It calculates the opposing torque at the motor in the two directions: positive (clockwise) or negative (counterclockwise).
        /// </summary>
        /// <returns>If no error CUIReturnType.NoError</returns>
        public ReturnType computeMopp()
        {
            try
            {
                const float G = Utility.GRAVITY;
                const float One = 1;
                const float MinusOne = -1;
                // Pinion diameter is halved to the lever arm; units follow whatever the diameter
                // is entered in.
                float R = mechanicsRequirements.PinionDiameter / 2;
                // Incline is given in degrees; Math.Sin and Math.Cos need radians.
                float InclAngleRad = mechanicsRequirements.InclinedAngle * (float)Math.PI / 180;
                // Q1 adds friction and opposing force to the gravity component, as if they act
                // against motion in the positive direction. Example: 12 kg, 30 degrees, mu 0.1, F
                // 0, r 0.05 gives 0.05 * (58.86 + 10.19) = 3.45.
                Results.MoppQ1 = R * (float)((mechanicsRequirements.LoadMass + mechanicsRequirements.RackMass) *
                    G * Math.Sin(InclAngleRad) + One * (mechanicsRequirements.CoefficientFriction *
                    (mechanicsRequirements.LoadMass + mechanicsRequirements.RackMass) *
                    G * Math.Cos(InclAngleRad) + mechanicsRequirements.OpposingForce));
                // Q2 subtracts friction and opposing force, so with the example above it gives
                // 0.05 * (58.86 - 10.19) = 2.43.
                Results.MoppQ2 = R * (float)((mechanicsRequirements.LoadMass + mechanicsRequirements.RackMass) *
                    G * Math.Sin(InclAngleRad) + MinusOne * (mechanicsRequirements.CoefficientFriction * (mechanicsRequirements.LoadMass + mechanicsRequirements.RackMass) * G * Math.Cos(InclAngleRad) + mechanicsRequirements.OpposingForce));
                // in the linear case there is not speed dependent loss factor
                Results.Mopp = Utility.Max(Math.Abs(Results.MoppQ1), Math.Abs(Results.MoppQ2));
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
