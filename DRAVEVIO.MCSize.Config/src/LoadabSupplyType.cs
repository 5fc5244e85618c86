using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for LoadabSupplyType
	/// </summary>
	public class LoadabSupplyType
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the type of the supply.
		/// </summary>
		/// <value>The type of the supply.</value>
		public string SupplyType
		{
			get { return supplyType; }
			set { supplyType = value; }
		}

		/// <summary>
		/// Gets or sets the real FWP corresponding to this supply type.
		/// </summary>
		/// <value>The real FWP.</value>
		public float RealFwp
		{
			get { return realFwp; }
			set { realFwp = value; }
		}

		/// <summary>
		/// Gets or sets the pulse associated with supply type and FWP value.
		/// </summary>
		/// <value>The pulse.</value>
		public int Pulse
		{
			get { return pulse; }
			set { pulse = value; }
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadabSupplyType"/> class.
		/// </summary>
		public LoadabSupplyType()
		{

		}

		#endregion Public Methods

		private string supplyType;
		private float realFwp;
		private int pulse;
	}
}
