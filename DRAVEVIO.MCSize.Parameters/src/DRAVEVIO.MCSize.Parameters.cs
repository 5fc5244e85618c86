/*
 * Builds the lookup tables for motor families, cooling (IC) classes and servo sizes from the
 * drive, servo motor and user motor databases, and keeps them in shared lists on Utility.
 * getUserMotorsCount counts the user motors, numbers the user servo and user induction motor
 * types, then calls readMotValues, which clears and refills every list. getDynamicFamilyTypes and
 * getDynamicICClass then turn those lists into five-column string tables. They depend on
 * readMotValues having run and on the type numbers set by getUserMotorsCount. Most queries close
 * their connection before the next query opens.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Parameters
{
    public partial class Parameters
    {
		/// <summary>
		/// Builds the cooling class table with five columns per row: class name, index, motor type
		/// and two empty fields. Rows come in four blocks: servo classes as type 0, eight fixed
		/// rows for types 1 to 3, user servo classes, then user induction classes. Each dynamic
		/// block ends with its own "Default" row. A block whose list is empty adds no rows.
		/// </summary>
		private static void getDynamicICClass(out string[,] retValues)
		{
			retValues = default(string[,]);
			// These counts stay 0 when a list is empty. The 1x1 placeholder arrays are then copied
			// with zero length or not copied at all.
			int servoMotorCount = 0;
			int userInductionMotorCount = 0;
			int userServoMotorCount = 0;
			int length;
			int k = 0;
			string[,] servoIC = new string[1, 1];
			string[,] userInductionIC = new string[1, 1];
			string[,] userServoIC = new string[1, 1];
			if (Utility.servoICClassList.Count > 0)
			{
				// One extra row is reserved for the trailing "Default" entry, so two classes give
				// three rows.
				servoMotorCount = Utility.servoICClassList.Count;
				servoMotorCount++;
				servoIC = new string[servoMotorCount, 5];
				k = 0;
				foreach (string @string in Utility.servoICClassList.AllValues)
				{
					servoIC[k, 0] = @string;
					// The index is the row's position within its own block, starting at 0.
					servoIC[k, 1] = k.ToString();
					servoIC[k, 2] = "0";
					servoIC[k, 3] = "";
					servoIC[k, 4] = "";
					k++;
				}
				// After the loop, k equals the class count, which is the reserved last row.
				servoIC[k, 0] = "Default";
				servoIC[k, 1] = "0";
				servoIC[k, 2] = "0";
				servoIC[k, 3] = "";
				servoIC[k, 4] = "";
			}
			if (Utility.usrInductionICClassList.Count > 0)
			{
				userInductionMotorCount = Utility.usrInductionICClassList.Count;
				userInductionMotorCount++;
				userInductionIC = new string[userInductionMotorCount, 5];
				k = 0;
				foreach (string @string1 in Utility.usrInductionICClassList.AllValues)
				{
					userInductionIC[k, 0] = @string1;
					userInductionIC[k, 1] = k.ToString();
					// User induction rows take the type number set by getUserMotorsCount. That
					// number is 4 or 5, depending on whether user servo motors exist.
					userInductionIC[k, 2] = Parameters.inductionMotIndex.ToString();
					userInductionIC[k, 3] = "";
					userInductionIC[k, 4] = "";
					k++;
				}
				userInductionIC[k, 0] = "Default";
				userInductionIC[k, 1] = "0";
				userInductionIC[k, 2] = Parameters.inductionMotIndex.ToString();
				userInductionIC[k, 3] = "";
				userInductionIC[k, 4] = "";
			}
			if (Utility.usrServoICClassList.Count > 0)
			{
				userServoMotorCount = Utility.usrServoICClassList.Count;
				userServoMotorCount++;
				userServoIC = new string[userServoMotorCount, 5];
				k = 0;
				foreach (string @string2 in Utility.usrServoICClassList.AllValues)
				{
					userServoIC[k, 0] = @string2;
					userServoIC[k, 1] = k.ToString();
					userServoIC[k, 2] = Parameters.servoMotIndex.ToString();
					userServoIC[k, 3] = "";
					userServoIC[k, 4] = "";
					k++;
				}
				userServoIC[k, 0] = "Default";
				userServoIC[k, 1] = "0";
				userServoIC[k, 2] = Parameters.servoMotIndex.ToString();
				userServoIC[k, 3] = "";
				userServoIC[k, 4] = "";
			}
			// Eight fixed rows in the same five-column layout, for motor types 1, 2 and 3.
			string[,] staticIC = new string[,] { { "IC411", "0", "1", "", "" }, { "IC416", "1", "1", "", "" }, { "Default", "0", "1", "", "" }, { "Not specified", "0", "2", "", "" }, { "Default", "0", "2", "", "" }, { "IC411", "0", "3", "", "" }, { "IC416", "1", "3", "", "" }, { "Default", "0", "3", "", "" } };
			// staticIC.Length counts elements, so dividing by 5 gives its 8 rows. For example, two
			// servo classes (3 rows), no user servo and one user induction class (2 rows) give 3 +
			// 8 + 0 + 2 = 13 rows.
			length = servoMotorCount + staticIC.Length / 5 + userInductionMotorCount + userServoMotorCount;
			retValues = new string[length, 5];
			// Array.Copy treats a two-dimensional array as one row-major run of elements, so every
			// offset and length is a row count times 5.
			Array.Copy(servoIC, 0, retValues, 0, servoMotorCount * 5);
            // The fixed rows start right after the servo block. With 3 servo rows they begin at
            // element 15, which is row 3.
            Array.Copy(staticIC, 0, retValues, servoMotorCount * 5, 8 * 5);
			if (userServoMotorCount > 0)
			{
				Array.Copy(userServoIC, 0, retValues, servoMotorCount * 5 + 8 * 5, userServoMotorCount * 5);
			}
			if (userInductionMotorCount > 0)
			{
				// User induction rows follow the user servo rows. This keeps the same order as the
				// motor type numbers 4 and 5.
				Array.Copy(userInductionIC, 0, retValues, servoMotorCount * 5 + 8 * 5 + userServoMotorCount * 5, userInductionMotorCount * 5);
			}
		}

		/// <summary>
		/// Counts the user induction and user servo motors and numbers their motor types after the
		/// four fixed ones, user servo first. The family, size and cooling class lists are then
		/// reloaded, because readMotValues reads the user tables only when these counts are set.
		/// </summary>
		private static void getUserMotorsCount()
		{
			// The counts are reset first, so with no user motor database both stay 0 and the user
			// tables are skipped.
			userInductionMotCnt = 0;
			userServoMotCnt = 0;
			if (Utility.perUserMotor != null)
			{
				userInductionMotCnt = Utility.perUserMotor.ExecuteScalarSQL("SELECT Count(*) FROM [UserMotors]");
				userServoMotCnt = Utility.perUserMotor.ExecuteScalarSQL("SELECT Count(*) FROM [UserServoMotors]");
				Utility.perUserMotor.CloseConnection();
			}
			// User servo motors always take type 4. User induction motors take 5 when user servo
			// motors exist and 4 otherwise, so with no user servo motors they fill the free number
			// 4.
			servoMotIndex = 4;
			inductionMotIndex = (userServoMotCnt > 0) ? 5 : 4;
			Utility.UsrInductionMotIndex = inductionMotIndex;
			readMotValues();
		}

		/// <summary>
		/// Builds the family table with five columns per row: family name, index, motor type and
		/// two empty fields. Within a motor type the families are numbered from 1, because the
		/// engine reads index 0 ("Not specified") as any family. Each type ends with its own
		/// "Default" row, and the user types are listed only when user motors of that kind exist.
		/// </summary>
		private static void getDynamicFamilyTypes(out string[,] retValues)
		{
			System.Collections.ArrayList rows = new System.Collections.ArrayList();
			// Both arrays line up by position with motor types 0 to 5. Types 2 and 3 have no
			// family list, so they get only "Not specified" and "Default".
			HashList[] families = { Utility.servoFamilyList, Utility.inductionFamilyList, null, null, Utility.usrServoFamilyList, Utility.usrInductionFamilyList };
			string[] types = { "0", "1", "2", "3", servoMotIndex.ToString(), inductionMotIndex.ToString() };
			for (int t = 0; t < types.Length; t++)
			{
				// When there are no user servo motors, both inductionMotIndex and servoMotIndex
				// are 4. Position 4 is skipped, and position 5 still emits its rows as type "4".
				if ((t == 4 && userServoMotCnt == 0) || (t == 5 && userInductionMotCnt == 0))
					continue;
				rows.Add(new string[] { "Not specified", "0", types[t], "", "" });
				// With servo families A and B, type 0 gets rows for "Not specified" at 0, A at 1,
				// B at 2 and "Default" at 0.
				int k = 1;
				if (families[t] != null)
				{
					foreach (string family in families[t].AllValues)
						rows.Add(new string[] { family, (k++).ToString(), types[t], "", "" });
				}
				rows.Add(new string[] { "Default", "0", types[t], "", "" });
			}
			// The variable-length row list is copied into the rectangular array that callers
			// expect.
			retValues = new string[rows.Count, 5];
			for (int i = 0; i < rows.Count; i++)
				for (int j = 0; j < 5; j++)
					retValues[i, j] = ((string[])rows[i])[j];
		}

        /// <summary>
        /// Appends the distinct non-null families from the UserMotors, UserServoMotors and
        /// ServoMotors tables to the user induction, user servo and servo family lists. The lists
        /// are not cleared here, so calling this after readMotValues adds the entries a second
        /// time.
        /// </summary>
        private static void readUsrMotFamilies()
        {
            int count = 0;
            string SQLCmd;           
            OleDbDataReader reader;

            // The user tables are read only when getUserMotorsCount has found user motors and a
            // user motor database exists.
            if ((Parameters.userServoMotCnt > 0) || (Parameters.userInductionMotCnt > 0))
            {
                if (Utility.perUserMotor != null)
                {
                    SQLCmd = "SELECT DISTINCT Family FROM [UserMotors]";
                    reader = Utility.perUserMotor.ExecuteSQL(SQLCmd);
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            if (!reader.IsDBNull(reader.GetOrdinal("Family")))
                            {
                                // Keys are running counters from "0", so the key follows the order
                                // the database returns the rows.
                                Utility.usrInductionFamilyList.Add(count.ToString(), reader.GetString(reader.GetOrdinal("Family")));
                                count++;
                            }
                        }
                    }
                    Utility.perUserMotor.CloseConnection();

                    SQLCmd = "SELECT DISTINCT Family FROM [UserServoMotors]";
                    reader = Utility.perUserMotor.ExecuteSQL(SQLCmd);
                    count = 0;
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(reader.GetOrdinal("Family")))
                        {
                            Utility.usrServoFamilyList.Add(count.ToString(), reader.GetString(reader.GetOrdinal("Family")));
                            count++;
                        }
                    }
                    Utility.perUserMotor.CloseConnection();
                }
            }
            // To get the families in Servoic                    
            count = 0;
            // The ServoMotors families are read whether or not user motors exist.
            SQLCmd = "SELECT DISTINCT Family from [ServoMotors]";
            reader = Utility.perServoMotor.ExecuteSQL(SQLCmd);
            if (reader != null)
            {
                while (reader.Read())
                {
                    if (!reader.IsDBNull(reader.GetOrdinal("Family")))
                    {
                        Utility.servoFamilyList.Add(count.ToString(), reader.GetString(reader.GetOrdinal("Family")));
                        count++;
                    }
                }
            }
            Utility.perServoMotor.CloseConnection();
        }

        /// <summary>
        /// Clears and reloads all eight shared lists: induction families, servo cooling classes,
        /// user cooling classes, user and servo families, and servo sizes per family. The user
        /// tables are queried only when getUserMotorsCount has set nonzero counts, so that method
        /// must run first for user motors to appear.
        /// </summary>
        public static void readMotValues()
        {
            string SQLCmd, SQLCmd2;
            int count = 0;
            int count1 = 0;
            // Fresh lists replace the old ones, so repeated calls never accumulate duplicates.
            Utility.usrServoFamilyList = new HashList();
            Utility.usrInductionFamilyList= new HashList();
            Utility.servoFamilyList = new HashList();
            Utility.servoICClassList = new HashList();
            Utility.usrServoICClassList = new HashList();
            Utility.usrInductionICClassList = new HashList();
            Utility.servoSizeList = new HashList();
            Utility.inductionFamilyList = new HashList();
            // Induction families come from the distinct motor family names in LoadabCurve,
            // excluding 'Existing' and 'IEC'.
            SQLCmd = "SELECT DISTINCT MotorFamily from [LoadabCurve] where MotorFamily <> 'Existing' And MotorFamily <> 'IEC'";
            OleDbDataReader loadabReader = Utility.perDrive.ExecuteSQL(SQLCmd);
            if (loadabReader != null)
            {
                while (loadabReader.Read())
                {
                    if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("MotorFamily")))
                    {
                        Utility.inductionFamilyList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("MotorFamily")));
                        count++;
                    }
                }
            }
            Utility.perDrive.CloseConnection();

            // The servo cooling classes become the type 0 block in getDynamicICClass.
            SQLCmd ="SELECT DISTINCT Cooling from [ServoMotors]";
            loadabReader = Utility.perServoMotor.ExecuteSQL(SQLCmd);
            if (loadabReader != null)
            {
                while (loadabReader.Read())
                {
                    if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("Cooling")))
                    {
                        Utility.servoICClassList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("Cooling")));
                        count++;
                    }
                }
            }
            Utility.perServoMotor.CloseConnection();

            // Each user cooling class query runs only when that user table has rows, so an empty
            // table leaves its list empty and drops its block from the IC table.
            if (Parameters.userInductionMotCnt > 0)
            {
                count = 0;
                SQLCmd = "SELECT DISTINCT CoolingClass FROM [UserMotors]";
                loadabReader = Utility.perUserMotor.ExecuteSQL(SQLCmd);
                if (loadabReader != null)
                {
                    while (loadabReader.Read())
                    {
                        if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("CoolingClass")))
                        {
                            Utility.usrInductionICClassList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("CoolingClass")));
                            count++;
                        }
                    }
                }
                Utility.perUserMotor.CloseConnection();
            }

            if (Parameters.userServoMotCnt > 0)
            {
                count = 0;
                SQLCmd = "SELECT DISTINCT CoolingClass FROM [UserServoMotors]";
                loadabReader = Utility.perUserMotor.ExecuteSQL(SQLCmd);
                if (loadabReader != null)
                {
                    while (loadabReader.Read())
                    {
                        if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("CoolingClass")))
                        {
                            Utility.usrServoICClassList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("CoolingClass")));
                            count++;
                        }
                    }
                }
                Utility.perUserMotor.CloseConnection();
            }

            // Same family reads as readUsrMotFamilies, here into the freshly cleared lists.
            if ((Parameters.userServoMotCnt > 0) || (Parameters.userInductionMotCnt > 0))
            {
                if (Utility.perUserMotor != null)
                {
                    SQLCmd = "SELECT DISTINCT Family FROM [UserMotors]";
                    loadabReader = Utility.perUserMotor.ExecuteSQL(SQLCmd);
                    if (loadabReader != null)
                    {
                        count = 0;
                        while (loadabReader.Read())
                        {
                            if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("Family")))
                            {
                                Utility.usrInductionFamilyList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("Family")));
                                count++;
                            }
                        }
                    }
                    Utility.perUserMotor.CloseConnection();

                    SQLCmd = "SELECT DISTINCT Family FROM [UserServoMotors]";
                    loadabReader = Utility.perUserMotor.ExecuteSQL(SQLCmd);
                    count = 0;
                    while (loadabReader.Read())
                    {
                        if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("Family")))
                        {
                            Utility.usrServoFamilyList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("Family")));
                            count++;
                        }
                    }
                    Utility.perUserMotor.CloseConnection();
                }
            }
            // To get the families in Servoic                    
            count = 0;
            SQLCmd = "SELECT DISTINCT Family from [ServoMotors]";
            loadabReader = Utility.perServoMotor.ExecuteSQL(SQLCmd);
            if (loadabReader != null)
            {
                while (loadabReader.Read())
                {
                    if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("Family")))
                    {
                        Utility.servoFamilyList.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("Family")));
                        count++;
                    }
                }
                loadabReader.Close();
            }
            Utility.perServoMotor.CloseConnection();

            // A sizes list is built for each servo family in the order the families were read.
            count1 = 0;
            foreach (string str in Utility.servoFamilyList.AllValues)
            {
                // Single quotes are doubled so the family name stays inside the SQL literal,
                // turning A'B into 'A''B'.
                SQLCmd2 = "SELECT DISTINCT [Size] from [ServoMotors] WHERE Family = '" + str.ToString().Replace("'", "''") + "'";
                loadabReader = Utility.perServoMotor.ExecuteSQL(SQLCmd2);
                count = 0;
                HashList sl = new HashList();
                while (loadabReader.Read())
                {
                    if (!loadabReader.IsDBNull(loadabReader.GetOrdinal("Size")))
                    {
                        sl.Add(count.ToString(), loadabReader.GetString(loadabReader.GetOrdinal("Size")));
                        count++;
                    }
                }
                // Keys start at "1", so the sizes for the family numbered k in
                // getDynamicFamilyTypes are stored under key k. The first family's sizes are
                // stored under "1".
                Utility.servoSizeList.Add((count1 + 1).ToString(), sl);
                count1++;
                loadabReader.Close();
            }
            // The servo connection is closed only once, after the sizes of all families have been
            // read.
            Utility.perServoMotor.CloseConnection();
        }

        public void EqualTo(string x, string y)
        {}
    }
}
