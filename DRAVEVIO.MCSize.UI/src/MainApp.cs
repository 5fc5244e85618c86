/*
 * Sets up the main window of the sizing application. The constructor aligns the UI culture with
 * the thread's culture, builds the designer controls, and registers handlers for unhandled
 * UI-thread exceptions and for form closing. It also prepares a default project path, the help
 * file location and a fresh instance of each drive-chain object (motion, mechanics, reduction,
 * motor, inverter, supply, transformer) for the form to use. When the form closes, a per-user
 * working folder under local application data is removed, and any error is only written to the
 * console.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
namespace DRAVEVIO.MCSize.UI
{
    /// <summary>
    /// This is the MainApp Form context class.
    /// </summary>
    public partial class MainApp : System.Windows.Forms.Form
    {

#region Variable Declaration

        private string unitId = string.Empty;
        private string unitId1 = string.Empty;
        private string childId = string.Empty;
        /// <summary>
        /// The constructor joins the default project name and extension into pathFileName, so
        /// changing either changes the default file path.
        /// </summary>
        private string fileName = "Untitled";
        private string pathFileName = string.Empty;
        private string fileExtn = ".mdd";
        private string[,] dutyTypeArr = new string[1, 1];
        private string firstNode = string.Empty;
        private string rmsPwrCalc = "0";
        private string maxPwrCalc = "0";
        private bool isMetric=true;
        private bool firstTime = true;
        private bool isNewProject = true;
        private string path;
        private string[,] invSegmentData;
        private int x, progMax;
        private bool isSaved, isHiding, cntrlKey, insertDMM, textChanged, isUpdateValid, isValueUpdate, isFillCombo, isMultiform,
            isMultiFormUpdate, resetMultiForm, isRotatingMechanics, isUsrCurentUpdate, isPrevPdc;
        internal bool IsComponentSelected;
        private object textBoxObject;
        private System.Collections.ArrayList nodeList, examplesList;
        private TreeNode currentNode, prevNode;
        private System.Windows.Forms.Timer selectionFrmTimer;
        private SelectionForm sfm;
        private AppInterface appInterface;
        private DRAVEVIO.MCSize.Globals.HashList selectedUnits;
        private DRAVEVIO.MCSize.Globals.DistanceUnitType distanceUnitType;
        private CurrencyManager CM;
        private System.Data.DataView dataView;
        private DRAVEVIO.MCSize.UI.Class.Motion motionObject;
        private DRAVEVIO.MCSize.UI.Class.Mechanics mechanicsObject;
        private DRAVEVIO.MCSize.UI.Class.Reduction reductionObject;
        private DRAVEVIO.MCSize.UI.Class.Motor motorObject;
        private DRAVEVIO.MCSize.UI.Class.Inverter inverterObject;
        private DRAVEVIO.MCSize.UI.Class.Supply supplyObject;
        private DRAVEVIO.MCSize.UI.Class.Transformer trafoObject;
        private DRAVEVIO.MCSize.UI.Controls.Utils.GridColumnProvider GrdColProvider;

#endregion Variable Declaration

#region Constructor


		public MainApp()
		{
            // Runs before InitializeComponent so the controls it creates read their localized
            // resources in the same culture the thread already uses for formatting.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            InitializeComponent();

            // The handler receives exceptions that are thrown on the UI thread and not caught
            // elsewhere.
            Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);
            
           
          /** default file name created **/
            pathFileName = System.Environment.CurrentDirectory + "\\" + fileName + fileExtn;
            
            // The help file name is appended directly to the result of GetExecutablePath, with no
            // separator added here.
            helpProvider.HelpNamespace = GetExecutablePath()+"MCSizeHelp.chm";
            isUpdateValid = true;

            selectedUnits = new DRAVEVIO.MCSize.Globals.HashList();
            motionObject = new DRAVEVIO.MCSize.UI.Class.Motion();
            mechanicsObject = new DRAVEVIO.MCSize.UI.Class.Mechanics();
            reductionObject = new DRAVEVIO.MCSize.UI.Class.Reduction();
            motorObject = new DRAVEVIO.MCSize.UI.Class.Motor();
            inverterObject=new DRAVEVIO.MCSize.UI.Class.Inverter();
            supplyObject = new DRAVEVIO.MCSize.UI.Class.Supply();
            trafoObject = new DRAVEVIO.MCSize.UI.Class.Transformer();
            GrdColProvider = new DRAVEVIO.MCSize.UI.Controls.Utils.GridColumnProvider();

            path = System.Reflection.Assembly.GetExecutingAssembly().Location;

            this.FormClosed += new FormClosedEventHandler(MainApp_FormClosed);

            // Removes the assembly file name to leave its folder, so C:\App\DRAVEVIO.MCSize.UI.dll
            // becomes C:\App\; an assembly with any other file name keeps its full path.
            path = path.Replace("DRAVEVIO.MCSize.UI.dll", "");

            // This fixed startup size in pixels is set after InitializeComponent, so it overrides
            // the size from the designer.
            this.Width = 970;
            this.Height = 780;
		}
#endregion Constructor
#region Dispose Method

		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose, while the base class is
			// called in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
#endregion Dispose Method

        private void MainApp_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The copy buffer file is deleted first, and then the whole DriveWare folder tree
                // is removed recursively, along with everything else stored beneath it for this
                // user.
                string path = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DriveWare\\DriveSize\\MCSize\\Reports\\CopyBuffer");
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                path = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DriveWare");
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                // A failure, such as a file in use, stops the cleanup at that step and is only
                // printed, so closing the form is not interrupted.
                System.Console.WriteLine("Error while deleting " + ex.Message);
            }
        }

    }
}
