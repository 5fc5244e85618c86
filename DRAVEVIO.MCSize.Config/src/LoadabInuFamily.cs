using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for LoadabInuFamily
	/// </summary>
	public class LoadabInuFamily
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the inu family.
		/// </summary>
		/// <value>The inu family.</value>
		public string InuFamily
		{
			get { return inuFamily; }
			set { inuFamily = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="LoadabInuFamily"/> is selected.
		/// </summary>
		/// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		/// <summary>
		/// Gets or sets the supply.
		/// </summary>
		/// <value>The supply.</value>
		public HashList Supply
		{
			get { return supply; }
			set { supply = value; }
		}

		/// <summary>
		/// Gets or sets the real FWP.
		/// </summary>
		/// <value>The real FWP.</value>
		public float RealFwp
		{
			get { return realFwp; }
			set { realFwp = value; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadabInuFamily"/> class.
		/// </summary>
		public LoadabInuFamily()
		{
			
		}

		/// <summary>
		/// Gets the FWP.
		/// </summary>
		/// <param name="supplyType">Type of the supply.</param>
		/// <param name="supplyPulse">The supply pulse.</param>
		/// <returns>REal FWP of the inu family</returns>
		public float GetFwp(string supplyType, int supplyPulse)
		{
			foreach (LoadabSupplyType supplyItem in supply.AllValues)
			{
				if (supplyItem.SupplyType.Equals(supplyType) && supplyPulse == supplyItem.Pulse)
					return supplyItem.RealFwp;
			}
			return 1;
		}

		#endregion Public Methods

		private string inuFamily;
		private bool selected;
		private float realFwp;
		private HashList supply = null;

	}
}
