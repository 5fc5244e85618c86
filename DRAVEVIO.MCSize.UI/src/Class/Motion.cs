/*
 * Motion loads a motion unit's requirement grid and selections into the main form. It turns a
 * movement's time, distance or speed and its ramp times into a table of accelerate,
 * constant-speed, decelerate and dwell segments, which it writes back as the unit's SegmentData.
 * SetUnit must run before either UpdateDetails overload, because ReadMotionDetails stores unitId
 * and both UpdateDetails and getSpeedDistance act on that field rather than on a parameter. Both
 * overloads use getSpeedDistance to find the peak speed. After a successful write they confirm the
 * user action and recalculate the unit if it is not yet dimensioned.
 */
using System;
using System.Windows.Forms;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Class
{
    class Motion : UnitClass
    {
        /// <summary>
        /// Last requirement grid read by ReadMotionDetails, after any unit conversion.
        /// </summary>
        private string[,] motionData;
        /// <summary>
        /// Unit the screen is showing. It is set by ReadMotionDetails and read by both
        /// UpdateDetails overloads and getSpeedDistance.
        /// </summary>
        private string unitId;

        internal Motion()
        {
            
        }

        /// <summary>
        /// The grid is read first so the form has data before the combos are filled. Each combo
        /// gets the stored value of its parameter, so the unit parameter LoadType feeds the
        /// DutyType combo. Calculation runs before DisplayUnitResults so the shown results are
        /// current.
        /// </summary>
        internal void SetUnit(MainApp mainForm, string unitId)
        {
            ReadMotionDetails(unitId, mainForm);

            string[,] parValue;

            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ProfileType", out parValue);
            mainForm.FillCombo("ProfileType", null, parValue[0, 0]);

            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "AccelType", out parValue);
            mainForm.FillCombo("AccelType", null, parValue[0, 0]);

            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadType", out parValue);
            mainForm.FillCombo("DutyType", null, parValue[0, 0]);

            CalculateMotionDetails(unitId);
            mainForm.DisplayUnitResults(unitId);
        }

        /// <summary>
        /// Reads the LOAD grid and multiplies cell [3,1] by 0.305 before the form sees it, when the
        /// parent unit's RequiredType is "1" or "5" and GL0's ParUnit is "1", e.g. 10 becomes 3.05.
        /// Parsing and formatting both use the current culture.
        /// </summary>
        internal void ReadMotionDetails(string unitId, MainApp mainForm)
        {
            this.unitId = unitId;
            string[,] gridData;
            string[,] requiredType = new string[1, 1];
            string[,] conversionState = new string[1, 1];
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "LOAD", out gridData);
            string fatherUnitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
            ProjectBridge.ProjectInterface.GetUnitPar(fatherUnitId, "RequiredType", out requiredType);
            if (requiredType[0, 0].Equals("1") || requiredType[0,0].Equals("5"))
            {
                ProjectBridge.ProjectInterface.GetUnitPar("GL0", "ParUnit", out conversionState);
                if (conversionState[0, 0].Equals("1"))
                {
                    //Its in US, convert to metric.
                    gridData[3, 1] = (float.Parse(gridData[3, 1]) * 0.305f).ToString();
                }
            }
            this.motionData = gridData;

            mainForm.SetMotionDataScreen(motionData);
        }

        /// <summary>
        /// Calculates the subtree only when the unit's DimState is not "Dimensioned", so a
        /// dimensioned unit costs one query. The status returned is the calculation's when one
        /// runs, otherwise the DimState query's.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType CalculateMotionDetails(string unitId)
        {
            string[,] retVal = null;

            ReturnType result;
            string[,] calcState;

            result = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out calcState);
            if (!calcState[0, 0].Equals("Dimensioned"))
            {
                result = ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", unitId, ref retVal);
            }
            return result;
        }

        /// <summary>
        /// udVal[0] and udVal[1] are the accelerate and decelerate times, and the constant-speed
        /// time is what remains of MovementTime. Example with MovementTime 1.0, udVal {0.25, 0.25}
        /// and a metric linear distance of 0.3: constTime is 0.5 and peak speed is 0.3 / 0.75 =
        /// 0.4. Acceleration is then 1.6, each ramp distance 0.05 and the constant distance 0.2,
        /// which sum back to 0.3.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateDetails(MotionRequirements mnReq, float[] udVal, bool isMetric)
        {
            ReturnType result;
            float accelTime, decelTime, constTime, speedRead, moveDistance, acceln, decelrn, accelDistDec, decelDistDec, distanceConstant;
            string[,] motionDetail = new string[4, 6];
            int li_tmp = 0;

            accelTime = udVal[0];
            decelTime = udVal[1];
            constTime = mnReq.MovementTime - (accelTime + decelTime);

            getSpeedDistance(mnReq.MovementDistance, accelTime, decelTime, constTime, isMetric, out speedRead, out moveDistance);

            // Float division by a zero ramp time gives infinity rather than throwing. The matching
            // row is then skipped, so such a value is never stored.
            acceln = speedRead / accelTime;
            decelrn = speedRead / decelTime;

            accelDistDec = (0.5f) * acceln * (float)Math.Pow(accelTime, 2);
            decelDistDec = (0.5f) * decelrn * (float)Math.Pow(decelTime, 2);

            distanceConstant = (speedRead * constTime);

            // A segment gets a row only if its duration is non-zero, and li_tmp counts the rows
            // written. Columns are time, speed at the end of the segment, distance, curve type,
            // entry mode and acceleration. The decelerate row ends at speed "0".
            if (accelTime != 0)
            {
                motionDetail[li_tmp, 0] = accelTime.ToString();
                motionDetail[li_tmp, 1] = speedRead.ToString();
                motionDetail[li_tmp, 2] = accelDistDec.ToString();
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 4] = "Speed & Time";
                motionDetail[li_tmp, 5] = acceln.ToString();
                li_tmp++;
            }

            if (constTime != 0)
            {
                motionDetail[li_tmp, 0] = constTime.ToString();
                motionDetail[li_tmp, 1] = speedRead.ToString();
                motionDetail[li_tmp, 2] = distanceConstant.ToString();
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 5] = "0";
                // Both rows hold speedRead.ToString(), so after an accelerate row the constant
                // segment is always entered as time only. Without a preceding row it needs speed
                // and time.
                if (li_tmp > 0)
                {
                    if (motionDetail[li_tmp - 1, 1].Equals(motionDetail[li_tmp, 1]))
                    {
                        motionDetail[li_tmp, 4] = "Const.Speed- time only";
                    }
                    else
                    {
                        motionDetail[li_tmp, 4] = "Speed & Time";
                    }
                }
                else
                {
                    motionDetail[li_tmp, 4] = "Speed & Time";
                }
                li_tmp++;
            }

            if (decelTime != 0)
            {
                motionDetail[li_tmp, 0] = decelTime.ToString();
                motionDetail[li_tmp, 1] = "0";
                motionDetail[li_tmp, 2] = decelDistDec.ToString();
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 4] = "Speed & Time";
                motionDetail[li_tmp, 5] = decelrn.ToString();
                li_tmp++;
            }
                
            if (mnReq.MovementDwellTime != 0)
            {
                motionDetail[li_tmp, 0] = mnReq.MovementDwellTime.ToString();
                motionDetail[li_tmp, 1] = "0";
                motionDetail[li_tmp, 2] = "0";
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 4] = "Dwell segment";
                motionDetail[li_tmp, 5] = "0";
                li_tmp++;
            }

            // The 4-row scratch table is trimmed to the rows actually filled, so no null rows are
            // sent.
            string[,] motData = new string[li_tmp, 6];

            for (int index = 0; index < li_tmp; index++)
            {
                for (int jOut = 0; jOut < 6; jOut++)
                {
                    motData[index, jOut] = motionDetail[index, jOut];
                }
            }


            result = ProjectBridge.ProjectInterface.SetUnitPar(unitId, "SegmentData", motData);

            if (result == DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS)
            {
                ProjectBridge.UI.confirmUserAction();
                CalculateMotionDetails(unitId);
            }

            return result;
        }

        /// <summary>
        /// Splits MovementTime by profile: SYMMETRIC in thirds, TRIANGULAR as a quarter, a half and
        /// a quarter, and TRAPEZOID in two halves with no constant segment. Any other profile
        /// leaves all three times at zero. Example: SYMMETRIC with MovementTime 0.9 and a distance
        /// of 0.6 m gives 0.3 s per segment, peak speed 0.6 / 0.6 = 1.0 and distances 0.15, 0.3 and
        /// 0.15.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateDetails(DRAVEVIO.MCSize.Globals.MotionRequirements mnReq, bool isMetric)
        {
            DRAVEVIO.MCSize.Globals.ReturnType result;
            float accelTime = 0, decelTime = 0, constTime = 0, speedRead, moveDistance;
            
            float accel, deccel, constDist;

            string[,] motionDetail = new string[4, 6];
            int li_tmp = 0;

            switch (mnReq.MotionProfileType)
            {
                case DRAVEVIO.MCSize.Globals.ProfileType.SYMMETRIC:
                    accelTime = mnReq.MovementTime / 3;
                    decelTime = accelTime;
                    constTime = accelTime;
                    break;
                case DRAVEVIO.MCSize.Globals.ProfileType.TRIANGULAR:
                    accelTime = mnReq.MovementTime / 4;
                    decelTime = accelTime;
                    constTime = mnReq.MovementTime / 2;
                    break;
                case DRAVEVIO.MCSize.Globals.ProfileType.TRAPEZOID:
                    accelTime = mnReq.MovementTime / 2;
                    decelTime = accelTime;
                    constTime = 0;
                    break;
                default:
                    break;
            }

            getSpeedDistance(mnReq.MovementDistance, accelTime, decelTime, constTime, isMetric, out speedRead, out moveDistance);

            // Ramp distances use the triangle area, half of speed times time.
            accel = 0.5f * speedRead * accelTime;
            deccel = 0.5f * speedRead * decelTime;
            constDist = speedRead * constTime;

            if (accelTime != 0)
            {
                motionDetail[li_tmp, 0] = accelTime.ToString();
                motionDetail[li_tmp, 1] = speedRead.ToString();
                motionDetail[li_tmp, 2] = accel.ToString();
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 4] = "Speed & time";
                motionDetail[li_tmp, 5] = (speedRead / accelTime).ToString();
                li_tmp++;
            }

            if (constTime != 0)
            {
                motionDetail[li_tmp, 0] = constTime.ToString();
                motionDetail[li_tmp, 1] = speedRead.ToString();
                motionDetail[li_tmp, 2] = constDist.ToString();
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                // Unlike in the other overload, the constant segment here is always entered as
                // time only.
                motionDetail[li_tmp, 4] = "Const.Speed- time only";
                motionDetail[li_tmp, 5] = "0";
                li_tmp++;
            }

            if (decelTime != 0)
            {
                motionDetail[li_tmp, 0] = decelTime.ToString();
                motionDetail[li_tmp, 1] = "0";
                motionDetail[li_tmp, 2] = deccel.ToString();
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 4] = "Speed & time";
                // The acceleration column is speed over accelTime, negated. Every profile above
                // sets decelTime equal to accelTime, so this is the deceleration rate.
                motionDetail[li_tmp, 5] = (speedRead / accelTime * -1).ToString();
                li_tmp++;
            }

            if (mnReq.MovementDwellTime != 0)
            {
                motionDetail[li_tmp, 0] = mnReq.MovementDwellTime.ToString();
                motionDetail[li_tmp, 1] = "0";
                motionDetail[li_tmp, 2] = "0";
                motionDetail[li_tmp, 3] = mnReq.MotionCurveType.ToString();
                motionDetail[li_tmp, 4] = "Dwell segment";
                motionDetail[li_tmp, 5] = "0";
                li_tmp++;
            }

            string[,] motData = new string[li_tmp, 6];

            for (int index = 0; index < li_tmp; index++)
            {
                for (int jOut = 0; jOut < 6; jOut++)
                {
                    motData[index, jOut] = motionDetail[index, jOut];
                }
            }

            result = ProjectBridge.ProjectInterface.SetUnitPar(unitId, "SegmentData", motData);

            if (result == DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS)
            {
                ProjectBridge.UI.confirmUserAction();
                CalculateMotionDetails(unitId);
            }

            return result;
        }

        /// <summary>
        /// Passes straight through to the project interface for the named graph of the given unit.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType GetGraphData(string unitId, string graphName, out DRAVEVIO.MCSize.Globals.HashList graphData)
        {

         return ProjectBridge.ProjectInterface.GetUnitGraphResult(unitId, graphName, out graphData);           
 
        }

        /// <summary>
        ///  This function returns speed or distance
        /// </summary>
        /// <param name="inputDistOrSpeed">input distance or input speed</param>
        /// <param name="accelTime">Acceleration time</param>
        /// <param name="decelTime">deceleration time</param>
        /// <param name="constTime">constant time</param>
        /// <param name="isMetric">is Distance unit of requirements is in Metric(true) or US(false)</param>
        /// <param name="speed">returns speed in rpm,</param>
        /// <param name="moveDistance">returns distance travelled in M</param>
        private void getSpeedDistance(float inputDistOrSpeed, float accelTime, float decelTime, float constTime, bool isMetric, out float speed, out float moveDistance)
        {
            float unitMeasureInM;//taken in Meters for calculations.

            string[,] data = new string[1, 1];
            string[,] distUnit = new string[1, 1];

            DistanceUnitType distanceType;

            // Takes the parent of the stored unitId field, not of any argument, so SetUnit must
            // have run for the right unit.
            string motionId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
            ProjectBridge.ProjectInterface.GetUnitPar(motionId, "RequiredType", out data);

            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "DistanceUnit", out distUnit);
            // Parsing ignores case. A value that names no DistanceUnitType member makes Enum.Parse
            // throw.
            distanceType = (DistanceUnitType)Enum.Parse(typeof(DistanceUnitType), distUnit[0, 0], true);

            #region calculate speed/distance to be used for the profile
            // When the parent's RequiredType is "1" or "5", the input is converted to radian-based
            // units: degrees times π/180, revolutions times 2π, and anything else divided by
            // 9.549296, which equals 60/(2π). For example, 90 degrees gives 1.5708. Otherwise the
            // input is kept as it is when isMetric is true, or multiplied by 0.305 as in
            // ReadMotionDetails.
            if (data[0, 0].Equals("1") || data[0, 0].Equals("5"))
            {
                if (distanceType == DistanceUnitType.UNIT_DEGREE)
                {
                    unitMeasureInM = (inputDistOrSpeed / 180 * 3.1415927f);
                }
                else if (distanceType == DistanceUnitType.REVOLUTION)
                {
                    unitMeasureInM = (inputDistOrSpeed * 2 * 3.1415927f);
                }
                else
                {
                    unitMeasureInM = (inputDistOrSpeed / 9.549296f);
                }
            }
            else if (isMetric == true)
            {
                unitMeasureInM = inputDistOrSpeed;
            }
            else
            {
                unitMeasureInM = inputDistOrSpeed * 0.305f;
            }
            #endregion

            // With RPM or RAD_PER_SEC the input is the peak speed and the distance is derived from
            // it. With any other unit the input is the distance. Ramps count half their time
            // because speed changes linearly, so 0.3 over ramps of 0.25 and a constant time of 0.5
            // gives 0.3 / 0.75 = 0.4.
            if (distanceType == DistanceUnitType.RPM || distanceType == DistanceUnitType.RAD_PER_SEC)
            {
                speed = unitMeasureInM;
                moveDistance = speed * ((accelTime / 2) + constTime + (decelTime / 2));
            }
            else
            {
                moveDistance = unitMeasureInM;
                speed = moveDistance / ((accelTime / 2) + constTime + (decelTime / 2));
            }

        }
    }
}
