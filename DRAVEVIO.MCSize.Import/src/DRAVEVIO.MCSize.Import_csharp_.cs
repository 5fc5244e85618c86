#region MCSize files
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Import.Dialogs;
#endregion

namespace DRAVEVIO.MCSize.Import
{
	/// <summary>
	/// Interface method for DriveSize
	/// It only defines OpenProject method
	/// </summary>
	public class AppInterface
	{
		#region private data
		private ImportMotor import;
		#endregion

		#region constructor/destructor
		/// <summary>
		/// intialize the motor menu form
		/// </summary>
		public AppInterface()
		{
			import		=	new ImportMotor();
		}
		#endregion

		#region public methods
		/// <summary>
		/// This method is responsible to execute the import dialog
		/// window for motor and gear database
		/// </summary>
		/// <param name="importType">Import type is either motor or gear</param>
		public  void OpenProject(string pathFileName,ImportType importType)
		{
			#region local data
			#endregion
			
			#region implementation
			// The dialog is shown only when the sheet was read and its template matched; on
			// failure ImportMotor has already shown a message.
			ReturnType retVal	=	import.OpenProject(pathFileName,importType);
			
			if(retVal != ReturnType.SUCCESS)
				return;

			import.ShowDialog();
			#endregion

		}
		#endregion
	}
}
