/*
 * Mechanics model for a winder, where the roll diameter, and with it inertia and torque, changes
 * as material is wound. Calculate samples the motion profile in 0.1 s air-gap steps and caches the
 * time, speed and acceleration arrays until the motion changes. ComputeJandMopp turns each sample
 * into diameter, angular speed, angular acceleration and torque, while tracking peak and RMS
 * figures. ComputePerformanceGraph then reduces those arrays to a limited set of plot points per
 * motion segment. All these formulas read the WinderRequirements that SetUnitParValue fills.
 */
using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
    internal class ConfWinderMechanics : ConfMechanics
    {
        #region constructors

        /// <summary>
        /// Same object as the base Requirements, kept under its concrete type; the constructor also
        /// marks this mechanics as a winder.
        /// </summary>
        private WinderRequirements mechanicsRequirements = null;
        public ConfWinderMechanics() : base()
        {
            this.mechanicsRequirements = new WinderRequirements();
            this.Requirements = this.mechanicsRequirements;
            this.DimState = State.NOT_DIMENSIONED;
            this.IsWinder = true;
        }
        #endregion constructors

        /// <summary>
        /// Only Values[0] is read. A null array or a parse error gives FAILURE, and an unknown name
        /// gives NOT_IN_DATABASE. An unrecognised DimState string leaves the state unchanged but
        /// returns SUCCESS.
        /// </summary>
        internal override ReturnType SetUnitParValue(string parName, string[] Values)
        {

            if (Values == null)
                return ReturnType.FAILURE;

            ReturnType retVal = ReturnType.FAILURE;
            try
            {
                switch (parName)
                {
                   case "RequiredType":
                        this.ConfMechanicsType = (MechanicsType) System.Enum.Parse(typeof (MechanicsType), Values[0]);
                        break;

                    case "CouplingInertia":
                        this.mechanicsRequirements.CouplingInertia = float.Parse(Values[0]);
                        break;

                    case "CoreInertia":
                        this.mechanicsRequirements.CoreInertia = float.Parse(Values[0]);
                        break;

                    case "MaxRollerDiameter":
                        this.mechanicsRequirements.MaxRollerDia = float.Parse(Values[0]);
                        break;

                    case "MinRollerDiameter":
                        this.mechanicsRequirements.MinRollerDia = float.Parse(Values[0]);
                        break;

                    case "OpposingForce":
                        this.mechanicsRequirements.OpposingForce = float.Parse(Values[0]);
                        break;

                    case "Density":
                        this.mechanicsRequirements.Density = float.Parse(Values[0]);
                        break;

                    case "Tension":
                        this.mechanicsRequirements.Tension = float.Parse(Values[0]);
                        break;

                    case "Width":
                        this.mechanicsRequirements.Width = float.Parse(Values[0]);
                        break;

                    case "Efficiency":
                        this.mechanicsRequirements.Efficiency = float.Parse(Values[0]);
                        break;

                    case "DimState":
                        if (Values[0] == State.DIMENSION_COMPLETE.ToString())
                        {
                            this.DimState = State.DIMENSION_COMPLETE;

                        }
                        else if (Values[0] == State.NOT_DIMENSIONED.ToString())
                        {
                            this.DimState = State.NOT_DIMENSIONED;

                        }
                        else if (Values[0] == State.DIMENSION_COMPLETE_USER_POWERS.ToString())
                        {
                            this.DimState = State.DIMENSION_COMPLETE_USER_POWERS;
                        }


                        break;

                    default:
                        return ReturnType.NOT_IN_DATABASE;

                }

                retVal = ReturnType.SUCCESS;
            }
            catch (Exception)
            {
                retVal = ReturnType.FAILURE;
            }


            return retVal;
        }

        #region methods

        internal override ReturnType Calculate()
        {
			if (this.initilizeResults() != ReturnType.SUCCESS)
				return ReturnType.FAILURE;

			// The sampled motion is rebuilt only when the motion has changed or nothing is cached
			// yet; otherwise the arrays from the last run are reused.
			if (this.Motion.Results.IsMotionChanged || this.Results.WinderAirGapAccln == null)
			{
				// Buffer capacity is one slot per 0.1 s step, plus one per segment, plus five
				// spare. Example: 2 s over 3 segments gives 20 + 3 + 5 = 28 slots.
				// ComputeMotionAirGapValues writes back the count it actually used.
				int count = (int)((this.Motion.Results.TotalTime) / 0.1f);
				count += Motion.MotionSegmentData.Length + 5;							
				float[] windingTime = new float[count];
				float[] windingSpeed = new float[count];
				float[] windingAccln = new float[count];


                Motion.ComputeMotionAirGapValues(0.1f, ref windingTime, ref windingSpeed, ref windingAccln, ref count);
				this.Results.NumWinderPts = count;

				// The result arrays are sized to the used count, so NumWinderPts matches their
				// length.
				this.Results.WinderAirGapAccln = new float[count];
				this.Results.WinderAirGapTime = new float[count];
				this.Results.WinderAirGapSpeed = new float[count];

				Array.Copy(windingTime, 0, Results.WinderAirGapTime, 0, Results.NumWinderPts);
				Array.Copy(windingSpeed, 0, Results.WinderAirGapSpeed, 0, Results.NumWinderPts);
				Array.Copy(windingAccln, 0, Results.WinderAirGapAccln, 0, Results.NumWinderPts);

				this.Results.WinderAirGapOmega = new float[count];
				this.Results.WinderAirGapAlpha = new float[this.Results.NumWinderPts];
				this.Results.WinderAirGapM = new float[this.Results.NumWinderPts];
			}

			

			// Fresh buffers are made on every run, because the torque depends on the current
			// requirements even when the sampled motion is cached.
			float[] omega = new float[this.Results.NumWinderPts];
			float[] alpha = new float[this.Results.NumWinderPts];
			float[] m = new float[this.Results.NumWinderPts];

			// Passing false makes ComputeJandMopp reset and update the summary results as well as
			// the per-sample arrays.
			this.ComputeJandMopp(this.Results.NumWinderPts, this.Results.WinderAirGapTime, this.Results.WinderAirGapSpeed, this.Results.WinderAirGapAccln,
				ref omega, ref alpha, ref m, false);

			Array.Copy(omega, 0, this.Results.WinderAirGapOmega, 0, this.Results.NumWinderPts);
			Array.Copy(alpha, 0, this.Results.WinderAirGapAlpha, 0, this.Results.NumWinderPts);
			Array.Copy(m, 0, this.Results.WinderAirGapM, 0, this.Results.NumWinderPts);

			ComputePerformanceGraph(Motion.MotionSegmentData, this.Results.NumWinderPts, this.Results.PerformanceGraph,
				this.Results.WinderAirGapTime, this.Results.WinderAirGapM,
				this.Results.PerformanceGraphAlphaAndOmega, this.Results.WinderAirGapOmega, this.Results.WinderAirGapAlpha);

            // Clearing the flag only after a full run lets the next Calculate reuse the cached
            // samples.
            DimState = State.DIMENSION_COMPLETE;
            Motion.Results.IsMotionChanged = false;
            return ReturnType.SUCCESS;
        }
		/// <summary>
		/// For each sample, the current roll diameter D2 comes from the distance travelled so far,
		/// integrated by trapezoids over speed. D2 then gives the roll inertia, the static torque
		/// from tension and opposing force, alpha, the torque including efficiency, and omega. With
		/// isAirGapValues false, the method also rewrites Mopp, JMechanics and the UI peak and RMS
		/// values.
		/// </summary>
		public void ComputeJandMopp(int numAirGapPoints, float[] time, float[] speed, float[] accln, ref float[] omega, ref float[] alpha, ref float[] m, bool isAirGapValues)
		{
			float A = 0;
			float tanTheta = 0f;
			float V_Diff = 0f;
			float rPower = 0f;
			int Curve_Power = 1;
			int j = 0;

			float Jm = 0f;
			float m_rms_sq = 0f;
			float rms_speed_sq = 0f;
			float V_Last = 0f;
			float D2_running_total_last = 0f;

			float const1 = 0f;
			float const2 = 0f;
			float D2 = 0f;
			float D2_running_total = 0f;
			float dynamicroll = 0f;

			float airGapTime = 0;
			int k = 0;
			bool isdwellseg = false;			

			const1 = this.mechanicsRequirements.CoreInertia + this.mechanicsRequirements.CouplingInertia;
			// const2 scales the fourth-power change in diameter into added roll inertia.
			const2 = 0.09817477f * this.mechanicsRequirements.Density * this.mechanicsRequirements.Width;
			if (!isAirGapValues)
			{
				this.Results.Mopp = 0;
				this.Results.JMechanics = 0;
				this.Results.MMaxUI = 0;
				this.Results.MaxSpeedUI = 0;
				this.Results.PMaxUI = 0;
			}
			// D² changes linearly with distance, and tanTheta is the change in D² per unit
			// distance. Example: diameters 0.5 and 0.1 over a distance of 100 give A = 0.24 and
			// tanTheta = 0.0024.
			A = (float) (Math.Pow(this.mechanicsRequirements.MaxRollerDia, 2) - Math.Pow(this.mechanicsRequirements.MinRollerDia, 2));

			tanTheta = A/Math.Abs(this.Motion.Results.TotalDistance);

			// RMD_Unwind starts at the minimum diameter and lets D² grow; every other type starts
			// at the maximum diameter and lets it shrink.
			Curve_Power = (this.ConfMechanicsType == MechanicsType.RMD_Unwind) ? 1 : -1;

			V_Diff = (Curve_Power==1)? this.mechanicsRequirements.MinRollerDia: this.mechanicsRequirements.MaxRollerDia;
			MotionCurveTable rMotionCurveTable = MotionCurveTable.GetInstance();
			// Curve constants come from the first segment's curve type only.
			CurveConstants rCurveConstants = rMotionCurveTable.GetCurveConstants(Reduction.Mechanics.Motion.MotionSegmentData[0].CurveType);

			// airGapTime holds the cumulative end time of the current segment k, starting with the
			// first segment.
			airGapTime = Motion.MotionSegmentData[0].Time;
			isdwellseg = (Motion.MotionSegmentData[0].SegmentType == "Dwell segment");
			
			// Any exception inside ends the loop without a report, leaving the arrays and results
			// filled only up to that point.
			try
			{
				for (j = 0; j< numAirGapPoints; j++)
				{
					// k advances one segment each time a sample passes the cumulative segment end
					// time, so that dwell segments produce zero torque. When k runs past the last
					// segment, the last segment's state is kept.
					if (time[j] > airGapTime)
					{
						k++;
						if (k < Motion.MotionSegmentData.Length)
						{
							if (Motion.MotionSegmentData[k].SegmentType == "Dwell segment")
							{
								isdwellseg = true;
							}
							else
							{
								isdwellseg = false;
							}
							airGapTime += Motion.MotionSegmentData[k].Time;
						}
					}
					if (j == 0)
					{
						D2_running_total = 0f;
					}
					else if (j > 0)
					{
						// Trapezoid step: the distance so far plus the mean of the previous and
						// current speeds times the time step.
						D2_running_total = (V_Last + speed[j]) * ((time[j] - time[j-1]) / 2) + D2_running_total_last;
					}

					// Example with Curve_Power -1 and the numbers above: after 50 of travel D2 =
					// √(0.25 − 0.12) ≈ 0.361, and after 100 it reaches 0.1.
					D2 = (float) (Math.Sqrt(Math.Pow(V_Diff,2) + Curve_Power * tanTheta * D2_running_total));
					// Roll inertia is the fixed core and coupling inertia plus the material wound
					// beyond the minimum diameter.
					dynamicroll = const1 + const2 * (float) (Math.Pow(D2, 4) - Math.Pow(this.mechanicsRequirements.MinRollerDia, 4));
					// Static torque is the radius times the signed tension plus the opposing force
					// acting against the direction of motion.
					rPower = D2 /2 *(Curve_Power * this.mechanicsRequirements.Tension + Math.Sign(speed[j])*this.mechanicsRequirements.OpposingForce);

					if (D2 != 0 && accln[j] != 0)
					{
						// alpha = 2a/D - Curve_Power*v^2*tanTheta/D^3. The second term accounts for the
						// diameter changing while the roll turns.
						alpha[j] = (2 * accln[j] / D2) - (float)((Math.Pow(speed[j], 2) / Math.Pow(D2, 3)) * tanTheta * Curve_Power);
					}
					else if ( accln[j] != 0)
					{
						// With a zero diameter, the linear acceleration is passed through
						// unchanged.
						alpha[j] = accln[j];
					}
					else
						alpha[j] = 0;


					if (isdwellseg)
					{
						m[j] = 0;
					}
					else
					{	
						//M = D2/2 * (curvepower * TensionStatic + SGN(Speed) * DragLoad) + Itotal * alpha
						m[j] = dynamicroll * alpha[j] + rPower;
						// Efficiency enters as (Efficiency/100)^(−sign(m·speed)). When torque and
						// speed share a sign the torque is divided by the efficiency; otherwise it
						// is multiplied. Example: at 90 a motoring torque of 10 becomes 11.11 and
						// a braking one becomes 9.
						m[j] = m[j] * (float) Math.Pow(this.mechanicsRequirements.Efficiency/100, -1 * Math.Sign(m[j]*speed[j]));
					}
					// Angular speed is the linear speed divided by the current radius.
					omega[j] = (float)(speed[j] / (D2 / 2));

					if (!isAirGapValues)
					{
						if (this.Results.Mopp < Math.Abs(rPower))
						{
							this.Results.Mopp = Math.Abs(rPower);
						}
						if (this.Results.JMechanics < Math.Abs(dynamicroll))//JMechanics cannot be negative
						{
							this.Results.JMechanics = Math.Abs(dynamicroll);
						}					
						if (this.Results.MMaxUI < Math.Abs(m[j]))
						{
							this.Results.MMaxUI = Math.Abs(m[j]);
						}
						// Squares are weighted by the 0.1 s sample step, so dividing by TotalTime
						// below yields a time-based RMS.
						m_rms_sq += (float)Math.Pow(m[j], 2)*0.1f;

						rms_speed_sq += (float) Math.Pow(omega[j] * Utility.THIRTYBYPI, 2) * 0.1f;					
						// This compares signed omega, so it keeps the largest forward speed.
						if (this.Results.MaxSpeedUI < omega[j])
						{
							this.Results.MaxSpeedUI = omega[j];
						}

						Jm = (omega[j] * m[j]);
						if (this.Results.PMaxUI < Math.Abs(Jm))
						{
							this.Results.PMaxUI = Math.Abs(Jm);
						}				
					}

					V_Last = speed[j];
					D2_running_total_last = D2_running_total;

				}

				if (!isAirGapValues)
				{
					this.Results.PMaxUI = this.Results.PMaxUI / 1000; //convert to kW
					if (m_rms_sq < 0)
					{
						this.Results.MTotalrmsUI = 0;
					}
					else
						this.Results.MTotalrmsUI = (float) Math.Sqrt(m_rms_sq/this.Motion.Results.TotalTime);
					if (rms_speed_sq < 0)
						this.Results.RmsSpeedUI = 0;
					else
						this.Results.RmsSpeedUI = (float) Math.Sqrt(rms_speed_sq/this.Motion.Results.TotalTime);
					// The peak speed is scaled by Utility.THIRTYBYPI only after the loop, so the
					// comparisons above work in omega units.
					this.Results.MaxSpeedUI = this.Results.MaxSpeedUI * Utility.THIRTYBYPI;

					// Both branches come to MaxSpeedUI times Vdynpower.
					if (Curve_Power == 1)
					{
						this.Results.MaxDynSpeed = this.Results.MaxSpeedUI * rCurveConstants.Vdynpower;
					}
					else
					{
						this.Results.MaxDynSpeed = this.Results.MaxSpeedUI - (this.Results.MaxSpeedUI * (1 - rCurveConstants.Vdynpower));
					}
				}

			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Clears both lists, then adds (time, torque) points to performanceGraph and (alpha,
		/// omega) points to performanceGraphAlphaAndOmega, always in matching pairs. Each segment
		/// gets its interior points followed by its end sample, and the last segment always ends on
		/// the final sample.
		/// </summary>
		public static void ComputePerformanceGraph(SegmentData[] segmentData, int numWinderPts, System.Collections.ArrayList performanceGraph, float[] time, float[] m, System.Collections.ArrayList performanceGraphAlphaAndOmega, float[] omega, float[] alpha)
		{
			Int32 i;
			int j = 0;
			int startPoint, endPoint;
			int endIndex = 0;
			int startIndex = -1;
			int numperseg = 0;
			performanceGraph.Clear();
			performanceGraphAlphaAndOmega.Clear();

			FloatPoint point = new FloatPoint();
			point.X = time[0];
			point.Y = m[0];
			performanceGraph.Add(point);

			point.X = alpha[0];
			point.Y = omega[0];
			performanceGraphAlphaAndOmega.Add(point);
			
			for(i=0;i<segmentData.Length;i++)
			{
				// Number of 0.1 s samples in the segment.
				double numTemp = ((segmentData[i].Time)/0.1f);
				numperseg = (int) Math.Round(numTemp, 3);

				// Long segments are thinned: the stride becomes the sample count divided by
				// Utility.NUM_POINTS_PER_S_CURVE, truncated to an integer. Example with a limit of
				// 10: a 5 s segment has 50 samples, a stride of 5, and yields nine interior
				// points.
				if (numperseg > Utility.NUM_POINTS_PER_S_CURVE)
				{
					startPoint = (int) Math.Round((numTemp)/ Utility.NUM_POINTS_PER_S_CURVE, 3);
					endPoint = numperseg;
					numperseg = Utility.NUM_POINTS_PER_S_CURVE;
				}
				else
				{
					startPoint = 1;
					endPoint = numperseg;
				}

				// startIndex stays -1 through the first segment, so its first interior point is at
				// index stride − 1; after that it follows endIndex.
				if (startIndex != -1)
				{
					startIndex = endIndex;
				}
				
				// A dwell segment gets a zero-torque point at its start time.
				if (segmentData[i].SegmentType.Equals("Dwell segment"))
				{
					point.X = time[Math.Max(startIndex, 0)];
					point.Y = 0;
					performanceGraph.Add(point);
					point.X = alpha[startIndex + 1];
					point.Y = omega[startIndex + 1];
					performanceGraphAlphaAndOmega.Add(point);
				}
				for (j = 0; j < (numperseg - 1); j++)
				{
					startIndex += startPoint;
					point.X = time[startIndex];
					point.Y = m[startIndex];
					performanceGraph.Add(point);

					point.X = alpha[startIndex];
					point.Y = omega[startIndex];
					performanceGraphAlphaAndOmega.Add(point);
				}
				// endIndex advances by the full sample count rather than the stride, so segment
				// ends stay aligned with the cumulative sample counts.
				endIndex = endIndex + endPoint;
				// Clamped to the last sample on overflow, and forced there for the final segment.
				if ((endIndex >= numWinderPts) || (i == segmentData.Length - 1))
					endIndex = numWinderPts - 1;

				point.X = time[endIndex];
				point.Y = m[endIndex];
				performanceGraph.Add(point);

				point.X = alpha[endIndex];
				point.Y = omega[endIndex];
				performanceGraphAlphaAndOmega.Add(point);

				startIndex = endIndex;
			}
		}
		#endregion methods
    }
}
