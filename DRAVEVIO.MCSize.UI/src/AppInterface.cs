using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DRAVEVIODriveSizeLib2;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI
{
    /// <summary>
    /// This class is to interact with Framework
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IAppInterfaceEvents))]
    [ProgId("DRAVEVIO.MCSize.UI.AppInterface")]
    [Guid("42A03BA2-9C87-41B1-90C3-6DEA5F704E5A")]
    public class AppInterface : IAppInterface, _IAppInterface
    {
        /// <summary>
        /// This variable is to IMainComponent Interface.
        /// </summary>
        private IMainComponent MainComponent;

        /// <summary>
        /// variable to mainApp form.
        /// </summary>
        private MainApp mainApp;

        /// <summary>
        /// type of drive project
        /// </summary>
        private String projType;

        /// <summary>
        /// variable to store window top position
        /// </summary>
        private int vbWinTop;

        /// <summary>
        /// variable to store window left position
        /// </summary>
        private int vbWinLeft;

        /// <summary>
        /// Variable to show current instance of application is to be initialized or not
        /// </summary>
        private static bool isInit = true;

        /// <summary>
        /// thread variable
        /// </summary>
        private Thread th;

        /// <summary>
        /// AppInterface constructor, it will initialize mainApp object
        /// </summary>
        public AppInterface()
        {
            // Each instance owns one MainApp form and publishes it through ProjectBridge.UI, so a
            // second AppInterface would replace the form that the unit classes call back into.
            mainApp = new MainApp();
            mainApp.MainAppInterface = this;
            ProjectBridge.UI = mainApp;
        }

        /// <summary>
        /// This function is to end thread.
        /// </summary>
        /// <param name="thread">thread</param>
        private void abortThread(Thread thread)
        {
            try
            {
                // Where showSplash returns at once the thread needs no abort: Mono crashes when
                // one reaches a thread that is ending.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) { thread.Join(); return; }
                // Abort raises ThreadAbortException inside the thread; Join then waits until the
                // thread has really ended before the caller goes on.
                thread.Abort();
                thread.Join();
            }
            catch
            {
                // Any exception from Abort or Join lands here; ResetAbort keeps a pending abort on
                // this thread from ending the caller.
                Thread.ResetAbort();
            }
        }

        /// <summary>
        /// Close splash form on other framework request
        /// </summary>
        internal void CloseStarter()
        {
            dsRequestEnum starterReq = dsRequestEnum.dsCLOSE;
            object param = new object();
            // The param carries no data; the host only needs the dsCLOSE request type.
            MainComponent.RegisterRequest(ref starterReq, ref param);
        }

        /// <summary>
        /// registry Process function to RegisterState
        /// </summary>
        /// <param name="cmd">registry command</param>
        public void RegisterState(String cmd)
        {
            // The position comes from the last RegisterWindowPos call; -1 for width and height is
            // what this class passes whenever it reports a window position.
            int posTop = this.vbWinTop;
            int posLeft = this.vbWinLeft;
            int posWidth = -1;
            int posHeight = -1;
            try
            {
                // Only "New" and "Open" are handled; any other command does nothing, and host
                // errors are swallowed by the empty catch.
                switch (cmd)
                {
                    case "New":
                        dsRequestEnum newReq = dsRequestEnum.dsOPEN;
                        // The window position is registered before the request so the host can
                        // place the window it opens in response.
                        this.MainComponent.RegisterWindowPos(ref posTop, ref posLeft, ref posHeight, ref posWidth);
                        // The host receives the current project type as the request parameter, so
                        // projType must be set before "New" is sent.
                        object param = projType;
                        this.MainComponent.RegisterRequest(ref newReq, ref param);
                        // For "New" the form is hidden before the flags are set; "Open" sets the
                        // flags first. Either way the form ends hidden with IsHiding true.
                        mainApp.Hide();
                        mainApp.IsHiding = true;
                        mainApp.IsNewProject = true;
                        break;
                    case "Open":
                        dsRequestEnum openReq = dsRequestEnum.dsREQUEST;
                        object openParam = new object();
                        this.MainComponent.RegisterWindowPos(ref posTop, ref posLeft, ref posHeight, ref posWidth);
                        this.MainComponent.RegisterRequest(ref openReq, ref openParam);
                        mainApp.IsHiding = true;
                        mainApp.IsNewProject = false;
                        mainApp.Hide();
                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// This function is to show startup splash screen.
        /// </summary>
        private void showSplash()
        {
            // A second UI thread shares Mono's one X connection and stalls the loading form.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            try
            {
                Dialogs.SplashScreen splashForm = new Dialogs.SplashScreen();
                splashForm.ShowDialog();
            }
            catch
            {
                // ShowDialog blocks this thread until the splash closes or abortThread aborts it;
                // resetting the abort lets the thread end without a ThreadAbortException rising
                // further.
                Thread.ResetAbort();
            }
        }

        /// <summary>
        /// register Recent function call to save.
        /// </summary>
        /// <param name="FName">file name</param>
        /// <param name="Path">path</param>
        /// <returns>returns error integer on failure otherwise returns zero.</returns>
        public Int16 RegisterRecent(String FName, String Path)
        {
            MainComponent.RegisterNewRecent(ref FName, ref Path);
            return 0;
        }

        /// <summary>
        /// GETPROPERTY procedure, parameters, and return params to function the calling property types.
        /// </summary>
        /// <param name="PropType">property field name.</param>
        /// <param name="RetParams">returning parameter names.</param>
        /// <param name="RetValues">returning parameter values.</param>
        /// <returns>returns status of operation.</returns>
        public bool GetProperty(ref String PropType,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref Array RetParams,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array RetValues)
        {
            // Both arrays are replaced, so whatever the caller passed in is lost except the first
            // RetParams entry read under FILEINFO.
            RetValues = Array.CreateInstance(typeof(object), 1);

            String strRetDir = string.Empty;

            string argPropType = PropType;
            switch (argPropType)
            {
                case "FILEINFO":
                    // An empty input array leaves strRetDir empty instead of failing on
                    // GetValue(0).
                    if (RetParams.GetLength(0) > 0)
                    {
                        strRetDir = RetParams.GetValue(0).ToString();
                    }
                    RetParams = Array.CreateInstance(typeof(string), 1);
                    // This array replaces the one created on the line above; index 0 echoes the
                    // incoming directory.
                    RetParams = new string[] { strRetDir, "" };
                    // The values form a 4x2 grid of name/default pairs, which marshals to the host
                    // as a two-dimensional VARIANT SafeArray.
                    RetValues = new object[,] { { "Customer", "[undefined]" }, { "Project", "[untitled]" },  { "Location", "none" }, { "Case", "1" } };
                    return true;
            }
            return false;
        }

        /// <summary>
        /// newProject procedure to file new project.
        /// </summary>
        /// <param name="ProjType">type of new project.</param>
        /// <returns>returns error on failure, otherwise returns zero.</returns>
        public Int16 NewProject(ref String ProjType)
        {
            // The flag is set first so MainApp sees a new project before showMainApp runs.
            mainApp.IsNewProject = true;

            ReturnType result = ReturnType.SUCCESS;

            try
            {
                // abortThread below ends the thread in any case.
                th = new Thread(showSplash);
                th.IsBackground = true;
                th.Start();
            }
            catch
            {
                Thread.ResetAbort();
            }
            // The splash is aborted straight away, so for a new project it is shown only briefly,
            // if at all.
            abortThread(th);
            // result is never changed from SUCCESS here, so the else branch never runs in the code
            // as shown.
            if (result == ReturnType.SUCCESS)
            {
                this.projType = ProjType;
                showMainApp();
            }
            else
            {
                int posTop = this.vbWinTop;
                int posLeft = this.vbWinLeft;
                int posWidth = -1;
                int posHeight = -1;
                dsRequestEnum newReq = dsRequestEnum.dsOPEN;
                MainComponent.RegisterWindowPos(ref posTop, ref posLeft, ref posHeight, ref posWidth);
                // This reads the field projType, not the ProjType argument, so the host receives
                // the previous project type.
                object param = projType;
                MainComponent.RegisterRequest(ref newReq, ref param);
                mainApp.Hide();
                mainApp.IsHiding = true;
            }
            return 0;
        }

        /// <summary>
        /// Function to init Components
        /// </summary>
        public void InitComponent()
        {
            mainApp.InitApplication();
        }

        /// <summary>
        /// openProject procedure to open project
        /// </summary>
        /// <param name="Path">path of project file.</param>
        /// <param name="FName">name of project file to be opened.</param>
        /// <param name="ProjType">type of project to be opened.</param>
        /// <returns>returns error on failure, otherwise returns zero.</returns>
        public Int16 OpenProject(ref String Path, ref String FName, ref String ProjType)
        {
            // projType is stored before loading so RegisterState("Open") can report it if loading
            // fails.
            this.projType = ProjType;

            this.mainApp.IsNewProject = false;

            // The splash runs on its own thread so it stays on screen while mainApp.OpenProject
            // blocks the calling thread.
            try
            {
                th = new Thread(showSplash);
                th.IsBackground = true;
                th.Start();
            }
            catch
            {
                Thread.ResetAbort();
            }
            // The path is built with a single backslash, so Path must not already end with one or
            // the name gets a doubled separator.
            ReturnType result = mainApp.OpenProject(Path + "\\" + FName, ProjType);
            if (result != ReturnType.SUCCESS)
            {
                // On failure the host is asked to reopen its selection dialog and the form is
                // hidden; the splash is aborted only after that request.
                RegisterState("Open");
                abortThread(th);
                // Only FAILURE shows a message; other non-success results return quietly. The
                // method still returns 0 in every case.
                if (result == ReturnType.FAILURE)
                {
                    MessageBox.Show("File Not Found, Please select another file");
                }
                return 0;
            }
            // The file goes into the recent list only after a successful load.
            RegisterRecent(FName, Path);
            abortThread(th);
            showMainApp();
            return 0;
        }

        /// <summary>
        /// showMainApp procedure to show main app form.
        /// </summary>
        internal void showMainApp()
        {
            this.mainApp.IsHiding = false;
            // Only the constructor is called; the object is not kept.
            new DisposeMemory();

            this.mainApp.ShowSelection();
            this.mainApp.IsComponentSelected = true;

            // isInit is static, so only the first instance in the process takes this path. Later
            // calls only bring the existing form to the front.
            if (isInit == true)
            {
                // The flag is cleared before Show, so even if Show throws, the next call uses the
                // BringToFront path.
                isInit = false;
                try
                {
                    mainApp.Show();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    int posTop = this.vbWinTop;
                    int posLeft = this.vbWinLeft;
                    int posWidth = -1;
                    int posHeight = -1;
                    dsRequestEnum newReq = dsRequestEnum.dsOPEN;
                    MainComponent.RegisterWindowPos(ref posTop, ref posLeft, ref posHeight, ref posWidth);
                    object param = projType;
                    MainComponent.RegisterRequest(ref newReq, ref param);
                    mainApp.Hide();
                    mainApp.IsHiding = true;
                }
            }
            else
            {
                mainApp.BringToFront();
                mainApp.Show();
            }
        }

        /// <summary>
        /// function to set property.
        /// </summary>
        /// <param name="value">pointer to main component.</param>
        public void set_theMainComponent(ref IMainComponent value)
        {
            MainComponent = value;
        }

        /// <summary>
        /// function to get the property.
        /// </summary>
        /// <returns>pointer to main component.</returns>
        public IMainComponent get_theMainComponent()
        {
            return MainComponent;
        }

        /// <summary>
        /// getter for design interface.
        /// </summary>
        public object theDesignInterface
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// RegisterWindowPos procedure function to store Position of the window.
        /// </summary>
        /// <param name="posTop">Top position.</param>
        /// <param name="posLeft">Left position.</param>
        /// <param name="posHeight">not using.</param>
        /// <param name="posWidth">not using.</param>
        public void RegisterWindowPos(ref int posTop, ref int posLeft, ref int posHeight, ref int posWidth)
        {
            // Only top and left are kept; height and width are ignored, and RegisterState always
            // sends -1 for them.
            this.vbWinLeft = posLeft;
            this.vbWinTop = posTop;
        }

        /// <summary>
        /// SetProperty API
        /// </summary>
        /// <param name="PropType">type of Property.</param>
        /// <param name="Param">parameter strings.</param>
        /// <param name="Values">values for the parameter strings.</param>
        /// <returns>return true if no failure otherwise false</returns>
        public bool SetProperty(ref String PropType, ref String Param, ref Array Values)
        {
            return false;
        }

        /// <summary>
        /// ResetComponent Procedure to dispose component.
        /// </summary>
        public void ResetComponent()
        {
            // After this the form is disposed and MainComponent is null, so calls that use either
            // will fail until both are recreated.
            mainApp.Dispose();
            MainComponent = null;
        }

        /// <summary>
        /// Publishable API for getting information
        /// </summary>
        /// <param name="InfoType">type of information.</param>
        /// <param name="RetParams">returning parameter strings.</param>
        /// <param name="RetValues">returning values for the parameter strings.</param>
        /// <returns>return true if no failure otherwise false</returns>
        public bool GetCompInfo(ref String InfoType,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] ref Array RetParams,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array RetValues)
        {
            // For VersionType, RetParams must hold at least one entry, a string, when it arrives;
            // it is read before being replaced below.
            if (InfoType == "VersionType")
            {
                ArrayList vType = new ArrayList(RetParams);
                VersionChecker.InitializeVersionChecker((string)vType[0]);
            }

            String path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // This strips the DLL file name and leaves the folder path with its trailing
            // separator. It is case-sensitive, so a renamed file leaves the path unchanged.
            path = path.Replace("DRAVEVIO.MCSize.UI.dll", "");
            // Every branch below replaces these placeholders, except "All" and "README", which
            // each keep one of them.
            RetParams = Array.CreateInstance(typeof(string), 1);
            RetValues = Array.CreateInstance(typeof(object), 1);

            // Each array has index 0 left empty; the real entries start at index 1.
            switch (InfoType)
            {
                case "VERSION":
                    RetParams = new string[] { "", "VERSION" };
                    RetValues = new object[] { "", "1.7.0" };
                    break;
                case "COMMENTS":
                    RetParams = new string[] { "", "Motion Control DriveSize" };
                    RetValues = new object[] { "", "" };
                    break;
                case "PRODUCTNAME":
                    RetParams = new string[] { "", "Motion Control DriveSize" };
                    RetValues = new object[] { "", "MCSize" };
                    break;
                case "PROJECTTYPES":
                    // A 3x6 grid in which row 0 is empty, row 1 is this plug-in's project type and
                    // row 2 describes the "MDD" type. Each row holds key, id, title, image, a
                    // number and a description.
                    RetValues = new object[3, 6] { {"", "", "", "", "", ""}, {ProductType.MCSize.ToString(), ProductType.MCSize.ToString(), "Motion control drives", 
                        path + @"\Image\MCSize.jpg", "2", 
                        "Motors and drives for control of cyclic linear or angular position.  " +
                            "Power range from 1 kW to more than 100 kW with servo and induction motors.  " + 
                            "Starting from compact servo drives to 3 phase drives with DC sharing."}, 
                         {"", "MDD", "Machinery Drive", "", "1", ""} };
                    RetParams = new string[] { "", "MCSize", "MCSize" };
                    break;
                case "HELPFILE":
                    RetParams = new string[] { "", "MCSize Help contents" };
                    // path already ends with a separator, so the file name is appended with none.
                    RetValues = new object[] { "", path + @"MCSizeHelp.chm" };
                    break;
                case "All":
                    RetParams = new string[] { "", "VERSION", "COMMENTS", "PRODUCTNAME", "PROJECTTYPES", "HELPFILE" };
                    break;
                // Here RetValues has three entries while RetParams has two.
                case "EXPIRE":
                    RetParams = new string[] { "", "MCSize Help" };
                    RetValues = new object[] { "0", "0", "" };
                    break;
                case "README":
                    RetValues = new object[] { "", "MCSize Drive dimensioning for : Motion Control Drive" };
                    break;
                default:
                    // An unknown InfoType returns false, but the VersionType check above has
                    // already run.
                    return false;
            }
            return true;
        }
    }
}
