using System;
using System.Collections;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Reduction config class which takes care of set and get methods(required by CASE).
	/// </summary>
	internal class ConfCombinedReduction
	{
		/// <summary>
		/// Constructor of config class.
		/// Initializes ReductionResults object of Unit to default values.
		/// Stores motion data,inertia and gear efficiency and gear ratio.
		/// </summary>
		/// <param name="confReduction">Reference to Reduction object</param>
		/// <param name="Inertia">Contains Inertia Array</param>
		/// <param name="efficiency">Contains Gear Efficiency Array</param>
        /// <param name="GearRatio">Contains Gear Ratio Array</param>
		public ConfCombinedReduction(ConfReduction confReduction, float[,] Inertia, float[] efficiency, float[] GearRatio)
		{
            // Store reference of Reduction
            reduction = confReduction;

            // Store Inertia
            inertia = Inertia;

            // Store GearRatio
            gearRatio = GearRatio;

            // Store GearEfficiency
            gearEfficiency = efficiency;

            // Initialise Result Output ReductionResults
            reduction.Results = new ReductionResults();

            // Store motion
            segmentData = reduction.Mechanics.Motion.MotionSegmentData;
            
            // Get number of segments
            numSegments = segmentData.Length;

            reduction.Results.AlphaMax = new float[numSegments];
            reduction.Results.Alpharms = new float[numSegments];
            reduction.Results.M = new float[numSegments];
            reduction.Results.MMax = new float[numSegments];
            reduction.Results.Omega = new float[numSegments];
            reduction.Results.OmegaDynPwr = new float[numSegments];

            // One value per gear
            reduction.Results.RedSpeed = new float[3];
            reduction.Results.RedTorque = new float[3];
            reduction.Results.RedMaxSpeed = new float[3];

            // MMax is allocated a second time here with the same length.
            reduction.Results.MMax = new float[numSegments];
            // QuadrantValues is used as value-type elements. They start zeroed with Quadrant
            // false, and prepareQuadrantValues only raises them.
            reduction.Results.QuadrantVal = new QuadrantValues[4];

            reduction.Results.PerformanceCurve = new ArrayList();
            reduction.Results.PerformanceGraphAlphaAndOmega = new ArrayList();

            reduction.Results.GearEff = new float[3];
            reduction.Results.GearRatio = new float[3];
            reduction.Results.Inertia = new float[3, 3];

            reduction.Results.TotalGearRatio = 1.0F;
            reduction.Results.TotalEfficiency  = 1.0F;
		}

		/// <summary>
		/// Set the specified parameter for this gear.  
		/// Updates the value of the parameter named by parName with parValue.  
		/// If the parameter name is unknown, FAIL is returned.
		/// </summary>
		/// <param name="parName">name of the parameter to set value for</param>
		/// <param name="parValue">the value to set the parameter</param>
		/// <returns>The outcome of setting the value.</returns>
		public ReturnType SetParValue(string parName, Object parValue)
		{
			ReturnType ret;
			switch (parName)
			{
				case "Inertia":
					// A value of the wrong type becomes null through 'as' and still returns
					// SUCCESS. The fault appears only when Calculate runs.
					inertia = parValue as float[,];
					break;
				case "GearRatio":
					gearRatio = parValue as float[];
					break;
				case "Efficiency":
					gearEfficiency = parValue as float[];
					break;

				default:
					ret = ReturnType.FAIL;
					return ret;
			}

			ret = ReturnType.SUCCESS;
			return ret;
		}

		/// <summary>
		/// Populates output with Results
		/// </summary>
		/// <param name="outParam">output out parameter - structure containing all results</param>
		/// <returns>The outcome of trying to get the results.</returns>
		public ReturnType GetResult(ref UnitResults outParam)
		{
			ReturnType ret;
			// populate outParam with the results
			outParam = this.reduction.Results;

			ret = ReturnType.SUCCESS;
			return ret;
		}

        /// <summary>
        /// Calculates Reduction combined gears(reduction,gear1,gear2,gear3)
        /// </summary>
        /// <returns>Returnvalue depends upon if results were calculated successfully.</returns>
        public ReturnType Calculate()
        {
            ReturnType retVal = ReturnType.SUCCESS;
            float[] Jred = new float[3];
            float[] Jred_JMech = new float[3];
            
            float[,] Alpha_rms = new float[4, numSegments];
            float[,] Alpha_max = new float[4, numSegments];
            float[,] Omega = new float[4, numSegments];
            float[,] M = new float[4, numSegments];
            float[,] Mmax = new float[4, numSegments];
            float[,] OmegaDynPwr = new float[4, numSegments];
            float[] rmsvaromega2 = new float[3];
            float[] reducedRmsSpeed = new float[4];
            float[] reducedMaxSpeed = new float[4];

            float segDirSign = 1;
            float temp_Total_Time = 0.0F;
            int q;
            float Power = 0.0F, PowerTemp = 0.0F;
            float previousMMax = 0.0F;
            float previousAlphaMax = 1.0F;
            float previousOmega = 0.0F;
            int winderCurrSeg;
            float currentPerformanceTime = 0;

            temp_Total_Time = reduction.Mechanics.Motion.Results.TotalTime;

            // This flag is set on every Calculate call, before and regardless of the winder
            // branch.
            reduction.Mechanics.Motion.Results.IsAirGapValuesChanged = true;

            //Compute Inertia at gear level
            Jred[2] = (inertia[2, 0] + inertia[2, 2] + (inertia[2, 1] / (float)Math.Pow(gearRatio[2], 2)));
            // Each stage's reflected inertia adds the next stage's total divided by this ratio
            // squared. Example: Jred[2] = 0.4 and ratio[1] = 2 adds 0.1. The order 2, 1, 0 is
            // required.
            Jred[1] = (inertia[1, 0] + inertia[1, 2] + (inertia[1, 1] / (float)Math.Pow(gearRatio[1], 2)) + (Jred[2] / (float)Math.Pow(gearRatio[1], 2)));
            Jred[0] = (inertia[0, 0] + inertia[0, 2] + (inertia[0, 1] / (float)Math.Pow(gearRatio[0], 2)) + (Jred[1] / (float)(Math.Pow(gearRatio[0], 2))));

            //Compute Inertia at gear level including motor inertia
            Jred_JMech[0] = Jred[0] + (reduction.Mechanics.Results.JMechanics / ((float)Math.Pow(gearRatio[0], 2) * (float)Math.Pow(gearRatio[1], 2) * (float)Math.Pow(gearRatio[2], 2)));
            Jred_JMech[1] = Jred[1] + (reduction.Mechanics.Results.JMechanics / ((float)Math.Pow(gearRatio[1], 2) * (float)Math.Pow(gearRatio[2], 2)));
            Jred_JMech[2] = Jred[2] + (reduction.Mechanics.Results.JMechanics / (float)Math.Pow(gearRatio[2], 2));

            try
            {
                //Compute all motion data values
                // Positional (index=3)
                if (!reduction.Mechanics.IsWinder)
                {
                    for (q = 0; q < numSegments; q++)
                    {
                        Alpha_rms[3, q] = reduction.Mechanics.Results.Alpharms[q];
                        Alpha_max[3, q] = reduction.Mechanics.Results.Alphamax[q];
                        Omega[3, q] = reduction.Mechanics.Results.Omega[q];
                        M[3, q] = reduction.Mechanics.Results.M[q];
                        Mmax[3, q] = reduction.Mechanics.Results.Mmax[q];
                        OmegaDynPwr[3, q] = reduction.Mechanics.Results.OmegaDynPwr[q];
                    }
                    //Setting the speed values for calculation of torque
                    reducedRmsSpeed[3] = reduction.Mechanics.Results.RmsSpeedUI;
                    reducedMaxSpeed[3] = reduction.Mechanics.Results.MaxSpeedUI;
                    // Stage 3 holds the load values. Each pass derives stage gear_1-1 from stage
                    // gear_1, so stage 0 ends up at the motor shaft.
                    for (int gear_1 = 3; gear_1 > 0; gear_1--)
                    {
                        for (q = 0; q < numSegments; q++)
                        {
                            //Depending on the gear(ph,lp,mp)
                            Alpha_max[(gear_1 - 1), q] = Alpha_max[gear_1, q] * gearRatio[(gear_1 - 1)];
                            Alpha_rms[(gear_1 - 1), q] = Alpha_rms[gear_1, q] * gearRatio[(gear_1 - 1)];
                            Omega[(gear_1 - 1), q] = Omega[gear_1, q] * gearRatio[(gear_1 - 1)];
                            OmegaDynPwr[(gear_1 - 1), q] = OmegaDynPwr[gear_1, q] * gearRatio[(gear_1 - 1)];

                            //Calculating direction of motion segment
                            if (Omega[(gear_1 - 1), q] != 0)
                            {
                                // segDirSign keeps the last non-zero direction, so a standstill
                                // segment reuses the sign of the one before it. Zero speed never
                                // resets it to zero, which would give eff^0 = 1 and drop the loss.
                                segDirSign = Math.Sign(Omega[(gear_1 - 1), q]);
                            }

                            M[(gear_1 - 1), q] = ((inertia[(gear_1 - 1), 1] * Alpha_rms[(gear_1), q] + M[(gear_1), q]) / gearRatio[(gear_1 - 1)]);
                            // Gear efficiency is applied as eff^(-sign(M*dir)). When torque and
                            // motion share a sign (motoring) the torque is divided by eff. When
                            // they differ (regenerating) it is multiplied by eff. Example: eff 95
                            // %, M 10 N.m, dir +1 gives 10/0.95 = 10.53; with M -10 it gives -9.5.
                            M[(gear_1 - 1), q] = M[(gear_1 - 1), q] * (float)Math.Pow(((float)gearEfficiency[(gear_1 - 1)] / 100), (-1 * (Math.Sign(M[(gear_1 - 1), q] * segDirSign)))) + Alpha_rms[(gear_1 - 1), q] * (inertia[(gear_1 - 1), 0] + inertia[(gear_1 - 1), 2]);

                            //Calculating the Mmax based on gear Efficiency
                            Mmax[(gear_1 - 1), q] = ((inertia[(gear_1 - 1), 1] * Alpha_max[(gear_1), q] + Mmax[(gear_1), q]) / gearRatio[(gear_1 - 1)]);
                            // Same efficiency rule as the RMS torque, but driven by the peak
                            // acceleration. Index 1 of the gear's inertia row is reflected through
                            // this gear's ratio, while indices 0 and 2 are added on the motor side
                            // unscaled.
                            Mmax[(gear_1 - 1), q] = Mmax[(gear_1 - 1), q] * (float)Math.Pow(((float)gearEfficiency[(gear_1 - 1)] / 100), (-1 * (Math.Sign(Mmax[(gear_1 - 1), q] * segDirSign)))) + Alpha_max[(gear_1 - 1), q] * (inertia[(gear_1 - 1), 0] + inertia[(gear_1 - 1), 2]);

                            // Accumulates M^2 * t per stage. Stage RMS torque = sqrt(sum /
                            // TotalTime). A zero TotalTime yields NaN or Infinity, not an
                            // exception.
                            rmsvaromega2[(gear_1 - 1)] += ((float)Math.Pow(M[(gear_1 - 1), q], 2) * segmentData[q].Time);
                            if (gear_1 == 1)
                            {	//Setting the output values to one row higher as selected in the define statement
                                reduction.Results.M[q] = M[(gear_1 - 1), q];														//RMS M[N.m]
                                reduction.Results.MMax[q] = Mmax[(gear_1 - 1), q];														//Motor M Peak value [N.m]
                                reduction.Results.Omega[q] = Omega[(gear_1 - 1), q];														//Motgor Omega [rad/s]
                                reduction.Results.OmegaDynPwr[q] = OmegaDynPwr[(gear_1 - 1), q];												//Motor Omega for the dynamic (peak) power [rad/s]
                                reduction.Results.AlphaMax[q] = Alpha_max[(gear_1 - 1), q];											//Max Alpha [rad/s2]
                                reduction.Results.Alpharms[q] = Alpha_rms[(gear_1 - 1), q];											//RMS Alpha[rad/s2]

                                //Calculating peak power based on M and omega
                                if (reduction.Mechanics.Results.Omega[q] != 0)
                                {
                                    PowerTemp = Math.Abs(reduction.Results.MMax[q] * reduction.Results.OmegaDynPwr[q]);
                                    Power = Utility.Max(Power, PowerTemp);
                                }//if (reduction.Mechanics.Results.Omega[q] != 0)
                            }//if (gear_1 == 1)
                        }// for (q = 0; q < numsegm; q++)

                        //Calculating overall torque
                        reduction.Results.RedTorque[(gear_1 - 1)] = (float)Math.Sqrt(rmsvaromega2[(gear_1 - 1)] / temp_Total_Time);

                        //Calculating overall speed based on the gear ratio
                        reducedRmsSpeed[(gear_1 - 1)] = (float)(reducedRmsSpeed[(gear_1)] * gearRatio[(gear_1 - 1)]);		// Speed at motor [rpm] (RMS)
                        reducedMaxSpeed[(gear_1 - 1)] = (float)(reducedMaxSpeed[(gear_1)] * gearRatio[(gear_1 - 1)]);			// Speed at motor [rpm] (Peak)

                        //Storing the computed values for the output
                        reduction.Results.RedSpeed[(gear_1 - 1)] = reducedRmsSpeed[(gear_1 - 1)];											// Speed at motor after reduction [rpm] (RMS)
                        reduction.Results.RedMaxSpeed[(gear_1 - 1)] = reducedMaxSpeed[(gear_1 - 1)];											// Speed at motor after reduction [rpm] (Peak)

                        //stores the gear ratio of all the gears totally
                        reduction.Results.TotalGearRatio *= gearRatio[(gear_1 - 1)];

                        //stores the gear efficiency of all the gears totally
                        reduction.Results.TotalEfficiency *= (float)(gearEfficiency[(gear_1 - 1)] / 100);
                    } //for (int gear_1 = 3; gear_1 > 0; gear_1--)

                    //Store the computed values into output
                    reduction.Results.MaxPower = Power / 1000;																							// Power [kW] (Peak)
                    // Converts rpm to rad/s by dividing by 60/(2*pi) ≈ 9.549, then W to kW.
                    // Example: 10 N.m at 955 rpm ≈ 1.0 kW.
                    reduction.Results.RmsPower = (reduction.Results.RedTorque[0] * reduction.Results.RedSpeed[0]) / (float)(60 / (2.0 * Math.PI)) / 1000;		// Power [kW] (RMS)

                    computePerformanceGraph();
                    prepareQuadrantValues(reduction.Results.OmegaDynPwr, reduction.Results.MMax);
                }

                else	//For a winder, are computed using air-gap values.
                {
                    int winderDim = reduction.Mechanics.Results.NumWinderPts;
                    //initialize globals results
                    reduction.Results.WinderAirGapM = new float[winderDim];
                    reduction.Results.WinderAirGapOmega = new float[winderDim];
                    reduction.Results.WinderAirGapAlpha = new float[winderDim];
                    // Local buffers receive the motor-side air-gap values. They are then copied
                    // into the results arrays of the same length.
                    float[] OmegaMechanicalPoint = new float[winderDim];
                    float[] MMechanicalPoint = new float[winderDim];
                    float[] AlphaMechanicalPoint = new float[winderDim];

                    //Get winder data
                    ComputeReductionAirGapValues(winderDim, reduction.Mechanics.Results.WinderAirGapM, reduction.Mechanics.Results.WinderAirGapOmega, reduction.Mechanics.Results.WinderAirGapAlpha, ref MMechanicalPoint, ref OmegaMechanicalPoint, ref AlphaMechanicalPoint, false);

                    //Get results to cumulated arrays
                    Array.Copy(MMechanicalPoint, 0, reduction.Results.WinderAirGapM, 0, winderDim);
                    Array.Copy(OmegaMechanicalPoint, 0, reduction.Results.WinderAirGapOmega, 0, winderDim);
                    Array.Copy(AlphaMechanicalPoint, 0, reduction.Results.WinderAirGapAlpha, 0, winderDim);

                    //For winder, the Performance Graph is computed using air-gap values
                    ConfWinderMechanics.ComputePerformanceGraph(reduction.Mechanics.Motion.MotionSegmentData, reduction.Mechanics.Results.NumWinderPts, reduction.Results.PerformanceCurve, reduction.Mechanics.Results.WinderAirGapTime, reduction.Results.WinderAirGapM, reduction.Results.PerformanceGraphAlphaAndOmega, reduction.Results.WinderAirGapOmega, reduction.Results.WinderAirGapAlpha);

                    prepareQuadrantValues(reduction.Results.WinderAirGapOmega, reduction.Results.WinderAirGapM);

                    //Init variables for loop and load
                    winderCurrSeg = 0;
                    previousMMax = 0.0F;
                    previousOmega = 0.0F;
                    // previousAlphaMax is not reset per segment, so a segment with no new torque
                    // peak keeps the alpha from earlier.
                    previousAlphaMax = 1.0F;
                    currentPerformanceTime = reduction.Mechanics.Motion.MotionSegmentData[0].Time;
                    // Walks the air-gap points in time order and closes one motion segment each
                    // time the cumulative segment time is reached. It stops when the points or the
                    // segments run out.
                    for (int i = 0; i < reduction.Mechanics.Results.NumWinderPts && winderCurrSeg < reduction.Mechanics.Motion.MotionSegmentData.Length; i++)
                    {
                        //Look for values with max torque and keep track of associated alpha and omega
                        if (Math.Abs(previousMMax) < Math.Abs(reduction.Results.WinderAirGapM[i]) && i != reduction.Mechanics.Results.NumWinderPts - 1)
                        {
                            previousMMax = reduction.Results.WinderAirGapM[i];
                            previousAlphaMax = reduction.Results.WinderAirGapAlpha[i];
                        }

                        //Look for the maximum omega
                        if (previousOmega < reduction.Results.WinderAirGapOmega[i])
                        {
                            previousOmega = reduction.Results.WinderAirGapOmega[i];
                        }

                        //Switch to the next seg once we have processed all the points of a segment and thus load the results
                        if (currentPerformanceTime <= reduction.Mechanics.Results.WinderAirGapTime[i])
                        {
                            reduction.Results.MMax[winderCurrSeg] = previousMMax;
                            reduction.Results.Omega[winderCurrSeg] = previousOmega;
                            reduction.Results.AlphaMax[winderCurrSeg] = previousAlphaMax;
                            // OmegaDynPwr holds the index of the point that closed the segment,
                            // not a speed.
                            reduction.Results.OmegaDynPwr[winderCurrSeg] = i;

                            //reset previous value for next seg
                            previousMMax = 0;
                            previousOmega = 0;
                            winderCurrSeg++;

                            if (winderCurrSeg >= reduction.Mechanics.Motion.MotionSegmentData.Length)
                            {
                                break;
                            }

                            currentPerformanceTime += reduction.Mechanics.Motion.MotionSegmentData[winderCurrSeg].Time;
                        }//if (currentPerformanceTime <= reduction.Mechanics.Results.WinderAirGapTime[i])
                    }//for (int i = 0; i < reduction.Mechanics.Results.NumWinderPts && winderCurrSeg < reduction.Mechanics.Motion.MotionSegmentData.Length; i++)
                }// else

                // Store inertia in Results unit
                reduction.Results.ReflInertia = Jred_JMech[0];
                reduction.Results.TotalGearInertia = Jred[0];

                // Store Gear Efficiency, Gear Ratio and Inertia in Results unit
                Array.Copy(gearEfficiency, 0, this.reduction.Results.GearEff, 0, 3);
                // Turns the product of fractions into a percentage. Example: 95, 95 and 90 give
                // 0.812 * 100 = 81.2.
                reduction.Results.TotalEfficiency *= 100;
                Array.Copy(gearRatio, 0, this.reduction.Results.GearRatio, 0, 3);
                // Copies all 9 elements in row-major order, so every gear row of the
                // inertia table reaches the results.
                Array.Copy(this.inertia, 0, this.reduction.Results.Inertia, 0, 9);
            }

            catch (Exception)
            {
                retVal = ReturnType.FAIL;
            }
            return retVal;
        }

        /// <summary>
        /// Sets all X axis values for the performance curve to Segment speeds and all Y axis values to reduced Torque for that Segment.
        /// </summary>
        private void computePerformanceGraph()
        {
            // retrieve PerformanceGraph values from mechanics and store to results
            float[,] Torque = new float[4, reduction.Mechanics.Results.PerformanceGraph.Count];
            float[,] Omega = new float[4, reduction.Mechanics.Results.PerformanceGraph.Count];
            float[,] Alpha = new float[4, reduction.Mechanics.Results.PerformanceGraph.Count];
            float[] OmegaPerf = new float[reduction.Mechanics.Results.PerformanceGraph.Count];
            float OmegaPerfDir=1;

            // PerformanceGraph and PerformanceGraphAlphaAndOmega must hold at least the same
            // number of FloatPoint items, or the cast or index throws.
            for (int i = 0; i < reduction.Mechanics.Results.PerformanceGraph.Count; i++)
            {
                Torque[3, i] = ((FloatPoint)reduction.Mechanics.Results.PerformanceGraph[i]).Y;
                OmegaPerf[i] = ((FloatPoint)reduction.Mechanics.Results.PerformanceGraph[i]).X;

                // Store Alpha and Omega
                Alpha[3, i] = ((FloatPoint)reduction.Mechanics.Results.PerformanceGraphAlphaAndOmega[i]).X;
                Omega[3, i] = ((FloatPoint)reduction.Mechanics.Results.PerformanceGraphAlphaAndOmega[i]).Y;
            }

            // Only the i == 1 pass adds points, so each run appends exactly Count points to each
            // output list.
            for (int i = 3; i > 0; i--)
            {
                for (int k = 0; k < reduction.Mechanics.Results.PerformanceGraph.Count; k++)
                {
                    Alpha[(i - 1), k] = Alpha[(i),k] * gearRatio[(i - 1)];
                    Omega[(i - 1), k] = Omega[(i),k] * gearRatio[(i - 1)];
                    //Calculating direction of motion segment
                    if (Omega[(i - 1), k] != 0)
                    {
                        OmegaPerfDir = Math.Sign(Omega[(i - 1), k]);
                    }

                    Torque[(i - 1), k] = Torque[(i), k] / gearRatio[(i - 1)];
                    // Unlike the segment torque, this folds the stage's index-1 inertia term in
                    // after the efficiency factor, divided by the ratio squared.
                    Torque[(i - 1), k] = Torque[(i - 1), k] * (float)Math.Pow(((float)gearEfficiency[(i - 1)] / 100), (-1 * (Math.Sign(Torque[(i - 1), k] * OmegaPerfDir)))) + Alpha[(i - 1), k] * (inertia[(i - 1), 0] + inertia[(i - 1), 2] + inertia[(i - 1), 1] / (float)Math.Pow(gearRatio[(i - 1)], 2));
                    //Setting the torque values which are finally gets added to the output collection PerformanceCurve

                    if (i == 1)
                    {
                        FloatPoint fPoint = new FloatPoint();
                        // X stays the load-side speed from the mechanics curve. Only Y, alpha and
                        // omega are reflected to the motor.
                        fPoint.X = OmegaPerf[k];
                        fPoint.Y = Torque[(i - 1), k];
                        reduction.Results.PerformanceCurve.Add(fPoint);

                        //Store Alpha and Omega
                        fPoint = new FloatPoint();
                        fPoint.X = Alpha[(i - 1), k];
                        fPoint.Y = Omega[(i - 1), k];
                        reduction.Results.PerformanceGraphAlphaAndOmega.Add(fPoint);
                    }
                }
            }
        }

		/// <summary>
		/// Calculate reduction transmited to motor if they are in motor air-gap values
		/// and to motor if they are not in motor air-gap values.
		/// </summary>
		/// <param name="numAirGapPoints">Number of air gap point</param>
		/// <param name="loadM">Torque on the load</param>
		/// <param name="loadOmega">Omega on the load</param>
		/// <param name="loadAlpha">Alpha on the load</param>
		/// <param name="motorM">Torque on the motor if required</param>
		/// <param name="motorOmega">Omega on the motor if required</param>
		/// <param name="motorAlpha">Alpha on the motor if required</param>
		/// <param name="IsAirGapValues">false is are to be set in reduction.Results, true if they are to be returned</param>
        public void ComputeReductionAirGapValues(int numAirGapPoints, float[] loadM, float[] loadOmega, float[] loadAlpha, ref float[] motorM, ref float[] motorOmega, ref float[] motorAlpha, bool IsAirGapValues)
        {
            float[,] M = new float[4, numAirGapPoints];
            float[,] Omega = new float[4, numAirGapPoints];
            float[,] Alpha = new float[4, numAirGapPoints];
            float segDirSign = 1;
            float rmsvaromega2 = 0;
            float totalRatio = 1;
            float temp_Total_Time = reduction.Mechanics.Motion.Results.TotalTime;
            float Irot = 0;
            float speedUI;
            float maxSpeedUI;
            float tempPower = 0;
            float maxPower = 0;

            //Only used to include rotor own inertia of motor with motor air-gap and load air-gap values
            if (IsAirGapValues && reduction.Motor.Results != null)
            {
                Irot = reduction.Motor.Results.Jrot;
            }

            //Initial segment direction given the direction of the first segment
            if (segmentData[0].Speed != 0)
            {
                segDirSign = Math.Sign(segmentData[0].Speed);
            }

            //base case
            for (int q = 0; q < numAirGapPoints; q++)
            {
                M[3, q] = loadM[q];
                Omega[3, q] = loadOmega[q];
                Alpha[3, q] = loadAlpha[q];
            }

            //Corresponds to former for (gear_1 = CONF_GEAR_PH; gear_1 >=CONF_GEAR_LP; gear_1--)
            for (int gear = 2; gear >= 0; gear--)
            {
                rmsvaromega2 = 0;
                totalRatio *= gearRatio[gear];
                for (int q = 0; q < numAirGapPoints; q++)
                {
                    Omega[gear, q] = Omega[gear + 1, q] * gearRatio[gear];
                    Alpha[gear, q] = Alpha[gear + 1, q] * gearRatio[gear];

                    //Calculating direction of motion segment
                    if (Omega[gear, q] != 0)
                    {
                        segDirSign = Math.Sign(Omega[(gear), q]);
                    }

                    M[gear, q] = (inertia[gear, 1] * Alpha[(gear + 1), q] + M[(gear + 1), q]) / gearRatio[gear];
                    M[gear, q] = M[gear, q] * (float)Math.Pow(((float)gearEfficiency[gear] / 100), (-1 * (Math.Sign(M[gear, q] * segDirSign)))) + Alpha[gear, q] * (inertia[gear, 0] + inertia[gear, 2]);

                    //Target case, if value is 0 and speed 0 also, reset Torque for reduction according to unidriver
                    if (q != 0 && Omega[gear, q] == 0 && Math.Sign(Omega[gear, q - 1]) == 0)
                    {
                        M[gear, q] = 0;
                    }

                    //Calculating RMS value
                    rmsvaromega2 += ((float)Math.Pow(M[gear, q], 2)) * 0.1F;

                    //Corresponds to former "if (gear_1 == CONF_GEAR_LP)"
                    if (gear == 0)
                    {
                        // Rotor inertia is added to the motor torque only. Peak power below uses
                        // the torque without it.
                        motorM[q] = M[0, q] + Irot * Alpha[gear, q];
                        motorOmega[q] = Omega[0, q];
                        motorAlpha[q] = Alpha[0, q];

                        //Calculating peak power based on M and omega
                        tempPower = Math.Abs(M[0, q] * motorOmega[q]);
                        maxPower = Utility.Max(maxPower, tempPower);
                    }//if (gear == 0)
                }// for (q = 0; q < numsegm; q++)

                if (!IsAirGapValues)
                {
                    //Calculating overall torque
                    reduction.Results.RedTorque[gear] = (float)Math.Sqrt(rmsvaromega2 / temp_Total_Time);

                    speedUI = reduction.Mechanics.Results.RmsSpeedUI * totalRatio;
                    maxSpeedUI = reduction.Mechanics.Results.MaxSpeedUI * totalRatio;

                    //Storing the computed values for the output
                    reduction.Results.RedSpeed[gear] = speedUI;
                    reduction.Results.RedMaxSpeed[gear] = maxSpeedUI;

                    //stores the gear ratio of all the gears totally
                    reduction.Results.TotalGearRatio *= this.gearRatio[gear];

                    //stores the gear efficiency of all the gears totally
                    reduction.Results.TotalEfficiency *= (float)(gearEfficiency[gear] / 100);
                }
            } //for (int gear = 2; gear >= 0; gear--)
            if (!IsAirGapValues)
            {
                //Store the computed values into output
                reduction.Results.MaxPower = maxPower / 1000;																							// Power [kW] (Peak) at mechanics level

                //Calculating rms power at mechanics level
                reduction.Results.RmsPower = reduction.Results.RedTorque[0] * reduction.Results.RedSpeed[0] / (float)(60 / (2 * Math.PI)) / 1000;
            }
        }

        /// <summary>
        /// Prepare four quadrant value to be displayed in result tab and diagram.
        /// They represent torque and speed extreme for each quadrant computed from and provide max speed to scale diagram.
        /// </summary>
        /// <param name="omega">Omega for each segment during process</param>
        /// <param name="mMax">Torque for each segment during process</param>
        private void prepareQuadrantValues(float[] omega, float[] mMax)
        {

            // OmegaTmp carries the last non-zero speed, so standstill segments are sorted into the
            // quadrant of the motion before them. Leading zeros stay at 0 and match no quadrant.
            float OmegaTmp = 0;
            int nbSegment = omega.Length;
            float powerPic = 0;

            if (!reduction.Mechanics.IsWinder)
            {
                for (int i = 0; i < nbSegment; i++)
                {
                    //Contains the sign
                    if (omega[i] != 0)
                    {
                        OmegaTmp = omega[i];
                    }

                    // Indices 0, 1, 2, 3 stand for quadrants 1, 2, 3, 4. Speed > 0 with torque >=
                    // 0 is index 0, speed > 0 with torque <= 0 is index 1, and so on. Zero torque
                    // goes to the first matching branch.
                    if ((OmegaTmp > 0) && (mMax[i] >= 0))
                    {
                        reduction.Results.QuadrantVal[0].Quadrant = true;
                        reduction.Results.QuadrantVal[0].Torque = Utility.Max(reduction.Results.QuadrantVal[0].Torque, mMax[i]);
                        reduction.Results.QuadrantVal[0].Speed = Utility.Max(reduction.Results.QuadrantVal[0].Speed, OmegaTmp);
                    }
                    else if ((OmegaTmp < 0) && (mMax[i] >= 0))
                    {
                        reduction.Results.QuadrantVal[3].Quadrant = true;
                        if (Math.Abs(reduction.Results.QuadrantVal[3].Torque) < Math.Abs(mMax[i]))
                        {
                            // Utility.Max keeps the larger signed value, so this takes effect only
                            // while the stored torque is smaller than mMax.
                            reduction.Results.QuadrantVal[3].Torque = Utility.Max(reduction.Results.QuadrantVal[3].Torque, mMax[i]);
                        }
                        if (Math.Abs(reduction.Results.QuadrantVal[3].Speed) < Math.Abs(OmegaTmp))
                        {
                            reduction.Results.QuadrantVal[3].Speed = OmegaTmp;
                        }
                    }
                    else if (OmegaTmp < 0 && mMax[i] <= 0)
                    {
                        reduction.Results.QuadrantVal[2].Quadrant = true;
                        if (Math.Abs(reduction.Results.QuadrantVal[2].Torque) < Math.Abs(mMax[i]))
                        {
                            reduction.Results.QuadrantVal[2].Torque = mMax[i];
                        }
                        if (Math.Abs(reduction.Results.QuadrantVal[2].Speed) < Math.Abs(OmegaTmp))
                        {
                            reduction.Results.QuadrantVal[2].Speed = OmegaTmp;
                        }
                    }
                    else if (OmegaTmp > 0 && mMax[i] <= 0)
                    {
                        reduction.Results.QuadrantVal[1].Quadrant = true;
                        if (Math.Abs(reduction.Results.QuadrantVal[1].Torque) < Math.Abs(mMax[i]))
                        {
                            reduction.Results.QuadrantVal[1].Torque = mMax[i];
                        }
                        reduction.Results.QuadrantVal[1].Speed = Utility.Max(reduction.Results.QuadrantVal[1].Speed, OmegaTmp);

                    }
                }//for (int i = 0; i < nbSegment; i++)
            }//if (!reduction.Mechanics.IsWinder)

            else
            {
                for (int i = 0; i < nbSegment; i++)//nbSegment=reduction.Results.WinderAirGapOmega.Lenght
                {
                    //Contains the sign
                    OmegaTmp = omega[i];

                    // powerPic is updated only at non-zero speed. A zero-speed point matches no
                    // quadrant, so the stale value is never used.
                    if (Math.Abs(OmegaTmp) > 0)
                    {
                        powerPic = Math.Abs(OmegaTmp * mMax[i]);
                    }

                    if ((OmegaTmp > 0) && (mMax[i] >= 0))
                    {
                        reduction.Results.QuadrantVal[0].Quadrant = true;
                        // For winders, each quadrant keeps the torque–speed pair with the highest
                        // |power| rather than separate maxima.
                        if (powerPic > reduction.Results.QuadrantVal[0].Torque * reduction.Results.QuadrantVal[0].Speed)
                        {
                            reduction.Results.QuadrantVal[0].Torque = mMax[i];
                            reduction.Results.QuadrantVal[0].Speed = OmegaTmp;
                        }
                    }
                    //quadrant 4
                    else if ((OmegaTmp < 0) && (mMax[i] >= 0))
                    {
                        reduction.Results.QuadrantVal[3].Quadrant = true;
                        if (powerPic > Math.Abs(reduction.Results.QuadrantVal[3].Torque * reduction.Results.QuadrantVal[3].Speed))
                        {
                            reduction.Results.QuadrantVal[3].Torque = mMax[i];
                            reduction.Results.QuadrantVal[3].Speed = OmegaTmp;
                        }
                    }
                    //quadrant 3
                    else if ((OmegaTmp < 0) && (mMax[i] <= 0))
                    {
                        reduction.Results.QuadrantVal[2].Quadrant = true;
                        if (powerPic > Math.Abs(reduction.Results.QuadrantVal[2].Torque * reduction.Results.QuadrantVal[2].Speed))
                        {
                            reduction.Results.QuadrantVal[2].Torque = mMax[i];
                            reduction.Results.QuadrantVal[2].Speed = OmegaTmp;
                        }
                    }
                    //quadrant 2
                    else if ((OmegaTmp > 0) && (mMax[i] <= 0))
                    {
                        reduction.Results.QuadrantVal[1].Quadrant = true;
                        if (powerPic > Math.Abs(reduction.Results.QuadrantVal[1].Torque * reduction.Results.QuadrantVal[1].Speed))
                        {
                            reduction.Results.QuadrantVal[1].Torque = mMax[i];
                            reduction.Results.QuadrantVal[1].Speed = OmegaTmp;
                        }
                    }
                }//for (int i = 0; i < nbSegment; i++)
            }// else

            //Convert to motor revolutions values instead of rad/s for diagram and to omit error in result tab when comparing mechanical speed and motor speed limit
            for (int i = 0; i < 4; i++)
            {
                if (reduction.Results.QuadrantVal[i].Quadrant == true)
                {
                    reduction.Results.QuadrantVal[i].Speed = reduction.Results.QuadrantVal[i].Speed * (float)(60 / (2 * Math.PI));
                    if (reduction.Results.MaxSpeed < Math.Abs(reduction.Results.QuadrantVal[i].Speed))
                        reduction.Results.MaxSpeed = Math.Abs(reduction.Results.QuadrantVal[i].Speed);
                }// if (reduction.Results.QuadrantVal[i].Quadrant == true)
            }//for (int i=0;i<4;i++)
        }

        SegmentData[] segmentData;
        /// <summary>
        /// the size array is equal to the number of gears(i.e 3).
        /// </summary>
        float[] gearRatio;
        float[] gearEfficiency;
        /// <summary>
        /// inertia 2D Array contains the inertia values of each of the three gears.
        /// </summary>
        float[,] inertia;
        /// <summary>
        /// Number of motion segments.
        /// </summary>		
        int numSegments;
        ConfReduction reduction = null;
	}
}
