/*
 * Checks a catalogue servo motor, already chosen as ExistingMotor, against the load from the
 * reduction and writes the sizing results onto it. Calculate first makes sure the Reduction is
 * Initialized, then derives rated values from the catalogue data and computes the peak and RMS
 * torque on the motor shaft from the reduction's per-segment results. It then checks speed and
 * torque margins and moves DimState from Dirty to Initialized only when every check passes.
 * Reduction results, the motion's IsAirGapValuesChanged flag and prevMotor are shared with the
 * rest of the sizing run. ChkMotor maps the required type to MotorType and accepts only PMSM.
 */
using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configurator Existing Servo Motor class
    /// </summary>
    internal class ConfExistingServoMotor : ConfAbstractServoMotor
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal ConfExistingServoMotor() { }
        #endregion Constructors

        #region Operations
        /// <summary>
        /// Calculate Function
        /// </summary>
        /// <returns>ReturnType enum</returns>
        internal override ReturnType Calculate()
        {
            float maxrequiredSpeed, rmsTorque = 0;
            float[] requiredTorques = null;
            float[] requiredSpeeds = null;
            string[] sTempRiseClass = new string[1];
            float[] totalTorque;
            float permissibleOverload = 0;
            float permissibleTorque = 0;
            float motorStartTime;
            float ambientDerateVal;
            float[] RMSTorque = new float[1];

            #region Selecting the required load curve
             // The Reduction is dimensioned here only when it is not already Initialized, so its
             // earlier results are reused when they are current.
             if (this.Reduction.DimState != State.Initialized)
            {
                if (this.Reduction.Calculate() != ReturnType.Succeeded)
                {
                    Designer.PushMessage(this.Reduction.ID, "Unable to dimension the Reduction");
                    return ReturnType.Error;
                }
            }

            // A Succeeded result from Reduction.Calculate is not taken as proof, so the state is
            // tested a second time before its results are read.
            if (this.Reduction.DimState != State.Initialized)
            {
                Designer.PushMessage(this.Reduction.ID, "Unable to dimension the Reduction");
                return ReturnType.Error;
            }

            // The total motion time becomes the divisor of the RMS torque below.
            motorStartTime = this.Reduction.Mechanics.Motion.Results.TotalTime;
            #endregion Selecting the required load curve

            this.setOtherRequirements();
            this.Results = this.ExistingMotor;
            // DimState stays Dirty on every error return and is set to Initialized only at the end
            // of the success path.
            this.DimState = State.Dirty;

            // A null ExistingMotor means no motor has been selected and is reported in the else
            // branch.
            if (this.Results != null)
            {
                // Zero or negative catalogue power is refused before any derived value is
                // computed.
                if (this.Results.Power <= 0)
                {
                    Designer.PushMessage(this.ID, "Error: Catalog power should be greater than 0.");
                    return ReturnType.Error;
                }

                ambientDerateVal = this.Ambient.AmbientDerating("Auto", ConfMotor.colDerating);

                #region Set motor details
                this.Results.NN = this.Results.Speed;
                // The class index is raised by one before the lookup; int.Parse throws on a
                // non-numeric TempRiseClass, and Calculate does not catch it.
                ConfMotor.GetTempRiseClass((int.Parse(this.Results.TempRiseClass) + 1).ToString(), out sTempRiseClass);
                this.Results.TempRiseClass = sTempRiseClass[0];
                // The IC class lookup result is written into Cooling, and the PMSM type is passed
                // for this servo motor.
                ConfMotor.GetICClassString(this.Results.Cooling, out sTempRiseClass, MotorType.PMSM);
                this.Results.Cooling = sTempRiseClass[0];
                // Current is rated torque divided by the torque constant, e.g. 10 Nm / 1.25 Nm/A =
                // 8 A; a Kt of zero gives a non-finite value.
                this.Results.Current = (float)Math.Round(this.Results.MN / this.Results.Kt, 2);
                // Np3 becomes the catalogue maximum speed and is the limit for the peak required
                // speed in the speed check.
                this.Results.CatMaxSpeed = this.Results.Np3;
                this.Results.UfwpMax = this.Results.Voltage;
                #endregion Set motor details

                #region find tempremargin

                #region Find maxrmstorque vs. temperature rise & tempmargin
                // These are reset before the call because GetUeserEnteredValues fills them by ref.
                maxrequiredSpeed = 0.0f;
                permissibleTorque = 0.0f;
                this.GetUeserEnteredValues(this.Requirements, this.Reduction.Results, ref requiredSpeeds, ref requiredTorques, ref maxrequiredSpeed, ref permissibleTorque);
                // Ksw is fixed at 1 and Ics at the rated current for an existing motor.
                this.Results.Ksw = 1.0f;
                this.Results.Ics = this.Results.Current;

                #region Compute the magnitude of total torque and RMS torque at each node of the drive (onto the motor shaft)
                // One torque entry is kept for each motion segment.
                totalTorque = new float[this.Reduction.Mechanics.Motion.MotionSegmentData.GetLength(0)];
                if (this.Reduction.Mechanics.IsWinder == false)
                {
                    for (int i = 0; i < this.Reduction.Mechanics.Motion.MotionSegmentData.GetLength(0); i++)
                    {
                        // Motor-shaft torque adds the rotor inertia term to the reduction torque,
                        // e.g. M = 5 Nm, Alpharms = 100 rad/s^2 and Jrot = 0.01 give 6 Nm.
                        totalTorque[i] = this.Reduction.Results.M[i] + this.Reduction.Results.Alpharms[i] * this.Results.Jrot;
                        rmsTorque += (float)(Math.Pow(totalTorque[i], 2) * this.Reduction.Mechanics.Motion.MotionSegmentData[i].Time);
                        float Imax = this.Reduction.Results.MMax[i] + this.Reduction.Results.AlphaMax[i] * this.Results.Jrot;
                        // Only the magnitude counts, so peaks of -12 and 8 Nm leave
                        // permissibleOverload at 12 Nm.
                        if (permissibleOverload < Math.Abs(Imax))
                        {
                            permissibleOverload = Math.Abs(Imax);
                        }
                    }

                    // Same time-weighted RMS as the induction path; a zero total time gives a
                    // non-finite result.
                    rmsTorque = (float)Math.Sqrt(rmsTorque / motorStartTime);

                    #region Select Max. Dynamic Torque
                    this.GetDynamicTorque(false, 0);
                    #endregion Select Max. Dynamic Torque
                }
                else
                {
                    // For a winder, the helper fills the peak and RMS torque through its ref
                    // parameters instead of the segment loop.
                    this.GetMotorMaxAndRMSTorqueForWinder(this.Results.Jrot, ref permissibleOverload, ref rmsTorque, ref RMSTorque, false);
                }

                #endregion Compute the magnitude of total torque and RMS torque at each node of the drive (onto the motor shaft)

                this.Results.Mmax_motor = permissibleOverload;
                this.Results.MotRmsTorque = rmsTorque;

                // Both the required speed and the peak of requiredSpeeds must lie within the catalogue
                // limits, but the error text names speed only.
                if (maxrequiredSpeed <= this.Results.Speed && Math.Abs(requiredSpeeds[Utility.MaxArray(requiredSpeeds)]) <= this.Results.Np3)
                {
                    this.ComputeMargin(this.Results, ambientDerateVal, requiredSpeeds, requiredTorques, maxrequiredSpeed, permissibleTorque);

                    // Both margins must be strictly positive, so a margin of exactly zero is
                    // rejected.
                    if (this.Results.TContMargin > 0 && this.Results.TMaxMargin > 0)
                    {                       
                        // Unlike the induction path, no thermal check is made before the current
                        // is computed.
                        this.ComputeCurrentForSelectedMotor(this.Results, this.Reduction.Results.MMax);

                        // MaxSpeed takes the signed element at the index MaxArray returns, while
                        // the speed check above compared its absolute value.
                        this.Results.MaxSpeed = requiredSpeeds[Utility.MaxArray(requiredSpeeds)];
                        this.PrepareResults();
                        this.DimState = State.Initialized;

                        // A first success, or a motor whose TypeDesignation differs from the last
                        // one, flags the air-gap values for recalculation.
                        if (this.prevMotor != null)
                        {
                            if (!this.prevMotor.Equals(this.Results.TypeDesignation))
                            {
                                this.Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;
                            }
                        }
                        else
                        {
                            this.Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;
                        }
                        // prevMotor is updated after the comparison, so the next run compares
                        // against this motor.
                        this.prevMotor = this.Results.TypeDesignation;                        
                        return ReturnType.Succeeded;
                    }
                    else
                    {
                        Designer.PushMessage(this.ID, "Error: Calculated torque margins are negative");
                        return ReturnType.Error;
                    }
                }
                else
                {
                    Designer.PushMessage(this.ID, "Error: Required speed is more than the catalog speed");
                    return ReturnType.Error;
                }
                #endregion Find maxrmstorque vs. temperature rise & tempmargin

                #endregion find tempremargin
            }
            else
            {
                // A missing selection is reported with DimState left Dirty.
                Designer.PushMessage(this.ID, "Error: Existing motor is not selected ");
                return ReturnType.Error;
            }
        }

        /// <summary>
        /// this function checks the type of the Existing motor type and sets the dimensioning.
        ///   if the required type is PMSM return true
        /// </summary>
        /// <param name="motorType">the required motor type</param>
        /// <returns></returns>
        internal override bool ChkMotor(ref MotorType motorType)
        {
            int reqType;
            
            // Any exception during the mapping returns false and leaves motorType as the caller
            // passed it.
            try
            {
                // The switch below works on the enum's integer value, so the cases depend on
                // RequiredType's numbering.
                reqType = (int)this.Requirements.RequiredType;
                // Only type 2 (PMSM) returns true here.
                switch (reqType)
                {
                    case 0:
                        motorType = MotorType.Servo;
                        return false;
                    case 1:
                        motorType = MotorType.Spindle;
                        return false;
                    case 2:
                        motorType = MotorType.PMSM;
                        return true;
                    case 3:
                        motorType = MotorType.Induction;
                        return false;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion Operations
    }
}
