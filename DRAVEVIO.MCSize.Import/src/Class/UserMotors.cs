using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Import.Class
{
	/// <summary>
	/// UserMotors class that defines the fieldname of the motor in excel template.
	/// </summary>
	public class UserMotors
	{
		#region constructor/destructor
		public UserMotors()
		{
		}
		#endregion
		#region public methods
		/// <summary>
		/// Get the fieldnames for the master table, excel
		/// sheet names and number of columns
		/// </summary>
		/// <param name="parName"></param>
		/// <returns></returns>
		public virtual Hashtable GetFieldNames(string parName)
		{
			#region local data
			#endregion
			
			#region implementation
			// Base returns null; each motor type overrides this with its own template.
			return null;
			#endregion
		}

		/// <summary>
		/// Get the Motor Type(Induction or Servo motor)
		/// </summary>
		/// <returns></returns>
		public virtual MotorType GetMotorType()
		{
			// UNKNOWN unless a subclass sets a type; callers compare with INDUCTION_MOTOR and
			// SERVO_MOTOR.
			return MotorType.UNKNOWN;
		}
		
		/// <summary>
		/// Get the Number of sheet columns for the master table
		/// </summary>
		/// <param name="parName"></param>
		/// <returns></returns>
		public virtual int GetNoOfFields(string parName)
		{
			#region local data
			#endregion
			
			#region implementation
			return 0;
			#endregion
		}
		#endregion
	}
}
