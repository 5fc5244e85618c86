/*
 * Two plain data holders: NetworkCheckParams carries the inputs of a network calculation and
 * NetworkCheckResults carries its outputs, including a string table of harmonics. Each property
 * reads or writes its own private field with no checks and no derived values, so the structs only
 * move numbers between the code that fills them and the code that reads them. Both are value
 * types, so assigning one copies every float; only the harmonics array is shared between copies.
 */
namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Input parameters For Network Calculations.
	/// </summary>
	public struct NetworkCheckParams
	{
		/// <summary>
		/// In a default instance every field is 0; no setter rejects zero, negative or NaN values,
		/// so such input is stored exactly as given.
		/// </summary>
		private float icontmax;
		private float primVolt;
		private float secVolt;
		private float frequency;
		private float networkSk;
		private float trafoSn;
		private float trafoPk;
		private float trafoZk;
		private float cableType;
		private float cableQty;
		private float cableZ;
		private float cableLength;
		private float pulse;
		private float inductance;
		/// <summary>
		/// Inductance2 and Capacitance2 are separate fields; setting Inductance or Capacitance
		/// never changes them.
		/// </summary>
		private float inductance2;
		private float capacitance;
		private float capacitance2;
		private float voltage;
		private float current;
		private float supplyIac;
		private float udc;
		private float power;

		/// <summary>
		/// Setting a property on a local copy of this struct leaves the original untouched, so the
		/// changed copy has to be written back to where it came from.
		/// </summary>
		public float Icontmax
		{
			get
			{
				return icontmax;
			}
			set
			{
				icontmax=value;
			}
		}

		public float PrimVolt
		{
			get
			{
				return primVolt;
			}
			set
			{
				primVolt=value;
			}
		}

		public float SecVolt
		{
			get
			{
				return secVolt;
			}
			set
			{
				secVolt=value;
			}
		}

		public float Frequency
		{
			get
			{
				return frequency;
			}
			set
			{
				frequency=value;
			}
		}
		public float NetworkSk
		{
			get
			{
				return networkSk;
			}
			set
			{
				networkSk=value;
			}
		}
		public float TrafoSn
		{
			get
			{
				return trafoSn;
			}
			set
			{
				trafoSn=value;
			}
		}
		public float TrafoPk
		{
			get
			{
				return trafoPk;
			}
			set
			{
				trafoPk=value;
			}
		}
		public float TrafoZk
		{
			get
			{
				return trafoZk;
			}
			set
			{
				trafoZk=value;
			}
		}
		public float CableType
		{
			get
			{
				return cableType;
			}
			set
			{
				cableType=value;
			}
		}
		public float CableQty
		{
			get
			{
				return cableQty;
			}
			set
			{
				cableQty=value;
			}
		}
		public float CableZ
		{
			get
			{
				return cableZ;
			}
			set
			{
				cableZ=value;
			}
		}
		public float CableLength
		{
			get
			{
				return cableLength;
			}
			set
			{
				cableLength=value;
			}
		}
		public float Pulse
		{
			get
			{
				return pulse;
			}
			set
			{
				pulse=value;
			}
		}
		public float Inductance
		{
			get
			{
				return inductance;
			}
			set
			{
				inductance=value;
			}
		}
		public float Inductance2
		{
			get
			{
				return inductance2;
			}
			set
			{
				inductance2=value;
			}
		}
		public float Capacitance2
		{
			get
			{
				return capacitance2;
			}
			set
			{
				capacitance2=value;
			}
		}
		public float Capacitance
		{
			get
			{
				return capacitance;
			}
			set
			{
				capacitance=value;
			}
		}
		public float Voltage
		{
			get
			{
				return voltage;
			}
			set
			{
				voltage=value;
			}
		}
		public float Current
		{
			get
			{
				return current;
			}
			set
			{
				current=value;
			}
		}
		public float SupplyIac
		{
			get
			{
				return supplyIac;
			}
			set
			{
				supplyIac=value;
			}
		}
		/// <summary>
		/// This Udc is independent of NetworkCheckResults.Udc; nothing in either struct copies one
		/// into the other.
		/// </summary>
		public float Udc
		{
			get
			{
				return udc;
			}
			set
			{
				udc=value;
			}
		}
		public float Power
		{
			get
			{
				return power;
			}
			set
			{
				power=value;
			}
		}
	}
		
	/// <summary>
	/// Result for Network Calculations.
	/// </summary>
	public struct NetworkCheckResults
	{
		private float cosfii;
		private float totPowerFactor;
		private float udmaxfwd;
		private float udmaxrev;
		private float bMin;
		private float udc;
		private float thdCurrent;
		private float thdVoltage;
		private float ieeeCalcCurrent;
		private float ieeeLimitCurrent;
		private float ieeeCalcVoltage;
		private float ieeeLimitVoltage;
		private float current;
		/// <summary>
		/// Unlike the float fields this is a reference: it is null in a default instance, and
		/// copying the struct copies only the reference, so both copies see edits to the same
		/// array.
		/// </summary>
		private string[,] harmonicsResults;

		public float Cosfii
		{
			get
			{
				return cosfii;
			}
			set
			{
				cosfii=value;
			}
		}
		public float TotPowerFactor
		{
			get
			{
				return totPowerFactor;
			}
			set
			{
				totPowerFactor=value;
			}
		}
		public float Udmaxfwd
		{
			get
			{
				return udmaxfwd;
			}
			set
			{
				udmaxfwd=value;
			}
		}
		public float Udmaxrev
		{
			get
			{
				return udmaxrev;
			}
			set
			{
				udmaxrev=value;
			}
		}
		public float Bmin
		{
			get
			{
				return bMin;
			}
			set
			{
				bMin=value;
			}
		}
		public float Udc
		{
			get
			{
				return udc;
			}
			set
			{
				udc=value;
			}
		}
		public float THDCurrent
		{
			get
			{
				return thdCurrent;
			}
			set
			{
				thdCurrent=value;
			}
		}
		public float THDVoltage
		{
			get
			{
				return thdVoltage;
			}
			set
			{
				thdVoltage=value;
			}
		}
		public float IEEECalcCurrent
		{
			get
			{
				return ieeeCalcCurrent;
			}
			set
			{
				ieeeCalcCurrent=value;
			}
		}
		public float IEEELimitCurrent
		{
			get
			{
				return ieeeLimitCurrent;
			}
			set
			{
				ieeeLimitCurrent=value;
			}
		}
		public float IEEECalcVoltage
		{
			get
			{
				return ieeeCalcVoltage;
			}
			set
			{
				ieeeCalcVoltage=value;
			}
		}
		public float IEEELimitVoltage
		{
			get
			{
				return ieeeLimitVoltage;
			}
			set
			{
				ieeeLimitVoltage=value;
			}
		}
		/// <summary>
		/// Current, like Udc, has a same-named input in NetworkCheckParams that is a distinct
		/// field.
		/// </summary>
		public float Current
		{
			get
			{
				return current;
			}
			set
			{
				current=value;
			}
		}
		/// <summary>
		/// The setter keeps the caller's array rather than a copy, so later changes by the caller
		/// show through this property.
		/// </summary>
		public string[,] HarmonicsResults
		{
			get
			{
				return harmonicsResults;
			}
			set
			{
				harmonicsResults=value;
			}
		}
	}
}
