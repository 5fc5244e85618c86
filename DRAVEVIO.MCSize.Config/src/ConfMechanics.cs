/*
 * Holds the shared sizing logic for a mechanics unit. It takes a sized motion profile (segment
 * data plus sampled speed and acceleration graphs) and converts linear speed to load-shaft angular
 * speed. From that it derives per-segment torques, peak and RMS values and torque graphs, using
 * JMechanics, MoppQ1, MoppQ2 and Rconversion set first by a derived Calculate after
 * initilizeResults. ComputeCommonResults walks the segments and calls computePerformanceGraph once
 * per segment; the two share timeIndex to step through the motion graphs. GetUnitResult formats
 * results as strings, and ComputeMechanicsAirGapValues maps sampled speed and acceleration to
 * torque.
 */
using System;
using System.Collections ;

namespace DRAVEVIO.MCSize.Config
{
	internal class ConfMechanics
	{
		private ConfMotion confMotion; 

		private DRAVEVIO.MCSize.Globals.MechanicsType mechanicsType; 

		private ConfReduction confReduction; 

		/// <summary>
		/// Results and Requirements start null. A derived class sets Requirements, and
		/// initilizeResults allocates Results when the motion has changed.
		/// </summary>
		private DRAVEVIO.MCSize.Globals.MechanicsResults mechanicsResults = null; 
		private DRAVEVIO.MCSize.Globals.UnitRequirements requirements = null; 

		private DRAVEVIO.MCSize.Globals.State dimState; 

		//Global index used to access performanceGraph
		private int timeIndex; 
		internal DRAVEVIO.MCSize.Globals.State DimState
		{
			get
			{
				return this.dimState; 
			}
			set
			{
				this.dimState = value; 
			}
		}
		internal DRAVEVIO.MCSize.Globals.MechanicsResults Results
		{
			get
			{
				return this.mechanicsResults; 
			}
			set
			{
				this.mechanicsResults = value; 
			}
		}
		internal DRAVEVIO.MCSize.Globals.UnitRequirements Requirements
		{
			get
			{
				return requirements; 
			}
			set
			{
				this.requirements = value; 
			}
		}
		internal ConfReduction Reduction
		{
			get
			{
				return this.confReduction; 
			}
			set
			{
				this.confReduction = value; 
			}
		}
		internal DRAVEVIO.MCSize.Globals.MechanicsType ConfMechanicsType
		{
			get
			{
				return this.mechanicsType; 
			}
			set
			{
				this.mechanicsType = value; 
			}
		}
		private string id = ""; 
		internal string ID
		{
			get
			{
				return this.id; 
			}
			set
			{
				this.id = value; 
			}
		}

		internal ConfMotion Motion 
		{
			get
			{
				return this.confMotion; 
			}
			set
			{
				this.confMotion = value; 
			}
		}

		private bool isWinder;
		internal bool IsWinder
		{
			set
			{
				this.isWinder = value;
			}

			get
			{
				return this.isWinder;
			}
		}

		internal ConfMechanics()
		{
		}

		/// <summary>
		/// The base version does nothing and reports success; derived classes override it to run
		/// the sizing.
		/// </summary>
		internal virtual DRAVEVIO.MCSize.Globals.ReturnType Calculate ()
		{
			return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK;  
		}

		/// <summary>
		/// Copies ConfMechanicsType into the ref parameter. The method returns false on every path,
		/// so callers can only use the parameter.
		/// </summary>
		internal bool ChkMechanics(ref DRAVEVIO.MCSize.Globals.MechanicsType mechanicsType )
		{
			bool result = false;
			try
			{
				mechanicsType = this.ConfMechanicsType;
			}
			catch ( Exception )
			{
				return result;
			}
			return result;
		}

