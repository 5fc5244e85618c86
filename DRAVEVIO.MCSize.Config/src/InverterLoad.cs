/*
 * Holds the filter-side values of an inverter load: filter type, two inductance and two
 * capacitance values, Udc and cable quantity, each read and written through a property with no
 * checks.
 */
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for InverterLoad
	/// </summary>
	internal struct InverterLoad
	{
		#region Private Declarations

		private float inductance;
		private float capacitance;
        private float inductance2;
		private float udc;
		private float cabelQty;
		/// <summary>
		/// Being a struct, an InverterLoad is copied on assignment, so a change made to a copy
		/// leaves the original untouched. filterType can also be reached directly as well as
		/// through FilterTypeEnum.
		/// </summary>
		internal FilterType filterType;
        private float capacitance2;

		#endregion

		#region Public Properties
		
		internal FilterType FilterTypeEnum
		{
			get { return this.filterType;}
			set {filterType = value;}
		}

		internal float CableQty
		{
			get { return this.cabelQty;}
			set {cabelQty = value;}
		}

		internal float Udc
		{
			get { return this.udc;}
			set {udc = value;}
		}

		internal float Inductance
		{
			get {return this.inductance;}
			set {inductance = value;}
		}

		internal float Capacitance
		{
			get {return this.capacitance;}
			set {capacitance = value;}
		}

        internal float Inductance2
		{
			get {return inductance2;}
			set {inductance2 = value;}
		}

        internal float Capacitance2
		{
			get {return this.capacitance2;}
			set {capacitance2 = value;}
		}

		#endregion
	}
}
