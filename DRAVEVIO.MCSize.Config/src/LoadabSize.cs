using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for LoadabSize
	/// </summary>
	public class LoadabSize
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the points.
		/// </summary>
		/// <value>The points.</value>
		public HashList Points
		{
			get { return points; }
			set { points = value; }
		}		
		
		/// <summary>
		/// Gets or sets the curve's function peak value.
		/// </summary>
		/// <value>The curve peak.</value>
		public float CurvePeak
		{
			get { return curvePeak; }
			set { curvePeak = value; }
		}
		
		/// <summary>
		/// Gets or sets the size of the LC.
		/// </summary>
		/// <value>The size of the LC.</value>
		public int LCSize
		{
			get { return lcSize; }
			set { lcSize = value; }
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadabSize"/> class.
		/// </summary>
		public LoadabSize()
		{
			
		}

		#endregion Public Methods

		private HashList points = null;
		private float curvePeak;
		private int lcSize;
	}
}
