using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for LoadabPoint
	/// </summary>
	public class LoadabPoint
	{
		#region Public Properties

		/// <summary>
		/// loads the curve y value; percentage
		/// </summary>
		/// <value></value>
		public float Value
		{
			get { return mvalue; }
			set { mvalue = value; }
		}

		/// <summary>
		/// loads the curve x value; frequency
		/// </summary>
		/// <value></value>
		public int Point
		{
			get { return point; }
			set { point = value; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadabPoint"/> class.
		/// </summary>
		public LoadabPoint()
		{

		}

		#endregion Public Methods

		private float mvalue;
		private int point;
	}
}
