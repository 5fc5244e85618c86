/*
 * Holds one derating data point: its type, item, point number and value, plus three classification
 * strings when the product type is not a transformer. FillDBValues copies these from the current
 * row of an OleDb reader, and the prodType argument decides which columns it touches. With
 * prodType "Trafo", the TempRiseClass, Product and LoadabilityCurve columns are never looked up,
 * so that result set need not contain them. Apart from Value, the properties are read-only, so a
 * caller can set them only by filling from a row.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class Derating
	{
		private string deratingType;
		private string tempRiseClass;
		private string loadabilityCurve;
		private string product;
		private string item;
		private int point;
		private float mValue;

		public Derating()
		{
		}

        /// <summary>
        /// Read-only properties; only FillDBValues sets their fields.
        /// </summary>
        public string LoadabilityCurve
        {
            get {return loadabilityCurve;}
        }

        public string DeratingType
        {
            get { return deratingType; }
        }

        public string TempRiseClass
        {
            get { return tempRiseClass; }
        }

        public string Product
        {
            get { return product; }
        }

        public string Item
        {
            get { return item; }
        }

        public int Point
        {
            get { return point; }
        }

        /// <summary>
        /// Value is the only property with a setter, so a caller can adjust it after the row has
        /// been loaded.
        /// </summary>
        public float Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
		
		/// <summary>
		/// Reads the reader's current row; prodType must not be null, since Equals is called on it.
		/// The comparison is exact and case-sensitive, so "trafo" takes the non-transformer branch.
		/// </summary>
		internal Globals.ReturnType FillDBValues(OleDbDataReader r1, string prodType)
		{
			if (r1.IsDBNull(r1.GetOrdinal("DeratingType")))
			{
				this.deratingType = "";
			}
			else
			{
				this.deratingType = 
					r1.GetString(r1.GetOrdinal("DeratingType")).ToString();
			}
			// For transformers the three columns are not read and the fields are set to empty
			// strings, so GetOrdinal is never asked for them and cannot throw for their absence.
			if (prodType.Equals("Trafo"))
			{
			    this.tempRiseClass = "";
			    this.product = "";
			    this.loadabilityCurve = "";
			}
			else
			{
			    if (r1.IsDBNull(r1.GetOrdinal("TempRiseClass")))
			    {
			        this.tempRiseClass = "";
			    }
			    else
			    {
			        this.tempRiseClass =
			            r1.GetString(r1.GetOrdinal("TempRiseClass")).ToString();
			    }
			    if (r1.IsDBNull(r1.GetOrdinal("Product")))
			    {
			        this.product = "";
			    }
			    else
			    {
			        this.product =
			            r1.GetString(r1.GetOrdinal("Product")).ToString();
			    }
			    if (r1.IsDBNull(r1.GetOrdinal("LoadabilityCurve")))
			    {
			        this.loadabilityCurve = "";
			    }
			    else
			    {
			        this.loadabilityCurve =
			            r1.GetString(r1.GetOrdinal("LoadabilityCurve")).ToString();
			    }
			}
			if (r1.IsDBNull(r1.GetOrdinal("Item")))
			{
				this.item = "";
			}
			else
			{
				this.item = 
					r1.GetString(r1.GetOrdinal("Item")).ToString();
			}
			if (r1.IsDBNull(r1.GetOrdinal("Point")))
			{
				this.point = 0;
			}
			else
			{
				// GetInt16 requires a 16-bit integer column; the value is widened to int, so it
				// always fits.
				this.point = 
					r1.GetInt16(r1.GetOrdinal("Point"));
			}
			if (r1.IsDBNull(r1.GetOrdinal("Value")))
			{
				this.mValue = 0;
			}
			else
			{
				// Narrowed from double to float by way of its culture-formatted text, e.g. 0.95
				// stays 0.95 within float precision.
				this.mValue = 
					float.Parse(r1.GetDouble(r1.GetOrdinal("Value")).ToString());
			}
			return Globals.ReturnType.OK;
		}
	}
}
