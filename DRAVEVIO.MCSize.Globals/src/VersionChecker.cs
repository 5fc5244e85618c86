namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Summary description for VersionChecker.
	/// </summary>
	public class VersionChecker
	{
		string _versionType;
		private static VersionChecker _versionChker;

		/// <summary>
		/// Create a private constructor so that users cannot instantiate a class 
		/// using the class constructor.
		/// </summary>
		private VersionChecker(string versionType)
		{
			_versionType=versionType;
		}

		/// <summary>
		/// Only the first call takes effect; later calls with a different type are ignored, so the
		/// version type is fixed for the process.
		/// </summary>
		public static void InitializeVersionChecker(string versionType)
		{
			if (_versionChker == null)
			{
				_versionChker=new VersionChecker(versionType);
			}
		}

		/// <summary>
		/// Stays null until InitializeVersionChecker has been called.
		/// </summary>
		public static VersionChecker VersionCheckerObj
		{
			get
			{
				return _versionChker;
			}
		}

		/// <summary>
		/// Exposes the versiontype property
		/// </summary>
		public string VersionType
		{
			get
			{
				return _versionType;
			}
		}		

		public bool IsUSVersion
		{
			get
			{
				// The comparison is exact and case-sensitive, so "us" is not treated as the US
				// version.
				if(VersionType=="US")
					return true;
				else
					return false;
			}
		}	
	}	
}
