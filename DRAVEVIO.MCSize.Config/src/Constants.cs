/*
 * Holds SQL text fragments for motor catalog queries, plus frame type codes for drives. The
 * fragments are filled in with string.Format and appended to one another to build a single
 * statement.
 */
using System;

namespace DRAVEVIO.MCSize.Config
{
	internal class Constants
	{
		#region Commands

		// user defined catalog
		internal const string MOTOR_USER_SELECT = "SELECT DISTINCT Typedesignation, * FROM [{0}] WHERE";
		/// <summary>
		/// The user query ends in WHERE, so its first condition has no leading AND; the fragments
		/// that follow start with AND.
		/// </summary>
		internal const string MOTOR_RTDPOWER = " (RtdPower Between {0} And {1})";
		internal const string MOTOR_RTDSPEED = " AND (RtdSpeed / {0} )>1/4";
		internal const string MOTOR_TYPEDESIGNATION = " AND TypeDesignation = '{0}'";
		internal const string MOTOR_USER_ORDER = " ORDER BY RtdPower, Poles;";

		// for standard catalog
		internal const string MOTOR_STD_SELECT = "SELECT DISTINCT Typedesignation, * FROM {0} Where {1}";
		/// <summary>
		/// The standard query already carries a condition in {1}, so the power range is added with
		/// AND.
		/// </summary>
		internal const string MOTOR_RTDPOWERWITHAND = " AND (RtdPower Between {0} And {1})";
		/// <summary>
		/// Quoted variant of the RtdVolt test; the user variant below inserts the value unquoted.
		/// </summary>
		internal const string MOTOR_RTDVOLT = " AND RtdVolt='{0}'";
		internal const string MOTOR_USER_RTDVOLT = " AND RtdVolt={0}";
		internal const string MOTOR_FREQ = " AND Frequency={0}";
		internal const string MOTOR_PU = " AND PU = '{0}'";
		internal const string MOTOR_COMMON = " AND {0}";
		internal const string MOTOR_IEC34_ORDER = " ORDER BY RtdPower, IECH, Poles, Family DESC;";
		internal const string MOTOR_STD_ORDER = " ORDER BY RtdPower, IECH, Poles;";

		// Range ID for IEC34 Catalog
		internal const string MOTOR_RANGEID = "MotorRangeID={0}";
		internal const string MOTOR_RANGEID2 = "( MotorRangeID={0} OR MotorRangeID={1} )";
		public const int MOTOR_IEC34CATALOG_RANGEID1 = 20;
		public const int MOTOR_IEC34CATALOG_RANGEID2 = 17;
		// max speed
		internal const string MOTOR_MAXSPEED = " And MaxSpeed >= {0}";
		internal const string MOTOR_MAXSPEED2 = " And MaxSpeed2 >= {0}";
		/// <summary>
		/// These _EX forms lack the leading And, so they can serve as the first condition.
		/// </summary>
		internal const string MOTOR_MAXSPEED_EX = " MaxSpeed >= {0}";
		internal const string MOTOR_MAXSPEED2_EX = " MaxSpeed2 >= {0}";
		// for resolver model
		internal const string MOTOR_STDWINDING_LIKE = "Stdwinding LIKE '%{0}%' OR ";
		internal const string MOTOR_STDWINDING_X = " AND ( {0} Stdwinding = 'X' )";
		internal const string MOTOR_STDWINDING_XWITHAND =" AND Stdwinding = 'X'";
		internal const string MOTOR_FRAMEMATERIAL = " AND FrameMaterialID={0}";
		/// <summary>
		/// Sets a different minimum IECH for each of the two frame materials.
		/// </summary>
		internal const string MOTOR_IECH = " AND ((FrameMaterialID = {0} AND IECH >= 112) OR (FrameMaterialID = {1} AND IECH >= 160))";

		#endregion Commands

		#region Values

		public const string DRIVE_G1_FRAMETYPE = "G1";
		public const string DRIVE_G2_FRAMETYPE = "G2";

		#endregion Values
	}
}
