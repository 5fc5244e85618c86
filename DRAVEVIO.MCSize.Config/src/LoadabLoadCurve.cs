using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for LoadabLoadCurve
	/// </summary>
	public class LoadabLoadCurve
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the load curve.
		/// </summary>
		/// <value>The load curve.</value>
		public string LoadCurve
		{
			get { return loadCurve; }
			set { loadCurve = value; }
		}
		
		/// <summary>
		/// Gets or sets the type of the der.
		/// </summary>
		/// <value>The type of the der.</value>
		public HashList DerType
		{
			get { return derType; }
			set { derType = value; }
		}

		/// <summary>
		/// Gets or sets the LC motors.
		/// </summary>
		/// <value>The LC motors.</value>
		public HashList LCMotors
		{
			get { return lcMotors; }
			set { lcMotors = value; }
		}		
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="LoadabLoadCurve"/> is selected.
		/// </summary>
		/// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}
		
		/// <summary>
		/// Gets or sets the classification.
		/// </summary>
		/// <value>The classification.</value>
		public string Classification
		{
			get { return classification; }
			set { classification = value; }
		}
		
		/// <summary>
		/// Gets or sets the inu family.
		/// </summary>
		/// <value>The inu family.</value>
		public LoadabInuFamily InuFamily
		{
			get { return inuFamily; }
			set { inuFamily = value; }
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadabLoadCurve"/> class.
		/// </summary>
		public LoadabLoadCurve()
		{

		}

		#endregion Public Methods

		private HashList derType = null;
		private HashList lcMotors = null;
		private bool selected;
		private string classification;
		private string loadCurve;
		private LoadabInuFamily inuFamily = null;
	}
}
