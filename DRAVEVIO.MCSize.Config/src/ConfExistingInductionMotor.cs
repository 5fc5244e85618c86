/*
 * Checks an induction motor that is already chosen against the load of its reduction, instead of
 * picking one from a catalog. Calculate first makes sure the reduction is dimensioned, takes the
 * existing motor data as Results and picks the loadability family that matches the required family
 * and has a derating load curve. It then fills in the derived ratings and folds the per-segment
 * load onto the motor shaft to get peak and RMS torque. The motor is accepted only if catalog
 * speed, torque margins and the thermal check all pass; only then does DimState become
 * Initialized. ChkMotor maps the required type code to a MotorType.
 */
using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configurator Existing Induction Motor class
    /// </summary>
    internal class ConfExistingInductionMotor : ConfAbstractInductionMotor
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal ConfExistingInductionMotor() { }
        #endregion Constructors

        #region Operations
        /// <summary>
        /// Calculate Function
        /// </summary>
        /// <returns>ReturnType enum</returns>
        internal override ReturnType Calculate()
        {
            #region Variable Declairation
            string lifStr = "";
            string deratingLc = "";
            float fwpRatio;
            float[] requiredTorques = null;
            float[] requiredSpeeds = null;
            float maxSpeed;
            float rmsTorque = 0;
            float permissibleOverload = 0;
            float[] totalTorque;
            float Imax = 0;
            float permissibleTorque;
            float motorStartTime;
            string[] sIFs = new string[1];
            float ambientDerateVal;
            float[] RMSTorque = new float[1];
            #endregion Variable Declairation

            #region Selecting the required load curve
            // The reduction is calculated only when it is not already Initialized. The second
            // check catches a Calculate that returned Succeeded without leaving the reduction
            // Initialized.
            if (this.Reduction.DimState != State.Initialized)
            {
                if (this.Reduction.Calculate() != ReturnType.Succeeded)
                {
                    Designer.PushMessage(this.Reduction.ID, "Unable to dimension the Reduction");
                    return ReturnType.Error;
                }
            }

            if (this.Reduction.DimState != State.Initialized)
            {
                Designer.PushMessage(this.Reduction.ID, "Unable to dimension the Reduction");
                return ReturnType.Error;
            }

            // The total motion time becomes the divisor of the RMS torque further down.
            motorStartTime = this.Reduction.Mechanics.Motion.Results.TotalTime;
            #endregion Selecting the required load curve

            #region Size the Induction Motor
            this.setOtherRequirements();
            this.Results = this.ExistingMotor;
            // From here on, every error return leaves the motor Dirty. It becomes Initialized only
            // at the end of the fully successful path.
            this.DimState = State.Dirty;

            if (this.Results.Power <= 0)
            {
                Designer.PushMessage(this.ID, "Error: Catalog power should be greater than 0.");
                return ReturnType.Error;
            }

            // All families and load curves are unselected before matching. The loop stops at the
            // first family equal to the required InuFamily that also yields a non-empty derating
            // curve; a matching family with an empty curve is skipped.
            ConfMotor.loadability.UnselectAllInuFamilies();
            ConfMotor.loadability.UnselectAllLoadCurves();
            foreach (LoadabInuFamily item in ConfMotor.loadability.InuFamily.AllValues)
            {
                if (item.InuFamily.Equals(this.Requirements.InuFamily))
                {
                    lifStr = "existing";
                    deratingLc = Loadability.FindDeratingLC(lifStr, item.InuFamily);
                    if (!(deratingLc.Equals("")))
                    {
                        this.selectedLIF = item;
                        break;
                    }
                }               
            }

            // This Error return pushes no message.
            if (this.selectedLIF == null)
            {
                return ReturnType.Error;
            }

            //Find Fwp i.e. psi from load curve for the mentioned supply type
            fwpRatio = this.selectedLIF.GetFwp(this.Requirements.SupplyType, this.Requirements.SupplyPulse);

            #region Set results of motor
            // Rated torque MN is Power divided by Speed, scaled by Utility.THIRTYBYPI and 1000,
            // and rounded to two decimals.
            this.Results.MN = (float)Math.Round(this.Results.Power / this.Results.Speed * Utility.THIRTYBYPI * 1000f, 2);

            this.Results.LC = deratingLc;
            // Line current is Power×1000 divided by √3·Voltage·Cosfi·Efficiency/100, so Efficiency
            // is a percentage. For example, 15, 400, 0.85 and 90 give 15000 / 530.0 = 28.30.
            this.Results.Current = (float)Math.Round(this.Results.Power * 1000f / (((float)Math.Sqrt(3) * this.Results.Voltage * this.Results.Cosfi * this.Results.Efficiency / 100f)), 2);
            // Sinfi is derived from Cosfi through sin² + cos² = 1, so 0.85 gives 0.527. A Cosfi
            // above 1 yields NaN.
            this.Results.Sinfi = (float)Math.Sqrt(1 - Math.Pow(this.Results.Cosfi, 2));
            this.Results.FwpSpeed = this.Results.Speed * fwpRatio;
            // The stored class is parsed as an integer, raised by one and looked up again. A
            // non-integer value makes int.Parse throw, and Calculate has no catch for it. sIFs is
            // then reused as the out array for the cooling class lookup.
            ConfMotor.GetTempRiseClass((int.Parse(this.Results.TempRiseClass) + 1).ToString(), out sIFs);
            this.Results.TempRiseClass = sIFs[0];
            ConfMotor.GetICClassString(this.Results.Cooling, out sIFs, MotorType.Induction);
            this.Results.ICClass = sIFs[0];
            #endregion Set results of motor

            ambientDerateVal = this.Ambient.AmbientDerating("Auto", ConfMotor.colDerating);

            #region Find the tempmargin
            //Get tmax drop
            float safetyMargin;

            // Besides the local safetyMargin, this call writes the TMaxDrop field on this object.
            ConfMotor.CalculateTmaxDrop(this.Requirements.MaxMargin, this.Requirements.MinVoltage, this.Requirements.MotorVoltage, out safetyMargin, out this.TMaxDrop);
            #endregion Find the tempmargin

            #region Find maxrmstorque vs. temperature rise & tempmargin            
            maxSpeed = 0.0f;
            permissibleTorque = 0.0f;
            // The required speed and torque points, the highest required speed and the permissible
            // torque come back by ref. The RMS value set from permissibleTorque is replaced by the
            // computed RMS torque further down.
            this.GetUeserEnteredValues(this.Requirements, this.Reduction.Results, ref requiredSpeeds, ref requiredTorques, ref maxSpeed, ref permissibleTorque);
            this.Results.MotRmsTorque = permissibleTorque;

            #region Compute the magnitude of total torque and RMS torque at each node of the drive (onto the motor shaft)
            totalTorque = new float[this.Reduction.Mechanics.Motion.MotionSegmentData.GetLength(0)];
            // The reduction mechanics' IsWinder flag selects the branch; the cylinder and
            // feed-roll mechanics both set it false.
            if (this.Reduction.Mechanics.IsWinder == false)
            {
                for (int i = 0; i < this.Reduction.Mechanics.Motion.MotionSegmentData.GetLength(0); i++)
                {
                    // Each segment's torque is the load torque plus rotor inertia Jrot times the
                    // segment acceleration. Squared and weighted by segment time, it accumulates
                    // toward the RMS value. MMax with AlphaMax gives the segment peak, and the
                    // largest peak magnitude becomes permissibleOverload.
                    totalTorque[i] = this.Reduction.Results.M[i] + this.Reduction.Results.Alpharms[i] * this.Results.Jrot;
                    rmsTorque += (float)(Math.Pow(totalTorque[i], 2) * this.Reduction.Mechanics.Motion.MotionSegmentData[i].Time);
                    Imax = this.Reduction.Results.MMax[i] + this.Reduction.Results.AlphaMax[i] * this.Results.Jrot;
                    if (permissibleOverload < Math.Abs(Imax))
                    {
                        permissibleOverload = Math.Abs(Imax);
                    }
                }

                // For example, torques 10 and 20 over 1 s and 3 s, with total time 4, give √((100
                // + 1200)/4) = 18.03. A zero total time does not throw in float math; it yields
                // Infinity or NaN.
                rmsTorque = (float)Math.Sqrt(rmsTorque / motorStartTime);

                #region Select Max. Dynamic Torque
                this.GetDynamicTorque(false, 0);
                #endregion Select Max. Dynamic Torque
            }
            else
            {
                // The winder path fills the peak and RMS torque through ref parameters, using the
                // same Jrot.
                this.GetMotorMaxAndRMSTorqueForWinder(this.Results.Jrot, ref permissibleOverload, ref rmsTorque, ref RMSTorque, false);
            }

            #endregion Compute the magnitude of total torque and RMS torque at each node of the drive (onto the motor shaft)

            this.Results.Mmax_motor = permissibleOverload;
            this.Results.MotRmsTorque = rmsTorque;

            // A motor whose catalog speed is below the highest required speed is rejected.
            if (this.Results.Speed >= maxSpeed)
            {
                this.ComputeMargin(this.Results, ambientDerateVal, requiredSpeeds, requiredTorques, maxSpeed, permissibleTorque, deratingLc);

                // Both margins must be strictly positive, so a margin of exactly zero fails.
                if (this.Results.TContMargin > 0 && this.Results.TMaxMargin > 0)
                {
                    #region set motor details
                    // Air-gap values are refreshed only when the flag is set. The flag is cleared
                    // at once, so the next run skips the refresh unless the motor changes.
                    if (this.Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged)
                    {
                        this.Reduction.GetAirgapValues();
                        this.Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = false;
                    }                   

                    //Is thermally ok
                    if (this.IsThremallyOK(this.Results, deratingLc, permissibleTorque))
                    {

                        this.ComputeCurrentForSelectedMotor(this.Results, this.Reduction.Results.MMax, this.Reduction.Results.Omega); 
                        
                        this.ComputePowerLoss();
                        // MaxSpeed is the requiredSpeeds element at the index that
                        // Utility.MaxArray returns.
                        this.Results.MaxSpeed = requiredSpeeds[Utility.MaxArray(requiredSpeeds)];
                        this.PrepareResults();
                        this.DimState = State.Initialized;

                        // The changed flag is raised when there is no previous motor or when its
                        // type designation differs. prevMotor is then updated, so the next
                        // Calculate refreshes air-gap values for the new motor.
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
                        this.prevMotor = this.Results.TypeDesignation;
                        #endregion

                        return ReturnType.Succeeded;
                    }
                    else
                    {
                        Designer.PushMessage(this.ID, "Error: Calculated temperature margins are negative");
                        return ReturnType.Error;
                    }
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

            #endregion Size the Induction Motor
        }

        /// <summary>
        /// this function checks the type of the Existing motor type and sets the dimensioning.
        ///   if the required type is induction motor return true
        /// </summary>
        /// <param name="motorType">the required motor type</param>
        /// <returns></returns>
        internal override bool ChkMotor(ref MotorType motorType)
        {
            int reqType;
            
            try
            {
                // Integer values 0 to 3 map to Servo, Spindle, PMSM and Induction, and only
                // Induction returns true. Any other value leaves motorType unchanged and returns
                // false. Any exception, such as Requirements being null, also returns false.
                reqType = (int)this.Requirements.RequiredType;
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
                        return false;
                    case 3:
                        motorType = MotorType.Induction;
                        return true;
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
