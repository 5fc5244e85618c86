/*
 * Describes the induction-motor Excel template by mapping each header cell address to the exact
 * text that cell must hold, for the "Motors" sheet and for the loadability-curve sheet. It also
 * reports the motor type that makes MotorExcel and ImportMotor handle that second sheet. Both
 * header maps and their column counts are static, built on the first GetFieldNames call for each
 * sheet key and shared by every instance after that. GetNoOfFields only reads those counts, so it
 * returns 0 for a sheet until GetFieldNames has run for it.
 */
using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Import.Class
{
	/// <summary>
	/// UserMotors class that defines the fieldname of the Induction motor in excel template.
	/// </summary>
	public class UserInductionMotors : UserMotors
	{
		#region	private data
		/// <summary>
		/// Keyed by cell address such as "A1" and valued by the expected header text; MotorExcel
		/// compares each cell's Value2 text with the value, so one differing header fails the whole
		/// check.
		/// </summary>
		private static Hashtable colFieldNames;
		private static Hashtable colLoadabFieldNames;
		/// <summary>
		/// Set only while the matching map is built, so each stays 0 until then.
		/// </summary>
		private static int noOfMotorColumns;
		private static int noOfLoadabilitycolumns;	
		/// <summary>
		/// Fixed to INDUCTION_MOTOR by the constructor and not assigned anywhere else.
		/// </summary>
		private MotorType motorType;
		private string catNo;
		private string typeDesignation;
		private string family;
		private float rtdVolt;
		private float frequency;
		private float rtdPower;
		private int poles;
		private float rtdSpeed;
		private float rtdIn;
		private float rtdEff;
		private float rtdCos;
		private float rtdTmax;
		private string tempRiseClass;
		private float maxSpeed;
		private string coolingClass;
		private string curveName;
		#endregion

		#region constructor/destructor
		public UserInductionMotors() : base()
		{
			motorType	=	MotorType.INDUCTION_MOTOR;
		}
		#endregion
		#region public methods
		/// <summary>
		/// Get the fieldnames for the master table, excel
		/// sheet names and number of columns
		/// </summary>
		/// <param name="parName"></param>
		/// <returns></returns>
		public override Hashtable GetFieldNames(string parName)
		{
			#region local data
			#endregion
			
			#region implementation
			// Keys are compared case-sensitively; any other key falls through to null, and a null
			// parName throws here.
			if(parName.Equals("Motors"))
			{
				// The map is filled once and the same Hashtable is returned on every later call,
				// so a change made to the returned table is seen by all instances.
				if(colFieldNames == null)
				{
					colFieldNames				= new Hashtable();
					colFieldNames.Add("A1"		, "Catno");
					colFieldNames.Add("B1"		, "TypeDesignation");
					colFieldNames.Add("C1"		, "Family");
					colFieldNames.Add("D1"		, "RtdConnection");
					colFieldNames.Add("E1"		, "RtdVolt");
					colFieldNames.Add("F1"		, "Frequency");
					colFieldNames.Add("G1"		, "RtdPower");
					colFieldNames.Add("H1"		, "Poles");
					colFieldNames.Add("I1"		, "RtdSpeed");
					colFieldNames.Add("J1"		, "RtdIn");
					colFieldNames.Add("K1"		, "RtdTn");
					colFieldNames.Add("L1"		, "RtdEff");
					colFieldNames.Add("M1"		, "RtdCos");
					colFieldNames.Add("N1"		, "RtdTmax");
					colFieldNames.Add("O1"		, "TempRiseClass");
					colFieldNames.Add("P1"		, "MaxSpeed");
					colFieldNames.Add("Q1"		, "CoolingClass");
					colFieldNames.Add("R1"		, "LoadabCurveName");
					colFieldNames.Add("S1"		, "Jrot");
					
					// Matches the 19 entries A1 to S1 above; adding or removing a header means
					// changing this count too.
					noOfMotorColumns	= 19;
				}
				return colFieldNames;
			}
			else if(parName.Equals("LoadabilityCurve"))
			{
				if(colLoadabFieldNames == null)
				{
					colLoadabFieldNames				= new Hashtable();
					colLoadabFieldNames.Add("A1"	, "CurveName");
					colLoadabFieldNames.Add("B1"	, "Cooling");
					colLoadabFieldNames.Add("C1"	, "TempRiseClass");
					colLoadabFieldNames.Add("D1"	, "RelativeFreq");
					colLoadabFieldNames.Add("E1"	, "DerValue");

					// Matches the 5 entries A1 to E1 above.
					noOfLoadabilitycolumns			=	5;
				}
				return colLoadabFieldNames;
			}

			return null;
			#endregion
		}
		
		/// <summary>
		/// Get the Number of sheet columns for the master table
		/// </summary>
		/// <param name="parName"></param>
		/// <returns></returns>
		public override int GetNoOfFields(string parName)
		{
			#region local data
			#endregion
			
			#region implementation
			// In a fresh process GetNoOfFields("Motors") gives 0 before GetFieldNames("Motors")
			// has been called, and 19 afterwards.
			if(parName.Equals("Motors"))
			{
				return noOfMotorColumns;
			}
			else if(parName.Equals("LoadabilityCurve"))
			{
				return noOfLoadabilitycolumns;
			}
			
			return 0;
			#endregion
		}

		/// <summary>
		/// Get the Motor Type(Induction or Servo motor)
		/// </summary>
		/// <returns></returns>
		public override MotorType GetMotorType()
		{
			// Returning INDUCTION_MOTOR makes MotorExcel validate and read the loadability sheet
			// and makes ImportMotor add the extra "Next>>" step.
			return motorType;
		}
		#endregion
		/// <summary>
		/// These properties store and return their fields without any checks.
		/// </summary>
		public string CatNo
		{
			get
			{
				return catNo;
			}
			set
			{
				catNo	=	value;
			}
		}

		public string  TypeDesignation 
		{
			get
			{
				return typeDesignation;
			}
			set
			{
				typeDesignation	=	value;
			}
		}

		public string  Family 
		{
			get
			{
				return family;
			}
			set
			{
				family	=	value;
			}
		}

		public float  RtdVolt 
		{
			get
			{
				return rtdVolt;
			}
			set
			{
				rtdVolt	=	value;
			}
		}

		public float  Frequency 
		{
			get
			{
				return frequency;
			}
			set
			{
				frequency	=	value;
			}
		}

		public float  RtdPower 
		{
			get
			{
				return rtdPower;
			}
			set
			{
				rtdPower	=	value;
			}
		}

		public int Poles 
		{
			get
			{
				return poles;
			}
			set
			{
				poles	=	value;
			}
		}

		public float RtdSpeed 
		{
			get
			{
				return rtdSpeed;
			}
			set
			{
				rtdSpeed	=	value;
			}
		}

		public float RtdIn 
		{
			get
			{
				return rtdIn;
			}
			set
			{
				rtdIn	=	value;
			}
		}

		public float RtdEff 
		{
			get
			{
				return rtdEff;
			}
			set
			{
				rtdEff	=	value;
			}
		}

		public float RtdCos 
		{
			get
			{
				return rtdCos;
			}
			set
			{
				rtdCos	=	value;
			}
		}

		public float RtdTmax 
		{
			get
			{
				return rtdTmax;
			}
			set
			{
				rtdTmax	=	value;
			}
		}

		public string  TempRiseClass 
		{
			get
			{
				return tempRiseClass;
			}
			set
			{
				tempRiseClass	=	value;
			}
		}

		public float MaxSpeed 
		{
			get
			{
				return maxSpeed;
			}
			set
			{
				maxSpeed	=	value;
			}
		}

		public string  CoolingClass 
		{
			get
			{
				return coolingClass;
			}
			set
			{
				coolingClass	=	value;
			}
		}

		public string  CurveName 
		{
			get
			{
				return curveName;
			}
			set
			{
				curveName	=	value;
			}
		}
	}
}
