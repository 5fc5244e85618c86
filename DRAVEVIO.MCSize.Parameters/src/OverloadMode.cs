/*
 * Builds the overload mode parameter table from a drives database, repeating every overload type
 * once for each of five inverter types labelled "1" to "5". GetParameterDetails rebuilds both
 * collections on each call. It adds "Not specified" rows, reads the distinct overload types, adds
 * their rows for each inverter type, adds "Default" rows, and then copies the list into a
 * five-column array. While reading, it records each type name against a numeric index string,
 * which GetOverloadValue later searches, so that lookup reflects only the latest
 * GetParameterDetails call.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Parameters
{
    /// <summary>
    /// Provides a mechanism to add Overload mode specifications
    /// </summary>
    [Serializable]   
    public class OverloadMode : AbstractSpecification
    {
        private PersistentDB drivesDatabase;
        /// <summary>
        /// Stores overload type names as keys with their index strings as values, with "Not
        /// specified" holding "0".
        /// </summary>
        private HashList invOverloadValues = new HashList();
        /// <summary>
        /// Collects rows as five-element string arrays before they are copied into the returned
        /// two-dimensional array.
        /// </summary>
        private ArrayList invOverloadValuesList = new ArrayList();

        public OverloadMode(PersistentDB drivesDB)
        {
            drivesDatabase = drivesDB;
        }

        /// <summary>
        /// This method returns the Overload mode details
        /// </summary>
        /// <returns>Parameter path and paramter value will be send as output</returns>
        public override string[,] GetParameterDetails()
        {            
            invOverloadValues.Clear();            
            invOverloadValuesList.Clear();
            
            invOverloadValuesList.Add(new string[5] {"Not specified", "0", "0", "1", ""});
            invOverloadValuesList.Add(new string[5] {"Not specified", "0", "0", "2", ""});
            invOverloadValuesList.Add(new string[5] {"Not specified", "0", "0", "3", ""});
            invOverloadValuesList.Add(new string[5] {"Not specified", "0", "0", "4", ""});
            invOverloadValuesList.Add(new string[5] {"Not specified", "0", "0", "5", ""});

            // Registering "Not specified" first keeps it at index "0" and stops a database value
            // with the same name from being added again.
            invOverloadValues.Add("Not specified", "0");
            ArrayList overloadList = ReadOverloadValues();

            PrepareOverloadValues("1", overloadList, invOverloadValuesList);
            PrepareOverloadValues("2", overloadList, invOverloadValuesList);
            PrepareOverloadValues("3", overloadList, invOverloadValuesList);
            PrepareOverloadValues("4", overloadList, invOverloadValuesList);
            PrepareOverloadValues("5", overloadList, invOverloadValuesList);

            invOverloadValuesList.Add(new string[5] {"Default", "0", "0", "1", ""});
            invOverloadValuesList.Add(new string[5] {"Default", "0", "0", "2", ""});
            invOverloadValuesList.Add(new string[5] {"Default", "0", "0", "3", ""});
            invOverloadValuesList.Add(new string[5] {"Default", "0", "0", "4", ""});
            invOverloadValuesList.Add(new string[5] {"Default", "0", "0", "5", ""});

            // With N overload types the array holds 5 + 5N + 5 rows, so two types give 20 rows.
            string[,] returnValues = new String[invOverloadValuesList.Count, 5];

            for (int outer = 0; outer < invOverloadValuesList.Count; outer++)
            {                
                string[] currOverloadValue = (string[])invOverloadValuesList[outer];
                for (int inner = 0; inner < currOverloadValue.Length; inner++)
                    returnValues[outer, inner] = currOverloadValue[inner];
            }
            
            return returnValues;
        }

        private ArrayList ReadOverloadValues()
        {
            ArrayList overloadValues = new ArrayList();
            OleDbDataReader oleReader;
            // The descending order fixes the numbering, because the first type read gets index 1.
            string sqlstring = "Select Distinct OLType From Flex order by OLType DESC";
            int number = 0;

            oleReader = drivesDatabase.ExecuteSQL(sqlstring);
            while (oleReader.Read())
            {
                string currOverloadMethod = oleReader.GetString(oleReader.GetOrdinal("OLType"));
                // number counts every row read, so it matches the position PrepareOverloadValues
                // later gives the same type.
                number++;

                //To make sure, we are not adding the same value again. We have already added "Not specified"
                if ((String)invOverloadValues[currOverloadMethod] == null)
                {
                    invOverloadValues.Add(currOverloadMethod, number.ToString());
                }

                overloadValues.Add(currOverloadMethod);
            }

            return overloadValues;
        }

        private void PrepareOverloadValues(string invType, ArrayList overloadList, ArrayList currentList)
        {
            int cnt = 0;

            foreach (string currOverload in overloadList)
            {
                cnt++;
                // The columns are the type name, its position counted from 1, a fixed "0", the
                // inverter type and an empty string.
                currentList.Add(new string[5] {currOverload, cnt.ToString(), "0", invType, ""});
            }
        }

        /// <summary>
        /// Does a reverse lookup by linear scan, returning the name whose stored index equals
        /// overloadIndex; "0" gives "Not specified", and no match gives an empty string.
        /// </summary>
        public string GetOverloadValue(string overloadIndex)
        {
            string overloadValue = string.Empty;
            for (int ctr = 0; ctr < invOverloadValues.Count; ctr++)
            {
                DictionaryEntry pair = invOverloadValues[ctr];
                if (((String)pair.Value).Equals(overloadIndex))
                {
                    overloadValue = (String)pair.Key;
                    break;
                }
            }
            return overloadValue;
        }
    }
}