		/// <summary>
		/// Returns one result as a 1x1 string array, or, for an empty name, a table of all
		/// mechanics results. Reading a numeric result while Results is null throws, which the
		/// catch maps to AS_NOT_OK. Unknown names give INVALID_INPUT and leave resValues null.
		/// </summary>
		internal DRAVEVIO.MCSize.Globals.ReturnType GetUnitResult(string resName,out string [,] resValues)
		{
			string[,] retValue =null;
			resValues = null;
			string[,] currentValue = null;
			try
			{
				switch (resName)
				{
					case "DimState":
						resValues = new string[1,1];
						if ( this.DimState == DRAVEVIO.MCSize.Globals.State.NOT_DONE )
						{
							resValues[0,0] = DRAVEVIO.MCSize.Globals.State.NOT_DONE.ToString(); 
							break;
						}
						if ( this.DimState == DRAVEVIO.MCSize.Globals.State.SIZING_DONE )
						{
							resValues[0,0] = DRAVEVIO.MCSize.Globals.State.SIZING_DONE.ToString(); 
							break;
						}
						if ( this.DimState == DRAVEVIO.MCSize.Globals.State.CHECKING_DONE )
						{
							resValues[0,0] = DRAVEVIO.MCSize.Globals.State.CHECKING_DONE.ToString(); 
							break;
						}
						break;

					case "TypeDesignation":
						resValues = new string[1,1];
						resValues[0,0] = this.mechanicsType.ToString(); 
						break;

					case "OpposingTorque":
						resValues = new string[1,1];
						// Numbers use the 0.000 format: three decimals with the current culture's
						// decimal separator.
						resValues[0,0] = String.Format("{0:0.000}",Math.Abs(mechanicsResults.Mopp)); 
						break;

					case "DriverShaftInertia":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.JMechanics); 
						break;

					case "MaxTorque":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.MMaxUI); 
						break;

					case "MaxSpeed":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.MaxSpeedUI); 
						break;

					case "Maxpower":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.PMaxUI);
						break; 

