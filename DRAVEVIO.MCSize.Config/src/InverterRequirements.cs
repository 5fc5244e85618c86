/*
 * Carries the inputs for choosing an inverter unit: name, quantity, load type, switching
 * frequency, cooling, IP class, choke, overload, braking chopper and resistor, and the requested
 * type, beyond what UnitRequirements supplies. Properties only store and return values, without
 * validation.
 */
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    internal class InverterRequirements : UnitRequirements
	{
		/// <summary>
		/// UnitName and ReqTypeDes start as empty strings, while ACChoke and Overload start as
		/// null, so callers that read them before assignment must handle both cases.
		/// </summary>
		private string unitName = string.Empty;
		private int quantity;
		private LoadType loadType;
		/// <summary>
		/// Stored as a plain int. Nothing here restricts it to the values GetSwitchingFreqValue
		/// produces.
		/// </summary>
		private int fsw;
		private CoolingType cooling;
		private string aCChoke;
		private DriveIPClassType ipclass;
        private ChopperType chopperType;
        private ResistorType resistorType;
        private string reqTypeDes = string.Empty;
        private int reqSelection;

		internal InverterRequirements()
		{
		}

        internal int ReqSelection
        {
            get { return reqSelection; }
            set { reqSelection = value; }
        }

        internal string ReqTypeDes
        {
            get { return reqTypeDes; }
            set { reqTypeDes = value; }
        }

		internal string UnitName
		{
			get { return unitName; }
			set { unitName = value; }
		}

		internal int Quantity
		{
			get { return quantity; }
			set { quantity = value; }
		}

		internal LoadType InverterLoadType
		{
			get { return loadType; }
			set { loadType = value; }
		}

		internal int Fsw
		{
			get { return fsw; }
			set { fsw = value; }
		}

		internal CoolingType Cooling
		{
			get { return cooling; }
			set { cooling = value; }
		}

		internal string ACChoke
		{
			get { return aCChoke; }
			set { aCChoke = value; }
		}

		internal DriveIPClassType IPClass
		{
			get { return ipclass; }
			set { ipclass = value; }
		}

        internal string Overload { get; set; }

        internal ChopperType BreakingChopper
        {
            get { return chopperType; }
            set { chopperType = value; }
        }

        internal ResistorType BreakingResistor
        {
            get { return resistorType; }
            set { resistorType = value; }
        }

        internal InverterRequiredType RequiredType { get; set; }
	}
}
