using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Import.Class
{
	/// <summary>
	/// UserMotors class that defines the fieldname of the Servo motor in excel template.
	/// </summary>
	public class UserServoMotors : UserMotors
	{
		#region	private data
		/// <summary>
		/// Static map, built on first use and shared by every instance.
		/// </summary>
		private static Hashtable colFieldNames;
		private static int noOfMotorColumns;
		private MotorType motorType;
		#endregion

		#region constructor/destructor
		public UserServoMotors() : base()
		{
			motorType	=	MotorType.SERVO_MOTOR;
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
			// Servo motors have only the motor sheet; any other name gives null.
			if(parName.Equals("Motors"))
			{
				if(colFieldNames == null)
				{
					colFieldNames				= new Hashtable();
					colFieldNames.Add("A1"		, "Catno");
					colFieldNames.Add("B1"		, "TypeDesignation");
					colFieldNames.Add("C1"		, "Family");
					colFieldNames.Add("D1"		, "RtdVolt");
					colFieldNames.Add("E1"		, "Frequency");
					colFieldNames.Add("F1"		, "RtdPower");
					colFieldNames.Add("G1"		, "Poles");
					colFieldNames.Add("H1"		, "RtdSpeed");
					colFieldNames.Add("I1"		, "RtdIn");
					colFieldNames.Add("J1"		, "Mcs");
					colFieldNames.Add("K1"		, "MN");
					colFieldNames.Add("L1"		, "Mp0");
					colFieldNames.Add("M1"		, "Mp1");
					colFieldNames.Add("N1"		, "Mp2");
					colFieldNames.Add("O1"		, "np1");
					colFieldNames.Add("P1"		, "np2");
					colFieldNames.Add("Q1"		, "np3");
					colFieldNames.Add("R1"		, "CoolingClass");
					colFieldNames.Add("S1"		, "TempRiseClass");
					colFieldNames.Add("T1"		, "Kt");
					colFieldNames.Add("U1"		, "Ksw");
					colFieldNames.Add("V1"		, "Jmotor");
					colFieldNames.Add("W1"		, "Ke");
					colFieldNames.Add("X1"		, "Luv");
					colFieldNames.Add("Y1"		, "Ruv");
					colFieldNames.Add("Z1"		, "EMF");
					
					// Matches the 26 header cells A1 to Z1, the full single-letter column range.
					noOfMotorColumns	= 26;
				}
				return colFieldNames;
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
			// Returns 0 until GetFieldNames has built the map.
			if(parName.Equals("Motors"))
			{
				return noOfMotorColumns;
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
			return motorType;
		}
		#endregion
	}
}
