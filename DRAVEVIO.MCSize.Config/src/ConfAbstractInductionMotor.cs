/*
 * Sizes an induction motor against a motion requirement. It works out continuous and peak torque
 * margins, currents per motion segment and over the graphed cycle, an iterative thermal margin,
 * the report curves and a split of the rated losses. The instance calculations read the shared
 * Requirements, Reduction and Results objects. Capability is scaled by TMaxDrop and by a
 * loadability factor that GetDerating looks up through selectedLIF, so both must be set before
 * those methods run. Current figures all come from the static ComputeCurrent. PrepareResults turns
 * the Res/Req torque pairs already in Results, which ComputeMargin writes into a MotorResults,
 * into rounded percentages.
 */
using System;
using System.Collections;

using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    internal abstract class ConfAbstractInductionMotor : ConfMotor
    {
        /// <summary>
        /// Multiplies MN*TMax in every peak-torque capability below (margins and max-torque
        /// curves); while it stays 0 every such capability is zero.
        /// </summary>
        protected float TMaxDrop = 0;
        /// <summary>
        /// Dereferenced by GetDerating and ComputePowerLoss through GetFwp, so it must be assigned
        /// before either is called.
        /// </summary>
        protected LoadabInuFamily selectedLIF = null;
		
		protected ConfAbstractInductionMotor()
        {
        }

		/// <summary>
		/// Continuous margin compares derated rated torque with the RMS torque. Peak margin walks
		/// every operating point and takes capability MN*TMax*TMaxDrop, cut by (FwpSpeed/|n|)^2
		/// above the field-weakening speed. It computes capability/|required torque| - 1 and keeps
		/// the smallest value. ReqTnmin and ResTnmin are taken from that worst point. The points
		/// come from the user arrays, the winder points or the dynamic-torque table, depending on
		/// the case.
		/// </summary>
		protected void ComputeMargin (MotorResults motor, float ambDerating, float[] nMax, float[] mMax, 
									  float rmsSpeed, float rmsTorque, string lc_mot)
		{

            /* Computes the Margin for the Selected Motor
			 * 
			 * TContMargin - [%]
			 * TMaxMargin - [%]
			 * Res(Req)Tnrms - for RMS Torque - [Nm]
			 * Res(Req)Tnmin - for Max Nmin - [Nm]
			 */ 
			
			float tempMargin, tempRatio;
			float tempTMaxMargin=0, newTempTMaxMargin=0, newValue = 0f, myTN=0, myReqTmin=0;
			float speed, Tmax;
            float kload = 0;

            /*
             * Margin for RMS Torque - TContMargin
             */

            //Motor rmsSpeed
            speed = rmsSpeed * motor.PoleNo / 120f;
            
            //Get the derating factor
            GetDerating(motor.TempRiseClass, lc_mot, speed,	motor.Frequency, motor.Speed, ref kload);
			// GetDerating returns 0 for an empty curve name or a non-positive derating maximum;
			// the floor keeps the factor nonzero, which here drives the margin close to -100%.
			if (kload == 0) kload = 0.001f;

            // A zero requirement means none was given, so the motor's own RMS torque from the
            // mechanics results is used instead of the passed value.
            if (Requirements.RMSTorque == 0)
                rmsTorque = motor.MotRmsTorque;
           
            // Example: MN 100, ambDerating 0.95, kload 0.9 gives 85.5; against rmsTorque 75 the
            // margin is (85.5/75 - 1)*100 = 14%.
            motor.TContMargin = (motor.MN * ambDerating * kload / rmsTorque - 1) * 100;
            motor.ResTnrms = motor.MN * ambDerating * kload;
            motor.ReqTnrms = rmsTorque;

            /*
             * Margin for N - M graph
             */ 
            SegmentData[] segments = Reduction.Mechanics.Motion.MotionSegmentData;
			// nMax and mMax are read as matching speed/torque pairs, so mMax must be at least as
			// long as nMax.
			if (isUserValues)
			{
				//Numerator in the T(n) formula
				Tmax = (float)(motor.MN * motor.TMax * TMaxDrop);
				
				for (int i=0; i < nMax.Length; i++)
				{
					// Constant peak torque up to FwpSpeed, then falling with the square of the
					// speed ratio; e.g. FwpSpeed 1500 and |n| 3000 give a ratio of 0.25.
					if (Math.Abs(nMax[i]) < motor.FwpSpeed)
						tempRatio = 1;
					else
						tempRatio = (float)Math.Pow(motor.FwpSpeed/Math.Abs(nMax[i]), 2);
				
					tempMargin = (float) (Tmax * tempRatio / Math.Abs(mMax[i])) - 1;
				
					// The first point seeds the running minimum; later points replace it only when
					// strictly smaller, so ties keep the earlier point.
					if (i==0)
					{
						newTempTMaxMargin = tempMargin;
						motor.ReqTnmin = Math.Abs(mMax[i]);
						motor.ResTnmin = (float)(motor.MN * motor.TMax * TMaxDrop * tempRatio); 
					}
					else
					{
						if (tempMargin < newTempTMaxMargin)
						{
							newTempTMaxMargin = tempMargin;
							motor.ReqTnmin = Math.Abs(mMax[i]);
							motor.ResTnmin = (float)(motor.MN * motor.TMax * TMaxDrop * tempRatio); 
						}
					}
				}

				// Stored as a percentage: a minimum ratio of 0.2 becomes 20.
				motor.TMaxMargin = (float)(newTempTMaxMargin * 100);
			} 
			else 
			{
				if  (Reduction.Mechanics.IsWinder) 
				{
					float[] torqueOnMotor = new float [Reduction.Mechanics.Results.NumWinderPts];
					// Fills torqueOnMotor with one motor torque per winder point, using the rotor
					// inertia; the array is sized to NumWinderPts for that call.
					GetMotorMaxAndRMSTorqueForWinder (motor.Jrot, ref tempTMaxMargin, ref newValue, ref torqueOnMotor, true);
					
					//Numerator in the T(n) formula
					Tmax = (float)(motor.MN * motor.TMax * TMaxDrop);
					
					for (int i=0; i < Reduction.Mechanics.Results.NumWinderPts; i++)
					{
						// Winder speeds come from WinderAirGapOmega scaled by Utility.THIRTYBYPI
						// before being compared with FwpSpeed.
						if (Math.Abs(Reduction.Results.WinderAirGapOmega[i] * Utility.THIRTYBYPI) < motor.FwpSpeed)
							tempRatio = 1;
						else
							tempRatio = (float)Math.Pow(motor.FwpSpeed/Math.Abs(Reduction.Results.WinderAirGapOmega[i] * Utility.THIRTYBYPI), 2);
					
						// The absolute value is taken of the whole quotient, so braking and
						// driving torques are judged alike.
						tempMargin = (float) (Math.Abs(Tmax * tempRatio / torqueOnMotor[i]) -1);
					
						if (i==0 || tempMargin < tempTMaxMargin) 
						{
                            motor.ResTnmin = (float)(motor.MN * motor.TMax * TMaxDrop * tempRatio);
							tempTMaxMargin = tempMargin;
                            motor.ReqTnmin = Math.Abs(torqueOnMotor[i]);
						}
					}
					motor.TMaxMargin = (float)(tempTMaxMargin * 100);
				}
				else
				{	
					// Fills torqueDynPwr; below, each segment row is read with even j as a speed
					// and j+1 as the torque at that speed, giving 11 pairs for j = 0..20.
					GetDynamicTorque(true, motor.Jrot);
					
					for (int i=0; i < segments.Length; i++)
					{
						for (int j=0; j<=20; j+=2) 
				        {
                            if (Math.Abs(torqueDynPwr[0, i, j]) < motor.FwpSpeed)
					            tempRatio = 1;
				            else
                                tempRatio = (float)Math.Pow(motor.FwpSpeed / Math.Abs(torqueDynPwr[0, i, j]), 2);

                            newValue = (float)Math.Abs((motor.MN * motor.TMax * TMaxDrop * tempRatio / torqueDynPwr[0, i, j + 1])) - 1;

                            // The inner loop finds the worst pair within segment i; the block
                            // after it keeps the worst segment overall.
                            if (j == 0)
                            {
                                tempTMaxMargin = newValue;
                                myTN = Math.Abs(torqueDynPwr[0, i, j + 1]);
                                myReqTmin = (float)(motor.MN * motor.TMax * TMaxDrop * tempRatio);
                            }
                            else
                            {
                                if (newValue < tempTMaxMargin)
						        {
                                    myReqTmin = (float)(motor.MN * motor.TMax * TMaxDrop * tempRatio);
							        tempTMaxMargin = newValue;
							        myTN = Math.Abs(torqueDynPwr[0, i, j+1]);
						        }
                            }
				        }
						if (i==0) 
						{
							newTempTMaxMargin = tempTMaxMargin;
							motor.ResTnmin = myReqTmin;
							motor.ReqTnmin = myTN;
						}
						else if (tempTMaxMargin < newTempTMaxMargin) 
						{
							motor.ResTnmin = myReqTmin;
							newTempTMaxMargin = tempTMaxMargin;
							motor.ReqTnmin = myTN;
						}
					} //end for segments
					
					motor.TMaxMargin = (float)(newTempTMaxMargin * 100);
                }
			}

            // Sets a default text only; IsThremallyOK overwrites ThermalMargin with a computed
            // percentage when it runs.
            if (Requirements.RequiredType == MotorType.EX_PROOF)
                motor.ThermalMargin = "N/A";
            else
                motor.ThermalMargin = "0";
		}//End Compute Margin


		/// <summary>
		/// Returns the loadability factor for the given electrical frequency through kload.
		/// Requirements.TempRiseClass "1" reads the class B curve, "2" reads the F curve, and any
		/// other value picks B or F by the motor's own class. For class F motors the value is
		/// divided by the F curve maximum. In the "1" and "2" branches a non-positive maximum
		/// yields 0 instead.
		/// </summary>
		protected void GetDerating	(	string	tempRiseClass, string loadabilityCurve, 
										float	frequency,	   int motFrequency, float motSpeed, ref float kload)
		{
            // Runs before the empty-curve check, so selectedLIF must be non-null even when no
            // curve is named.
            float ratedFreq = this.selectedLIF.GetFwp(Requirements.SupplyType, Requirements.SupplyPulse);
            // The rated frequency from the family is multiplied by the motor's integer frequency
            // before the lookup.
            float motorRatedFreq = motFrequency * ratedFreq;
		
			if ( loadabilityCurve.Equals(""))
			{
				kload = 0;
				return;
			}

            if (Requirements.TempRiseClass.Equals("1"))
            {
                if (tempRiseClass.Equals("F"))
                {
                    if (Loadability.FindDeratingMax(tempRiseClass, Requirements.ICClass, loadabilityCurve, Requirements.RequiredType) > 0)
                    {
                        kload = Loadability.FindDerating(frequency, motorRatedFreq, motFrequency, "B", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType) / Loadability.FindDeratingMax("F", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType);
                    }
                    else
                    {
                        kload = 0f;
                    }
                }
                else
                {
                    kload = Loadability.FindDerating(frequency, motorRatedFreq, motFrequency, "B", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType);
                }
            }
            else if (Requirements.TempRiseClass.Equals("2"))
            {
                if (tempRiseClass.Equals("F"))
                {
                    if (Loadability.FindDeratingMax(tempRiseClass, Requirements.ICClass, loadabilityCurve, Requirements.RequiredType) > 0)
                    {
                        kload = Loadability.FindDerating(frequency, motorRatedFreq, motFrequency, "F", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType) / Loadability.FindDeratingMax("F", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType);
                    }
                    else
                    {
                        kload = 0f;
                    }
                }
                else
                {
                    kload = Loadability.FindDerating(frequency, motorRatedFreq, motFrequency, "F", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType);
                }
            }
            else
            {
                if (tempRiseClass.Equals("F"))
                {
                    kload = Loadability.FindDerating(frequency, motorRatedFreq, motFrequency, "F", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType) / Loadability.FindDeratingMax("F", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType);
                }
                else
                {
                    kload = Loadability.FindDerating(frequency, motorRatedFreq, motFrequency, "B", Requirements.ICClass, loadabilityCurve, Requirements.RequiredType);
                }
            }
		}
		


        /// <summary>
        /// Returns the stator current Im and its torque-producing part Isq for one speed/torque
        /// point. Torque is the rated torque, Current the rated current and Tmax the pull-out
        /// ratio. Below fwpSpeed the load fraction laf = Tload/Torque is used. Above fwpSpeed the
        /// load is scaled up and the available pull-out scaled down by the speed ratio. Both
        /// formulas coincide at testSpeed == fwpSpeed.
        /// </summary>
        protected static void ComputeCurrent(	float	testSpeed, float Tload, float sinfi, float cosfi, 
										float	fwpSpeed,  float Torque, float Current,   float Tmax,
                                        out float Im, out float Isq)
		{
			if (testSpeed < fwpSpeed) 
			{							
				float laf = Tload/Torque;

				float norm1 = (float)(Math.Pow(Tmax,2) - 1);
				float norm2 = (float)(Math.Pow(Tmax,2) - Math.Pow(laf,2));

				// A pull-out ratio below 1 or a load above pull-out (laf > Tmax) makes a root
				// negative; both outputs are then returned as 0 instead of NaN.
				if (norm1<0.0 || norm2<0.0) 
				{
					Im = 0;
					Isq = 0;
					return;
				}

				// At rated load laf = 1, norm1 equals norm2, so dkoef = sinfi and qkoef = cosfi;
				// with sinfi^2 + cosfi^2 = 1 this gives Im = Current.
				float dkoef = (float)(sinfi + cosfi * (Math.Sqrt(norm1) - Math.Sqrt(norm2)));

				float qkoef = laf*cosfi;

				Im = (float)(Current * Math.Sqrt(Math.Pow(dkoef,2) + Math.Pow(qkoef,2)));
				Isq = qkoef*Current;
				return;
			} 
			
			// Example: load at rated torque at twice fwpSpeed gives lam = 2, so the point is
			// treated like double load against a pull-out of Tmax/2.
			float lam = Tload*testSpeed/(Torque*fwpSpeed);
			float norm3 = (float)(Math.Pow(Tmax,2) - 1);
			float norm4 = (float)(Math.Pow(Tmax*fwpSpeed/testSpeed,2) - Math.Pow(lam,2));

			if (norm3<0.0 || norm4<0.0) 
			{
				Im = 0;
				Isq = 0;
				return;
			}

			float dkoef1 = (float)(fwpSpeed/testSpeed*(sinfi + cosfi * Math.Sqrt(norm3)) - cosfi * Math.Sqrt(norm4));
			float qkoef1 = lam*cosfi;
	
			Im = (float)(Current * Math.Sqrt(Math.Pow(dkoef1,2) + Math.Pow(qkoef1,2)));
			Isq = qkoef1*Current;
		}


        /// <summary>
        /// Builds the per-segment current table stored as "CalcCurrents" (rows of rounded current
        /// and segment time), plus RMSCurrent and MaxCurrent. Segment currents are multiplied by
        /// MotorAmount and rounded to whole units. The RMS is the time-weighted root of their
        /// squares. Tload and omega must hold at least one entry per motion segment.
        /// </summary>
        protected void ComputeCurrentForSelectedMotor(MotorResults motor, float[] Tload, float[] omega)
		{
            float isq = 0f, minv = 0;
            float rmsCurrent = 0f;
            float maxCurrent = 0f;
            
            float[] tload = new float[Tload.Length];
            float[,] temp = null;
            float motorT = Reduction.Mechanics.Motion.Results.TotalTime;

			int motorAmount = Requirements.MotorAmount;

			float rmsSpeed = 0f;

            SegmentData[] segments = Reduction.Mechanics.Motion.MotionSegmentData;
			
            motor.SegmentCurrent = new HashList();
            temp = new float[segments.Length, 2];
			 
			// Standard motion profile 
			if (!Reduction.Mechanics.IsWinder) 
			{
				// Copying keeps the caller's Tload unchanged while the inertia torque is added per
				// segment.
				Array.Copy(Tload, 0, tload, 0, Tload.Length);

                for (int i = 0; i < segments.Length; i++)
                {
                    // Adds the segment's peak acceleration times rotor inertia, so the current
                    // reflects the worst point of each segment.
                    tload[i] += Reduction.Results.AlphaMax[i] * motor.Jrot;
                    ComputeCurrent(omega[i] * (30 / (float)Math.PI), tload[i], motor.Sinfi, motor.Cosfi,
                        motor.FwpSpeed, motor.MN, motor.Current, motor.TMax, out minv, out isq);
                    temp[i, 0] = Convert.ToSingle(Module.ConvDecimals((minv) * Requirements.MotorAmount, 0));
                    temp[i, 1] = segments[i].Time;

                    rmsCurrent += (float)Math.Pow(temp[i, 0], 2) * segments[i].Time;
                    maxCurrent = Utility.Max(maxCurrent, temp[i, 0]);
                }
			}			
			//Spooler Calc
			else
			{
                float motorIrms = 0f;
                minv = 0f;

				int k1=0;
				maxCurrent = 0f;

                for (int i = 0; i < segments.Length; i++)
                {
                    motorIrms = 0;
                    // OmegaDynPwr[i] holds the index after the last winder point of segment i; k1
                    // then jumps to that index + 1, so the point at that index is not counted in
                    // any segment.
                    for (int j = k1; j < Reduction.Results.OmegaDynPwr[i]; j++)
                    {
                        float om = Reduction.Results.WinderAirGapM[j]
                            + Reduction.Results.WinderAirGapAlpha[i] * motor.Jrot;
                        rmsSpeed = Reduction.Results.WinderAirGapOmega[j] * (30 / (float)Math.PI);
                        ComputeCurrent(rmsSpeed, om, motor.Sinfi, motor.Cosfi, motor.FwpSpeed,
                            motor.MN, motor.Current, motor.TMax, out isq, out minv);

                        // Each winder point is weighted by a fixed 0.1 in the segment's
                        // squared-current sum before dividing by the segment time.
                        float time = (float)0.1f;
                        motorIrms += (float)Math.Pow(isq, 2) * time;

                        maxCurrent = Utility.Max(maxCurrent, isq * motorAmount);
                    }
                    temp[i, 0] = Convert.ToSingle(Module.ConvDecimals((float)(Math.Sqrt(motorIrms / segments[i].Time)) * motorAmount, 0));

                    temp[i, 1] = segments[i].Time;
                    rmsCurrent += (float)Math.Pow(temp[i, 0], 2) * segments[i].Time;
                    k1 = (int)Reduction.Results.OmegaDynPwr[i] + 1;
                }
			}

            motor.SegmentCurrent.Add("CalcCurrents", temp);

            // Priority: an explicit RMS speed and torque requirement gives a single-point current
            // (not multiplied by MotorAmount). A full S-curve profile uses MotRmsTorque/Kt.
            // Otherwise the time-weighted RMS of the table is used.
            if (Requirements.RMSSpeed != 0 && Requirements.RMSTorque != 0)
            {
                ComputeCurrent(Requirements.RMSSpeed, Requirements.RMSTorque, motor.Sinfi, motor.Cosfi,
                    motor.FwpSpeed, motor.MN, motor.Current, motor.TMax, out minv, out isq);
                motor.RMSCurrent = minv;
            }
            else
                if (Reduction.Mechanics.Motion.Results.FullSCurve)
                    motor.RMSCurrent = motor.MotRmsTorque / motor.Kt;
                else
                    motor.RMSCurrent = (float)Math.Sqrt(rmsCurrent / motorT);

            motor.MaxCurrent = maxCurrent;
		}

        /// <summary>
        /// Plots current against speed for every point of the performance curve. Speed comes from
        /// the Y of PerformanceGraphAlphaAndOmega in rpm. Torque is acceleration times Jrot plus
        /// the load torque, and the current is scaled by MotorAmount.
        /// </summary>
        protected void ComputeActualCurrentGraph()
        {
            Results.ActualCurrentGraphs = new HashList();

            float alpha = 0;
            float rmsTorque = 0f, Im, isq;

            ArrayList currGraph = new ArrayList();
            FloatPoint torquePoint = new FloatPoint();
            // The counter starts one higher than the points per curve, so the first segment
            // boundary is met at i = N+1 and then every N points; e.g. N = 10 gives boundaries at
            // i = 11, 21, 31.
            int incSCure = Utility.NUM_POINTS_PER_S_CURVE + 1, s_count = 0;
            SegmentData[] seg = Reduction.Mechanics.Motion.MotionSegmentData;

            for (int i = 0; i < Reduction.Results.PerformanceCurve.Count; i++)
            {
                torquePoint.X = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i]).Y * (30 / (float)Math.PI);
                alpha = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i]).X * Results.Jrot;
                rmsTorque = alpha + ((FloatPoint)Reduction.Results.PerformanceCurve[i]).Y;
                
                ComputeCurrent(torquePoint.X, rmsTorque,
                    Results.Sinfi, Results.Cosfi, Results.FwpSpeed,
                    Results.MN, Results.Current, Results.TMax,
                    out Im, out isq);

                torquePoint.Y = Im * Requirements.MotorAmount;

                if (incSCure == 0)
                {
                    // At a constant-acc/dec boundary in a non-cycloidal profile an extra point at
                    // the previous speed is added, giving a vertical step where torque jumps;
                    // s_count must stay within the segment array.
                    if ((seg[s_count].CurveType == CurveType.CONSTANT_ACC_DEC) && (Reduction.Mechanics.Motion.Requirements.MotionProfileType != ProfileType.CYCLOIDAL))
                    {
                        torquePoint.X = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i - 1]).Y * (30 / (float)Math.PI);
                        currGraph.Add(torquePoint);
                        torquePoint.X = ((FloatPoint)Reduction.Results.PerformanceGraphAlphaAndOmega[i]).Y * (30 / (float)Math.PI);
                    }
                    s_count++;
                    incSCure = Utility.NUM_POINTS_PER_S_CURVE;
                }

                incSCure--;
                currGraph.Add(torquePoint);
            }

            Results.ActualCurrentGraphs.Add("ActualCurrentGraph", currGraph);
        }

		/// <summary>
		/// Runs an iterative first-order thermal model. The starting rise is the steady value
		/// dtt*(rmsTorque/(MN*kload))^2. Each pass steps the rise over all air-gap points toward
		/// dtt*(m/kload)^2, with a time constant that grows at low speed. It returns true once a
		/// pass ends within 0.2 of where it began, stays under the limit and grows slowly over the
		/// cycle. After 40 passes, or once the peak exceeds the limit, it returns false.
		/// </summary>
		protected bool IsThremallyOK(MotorResults motor, string lc_tmp, float rmsTorque)
		{
			float maxTemp = 0f, maxTemp1 = 0f, maxTemp2 = 0f;
			double au;
            double tn = 0.000;
			double delta2 = 0f;
	
			float kload = 0f;
			float omega = 0f;
			int count = 0;
			float taux;
			
			float dt = 0f;
            double Af;

            float marker = 0.001f;

            double aux1,aux2;
			float motorT = Reduction.Mechanics.Motion.Results.TotalTime;

			taux = getTaun(motor.PoleNo, motor.Power); 

			maxTemp1 = GetMaxTemp(true, motor.TempRiseClass);
			maxTemp2 = GetMaxTemp(false, Requirements.Feedback);
			// The lower of the class limit and the feedback-device limit governs.
			maxTemp = Utility.Min(maxTemp1, maxTemp2);

			float dtt = maxTemp - Requirements.MotorTemperature;
			
			// Speed in rpm times poles over 120 gives electrical frequency, e.g. 1500 rpm with 4
			// poles gives 50 Hz.
			float freq = Reduction.Results.RedSpeed[0] *motor.PoleNo/120;
			
			//Get the derating factor
			GetDerating(motor.TempRiseClass, lc_tmp, freq, motor.Frequency, motor.Speed, ref kload);
				// Here kload divides, so the floor keeps the rise finite but very large when no
				// derating is found.
				if (kload == 0) kload = 0.001f;

			au = (double) (dtt*(float)Math.Pow(rmsTorque/(motor.MN*kload), 2));
			Af = au;
			tn = Af;
			
			do 
			{
				delta2 = 0f;
				marker = 0.001f;
                aux1 = 0.001;

				for (int j = 1; j < Reduction.Mechanics.Results.NumAirGapPts; j++)
				{
					// Mechanical rad/s times pole pairs (PoleNo/2) over 2*pi gives electrical
					// frequency in Hz.
					omega = Math.Abs((float)(Reduction.Results.AirGapOmega[j] * motor.PoleNo/(4*(double)(float)Math.PI)));
					float w = omega/motor.Frequency;
					float m = Math.Abs(Reduction.Results.AirGapM[j])/motor.MN;
					// At standstill the divisor is 0.25, so the constant is four times taux; from
					// rated frequency up it equals taux.
					dt = taux/Utility.Min(0.25f + 0.75f*w, 1);
                    GetDerating(motor.TempRiseClass, lc_tmp, Math.Abs(omega), motor.Frequency, motor.Speed, ref kload);
                    if (kload == 0) kload = 0.001f;
					 aux1 = (float) (dtt*Math.Pow(m, 2)/Math.Pow(kload, 2));
					
                    aux2 = 0.001f/dt; 
					// First-order lag step: the rise moves 0.001/dt of the way toward the point's
					// target rise.
					au = tn + aux2*(aux1-tn);
					
					if (delta2 < Math.Abs(au))
						delta2 = Math.Abs(au);

					tn = au;
					marker = marker + 1/1000f;
				} 

				// Success needs all three: a stable end value, peak plus ambient below the limit,
				// and slow growth relative to the cycle time.
				if ((Math.Abs(Af - au)<0.200) && (delta2+Requirements.MotorTemperature < maxTemp) && ((au-Af)/motorT < 0.02))
				{
                    // Example: limit 145, ambient 40, peak rise 65 gives round((145/105 - 1)*100)
                    // = 38.
                    motor.ThermalMargin = (Math.Round(((maxTemp / (delta2 + Requirements.MotorTemperature)) - 1) * 100)).ToString();
					return true;
				}
				
				Af = au;
				tn = Af;
	
				count++;
			} while (( delta2 + Requirements.MotorTemperature <= maxTemp) && (count < 40));

            // On failure the margin uses the last rise, so it can be negative when the limit is
            // exceeded.
            motor.ThermalMargin = (Math.Round(((maxTemp / (au + Requirements.MotorTemperature)) - 1) * 100)).ToString();

			return false;
		}
		
		/// <summary>
		/// Builds the peak-torque curves for each enabled quadrant and the continuous loadability
		/// curve from 0 up to the largest of |MaxSpeed|, rated speed and required RMS speed, in
		/// steps of one hundredth of that speed. It then adds the RMS torque point, the actual
		/// current graph and the rounded percentage margins for torque and power to Results.
		/// </summary>
		protected void PrepareResults()  
		{
			float koefload = 0f;
			float maxspeed, dn, newspeed;
            ArrayList PosMTLine = new ArrayList();
            ArrayList NegMTLine = new ArrayList();
            ArrayList NNegMTLine = new ArrayList();
            ArrayList NPosMTLine = new ArrayList();
            ArrayList ContLoadability = new ArrayList();
            ArrayList RmsTorquePoints = new ArrayList();

			FloatPoint torquepoint = new FloatPoint();
			FloatPoint loadpoint = new FloatPoint();
			FloatPoint tormotpoint = new FloatPoint();

            HashList maxtorqrunning = new HashList();
			Results.MotorGraphs = new HashList();
            Results.PerformanceGraphs = new HashList();

			if (Math.Abs(Results.MaxSpeed) > Results.Speed)
			{
				maxspeed = Math.Abs(Results.MaxSpeed);
			}
			else
			{
			    maxspeed = Results.Speed;
			}

			// Rms Speed is for the Cont. Loadability Curve - should cover max motor speed
			if (maxspeed < Requirements.RMSSpeed)
			{
				maxspeed = Requirements.RMSSpeed;
			}


            float newratio = Math.Abs(maxspeed) / 100;
            float doublemn = 1f;
            int s_count = 1;
			dn = 0;
			
            while (dn <= maxspeed)
            {
                torquepoint.X = dn;
                loadpoint.X = torquepoint.X;

                newspeed = dn * Results.PoleNo / 120;
                // The factor is not floored here, so a missing curve gives zero points on the
                // loadability line.
                GetDerating(Results.TempRiseClass, Results.LC, newspeed,
                    Results.Frequency, Results.Speed, ref koefload);
                loadpoint.Y = Results.MN * doublemn * koefload;

                // Flat peak torque up to FwpSpeed, then falling with (FwpSpeed/dn)^2, matching the
                // limit used in ComputeMargin.
                if (dn <= Results.FwpSpeed)
                {
                    torquepoint.Y = (Results.TMax * Results.MN * TMaxDrop);
                }
                else
                {
                    torquepoint.Y = (Results.TMax * Results.MN * TMaxDrop * (float)Math.Pow(Results.FwpSpeed / dn, 2));
                }

                //positive torque at positive speed, Quadrant 1
                if (Reduction.Results.QuadrantVal[0].Quadrant)
                    PosMTLine.Add(torquepoint);

                //Q2
                if (Reduction.Results.QuadrantVal[1].Quadrant)
                {
                    // Q2 mirrors torque, Q3 mirrors speed and torque, Q4 mirrors speed, each from
                    // the same first-quadrant value.
                    tormotpoint.X = torquepoint.X;
                    tormotpoint.Y = -1f * torquepoint.Y;
                    NPosMTLine.Add(tormotpoint);
                }

                //negative torque at neg speed, Quadrant 3
                if (Reduction.Results.QuadrantVal[2].Quadrant)
                {
                    tormotpoint.X = -1f * torquepoint.X;
                    tormotpoint.Y = -1f * torquepoint.Y;
                    NNegMTLine.Add(tormotpoint);
                }

                //Q4
                if (Reduction.Results.QuadrantVal[3].Quadrant)
                {
                    tormotpoint.X = -1f * torquepoint.X;
                    tormotpoint.Y = torquepoint.Y;
                    NegMTLine.Add(tormotpoint);
                }

                ContLoadability.Add(loadpoint);

                dn += newratio;
                s_count++;
            }

            Results.IsUserValues = isUserValues;
            FloatPoint rmsTorquePoint = new FloatPoint();
            if (Requirements.RMSSpeed != 0)
            {
                // Falls back to the first reduction speed and the motor's RMS torque when no
                // requirement was given.
                rmsTorquePoint.X = Requirements.RMSSpeed;
            }
            else
            {
                rmsTorquePoint.X = Reduction.Results.RedSpeed[0];
            }

            if (Requirements.RMSTorque != 0)
                rmsTorquePoint.Y = Requirements.RMSTorque;
            else
                rmsTorquePoint.Y = Results.MotRmsTorque;

            RmsTorquePoints.Add(rmsTorquePoint);
            
			if (Reduction.Results.QuadrantVal[0].Quadrant)
				maxtorqrunning.Add("Q1", PosMTLine);
			if (Reduction.Results.QuadrantVal[1].Quadrant)
				maxtorqrunning.Add("Q2", NPosMTLine);
			if (Reduction.Results.QuadrantVal[2].Quadrant)
				maxtorqrunning.Add("Q3", NNegMTLine);
			// The else belongs only to the Q4 check, so GetDynamicTorque runs here only when Q4 is
			// disabled and the drive is not a winder.
			if (Reduction.Results.QuadrantVal[3].Quadrant)
				maxtorqrunning.Add("Q4", NegMTLine);
            else
                if (!Reduction.Mechanics.IsWinder) 
                    GetDynamicTorque(true, Results.Jrot);

            GetMaxDynamicTorques();

            ComputeActualCurrentGraph();

            Results.MotorGraphs.Add("MaxTorqueCurves", maxtorqrunning);
            Results.MotorGraphs.Add("ContLoadabilityCurve", ContLoadability);
            Results.MotorGraphs.Add("RMSTorque", RmsTorquePoints);

            Results.PerformanceGraphs.Add("PerformanceCurve", Reduction.Results.PerformanceCurve);

            //Global Electrical Calculations and total power - MotRmsTorque, MotRmsSpeed and MotRmsPower
            //already computed in the mechanics part

            Results.MarTnrms = (float)Math.Round((Results.ResTnrms / Results.ReqTnrms - 1) * 100);
            // Each margin is resulting over required minus one, in whole percent; e.g. 120 against
            // 100 gives 20.
            Results.MarTnmin = (float)Math.Round((Results.ResTnmin / Results.ReqTnmin - 1) * 100);

            Results.ReqPnrms = Reduction.Results.RmsPower;
            Results.ResPnrms = Results.Power;
            Results.MarPnrms = (float)Math.Round((Results.ResPnrms / Results.ReqPnrms - 1) * 100);
		}

		//Losses
        protected void ComputePowerLoss()
        {
            // Splits the rated losses into weighted components at the first reduction point. Total
            // losses come from efficiency and power. Each component's share of base1 is weighted
            // by a speed- or current-dependent factor. The weighted sum, scaled by total losses
            // times MotorAmount and divided by 1000, becomes Plossmotor.
            float isq = 0f, im = 0f;
            float t;
            float Tp = 0f;
            PowerLossConst p = null;
            DictionaryEntry de;
            
            ComputeCurrent(Reduction.Results.RedSpeed[0], Reduction.Results.RedTorque[0], Results.Sinfi, Results.Cosfi,
                    Results.FwpSpeed, Results.MN, Results.Current, Results.TMax, out im, out isq);

            // Currents are made per-unit of rated current for the loss weights below.
            im /= Results.Current;
            isq /= Results.Current;

            de = (DictionaryEntry)ConfMotor.colPowerConstants[0];
            p = (PowerLossConst)de.Value;
            
            // Example: efficiency 95 and power 10 give (1/0.95 - 1)*10*1000 = 526.
            float losses = (1 / (Results.Efficiency / 100) - 1) * Results.Power * 1000;

			float Ruv, Rlla = 0f, tetaRef = 0f, Inoload = 0f;

			// Only CENT_WIND, EX_PROOF and EFF1_AREAXD set Tp, Rlla and Inoload; for other types
			// they stay 0 and only the remaining terms contribute.
			if (Requirements.RequiredType == MotorType.CENT_WIND)
			{
				Rlla = Results.RtdPnoload;
				Inoload = Results.RtdInoload;
                tetaRef = Results.RtdTetaMeas;
				
				Ruv = Results.Ruv;
				// A resistance near zero is replaced by 1% of voltage over current.
				if (Ruv < 1e-08) 
				{
					Ruv = 0.01f*(float)(Results.Voltage/Results.Current); 
				}
				else 
				{
					if (Results.IECH == 280 && Ruv < 1) 
					{ 
						Ruv = Ruv*1000; //transforma in miliOhm					
					}
				}

                if (Results.IECH < 280)
                {
                    Tp = Ruv * 1.5f * (1 + tetaRef / 255);   
                }
                else
                {
                    // From IECH 280 up the resistance is divided by 1000 before use.
                    Tp = Ruv / 1000 * 1.5f * (1 + tetaRef / 255);
                }

				if (Rlla == 0)
				{
					Rlla = 0.5f*losses;
				}
			} 
			else if (Requirements.RequiredType == MotorType.EX_PROOF || Requirements.RequiredType == MotorType.EFF1_AREAXD)
			{
				Ruv = 0.01f * Results.Voltage/Results.Current;
				Rlla = 0.5f*losses;
				// No-load current is taken as 40% of rated current; tetaRef stays 0 for classes
				// other than B and F.
				Inoload = Results.Current*0.4f;
				
				if (Results.TempRiseClass.Equals("B")) 
					tetaRef = 80;
                else if (Results.TempRiseClass.Equals("F"))
					tetaRef = 105;

                Tp = Ruv * 1.5f * (1 + tetaRef / 255);

			} 

            float PJoul = Tp * (float)Math.Pow(Results.Current, 2);

			float rkoeff = GetVentilationFactor(Results.IECH, Results.PoleNo);
			float oldPFericiri = rkoeff*Rlla;
            float pfericire = Rlla - oldPFericiri - Tp * (float)Math.Pow(Inoload, 2);
			// A positive value is raised to at least 10% of the total losses; a negative one is
			// left as is.
			if (pfericire > 0)
			{
                pfericire = Utility.Max(pfericire, 0.10f * losses);
			}

			float factor;
			
			float padd;
			// Additional loss is set by power band. Between 1 and 10000 it shrinks with log10(power).
			if (Results.Power <= 1) 
			{
				// The bands meet: at power 1 both formulas give 25/efficiency share, and at 10000
				// the log10 factor of 4 gives 0.005*1000, matching the last band.
				padd = 25* Results.Power /(Results.Efficiency/100);
			} 
			else if (Results.Power > 1 && Results.Power < 10000)
			{
				factor =(float)Math.Log10(Results.Power);
				padd = (0.025f-0.005f*factor) *1000 *Results.Power/(Results.Efficiency/100);
			} 
			else
			{ 
				padd = 5*(float)Results.Power /(Results.Efficiency/100);
			}


            // Rated speed over synchronous speed; 1470 rpm, 4 poles, 50 Hz give 0.98, so beta1 is
            // a slip of 0.02, capped at 0.999.
            float beta = Results.Speed*Results.PoleNo/(Results.Frequency*120);   
            float beta1 = 1-beta;
            beta1 = Utility.Min(0.999f, beta1);

            float prh = (Results.Power * 1000f / (Results.Efficiency / 100) - PJoul - pfericire) * beta1;

            float base1 = PJoul + pfericire + prh + padd + oldPFericiri;

            // The five shares sum to one whenever base1 is nonzero.
            float mult1 = pfericire / base1;
            float mult3 = prh / base1;
            float mult4 = oldPFericiri / base1;
            float mult2 = padd / base1;
            float mult5 = PJoul / base1;

            float ratedFreq = this.selectedLIF.GetFwp(Requirements.SupplyType, Requirements.SupplyPulse);
            float speedfamily = Results.PoleNo*Reduction.Results.RedSpeed[0]/120;
            // fewsic compares the operating frequency with the motor frequency; fekoef also
            // divides by the family's field-weakening frequency and is used above FwpSpeed.
            float fewsic = speedfamily/Results.Frequency;
            float fekoef = speedfamily/(ratedFreq*Results.Frequency);
            float fe;
			
            float tmpSpeed;
            // The field-weakening choice uses the larger of the required RMS speed and the first
            // reduction speed, while the frequency ratios above use the reduction speed only.
            if (Requirements.RMSSpeed > Reduction.Results.RedSpeed[0])
                tmpSpeed = Requirements.RMSSpeed;
            else
                tmpSpeed = Reduction.Results.RedSpeed[0];
    
            if (tmpSpeed < Results.FwpSpeed)
            {
                fe = 0.7f * fewsic + 0.3f * (float)Math.Pow(fewsic, 2) + p.Kfe;
                t = (float)Math.Pow(im, 2) * (0.6f * fewsic + 0.4f * (float)Math.Pow(fewsic, 1.65));
            }
            else
            {
                fe = 0.7f / fekoef + 0.3f + p.Kfe;
                t = ((float)Math.Pow(im, 2) * (0.6f * fekoef + 0.4f * (float)Math.Pow(fekoef, 1.65)));
            }

            float iwav = (float)Math.Pow(im, 2);
			float PpadIecCage = p.Kcr*(float)Math.Pow(isq/Results.Cosfi, 2);
			float addloss;

			string[] ICcode;

		    ConfMotor.GetICClassString(Requirements.ICClass, out ICcode, Requirements.RequiredType);

			if (ICcode != null) 
			{
				// IC411 cooling makes that term grow with fewsic^2.8; every other or missing code
				// uses 1.
				if (ICcode[0] != null && ICcode[0].Equals("IC411")) 
				{				
					addloss = (float)Math.Pow(fewsic, 2.8); 
				} 
				else
				{
					addloss = 1;
				}
			} 
			else
			{
				addloss = 1;
			}
			
			Results.Plossmotor	= mult1*fe + mult3*PpadIecCage + mult5*iwav + mult4*addloss + mult2*t;
			
            losses *= Requirements.MotorAmount;
            Results.Plossmotor *= (float)losses;
            Results.Plossmotor /= 1000;

            InductionMotLoss motLosses = new InductionMotLoss();
            motLosses.cr    = mult3;
            motLosses.cs    = mult5;
            motLosses.rh    = mult4;
            motLosses.add   = mult2;
            motLosses.kcr   = p.Kcr;
            motLosses.kfe   = p.Kfe;
            Results.MotLosses = motLosses;

			if (ICcode != null)
				Results.ICClass = ICcode[0];
		}


        /*The methods below are utility, used for the specific */
        /* calculations,  */

        //Get the ventilation factor depending on the IECH (obtained via interpolation)
        private static float GetVentilationFactor(int IECH, int poleNo)
        {
            //Depending on the IECH, gets the correct factor
            string type = GetIECHType(IECH);
            // Returns the factor of the first entry with a matching pole count. An IECH outside
            // the known ranges gives an empty type and falls to IECH3. No pole match returns 0,
            // which makes oldPFericiri zero.
            foreach(PowerLossConst p in colPowerConstants.AllValues) 
            {
                if (p.Poles == poleNo) 
                {
                    if (type.Equals("IECH1"))
                    {
                        return p.IECH1;
                    }
                    else if (type.Equals("IECH2"))
                    {
                        return p.IECH2;
                    }
                    return p.IECH3;
                }
            }

            return 0;
        }
		
        //Depending on the IECH code, return the IECH type
        private static string GetIECHType(int IECH)
        {
            // Sizes in the gaps, such as 101 to 111 or 251 to 279, and outside 63 to 710 return an
            // empty string.
            if ((IECH >= 63) && (IECH <= 100))
                return "IECH1";
            else if ((IECH >= 112) && (IECH <= 250))
                return "IECH2";
            else if ((IECH >= 280) && (IECH <= 710))
                return "IECH3";
            return "";
        }

        //Depending on the specified Temp Rise Class, Get the correct value for the
        //max temperature
        private static float GetMaxTemp(bool tempRiseClass, string parValue)
        {
            //tempRiseClass = true - Max temp rise as a value in Kelvin
            //tempRiseClass = false - Max temp rise as a class code

            if (tempRiseClass)
            {
                // Fixed limits by class letter when tempRiseClass is true, by feedback code
                // otherwise; any unknown value gets the highest limit.
                if (parValue.Equals("B"))
                {
                    return 120f;
                }
                else if (parValue.Equals("F"))
                {
                    return 145f;
                }

                return 165f;
            }
            else
            {
                if (parValue.Equals("1"))
                {
                    return 140f;
                }

                return 165f;
            }
        }

        /* This methods gets the thermal constant of the motor depending
        * on the motor poles and power, using interpolation */
        private static float getTaun(int poles, float power)
        {
            // Linear interpolation in colTauN for the given pole count, assuming entries ascend by
            // power. An exact match is returned directly. Otherwise the last lower and first
            // higher entries are used; e.g. 10 -> 20 and 20 -> 30 give 25 at power 15.
            float tauPower1, tauPower2, dAndTs, taun1, taun2;
            
            tauPower1 = 0.0f;
            tauPower2 = 0.0f;

            taun1 = 0.0f;
            taun2 = 0.0f;

            foreach(ThermalConst p in colTauN.AllValues) 
            {
                if ((p.Poles == poles) && (p.Power == power))
                {
                    return p.TauN;
                }
                else if ((p.Poles == poles) && (p.Power < power))
                {
                    tauPower1 = p.Power;
                    taun1 = p.TauN;
                } else if ((p.Poles == poles) && (p.Power > power)) {
                    tauPower2 = p.Power;
                    taun2 = p.TauN;
                    break;
                }
            }

            // Above the table the last lower value is returned. Below it, the lower bound stays
            // (0, 0), so the value is interpolated from zero. No entries for the pole count give
            // 0.
            if (tauPower2 == 0.0f)
            {
                return taun1;
            }

            dAndTs = (power - tauPower1) * (taun2 - taun1) / (tauPower2 - tauPower1);
            return (dAndTs + taun1);
        }
		
    }
}
