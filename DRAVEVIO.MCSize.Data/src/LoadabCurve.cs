/*
 * Holds one loadability-curve record, made of four strings, and fills it from the current row of
 * an OleDb reader. Each column is read by name as a string, and NULL becomes an empty string, so
 * after FillDBValues none of the properties is null. Each property also has a public setter, so
 * callers may overwrite the loaded values.
 */
using System.Data;
using System.Data.OleDb;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
    /// <summary>
    /// Each private field is declared next to the property that wraps it.
    /// </summary>
    public class LoadabCurve
    {
        private string mLoadabilityCurve;

        public string LoadabilityCurve
        {
          get { return mLoadabilityCurve; }
          set { mLoadabilityCurve = value; }
        }
    
        private string mInuFamily;
        
        public string InuFamily
        {
          get { return mInuFamily; }
          set { mInuFamily = value; }
        }

        private string mMotorFamily;

        public string MotorFamily
        {
            get { return mMotorFamily; }
            set { mMotorFamily = value; }
        }

        private string mClassification;

        public string Classification
        {
            get { return mClassification; }
            set { mClassification = value; }
        }

        /// <summary>
        /// Fields stay null until FillDBValues or a setter assigns them.
        /// </summary>
        public LoadabCurve()
        {
        }

        /// <summary>
        /// Copies the four text columns from the reader's current row; the reader must already be
        /// positioned on a row, and every column must exist and hold text, or GetOrdinal or
        /// GetString throws.
        /// </summary>
        internal Globals.ReturnType FillDBValues(OleDbDataReader r1)
        {
            if (r1.IsDBNull(r1.GetOrdinal("LoadabilityCurve")))
            {
                this.mLoadabilityCurve = "";
            }
            else
            {
                this.mLoadabilityCurve =
                    r1.GetString(r1.GetOrdinal("LoadabilityCurve")).ToString();
            }

            if (r1.IsDBNull(r1.GetOrdinal("InuFamily")))
            {
                this.mInuFamily = "";
            }
            else
            {
                this.mInuFamily =
                    r1.GetString(r1.GetOrdinal("InuFamily")).ToString();
            }

            if (r1.IsDBNull(r1.GetOrdinal("MotorFamily")))
            {
                this.mMotorFamily = "";
            }
            else
            {
                this.mMotorFamily =
                    r1.GetString(r1.GetOrdinal("MotorFamily")).ToString();
            }

            if (r1.IsDBNull(r1.GetOrdinal("Classification")))
            {
                this.mClassification = "";
            }
            else
            {
                this.mClassification =
                    r1.GetString(r1.GetOrdinal("Classification")).ToString();
            }

            // Returned once all four columns have been read; no path gives another result.
            return ReturnType.OK;
        }

}
}
