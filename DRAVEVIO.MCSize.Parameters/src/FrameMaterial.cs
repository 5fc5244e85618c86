/*
 * Builds the frame material parameter table from a motors database, with one row per material per
 * motor range plus fixed rows. GetParameterDetails first calls GetMotorFrameMaterials, which reads
 * distinct material and range pairs, groups them into per-range lists headed by "Not specified",
 * fills the inherited lookup tables and counts the rows needed in rowCount. Only after that count
 * exists can the output array be sized. Each range list is then written out row by row, and the
 * fixed rows are appended last. Range 3 is dropped during grouping, and range 11 is grouped but
 * left out of both the output and the row count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Parameters
{
    /// <summary>
    /// Provides a mechanism to add Frame material specifications
    /// </summary>
    [Serializable]   
    public class FrameMaterial:AbstractSpecification
    {     
        /// <summary>
        /// Must equal the number of rows in the table built by InsertFrameMaterialsNotExistInDB,
        /// since the array is sized with it.
        /// </summary>
        private const int NONDBROWS_COUNT = 3;
        private PersistentDB motorsDB_;
        /// <summary>
        /// Holds the number of rows needed for database-derived entries; it is reset on each
        /// GetParameterDetails call and raised during grouping.
        /// </summary>
        private int rowCount;

        public FrameMaterial(PersistentDB motorsDB)
        {
            motorsDB_ = motorsDB;
        }

        /// <summary>
        /// This method returns the Frame material details
        /// </summary>
        /// <returns>Parameter path and parameter value will be send as output</returns>
        public override string[,] GetParameterDetails()
        {
            rowCount = 0;
            Dictionary<int, List<string>> frMaterialValues = GetMotorFrameMaterials(motorsDB_);

            // Sizing depends on rowCount having been set by the call above; for example, one range
            // with two materials gives 3 + 3 = 6 rows.
            string[,] frameMaterialValues = new string[rowCount + NONDBROWS_COUNT, 5];

            int rowIndex = 0;
            foreach (KeyValuePair<int, List<string>> pair in frMaterialValues)
            {
                // Range 11 is left out here just as it is left out of rowCount, which keeps the
                // rows written equal to the array size.
                if (pair.Key != 11)
                {
                    GetMotorFrameMaterialStrings(pair.Key, pair.Value, ref frameMaterialValues, ref rowIndex);
                }
            }
            InsertFrameMaterialsNotExistInDB(ref frameMaterialValues, ref rowIndex);

            return frameMaterialValues;
        }

        /// <summary>
        /// Column 0 holds the material, column 1 its position in the range list (0 for "Not
        /// specified"), column 2 the mapped range ID, and columns 3 and 4 stay empty.
        /// </summary>
        private void GetMotorFrameMaterialStrings(int id, List<string> values, ref string[,] frameMaterialValues, ref int rowIndex)
        {
            for (int ctr = 0; ctr < values.Count; ctr++)
            {
                frameMaterialValues[rowIndex, 0] = values[ctr];
                frameMaterialValues[rowIndex, 1] = System.Convert.ToString(ctr);
                frameMaterialValues[rowIndex, 2] = System.Convert.ToString(GetMotorRangeIDMapping(id));
                frameMaterialValues[rowIndex, 3] = string.Empty;
                frameMaterialValues[rowIndex, 4] = string.Empty;
                rowIndex++;
            }
        }

        private Dictionary<int, List<string>> GetMotorFrameMaterials(PersistentDB motorsDB)
        {
            OleDbDataReader oleReader;
            Dictionary<int, List<string>> motorFrameMaterials = new Dictionary<int, List<string>>();
            string sqlstring = "Select Distinct SFM.FrameMaterial, SFM.FrameMaterialID, M.MotorrangeID From SubFrameMaterial SFM, Motors M" +
                " Where SFM.FrameMaterialID = M.FrameMaterialID" +
                " order by SFM.FrameMaterial, SFM.FrameMaterialID, M.MotorrangeID ASC";

            oleReader = motorsDB.ExecuteSQL(sqlstring);
            while (oleReader.Read())
            {
                int currMotorRangeID = oleReader.GetInt32(oleReader.GetOrdinal("MotorrangeID"));

                // Rows whose MotorrangeID is zero or negative are skipped entirely, lookup tables
                // included.
                if (currMotorRangeID > 0)
                {
                    string currFrameMaterial = oleReader.GetString(oleReader.GetOrdinal("FrameMaterial"));
                    int currFrameMaterialID = oleReader.GetInt32(oleReader.GetOrdinal("FrameMaterialID"));

                    InsertFrameMaterials(currMotorRangeID, currFrameMaterialID, currFrameMaterial, motorFrameMaterials);

                    // These calls also run for range 3, so its materials can still be looked up by
                    // ID and by value even though InsertFrameMaterials drops that range.
                    InsertToSpecIdValueHash(currFrameMaterialID, currFrameMaterial);
                    InsertToSpecValueIdHash(currFrameMaterial, currFrameMaterialID);
                }
            }
            return motorFrameMaterials;
        }

        private void InsertFrameMaterials(int motorRangeID, int frameMaterialID, string frameMaterial, Dictionary<int, List<string>> motorFrameMaterials)
        {
            List<string> frameMaterialsList;
            bool matchedValueInList = false;
            
            if (motorRangeID == 3)
                return;

            // Materials are compared by name, so a second ID under the same name in one range is
            // neither listed nor indexed.
            if (motorFrameMaterials.ContainsKey(motorRangeID))
            {
                foreach (string currFrameMaterial in motorFrameMaterials[motorRangeID])
                {
                    if (currFrameMaterial == frameMaterial)
                    {
                        matchedValueInList = true;
                        break;
                    }
                }

                if (!matchedValueInList)
                {
                    motorFrameMaterials[motorRangeID].Add(frameMaterial);
                    AddItemToMotorSpecIndexHash(motorRangeID, frameMaterialID);
                    if (motorRangeID != 11)
                        rowCount++; 
                }
            }
            else
            {
                // A new range list starts with "Not specified" at position 0, so the first real
                // material sits at position 1, matching the index recorded in the range's lookup
                // table; materials A then B get positions 1 and 2.
                frameMaterialsList = new List<string>();
                frameMaterialsList.Add("Not specified");
                frameMaterialsList.Add(frameMaterial);
                motorFrameMaterials.Add(motorRangeID, frameMaterialsList);

                InsertToMotorSpecIndexHash(motorRangeID, frameMaterialID, 1);
                // Adds two rows: one for the "Not specified" entry and one for the first material.
                if (motorRangeID != 11)
                    rowCount += 2;
            }
        }

        /// <summary>
        /// Appends the fixed rows after all database rows, so rowIndex must already point past
        /// those rows.
        /// </summary>
        private void InsertFrameMaterialsNotExistInDB(ref string[,] frameMaterialValues, ref int rowIndex)
        {
            string[,] arrFrameMaterialValues = new String[NONDBROWS_COUNT, 5]{ {"Not specified", "0", "14", "", ""},
                                                                               {"Cast iron", "2", "14", "", ""},
                                                                               {"Default", "0", "", "", ""}};

            for (int outer = 0; outer < NONDBROWS_COUNT; outer++)
            {
                for (int inner = 0; inner < 5; inner++)
                    frameMaterialValues[rowIndex, inner] = arrFrameMaterialValues[outer, inner];

                rowIndex++;
            }
        }
    }
}
