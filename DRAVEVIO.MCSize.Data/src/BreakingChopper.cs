/*
 * Holds one braking-chopper record as a flat set of float and string values, all filled from the
 * current row of an OleDb reader by FillDBValues. Callers construct an empty instance, move the
 * reader to a row and then call FillDBValues, after which the public properties return that row's
 * values. Every numeric column is read as a double, turned into text and parsed back as a float. A
 * NULL column becomes zero or an empty string, so after filling, no string property is null and
 * every numeric property has a value.
 */
using System.Data;
using System.Data.OleDb;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class BreakingChopper
	{
	    /// <summary>
	    /// Backing fields, one for each property below; each is written only through its property
	    /// or directly inside FillDBValues, from the column of the same name as the property.
	    /// </summary>
	    private string typeDesignation;
        private float pn;
        private float pMax;
        private float rth3;
        private float rth4;
        private float rth5;
        private float n;
        private string defaultIP;
        private float kAlt;
        private float tmax;
        private float mtau3;
        private float mtau4;
        private float mtau5;
        private float rmin;
        private float udcbreaking;
        private float mfbcsw;
        private float rthchopper;
        private float kbrchopper;
        private float vbcce;
        private float mrbcce;

		/// <summary>
		/// Leaves every field at its default (null strings, zero floats) until FillDBValues is
		/// called on a row.
		/// </summary>
		public BreakingChopper()
		{
		}

        public float Rmin
        {
            get { return rmin; }
            set { rmin = value; }
        }

        /// <summary>
        /// Backed by the field udcbreaking; the property name and the column it is filled from are
        /// both spelled Udcbraking.
        /// </summary>
        public float Udcbraking
        {
            get { return udcbreaking; }
            set { udcbreaking = value; }
        }

        /// <summary>
        /// Lower-case property over the field mfbcsw, filled from the fbcsw column.
        /// </summary>
        public float fbcsw
        {
            get { return mfbcsw; }
            set { mfbcsw = value; }
        }

        public float Rthchopper
        {
            get { return rthchopper; }
            set { rthchopper = value; }
        }

        public float Kbrchopper
        {
            get { return kbrchopper; }
            set { kbrchopper = value; }
        }

        public float Vbcce
        {
            get { return vbcce; }
            set { vbcce = value; }
        }

        /// <summary>
        /// Lower-case property over the field mrbcce, filled from the rbcce column.
        /// </summary>
        public float rbcce
        {
            get { return mrbcce; }
            set { mrbcce = value; }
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
            get { return pMax; }
            set { pMax = value; }
        }

        public float Pn
        {
            get { return pn; }
            set { pn = value; }
        }

        public float Rth3
        {
            get { return rth3; }
            set { rth3 = value; }
        }

        public float Rth4
        {
            get { return rth4; }
            set { rth4 = value; }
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

        public float tau3
        {
            get { return mtau3; }
            set { mtau3 = value; }
        }

        public float tau4
        {
            get { return mtau4; }
            set { mtau4 = value; }
        }

        public float tau5
        {
            get { return mtau5; }
            set { mtau5 = value; }
        }

	    /// <summary>
	    /// Copies the reader's current row into this object, one column at a time, each looked up
	    /// by name with GetOrdinal; the reader must already be positioned on a row. A column absent
	    /// from the result set makes GetOrdinal throw, and a non-double value in a numeric column
	    /// makes GetDouble throw, so such problems surface as exceptions rather than through the
	    /// return value.
	    /// </summary>
	    internal Globals.ReturnType FillDBValues(OleDbDataReader r1)
		{
            // NULL text columns become an empty string so callers can use the value without a null
            // check.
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

            // Writes the field directly rather than through KAlt; the stored result is the same.
            if (r1.IsDBNull(r1.GetOrdinal("kAlt")))
            {
                this.kAlt = 0;
            }
            else
            {
                // The double goes through ToString and float.Parse under the same thread culture,
                // so the text always parses back; the result is the double rounded to float
                // precision of about seven significant digits, e.g. 1234.5678901 is stored as
                // roughly 1234.568.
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


            // The column is named Pmax while the property is PMax.
            if (r1.IsDBNull(r1.GetOrdinal("Pmax")))
            {
                this.PMax = 0;
            }
            else
            {
                this.PMax = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Pmax")).ToString());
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

            if (r1.IsDBNull(r1.GetOrdinal("Rth3")))
            {
                this.Rth3 = 0;
            }
            else
            {
                this.Rth3 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Rth3")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Rth4")))
            {
                this.Rth4 = 0;
            }
            else
            {
                this.Rth4 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Rth4")).ToString());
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

            if (r1.IsDBNull(r1.GetOrdinal("tau3")))
            {
                this.tau3 = 0;
            }
            else
            {
                this.tau3 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("tau3")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("tau4")))
            {
                this.tau4 = 0;
            }
            else
            {
                this.tau4 = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("tau4")).ToString());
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

            // Rmin, Udcbraking, fbcsw, Vbcce, rbcce, Rthchopper and Kbrchopper are read in the
            // same double-to-float way, with NULL becoming 0.
            if (r1.IsDBNull(r1.GetOrdinal("Rmin")))
            {
                this.Rmin = 0;
            }
            else
            {
                this.Rmin = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Rmin")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Udcbraking")))
            {
                this.Udcbraking = 0;
            }
            else
            {
                this.Udcbraking = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Udcbraking")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("fbcsw")))
            {
                this.fbcsw = 0;
            }
            else
            {
                this.fbcsw = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("fbcsw")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Vbcce")))
            {
                this.Vbcce = 0;
            }
            else
            {
                this.Vbcce = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Vbcce")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("rbcce")))
            {
                this.rbcce = 0;
            }
            else
            {
                this.rbcce = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("rbcce")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Rthchopper")))
            {
                this.Rthchopper = 0;
            }
            else
            {
                this.Rthchopper = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Rthchopper")).ToString());
            }

            if (r1.IsDBNull(r1.GetOrdinal("Kbrchopper")))
            {
                this.Kbrchopper = 0;
            }
            else
            {
                this.Kbrchopper = float.Parse(
                    r1.GetDouble(r1.GetOrdinal("Kbrchopper")).ToString());
            }
			// Reached only when every column was read; the method has no other return value.
			return ReturnType.OK;
		}
	}
}