					case "RMSTorque":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.MTotalrmsUI); 
						break;

					case "RMSSpeed":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.RmsSpeedUI); 
						break;
					case "MaxDynPwrSpeed":
						resValues = new string[1,1];
						resValues[0,0] = String.Format("{0:0.000}",mechanicsResults.MaxDynSpeed); 
						break;
					//If another units are added code must be changed to handle the internalResns
					case "":
						// While sizing is not done, this branch leaves resValues null and still
						// returns AS_OK.
						if ( this.DimState == DRAVEVIO.MCSize.Globals.State.NOT_DONE )
						{
							break;
						}
						Hashtable internalRetValues =new Hashtable(); 
						// The designer fills internalRetValues under the empty key with a string
						// table whose first column is a result name. The first four columns of
						// each row are copied, and the value is added as a fifth.
						Module.Designer.QueryParameter("Results",DRAVEVIO.MCSize.Globals.NodeType.MECH,"",internalRetValues); 
						currentValue = (string[,])internalRetValues[""]; 
						resValues = new string[currentValue.GetLength(0),5]; 
						for (int loopCounter = 0; loopCounter < currentValue.GetLength(0); loopCounter++)
						{
							// Each row's name is looked up recursively. A name that yields no
							// array, including unknown names that return INVALID_INPUT, is
							// reported as "0".
							this.GetUnitResult(currentValue[loopCounter,0],out retValue);
							if ( retValue == null )
							{
								retValue = new string[1,1]; 
								retValue[0,0] = "0";
							}
							resValues[loopCounter,0] = currentValue[loopCounter,0];
							resValues[loopCounter,1] = currentValue[loopCounter,1];
							resValues[loopCounter,2] = currentValue[loopCounter,2];
							resValues[loopCounter,3] = currentValue[loopCounter,3]; 
							resValues[loopCounter,4] = retValue[0,0]; 
						}
						currentValue = null; 
						break;
					default:
						return DRAVEVIO.MCSize.Globals.ReturnType.INVALID_INPUT ;
				}
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK; 
			}
			catch( Exception )
			{
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
			}
		}

		/// <summary>
		/// Only "PerformanceGraph" is supported, returning the torque-over-time list under the key
		/// "PerformanceCurve". Any other name gives an empty HashList and AS_NOT_OK.
		/// </summary>
		internal DRAVEVIO.MCSize.Globals.ReturnType GetUnitResult(string resName, out DRAVEVIO.MCSize.Globals.HashList  resValues)
		{
			resValues = null; 
			resValues = new DRAVEVIO.MCSize.Globals.HashList();

			if (resName.Equals("PerformanceGraph"))
			{
				resValues.Add("PerformanceCurve", this.mechanicsResults.PerformanceGraph);
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK;
			}
			else
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK;
		}

		/// <summary>
		/// The base implementation accepts and ignores every parameter; derived classes override it
		/// to parse their own.
		/// </summary>
		internal virtual DRAVEVIO.MCSize.Globals.ReturnType SetUnitParValue(string parName,string [] Values )
		{
			return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK ; 
		}

		/// <summary>
		/// Returns AS_OK with a null array; no parameter is read back.
		/// </summary>
		internal DRAVEVIO.MCSize.Globals.ReturnType GetUnitParValue(string parName,out string [] resValues )
		{
			resValues = null; 
			return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK ; 
		}
		
		protected DRAVEVIO.MCSize.Globals.ReturnType initilizeResults()
		{
			// DimState is set to NOT_DONE first, so any early return leaves this unit marked
			// unsized.
			this.DimState = DRAVEVIO.MCSize.Globals.State.NOT_DONE; 
			// The motion is recalculated only when it is not already sized. The second check
			// catches a Calculate that returns AS_OK without reaching SIZING_DONE.
			if ( Motion.DimState != DRAVEVIO.MCSize.Globals.State.SIZING_DONE )
			{
				if (Motion.Calculate() != DRAVEVIO.MCSize.Globals.ReturnType.AS_OK)
				{
					Designer.PushMessage(Motion.ID ,"Unable to dimension the motion");
					return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
				}
			}

			if ( Motion.DimState != DRAVEVIO.MCSize.Globals.State.SIZING_DONE )
			{
				Designer.PushMessage(Motion.ID ,"Unable to dimension the motion");
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
			}
			//If the motion is changed reinitialise the results vectors
			if (Motion.Results.IsMotionChanged)
			{
				// Every per-segment array is sized to the number of motion segments, because
				// ComputeCommonResults indexes them by segment.
				int size = this.Motion.MotionSegmentData.Length;
				Results = new DRAVEVIO.MCSize.Globals.MechanicsResults(); 
				Results.Omega = new float[size];
				Results.M = new float[size];
				Results.Mmax = new float[size]; 
				Results.AlphaLin = new float[size]; 
				Results.Alpharms = new float[size]; 
				Results.Alphamax = new float[size]; 
				Results.OmegaDynPwr = new float[size]; 
				Results.Alin = new float[size]; 
				Results.JAngular = new float[size]; 
				Results.tj = new float[size]; 
				Results.PerformanceGraph = new ArrayList(); 
				Results.PerformanceGraphAlphaAndOmega = new ArrayList(); 
			}
			else  //If the motion is not changed clear the perfomance graph array
			{
				// With the motion unchanged, the arrays from the earlier run are reused and
				// overwritten; this relies on Results having been allocated when the motion last
				// changed. Only the scalar results and the two graphs are reset.
				this.Results.Mopp = 0; 
				this.Results.JMechanics = 0; 
				this.Results.MMaxUI = 0; 
				this.Results.MaxSpeedUI = 0; 
				this.Results.PMaxUI = 0; 
				this.Results.PerformanceGraph.Clear(); 
				this.Results.PerformanceGraphAlphaAndOmega.Clear(); 
			}
			return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK; 
		}
		
		/// <summary>
		/// Works on the load shaft. diameter converts linear segment speed into angular speed
		/// (Omega = 2*speed/diameter, so 0.5 at diameter 0.1 gives 10 rad/s), and efficiency is a
		/// percentage. Values stay in rad/s internally and are converted for display at the end.
		/// </summary>
		protected DRAVEVIO.MCSize.Globals.ReturnType ComputeCommonResults(float diameter,float efficiency)
		{
			float temp, temp1; 
			//Values for computing RMS values
			float sumTorqueSquare  = 0; 
			float sumOmegaSquare   = 0; 

			float speedOld= 0; 
			float accelOld = 0; 

			float oldOmegaDyn=0;
			float oldAccelDyn=0;
			float maxOmegaDyn=0;

			//Find out if the segment type is a dwell segment
			bool isDwellSegment = false;

			//Find the out if the segment type is a hold segment 
			bool isHoldSegment = false;

			//Opposing torque and direction of rotation of the current segment
			float oppTorque = 0; 
			// currentSign and oppTorque carry over between segments. A segment at zero speed keeps
			// the direction and opposing torque of the last moving segment; before any movement
			// they stay 1 and 0.
			int currentSign = 1; 

			//Use half the driver roller diameter as radius
			//Initilize the timeIndex
			this.timeIndex = 0; 

			try
			{
				// A winder skips all of this and returns AS_OK without changing DimState or the
				// results.
				if (!this.isWinder)
				{
					CurveConstants curveConstants; 
					MotionCurveTable  motionCurveTable = MotionCurveTable.GetInstance();					//Results of dimensioning will be in rad/sec or rad/sec
					this.mechanicsResults.MMaxUI = 0; 
					this.mechanicsResults.MaxSpeedUI = 0; 
					this.mechanicsResults.PMaxUI = 0; 
					for(int loopCounter = 0; loopCounter < this.Motion.MotionSegmentData.Length; loopCounter++)
					{
						//Load shaft velocity in rad/sec
						this.mechanicsResults.Omega[loopCounter] = 2 * this.Motion.MotionSegmentData[loopCounter].Speed/diameter;
						
						//Store the position and speed used to back out the equivalent stator frequency 
						curveConstants = motionCurveTable.GetCurveConstants(this.Motion.MotionSegmentData[loopCounter].CurveType);
						// Zero-duration segments skip the acceleration and torque formulas,
						// because each one divides by the segment time. Their torques and
						// accelerations are zeroed in the else branch.
						if(this.Motion.MotionSegmentData[loopCounter].Time != 0 )
						{
							// speedOld is the previous segment's angular end speed, and accelOld
							// its linear end speed. Both stay 0 for the first segment, which
							// therefore starts from rest.
							if ( loopCounter != 0 )
							{
								speedOld = this.mechanicsResults.Omega[loopCounter - 1]; 
								accelOld = this.Motion.MotionSegmentData[loopCounter - 1].Speed; 
							}

							//Load shaft
							this.mechanicsResults.Alin[loopCounter]   = (this.Motion.MotionSegmentData[loopCounter].Speed- accelOld)/this.Motion.MotionSegmentData[loopCounter].Time;

							// AlphaLin is the average angular acceleration over the segment. The
							// curve constants scale it to RMS and peak values for the segment's
							// curve shape.
							this.mechanicsResults.AlphaLin[loopCounter]   = (this.mechanicsResults.Omega[loopCounter]- speedOld)/this.Motion.MotionSegmentData[loopCounter].Time;
							this.mechanicsResults.Alpharms[loopCounter]   = curveConstants.Alpharrms*this.mechanicsResults.AlphaLin[loopCounter];
							this.mechanicsResults.Alphamax[loopCounter]   = curveConstants.Alpharmax*this.mechanicsResults.AlphaLin[loopCounter];
							// This divides by Rconversion, so a derived class must set Rconversion
							// before calling this method.
							this.mechanicsResults.JAngular[loopCounter]   = curveConstants.Jerk*this.mechanicsResults.Alin[loopCounter]/this.Motion.MotionSegmentData[loopCounter].Time/this.mechanicsResults.Rconversion;
							this.mechanicsResults.tj[loopCounter]         = curveConstants.AcelJerkFactor*this.Motion.MotionSegmentData[loopCounter].Time;

							isDwellSegment = false ; 
							isHoldSegment = false ; 
							if ( !this.Motion.MotionSegmentData[loopCounter].SegmentType.Equals("Dwell segment") )
							{
								if ( this.mechanicsResults.Omega[loopCounter] != 0)
								{
									//Get the direction of rotation
									currentSign = (int) System.Math.Sign(this.mechanicsResults.Omega[loopCounter]);
									if ( this.mechanicsResults.Omega[loopCounter] > 0 )
									{
										oppTorque = this.mechanicsResults.MoppQ1;
									}
									else
									{
										oppTorque = this.mechanicsResults.MoppQ2; 
									}
							
								}
								if (!this.Motion.MotionSegmentData[loopCounter].SegmentType.Equals("Hold segment"))
								{
									//Calculate the torque component needed for acceleration to compare in the 2nd quadrant
									this.mechanicsResults.M[loopCounter]    = this.mechanicsResults.JMechanics*this.mechanicsResults.Alpharms[loopCounter] + oppTorque;
									
									// The efficiency exponent is -sign(M*direction): motoring
									// torque is divided by efficiency and regenerating torque
									// multiplied. Example at 90%, positive direction: M = 10 gives
									// 11.11, M = -10 gives -9, and M = 0 keeps a factor of 1.
									temp = -1*(System.Math.Sign((this.mechanicsResults.M[loopCounter]) *currentSign));
									temp1 = (float)System.Math.Pow((efficiency/100),temp);
									this.mechanicsResults.M[loopCounter] = this.mechanicsResults.M[loopCounter] * temp1;									
									// Mmax reuses the exponent derived from M rather than from its
									// own sign.
									this.mechanicsResults.Mmax[loopCounter] = this.mechanicsResults.JMechanics*this.mechanicsResults.Alphamax[loopCounter] +oppTorque; 
									
									temp1 = (float)System.Math.Pow((efficiency/100),temp);
									this.mechanicsResults.Mmax[loopCounter] = this.mechanicsResults.Mmax[loopCounter] * temp1;
									

								}
								else
								{
									if (this.mechanicsResults.MoppQ2 != 0)
									{
										// Holding uses MoppQ2 alone: a positive value is
										// multiplied by efficiency, a negative one divided by it.
										// Example: MoppQ2 = 1.864 at 90% gives 1.678.
										this.mechanicsResults.M[loopCounter] = this.mechanicsResults.MoppQ2 * (float) System.Math.Pow((double) (efficiency/100),System.Math.Sign(this.mechanicsResults.MoppQ2));
									}
									else
									{
										this.mechanicsResults.M[loopCounter] = 0; 
									}
									this.mechanicsResults.Mmax[loopCounter] = this.mechanicsResults.M[loopCounter]; 
									isHoldSegment = true;
								}
							}
							else
							{
								//A dwell segment needs no torque
								this.mechanicsResults.M[loopCounter] = 0;
								this.mechanicsResults.Mmax[loopCounter] = 0;
								isDwellSegment = true; 
							}
							//Back out the equivalent stator frequency - necessary for deriving the RMS power factor used in thermal calc
							if (this.mechanicsResults.Omega[loopCounter] == 0 && loopCounter != 0 )
							{
								// At standstill after a curved segment, the equivalent speed is
								// old + (0 - old)*(1 - Vdynpower), which equals old*Vdynpower.
								// With curve type NONE it is the previous segment's speed.
								this.mechanicsResults.OmegaDynPwr[loopCounter] = this.Motion.MotionSegmentData[loopCounter].CurveType != DRAVEVIO.MCSize.Globals.CurveType.NONE ? (float) (oldOmegaDyn + (this.mechanicsResults.Omega[loopCounter] - oldOmegaDyn) * (1 - curveConstants.Vdynpower)) : this.mechanicsResults.Omega[loopCounter - 1];
							}
							else if (this.Motion.MotionSegmentData[loopCounter].CurveType != DRAVEVIO.MCSize.Globals.CurveType.NONE)
							{
								// oldAccelDyn holds the previous segment's OmegaDynPwr, so a
								// curved segment with unchanged speed repeats that value.
								if (oldOmegaDyn == this.mechanicsResults.Omega[loopCounter])
								{
									this.mechanicsResults.OmegaDynPwr[loopCounter] = oldAccelDyn;
								}
								else if (Math.Abs(this.mechanicsResults.Omega[loopCounter]) > Math.Abs(oldOmegaDyn))
								{
									// Speeding up moves a fraction Vdynpower from the old speed
									// toward the new one; slowing down moves a fraction 1 -
									// Vdynpower. With Vdynpower 0.6, going from 0 to 10 gives 6,
									// and going from 10 to 4 gives 10 - 6*0.4 = 7.6.
									this.mechanicsResults.OmegaDynPwr[loopCounter] = (float) (oldOmegaDyn + (this.mechanicsResults.Omega[loopCounter] - oldOmegaDyn) * curveConstants.Vdynpower);
								}
								else
								{
									this.mechanicsResults.OmegaDynPwr[loopCounter] = (float) (oldOmegaDyn + (this.mechanicsResults.Omega[loopCounter] - oldOmegaDyn) * (1 - curveConstants.Vdynpower));
								}
							}
							else
							{
								this.mechanicsResults.OmegaDynPwr[loopCounter] = this.mechanicsResults.Omega[loopCounter];
							}


							if ( Math.Abs(this.mechanicsResults.Mmax[loopCounter]) > this.mechanicsResults.MMaxUI)
							{
								this.mechanicsResults.MMaxUI = Math.Abs(this.mechanicsResults.Mmax[loopCounter]); 
							}
							if (Math.Abs(this.mechanicsResults.Omega[loopCounter]) > this.mechanicsResults.MaxSpeedUI)
							{
								this.mechanicsResults.MaxSpeedUI = Math.Abs(this.mechanicsResults.Omega[loopCounter]); 
							}
							
							// Accumulates M squared times segment time; divided by the total
							// motion time, this gives the square of the RMS torque.
							sumTorqueSquare += (float)Math.Pow(this.mechanicsResults.M[loopCounter],2)*this.Motion.MotionSegmentData[loopCounter].Time;

							oldOmegaDyn = this.mechanicsResults.Omega[loopCounter];
							temp        = (float) Math.Pow(oldOmegaDyn,2);
							temp1       = (float) Math.Pow(speedOld,2);
							// For speed changing linearly from a to b over t, the integral of
							// speed squared is t*(a*a + a*b + b*b)/3; the division by 3 is applied
							// at the end. Example: 0 to 10 rad/s in 1 s adds 100.
							sumOmegaSquare   += (temp + temp1 + speedOld* oldOmegaDyn)*this.Motion.MotionSegmentData[loopCounter].Time;
							//find the max power
							temp = Globals.Utility.Max (System.Math.Abs (this.mechanicsResults.Mmax[loopCounter]*speedOld),System.Math.Abs (this.mechanicsResults.Mmax[loopCounter]*this.mechanicsResults.Omega[loopCounter]));
							// Peak power is the larger of Mmax times the start or end speed,
							// scaled by the curve's Vdynpower. Dwell segments add nothing, since
							// their Mmax is 0.
							temp *= curveConstants.Vdynpower;
							if ( temp > this.mechanicsResults.PMaxUI)
							{
								this.mechanicsResults.PMaxUI = temp;
							}
						}
						else
						{
							this.mechanicsResults.M[loopCounter]           = 0;
							this.mechanicsResults.Mmax[loopCounter]        = 0;
							this.mechanicsResults.Alin[loopCounter]        = 0;
							this.mechanicsResults.AlphaLin[loopCounter]    = 0;
							this.mechanicsResults.Alpharms[loopCounter]    = 0;
							this.mechanicsResults.Alphamax[loopCounter]    = 0;
						}
						// Called for every segment, including zero-duration ones, because each
						// call advances timeIndex through the motion graphs in segment order.
						this.computePerformanceGraph(diameter,efficiency,isDwellSegment,isHoldSegment);
						oldOmegaDyn = this.mechanicsResults.Omega[loopCounter]; 
						oldAccelDyn = this.mechanicsResults.OmegaDynPwr[loopCounter]; 

						if (maxOmegaDyn < Math.Abs(this.mechanicsResults.OmegaDynPwr[loopCounter]))
						{
							maxOmegaDyn = Math.Abs(this.mechanicsResults.OmegaDynPwr[loopCounter]);
						}
					}

					// When the profile ends at rest with a NONE curve, a closing zero-torque point
					// at the total time goes into the torque graph, and a zero point goes into the
					// acceleration and speed graph.
					if ( this.Motion.MotionSegmentData[this.Motion.MotionSegmentData.Length - 1].CurveType == DRAVEVIO.MCSize.Globals.CurveType.NONE && this.Motion.MotionSegmentData[this.Motion.MotionSegmentData.Length - 1].Speed == 0)
					{
						DRAVEVIO.MCSize.Globals.FloatPoint endPoint;
						endPoint = new DRAVEVIO.MCSize.Globals.FloatPoint();
						endPoint.X = this.Motion.Results.TotalTime;
						endPoint.Y = 0f;
						this.mechanicsResults.PerformanceGraph.Add(endPoint);
						endPoint.X = 0f;
						endPoint.Y = 0f;
						this.mechanicsResults.PerformanceGraphAlphaAndOmega.Add(endPoint);
					}
					if ( sumTorqueSquare < 0)
					{
						this.mechanicsResults.MTotalrmsUI = 0;
					}
					else
					{
						// A zero Motion.Results.TotalTime gives infinity or NaN here rather than
						// an exception.
						this.mechanicsResults.MTotalrmsUI = (float)Math.Sqrt((double)(sumTorqueSquare/this.Motion.Results.TotalTime)); 
					}

					if ( sumOmegaSquare < 0 )
					{
						this.mechanicsResults.RmsSpeedUI = 0;
					}
					else
					{
						// Continuing the 0 to 10 rad/s example over a total of 1 s: sqrt(100/3) =
						// 5.77 rad/s before the THIRTYBYPI factor.
						this.mechanicsResults.RmsSpeedUI = Globals.Utility.THIRTYBYPI*(float)Math.Sqrt((double)(sumOmegaSquare/(3*this.Motion.Results.TotalTime)));
					}

					//Convert back the maxSpeed into rpm
					this.mechanicsResults.MaxSpeedUI *= Globals.Utility.THIRTYBYPI; 
					
					//Convert back the power in to kW
					this.mechanicsResults.PMaxUI /=1000; 

					// MaxDynSpeed is reported only for S-curve motion and is 0 otherwise.
					if(this.Motion.Results.Scurve)
					{
						this.mechanicsResults.MaxDynSpeed= maxOmegaDyn * Globals.Utility.THIRTYBYPI;
					}
					else
					{
						this.mechanicsResults.MaxDynSpeed= 0;
					}
					
					//Set the isMotionChanged to false so that the designer dosesn't need to call the mech simulation if the
					//motion isn't changed
					this.Motion.Results.IsMotionChanged = false; 
					// Clearing IsMotionChanged lets the next initilizeResults reuse the arrays.
					// SIZING_DONE is set only on this successful non-winder path.
					this.DimState = DRAVEVIO.MCSize.Globals.State.SIZING_DONE; 
					return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK; 
				}	
				//If winder no common results are computed; 
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_OK;
			}
			catch ( Exception )
			{
				// Any exception is reported and leaves DimState NOT_DONE; examples are a motion
				// with no segments or an unallocated Results.
				Designer.PushMessage(this.ID,"Error: error occured while computing torque and speed at load shaft. Please check the input data"); 
				this.DimState = DRAVEVIO.MCSize.Globals.State.NOT_DONE; 
				return DRAVEVIO.MCSize.Globals.ReturnType.AS_NOT_OK; 
			}
		}
		
		/// <summary>
		/// Appends one torque-over-time point and one acceleration-speed point per sample of the
		/// current segment, reading the motion graphs at timeIndex. Torque follows the rules of
		/// ComputeCommonResults, but uses each sample's instantaneous acceleration instead of a
		/// segment RMS value.
		/// </summary>
		private void computePerformanceGraph(float diameter,float efficiency,bool isDwellSegment,bool isHoldSegment)
		{
			float motorOmega,motorAccl,tmpEfficiency,motorTorque ; 
			DRAVEVIO.MCSize.Globals.FloatPoint  temp;
			int noOfPoints=0;
			int sign = 1; 
			float oppTorque = 0; 

			// The first call takes NUM_POINTS_PER_S_CURVE + 1 samples and later calls
			// NUM_POINTS_PER_S_CURVE. For n segments the motion graphs must therefore hold at
			// least n*NUM_POINTS_PER_S_CURVE + 1 entries.
			if ( timeIndex == 0)
			{
				noOfPoints = Globals.Utility.NUM_POINTS_PER_S_CURVE + 1; 
			}
			else
			{
				noOfPoints = Globals.Utility.NUM_POINTS_PER_S_CURVE;
			}
			// Each call starts from the first segment's direction. Moving samples then update sign
			// and opposing torque; dwell and hold samples leave them unchanged.
			if (this.Motion.MotionSegmentData[0].Speed != 0)
			{
				sign = System.Math.Sign(this.Motion.MotionSegmentData[0].Speed);
				if ( sign > 0)
				{
					oppTorque = this.mechanicsResults.MoppQ1;
				}
				else
				{
					oppTorque = this.mechanicsResults.MoppQ2; 
				}
			}
			else
			{
				oppTorque = this.mechanicsResults.MoppQ1;
			}
			for (int loopCounter = 0; loopCounter < noOfPoints; loopCounter++)
			{
				// SpeedGraph points carry time in X and linear speed in Y; the factor 2/diameter
				// converts speed and acceleration to the load shaft.
				motorOmega = 	2*((DRAVEVIO.MCSize.Globals.FloatPoint)this.Motion.Results.SpeedGraph[timeIndex]).Y/diameter;
				motorAccl = 2 * (float)this.Motion.Results.AccelerationGraph[timeIndex]/diameter;
				if ( !isDwellSegment && !isHoldSegment)
				{
					if ( motorOmega != 0)
					{
						sign = System.Math.Sign(motorOmega);
						if ( motorOmega > 0 )
						{
							oppTorque = this.mechanicsResults.MoppQ1;
						}
						else
						{
							oppTorque = this.mechanicsResults.MoppQ2; 
						}
					}
					motorTorque = this.mechanicsResults.JMechanics*motorAccl + oppTorque ; 
					tmpEfficiency = (float) System.Math.Pow((efficiency/100),(-1*System.Math.Sign(motorTorque*sign)));
					motorTorque = motorTorque * tmpEfficiency;

				}
				else if ( isHoldSegment) 
				{
					if (this.mechanicsResults.MoppQ2 != 0)
					{
						motorTorque = this.mechanicsResults.MoppQ2 * (float) System.Math.Pow((double) (efficiency/100),System.Math.Sign(this.mechanicsResults.MoppQ2));
					}
					else
					{
						motorTorque = 0; 
					}
				}
				else
				{	
					motorTorque = 0; 
				}
				// PerformanceGraph pairs sample time with torque; PerformanceGraphAlphaAndOmega
				// pairs angular acceleration with angular speed.
				temp = new DRAVEVIO.MCSize.Globals.FloatPoint();
				temp.X = ((DRAVEVIO.MCSize.Globals.FloatPoint)this.Motion.Results.SpeedGraph[timeIndex]).X;
				temp.Y = motorTorque;
				this.mechanicsResults.PerformanceGraph.Add(temp);
				temp = new DRAVEVIO.MCSize.Globals.FloatPoint();
				temp.X = motorAccl;
				temp.Y = motorOmega;
				this.mechanicsResults.PerformanceGraphAlphaAndOmega.Add(temp); 
				this.timeIndex++;						
			}
		}

		/// <summary>
		/// Fills omega, alpha and m for Results.NumAirGapPts samples, so every input and output
		/// array must hold at least that many entries. Rconversion is the radius, so
		/// speed/Rconversion matches the 2*speed/diameter used elsewhere.
		/// </summary>
		public void ComputeMechanicsAirGapValues(int numAirGapPoints, float [] time ,float [] speed,
			float [] accln, ref float [] omega, ref float [] alpha, ref float [] m)
		{
			int i;
			int sign        = 1;
			float opTorque  = 0.0F;

			bool isCurrentSegmentDwell = false;
			bool isCurrentSegmentHold  = false;
			//we need to accumulate them 
			float accumulatedTime=0f;
			int currentMotionSegmentIndex = 0;
			float radConversion;
			radConversion = this.Results.Rconversion;

			// accumulatedTime is the end time of the current segment. Segment 0 starts as current
			// with both flags false, so its samples use the motion torque formula whatever its
			// type.
			accumulatedTime = this.Motion.MotionSegmentData[0].Time;

			if ( this.Motion.MotionSegmentData[0].Speed != 0)
			{
				sign = System.Math.Sign(this.Motion.MotionSegmentData[0].Speed);
				if ( sign > 0)
				{
					opTorque = this.mechanicsResults.MoppQ1;
				}
				else
				{
					opTorque = this.mechanicsResults.MoppQ2; 
				}
			}
			else 
			{
				opTorque = this.mechanicsResults.MoppQ1;
				sign = 1; 
			}

			for(i =0 ; i < this.Results.NumAirGapPts; i++)
			{
				omega[i] = speed[i]/radConversion; 
				alpha[i] = accln[i]/radConversion ;
				
				// When a sample passes the current segment's end, the index moves forward by one
				// segment per sample. Past the last segment the flags keep their last values.
				if ( time[i] > accumulatedTime)
				{
					currentMotionSegmentIndex++;
					if ( currentMotionSegmentIndex < this.Motion.MotionSegmentData.Length)
					{
						if ( this.Motion.MotionSegmentData[currentMotionSegmentIndex].SegmentType == "Dwell segment")
						{
							isCurrentSegmentDwell = true; 
							isCurrentSegmentHold  = false; 
						}
						else if ( this.Motion.MotionSegmentData[currentMotionSegmentIndex].SegmentType == "Hold segment") 
						{
							isCurrentSegmentHold = true; 
							isCurrentSegmentDwell  = false;
						}
						else
						{
							isCurrentSegmentDwell = false ; 
							isCurrentSegmentHold = false; 
						}
						accumulatedTime += this.Motion.MotionSegmentData[currentMotionSegmentIndex].Time; 
					}
				}
				if ( !isCurrentSegmentDwell && !isCurrentSegmentHold)
				{
					if (omega[i] != 0)
					{
						sign = System.Math.Sign(omega[i]);
						if ( sign > 0 )
						{
							opTorque = this.mechanicsResults.MoppQ1;
						}
						else
						{
							opTorque = this.mechanicsResults.MoppQ2; 
						}
					}
					m[i] = alpha[i] * this.Results.JMechanics + opTorque ; 
					// Same efficiency rule as ComputeCommonResults, but using the stored
					// Results.Efficiency.
					m[i] = m[i] *( float)System.Math.Pow((this.Results.Efficiency/100),(-1 *System.Math.Sign(m[i]*sign)));
				}
				else if ( isCurrentSegmentHold ) 
				{
                    if (this.mechanicsResults.MoppQ2 != 0)
                    {
                        m[i] = this.mechanicsResults.MoppQ2 * (float)System.Math.Pow((this.Results.Efficiency / 100), System.Math.Sign(this.mechanicsResults.MoppQ2));
                    }
                    else
                    {
                        m[i] = 0;
                    }
				}
				else
				{	
					m[i] = 0; 
				}
			}
		}
	}
}
