/*
 * Sizes a servo motor against a motion profile by comparing the motor's continuous and peak torque
 * curves with the torque the load demands. ComputeMargin sets the continuous and peak torque
 * margins, and ComputeCurrentForSelectedMotor sets per-segment, RMS and peak currents. Both read
 * the inherited Reduction, Requirements and isUserValues state, and take the motor record as an
 * argument. PrepareResults works on the inherited Results record instead: it turns stored required
 * and available values into rounded percent margins and builds the curve, RMS point, current and
 * loss outputs. Mp supplies available peak torque at a given speed to both the margin and graph
 * code.
 */
using System;
using System.Collections;
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configuration Abstract for S. M.
    /// </summary>
    /// <remarks>
    /// Implements general operations for permanent magnet motors and wound rotor motors.
    /// </remarks>
    /// <example>
    /// <code>
    /// ConfAbstractServoMotor conf;
    /// conf.ComputeMargin(...);
    /// </code> 
    /// </example> 
    internal abstract class ConfAbstractServoMotor : ConfMotor
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ConfAbstractServoMotor()
        {
        }

        /// <summary>
        /// Computes the motor sizing margins.
        /// </summary>
        /// <param name="motor">The motor.</param>
        /// <param name="derating">The derating.</param>
        /// <param name="nMax">The n max.</param>
        /// <param name="mMax">The m max.</param>
        /// <param name="rmsSpeed">The RMS speed.</param>
        /// <param name="rmsTorque">The RMS torque.</param>
        protected void ComputeMargin(MotorResults motor, float derating, float[] nMax,
            float[] mMax, float rmsSpeed, float rmsTorque)
        {
            // Tcnrms becomes the continuous torque available at the RMS speed and Qtref its
            // relative excess over the RMS demand. minQt ends as the smallest peak-torque excess
            // found over every checked operating point, and the winning point's available and
            // required torques go to ResTnmin and ReqTnmin.
            float Tcnrms, Qtref;
            float minQt = 0;
            float tempQt = 0, MCntrms = 0;
            float tmpMax = 0;
            float tmpAngle = 0, tmpTorque = 0;
            float segMinQt = 0, speedRpm = 0;
            float[] TorqueValues;
            SegmentData[] segData = Reduction.Mechanics.Motion.MotionSegmentData;
            // Continuous torque falls linearly from Mcs at standstill to MN at motor.Speed. For
            // example, Mcs 10, MN 8, Speed 3000 and rmsSpeed 1500 give 1500 * (8 - 10) / 3000 + 10
            // = 9. At or above motor.Speed nothing is available, so the continuous margin becomes
            // -100 %.
            if (rmsSpeed < motor.Speed)
            {
                Tcnrms = (rmsSpeed * (motor.MN - motor.Mcs) / motor.Speed) + motor.Mcs;
            }
            else
            {
                Tcnrms = 0;
            }
            // Without a user RMS torque requirement, the motor's own RMS torque replaces the
            // argument, so the rmsTorque passed in is ignored.
            if (Requirements.RMSTorque == 0)
            {
                rmsTorque = motor.MotRmsTorque;
            }
            // Continuing the example with derating 0.9, Ksw 1 and rmsTorque 6 gives 9 * 0.9 / 6 -
            // 1 = 0.35, reported as a 35 % continuous margin.
            Qtref = (Tcnrms * derating * motor.Ksw / rmsTorque) - 1;
            motor.ReqTnrms = rmsTorque;
            motor.ResTnrms = Tcnrms * derating * motor.Ksw;
            // Peak demand comes from one of three sources, checked in this order: the user's speed
            // and torque pairs, the winder points, or the motion segments.
            if (isUserValues)
            {
                for (int i = 0; i < mMax.Length; i++)
                {
                    // nMax[i] pairs with mMax[i], so nMax needs at least as many entries as mMax.
                    // If mMax is empty, minQt stays 0 and the motor's Tnmin fields are left as
                    // they were.
                    tmpTorque = Mp(motor, Math.Abs(nMax[i]));
                    tempQt = Math.Abs(tmpTorque / mMax[i]) - 1;
                    if (i == 0)
                    {
                        minQt = tempQt;
                        motor.ResTnmin = tmpTorque;
                        motor.ReqTnmin = Math.Abs(mMax[i]);
                    }
                    else if (tempQt < minQt)
                    {
                        motor.ResTnmin = tmpTorque;
                        minQt = tempQt;
                        motor.ReqTnmin = Math.Abs(mMax[i]);
                    }
                }
            }
            else if (Reduction.Mechanics.IsWinder)
            {
                TorqueValues = new float[Reduction.Mechanics.Results.NumWinderPts];
                // TorqueValues is passed by ref and afterwards read as the required torque at each
                // winder point.
                GetMotorMaxAndRMSTorqueForWinder(motor.Jrot, ref tmpTorque, ref MCntrms, ref TorqueValues, true);
                for (int i = 0; i < Reduction.Mechanics.Results.NumWinderPts; i++)
                {
                    tmpTorque = Mp(motor, Math.Abs(Reduction.Results.WinderAirGapOmega[i] * Utility.THIRTYBYPI));
                    // A zero demand would divide by zero, so in that case the available torque
                    // itself is used as the excess.
                    if (TorqueValues[i] != 0)
                    {
                        tempQt = Math.Abs(tmpTorque / TorqueValues[i]) - 1;
                    }
                    else
                    {
                        tempQt = tmpTorque;
                    }
                    if (i == 0 || tempQt < minQt)
                    {
                        motor.ResTnmin = tmpTorque;
                        minQt = tempQt;
                        motor.ReqTnmin = Math.Abs(TorqueValues[i]);
                    }
                }
            }
            else
            {
                // This call runs before the loop, which reads torqueDynPwr values computed for
                // this motor's rotor inertia.
                GetDynamicTorque(true, motor.Jrot);
                for (int i = 0; i < segData.Length; i++)
                {
                    if (segData[i].CurveType != CurveType.NoTrapezoidal)
                    {
                        // For each trapezoidal segment, torqueDynPwr[0, i, *] holds 11 pairs:
                        // speed at even j and the demanded torque at j + 1. Each segment keeps its
                        // worst pair.
                        for (int j = 0; j <= 20; j += 2)
                        {
                            tmpTorque = Mp(motor, Math.Abs(torqueDynPwr[0, i, j]));
                            tempQt = Math.Abs(tmpTorque / torqueDynPwr[0, i, j + 1]) - 1;
                            if (j == 0)
                            {
                                segMinQt = tempQt;
                                tmpMax = Math.Abs(torqueDynPwr[0, i, j + 1]);
                                tmpAngle = tmpTorque;
                            }
                            else if (tempQt < segMinQt)
                            {
                                segMinQt = tempQt;
                                tmpMax = Math.Abs(torqueDynPwr[0, i, j + 1]);
                                tmpAngle = tmpTorque;
                            }
                        }
                    }
                    else
                    {
                        // A zero speed takes the previous segment's speed. For the first segment
                        // speedRpm keeps its earlier value, which starts at 0.
                        if (Reduction.Results.Omega[i] != 0.0f)
                        {
                            speedRpm = Reduction.Results.Omega[i] * Utility.THIRTYBYPI;
                        }
                        else if (Reduction.Results.Omega[i] == 0.0f && i != 0)
                        {
                            speedRpm = Reduction.Results.Omega[i - 1] * Utility.THIRTYBYPI;
                        }
                        tmpAngle = Mp(motor, Math.Abs(speedRpm));
                        // Required torque adds the segment's maximum load torque to its maximum
                        // acceleration times the rotor inertia.
                        segMinQt = Math.Abs(tmpAngle / (Reduction.Results.MMax[i] + Reduction.Results.AlphaMax[i] * motor.Jrot)) - 1;
                        tmpMax = Math.Abs(Reduction.Results.MMax[i] + Reduction.Results.AlphaMax[i] * motor.Jrot);
                    }
                    //now we have the minimum temp values
                    if (i == 0)
                    {
                        // The first segment seeds the overall minimum. Later segments replace it
                        // only when strictly smaller, so on a tie the earliest segment is kept.
                        minQt = segMinQt;
                        motor.ResTnmin = tmpAngle;
                        motor.ReqTnmin = tmpMax;
                    }
                    else if (segMinQt < minQt)
                    {
                        motor.ResTnmin = tmpAngle;
                        minQt = segMinQt;
                        motor.ReqTnmin = tmpMax;
                    }
                }
            }
            //convert to percent
            motor.TContMargin = Qtref * 100;
            // The margins are stored as fractions times 100, so 0.35 becomes 35.
            motor.TMaxMargin = minQt * 100;
        }

        /// <summary>
        /// Estimates and computes the peak torque available at shaft side
        /// according with given speed input.
        /// </summary>
        /// <param name="motor">The motor.</param>
        /// <param name="nmax">The given shaft speed in rpm.</param>
        /// <returns>Float with value of peak torque available at shaft side.</returns>
        protected static float Mp(MotorResults motor, float nmax)
        {
            // Interpolates linearly along the peak torque curve through (0, Mp0), (Np1, Mp1),
            // (Np2, Mp2) and (Np3, 0), whose breakpoints are taken as increasing. For example, Np1
            // 1000, Mp1 20, Np2 2000, Mp2 15 and nmax 1500 fall in the second span: (1500 - 1000)
            // * (15 - 20) / (2000 - 1000) + 20 = 17.5.
            float tmp = 0.0f;
            float dx, dy, dy1;
            float py1 = motor.Mp0;
            if (nmax <= motor.Np1)
            {
                dx = motor.Np1;
                dy = motor.Mp1;
            }
            else if (nmax <= motor.Np2)
            {
                tmp = motor.Np1;
                py1 = motor.Mp1;
                dx = motor.Np2;
                dy = motor.Mp2;
            }
            else if (nmax <= motor.Np3)
            {
                tmp = motor.Np2;
                py1 = motor.Mp2;
                dx = motor.Np3;
                dy = 0.0f;
            }
            else
            {
                // Above Np3 the motor offers no peak torque, so any positive demand there yields a
                // margin of -100 %.
                dy1 = 0.0f;
                return dy1;
            }
            dy1 = ((nmax - tmp) * (dy - py1) / (dx - tmp) + py1);
            return dy1;
        }

        /// <summary>
        /// Computes the current for each segment and for each axis.
        /// </summary>
        /// <param name="motor">The motor.</param>
        /// <param name="m">The m.</param>
        protected void ComputeCurrentForSelectedMotor(MotorResults motor, float[] m)
        {
            // Converts torque to current through Kt, scaled by the number of motors. Each
            // segment's current and duration go into SegmentCurrent under "CalcCurrents". The
            // method then sets the RMS and peak currents.
            float current = 0;
            float torque2 = 0;
            float intCurrent2 = 0;
            float max = 0;
            float tout;
            float[] mA = new float[m.Length];
            float[,] segCurr = null;
            SegmentData[] segData = Reduction.Mechanics.Motion.MotionSegmentData;
            int numAmounts, i, j, numAxes;
            float cureff;
            numAmounts = Requirements.MotorAmount;
            tout = Reduction.Mechanics.Motion.Results.TotalTime;
            motor.SegmentCurrent = new HashList();
            segCurr = new float[segData.Length, 2];
            if (!Reduction.Mechanics.IsWinder)
            {
                // m needs at least one entry per motion segment. It is copied so that adding the
                // inertia torque leaves the caller's array unchanged.
                Array.Copy(m, 0, mA, 0, m.Length);
                for (i = 0; i < segData.Length; i++)
                {
                    mA[i] += Reduction.Results.AlphaMax[i] * motor.Jrot;
                    current = Math.Abs(mA[i]) / motor.Kt;
                    // The current is passed through Module.ConvDecimals with 0 before it is
                    // stored. The stored value already includes the motor count.
                    segCurr[i, 0] = Convert.ToSingle(Module.ConvDecimals((float)Math.Sqrt(Math.Pow(current, 2)) * numAmounts, 0));
                    segCurr[i, 1] = segData[i].Time;
                    // torque2 accumulates the stored segment current squared times the segment
                    // duration, which feeds the time-weighted RMS below.
                    torque2 += (float)Math.Pow(segCurr[i, 0], 2) * segData[i].Time;
                    max = Utility.Max(max, segCurr[i, 0]);
                }
            }
            else
            {
                // For a winder, each segment covers a run of winder points. OmegaDynPwr[i] is that
                // run's last index, and numAxes is where the next run starts.
                numAxes = 0;
                for (i = 0; i < segData.Length; i++)
                {
                    intCurrent2 = 0;
                    for (j = numAxes; j < Reduction.Results.OmegaDynPwr[i]; j++)
                    {
                        cureff = (Reduction.Results.WinderAirGapM[j] + Reduction.Results.WinderAirGapAlpha[i] *
                            motor.Jrot);
                        current = Math.Abs(cureff) / motor.Kt;
                        // Each winder point contributes its squared current over a fixed 0.1 time
                        // step.
                        intCurrent2 += ((float)Math.Pow(current, 2) * (0.1f));
                        max = Utility.Max(max, current * numAmounts);
                    }
                    // The segment value is the RMS of its points over the segment's time. The
                    // peak, however, is taken from the unrounded per-point currents.
                    segCurr[i, 0] = Convert.ToSingle(Module.ConvDecimals((float)Math.Sqrt(intCurrent2 / segData[i].Time) *
                        numAmounts, 0));
                    segCurr[i, 1] = segData[i].Time;
                    torque2 += (float)Math.Pow(segCurr[i, 0], 2) * segData[i].Time;
                    numAxes = (int)Reduction.Results.OmegaDynPwr[i] + 1;
                }
            }

            motor.SegmentCurrent.Add("CalcCurrents", segCurr);
            // User RMS speed and torque take precedence, then a full S-curve profile, and
            // otherwise the time-weighted RMS of the segments. For example, 4 A for 1 s and 2 A
            // for 3 s over a total of 4 s give sqrt((16 + 12) / 4) ≈ 2.65 A.
            if (Requirements.RMSSpeed != 0 && Requirements.RMSTorque != 0)
            {
                motor.RMSCurrent = Requirements.RMSTorque / motor.Kt;
            }
            else if (Reduction.Mechanics.Motion.Results.FullSCurve)
            {
                motor.RMSCurrent = motor.MotRmsTorque / motor.Kt;
            }
            else
            {
                motor.RMSCurrent = (float)Math.Sqrt(torque2 / tout);
            }
            motor.MaxCurrent = max;
            motor.IMax = max;
            motor.Icont = motor.RMSCurrent;
        }


        /// <summary>
        /// Computes the actual current graph.
        /// </summary>
        protected void ComputeActualCurrentGraph()
        {
            // Each performance point becomes a speed and current point. The current is the
            // absolute value of inertia torque plus load torque, divided by Kt and multiplied by
            // the motor count.
            Results.ActualCurrentGraphs = new HashList();
            float torque = 0;
            ArrayList fakeCurrentXY = new ArrayList();
            FloatPoint fakeCurrent = new FloatPoint();
            // numPoints counts down through a segment. Starting one higher makes the first segment
            // span NUM_POINTS_PER_S_CURVE + 1 points and each later segment NUM_POINTS_PER_S_CURVE
            // points.
            int numPoints = Utility.NUM_POINTS_PER_S_CURVE + 1, contosSTemp = 0;
            SegmentData[] segData = Reduction.Mechanics.Motion.MotionSegmentData;

            for (int i = 0; i < Reduction.Results.PerformanceCurve.Count; i++)
            {
                fakeCurrent.X = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i]).Y *
                    Utility.THIRTYBYPI;
                torque = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i]).X *
                    Results.Jrot;
                torque += ((FloatPoint)Reduction.Results.PerformanceCurve[i]).Y;
                fakeCurrent.Y = Math.Abs(torque) / Results.Kt * Requirements.MotorAmount;
                // At a segment boundary, a segment that has just ended as NoTrapezoidal gets an
                // extra point at the previous speed with the new current. This draws the current
                // jump as a vertical step. The first boundary occurs at i = NUM_POINTS_PER_S_CURVE
                // + 1, so i - 1 is valid.
                if (numPoints == 0)
                {
                    if (segData[contosSTemp].CurveType == CurveType.NoTrapezoidal)
                    {
                        fakeCurrent.X = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i - 1]).Y * Utility.THIRTYBYPI;
                        fakeCurrentXY.Add(fakeCurrent);
                        fakeCurrent.X = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i]).Y * Utility.THIRTYBYPI;
                    }
                    contosSTemp++;
                    numPoints = Utility.NUM_POINTS_PER_S_CURVE;
                }
                numPoints -= 1;
                fakeCurrentXY.Add(fakeCurrent);
            }
            Results.ActualCurrentGraphs.Add("ActualCurrentGraph", fakeCurrentXY);
        }


        /// <summary>
        /// Prepares the motor sizing results.
        /// </summary>
        protected void PrepareResults()
        {
            ArrayList dOmegaPositive, dTorquePositive, dTorqueNegative,
                dOmegaNegative, dBoth, dOmegaZero;
            FloatPoint temp = new FloatPoint();
            HashList motorGraphsTMP = new HashList();
            // Each margin is (available / required - 1) * 100, rounded. For example, ResTnrms 8.1
            // and ReqTnrms 6 give 35.
            Results.MarTnrms = (float)Math.Round((Results.ResTnrms / Results.ReqTnrms - 1) * 100);
            Results.MarTnmin = (float)Math.Round((Results.ResTnmin / Results.ReqTnmin - 1) * 100);
            Results.ReqPnrms = Reduction.Results.RmsPower;
            Results.ResPnrms = Results.Power;
            Results.MarPnrms = (float)Math.Round((Results.ResPnrms / Results.ReqPnrms - 1) * 100);

            Results.MotorGraphs = new HashList();
            Results.PerformanceGraphs = new HashList();

            // QuadrantVal needs four entries. Each enabled quadrant gets the peak torque curve
            // mirrored into that quadrant: Q1 keeps both signs positive, Q2 negates torque, Q3
            // negates both, and Q4 negates speed.
            if (Reduction.Results.QuadrantVal[0].Quadrant)
            {
                dTorquePositive = new ArrayList();
                temp.X = 0;
                temp.Y = Results.Mp0;
                dTorquePositive.Add(temp);
                temp.X = Results.Np1;
                temp.Y = Results.Mp1;
                dTorquePositive.Add(temp);
                temp.X = Results.Np2;
                temp.Y = Results.Mp2;
                dTorquePositive.Add(temp);
                temp.X = Results.Np3;
                temp.Y = 0;
                dTorquePositive.Add(temp);
                motorGraphsTMP.Add("Q1", dTorquePositive);
            }
            if (Reduction.Results.QuadrantVal[1].Quadrant)
            {
                dTorqueNegative = new ArrayList();
                temp.X = 0;
                temp.Y = -1 * Results.Mp0;
                dTorqueNegative.Add(temp);
                temp.X = Results.Np1;
                temp.Y = -1 * Results.Mp1;
                dTorqueNegative.Add(temp);
                temp.X = Results.Np2;
                temp.Y = -1 * Results.Mp2;
                dTorqueNegative.Add(temp);
                temp.X = Results.Np3;
                temp.Y = 0;
                dTorqueNegative.Add(temp);
                motorGraphsTMP.Add("Q2", dTorqueNegative);
            }
            if (Reduction.Results.QuadrantVal[2].Quadrant)
            {
                dOmegaNegative = new ArrayList();
                temp.X = 0;
                temp.Y = -1 * Results.Mp0;
                dOmegaNegative.Add(temp);
                temp.X = -1 * Results.Np1;
                temp.Y = -1 * Results.Mp1;
                dOmegaNegative.Add(temp);
                temp.X = -1 * Results.Np2;
                temp.Y = -1 * Results.Mp2;
                dOmegaNegative.Add(temp);
                temp.X = -1 * Results.Np3;
                temp.Y = 0;
                dOmegaNegative.Add(temp);
                motorGraphsTMP.Add("Q3", dOmegaNegative);
            }
            if (Reduction.Results.QuadrantVal[3].Quadrant)
            {
                dOmegaPositive = new ArrayList();
                temp.X = 0;
                temp.Y = Results.Mp0;
                dOmegaPositive.Add(temp);
                temp.X = -1 * Results.Np1;
                temp.Y = Results.Mp1;
                dOmegaPositive.Add(temp);
                temp.X = -1 * Results.Np2;
                temp.Y = Results.Mp2;
                dOmegaPositive.Add(temp);
                temp.X = -1 * Results.Np3;
                temp.Y = 0;
                dOmegaPositive.Add(temp);
                motorGraphsTMP.Add("Q4", dOmegaPositive);
            }
            Results.MotorGraphs.Add("MaxTorqueCurves", motorGraphsTMP);
            // This is the same continuous torque line that ComputeMargin uses, scaled by Ksw but
            // without the derating factor.
            dOmegaZero = new ArrayList();
            temp.X = 0;
            temp.Y = Results.Mcs * Results.Ksw;
            dOmegaZero.Add(temp);
            temp.X = Results.Speed;
            temp.Y = Results.MN * Results.Ksw;
            dOmegaZero.Add(temp);
            temp.X = Results.Speed;
            temp.Y = 0;
            dOmegaZero.Add(temp);
            Results.MotorGraphs.Add("ContLoadabilityCurve", dOmegaZero);
            Results.IsUserValues = isUserValues;

            dBoth = new ArrayList();
            // The RMS point uses the same fallbacks as ComputeMargin: the user's values when they
            // are set, otherwise the first reduced speed and the motor's RMS torque.
            if (Requirements.RMSSpeed != 0)
            {
                temp.X = Requirements.RMSSpeed;
            }
            else
            {
                temp.X = Reduction.Results.RedSpeed[0];
            }
            if (Requirements.RMSTorque != 0)
            {
                temp.Y = Requirements.RMSTorque;
            }
            else
            {
                temp.Y = Results.MotRmsTorque;
            }
            dBoth.Add(temp);
            Results.MotorGraphs.Add("RMSTorque", dBoth);
            // Dynamic torques are refreshed for the selected rotor inertia before the maximum
            // dynamic torques and the current graph, which are computed from them.
            if (!Reduction.Mechanics.IsWinder)
            {
                GetDynamicTorque(true, Results.Jrot);
            }
            GetMaxDynamicTorques();
            ComputeActualCurrentGraph();

            Results.PerformanceGraphs.Add("PerformanceCurve", Reduction.Results.PerformanceCurve);
            // A zero Ruv is replaced by 1, so the loss below is not forced to zero.
            if (Results.Ruv == 0)
            {
                Results.Ruv = 1;
            }
            Results.Plossmotor = (float)((2.2366875 * Results.Ruv *
                Math.Pow(Results.Current, 2) * Requirements.MotorAmount) / 1000);
        }
    }
}
