/*
 * Selects a servo motor for an already dimensioned Reduction by querying a motor table, computing
 * each candidate's RMS and peak torque from the motion profile, and keeping only rows whose power
 * and Mcs fit that load. ConfServoMotor.Calculate builds the SQL from Requirements, reads matching
 * rows into colMotors through FillDBValues, and rescales their np1 to np3 values with getUfwpMax.
 * It then computes margins and currents and picks the first candidate whose margins and inertia
 * rule pass, or with ReqSelection 2 the named type. GetCalcDef and GetCalcList present colMotors
 * as a 14-column table, and SetSelectedUnit replaces the choice by row index. colMotors, isUSRMot
 * and isMotorFound are set by Calculate and read by the other methods, so Calculate must run
 * first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
    class ConfServoMotor : ConfAbstractServoMotor
    {
        /// <summary>
        /// Candidate motors that passed the power and torque filter in the latest Calculate, one
        /// MotorResults per kept row, appended in the order the reader returned them. GetCalcList
        /// and SetSelectedUnit both index into it, so a row index from GetCalcList column 0 maps
        /// back to the same entry in SetSelectedUnit.
        /// </summary>
        HashList colMotors;
        /// <summary>
        /// Set by Calculate from Requirements.RequiredType; it chooses the UserServoMotors table
        /// and its column names in Calculate and FillDBValues, and makes Calculate copy the rated
        /// current into Ics.
        /// </summary>
        bool isUSRMot; // is user motor
        /// <summary>
        /// True only when Calculate's selection loop picked a motor. GetCalcList uses it to number
        /// rows relative to that motor, so a choice made only through the ReqSelection 2 override
        /// leaves it false.
        /// </summary>
        bool isMotorFound;

        /// <summary>
        /// The list is created once here; Calculate clears and refills it on every run rather than
        /// creating a new one.
        /// </summary>
        internal ConfServoMotor()
        {
            colMotors = new HashList();
        }

        /// <summary>
        /// Does all the computations ,
        /// </summary>
        /// <returns></returns>
        internal override ReturnType Calculate()
        {
            #region Declaration


            // Calculate works in stages: it makes sure Reduction is dimensioned, resets state, and
            // queries candidate motors. For each row it computes the torque and keeps the row if
            // it fits, then computes margins and currents for all kept rows and picks one. Each
            // failure pushes a message to Designer and returns FAILURE.
            string strSql;
            int noPositions;
            float[] servoMtrCurrent;

            float motorMrms;
            float motorM0, tMax0 = 0;
            float requiredMaxSpeed = 0;
            double Mcs;
            double Mmotor;
            bool isFilterSQL = false;
            float ufwpMax;
            float inertiaRatio;

            float[] requiredSpeeds = null, requiredTorques = null;
            float requiredRmsTorque;

            PersistentDB db;
            float totalTime;
            OleDbDataReader r1;
            bool isCalSuccess = false, isMotorAvailable = false;

            float requiredRmsSpeed;
            float reqPower;
            float[] rmsCurrentsValues = new float[1];
            #endregion Declaration

            // Reduction's Results (M, MMax, Alpharms, AlphaMax, RedSpeed, ReflInertia) and its
            // motion totals feed every torque figure below, so Reduction is calculated on demand
            // when its state is not yet Completed.
            if (Reduction.DimState != State.Completed)
            {
                ReturnType retType = Reduction.Calculate();
                if (retType != ReturnType.SUCCESS)
                {
                    Designer.PushMessage(Reduction.ID, "Unable to dimension the Reduction");
                    return ReturnType.FAILURE;
                }
            }
            //Get total time
            totalTime = Reduction.Mechanics.Motion.Results.TotalTime;

            // The state, not the return code of Reduction.Calculate, decides whether its results
            // are used, and this check runs before any of this object's own state is reset.
            if (Reduction.DimState != State.Completed)
            {
                Designer.PushMessage(Reduction.ID, "Unable to dimension the Reduction");
                return ReturnType.FAILURE;
            }

            // FillDBValues only appends, so clearing the list and the found flag keeps the
            // candidates and selection of an earlier run out of this one.
            colMotors.Clear();
            isMotorFound = false;

            // Set Other Requirements
            setOtherRequirements();

            DimState = State.In_Progress;

            // From here on every failure return leaves Results null and DimState at In_Progress,
            // so a failed run never exposes a motor chosen by an earlier one.
            Results = null;

            // ufwpMax depends on the supply type and motor voltage and later rescales each
            // candidate's np1 to np3; an inertiaRatio of 0 means the maximum inertia rule is not
            // applied during selection.
            ufwpMax = getUfwpMax();
            inertiaRatio = ConfMotor.GetInertiaRatio(Requirements.JRatio);

            // FE requirements read user-defined motors from Utility.perUserMotor; every other type
            // reads the catalogue through Utility.perServoMotor.
            if (Requirements.RequiredType == MotorType.FE)
            {
                //FE is selected
                isUSRMot = true;
                db = Utility.perUserMotor;
            }
            else
            {
                isUSRMot = false;
                db = Utility.perServoMotor;
            }

            requiredRmsSpeed = 0;

            requiredRmsTorque = 0;

            // Fills the speed and torque arrays and their RMS values by reference; requiredSpeeds
            // must come back non-null and non-empty because it is indexed on the next line.
            GetUeserEnteredValues(Requirements, Reduction.Results, ref requiredSpeeds, ref requiredTorques, ref requiredRmsSpeed, ref requiredRmsTorque);

            // requiredMaxSpeed becomes a bound in the SQL text on np3 below, so it must be the
            // largest absolute value of requiredSpeeds or requiredRmsSpeed.
            requiredMaxSpeed = requiredSpeeds[Utility.MaxArray(requiredSpeeds)];

            requiredMaxSpeed = Utility.Max(Math.Abs(requiredMaxSpeed), requiredRmsSpeed);


            // The common filter is built from the listed requirement fields; the final argument
            // names the voltage column, UN in the catalogue table and RtdVolt in the user table.
            string strCommonSQL = ConfMotor.FormCommonSQL(Requirements.RequiredType, Requirements.Family, Requirements.ICClass, Requirements.Size, Requirements.Feedback, Requirements.PoleNo, Requirements.TempRiseClass, Requirements.MotorVoltage,
                !isUSRMot ? "UN" : "RtdVolt");

            if (!isUSRMot)
            {
                strSql = "SELECT * FROM  ServoMotors WHERE";
            }
            else
            {
                strSql = "SELECT * FROM [UserServoMotors] WHERE";
            }
            strSql += strCommonSQL;

            // isFilterSQL becomes true only for a non-empty common filter, so " AND " is inserted
            // only when a clause precedes the speed bound.
            if (!strCommonSQL.Equals(""))
            {
                isFilterSQL = true;
            }

            if (isFilterSQL)
            {
                strSql += " AND ";
            }

            // With an empty common filter, a catalogue motor, requiredMaxSpeed 1500 and no brake,
            // the text becomes "SELECT * FROM  ServoMotors WHERE 1500 <= np3 AND Brake = 0 ORDER
            // BY [IN], poles", so only rows whose np3 reaches the required speed come back.
            strSql += " " + requiredMaxSpeed + " <= np3";

            // One entry per motion segment; the Reduction result arrays M, Alpharms, MMax and
            // AlphaMax are read at indexes 0 to noPositions minus 1, so each must be at least this
            // long.
            noPositions = Reduction.Mechanics.Motion.MotionSegmentData.Length;

            // Only the catalogue query filters on Brake. User motors are ordered by RtdIn, the
            // column FillDBValues reads their current from.
            if (!isUSRMot)
            {
                if (Requirements.Brake == 0)
                {
                    strSql += " AND Brake = 0";
                }
                else
                {
                    strSql += " AND Brake = 1";
                }

                strSql += " ORDER BY [IN], poles";
            }
            else
            {
                strSql += " ORDER BY [RtdIn], poles";
            }

            strSql = Utility.CheckSQL(strSql);
            // A null reader leads to the last else branch, whose message depends on ReqSelection.
            r1 = db.ExecuteSQL(strSql);

            if (r1 != null)
            {
                if (r1.HasRows)
                {
                    while (r1.Read())
                    {
                        // The per-segment torque array and the RMS and peak values are reset for
                        // each row because they depend on that row's rotor inertia.
                        servoMtrCurrent = new float[noPositions];

                        motorMrms = 0;
                        tMax0 = 0;

                        // Mmotor is the inertia from the Jmotor column; user rows with no value
                        // use 0.001 so the acceleration term still has an inertia to multiply.
                        if (!isUSRMot)
                        {
                            Mmotor = r1.GetDouble(r1.GetOrdinal("Jmotor"));
                        }
                        else
                        {
                            if (!r1.IsDBNull(r1.GetOrdinal("Jmotor")))
                                Mmotor = r1.GetDouble(r1.GetOrdinal("Jmotor"));
                            else
                                Mmotor = 0.001;
                        }
                        if (Reduction.Mechanics.IsWinder == false)
                        {
                            // For each segment, torque is the load torque plus acceleration times
                            // the rotor inertia, and the sum collects its square weighted by the
                            // segment time. The peak is the largest absolute value of MMax plus
                            // AlphaMax times the inertia.
                            for (int i = 0; i < noPositions; i++)
                            {
                                servoMtrCurrent[i] = (Reduction.Results.M[i] + (Reduction.Results.Alpharms[i] * (float)Mmotor));

                                motorMrms += (float)Math.Pow(servoMtrCurrent[i], 2) * Reduction.Mechanics.Motion.MotionSegmentData[i].Time;
                                motorM0 = Reduction.Results.MMax[i] + (Reduction.Results.AlphaMax[i] * (float)Mmotor);

                                if (tMax0 < Math.Abs(motorM0))
                                {
                                    tMax0 = Math.Abs(motorM0);
                                }
                            }

                            // RMS torque is the square root of the time-weighted mean of squared
                            // torque. For segments of 10 Nm for 1 s and 0 Nm for 3 s with
                            // totalTime 4 s, the sum is 100, the mean 25 and motorMrms 5 Nm.
                            // totalTime must not be 0.
                            motorMrms = motorMrms / totalTime;

                            motorMrms = (float)Math.Sqrt(motorMrms);
                        }
                        else
                        {
                            // For winders, the peak and RMS torque and the RMS currents array come
                            // from GetMotorMaxAndRMSTorqueForWinder instead of the segment loop.
                            GetMotorMaxAndRMSTorqueForWinder((float)Mmotor, ref tMax0, ref motorMrms, ref rmsCurrentsValues, false);
                        }

                        // Required power is the RMS torque times the first reduction speed,
                        // divided by Utility.THIRTYBYPI and then by 1000; it is compared with the
                        // row's PN or RtdPower below.
                        reqPower = (motorMrms * Reduction.Results.RedSpeed[0]) / Utility.THIRTYBYPI / 1000;

                        double PN;

                        if (!isUSRMot)
                        {
                            PN = r1.GetDouble(r1.GetOrdinal("PN"));
                        }
                        else
                        {
                            PN = r1.GetDouble(r1.GetOrdinal("RtdPower"));
                        }
                        Mcs = r1.GetDouble(r1.GetOrdinal("Mcs"));

                        //Collection of motors with same power and sorted according to current ascending
                        if ((float)PN >= reqPower && (float)Mcs >= motorMrms && (float)Mcs < 50 * motorMrms)
                        {
                            // A row is kept only if its power reaches reqPower and its Mcs is at
                            // least motorMrms and below 50 times motorMrms. With motorMrms 5 Nm,
                            // an Mcs of 4 is rejected, 20 is kept and 250 is rejected.
                            FillDBValues(r1, motorMrms, tMax0);
                            isMotorAvailable = true;
                        }
                    }

                    // Reaching here with isMotorAvailable false means rows existed but every one
                    // failed the power and torque filter.
                    if (!isMotorAvailable)
                    {
                        Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because Power/Torque requirements are too high for all motors.");
                    }

                    r1.Close();
                }
                else
                {
                    isMotorAvailable = false;
                    r1.Close();

                    // The filtered query returned nothing, so a second query keeps only the speed
                    // bound. If that also has no rows, speed is the cause and the message names
                    // RMS or max speed. Otherwise no message is pushed here, and the general
                    // failure message below applies.
                    strSql = "SELECT * FROM  ServoMotors WHERE " + requiredMaxSpeed + "<=  np3";
                    strSql = Utility.CheckSQL(strSql);

                    r1 = db.ExecuteSQL(strSql);

                    if (r1 != null)
                    {
                        if (!r1.HasRows)
                        {
                            // requiredRmsSpeed equals requiredMaxSpeed only when the Utility.Max step
                            // above took requiredRmsSpeed as the larger value, and that decides which of
                            // the two messages is shown.
                            if (requiredRmsSpeed == requiredMaxSpeed)
                            {
                                Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because rms speeds are too high for all motors.");
                            }
                            else
                            {
                                Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because Max speeds are too high for all motors.");
                            }
                        }

                        r1.Close();
                    }
                }
                // The connection is closed once both reader paths are done; everything after this
                // point works from colMotors.
                db.CloseConnection();

                if (isMotorAvailable)
                {
                    //Here comes the ambient temperature

                    float ambientDerating = Ambient.AmbientDerating("Auto", ConfMotor.colDerating);

                    // ambientDerating is passed into ComputeMargin for each candidate;
                    // GetDynamicTorque runs only for non-winder mechanics and before any margin is
                    // computed.
                    if (!Reduction.Mechanics.IsWinder == true)
                    {
                        GetDynamicTorque(false, 0);
                    }

                    foreach (MotorResults rslt in colMotors.AllValues)
                    {
                        // When Uol_data is non-zero, np1 to np3 are multiplied by ufwpMax divided
                        // by it. For Uol_data 400, ufwpMax 383 and np3 6000, np3 becomes about
                        // 5745 and CatMaxSpeed 5745. A zero Uol_data skips the scaling and so
                        // avoids dividing by zero; FillDBValues never sets it for user rows.
                        if (rslt.Uol_data != 0)
                        {
                            rslt.Np1 *= ufwpMax / rslt.Uol_data;
                            rslt.Np2 *= ufwpMax / rslt.Uol_data;
                            rslt.Np3 *= ufwpMax / rslt.Uol_data;
                        }
                        rslt.CatMaxSpeed = (float)Math.Round(rslt.Np3, 0);
                        rslt.UfwpMax = ufwpMax;

                        if (isUSRMot == true)
                        {
                            // User rows have no Ics column, so Ics is set to the rated current
                            // before margins are computed.
                            rslt.Ics = rslt.Current;
                        }
                        ComputeMargin(rslt, ambientDerating, requiredSpeeds, requiredTorques, requiredRmsSpeed, requiredRmsTorque);
                    }

                    if (Reduction.Mechanics.IsWinder == false)
                    {
                        // Currents are computed for every candidate after the margins, so every
                        // list row can show its Icont and Imax.
                        ComputeCurrentForAllMotor(requiredRmsTorque, requiredTorques);
                    }
                    else
                    {
                        ComputeCurrentForAllMotor(requiredRmsTorque, Reduction.Results.WinderAirGapM);
                    }
                    // Selection takes the first candidate in colMotors with both margins
                    // non-negative that also passes the inertia rule. The reflected inertia
                    // divided by Jrot must stay below inertiaRatio, or inertiaRatio must be 0.
                    // With inertiaRatio 10, ReflInertia 0.02 and Jrot 0.004 the ratio is 5, so the
                    // motor is taken; a Jrot of 0 is rejected unless inertiaRatio is 0.
                    foreach (MotorResults rslt in colMotors.AllValues)
                    {
                        if (rslt.TContMargin >= 0 && rslt.TMaxMargin >= 0)
                        {
                            isCalSuccess = true;
                            // With ReqSelection 1 only the requested type designation may be
                            // chosen. isCalSuccess is still set for any candidate with good
                            // margins, and it decides the failure message later.
                            if (Requirements.ReqSelection == 1)
                            {
                                if (Requirements.ReqTypeDes == rslt.TypeDesignation)
                                {
                                    //Check Max inertia rule
                                    if (inertiaRatio != 0 && rslt.Jrot != 0 && inertiaRatio > (Reduction.Results.ReflInertia / rslt.Jrot))
                                    {
                                        //Motor is Found , Stop here;
                                        Results = rslt;
                                        isMotorFound = true;
                                        break;
                                    }
                                    else
                                        if (inertiaRatio == 0)
                                        {
                                            Results = rslt;
                                            isMotorFound = true;
                                            break;
                                        }
                                }
                            }
                            else
                            {
                                if (inertiaRatio != 0 && rslt.Jrot != 0 && inertiaRatio > (Reduction.Results.ReflInertia / rslt.Jrot))
                                {
                                    //Motor is Found , Stop here;
                                    Results = rslt;
                                    isMotorFound = true;
                                    break;
                                }
                                else
                                    if (inertiaRatio == 0)
                                    {
                                        Results = rslt;
                                        isMotorFound = true;
                                        break;
                                    }
                            }
                        }
                    }

                    // With ReqSelection 2 and a named type, the first candidate of that
                    // designation replaces the loop's choice, whatever its margins or inertia, and
                    // isMotorFound is left unchanged. If none matches, the loop's choice stays.
                    if (Requirements.ReqSelection == 2 && Requirements.ReqTypeDes != "")
                    {
                        foreach (MotorResults rslt in colMotors.AllValues)
                        {
                            if (Requirements.ReqTypeDes == rslt.TypeDesignation)
                            {
                                Results = rslt;
                                break;
                            }
                        }
                    }

                    if (Results != null)
                    {
                        // Currents for the chosen motor are recomputed with the reduction peak
                        // torques.
                        ComputeCurrentForSelectedMotor(Results, Reduction.Results.MMax);

                        // MaxSpeed takes requiredSpeeds at the index Utility.MaxArray returns,
                        // without the Math.Abs that was applied to requiredMaxSpeed.
                        Results.MaxSpeed = requiredSpeeds[Utility.MaxArray(requiredSpeeds)];
                        Results.FwpSpeed = Results.Speed;

                        // PrepareResults runs before DimState becomes Completed. The air-gap flag
                        // marks the motion results as changed, and prevMotor lets SetSelectedUnit
                        // detect a later change of type.
                        PrepareResults();
                        DimState = State.Completed;
                        Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;

                        prevMotor = Results.TypeDesignation;
                        return ReturnType.SUCCESS;
                    }
                    else
                    {
                        // isCalSuccess true means some candidate had non-negative margins but none
                        // passed the inertia rule or the designation check. Otherwise the message
                        // depends on whether a specific motor was requested.
                        if (isCalSuccess == true)
                        {
                            Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because Max inertia rule prevents the motor selection.");
                        }
                        else if (Requirements.ReqSelection == 1)
                        {
                            Designer.PushMessage(this.ID, "Error: Load not applicapable on selected motor. Motor dimensioning will be lost.");
                        }
                        else
                        {
                            Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because there is no motor which meets the requirements.");
                        }
                        return ReturnType.FAILURE;
                    }
                }
                else
                {
                    Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because there is no motor which meets the requirements.");
                    return ReturnType.FAILURE;
                }
            }
            else
            {
                // Reached when the query returned no reader; ReqSelection 1 reports the load as
                // not applicable to the selected motor.
                if (Requirements.ReqSelection == 1)
                {
                    Designer.PushMessage(this.ID, "Error: Load not applicapable on selected motor. Motor dimensioning will be lost.");
                }
                else
                {
                    Designer.PushMessage(this.ID, "Error: Motor dimensioning failed because there is no motor which meets the requirements.");
                }
                return ReturnType.FAILURE;
            }
        }

        /// <summary>
        /// Check motor availability
        /// </summary>
        /// <param name="motorType">motor type</param>
        /// <returns>Returns true or false.</returns>
        internal override bool ChkMotor(ref MotorType motorType)
        {
            // Copies the required type into motorType and returns true only for IndMotor and FE.
            // DRAVEVIO_AMK, SimotionD, DRAVEVIO_MA and NA are copied but return false, and any
            // other value returns false with motorType unchanged.
            try
            {
                switch (Requirements.RequiredType)
                {
                    case MotorType.IndMotor:
                        motorType = MotorType.IndMotor;
                        return true;
                    case MotorType.DRAVEVIO_AMK:
                        motorType = MotorType.DRAVEVIO_AMK;
                        return false;
                    case MotorType.SimotionD:
                        motorType = MotorType.SimotionD;
                        return false;
                    case MotorType.DRAVEVIO_MA:
                        motorType = MotorType.DRAVEVIO_MA;
                        return false;
                    case MotorType.FE:
                        motorType = MotorType.FE;
                        return true;
                    case MotorType.NA:
                        motorType = MotorType.NA;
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
        /// <summary>
        /// To get calculation definition.
        /// </summary>
        /// <param name="calcDef">calculation definition string array</param>
        /// <returns>returns true or false</returns>
        internal override ReturnType GetCalcDef(out string[,] calcDef)
        {
            // Row 0 holds the column headings and row 1 the unit labels, 14 columns in the order
            // GetCalcList fills them.
            calcDef = null;

            calcDef = new string[2, 14];

            calcDef[0, 0] = "Index";
            calcDef[0, 1] = "#";
            calcDef[0, 2] = "Type designation";
            calcDef[0, 3] = "Power [kW]";
            calcDef[0, 4] = "Poles";
            calcDef[0, 5] = "Speed [rpm]";
            calcDef[0, 6] = "In [A]";
            calcDef[0, 7] = "Tn [Nm]";
            calcDef[0, 8] = "Tmax [Nm]";
            calcDef[0, 9] = "Tcont margin";
            calcDef[0, 10] = "Tmax margin";
            calcDef[0, 11] = "Inertia ratio";
            calcDef[0, 12] = "Icont [A]";
            calcDef[0, 13] = "Imax [A]";

            calcDef[1, 0] = "";
            calcDef[1, 1] = "";
            calcDef[1, 2] = "";
            calcDef[1, 3] = "[kW]";
            calcDef[1, 4] = "";
            calcDef[1, 5] = "[rpm]";
            calcDef[1, 6] = "[A]";
            calcDef[1, 7] = "[Nm]";
            calcDef[1, 8] = "[Nm]";
            calcDef[1, 9] = "[%]";
            calcDef[1, 10] = "[%]";
            calcDef[1, 11] = "Inertia ratio";
            calcDef[1, 12] = "[A]";
            calcDef[1, 13] = "[A]";

            return ReturnType.SUCCESS;
        }

        /// <summary>
        /// Get calculation list
        /// </summary>
        /// <param name="calcList">calculation list</param>
        /// <returns>returns true or false.</returns>
        internal override ReturnType GetCalcList(out string[,] calcList)
        {
            // Returns FAILURE with a null table when Calculate kept no candidates; otherwise the
            // table has one row per colMotors entry.
            calcList = null;
            int noRows = 0;

            calcList = null;

            if (colMotors.Count == 0)
            {
                return ReturnType.FAILURE;
            }
            else
            {
                calcList = new string[colMotors.Count, 14];

                // noRows becomes the index of the selected motor, found by type designation, and
                // column 1 numbers rows relative to it. With five candidates and the selection at
                // index 2, that column reads -2, -1, 0, 1, 2. Without a selection, noRows is the
                // count and every number is negative.
                if (isMotorFound)
                {
                    for (noRows = 0; noRows < colMotors.Count; noRows++)
                    {
                        System.Collections.DictionaryEntry dictEntry = colMotors[noRows];
                        MotorResults results = (MotorResults)dictEntry.Value;
                        if (results.TypeDesignation.Equals(Results.TypeDesignation))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    noRows = colMotors.Count;
                }

                for (int i = 0; i < colMotors.Count; i++)
                {
                    System.Collections.DictionaryEntry dictEntry = colMotors[i];
                    MotorResults results = (MotorResults)dictEntry.Value;

                    calcList[i, 0] = i.ToString();

                    calcList[i, 1] = (i - noRows) + "";
                    calcList[i, 2] = results.TypeDesignation;
                    calcList[i, 3] = results.Power + "";
                    calcList[i, 4] = results.PoleNo + "";
                    calcList[i, 5] = results.Speed + "";
                    calcList[i, 6] = results.Current + "";
                    calcList[i, 7] = results.MN + "";
                    calcList[i, 8] = results.Mp0 + "";
                    calcList[i, 9] = Math.Round(results.TContMargin, 2) + "%";
                    calcList[i, 10] = Math.Round(results.TMaxMargin, 2) + "%";
                    // The inertia column is ReflInertia divided by the row's Jrot, passed to
                    // Module.ConvDecimals with 0.
                    calcList[i, 11] = Module.ConvDecimals(Reduction.Results.ReflInertia / results.Jrot, 0) + "";
                    // Currents are divided by Requirements.MotorAmount and shown only when IMax is
                    // positive; otherwise columns 12 and 13 stay null.
                    if (results.IMax > 0)
                    {
                        calcList[i, 12] = Math.Round(results.Icont / Requirements.MotorAmount, 3) + "";
                        calcList[i, 13] = Math.Round(results.IMax / Requirements.MotorAmount, 3) + "";
                    }
                }
                return ReturnType.SUCCESS;
            }
        }

        /// <summary>
        /// sets selected unit.
        /// </summary>
        /// <param name="selectedIndex">index selected</param>
        /// <returns>returns true or false</returns>
        internal override ReturnType SetSelectedUnit(string[,] selectedIndex)
        {
            // selectedIndex[0,0] must parse as an integer or int.Parse throws. For an index from 0
            // to the count minus 1, the loop ends with i equal to it, so the chosen entry matches
            // GetCalcList column 0.
            int i = 0, index = -1;

            index = int.Parse(selectedIndex[0, 0]);


            for (i = 0; i < colMotors.AllValues.Length; i++)
            {
                if (i == index)
                {
                    break;
                }
            }

            DictionaryEntry dictEntry = colMotors[i];
            Results = (MotorResults)dictEntry.Value;
            //To calculate Icont and Imax
            ComputeCurrentForSelectedMotor(Results, Reduction.Results.MMax);

            // DimState becomes Changed rather than Completed. IsAirGapValuesChanged is raised only
            // when the type differs from prevMotor or no earlier motor was recorded.
            if (Results != null)
            {
                DimState = State.Changed;
                if (prevMotor != null)
                {
                    if (!prevMotor.Equals(Results.TypeDesignation))
                    {
                        Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;
                    }
                }
                else
                {
                    Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;
                }
                prevMotor = Results.TypeDesignation;
            }

            // PrepareResults runs and SUCCESS is returned whether or not Results is null.
            PrepareResults();
            return ReturnType.SUCCESS;
        }

        #region Private Methods

        /// <summary>
        /// To fill database values
        /// </summary>
        /// <param name="r1">table reader</param>
        /// <param name="motrmsTorque">rms torque</param>
        /// <param name="motMaxtorque">max torque</param>
        private void FillDBValues(OleDbDataReader r1, float motrmsTorque, float motMaxtorque)
        {
            // Builds one MotorResults from the reader's current row, stores the RMS and peak
            // torque Calculate computed for it, and appends it to colMotors. Columns shared by
            // both tables are read first, and a null value becomes 0 or an empty string.
            MotorResults motResults = new MotorResults();
            motResults.MotRmsTorque = motrmsTorque;
            motResults.Mmax_motor = motMaxtorque;

            if (r1.IsDBNull(r1.GetOrdinal("TypeDesignation")))
            {
                motResults.TypeDesignation = string.Empty;
            }
            else
            {
                motResults.TypeDesignation = r1.GetString(r1.GetOrdinal("TypeDesignation"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Catno")))
            {
                motResults.CatNo = string.Empty;
            }
            else
            {
                motResults.CatNo = r1.GetString(r1.GetOrdinal("Catno"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Poles")))
            {
                motResults.PoleNo = 0;
            }
            else
            {
                // Poles is read as a double and truncated to int.
                motResults.PoleNo = (int)r1.GetDouble(r1.GetOrdinal("Poles"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Mcs")))
            {
                motResults.Mcs = 0;
            }
            else
            {
                motResults.Mcs = (float)r1.GetDouble(r1.GetOrdinal("Mcs"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Mp0")))
            {
                motResults.Mp0 = 0;
            }
            else
            {
                motResults.Mp0 = (float)r1.GetDouble(r1.GetOrdinal("Mp0"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Mp1")))
            {
                motResults.Mp1 = 0;
            }
            else
            {
                motResults.Mp1 = (float)r1.GetDouble(r1.GetOrdinal("Mp1"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Mp2")))
            {
                motResults.Mp2 = 0;

            }
            else
            {
                motResults.Mp2 = (float)r1.GetDouble(r1.GetOrdinal("Mp2"));
            }
            if (r1.IsDBNull(r1.GetOrdinal("np1")))
            {
                motResults.Np1 = 0;
            }
            else
            {
                motResults.Np1 = (float)r1.GetDouble(r1.GetOrdinal("np1"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("np2")))
            {
                motResults.Np2 = 0;
            }
            else
            {
                motResults.Np2 = (float)r1.GetDouble(r1.GetOrdinal("np2"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("np3")))
            {
                motResults.Np3 = 0;
            }
            else
            {
                motResults.Np3 = (float)r1.GetDouble(r1.GetOrdinal("np3"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("kt")))
            {
                motResults.Kt = 0;
            }
            else
            {
                motResults.Kt = (float)r1.GetDouble(r1.GetOrdinal("kt"));
            }


            if (r1.IsDBNull(r1.GetOrdinal("TempRiseClass")))
            {
                motResults.TempRiseClass = "";
            }
            else
            {
                motResults.TempRiseClass = r1.GetString(r1.GetOrdinal("TempRiseClass"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Ke")))
            {
                motResults.Ke = 0;
            }
            else
            {
                motResults.Ke = (float)r1.GetDouble(r1.GetOrdinal("Ke"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Luv")))
            {
                motResults.Luv = 0;
            }
            else
            {
                motResults.Luv = (float)r1.GetDouble(r1.GetOrdinal("Luv"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Ruv")))
            {
                motResults.Ruv = 0;
            }
            else
            {
                motResults.Ruv = (float)r1.GetDouble(r1.GetOrdinal("Ruv"));
            }

            if (r1.IsDBNull(r1.GetOrdinal("EMF")))
            {
                motResults.BackEMF = 0;
            }
            else
            {
                motResults.BackEMF = (float)r1.GetDouble(r1.GetOrdinal("EMF"));
            }

            // The two tables name their columns differently, so the catalogue branch reads UN, PN,
            // IN and nN, and the user branch reads RtdVolt, RtdPower, RtdIn and RtdSpeed. Only the
            // catalogue branch reads Pu, UOLDataGiven, fswN, Ics and NN.
            if (!isUSRMot)
            {
                if (r1.IsDBNull(r1.GetOrdinal("Pu")))
                {
                    motResults.PU = string.Empty;
                }
                else
                {
                    motResults.PU = r1.GetString(r1.GetOrdinal("Pu"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("MN")))
                {
                    motResults.MN = 0;
                }
                else
                {
                    motResults.MN = (float)r1.GetDouble(r1.GetOrdinal("MN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("UN")))
                {
                    motResults.Voltage = 0;
                }
                else
                {
                    motResults.Voltage = r1.GetInt32(r1.GetOrdinal("UN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("PN")))
                {
                    motResults.Power = 0;
                }
                else
                {
                    motResults.Power = (float)r1.GetDouble(r1.GetOrdinal("PN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("Jmotor")))
                {
                    motResults.Jrot = 0;
                }
                else
                {
                    motResults.Jrot = (float)r1.GetDouble(r1.GetOrdinal("Jmotor"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("IN")))
                {
                    motResults.Current = 0;
                }
                else
                {
                    motResults.Current = (float)r1.GetDouble(r1.GetOrdinal("IN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("nN")))
                {
                    motResults.Speed = 0;
                }
                else
                {
                    motResults.Speed = (float)r1.GetDouble(r1.GetOrdinal("nN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("fN")))
                {
                    motResults.Frequency = 0;
                }
                else
                {
                    motResults.Frequency = (int)r1.GetDouble(r1.GetOrdinal("fN"));
                }

                // Uol_data is the divisor for the np1 to np3 scaling in Calculate; a null column
                // stores 0, which turns that scaling off for the row.
                if (r1.IsDBNull(r1.GetOrdinal("UOLDataGiven")))
                {
                    motResults.Uol_data = 0;
                }
                else
                {
                    motResults.Uol_data = (float)r1.GetInt32(r1.GetOrdinal("UOLDataGiven"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("fswN")))
                {
                    motResults.FswN = 0;
                }
                else
                {
                    motResults.FswN = (float)r1.GetInt32(r1.GetOrdinal("fswN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("Mcs")))
                {
                    motResults.Mcs = 0;
                }
                else
                {
                    motResults.Mcs = (float)r1.GetDouble(r1.GetOrdinal("Mcs"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("Ics")))
                {
                    motResults.Ics = 0;
                }
                else
                {
                    motResults.Ics = (float)r1.GetDouble(r1.GetOrdinal("Ics"));
                }

                // NN is read from the same nN column as Speed.
                if (r1.IsDBNull(r1.GetOrdinal("nN")))
                {
                    motResults.NN = 0;
                }
                else
                {
                    motResults.NN = (float)r1.GetDouble(r1.GetOrdinal("nN"));
                }

                // Ksw comes from ksw4 or ksw8 for switching frequencies 4 and 8, with a null
                // column giving 0; any other frequency sets it to 1.
                if (Requirements.SwitchingFreq == 4)
                {
                    if (r1.IsDBNull(r1.GetOrdinal("ksw4")))
                    {
                        motResults.Ksw = 0;
                    }
                    else
                    {
                        motResults.Ksw = (float)r1.GetDouble(r1.GetOrdinal("ksw4"));
                    }
                }
                else if (Requirements.SwitchingFreq == 8)
                {
                    if (r1.IsDBNull(r1.GetOrdinal("ksw8")))
                    {
                        motResults.Ksw = 0;
                    }
                    else
                    {
                        motResults.Ksw = (float)r1.GetDouble(r1.GetOrdinal("ksw8"));
                    }
                }
                else
                {
                    motResults.Ksw = 1;
                }

                if (r1.IsDBNull(r1.GetOrdinal("Cooling")))
                {
                    motResults.Cooling = "";
                }
                else
                {
                    motResults.Cooling = r1.GetString(r1.GetOrdinal("Cooling"));
                }
            }
            else
            {
                if (r1.IsDBNull(r1.GetOrdinal("RtdVolt")))
                {
                    motResults.Voltage = 0;
                }
                else
                {
                    motResults.Voltage = (float)r1.GetDouble(r1.GetOrdinal("RtdVolt"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("RtdPower")))
                {
                    motResults.Power = 0;
                }
                else
                {
                    motResults.Power = (float)r1.GetDouble(r1.GetOrdinal("RtdPower"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("Jmotor")))
                {
                    motResults.Jrot = 0;
                }
                else
                {
                    motResults.Jrot = (float)r1.GetDouble(r1.GetOrdinal("Jmotor"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("MN")))
                {
                    motResults.MN = 0;
                }
                else
                {
                    motResults.MN = (float)r1.GetDouble(r1.GetOrdinal("MN"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("RtdIn")))
                {
                    motResults.Current = 0;
                }
                else
                {
                    motResults.Current = (float)r1.GetDouble(r1.GetOrdinal("RtdIn"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("RtdSpeed")))
                {
                    motResults.Speed = 0;
                }
                else
                {
                    motResults.Speed = (float)r1.GetDouble(r1.GetOrdinal("RtdSpeed"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("Frequency")))
                {
                    motResults.Frequency = 0;
                }
                else
                {
                    motResults.Frequency = (int)r1.GetDouble(r1.GetOrdinal("Frequency"));
                }

                if (r1.IsDBNull(r1.GetOrdinal("ksw")))
                {
                    motResults.Ksw = 0;
                }
                else
                {
                    motResults.Ksw = (float)r1.GetDouble(r1.GetOrdinal("ksw"));
                }
                if (r1.IsDBNull(r1.GetOrdinal("CoolingClass")))
                {
                    motResults.Cooling = "";
                }
                else
                {
                    motResults.Cooling = r1.GetString(r1.GetOrdinal("CoolingClass"));
                }
            }
            colMotors.Add("", motResults);
        }


        /// <summary>
        /// Runs ComputeCurrentForSelectedMotor for each candidate with Reduction.Results.MMax.
        /// </summary>
        private void ComputeCurrentForAllMotor(float rmsTorque, float[] mMax)
        {
            //Compute Current for the calculated column values
            foreach (MotorResults rslts in colMotors.AllValues)
            {
                ComputeCurrentForSelectedMotor(rslts, Reduction.Results.MMax);
            }
        }

        /// <summary>
        /// To get Ufwp max
        /// </summary>
        /// <returns>Returns ufwp max</returns>
        private float getUfwpMax()
        {
            // Looks up a value for the required motor voltage, using one table for DC supply and
            // another for every other supply type; the two tables agree up to 120 and differ from
            // 200 upward. Voltages not listed, such as 300, return 0, which makes the np1 to np3
            // scaling in Calculate give 0 for rows with non-zero Uol_data.
            if (Inverter.Supply.confSupplyType == SupplyType.DCsupply)
            {
                float motor_voltage = Requirements.MotorVoltage;

                // The voltage goes through its string form, so a value with a fractional part,
                // such as 400.5, makes int.Parse throw instead of reaching the default case; the
                // AC branch does the same.
                int val_volt = int.Parse(motor_voltage.ToString());
                switch (val_volt)
                {
                    case 100:
                        return 90;
                    case 110:
                        return 99;
                    case 115:
                        return 103;
                    case 120:
                        return 108;
                    case 200:
                        return 179;
                    case 208:
                        return 186;
                    case 220:
                        return 197;
                    case 230:
                        return 206;
                    case 240:
                        return 215;
                    case 380:
                        return 341;
                    case 400:
                        return 359;
                    case 415:
                        return 372;
                    case 440:
                        return 394;
                    case 460:
                        return 412;
                    case 480:
                        return 430;
                    case 500:
                        return 449;
                    default:
                        return 0;
                }
            }
            else // AC Input
            {
                float motor_voltage = Requirements.MotorVoltage;

                int val_volt = int.Parse(motor_voltage.ToString());
                switch (val_volt)
                {
                    case 100:
                        return 90;
                    case 110:
                        return 99;
                    case 115:
                        return 103;
                    case 120:
                        return 108;
                    case 200:
                        return 191;
                    case 208:
                        return 199;
                    case 220:
                        return 211;
                    case 230:
                        return 220;
                    case 240:
                        return 230;
                    case 380:
                        return 364;
                    case 400:
                        return 383;
                    case 415:
                        return 398;
                    case 440:
                        return 422;
                    case 460:
                        return 441;
                    case 480:
                        return 460;
                    case 500:
                        return 479;
                    default:
                        return 0;
                }
            }
        }

        #endregion Private Methods
    }
}
