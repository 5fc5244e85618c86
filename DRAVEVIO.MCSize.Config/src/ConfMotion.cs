/*
 * Holds one motion profile as a list of segments plus the user's requirements, and turns it into
 * summary figures and sampled curves. Calculate sums time and distance and finds the fastest
 * segment. It then fills the speed, displacement and acceleration graphs segment by segment
 * through computeSegmentGraph, and marks the profile DIMENSIONED on success.
 * ComputeMotionAirGapValues resamples the same segments at a fixed interval into caller-supplied
 * arrays, using the shared AirGapIndex, signSpeed and signAcln fields, and it reads
 * Results.TotalTime, so Calculate has to run first. The string-keyed GetUnitParValue,
 * SetUnitParValue and GetUnitResult methods exchange settings and results as text, with units and
 * labels switched to rotational forms for some mechanics and load types.
 */
using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    ///<summary>
    ///Encapsulates the motion profile settings.
    ///</summary>
    internal class ConfMotion
    {
        /// <summary>
        /// Passed to Designer.PushMessage so that error messages raised by this profile carry its
        /// key.
        /// </summary>
        private string id;

        /// <summary>
        /// Read only for its mechanics type, which decides whether result units and the distance
        /// label switch to rotational forms; it must be set before GetUnitResult or GetUnitParValue
        /// need units, or those calls end in their catch blocks.
        /// </summary>
        private ConfMechanics confMechanics;
        /// <summary>
        /// Segments in time order: each one runs from the previous segment's end speed (zero for
        /// the first) to its own Speed over its own Time. Null until set through MotionSegmentData
        /// or SetUnitParValue.
        /// </summary>
        private SegmentData[] segmentData;
        /// <summary>
        /// Replaced by a new object on every Calculate call; both GetUnitResult overloads and
        /// ComputeAirSpeedAcceleration read their values from here.
        /// </summary>
        private MotionResults motionResults;
        private MotionRequirements motionRequirements;
        /// <summary>
        /// Set to DIMENSIONED only at the end of a successful Calculate; the constructor and an
        /// empty profile set NOTDIMENSIONED, and the full result table is built only when it is not
        /// NOTDIMENSIONED.
        /// </summary>
        private State dimState;
        /// <summary>
        /// Sign of the most recent nonzero segment speed seen by ComputeMotionAirGapValues; it
        /// starts at 1 and is not reset between calls.
        /// </summary>
        int signSpeed = 1;
        /// <summary>
        /// Sign of the most recent nonzero, non-NaN segment acceleration seen by
        /// ComputeMotionAirGapValues; like signSpeed it starts at 1 and carries over between calls.
        /// </summary>
        int signAcln = 1;
        /// <summary>
        /// Index of the last sample written to the air-gap arrays; -1 means nothing is written yet,
        /// which is how ComputeAirSpeedAcceleration recognises the first segment.
        /// </summary>
        int AirGapIndex;
        internal State DimState
        {
            set
            {
                dimState = value;
            }
            get
            {
                return dimState;
            }
        }
        internal MotionResults Results
        {
            set
            {
                motionResults = value;
            }
            get
            {
                return motionResults;
            }
        }
        internal MotionRequirements Requirements
        {
            set
            {
                motionRequirements = value;
            }
            get
            {
                return motionRequirements;
            }
        }
        internal SegmentData[] MotionSegmentData
        {
            set
            {
                segmentData = value;
            }
            get
            {
                return segmentData;
            }
        }
        internal string ID
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        internal ConfMechanics Mechanics
        {
            set
            {
                confMechanics = value;
            }
            get
            {
                return confMechanics;
            }
        }
        /// <summary>
        /// Only Requirements is created here. Segment data, mechanics and results stay null until
        /// set, so calling Calculate or the string getters too early ends in their catch blocks
        /// with UNSUCCESSFUL.
        /// </summary>
        internal ConfMotion()
        {
            motionRequirements = new MotionRequirements();          
            DimState = State.NOTDIMENSIONED;
        }

        /// <summary>
        /// Method to compute the results based on values entered by customer
        /// </summary>
        /// <returns></returns>
        internal ReturnType Calculate()
        {
            // Any exception, such as a null segment array or reading a segment index that does not
            // exist, ends in UNSUCCESSFUL without changing DimState.
            try
            {
                Single prevSpeed = 0.0f;
                Single acln;
                Single jerk;
                Single tj;
                int maxSegment = 0;
                CurveConstants curveconstants;
                Single maxSpeed;
                Single time = 0.0f;
                // The new results object is assigned before the emptiness check, so even a failed
                // run discards the graphs of the previous one.
                motionResults = new MotionResults();
                if (segmentData.Length > 0)
                {
                    motionResults.TotalTime = 0.0f;
                    motionResults.TotalDistance = 0.0f;
                    // The graphs must start empty: computeSegmentGraph uses SpeedGraph.Count == 0
                    // to recognise the first segment and add the starting point.
                    motionResults.DisplacementGraph = new ArrayList();
                    motionResults.AccelerationGraph = new ArrayList();
                    motionResults.SpeedGraph = new ArrayList();
                    motionResults.IsMotionChanged = true;
                    motionResults.IsAirGapValuesChanged = true;
                    // The search starts from the first segment's speed as given and keeps the
                    // index of the largest absolute speed. Ties keep the earlier index because the
                    // comparison is strict. Example: speeds 1.5, 2, 0 give MaxVelocity 2 and
                    // maxSegment 1.
                    maxSpeed = segmentData[0].Speed;

                    for (int i = 0; i < segmentData.Length; i++)
                    {
                        motionResults.TotalDistance += segmentData[i].Distance;
                        motionResults.TotalTime += segmentData[i].Time;
                        if (maxSpeed < Math.Abs(segmentData[i].Speed))
                        {
                            maxSpeed = Math.Abs(segmentData[i].Speed);
                            maxSegment = i;
                        }
                    }

                    motionResults.MaxVelocity = maxSpeed;
                    //Computation of all parameters

                    MotionCurveTable table = MotionCurveTable.GetInstance();

                    // for every segment of the profile
                    for (int i = 0; i < segmentData.Length; i++)
                    {
                        curveconstants = table.GetCurveConstants(segmentData[i].CurveType);
                        // Average acceleration of the segment: the change from the previous end
                        // speed over this segment's time. Example: previous speed 0, Speed 2, Time
                        // 0.5 gives acln 4. A zero Time gives an infinite or NaN float rather than
                        // an exception, and computeSegmentGraph then adds no curve for it.
                        acln = (segmentData[i].Speed - prevSpeed) / segmentData[i].Time;
                        // Jerk and tj scale with the constants MotionCurveTable holds for the
                        // curve type, so the same average acceleration gives a different shape per
                        // CurveType; tj is the length of the acceleration ramp at each end of the
                        // segment.
                        jerk = (curveconstants.Jerk * acln) / segmentData[i].Time;
                        tj = (curveconstants.AcelJerkFactor) * segmentData[i].Time;
                        // Points are appended after those of the earlier segments, and the running
                        // time gives each segment its absolute start on the X axis.
                        computeSegmentGraph(time, segmentData[i].Time, segmentData[i].Speed, jerk, tj, segmentData[i].CurveType);
                        time += segmentData[i].Time;
                        prevSpeed = segmentData[i].Speed;
                    }


                    // Dynamic velocity, the S-curve flag and the max-segment index are set only
                    // when the fastest segment is not TRIANGULAR; otherwise they stay as the new
                    // results object holds them.
                    if (segmentData[maxSegment].CurveType != CurveType.TRIANGULAR)
                    {
                        curveconstants = table.GetCurveConstants(segmentData[maxSegment].CurveType);
                        motionResults.MaxDynVelocity = maxSpeed * curveconstants.Vdynpower;
                        motionResults.Scurve = true;
                        motionResults.MaxSegmentIndex = maxSegment;
                    }
                    if (segmentData[maxSegment].CurveType == CurveType.FULLSINE)
                    {
                        motionResults.FullSCurve = true;
                    }
                    // For profiles other than MULTISEG, the first segment serves as both the
                    // acceleration and the deceleration ramp. Example: Speed 2 over Time 0.5 gives
                    // Acceleration and Deceleration of 4, and both times 0.5.
                    if (motionRequirements.MotionProfileType != ProfileType.MULTISEG)
                    {
                        motionResults.Acceleration = segmentData[0].Speed / segmentData[0].Time;
                        motionResults.Deceleration = motionResults.Acceleration;
                        motionResults.AccelTime = segmentData[0].Time;
                        motionResults.Deceltime = motionResults.AccelTime;
                    }
                    else
                    {
                        if (segmentData.Length > 3)
                        {
                            motionResults.Acceleration = segmentData[0].Speed / segmentData[0].Time;
                            motionResults.Deceleration = segmentData[2].Speed / segmentData[1].Time;
                            motionResults.AccelTime = segmentData[0].Time;
                            motionResults.Deceltime = segmentData[2].Time;
                        }
                        // With three or more segments, a third segment with zero speed and zero
                        // distance counts as a rest, so the second segment is taken as the
                        // deceleration; otherwise the third segment is. In both cases the first
                        // segment's speed is divided by the chosen ramp time.
                        if (segmentData.Length > 2)
                        {
                            if (segmentData[2].Speed == 0.0f && segmentData[2].Distance == 0.0f)
                            {
                                motionResults.Acceleration = segmentData[0].Speed / segmentData[0].Time;
                                motionResults.Deceleration = segmentData[0].Speed / segmentData[1].Time;
                                motionResults.AccelTime = segmentData[0].Time;
                                motionResults.Deceltime = segmentData[1].Time;
                            }
                            else
                            {
                                motionResults.Acceleration = segmentData[0].Speed / segmentData[0].Time;
                                motionResults.Deceleration = segmentData[0].Speed / segmentData[2].Time;
                                motionResults.AccelTime = segmentData[0].Time;
                                motionResults.Deceltime = segmentData[2].Time;
                            }
                        }
                        else
                        {
                            // With fewer than three segments, the second segment is taken as the
                            // deceleration. A one-segment MULTISEG profile fails on index 1, and
                            // the catch returns UNSUCCESSFUL.
                            motionResults.Acceleration = segmentData[0].Speed / segmentData[0].Time;
                            motionResults.Deceleration = segmentData[0].Speed / segmentData[1].Time;
                            motionResults.AccelTime = segmentData[0].Time;
                            motionResults.Deceltime = segmentData[1].Time;
                        }
                    }

                    // Reached only after every segment has been graphed; the state change is the
                    // signal GetUnitResult checks before building the result table.
                    DimState = State.DIMENSIONED;
                    return ReturnType.SUCCESS;
                }
                else
                {
                    // An empty segment array is reported to the designer and leaves the profile
                    // undimensioned.
                    Designer.PushMessage(this.ID, "Error : Motion profile is empty check the inputs");
                    DimState = State.NOTDIMENSIONED;
                    return ReturnType.UNSUCCESSFUL;
                }
            }
            catch (Exception)
            {
                return ReturnType.UNSUCCESSFUL;
            }
        }

        /// <summary>
        /// method to comput the graphs to be plotted depending on speed, accln , dis and time
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="segmentTime"></param>
        /// <param name="speed"></param>
        /// <param name="jerk"></param>
        /// <param name="tj"></param>
        /// <param name="curveType"></param>
        private void computeSegmentGraph(Single startTime, Single segmentTime, Single speed, Single jerk, Single tj, CurveType curveType)
        {
            // Samples one segment in three phases measured from its start: a jerk ramp over [0,
            // tj), constant acceleration jerk*tj up to segmentTime - tj, and a ramp down in which
            // the acceleration jerk*(segmentTime - t) reaches zero at the segment end. Speed and
            // displacement are offset by the last points already in the graphs, so segments join
            // without jumps.
            Single deltaTime;
            
            Single currentTime = 0.0f;
            int loopCounter = 0;
            int maximumLoops;

            Single previousSpeed; // speed at the beginning of the segment
            Single previousDistance;

            try
            {
                // Each segment gets Utility.NUM_POINTS_PER_S_CURVE equal steps whatever its
                // length, so short segments are sampled more densely in time.
                deltaTime = segmentTime / Utility.NUM_POINTS_PER_S_CURVE;

                // A zero-length segment adds nothing, except when it comes first: then one point
                // records its speed at startTime, with zero displacement and zero acceleration, so
                // the graphs have a start.
                if (segmentTime == 0 )
                {
                    if (motionResults.SpeedGraph.Count == 0)
                    {
                        FloatPoint pt1;
                        pt1.X = startTime;
                        pt1.Y = speed;
                        motionResults.SpeedGraph.Add(pt1);
                        pt1.Y = 0;
                        motionResults.DisplacementGraph.Add(pt1);
                        motionResults.AccelerationGraph.Add(0.0f);
                        return;
                    }
                    return;
                }

                // For the first segment with a duration, a point at (startTime, 0) opens the speed
                // and displacement graphs. loopCounter starts at 1 with maximumLoops N, which
                // yields N sampled points after it. For TRIANGULAR curves no starting acceleration
                // is added here; the first computed value is added twice further down instead.
                if (motionResults.SpeedGraph.Count == 0 && segmentTime!=0)
                {
                    previousSpeed = 0.0f;
                    previousDistance = 0.0f;
                    FloatPoint pt;
                    pt.X = startTime;
                    pt.Y = 0;
                    motionResults.SpeedGraph.Add(pt);
                    motionResults.DisplacementGraph.Add(pt);
                    if (curveType != CurveType.TRIANGULAR)
                    {
                        motionResults.AccelerationGraph.Add(0.0f);
                    }
                    loopCounter++;
                    maximumLoops = Utility.NUM_POINTS_PER_S_CURVE;


                }
                else
                {
                    if (motionResults.SpeedGraph.Count == 0)
                    {
                        previousSpeed = 0.0f;
                        previousDistance = 0.0f;
                    }
                    else
                    {
                        // Later segments continue from the last speed and displacement points and
                        // add no start point; loopCounter 0 with maximumLoops N-1 again yields N
                        // points per segment.
                        previousSpeed = ((FloatPoint)motionResults.SpeedGraph[motionResults.SpeedGraph.Count - 1]).Y;
                        previousDistance = ((FloatPoint)motionResults.DisplacementGraph[motionResults.DisplacementGraph.Count - 1]).Y;
                    }
                    maximumLoops = Utility.NUM_POINTS_PER_S_CURVE-1;

                }

                do
                {
                    int prjSign;
                    int prevSign;

                    // prjSign is the direction the speed has to keep in the ramp-down phase. For a
                    // segment that ends at zero speed, it comes from the last speed point, so
                    // stopping from a negative speed is checked against the negative direction.
                    if (speed != 0.0f)
                        prjSign = Math.Sign(speed);
                    else
                        prjSign = Math.Sign((Single)((FloatPoint)(motionResults.SpeedGraph[motionResults.SpeedGraph.Count - 1])).Y);

                    // prevSign feeds the TRIANGULAR check in the ramp-down phase, which holds the
                    // acceleration when its sign changes.
                    if (motionResults.AccelerationGraph.Count != 0 && speed != 0.0f)
                        prevSign = Math.Sign((Single)motionResults.AccelerationGraph[motionResults.SpeedGraph.Count - 1]);
                    else
                        prevSign = Math.Sign(speed);
                    loopCounter++;
                    // currentTime accumulates in floats, so the loop also stops once it reaches
                    // segmentTime, even before the counter runs out.
                    currentTime += deltaTime;
                    FloatPoint pt;
                    pt.X = startTime + currentTime;
                    // Ramp-up phase: a = jerk*t, v = v0 + jerk*t²/2, s = s0 + v0*t + jerk*t³/6. At
                    // t = tj the speed has gained jerk*tj²/2, the same value the middle-phase
                    // formula gives at tj, so the curve stays continuous.
                    if (currentTime >= 0 && currentTime < tj)
                    {
                        // Graphs plotted according to which phase the profile is in.
                        pt.Y = (jerk * ((Single)Math.Pow((Double)currentTime, 2))) / 2.0f + previousSpeed;
                        motionResults.SpeedGraph.Add(pt);
                        // When a TRIANGULAR segment opens the profile, the acceleration list is
                        // still empty because no start value was added, so the first value is
                        // written twice to line it up with the speed list's start point.
                        if (motionResults.AccelerationGraph.Count == 0 && curveType == CurveType.TRIANGULAR)
                        {
                            motionResults.AccelerationGraph.Add(jerk * (Single)currentTime);
                        }
                        motionResults.AccelerationGraph.Add(jerk * (Single)currentTime);
                        pt.Y = (0.166666666666666666667f * jerk * (Single)(Math.Pow((Double)currentTime, 3))) + previousDistance + previousSpeed * currentTime;
                        motionResults.DisplacementGraph.Add(pt);
                    }
                    else if (currentTime >= tj && currentTime <= segmentTime - tj)
                    {
                        // Constant-acceleration phase: a = jerk*tj, and the speed grows linearly
                        // from v0 + jerk*tj²/2 at t = tj.
                        pt.Y = jerk * tj * currentTime - ((Single)Math.Pow((Double)tj, 2) / 2.0f) * jerk + previousSpeed;
                        motionResults.SpeedGraph.Add(pt);
                        // Same length alignment as in the ramp-up phase, for a TRIANGULAR first
                        // segment whose first sample already falls in this phase.
                        if (motionResults.AccelerationGraph.Count == 0 && curveType == CurveType.TRIANGULAR)
                        {
                            motionResults.AccelerationGraph.Add(jerk * tj);
                        }
                        motionResults.AccelerationGraph.Add(jerk * tj);
                        pt.Y = (tj * (Single)(Math.Pow((Double)currentTime, 2) / 2.0f) - (0.5f) * ((Single)Math.Pow((Double)tj, 2)) * currentTime + .16666666666666667f * (Single)(Math.Pow((Double)tj, 3))) * jerk + previousDistance +
                                previousSpeed * currentTime;
                        motionResults.DisplacementGraph.Add(pt);
                    }

                    else
                    {
                        // Ramp-down phase: the speed is the integral of jerk*(segmentTime - t),
                        // joined to the middle phase at segmentTime - tj. Both formulas give v0 +
                        // jerk*(tj*segmentTime - 1.5*tj²) there.
                        Single updatedSpeed = jerk * segmentTime * currentTime - 0.5f * jerk * (Single)(Math.Pow((Double)currentTime, 2))
                                        - jerk * (Single)(Math.Pow((Double)tj, 2)) + jerk * tj * segmentTime -
                                        (Single)(Math.Pow((Double)segmentTime, 2)) * jerk / 2.0f + previousSpeed;
                        // If the computed speed crosses zero to the side opposite prjSign, the
                        // point is set to the segment's target speed instead.
                        if (Math.Sign(updatedSpeed) == prjSign || updatedSpeed == 0.0f)
                            pt.Y = updatedSpeed;
                        else
                            pt.Y = speed;
                        motionResults.SpeedGraph.Add(pt);
                        float updatedAccel = jerk * segmentTime - jerk * currentTime;
                        // Same length alignment as in the earlier phases, for a first TRIANGULAR
                        // segment whose first sample lands in the ramp-down.
                        if (motionResults.AccelerationGraph.Count == 0 && curveType == CurveType.TRIANGULAR)
                        {
                            motionResults.AccelerationGraph.Add(updatedAccel);
                        }
                        // For TRIANGULAR curves, the previous acceleration value is repeated
                        // instead of the formula value when the sign changes against prevSign, or
                        // at the exact segment end.
                        if ((prevSign != Math.Sign(updatedAccel) && updatedAccel != 0.0f && curveType == CurveType.TRIANGULAR) || (currentTime == segmentTime && curveType == CurveType.TRIANGULAR))//Changes for CR # 3225
                        {
                            updatedAccel = (float)motionResults.AccelerationGraph[motionResults.AccelerationGraph.Count - 1];
                        }
                        motionResults.AccelerationGraph.Add(updatedAccel);
                        // Displacement here is the integral of the ramp-down speed, offset by the
                        // previous distance and v0*t so that it joins the middle phase.
                        pt.Y = (0.5f * segmentTime * (Single)(Math.Pow((Double)currentTime, 2)) - 0.16666666666666667f * (Single)(Math.Pow((Double)currentTime, 3))
                                + (tj * segmentTime - (Single)(Math.Pow((Double)tj, 2)) - (Single)(Math.Pow((Double)segmentTime, 2)) / 2.0f) * currentTime
                                + (Single)(Math.Pow((Double)segmentTime, 3)) / 6.0f - (Single)(Math.Pow((Double)segmentTime, 2)) * tj / 2.0f +
                                segmentTime * (Single)(Math.Pow((Double)tj, 2)) / 2.0f) * jerk + previousDistance + previousSpeed * currentTime;
                        motionResults.DisplacementGraph.Add(pt);

                    }

                } while (loopCounter <= maximumLoops && currentTime < segmentTime);

            }
            catch (Exception)
            {
                // The error is reported and not rethrown, so Calculate still returns SUCCESS with
                // the points added before the failure.
                Designer.PushMessage(this.ID, "Error: error occured in computations. Please check the motion profile data.");

            }
        }

        // ***         ***
        // Function that computes and returns speed and acceleration as required an increments of 
        // "interval"
        // ***         ***
        internal void ComputeMotionAirGapValues(Single interval, ref Single[] time, ref Single[] speed,
            ref Single[] accln, ref int numPts)
        {
            // Resamples the profile at a fixed step into the caller's arrays. They are written by
            // index and never replaced, so they must already hold every sample. Results.TotalTime
            // is read while sampling, so Calculate must have run on the same segments.
            Single acln;
            Single jerk;
            Single tj;
            Single prevSpeed = 0.0f;
            Single time_ = 0.0f;

            // Resetting to -1 makes the first segment with a duration include a sample at time
            // zero.
            AirGapIndex = -1;
            CurveConstants curveconstants;
            MotionCurveTable table = MotionCurveTable.GetInstance();
            // for every segment of the profile
            for (int i = 0; i < segmentData.Length; i++)
            {
                curveconstants = table.GetCurveConstants(
                    segmentData[i].CurveType);

                // path acceleration for the current segment
                acln = (segmentData[i].Speed - prevSpeed) /
                    segmentData[i].Time;

                // path jerk for the current segment
                jerk = (curveconstants.Jerk * acln) /
                    segmentData[i].Time;

                // path acc/dec time constant
                tj = (curveconstants.AcelJerkFactor) * segmentData[i].Time;

                // A zero-speed segment keeps the previous direction, so a final stop is still
                // judged against the direction of travel. signAcln likewise skips zero
                // accelerations and the NaN that a zero-time segment with no speed change
                // produces.
                if (segmentData[i].Speed != 0)
                    signSpeed = Math.Sign(segmentData[i].Speed);

                if (acln != 0 && !Single.IsNaN(acln))
                    signAcln = Math.Sign(acln);

                // The same per-segment acceleration, jerk and tj as in Calculate are passed on,
                // with time_ as the segment's absolute start.
                ComputeAirSpeedAcceleration(time_, segmentData[i].Time,
                    segmentData[i].Speed, jerk, tj,
                    segmentData[i].CurveType, interval, ref time,
                    ref speed, ref accln);

                time_ += segmentData[i].Time;
                prevSpeed = segmentData[i].Speed;
            }

            // Both end accelerations are overwritten with their inner neighbours. At least two
            // samples are needed, since indices 1 and AirGapIndex - 1 are read.
            accln[0] = accln[1];
            accln[AirGapIndex] = accln[AirGapIndex - 1];
            // numPts tells the caller how many leading entries are valid; entries beyond it are
            // left untouched.
            numPts = AirGapIndex + 1;
        }

        private void ComputeAirSpeedAcceleration(Single startTime,
           Single segmentTime, Single v, Single jerk, Single tj,
           CurveType curveType, Single interval, 
           ref Single[] time, ref Single[] speed, ref Single[] accln)
        {
            // Writes the samples for one segment at steps of interval, continuing from
            // AirGapIndex. It uses the same three-phase formulas as computeSegmentGraph, but in
            // the two later phases it repeats the previous sample instead of accepting a sign
            // against signSpeed or signAcln.
            Single deltaTime;
            Single previousSpeed; // speed at the beginning of the segment
            Single currentSpeed = 0.0f;
            Single currentAccln = 0.0f;
            bool atSegmentEnd = false;

            if (segmentTime != 0.0)
            {
                // The first segment with a duration starts at deltaTime 0 and speed 0, which gives
                // a sample at its start. Later segments start one interval after their start time
                // and take their starting speed from the last sample written.
                if (AirGapIndex == -1)
                {
                    previousSpeed = 0.0f;
                    deltaTime = 0.0f;
                }
                else
                {
                    previousSpeed = speed[AirGapIndex];
                    deltaTime = interval;
                }

                // compute speed and acceleration for each segment with step "interval"
                // computing segment by segment so we won't have to reinitialize when we get to the 
                // next segment
                while (deltaTime <= segmentTime)
                {
                    // Rounding to three decimals stops repeated float additions of interval from
                    // drifting; the stored time is rounded the same way.
                    deltaTime = (Single)Math.Round(deltaTime, 3);

                    AirGapIndex++;

                    time[AirGapIndex] = (Single)Math.Round((startTime +
                        deltaTime), 3);
                    // In the ramp-up phase, speed and acceleration are stored as computed, with no
                    // sign check.
                    if (deltaTime >= 0.0f && deltaTime < tj)
                    {
                        // Computation of Speeds and acceleration
                        accln[AirGapIndex] = jerk * deltaTime;
                        speed[AirGapIndex] = (jerk *
                            (Single)Math.Pow(deltaTime, 2)) / 2.0f +
                            previousSpeed;
                    }
                    else if (deltaTime >= tj && deltaTime < segmentTime - tj)
                    {
                        currentSpeed = jerk * tj * deltaTime - ((Single)Math.Pow(tj, 2) / 2.0f) *
                            jerk + previousSpeed;
                        currentAccln = jerk * tj;
                    }
                    else // deltaTime >= (segmentTime - tj)
                    {
                        currentSpeed = jerk * segmentTime * deltaTime - 0.5f * jerk * (Single)Math.Pow(deltaTime, 2)
                            - jerk * (Single)Math.Pow(tj, 2) + jerk * tj * (Single)segmentTime - (Single)Math.Pow(segmentTime, 2) *
                            jerk / 2.0f + previousSpeed;
                        currentAccln = jerk * segmentTime - jerk * deltaTime;
                    }

                    // branch to compute speed and acceleration
                    if (!(deltaTime >= 0.0f && deltaTime < tj))
                    {

                        if (currentSpeed != 0.0f)
                        {
                            if (Math.Sign(currentSpeed) == signSpeed)
                            {
                                speed[AirGapIndex] = currentSpeed;
                            }
                            else
                            {
                                speed[AirGapIndex] = speed[AirGapIndex - 1];
                            }
                        }
                        else
                        {
                            speed[AirGapIndex] = currentSpeed;
                        }
                        if (currentAccln != 0.0f)
                        {
                            if (Math.Sign(currentAccln) == signAcln)
                            {
                                accln[AirGapIndex] = currentAccln;
                            }
                            else
                            {
                                accln[AirGapIndex] = accln[AirGapIndex - 1];
                            }
                        }
                        else
                        {
                            accln[AirGapIndex] = currentAccln;
                        }
                    }

                    // Aims the last step at the profile's total time. Example: TotalTime 1.0,
                    // startTime 0.6, interval 0.15, deltaTime 0.3: 0.9 + 0.15 exceeds 1.0, so
                    // deltaTime becomes 0.3 + 0.1 - 0.15 = 0.25, and the += below brings it to
                    // 0.4, the end. atSegmentEnd makes this happen only once per call.
                    if (startTime + deltaTime != Results.TotalTime && (startTime + deltaTime + interval) > Results.TotalTime)
                    {
                        if (!atSegmentEnd)
                        {
                            deltaTime = deltaTime + (Results.TotalTime - startTime - deltaTime);
                            deltaTime -= interval;
                            atSegmentEnd = true;
                        }
                    }

                    deltaTime += interval;
                }
            }
            else
            {
                // A zero-length segment adds one sample at its start time, with the segment's
                // speed and zero acceleration.
                AirGapIndex++;
                time[AirGapIndex] = startTime;
                speed[AirGapIndex] = v;
                accln[AirGapIndex] = 0.0f;
            }
        }

        ///<summary>
        ///This method returns an array of parameters (and their values) from ConfMotion.
        ///</summary>
        ///<param name="resName"> -The result parameter to be returned based on  the end
        ///application .Can Be Null if no results . 
        ///</param>
        ///<param name="resValues"> -Result Array. The values in the array can be read as follows:
        ///<br>[0] All Results Array.
        ///</param>
        ///<return>Returns ReturnType 
        ///<br> - Success if no errors are encountered.
        ///<br> - Illegalinput if InvalidInput occurs
        ///<br> - UnitNotSupported if the Unit is not Supported.
        ///<br> - Unsuccessfull if Some Other Error is Reported.
        ///</return>
        /// 
        internal ReturnType GetUnitResult(String resName, out String[,] resValues)
        {
            // Returns one named result as a 1x1 string array, or the whole result table for the
            // empty name. An exception, such as reading Results before Calculate has run, gives
            // UNSUCCESSFUL; an unknown name gives NOVALUES with resValues still null.
            String[,] t = null;
            resValues = null;
            int FilterCount = 0;
            try
            {

                switch (resName)
                {
                    case "DimState":
                        {
                            resValues = new String[1, 1];
                            // A state other than these three leaves the cell null.
                            if (DimState == State.NOTDIMENSIONED)
                            {
                                resValues[0, 0] = (State.NOTDIMENSIONED).ToString();
                            }
                            else if (DimState == State.DIMENSIONED)
                            {
                                resValues[0, 0] = (State.DIMENSIONED).ToString();
                            }
                            else if (DimState == State.WARNING)
                            {
                                resValues[0, 0] = (State.WARNING).ToString();
                            }
                            break;
                        }
                    case "TypeDesignation":
                        {
                            resValues = new String[1, 1];
                            resValues[0, 0] = Mechanics.ConfMechanicsType.ToString();
                            break;
                        }
                    case "AccelerationTime":
                        {
                            resValues = new String[1, 1];
                            // Numeric results are rounded by Utility.RoundDecimals before being
                            // turned into text.
                            resValues[0, 0] = Utility.RoundDecimals(Results.AccelTime).ToString();
                            break;
                        }
                    case "DecelerationTime":
                        {
                            resValues = new String[1, 1];
                            resValues[0, 0] = Utility.RoundDecimals(Results.Deceltime).ToString();
                            break;
                        }
                    case "Acceleration":
                        {
                            resValues = new String[1, 1];
                            resValues[0, 0] = Utility.RoundDecimals(Results.Acceleration).ToString();
                            break;
                        }
                    case "Deceleration":
                        {
                            resValues = new String[1, 1];
                            resValues[0, 0] = Utility.RoundDecimals(Results.Deceleration).ToString();
                            break;
                        }
                    case "MaxVelocity":
                        {
                            resValues = new String[1, 1];
                            resValues[0, 0] = Utility.RoundDecimals(Results.MaxVelocity).ToString();
                            break;
                        }
                    case "MaxDynPwrVelocity":
                        {
                            resValues = new String[1, 1];
                            resValues[0, 0] = Utility.RoundDecimals(Results.MaxDynVelocity).ToString();
                            break;
                        }
                    case "SCurve":
                        {
                            resValues = new String[1, 1];
                            // "1" appears only when Calculate set Scurve, which it does when the
                            // fastest segment is not TRIANGULAR.
                            if (Results.Scurve == true)
                            {
                                resValues[0, 0] = "1";
                            }
                            else
                            {
                                resValues[0, 0] = "0";
                            }
                            break;
                        }

                    // The table is built only once the profile has been dimensioned; otherwise
                    // resValues stays null and SUCCESS is still returned.
                    case "":
                        {
                            if (DimState != State.NOTDIMENSIONED)
                            {
                                Hashtable groupIdResource = new Hashtable();
                                // The designer returns the list of result parameters under the
                                // empty key. Column 0 holds the name, column 1 a label, column 3
                                // the unit, and column 2 is copied through unchanged.
                                Module.Designer.QueryParameter("Results", NodeType.PARAMETER, "", groupIdResource);
                                t = (String[,])groupIdResource[""];

                                resValues = new String[t.GetLength(0), 5];
                                for (FilterCount = 0; FilterCount < t.GetLength(0); FilterCount++)
                                {
                                    String[,] checkUnitNotAssign;
                                    // Each row's value comes from a recursive call with that row's
                                    // name; a name this switch does not know leaves the array
                                    // null, and the value falls back to "0".
                                    GetUnitResult(t[FilterCount, 0], out checkUnitNotAssign); //retrieve design parameters and check unit too

                                    if (checkUnitNotAssign == null)
                                    {
                                        checkUnitNotAssign = new String[1, 1];
                                        checkUnitNotAssign[0, 0] = "0";
                                    }

                                    // The unit is converted for the mechanics and load type, and
                                    // the same text is replaced inside the label. Example: for
                                    // ELECTRIC_CYLINDER mechanics with a rotational load, the
                                    // label "Acceleration [m/s^2]" becomes "Acceleration
                                    // [rad/s^2]". The converted unit goes to column 3 and the
                                    // value to column 4.
                                    String oldunit = t[FilterCount, 3];
                                    String newunit;
                                    getResultParamUnit(oldunit, out newunit);
                                    resValues[FilterCount, 0] = t[FilterCount, 0];
                                    //if unit changes, the string shd also be changed
                                    if (!oldunit.Equals(""))
                                        resValues[FilterCount, 1] = t[FilterCount, 1].Replace(oldunit, newunit);
                                    else
                                        resValues[FilterCount, 1] = t[FilterCount, 1];
                                    resValues[FilterCount, 2] = t[FilterCount, 2];
                                    resValues[FilterCount, 3] = newunit;
                                    resValues[FilterCount, 4] = checkUnitNotAssign[0, 0];
                                }
                                t = null;
                            }
                            break;
                        }

                    default:
                        return ReturnType.NOVALUES;

                }

                return ReturnType.SUCCESS;
            }
            catch (Exception)
            {
                return ReturnType.UNSUCCESSFUL;

            }
        }

        /// <summary>
        ///This method acts as an interface that outputs the results from the motionRes object to the PI.
        ///This method returns a HashList (with key as the results to be returned and the value as the
        ///object that is to be interpreted in the PI (IComposite interpretation)
        ///
        ///This function is currently supported on the following options:
        ///Cranes->MOTION->Speed Graph;
        ///Cranes->MOTION->Displacement Graph;
        ///
        /// </summary>
        /// <param name="resName"></param>
        /// <param name="resValues"></param>
        /// <returns></returns>
        internal ReturnType GetUnitResult(String resName, out HashList resValues)
        {
            // Hands out the graph lists from Results under their own names; any other name gives
            // UNSUCCESSFUL with an empty HashList. There is no catch here, so a null name or null
            // Results raises an exception to the caller.
            resValues = null;
            resValues = new HashList();
            if (resName.Equals("SpeedGraph"))
            {
                resValues.Add("SpeedGraph", Results.SpeedGraph);
                return ReturnType.SUCCESS;
            }
            else if (resName.Equals("DisplacementGraph"))
            {
                resValues.Add("DisplacementGraph", Results.DisplacementGraph);
                return ReturnType.SUCCESS;
            }
            else
                return ReturnType.UNSUCCESSFUL;

        }
        ///<summary>
        ///This method lets to set ConfMotion parameters with according to the end application.
        ///</summary>
        ///<param name="parName"> -The parameter to set value. 
        ///</param>
        ///<param name="Values"> -Array of value/Object containing the value to the parameter name.
        ///resName other than null or "Root" are Supported and so all the parameter names in string array.
        ///</param>
        ///<return>Returns ReturnType 
        ///<br> - Success if no errors are encountered.
        ///<br> - Illegalinput if InvalidInput occurs
        ///<br> - UnitNotSupported if the Unit is not Supported.
        ///<br> - Unsuccessfull if Some Other Error is Reported.
        ///</return>
        internal ReturnType SetUnitParValue(String parName, String[] Values)
        {
            // A null value array is rejected before the switch. An unknown name gives NOVALUES,
            // and any parse error or missing element gives UNSUCCESSFUL; values written before the
            // error remain set.
            if (Values == null)
                return ReturnType.UNSUCCESSFUL;
            int j;
            int i;
            try
            {
                switch (parName)
                {

                    case "LoadType":
                        // Enum settings arrive as integer text and are cast without range checks,
                        // so a number outside the enum is stored as it is.
                        Requirements.MotionLoadType = (LoadType)int.Parse(Values[0]);
                        break;
                    case "ProfileType":
                        Requirements.MotionProfileType = (ProfileType)int.Parse(Values[0]);
                        break;
                    case "AccelType":
                        Requirements.MotionCurveType = (CurveType)int.Parse(Values[0]);
                        break;
                    case "MovementDistance":
                        // float.Parse uses the current culture, so the decimal separator in the
                        // text must match it.
                        Requirements.MovementDistance = float.Parse(Values[0]);
                        break;
                    case "MovementTime":
                        Requirements.MovementTime = float.Parse(Values[0]);
                        break;
                    case "Dwelltime":
                        Requirements.MovementDwellTime = float.Parse(Values[0]);
                        break;
                    case "GraphType":
                        Requirements.MotionGraphType = (GraphType)int.Parse(Values[0]);
                        break;
                    case "DistanceUnit":
                        Requirements.DistanceUnit = Values[0];
                        break;
                    case "SegmentData":
                        // Segments arrive flattened, six strings each: curve type as an integer,
                        // time, speed, distance, segment type text, and AccelDecl. The array is
                        // replaced by one sized to whole groups, so trailing extra strings are
                        // ignored; 13 strings give two segments. DimState is not changed here, so
                        // Calculate has to run again before the results match.
                        MotionSegmentData = new SegmentData[Values.Length / 6];
                        i = Values.GetLowerBound(0);
                        for (j = 0; i < Values.Length && j < Values.Length / 6; j++)
                        {
                            segmentData[j].CurveType = (CurveType)int.Parse(Values[i]);
                            i++;
                            segmentData[j].Time = float.Parse(Values[i]);
                            i++;
                            segmentData[j].Speed = float.Parse(Values[i]);
                            i++;
                            segmentData[j].Distance = float.Parse(Values[i]);
                            i++;
                            segmentData[j].SegmentType = Values[i];
                            i++;
                            segmentData[j].AccelDecl = float.Parse(Values[i]);
                            i++;
                        }
                        break;
                    case "DimState":
                        {
                            // The state is matched by its enum name; any other text leaves
                            // DimState unchanged but still returns SUCCESS.
                            if (Values[0] == State.DIMENSIONED.ToString())
                            {
                                DimState = State.DIMENSIONED;
                            }
                            else if (Values[0] == State.NOTDIMENSIONED.ToString())
                            {
                                DimState = State.NOTDIMENSIONED;
                            }
                            else if (Values[0] == State.WARNING.ToString())
                            {
                                DimState = State.WARNING;
                            }
                            break;
                        }
                    default:
                        return ReturnType.NOVALUES;
                }
                return ReturnType.SUCCESS;
            }
            catch (Exception)
            {
                return ReturnType.UNSUCCESSFUL;


            }
        }
        ///<summary>
        ///This method returns an array of parameters values from ConfMotion. The
        ///array contains16 sets of each parameter. If a particular parameter is executed
        ///in a particular group, the rest of the sets are filled with 0.
        ///</summary>
        ///<param name="parName"> -The Parameter to be retrieved.
        ///</param>
        ///<param name="Values"> -Parameters Values.
        ///</param>
        ///<return>Returns ReturnType
        ///<br> - Success if no errors are encountered.
        ///<br> - UnitNotSupported if the Unit is not Supported.
        ///<br> - Unsuccessfull if Some Other Error is Reported.
        ///</return>
        internal ReturnType GetUnitParValue(String parName, out String[] Values)
        {
            Values = null;
            int loadTypeInt;
            int profileType;
            int accelType;
            int graphType;
            int MotionParCount = 0;
            int k = 0;
            try
            {
                // All enum settings are converted before the switch, so a null Requirements fails
                // for every name and returns UNSUCCESSFUL.
                loadTypeInt = (int)Requirements.MotionLoadType;
                profileType = (int)Requirements.MotionProfileType;
                accelType = (int)Requirements.MotionCurveType;
                graphType = (int)Requirements.MotionGraphType;
                switch (parName)
                {
                    case "LoadType":
                        Values = new String[1];
                        Values[0] = loadTypeInt.ToString();
                        break;
                    case "ProfileType":
                        Values = new String[1];
                        Values[0] = profileType.ToString();
                        break;
                    case "AccelType":
                        Values = new String[1];
                        Values[0] = accelType.ToString();
                        break;
                    case "MovementDistance":
                        Values = new String[1];
                        Values[0] = Requirements.MovementDistance.ToString();
                        break;
                    case "MovementTime":
                        Values = new String[1];
                        Values[0] = Requirements.MovementTime.ToString();
                        break;
                    case "DwellTime":
                        Values = new String[1];
                        Values[0] = Requirements.MovementDwellTime.ToString();
                        break;
                    case "GraphType":
                        Values = new String[1];
                        Values[0] = graphType.ToString();
                        break;
                    case "SegmentData":
                        // Flattens six strings per segment in the same field order SetUnitParValue
                        // reads, except that the curve type is written as its enum name; a null
                        // segment array throws and gives UNSUCCESSFUL.
                        Values = new String[MotionSegmentData.Length * 6];
                        MotionParCount = 0;
                        for (k = 0; MotionParCount < Values.Length && k < Values.Length / 6; k++)
                        {
                            Values[MotionParCount] = Enum.GetName(typeof(CurveType), MotionSegmentData[k].CurveType);
                            MotionParCount++;
                            Values[MotionParCount] = MotionSegmentData[k].Time.ToString();
                            MotionParCount++;
                            Values[MotionParCount] = MotionSegmentData[k].Speed.ToString();
                            MotionParCount++;
                            Values[MotionParCount] = MotionSegmentData[k].Distance.ToString();
                            MotionParCount++;
                            Values[MotionParCount] = MotionSegmentData[k].SegmentType;
                            MotionParCount++;
                            Values[MotionParCount] = MotionSegmentData[k].AccelDecl.ToString();
                            MotionParCount++;
                        }
                        break;
                    case "DistanceLabel":
                        Values = new String[1];
                        Values[0] = getDistanceUnit();
                        break;

                    default:
                        return ReturnType.NOVALUES;

                }
                return ReturnType.SUCCESS;
            }
            catch (Exception)
            {
                return ReturnType.UNSUCCESSFUL;

            }
        }

        //Description of method: getParamUnit -change the result param values from PI with
        // respective units set in config( MotionRequirements)
        private void getResultParamUnit(String oldunit, out String newunit)
        {
            // Only for ELECTRIC_CYLINDER or UNDEFINED mechanics, and only for the units [m/s] and
            // [m/s^2], the unit is rebuilt from a rotational prefix plus the suffix kept in
            // unitString; every other unit is returned unchanged.
            String unitString = String.Empty;
            newunit = null;

            MechanicsType tempTypeDesignation = Mechanics.ConfMechanicsType;

            if (tempTypeDesignation == MechanicsType.ELECTRIC_CYLINDER || tempTypeDesignation == MechanicsType.UNDEFINED)
            {
                if (oldunit.Equals("[m/s]") || oldunit.Equals("[m/s^2]"))
                {
                    if (oldunit.Equals("[m/s]"))
                    {
                        unitString = "]";
                    }
                    else if (oldunit.Equals("[m/s^2]"))
                    {
                        unitString = "^2]";
                    }

                    // A rotational load takes precedence over DistanceUnit. Example: [m/s^2] with
                    // DistanceUnit "2" on a linear load gives "[deg/s" + "^2]" = "[deg/s^2]".
                    if (Requirements.MotionLoadType == LoadType.ROTATIONAL)
                    {
                        newunit = "[rad/s";
                    }
                    else if (Requirements.DistanceUnit.Equals("2"))
                    {
                        newunit = "[deg/s";
                    }
                    else if (Requirements.DistanceUnit.Equals("3"))
                    {
                        newunit = "[rev/s";
                    }
                    else if (Requirements.DistanceUnit.Equals("4"))
                    {
                        // DistanceUnit "4" uses complete replacement units, so the suffix is
                        // cleared: speed becomes [rpm] and acceleration [1/s^2].
                        if (oldunit.Equals("[m/s]"))
                        {
                            newunit = "[rpm]";
                        }
                        else
                        {
                            newunit = "[1/s^2]";
                        }
                        unitString = "";
                    }
                    newunit = newunit + unitString;

                }
                else
                {
                    newunit = oldunit;
                }
            }
            else
            {
                newunit = oldunit;
            }
        }

        private String getDistanceUnit()
        {
            // ELECTRIC_CYLINDER and UNDEFINED mechanics use DistanceUnit codes "2" to "4" and all
            // other mechanics use "0" and "1"; any other code gives an empty label. A null
            // DistanceUnit throws, which GetUnitParValue turns into UNSUCCESSFUL.
            MechanicsType tempTypeDesignation = Mechanics.ConfMechanicsType;

            if (tempTypeDesignation == MechanicsType.ELECTRIC_CYLINDER || tempTypeDesignation == MechanicsType.UNDEFINED)
            {
                if (Requirements.DistanceUnit.Equals("2"))
                {
                    return "Rotational angle[deg]";
                }
                else if (Requirements.DistanceUnit.Equals("3"))
                {
                    return "Number of revolutions";
                }
                else if (Requirements.DistanceUnit.Equals("4"))
                {
                    return "Top speed[rpm]";
                }
                else
                    return "";
            }
            else
            {
                if (Requirements.DistanceUnit.Equals("0"))
                {
                    return "Movement distance[m]";
                }
                else if (Requirements.DistanceUnit.Equals("1"))
                {
                    return "Top speed[m/s]";
                }
                else
                    return "";
            }

        }
    }
}
