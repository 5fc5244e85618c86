/*
 * Selects an induction motor for the dimensioned reduction: it queries a motor database, keeps the
 * rows whose power fits a window derived from RMS torque, and then picks one by torque margins,
 * inertia ratio and a thermal check. Calculate drives the whole path. It makes sure the Reduction
 * is dimensioned, builds SQL for the catalogue table or the user motor table, and lets
 * FillDBValues turn each accepted row into a MotorResults in colMotors. It then applies load
 * curves, margins and currents before setting Results. A BackgroundWorker goes on thermally
 * checking the motors after the chosen one, and GetCalcList waits for it before filling the grid
 * that GetCalcDef describes. SetSelectedUnit swaps Results for another row of the list that
 * Calculate built, and prevMotor tells whether air gap values need a refresh.
 */
using System.Data.OleDb;
namespace DRAVEVIO.MCSize.Config
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using DRAVEVIO.MCSize.Globals;

    /// <summary>
    /// This class is part of Configuration of MCSize. 
    /// This class includes the induction motor selection.
    /// </summary> 
    internal class ConfInductionMotor : ConfAbstractInductionMotor
    {
        /// <summary>
        /// Max inertia ratio constant.
        /// </summary>
        private const int MAXINERTIA = 50;

        /// <summary>
        /// Hashlist object for storing the motor results.
        /// </summary>
        private HashList colMotors;

        /// <summary>
        /// Flag for User Motor.
        /// </summary>
        private bool isUSRMot;

        /// <summary>
        /// To store start index.
        /// </summary>
        private int startIndex;

        /// <summary>
        /// To store RMS speed.
        /// </summary>
        private float rmsSpeed;
 
        /// <summary>
        /// To store RMS torque.
        /// </summary>
        private float rmsTorque;

        /// <summary>
        /// To initialize background worker which uses to calculate rest of the motors in back ground thread.
        /// </summary>
        private BackgroundWorker backgrogundWorker;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfInductionMotor"/> class.
        /// </summary>
        internal ConfInductionMotor() 
        {
            // Initialization
            this.colMotors = new HashList();

            // Back ground worker
            this.backgrogundWorker = new BackgroundWorker();
            // Cancellation is cooperative: CancelAsync only sets CancellationPending, which
            // ComputeRestOfMotors polls before each motor.
            this.backgrogundWorker.WorkerSupportsCancellation = true;
            // DoWork runs on a thread-pool thread and reads colMotors, so Calculate waits for the
            // worker to end before it clears or rebuilds that list.
            this.backgrogundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
        }
        
        /// <summary>
        /// Calculate method for induction motor selection based on Requirement and
        /// Mechanics received. This function also creates motor results and return
        /// a Results structure.
        /// </summary>
        /// <returns>if calculation success will return success else error.</returns>
        internal override ReturnType Calculate()
        {
            string sqlCommand;
            int motDataSize;
            float[] motTorqueRMS;
            float[] requiredSpeeds = null;
            float[] requiredTorques = null;
            float requiredMaxSpeed = 0;
            float motTorqueSum;
            float matTemp = 0;
            float maxtorquepointer = 0;
            float tempTn = 0;
            // motorFound records whether any row passed the power window; motorEqualFound records
            // whether the catalogue selection loop picked a motor, which is what starts the
            // background worker.
            bool motorFound = false;
            bool motorEqualFound = false;
            int motcounter = 0;

            float currenttemp = 0;
            float actculat;
            PersistentDB db;
            OleDbDataReader r1;
            SegmentData[] motMeasurements;
            float ratio = 1.0f;
            float actTime;
            float[] winderTorque = new float[1];
            // These two flags only choose which error message is shown when no catalogue motor
            // ends up selected.
            bool isMotEqualsRefl = false; // If multi motor available 
            bool isMotsLessTnRed = false;
            string tabelName = string.Empty; // To store the user motor/and normal motor name
            string strConfigSQL = string.Empty; // To store the SQL query.
             
            // Reduction.Calculate runs only when the Reduction is not already DimOK, because of
            // short-circuit evaluation; a failing result aborts motor selection with a message.
            if (Reduction.DimState != State.DimOK && Reduction.Calculate() != ReturnType.Success)
            {
                Designer.PushMessage(Reduction.ID, "Unable to dimension the Reduction");
                return ReturnType.Error;
            }

            // Checked again because Reduction.Calculate can return Success and still leave
            // DimState other than DimOK; everything below reads the Reduction results.
            if (Reduction.DimState != State.DimOK)
            {
                Designer.PushMessage(Reduction.ID, "Unable to dimension the Reduction");
                return ReturnType.Error;
            }

            // Total cycle time is the denominator of the time-weighted RMS torque average computed
            // for each motor row.
            actTime = Reduction.Mechanics.Motion.Results.TotalTime;
            // A ratio of 0 later switches the inertia rule off; any other value is the upper bound
            // that reflected inertia divided by motor Jrot must stay under.
            ratio = ConfMotor.GetInertiaRatio(this.Requirements.JRatio);

            // Reset before any real work, so every early error return leaves the state empty
            // rather than a stale DimOK.
            this.DimState = State.EmptyDim;

            // The background worker reads the motor list, so it is stopped before the list is rebuilt.
            if (this.backgrogundWorker != null && this.backgrogundWorker.IsBusy)
            {
                // CancelAsync only asks the worker to stop; the loop pumps Windows messages until
                // the worker has really ended, so the list is not cleared while the worker reads
                // it.
                this.backgrogundWorker.CancelAsync();
                while (this.backgrogundWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            // Each call starts from an empty list; FillDBValues appends accepted rows in reader
            // order, so list positions follow the query's ORDER BY.
            this.colMotors.Clear();
            this.Results = null;

            this.setOtherRequirements();
            // Segment data supplies the time of each segment for the RMS average, and its length
            // sets the size of the torque array built for each row.
            motMeasurements = Reduction.Mechanics.Motion.MotionSegmentData;

            // Cancel pending worker
            if (this.backgrogundWorker != null && this.backgrogundWorker.IsBusy)
            {
                this.backgrogundWorker.CancelAsync();
            }

            // The user motor type reads the UserMotors table through Utility.perUserMotor; every
            // other type reads Motors through Utility.perInductionMotor. isUSRMot also changes
            // which columns FillDBValues reads.
            if ((int)this.Requirements.RequiredType == (int)MotorType.UMR_IM)
            {
                this.isUSRMot = true;
                tabelName = "UserMotors";
                db = Utility.perUserMotor;
            }
            else
            {
                this.isUSRMot = false;
                tabelName = "Motors";
                db = Utility.perInductionMotor;
            }

            // Only the catalogue database is checked for null here; for user motors db is used as
            // it comes.
            if (!this.isUSRMot && db == null)
            {
                Designer.PushMessage(this.ID, "Error: Motsize is not installed, Induction motor database is extraced from Motsize. To dimension induction motor install Motsize componenet and try again");
                return ReturnType.Error;
            }

            // Initilialzing variables
            float motVoltage = GetVoltage(this.Requirements.MotorVoltage, this.Requirements.MotorFreq); // For V to V conversion. Based on motor voltage and frequency.

            // Compute the Max/Min torque drop value 
            ConfMotor.CalculateTmaxDrop(this.Requirements.MaxMargin, this.Requirements.MinVoltage, this.Requirements.MotorVoltage, out maxtorquepointer, out this.TMaxDrop);

            // rmsSpeed and rmsTorque are fields because ComputeRestOfMotors, on the worker thread,
            // reads rmsTorque after this method has returned.
            this.rmsSpeed = 0; // Initialize
            this.rmsTorque = 0;

            // Get RMS speed and torque entered by the user or computed.
            this.GetUeserEnteredValues(this.Requirements, Reduction.Results, ref requiredSpeeds, ref requiredTorques, ref this.rmsSpeed, ref this.rmsTorque);

            actculat = 0;

            // Compute the min and max power.
            for (int i = 0; i < requiredSpeeds.Length; i++)
            {
                if (currenttemp < Math.Abs(requiredSpeeds[i] * requiredTorques[i]))
                {
                    actculat = Math.Abs(requiredSpeeds[i] * requiredTorques[i]);
                }
            }

            if (currenttemp < this.rmsSpeed * this.rmsTorque)
            {
                actculat = this.rmsSpeed * this.rmsTorque;
            }

            // The power is converted with Utility.THIRTYBYPI and divided by 1000, and currenttemp
            // becomes 50 times the result; the pair bounds RtdPower in the user motor query. For
            // example, a converted value of 2 gives the window 2 to 100.
            actculat /= Utility.THIRTYBYPI;
            actculat /= 1000;
            currenttemp = actculat * 50;
            
            // Find the max speed.
            requiredMaxSpeed = requiredSpeeds[Utility.MaxArray(requiredSpeeds)];
            // The required max speed is the magnitude of the element that Utility.MaxArray picks,
            // raised to rmsSpeed if that is larger. For example, 1200 with an rmsSpeed of 900
            // gives 1200. It feeds the max speed and rated speed filters.
            requiredMaxSpeed = Utility.Max(Math.Abs(requiredMaxSpeed), this.rmsSpeed);

            // Framing SQL part for Motors which are in Motsize database.
            sqlCommand = ConfMotor.FormCommonSQL(this.Requirements.RequiredType, this.Requirements.Family, this.Requirements.ICClass, this.Requirements.Size, this.Requirements.Feedback, this.Requirements.PoleNo, string.Empty, 0, string.Empty);

            // if not user motor
            if (!this.isUSRMot)
            {
                // Catalogue rows are limited to two MotorRangeID values before the common filters
                // from ConfMotor.FormCommonSQL are appended.
                string netWorkType = string.Format("( MotorRangeID={0} OR MotorRangeID={1} )", 20, 17);
                strConfigSQL = string.Format("SELECT DISTINCT Typedesignation, * FROM {0} Where {1}", tabelName, netWorkType);

                strConfigSQL += string.Format(" AND {0}", sqlCommand);
                // Adds the frame material and frame size condition only for IC class "1"; for
                // other classes the appended text is empty.
                strConfigSQL += this.GetFrameMaterialQuery(this.Requirements.ICClass);

                // Speed factor rule for windings according to cat no speed rule 
                strConfigSQL += this.GetMaxSpeedRuleQuery(requiredMaxSpeed, true);

                // Keeps only motors whose rated speed divided by the required max speed exceeds
                // the expression 1/4.
                strConfigSQL += string.Format(" AND (RtdSpeed / {0} )>1/4", requiredMaxSpeed);

                // Query for motor frequency.
                strConfigSQL += string.Format(" AND Frequency={0}", this.Requirements.MotorFreq);

                // Catalogue RtdVolt is compared as quoted text, which matches FillDBValues reading
                // it with GetString and parsing it; the user motor query compares it as a number.
                strConfigSQL += string.Format(" AND RtdVolt='{0}'", motVoltage);
 
                // With ascending rated power, the selection loops, which take the first motor that
                // passes, prefer the smallest rated power.
                strConfigSQL += " ORDER BY RtdPower, IECH, Poles, Family DESC;";
            }
            else
            {
                // Framing SQL for user motors.
                strConfigSQL = string.Format("SELECT DISTINCT Typedesignation, * FROM [{0}] WHERE", tabelName);

                // adding condition for other requirements.
                if (!sqlCommand.Equals(string.Empty))
                {
                    // FormCommonSQL may return an empty string, so the power clause is written
                    // with or without a leading AND to keep the WHERE clause valid.
                    strConfigSQL += sqlCommand;
                }

                // Check for min and max power.
                if (!sqlCommand.Equals(string.Empty))
                {
                    strConfigSQL += string.Format(" AND (RtdPower Between {0} And {1})", actculat, currenttemp);
                }
                else
                {
                    strConfigSQL += string.Format(" (RtdPower Between {0} And {1})", actculat, currenttemp);
                }

                strConfigSQL += string.Format(" And MaxSpeed >= {0}", requiredMaxSpeed);

                strConfigSQL += string.Format(" AND (RtdSpeed / {0} )>1/4", requiredMaxSpeed);

                // Adding here to ignore the repeatition of motor type designations with different polenumbers.
                if (this.Requirements.ReqSelection == 1)
                {
                    // Single quotes in the requested type designation and PU are doubled so the
                    // values stay inside their SQL string literals; an empty value adds no
                    // condition.
                    strConfigSQL += string.IsNullOrEmpty(this.Requirements.ReqTypeDes) ? string.Empty : string.Format(" AND TypeDesignation = '{0}'", this.Requirements.ReqTypeDes.Replace("'", "''"));
                    strConfigSQL += string.IsNullOrEmpty(this.Requirements.ReqPu) ? string.Empty : string.Format(" AND PU = '{0}'", this.Requirements.ReqPu.Replace("'", "''"));
                }

                // Voltage code
                strConfigSQL += string.Format(" AND RtdVolt={0}", motVoltage);
                strConfigSQL += " ORDER BY RtdPower, Poles;";
            }

            strConfigSQL = Utility.CheckSQL(strConfigSQL);
            r1 = db.ExecuteSQL(strConfigSQL);
            // One RMS torque entry per motion segment; each segment's time weights its squared
            // torque below.
            motDataSize = motMeasurements.Length;
            double rtdpwr;
            if (r1 != null)
            {
                int i;
                if (r1.HasRows)
                {
                    while (r1.Read())
                    {
                        motTorqueRMS = new float[motDataSize];
                        motTorqueSum = 0;
                        tempTn = 0;
                        // Rows with a null Jrot are skipped entirely, because the torque in each
                        // segment depends on the motor's own rotor inertia.
                        if (!r1.IsDBNull(r1.GetOrdinal("Jrot")))
                        {
                            double motJrot = r1.GetFloat(r1.GetOrdinal("Jrot"));

                            // Common code for other motors and motsize motors 
                            if (!Reduction.Mechanics.IsWinder)
                            {
                                for (i = 0; i < motDataSize; i++)
                                {
                                    // Segment motor torque is the reduction torque plus the
                                    // segment acceleration times the motor Jrot. The squares are
                                    // weighted by segment time, and the largest magnitude of the
                                    // max-torque variant is kept in tempTn.
                                    motTorqueRMS[i] = Reduction.Results.M[i] + (Reduction.Results.Alpharms[i] * (float)motJrot);
                                    motTorqueSum = motTorqueSum + (float)Math.Pow(motTorqueRMS[i], 2) * motMeasurements[i].Time;
                                    matTemp = Reduction.Results.MMax[i] + (Reduction.Results.AlphaMax[i] * (float)motJrot);
                                    if (tempTn < Math.Abs(matTemp))
                                    {
                                        tempTn = Math.Abs(matTemp);
                                    }
                                }

                                // Time-weighted RMS. For example, with 10 Nm for 1 s and 20 Nm for
                                // 3 s, and TotalTime 4 s, the sum is 100 + 1200 = 1300, 1300 / 4 =
                                // 325, and the RMS torque is about 18.03 Nm.
                                motTorqueSum = (float)Math.Sqrt(motTorqueSum / actTime);
                            }
                            else // For winders
                            {
                                // For winders the shared helper fills both the peak torque and the
                                // RMS torque from the given Jrot, instead of the segment loop.
                                this.GetMotorMaxAndRMSTorqueForWinder((float)motJrot, ref tempTn, ref motTorqueSum, ref winderTorque, false);
                            }

                            // Compare the max and RMS torque.
                            float minTn = motTorqueSum * Reduction.Results.RedSpeed[0] / Utility.THIRTYBYPI / 1000f;
                            // minTn holds a power: RMS torque times the first reduction speed,
                            // converted with Utility.THIRTYBYPI and divided by 1000. It is raised
                            // to Reduction.Results.RmsPower when that is larger.
                            if (Reduction.Results.RmsPower > minTn)
                            {
                                minTn = Reduction.Results.RmsPower;
                            }

                            float minPower;
                            // Temperature rise class "2" lowers the acceptance floor by 10
                            // percent. For a minTn of 10 the floor is 9 and the ceiling 500, so a
                            // rated power of 9.5 passes only with class "2".
                            if (this.Requirements.TempRiseClass.Equals("2"))
                            {
                                minPower = minTn * 0.9f;
                            }
                            else
                            {
                                minPower = minTn;
                            }

                            float maxTn = 50 * minTn;
                            rtdpwr = r1.GetFloat(r1.GetOrdinal("RtdPower"));
                            // A row qualifies when its rated power is strictly above the floor and
                            // at most 50 times minTn; the computed RMS and peak torque go with it
                            // into its MotorResults.
                            if (rtdpwr > minPower && rtdpwr <= maxTn)
                            {
                                this.FillDBValues(r1, motTorqueSum, tempTn);
                                motorFound = true;
                            }
                        }
                    }

                    // Rows came back but none passed the power window; colMotors stays empty, so
                    // the generic empty-list error below is pushed as well.
                    if (!motorFound)
                    {
                        Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because Power/Torque requirements are too high for all motors.");
                    }

                    r1.Close();
                }
                else
                {
                    // No row matched the full query, so a second query with only the max speed
                    // rule tells whether speed alone rules out every motor.
                    motorFound = false;
                    r1.Close();
                    if (!isUSRMot)
                    {
                        // With an empty condition the text ends in "Where ", and the speed rule
                        // written without AND completes the clause.
                        strConfigSQL = string.Format("SELECT DISTINCT Typedesignation, * FROM {0} Where {1}", tabelName, string.Empty);
                        strConfigSQL += this.GetMaxSpeedRuleQuery(requiredMaxSpeed, false);
                    }
                    else
                    {
                        //Framing SQL for user motors.
                        strConfigSQL = strConfigSQL = string.Format("SELECT DISTINCT Typedesignation, * FROM [{0}] WHERE", tabelName);

                        strConfigSQL += string.Format(" MaxSpeed >= {0}", requiredMaxSpeed);
                    }

                    strConfigSQL = Utility.CheckSQL(strConfigSQL);
                    r1 = db.ExecuteSQL(strConfigSQL);

                    if (r1 != null && !r1.HasRows)
                    {
                        // When rmsSpeed equals the required max speed, the RMS speed set that
                        // limit, so the message names rms speeds.
                        if (this.rmsSpeed == requiredMaxSpeed)
                        {
                            Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because rms speeds are too high for all motors.");
                        }
                        else
                        {
                            Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because Max speeds are too high for all motors.");
                        }

                        r1.Close();
                    }
                    else if (r1 != null)
                    {
                        r1.Close();
                    }
               }

                // The connection is closed as soon as reading ends, before any of the loadability
                // work.
                db.CloseConnection();
                // An empty list means no row was returned or none passed; the message depends on
                // whether a specific motor was requested (ReqSelection 1).
                if (((System.Collections.Specialized.NameObjectCollectionBase)this.colMotors).Count < 1)
                {
                    if (this.Requirements.ReqSelection == 1)
                    {
                        Designer.PushMessage(this.ID, "Error: Load not applicapable on selected motor. Motor dimensioning will be lost.");
                    }
                    else
                    {
                        Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because there is no motor which meets the requirements.");
                    }

                    return ReturnType.Error;
                }

                // Loadability selections are shared through ConfMotor.loadability, so they are
                // cleared and rebuilt from this motor's InuFamily requirement on every call.
                ConfMotor.loadability.UnselectAllInuFamilies();
                ConfMotor.loadability.UnselectAllLoadCurves();

                // Setup InuFamily Switches
                foreach (LoadabInuFamily inuFamily in ConfMotor.loadability.InuFamily.AllValues)
                {
                    if (inuFamily.InuFamily.Equals(this.Requirements.InuFamily))
                    {
                        inuFamily.Selected = true;
                    }
                }

                int numLCs = 0;
                foreach (LoadabInuFamily inuFamily in ConfMotor.loadability.InuFamily.AllValues)
                {
                    if (inuFamily.Selected)
                    {
                        numLCs++;
                        // Load curves are marked when their InuFamily matches the requested one;
                        // curves without a family are skipped.
                        foreach (LoadabLoadCurve loadCurve in ConfMotor.loadability.LoadCurves.AllValues)
                        {
                            if (loadCurve.InuFamily != null && loadCurve.InuFamily.InuFamily.Equals(this.Requirements.InuFamily))
                            {
                                loadCurve.Selected = true;
                            }
                        }
                    }
                }

                // Get the selected InuFamily.
                foreach (LoadabInuFamily inuFamily in ConfMotor.loadability.InuFamily.AllValues)
                {
                    if (inuFamily.Selected)
                    {
                        // The first selected family becomes selectedLIF, which supplies fwp and
                        // the family used in the derating curve lookups below.
                        this.selectedLIF = inuFamily;
                        break;
                    }
                }

                if (this.selectedLIF == null)
                {
                    Designer.PushMessage(this.ID, "Info: The selected motor family is not acceptable for Motion controlled drive.");
                    return ReturnType.Error;
                }

                // fwp depends on the supply type and pulse number, and it scales each motor's
                // rated speed into FwpSpeed.
                float fwp = this.selectedLIF.GetFwp(this.Requirements.SupplyType, this.Requirements.SupplyPulse);
                // The ambient factor uses the "Auto" setting with ConfMotor's derating table and
                // is passed to ComputeMargin for every motor.
                float AmbFactor = this.Ambient.AmbientDerating("Auto", ConfMotor.colDerating);

                if (!Reduction.Mechanics.IsWinder)
                {
                    // Dynamic torque is prepared here for non-winder drives only; winders had
                    // their torques set for each row earlier.
                    this.GetDynamicTorque(false, 0);
                }

                foreach (MotorResults motres in this.colMotors.AllValues)
                {
                    // Calculate common fields for Motsize and user motors.
                    motres.FwpSpeed = (float)motres.Speed * fwp;
                    // MaxSpeed takes the element chosen by Utility.MaxArray as it is, without the
                    // absolute value or rmsSpeed used for filtering.
                    motres.MaxSpeed = requiredSpeeds[Utility.MaxArray(requiredSpeeds)];

                    string drLoadCurve;

                    // Find derating curve for both motsize and user motors.
                    if (!this.isUSRMot)
                    {
                        // Get the Loadability curve from Motsize.
                        drLoadCurve = Loadability.FindDeratingLC(motres.Family, selectedLIF.InuFamily);

                        // For catalogue motors the derating curve comes from the motor family; an
                        // empty result keeps the LC already on the record.
                        if (!drLoadCurve.Equals(string.Empty))
                        {
                            motres.LC = drLoadCurve;
                        }
                    }
                    else
                    {
                        // For User motor with its own loadcurve comes compare with each inu family derating table as of now decided to use it.
                        drLoadCurve = Loadability.FindDeratingLC(motres.LC, selectedLIF.InuFamily);
                        // User motors look up the curve by their own load curve name, and the
                        // result replaces LC even when it is empty.
                        motres.LC = drLoadCurve;
                    }

                    // ComputeMargin fills the margins that the selection loops read, working from
                    // the speed and torque points, the RMS pair, the ambient factor and the chosen
                    // curve.
                    this.ComputeMargin(motres, AmbFactor, requiredSpeeds, requiredTorques, this.rmsSpeed, this.rmsTorque, drLoadCurve);
                }

                if (this.Requirements.RequiredType != MotorType.UMR_IM) // Motsize motors
                {
                    // Find the suitable motor.
                    // Check if root finders are changed and again get fresh air gap values
                    if (Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged)
                    {
                        // Air gap values are refreshed once when flagged, and the flag is cleared
                        // so later passes skip the refresh until a motor is chosen again.
                        Reduction.GetAirgapValues();
                        Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = false;
                    }

                    // For Motsize motors
                    foreach (MotorResults motres in this.colMotors.AllValues)
                    {
                        // motcounter counts from 1, so startIndex ends up one past the chosen
                        // motor's position and the worker resumes with the next motor.
                        motcounter++;
                        // Catalogue motors need strictly positive continuous and max torque
                        // margins; isMotEqualsRefl records that at least one motor got this far.
                        if (motres.TContMargin > 0 && motres.TMaxMargin > 0)
                        {
                            isMotEqualsRefl = true;
                            // Inertia rule: a ratio of 0 disables it; otherwise reflected inertia
                            // divided by Jrot must be below the ratio. With ratio 10, ReflInertia
                            // 0.5 and Jrot 0.1 the value is 5, so the motor passes.
                            // isMotsLessTnRed records that some motor passed.
                            if ((ratio != 0 && motres.Jrot != 0 && ratio > (Reduction.Results.ReflInertia / motres.Jrot))
                                || ratio == 0)
                            {
                                isMotsLessTnRed = true;
                                // With a requested motor (ReqSelection 1), the thermal check
                                // decides whether it becomes Results; startIndex is set only on
                                // this path.
                                if (this.Requirements.ReqSelection == 1)
                                {
                                    if (!motres.TypeDesignation.Equals(this.Requirements.ReqTypeDes))
                                    {
                                        break;
                                    }

                                    // Check the thermal is OK.
                                    if (!this.IsThremallyOK(motres, motres.LC, rmsTorque))
                                    {
                                        continue;
                                    }

                                    // Assign results.
                                    this.Results = motres;
                                    this.startIndex = motcounter;
                                    motorEqualFound = true;
                                    break;
                                }

                                // Check the thermal is OK.
                                if (this.IsThremallyOK(motres, motres.LC, rmsTorque))
                                {
                                    // assign results and break
                                    this.Results = motres;
                                    // The first motor in power order that passes the margins, the
                                    // inertia rule and the thermal check is chosen;
                                    // motorEqualFound then lets the worker check the rest.
                                    motorEqualFound = true;
                                    break;
                                }
                            }
                        }
                    } // endof for
                }
                else
                {
                    // user defined Motors
                    foreach (MotorResults motres in this.colMotors.AllValues)
                    {
                        // User motors accept zero margins and get no inertia rule or thermal
                        // check; with ReqSelection 1 only the requested type designation is taken.
                        if (motres.TContMargin >= 0f && motres.TMaxMargin >= 0f)
                        {
                            if (this.Requirements.ReqSelection == 1)
                            {
                                if (!motres.TypeDesignation.Equals(this.Requirements.ReqTypeDes))
                                {
                                    continue;
                                }
                                else
                                {
                                    this.Results = motres;
                                    break;
                                }
                            }
                            else
                            {
                                this.Results = motres;
                                break;
                            }
                        }
                    }
                }

                // ReqSelection 2 then overrides the choice with the listed motor whose type
                // designation, and PU when one is given, match the request, whatever its margins.
                if (this.Requirements.ReqSelection == 2)
                {
                    if (this.Requirements.ReqTypeDes != "")
                    {
                        foreach (MotorResults motres in this.colMotors.AllValues)
                        {
                            if (this.Requirements.ReqPu != "")
                            {
                                if (motres.TypeDesignation == this.Requirements.ReqTypeDes && motres.PU == this.Requirements.ReqPu)
                                {
                                    this.Results = motres;
                                    break;
                                }
                            }
                            else
                            {
                                 if (motres.TypeDesignation == this.Requirements.ReqTypeDes)
                                {
                                    this.Results = motres;
                                    break;
                                }
                            }                           
                        }
                    }
                }

                // Currents are computed for every listed motor: winders use the winder air gap
                // torque and speed arrays, other drives the reduction max torque and Omega arrays.
                if (!Reduction.Mechanics.IsWinder)
                {
                    this.ComputeCurrentForAllMotor(rmsTorque, this.rmsSpeed, Reduction.Results.MMax, Reduction.Results.Omega);
                }
                else
                {
                    this.ComputeCurrentForAllMotor(rmsTorque, this.rmsSpeed, Reduction.Results.WinderAirGapM, Reduction.Results.WinderAirGapOmega);
                }

                // Run the back ground worker.
                if(motorEqualFound)
                {
                    if (this.backgrogundWorker.IsBusy)
                    {
                        this.backgrogundWorker.CancelAsync();
                    }

                    // The worker runs only when the catalogue selection loop chose a motor, and it
                    // thermally checks the motors from startIndex on.
                    this.backgrogundWorker.RunWorkerAsync();
                }

                if (this.Results != null)
                {
                    // Compute the current for selected motor.
                    this.ComputeCurrentForSelectedMotor(this.Results, Reduction.Results.MMax, Reduction.Results.Omega);

                    // compute the power loss
                    this.ComputePowerLoss();
                    // PrepareResults runs after current and power loss are computed for Results,
                    // and DimOK is set only once all of them are done.
                    this.PrepareResults();
                    this.DimState = State.DimOK;

                    // Update the flag
                    Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;

                    // This is for change in reduction to get fresh air gap values
                    this.prevMotor = this.Results.TypeDesignation;

                    // prevMotor now names this motor, so SetSelectedUnit can tell whether a manual
                    // pick changes the motor and needs fresh air gap values.
                    return ReturnType.Success;
                }
                else
                {
                    // The message follows the furthest stage any motor reached: margins passed but
                    // the inertia rule failed, the inertia rule passed but the thermal check
                    // failed, or nothing passed.
                    if (isMotEqualsRefl)
                    {
                        if (!isMotsLessTnRed)
                        {
                            Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because Max inertia rule prevents the motor selection.");
                        }
                        else
                        {
                            Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because motors have negative Thermal margin");
                        }
                    }
                    else if (this.Requirements.ReqSelection == 1)
                    {
                        Designer.PushMessage(this.ID, "Error: Load not applicapable on selected motor. Motor dimensioning will be lost.");
                    }
                    else
                    {
                        Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because there is no motor which meets the requirements.");
                    }

                    return ReturnType.Error;
                }
            }

            // Reached only when the database returned no reader at all.
            if (this.Requirements.ReqSelection == 1)
            {
                Designer.PushMessage(this.ID, "Error: Load not applicapable on selected motor. Motor dimensioning will be lost.");
            }
            else
            {
                Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because there is no motor which meets the requirements.");
            }

            db.CloseConnection();
            return ReturnType.Error;
        }
        
        /// <summary>
        /// This check the motor request and returns if the motor is user motor then returns the type.
        /// </summary>
        /// <param name="motorType">holds motor type.</param>
        /// <returns>return true or false based on the motor type.</returns>
        internal override bool ChkMotor(ref MotorType motorType)
        {
            int motreq;
            bool selMot;
            
            try
            {
                // Returns true only for S3IM and UMR_IM. motorType is written for the six listed
                // types and left unchanged for any other value, and an exception also gives false.
                motreq = (int)this.Requirements.RequiredType;
                switch (motreq)
                {
                    case (int)MotorType.S1IM:
                        {
                            motorType = MotorType.S1IM;
                            selMot = false;
                            break;
                        }

                    case (int)MotorType.S3IM:
                        {
                            motorType = MotorType.S3IM;
                            selMot = true;
                            break;
                        }

                    case (int)MotorType.S5IM:
                        {
                            motorType = MotorType.S5IM;
                            selMot = false;
                            break;
                        }

                    case (int)MotorType.S8IM:
                        {
                            motorType = MotorType.S8IM;
                            selMot = false;
                            break;
                        }

                    case (int)MotorType.S9IM:
                        {
                            motorType = MotorType.S9IM;
                            selMot = false;
                            break;
                        }

                    case (int)MotorType.UMR_IM:
                        {
                            motorType = MotorType.UMR_IM; // User motor
                            selMot = true;
                            break;
                        }

                    default:
                        {
                            selMot = false;
                            break;
                        }
                }
            }
            catch (Exception)
            {
                selMot = false;
            }

            return selMot;
        }

        /// <summary>
        /// To get the definition for calculation list.
        /// </summary>
        /// <param name="calcDef">definition parameters.</param>
        /// <returns>if success will return success else error.</returns>
        internal override ReturnType GetCalcDef(out string[,] calcDef)
        {
            calcDef = null;
            // Row 0 holds the column headings and row 1 their units. The 15 columns follow the
            // order used in GetCalcList.
            calcDef = new string[2, 15];

            // Index is the list position that SetSelectedUnit parses back; # is the row's offset
            // from the chosen motor.
            calcDef[0, 0] = "Index";
            calcDef[0, 1] = "#";
            calcDef[0, 2] = "Type designation";
            calcDef[0, 3] = "Power [kW]";
            calcDef[0, 4] = "Poles";
            calcDef[0, 5] = "Speed [rpm]";
            calcDef[0, 6] = "In [A]";
            calcDef[0, 7] = "Tn [Nm]";
            calcDef[0, 8] = "Tmax/Tn";
            calcDef[0, 9] = "Tcont margin";
            calcDef[0, 10] = "Tmax margin";
            calcDef[0, 11] = "Inertia ratio";
            calcDef[0, 12] = "Icont [A]";
            calcDef[0, 13] = "Imax [A]";
            calcDef[0, 14] = "Thermal margin";

            calcDef[1, 0] = "";
            calcDef[1, 1] = "";
            calcDef[1, 2] = "";
            calcDef[1, 3] = "[kW]";
            calcDef[1, 4] = "";
            calcDef[1, 5] = "[rpm]";
            calcDef[1, 6] = "[A]";
            calcDef[1, 7] = "[Nm]";
            calcDef[1, 8] = "";
            // The margin columns list percent as their unit, and GetCalcList also appends a
            // percent sign to their values.
            calcDef[1, 9] = "[%]";
            calcDef[1, 10] = "[%]";
            calcDef[1, 11] = "";
            calcDef[1, 12] = "[A]";
            calcDef[1, 13] = "[A]";
            calcDef[1, 14] = "[%]";
            return ReturnType.Success;
        }

        /// <summary>
        /// To select the motor at the selected index.
        /// </summary>
        /// <param name="selectedIndex">gets the selected index.</param>
        /// <returns>if operation success will return success else error.</returns>
        internal override ReturnType SetSelectedUnit(string[,] selectedIndex)
        {
            int k = 0;
            int index = -1;

            // Only element [0, 0] is used; it must parse as an integer, in the form GetCalcList
            // writes into column 0.
            index = int.Parse(selectedIndex[0, 0]);

            // When the index lies within the list, the loop stops with k equal to it, so the entry
            // at that position becomes Results.
            for (k = 0; k < this.colMotors.AllValues.Length; k++)
            {
                if (k == index)
                {
                    break;
                }
            }

            DictionaryEntry entry = this.colMotors[k];

            this.Results = (MotorResults)entry.Value;

            // Current is recomputed for the newly chosen motor from the reduction max torque and
            // Omega arrays.
            this.ComputeCurrentForSelectedMotor(this.Results, Reduction.Results.MMax, Reduction.Results.Omega);

            if (this.Results != null)
            {
                // DimEdited marks a manual choice, as opposed to the DimOK that Calculate sets.
                this.DimState = State.DimEdited;
                if (this.prevMotor != null)
                {
                    // Air gap values are flagged for refresh when no motor was recorded before or
                    // when the type designation changed.
                    if (!this.prevMotor.Equals(this.Results.TypeDesignation))
                    {
                        Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;
                    }
                }
                else
                {
                    Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;
                }

                this.prevMotor = this.Results.TypeDesignation;
            }

            // PrepareResults runs on every call and the method returns Success.
            this.PrepareResults();
            return ReturnType.Success;
        }

        /// <summary>
        /// This function gets the voltage based on frequency and motor voltage.
        /// V to V conversion. 60 Hz to 50 Hz means 460 to 400 V conversion.
        /// </summary>
        /// <param name="motVoltage">Holds the motor voltage.</param>
        /// <param name="motFreq">Holds the motor frequency.</param>
        /// <returns>Returns voltage after converiosn.</returns>
        private static float GetVoltage(float motVoltage, float motFreq)
        {
            // At 50 Hz the voltage passes unchanged. At other frequencies 480 maps to 460 and 240
            // to 230, and any other voltage is returned as it is; for example, 480 at 60 Hz gives
            // 460.
            if (motFreq == 50)
            {
                return motVoltage;
            }

            if (motVoltage == 480)
            {
                return 460;
            }

            if (motVoltage == 240)
            {
                return 230;
            }

            return motVoltage;
        }

        /// <summary>
        /// To Get the voltage code based on the supply voltage and frequncy.
        /// Based on the code we need to select the induction as per Motsize file requirement.
        /// </summary>
        /// <param name="freq">Holds the the motor Frequency.</param>
        /// <param name="voltage">Holds the voltage.</param>
        /// <returns>Returns the Voltage Codes eg., A,B,F.</returns>
        private string GetVoltCode(float freq, float voltage)
        {
            string sqlCommand = "";
            string codes = "";
            OleDbDataReader r1;

            // Sql for voltage Code Query
            sqlCommand += "SELECT DISTINCTROW VoltCode FROM [VoltCodesAll] WHERE (" + voltage + " BETWEEN Umin AND Umax AND ";
            // Matches codes whose Umin to Umax range contains the voltage, limited to LV, 1-Speed
            // and IEC rows at the given frequency.
            sqlCommand += "VoltageArea = 'LV' AND VoltRange = '1-Speed' AND Standard = 'IEC') AND Frequency=" + freq;

            sqlCommand = Utility.CheckSQL(sqlCommand);
            r1 = Utility.perInductionMotor.ExecuteSQL(sqlCommand);
            if (r1 != null)
            {
                while (r1.Read())
                {
                    // Codes are appended with no separator, so GetStdWindingsQuery treats each
                    // character as one code.
                    codes += r1.GetString(r1.GetOrdinal("VoltCode"));
                }

                r1.Close();
            }

            // The catalogue connection is closed after reading, also when no reader came back.
            Utility.perInductionMotor.CloseConnection();
            return codes;
        }

        /// <summary>
        /// To Get the Winding query.
        /// </summary>
        /// <param name="svoltageCodes">Voltage code.</param>
        /// <returns>returns query.</returns>
        private string GetStdWindingsQuery(string svoltageCodes)
        {
            string query = string.Empty;

            // Each character adds a LIKE term and the list ends with Stdwinding = 'X'. For "AB"
            // the result is " AND ( Stdwinding LIKE '%A%' OR Stdwinding LIKE '%B%' OR  Stdwinding
            // = 'X' )". Empty or null input keeps only the 'X' test.
            if (!string.IsNullOrEmpty(svoltageCodes))
            {
                for (int i = 0; i < svoltageCodes.Length; i++)
                {
                    query += string.Format("Stdwinding LIKE '%{0}%' OR ", svoltageCodes[i]);
                }

                query = string.Format(" AND ( {0} Stdwinding = 'X' )", query);
            }
            else
            {
                query = " AND Stdwinding = 'X'";
            }

            return query;
        }
 
        /// <summary>
        /// To get Frame material query.
        /// </summary>
        /// <param name="ICClass">motor IC Class.</param>
        /// <returns>returns query.</returns>
        private string GetFrameMaterialQuery(string ICClass)
        {
            string query = string.Empty;
            // Only IC class "1" adds a frame condition; any other class returns an empty string.
            if (ICClass.Equals("1"))
            {
                int almin = -1;
                int casti = -1;

                try
                {
                    // The frame material IDs are read by reflection from the locale parameter
                    // object's FrameMaterial property and its GetSpecificationIDBasedOnValue
                    // method.
                    object frameMaterialobj = Module.Designer.localeParameter.GetProperty("FrameMaterial").GetValue(Module.Designer.localeParameter, null);
                    if (frameMaterialobj != null)
                    {
                        var methodClass = frameMaterialobj.GetType().GetMethod("GetSpecificationIDBasedOnValue");
                        if (methodClass != null)
                        {
                            almin = (int)methodClass.Invoke(frameMaterialobj, new object[] { "Aluminum" });
                            casti = (int)methodClass.Invoke(frameMaterialobj, new object[] { "Cast iron" });
                        }
                    }
                    else
                    {
                        // A null property value or any exception falls back to IDs 2 and 3; a
                        // missing method leaves both IDs at -1.
                        almin = 2;
                        casti = 3;
                    }
                }
                catch (Exception)
                {
                    almin = 2;
                    casti = 3;
                }

                // The filter is added when either ID was resolved: aluminium frames need IECH of
                // 112 or more, and cast iron frames IECH of 160 or more.
                if (almin != -1 || casti != -1)
                {
                    query += string.Format(" AND ((FrameMaterialID = {0} AND IECH >= 112) OR (FrameMaterialID = {1} AND IECH >= 160))", almin, casti);
                }
            }

            return query; 
        }
 
        /// <summary>
        /// To get the max speed rule query based on Cat no.
        /// </summary>
        /// <param name="maxspeed">Holds the maxspeed.</param>
        /// <param name="isWithAnd">Flag for 'And' is available.</param>
        /// <returns>Query for based on speed factor.</returns>
        private string GetMaxSpeedRuleQuery(float maxspeed, bool isWithAnd)
        {
            string query = string.Empty;
            // Rule "1" filters on the MaxSpeed2 column and any other rule on MaxSpeed;
            // FillDBValues reads the same column into CatMaxSpeed. isWithAnd adds a leading AND
            // when the clause follows another condition.
            switch (this.Requirements.MaxSpeedRule)
            {
                case "1":
                    query = string.Format(isWithAnd ? " And MaxSpeed2 >= {0}" : " MaxSpeed2 >= {0}", maxspeed);
                    break;
                
                default:
                    query = string.Format(isWithAnd ? " And MaxSpeed >= {0}" : " MaxSpeed >= {0}", maxspeed);
                    break;
            }

            return query;
        }

        /// <summary>
        /// Fill Motor results to the db.
        /// </summary>
        /// <param name="r1">holds the reader.</param>
        /// <param name="motrmsTorque">holds rms torque.</param>
        /// <param name="motMaxtorque">holds max torque.</param>
        private void FillDBValues(OleDbDataReader r1, float motrmsTorque, float motMaxtorque)
        {
            // Builds one MotorResults per accepted row; each null column maps to 0 or an empty
            // string instead of being read.
            MotorResults motres = new MotorResults();

            motres.MotRmsTorque = motrmsTorque;
            motres.Mmax_motor = motMaxtorque;
            if (r1.IsDBNull(r1.GetOrdinal("TypeDesignation")))
            {
                motres.TypeDesignation = string.Empty;
            }
            else
            {
                motres.TypeDesignation = r1.GetString(r1.GetOrdinal("TypeDesignation"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Catno")))
            {
                motres.CatNo = string.Empty;
            }
            else
            {
                motres.CatNo = r1.GetString(r1.GetOrdinal("Catno"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Family")))
            {
                motres.Family = "";
            }
            else
            {
                motres.Family = r1.GetString(r1.GetOrdinal("Family"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Frequency")))
            {
                motres.Frequency = 0;
            }
            else
            {
                // Frequency, RtdSpeed, Poles and the other integer columns are read with GetInt16,
                // so their stored types must match it.
                motres.Frequency = r1.GetInt16(r1.GetOrdinal("Frequency"));
            }

            // Rated Power
            if (r1.IsDBNull(r1.GetOrdinal("RtdPower")))
            {
                motres.Power = 0;
            }
            else
            {
                motres.Power = r1.GetFloat(r1.GetOrdinal("RtdPower"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Jrot")))
            {
                motres.Jrot = 0;
            }
            else
            {
                motres.Jrot = r1.GetFloat(r1.GetOrdinal("Jrot"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdIn")))
            {
                motres.Current = 0;
            }
            else
            {
                motres.Current = r1.GetFloat(r1.GetOrdinal("RtdIn"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdSpeed")))
            {
                motres.Speed = 0;
            }
            else
            {
                motres.Speed = r1.GetInt16(r1.GetOrdinal("RtdSpeed"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdTn")))
            {
                motres.MN = 0;
            }
            else
            {
                motres.MN = r1.GetFloat(r1.GetOrdinal("RtdTn"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdCos")))
            {
                motres.Cosfi = 0;
            }
            else
            {
                // RtdCos and RtdEff may be stored as double or single: the provider type name
                // DBTYPE_R8 selects GetDouble with a cast, and any other type uses GetFloat.
                motres.Cosfi = r1.GetDataTypeName(r1.GetOrdinal("RtdCos")) == "DBTYPE_R8" ? (float)r1.GetDouble(r1.GetOrdinal("RtdCos")) : r1.GetFloat(r1.GetOrdinal("RtdCos"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdEff")))
            {
                motres.Efficiency = 0;
            }
            else
            {
                motres.Efficiency = r1.GetDataTypeName(r1.GetOrdinal("RtdEff")) == "DBTYPE_R8" ? (float)r1.GetDouble(r1.GetOrdinal("RtdEff")) : r1.GetFloat(r1.GetOrdinal("RtdEff"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Poles")))
            {
                motres.PoleNo = 0;
            }
            else
            {
                motres.PoleNo = r1.GetInt16(r1.GetOrdinal("Poles"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("TempRiseClass")))
            {
                motres.TempRiseClass = string.Empty;
            }
            else
            {
                motres.TempRiseClass = r1.GetString(r1.GetOrdinal("TempRiseClass"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("RtdTmax")))
            {
                motres.TMax = 0;
            }
            else
            {
                motres.TMax = r1.GetFloat(r1.GetOrdinal("RtdTmax"));
            }
                       
            // User motor
            if (this.isUSRMot)
            {
                // Rated Voltage
                if (r1.IsDBNull(r1.GetOrdinal("RtdVolt")))
                {
                    motres.Voltage = 0;
                }
                else
                {
                    motres.Voltage = r1.GetFloat(r1.GetOrdinal("RtdVolt"));
                }

                // User motor rows also carry their own load curve name, which Calculate later
                // passes to FindDeratingLC.
                if (r1.IsDBNull(r1.GetOrdinal("LoadabCurveName")))
                {
                    motres.LC = string.Empty;
                }
                else
                {
                    motres.LC = r1.GetString(r1.GetOrdinal("LoadabCurveName"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("MaxSpeed")))
                {
                    motres.CatMaxSpeed = 0;
                }
                else
                {
                    motres.CatMaxSpeed = r1.GetFloat(r1.GetOrdinal("MaxSpeed"));
                }
            }

            // Catalogue rows store RtdVolt as text, parsed with float.Parse under the current
            // culture, and also supply the Pu, Resuv, RtdTetaMeas, no-load and IECH columns.
            if (!this.isUSRMot) // Motsize
            {
                // Rated Voltage
                if (r1.IsDBNull(r1.GetOrdinal("RtdVolt")))
                {
                    motres.Voltage = 0;
                }
                else
                {
                    motres.Voltage = float.Parse(r1.GetString(r1.GetOrdinal("RtdVolt")));
                }
                
                if (r1.IsDBNull(r1.GetOrdinal("Pu")))
                {
                    motres.PU = string.Empty;
                }
                else
                {
                    motres.PU = r1.GetString(r1.GetOrdinal("Pu"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("Resuv")))
                {
                    motres.Ruv = 0;
                }
                else
                {
                    motres.Ruv = r1.GetFloat(r1.GetOrdinal("Resuv"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("RtdTetaMeas")))
                {
                    motres.RtdTetaMeas = 0;
                }
                else
                {
                    motres.RtdTetaMeas = r1.GetInt16(r1.GetOrdinal("RtdTetaMeas"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("RtdInoload")))
                {
                    motres.RtdInoload = 0;
                }
                else
                {
                    motres.RtdInoload = r1.GetFloat(r1.GetOrdinal("RtdInoload"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("RtdPnoload")))
                {
                    motres.RtdPnoload = 0;
                }
                else
                {
                    motres.RtdPnoload = r1.GetFloat(r1.GetOrdinal("RtdPnoload"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("IECH")))
                {
                    motres.IECH = 0;
                }
                else
                {
                    motres.IECH = r1.GetInt16(r1.GetOrdinal("IECH"));
                }

                // MaxSpeed
                if (this.Requirements.MaxSpeedRule.Equals("1"))
                {
                    // CatMaxSpeed follows the same rule choice as GetMaxSpeedRuleQuery, so the
                    // stored limit is the column the query filtered on.
                    if (r1.IsDBNull(r1.GetOrdinal("MaxSpeed2")))
                    {
                        motres.CatMaxSpeed = 0;
                    }
                    else
                    {
                        motres.CatMaxSpeed = r1.GetInt16(r1.GetOrdinal("MaxSpeed2"));
                    }
                }
                else
                {
                    if (r1.IsDBNull(r1.GetOrdinal("MaxSpeed")))
                    {
                        motres.CatMaxSpeed = 0;
                    }
                    else
                    {
                        motres.CatMaxSpeed = r1.GetInt16(r1.GetOrdinal("MaxSpeed"));
                    }
                }
            }

            // Every record is added under an empty key; callers reach entries by position and
            // through AllValues, in the order they were added.
            this.colMotors.Add(string.Empty, motres);
        }

        /// <summary>
        /// To compute the motor current of all motors already being colloected to
        /// colMotors lists.
        /// </summary>
        /// <param name="rmsTorque">holds the rms torque.</param>
        /// <param name="rmsSpeed">holds the rms speed.</param>
        /// <param name="mMax">gets positive max motor torque.</param>
        /// <param name="nMax">gets positive max motor speed.</param>
        private void ComputeCurrentForAllMotor(float rmsTorque, float rmsSpeed, float[] mMax, float[] nMax)
        {
            // Each listed motor gets the same current computation as the chosen one, using the
            // torque and speed arrays passed in.
            foreach (MotorResults motres in this.colMotors.AllValues)
            {
                this.ComputeCurrentForSelectedMotor(motres, mMax, nMax);
            }
        }

        /// <summary>
        /// To execute the background thread to compute the common factors for 
        /// rest of motors, which are stored in colMotors.
        /// This function gets called only when there is a possibility to run the
        /// thread for other motors
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event arguments.</param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // sender is the worker itself. ComputeRestOfMotors polls it, and a cancellation still
            // pending after the loop is reported through e.Cancel.
            BackgroundWorker worker = sender as BackgroundWorker;

            this.ComputeRestOfMotors(worker);
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// To compute the rest of the motors in the thread.
        /// </summary>
        /// <param name="bw">holds the back ground worker object.</param>
        private void ComputeRestOfMotors(BackgroundWorker bw)
        {
            // Starts at startIndex and checks for cancellation before each motor; GetCalcList
            // waits for this loop to finish before it reads the records.
            for (int k = this.startIndex; k < this.colMotors.Count; k++)
            {
                if (bw != null && bw.CancellationPending)
                {
                    return;
                }

                DictionaryEntry entry = this.colMotors[k];
                MotorResults motres = (MotorResults)entry.Value;

                this.IsThremallyOK(motres, motres.LC, this.rmsTorque);
            }
        }

        /// <summary>
        /// To get the calculation list to be displayed in GUI.
        /// </summary>
        /// <param name="calcList">holds the name and value pair.</param>
        /// <returns>if success will return success else error.</returns>
        internal override ReturnType GetCalcList(out string[,] calcList)
        {
            calcList = null;
            int resultant = 0;
            calcList = null;

            DictionaryEntry entry;
            MotorResults result = null;

            // With no result yet, Calculate runs first; if it still leaves Results null, no list
            // is produced.
            if (this.Results == null)
            {
                this.Calculate();
            }

            if (this.Results == null)
            {
                return ReturnType.Error;
            }

            // Wait for the background calculation to finish.
            if (this.backgrogundWorker != null)
            {
                // Pumps messages until the worker finishes, so the records are complete before
                // they are read; StopBackGroundComputation shortens this wait.
                while (this.backgrogundWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            // The grid has one row per listed motor and the 15 columns that GetCalcDef defines.
            calcList = new string[this.colMotors.Count, 15];
            // resultant becomes the position of the chosen motor, matched by type designation and
            // catalogue number; with no match it ends equal to Count.
            for (resultant = 0; resultant < this.colMotors.Count; resultant++)
            {
                entry = this.colMotors[resultant];
                result = (MotorResults)entry.Value;
                if (result.TypeDesignation.Equals(this.Results.TypeDesignation) && result.CatNo.Equals(this.Results.CatNo))
                {
                    break;
                }
            }

            if (this.colMotors.Count != 0)
            {
                for (int k = 0; k < this.colMotors.Count; k++)
                {
                    entry = this.colMotors[k];
                    result = (MotorResults)entry.Value;
                    calcList[k, 0] = k.ToString();
                    // Column 1 is the offset from the chosen motor: with the chosen one at
                    // position 2, rows 0 to 4 show -2, -1, 0, 1 and 2.
                    calcList[k, 1] = (k - resultant).ToString();
                    calcList[k, 2] = result.TypeDesignation;
                    calcList[k, 3] = result.Power.ToString();
                    calcList[k, 4] = result.PoleNo.ToString();
                    calcList[k, 5] = result.Speed.ToString();
                    calcList[k, 6] = result.Current.ToString();
                    calcList[k, 7] = result.MN.ToString();
                    calcList[k, 8] = Math.Round(result.TMax, 1).ToString();
                    calcList[k, 9] = Math.Round(result.TContMargin, 2).ToString() + "%";
                    calcList[k, 10] = Math.Round(result.TMaxMargin, 2).ToString() + "%";
                    // Inertia ratio is reflected inertia divided by the motor's Jrot, rounded to a
                    // whole number by Module.ConvDecimals.
                    calcList[k, 11] = Module.ConvDecimals(Reduction.Results.ReflInertia / result.Jrot, 0).ToString();

                    // Here RMSCurrent and Max Current coverts to line current.
                    if (result.MaxCurrent > 0)
                    {
                        // Both currents are divided by MotorAmount and rounded to two decimals; a
                        // MaxCurrent of 0 or less leaves both current cells empty.
                        calcList[k, 12] = Math.Round(result.RMSCurrent / this.Requirements.MotorAmount, 2).ToString();
                        calcList[k, 13] = Math.Round(result.MaxCurrent / this.Requirements.MotorAmount, 2).ToString();
                    }
                    else
                    {
                        calcList[k, 12] = string.Empty;
                        calcList[k, 13] = string.Empty;
                    }

                    // ThermalMargin is shown as it is when empty or "N/A", and with a percent sign
                    // otherwise.
                    if (result.ThermalMargin.Equals(string.Empty))
                    {
                        calcList[k, 14] = string.Empty;
                    }
                    else if (result.ThermalMargin.Equals("N/A"))
                    {
                        calcList[k, 14] = result.ThermalMargin;
                    }
                    else
                    {
                        calcList[k, 14] = result.ThermalMargin + "%";
                    }
                }

                return ReturnType.Success;
            }

            return ReturnType.Error;
        }

        /// <summary>
        /// This function cancels the background worker if it is busy.
        /// </summary>
        /// <returns>if operation success will return success else error.</returns>
        internal override ReturnType StopBackGroundComputation()
        {
            // Only requests cancellation and returns at once; the worker stops at its next check
            // between motors, and the method returns Success either way.
            if (this.backgrogundWorker != null && this.backgrogundWorker.IsBusy)
            {
                this.backgrogundWorker.CancelAsync();
            }

            return ReturnType.Success;
        }
    }
}
