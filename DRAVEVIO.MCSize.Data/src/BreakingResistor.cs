/*
 * Holds one braking-resistor record and fills it from the current row of an OleDb reader through
 * FillDBValues. Callers create an empty instance, position the reader and call FillDBValues, after
 * which the properties carry the row's values. Text columns with NULL become empty strings and
 * numeric columns with NULL become zero. Most numeric columns are read as doubles and narrowed to
 * float, but Pmax is read as text and parsed.
 */
using System.Data;
using System.Data.OleDb;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class BreakingResistor
	{
	    private string typeDesignation;
        private float pn;
        private float pMax;
        private float rth5;
        private float n;
        private string defaultIP;
        private float kAlt;
        private float tmax;
        private float r;
        private float mtau5;
        /// <summary>
        /// Filled from the MatchedINUFrame column.
        /// </summary>
        private string matchedInuFrame;

        /// <summary>
        /// All fields stay at their defaults (null strings, zero floats) until FillDBValues runs.
        /// </summary>
        public BreakingResistor()
		{
		}

        public string MatchedInuFrame
        {
            get { return matchedInuFrame; }
            set { matchedInuFrame = value; }
        }

        public   float R
        {
            get { return r; }
            set { r = value; }
        }

        public string DefaultIP
        {
            get { return defaultIP; }
            set { defaultIP = value; }
        }

        public float KAlt
        {
            get { return kAlt; }
            set { kAlt = value; }
        }

        public float Tmax
        {
            get { return tmax; }
            set { tmax = value; }
        }

        public string TypeDesignation
        {
            get { return typeDesignation; }
            set { typeDesignation = value; }
        }

        public float PMax
        {
            get {return pMax;}
            set {pMax = value;}
        }

        public float Pn
        {
            get { return pn; }
            set { pn = value; }
        }

        public float Rth5
        {
            get { return rth5; }
            set { rth5 = value; }
        }

        public float N
        {
            get { return n; }
            set { n = value; }
        }

        public float tau5
        {
            get { return mtau5; }
            set { mtau5 = value; }
        }

	    /// <summary>
	    /// Reads each column by name from the reader's current row; a missing column or a value of
	    /// an unexpected type throws instead of returning a different ReturnType.
	    /// </summary>
	    internal Globals.ReturnType FillDBValues(OleDbDataReader r1)
		{
            if (r1.IsDBNull(r1.GetOrdinal("TypeDesignation")))
            {
                this.TypeDesignation = "";
            }
            else
            {
                this.TypeDesignation =
                    r1.GetString(r1.GetOrdinal("TypeDesignation")).ToString();
            }

            if (r1.IsDBNull(r1.GetOrdinal("DefaultIP")))
            {
                this.DefaultIP = "";
            }
            else
            {
                this.DefaultIP =
                    r1.GetString(r1.GetOrdinal("DefaultIP")).ToString();
            }

            // Writes the field directly rather than through KAlt; the result is the same.
            if (r1.IsDBNull(r1.GetOrdinal("kAlt")))
            {
                this.kAlt = 0;
            }
            else
            {
                // Double to text to float under one thread culture, so the value always parses
                // back, rounded to float precision.
                this.kAlt = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("kAlt")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Tmax")))
            {
                this.tmax = 0;
            }
            else
            {
                this.tmax = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Tmax")).ToString());
            }


            if (r1.IsDBNull(r1.GetOrdinal("Pmax")))
            {
                this.PMax = 0;
            }
            else
            {
                // Unlike the other numeric columns, Pmax is fetched with GetString, so the column
                // must hold text; float.Parse reads it with the current thread culture, so e.g.
                // "1.5" and "1,5" are read differently depending on that culture, and non-numeric
                // text throws a FormatException.
                this.PMax = float.Parse(
                    r1.GetString(r1.GetOrdinal("Pmax")));
            }

            if (r1.IsDBNull(r1.GetOrdinal("Pn")))
            {
                this.Pn = 0;
            }
            else
            {
                this.Pn = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Pn")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Rth5")))
            {
                this.Rth5 = 0;
            }
            else
            {
                this.Rth5 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Rth5")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("tau5")))
            {
                this.tau5 = 0;
            }
            else
            {
                this.tau5 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("tau5")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("N")))
            {
                this.N = 0;
            }
            else
            {
                this.N = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("N")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("R")))
            {
                this.R = 0;
            }
            else
            {
                this.R = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("R")).ToString());
            }

            // Uses string.Empty for NULL, which is the same value as the "" used elsewhere.
            if (r1.IsDBNull(r1.GetOrdinal("MatchedINUFrame")))
            {
                this.MatchedInuFrame = string.Empty;
            }
            else
            {
                this.MatchedInuFrame =
                    r1.GetString(r1.GetOrdinal("MatchedINUFrame")).ToString();
            }
			return ReturnType.OK;
		}
	}
}
