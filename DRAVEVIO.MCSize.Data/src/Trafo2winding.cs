/*
 * Holds the catalogue data of one two-winding transformer, copied column by column from an OleDb
 * reader row by FillDBValues. Until that internal method runs, the strings are null and the
 * numbers are 0. After it runs, a null column leaves "" for text and 0 for numbers. The public
 * properties are read-only, so code outside the assembly can only read a filled instance.
 */
using DRAVEVIO.MCSize.Globals;
using System.Data;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class Trafo2winding
	{
		#region Atributs
		string typeDesignation;
		string vectorGroup;
		int windingNo;
		float trafoSn;
		int trafoFrequency;
		float trafoMinSecVoltage;
		float trafoMaxSecVoltage;
		float trafoP0;
		float trafoPk;
		float trafoZk;
		float trafoZk_2;
		float trafoDerating;
		float trafoPrimVoltClass;
		float trafoIPrimMax;
		string insulationType;
		#endregion

		#region Properties
		public string TypeDesignation
		{
			get{ return typeDesignation;}
		}

		public string VectorGroup
		{
			get{ return vectorGroup;}
		}

		public int WindingNo
		{
			get{ return windingNo;}
		}

		public float TrafoSn
		{
			get{ return trafoSn;}
		}

		public int TrafoFrequency
		{
			get{ return trafoFrequency;}
		}

		public float TrafoMinSecVoltage
		{
			get{ return trafoMinSecVoltage;}
		}

		public float TrafoMaxSecVoltage
		{
			get{ return trafoMaxSecVoltage;}
		}

		public float TrafoP0
		{
			get{ return trafoP0;}
		}

		public float TrafoPk
		{
			get{ return trafoPk;}
		}

		public float TrafoZk
		{
			get{ return trafoZk;}
		}

		public float TrafoZk_2
		{
			get{ return trafoZk_2;}
		}

		public float TrafoDerating
		{
			get{ return trafoDerating;}
		}

		public float TrafoPrimVoltClass
		{
			get{ return trafoPrimVoltClass;}
		}

		public float TrafoIPrimMax
		{
			get{ return trafoIPrimMax;}
		}

		public string InsulationType
		{
			get{ return insulationType;}
		}
		#endregion

		#region Constructor
		public Trafo2winding()
		{
			
		}
		#endregion

		#region FillDBValues
		/// <summary>
		/// Expects r1 to be positioned on a row. GetOrdinal throws if any of the fifteen named
		/// columns is absent, and a column of the wrong type makes the typed getter throw instead
		/// of converting.
		/// </summary>
		internal ReturnType FillDBValues(OleDbDataReader r1)
		{
			// The ProductCode column is stored as the type designation.
			if(r1.IsDBNull(r1.GetOrdinal("ProductCode")))
			{
				typeDesignation = "";
			}
			else
			{
				typeDesignation = r1.GetString(r1.GetOrdinal("ProductCode")).ToString();
			}

			if(r1.IsDBNull(r1.GetOrdinal("VectorGroup")))
			{
				vectorGroup = "";
			}
			else
			{
				vectorGroup = r1.GetString(r1.GetOrdinal("VectorGroup")).ToString();
			}

			if(r1.IsDBNull(r1.GetOrdinal("WindingNo")))
			{
				windingNo = 0;
			}
			else
			{
				// WindingNo and TrafoFrequency are read with GetInt16, so those columns must hold
				// 16-bit integers. The value is then widened to int.
				windingNo = r1.GetInt16(r1.GetOrdinal("WindingNo"));
			}

			if(r1.IsDBNull(r1.GetOrdinal("TransformerSn")))
			{
				trafoSn = 0;
			}
			else
			{
				// TransformerSn and the other float columns are formatted as text and parsed back
				// as float, which narrows the double.
				trafoSn = float.Parse(r1.GetDouble(r1.GetOrdinal("TransformerSn")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoFrequency")))
			{
				trafoFrequency = 0;
			}
			else
			{
				trafoFrequency = r1.GetInt16(r1.GetOrdinal("TrafoFrequency"));
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoMinSecVolt")))
			{
				trafoMinSecVoltage = 0;
			}
			else
			{
				trafoMinSecVoltage = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoMinSecVolt")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoMaxSecVolt")))
			{
				trafoMaxSecVoltage = 0;
			}
			else
			{
				trafoMaxSecVoltage = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoMaxSecVolt")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoP0")))
			{
				trafoP0 = 0;
			}
			else
			{
				// TrafoP0 is the only column scaled on the way in: the stored value is divided by
				// 1000, so 2500 in the table becomes 2.5 here.
				trafoP0 = float.Parse((r1.GetDouble(r1.GetOrdinal("TrafoP0"))/1000.0).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoPk")))
			{
				trafoPk = 0;
			}
			else
			{
				trafoPk = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoPk")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoZk")))
			{
				trafoZk = 0;
			}
			else
			{
				trafoZk = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoZk")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoZk1-2")))
			{
				trafoZk_2 = 0;
			}
			else
			{
				// The TrafoZk1-2 column fills trafoZk_2 and is read the same way as TrafoZk above.
				trafoZk_2 = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoZk1-2")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoDerating")))
			{
				trafoDerating = 0;
			}
			else
			{
				trafoDerating = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoDerating")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoPrimVoltClass")))
			{
				trafoPrimVoltClass = 0;
			}
			else
			{
				trafoPrimVoltClass = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoPrimVoltClass")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("TrafoIPrimMax")))
			{
				trafoIPrimMax = 0;
			}
			else
			{
				trafoIPrimMax = float.Parse(r1.GetDouble(r1.GetOrdinal("TrafoIPrimMax")).ToString());
			}

			if(r1.IsDBNull(r1.GetOrdinal("InsulationType")))
			{
				insulationType = "";
			}
			else
			{
				insulationType = r1.GetString(r1.GetOrdinal("InsulationType"));
			}

			// Returns O once all fifteen fields are set. A failure shows up as an exception, not
			// as a different return value.
			return ReturnType.O;
		}
		#endregion
	}
}
