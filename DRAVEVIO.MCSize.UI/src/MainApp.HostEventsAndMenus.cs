/*
 * Runs the main form's host-side wiring: default motion values, message boxes, project-bridge
 * actions, the drive tree, the examples menu and its owner-drawn items, menu commands, progress
 * display, the supply duty-type screen and the inverter current summary. Most methods read or
 * write unit data through ProjectBridge.ProjectInterface, keyed by unitId or a child id derived
 * from it, and then push the values into form controls. UpdateTree and FillNodeList share
 * nodeList, a flat list of tree nodes that callers index in parallel with the tree's full node
 * count. examplesList is filled once, by updateMenu, and its names become menu items that open
 * projects beside the executable.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.IO;
using System.Xml.XPath;
using DRAVEVIO.MCSize.UI.Dialogs;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.Globals;

using Microsoft.Win32;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.Import;
using System.Collections;
using System.Diagnostics;


namespace DRAVEVIO.MCSize.UI
{
    public partial class MainApp : Form
    {
        private void setDefaultValues()
        {
            // One reused 1x1 cell carries each value, because SetUnitPar takes a string matrix
            // even for a single parameter.
            string[,] unitPar = new string[1, 1];

            // Each default is written twice, to its text box and to the child unit's parameter, so
            // that screen and project agree. Rotating mechanics get 0 / 180 / 3 for dwell,
            // distance and time; linear mechanics get 0 / 10 / 5.
            if (isRotatingMechanics)
            {
                txtDwellTime.Text = "0";
                unitPar[0, 0] = "0";
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "DwellTime", unitPar);

                txtMovDist.Text = "180";
                unitPar[0, 0] = "180";
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementDistance", unitPar);

                txtMveTime.Text = "3";
                unitPar[0, 0] = "3";
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementTime", unitPar);

                cboProfileType.SelectedIndex = 0;
            }
            else
            {
                txtDwellTime.Text = "0";
                unitPar[0, 0] = "0";
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "DwellTime", unitPar);

                txtMovDist.Text = "10";
                unitPar[0, 0] = "10";
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementDistance", unitPar);

                txtMveTime.Text = "5";
                unitPar[0, 0] = "5";
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementTime", unitPar);

                // Only the linear branch stores a distance unit, and it stores distanceUnitType as
                // the enum member's name, not its number.
                unitPar[0, 0] = distanceUnitType.ToString();
                ProjectBridge.ProjectInterface.SetUnitPar(childId, "DistanceUnit", unitPar);

                cboProfileType.SelectedIndex = 0;
                // The acceleration combo is reset only for linear mechanics; the rotating branch
                // leaves it as it was.
                cboAccelType.SelectedIndex = 0;
            }
           
        }
        /// <summary>
        /// This method will districute the message box to all screens depending on which errType
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="title"></param>
        /// <param name="buttons"></param>
        /// <param name="errType"></param>
        /// <returns></returns>
        private static DialogResult iFace_ShowMsgBox(string prompt,
            string title, MessageBoxButtons buttons, ErrorType errType)
        {
            // Maps the error type to an icon and shows an unowned box. Critical also uses the
            // warning icon. Any other value shows nothing and returns DialogResult.None.
            switch (errType)
            {
                case ErrorType.information:
                    return MessageBox.Show(null, prompt, title, buttons, MessageBoxIcon.Information);
                case ErrorType.warning:
                    return MessageBox.Show(null, prompt, title, buttons, MessageBoxIcon.Warning);
                case ErrorType.critical:
                    return MessageBox.Show(null, prompt, title, buttons, MessageBoxIcon.Warning);
                case ErrorType.none:
                    return MessageBox.Show(null, prompt, title, buttons, MessageBoxIcon.None);
                case ErrorType.question:
                    return MessageBox.Show(null, prompt, title, buttons, MessageBoxIcon.Question);
                default:
                    return DialogResult.None;
            }
        }
        /// <summary>
        /// Main refresh event of project bridge is "Readtree"
        /// </summary>
        internal void RefreshUIScreen()
        {
            // The main screen is redrawn for the node type of the unit currently selected in the
            // UI.
            ProjectBridge.UI.refreshMainScreen(Globals.Utility.GetNodeType(ProjectBridge.UI.unitId));
        }
        /// <summary>
        /// Multiple screens in the main form or if a dialog will listen to the events
        /// called by Project bridge
        /// </summary>
        /// <param name="action"></param>
        /// <param name="subAction"></param>
        /// <param name="Value"></param>
        private static void iFace_RaiseAction(string action, string subAction, string Value)
        {
            // replace holds the substring cut from Value, or the combo selection to apply,
            // depending on the action.
            string replace = string.Empty;
            string[,] result = null;
            ReturnType returnResult = ReturnType.success;
            switch (action)
            {

                // Action names are matched case-sensitively; an unknown action falls through and
                // does nothing.
                case "cancelupdate":
                    ProjectBridge.UI.refreshMainScreen(Globals.Utility.GetNodeType(ProjectBridge.UI.unitId));
                    break;
                case "updatetree":
                    ProjectBridge.UI.UpdateTree();
                    break;
                // "DimState" and "updatetree" both repaint the existing tree nodes, while
                // "readtree" calls RefreshTree instead.
                case "DimState":
                    ProjectBridge.UI.UpdateTree();
                    break;
                case "readtree":
                    ProjectBridge.UI.RefreshTree();
                    break;

                case "updaterequirements":
                    switch (subAction)
                    {
                        case "Frequency":

                            // A frequency of "0" selects "1" in the voltage combo and "1" selects
                            // "0". Any other value leaves replace empty.
                            if (Value.Equals("0"))
                            {
                                replace = "1";
                            }
                            else if (Value.Equals("1"))
                            {
                                replace = "0";
                            }

                            returnResult = ProjectBridge.ProjectInterface.GetEnumList(ProjectBridge.UI.unitId, "SecondaryVoltage", out result);

                            // If the voltage list can't be read, the last project error is shown
                            // and the combo is left untouched.
                            if (returnResult != ReturnType.success || replace == null || result == null)
                            {
                                ProjectBridge.ShowLastError();
                                return;
                            }

                            ProjectBridge.UI.FillCombo("SecondaryVoltage", result, replace);
                            break;
                    }
                    break;
                case "progress":
                    switch (subAction)
                    {
                        case "init":
                            {
                                // The first three characters name the mode. For "max" the text
                                // after a one-character separator is the maximum, so "max:120"
                                // sets MaxProgressTick to 120. "per" and "log" only switch the bar
                                // on.
                                if (Value.Substring(0, 3) == "max")
                                {
                                    replace = Value.Substring(4);
                                    ProjectBridge.UI.MaxProgressTick = int.Parse(replace);
                                }
                                else if (Value.Substring(0, 3) == "per")
                                {
                                }
                                else if (Value.Substring(0, 3) == "log")
                                {
                                }
                                ProjectBridge.UI.SetLoadingStatus(true);
                            } break;
                        case "tick":
                            {
                                // The first four characters are skipped here as well, and the rest
                                // is the step added to the bar.
                                replace = Value.Substring(4);
                                ProjectBridge.UI.SetLoadingStatus(true);
                                ProjectBridge.UI.Tick(int.Parse(replace));
                            } break;
                        case "ready":
                            {
                                // "ready" hides the progress bar and shows the ambient bar again.
                                ProjectBridge.UI.SetLoadingStatus(false);
                            } break;
                    }

                    break;

            }
        }

        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateUserSelectionList()
        {
            // Repaints the tree, rebuilds the flat node list and selects the node whose Tag equals
            // unitId, then shows that unit's results.
            int nodeCnt = 0;
            UpdateTree();
            // GetNodeCount(true) counts nested nodes as well, which matches the pre-order list
            // that FillNodeList builds.
            nodeCnt = tvwDriveTree.GetNodeCount(true);
            FillNodeList(tvwDriveTree.Nodes);
            for (int nTreeNode = 0; nTreeNode < nodeCnt; nTreeNode++)
            {
                TreeNode tNode = (TreeNode)nodeList[nTreeNode];
                if (unitId == tNode.Tag.ToString())
                {
                    nodeSelected(tNode);
                    break;
                }
            }
            // Results are displayed even when no node matched unitId.
            DisplayUnitResults(unitId);
            return DRAVEVIO.MCSize.Globals.ReturnType.success;
        }

        private void GetTreeNode(TreeNode node)
        {

            // Depth-first walk: each child is appended before its own children, giving pre-order.
            foreach (TreeNode childNode in node.Nodes)
            {
                nodeList.Add(childNode);
                GetTreeNode(childNode);

            }
        }

        /// <summary>
        /// Set the TreeNodeCollections to the required nodes
        /// </summary>
        /// <param name="nodes">TreeNodeCollection to be set</param>
        private void FillNodeList(TreeNodeCollection nodes)
        {
            // The list is discarded and rebuilt on every call, so indices always match the tree as
            // it is now.
            if (nodeList != null)
            {
                nodeList.Clear();
                nodeList = null;
            }
            nodeList = new ArrayList();
            // The argument is replaced by tvwDriveTree.Nodes, so the list is always built from the
            // whole tree.
            nodes = tvwDriveTree.Nodes;
            foreach (TreeNode node in nodes)
            {
                nodeList.Add(node);
                GetTreeNode(node);
            }
        }
        /// <summary>
        /// Refresh the treeview
        /// </summary>
        internal void UpdateTree()
        {

            TreeNode treeNode = null;
            string[,] result = null;

            // Each row of result has a type code in column 0, a state in column 1, a display text
            // in column 2 and the unit id in column 3. Column 3 is compared with the node's Tag.
            ProjectBridge.ProjectInterface.GetUnitTree(out result);
            FillNodeList(tvwDriveTree.Nodes);
            int index;
            // For every tree node, all rows are scanned. A node with no matching row keeps its
            // image and text.
            for (int treeViewIndex = 0; treeViewIndex < tvwDriveTree.GetNodeCount(true); treeViewIndex++)
            {

                treeNode = (TreeNode)nodeList[treeViewIndex];
                string tag = treeNode.Tag.ToString();
                for (index = 0; index < result.GetLength(0); index++)
                {
                    if (result[index, 3].Equals(tag))
                    {
                        switch (result[index, 0])
                        {
                            case "TR":
                                // Transformer-type ("TR") nodes get image 20 when complete and 15
                                // otherwise. "IN" and "SU" share the pair 21 / 16.
                                if (result[index, 1] == State.complete.ToString())
                                {
                                    treeNode.ImageIndex = 20;
                                    treeNode.SelectedImageIndex = 20;
                                }
                                else
                                {
                                    treeNode.ImageIndex = 15;
                                    treeNode.SelectedImageIndex = 15;
                                }
                                treeNode.Tag = result[index, 3];
                                treeNode.Text = result[index, 2];
                                break;
                            case "IN":
                                if (result[index, 1] == State.complete.ToString())
                                {
                                    treeNode.ImageIndex = 21;
                                    treeNode.SelectedImageIndex = 21;
                                }
                                else
                                {
                                    treeNode.ImageIndex = 16;
                                    treeNode.SelectedImageIndex = 16;
                                }
                                treeNode.Tag = result[index, 3];
                                treeNode.Text = result[index, 2];
                                break;

                            case "SU":
                                if (result[index, 1] == State.complete.ToString())
                                {
                                    treeNode.ImageIndex = 21;
                                    treeNode.SelectedImageIndex = 21;
                                }
                                else
                                {
                                    treeNode.ImageIndex = 16;
                                    treeNode.SelectedImageIndex = 16;
                                }
                                treeNode.Tag = result[index, 3];
                                treeNode.Text = result[index, 2];
                                break;

                            case "MO":
                                // Motor nodes use image 17 for no input or partly and 22 for
                                // complete. Any other state keeps the current image.
                                if (result[index, 1] == State.noinput.ToString())
                                {
                                    treeNode.ImageIndex = 17;
                                    treeNode.SelectedImageIndex = 17;
                                }
                                else if (result[index, 1] == State.partly.ToString())
                                {
                                    treeNode.ImageIndex = 17;
                                    treeNode.SelectedImageIndex = 17;
                                }
                                else if (result[index, 1] == State.complete.ToString())
                                {
                                    treeNode.ImageIndex = 22;
                                    treeNode.SelectedImageIndex = 22;
                                }
                                treeNode.Tag = result[index, 3];
                                // A motor with an empty name is shown as "[motor]".
                                if (result[index, 2] == string.Empty)
                                {
                                    treeNode.Text = "[motor]";
                                }
                                else
                                {
                                    treeNode.Text = result[index, 2];
                                }
                                break;
                            // "RN" nodes always use image 18, whatever their state.
                            case "RN":
                                treeNode.ImageIndex = 18;
                                treeNode.SelectedImageIndex = 18;
                                treeNode.Tag = result[index, 3];
                                treeNode.Text = result[index, 2];

                                break;
                            case "MS":
                                int mechanicsTypeIndex = 0;
                                treeNode.ImageIndex = 19;
                                treeNode.SelectedImageIndex = 19;
                                treeNode.Tag = result[index, 3];
                                // Motion nodes show "[motion]" as it stands. Otherwise the text is
                                // a MechanicsType member name whose integer value indexes
                                // cboMechanics: a member with value 2 shows cboMechanics.Items[2].
                                if (result[index, 2].Equals("[motion]"))
                                {
                                    treeNode.Text = result[index, 2];
                                }
                                else
                                {
                                    mechanicsTypeIndex = System.Convert.ToInt32(Enum.Parse(typeof(MechanicsType), result[index, 2]));
                                    treeNode.Text = cboMechanics.Items[mechanicsTypeIndex].ToString();
                                }

                                break;
                        }
                    }
                }
            }
        }

        internal string GetExecutablePath()
        {
            string path = "";
            // The directory comes from the first module of the executing assembly.
            System.Reflection.Module[] mods = System.Reflection.Assembly.GetExecutingAssembly().GetModules();
            path = System.IO.Path.GetDirectoryName(mods[0].FullyQualifiedName);


            // A trailing separator is added so that a file name can be appended directly.
            if (path != "" && path[path.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                path += System.IO.Path.DirectorySeparatorChar;

            return path;
        }


        private void exampleApplications(object sender, System.EventArgs e)
        {
            // The example's name is the clicked menu item's text, joined to the executable's
            // directory. fileName and pathFileName are set before the project is opened.
            this.Cursor = Cursors.WaitCursor;

            string strExampleApplications = GetExecutablePath();
            MenuItem itemClicked = (MenuItem)sender;
            fileName = itemClicked.Text;
            strExampleApplications += fileName;
            pathFileName = strExampleApplications;
            ProjectBridge.ProjectInterface.OpenProject(strExampleApplications);

            // The tree is rebuilt after the project has loaded.
            updateTreeviewPostOpen();
        }

        private void ReadExampleFiles(string path)
        {

            // If a file is passed
            if (System.IO.File.Exists(path))
            {
                // A file path is checked for an example name directly; a directory is searched
                // recursively. Anything else shows a message and adds nothing.
                ProcessFile(path);
            }

            // If a directory is passed
            else if (System.IO.Directory.Exists(path))
            {
                ProcessDirectory(path);

            }

            // Doesn't exist
            else
            {
                System.Windows.Forms.MessageBox.Show(string.Format("{0} is not a vaild file or directory.", path));
            }
        }

        internal void ProcessDirectory(string targetDirectory)
        {

            // Process the list of files found in the directory
            string[] fileEntries = System.IO.Directory.GetFiles(targetDirectory);
            // The files of this directory are handled before its subdirectories, so examplesList
            // is in directory-walk order.
            foreach (string fileName in fileEntries)
                ProcessFile(fileName);

            // Recurse into subdirectories of this directory
            string[] subdirectoryEntries = System.IO.Directory.GetDirectories(targetDirectory);
            foreach (string subDirectory in subdirectoryEntries)
                ProcessDirectory(subDirectory);
        }

        internal void ProcessFile(string path)
        {
            string exampleName;
            int fileNameLen = -1;

            // Null or empty paths are ignored.
            if ((path != null) && (path != string.Empty))
            {
                // Any path containing "mdd" anywhere, in a directory name as well as in the
                // extension, is listed as an example. Only the part after the last separator is
                // kept.
                if (path.IndexOf("mdd") >= 0)
                {
                    fileNameLen = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    // A path with no separator adds nothing. Otherwise, for a path ending in a
                    // separator and then "demo.mdd", the name added is "demo.mdd".
                    if (fileNameLen != -1)
                    {
                        fileNameLen += 1;
                        exampleName = path.Substring(fileNameLen, path.Length - fileNameLen);
                        examplesList.Add(exampleName);
                    }
                }
            }
        }

        private void updateMenu(object sender, System.EventArgs e)
        {
            // The examples menu is built only while examplesList is null. After the first build
            // the list exists, so later popups leave the menu as it is.
            string excelPath = string.Empty;
            if (examplesList == null)
            {
                // Items are cleared first, so one build never duplicates entries.
                mnuiExamples.MenuItems.Clear();
                excelPath = GetExecutablePath();
                examplesList = new ArrayList();
                ReadExampleFiles(excelPath);
                IEnumerator it = examplesList.GetEnumerator();
                while (it.MoveNext())
                {
                    string exampleName = (string)it.Current;

                    MenuItem tempMenuitem = AddMenuItem(exampleName);
                    mnuiExamples.MenuItems.Add(tempMenuitem);

                }
                // The handler hooks itself to Popup after the first build. Later calls see a
                // non-null list and return at once.
                mnuiExamples.Popup += new EventHandler(updateMenu);
            }
        }


        private MenuItem AddMenuItem(string title)
        {

            // Each item opens the example named by its own text through exampleApplications.
            MenuItem dynamicMenuitem = new MenuItem(title);
            dynamicMenuitem.Click += new System.EventHandler(exampleApplications);
            return dynamicMenuitem;
        }

        private void menuItemDynamicMenu_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem miTemp = (MenuItem)sender;
            // Items are a fixed 20 pixels high and as wide as their text in the form's font.
            e.ItemHeight = 20;
            SizeF szF;

            szF = new System.Drawing.SizeF();
            szF = e.Graphics.MeasureString(miTemp.Text, this.Font);

            e.ItemWidth = (int)szF.Width;
        }
        private void menuItemDynamicMenu_DrawItem(object sender, DrawItemEventArgs e)
        {
            // State is compared for an exact match. Selected with no accelerator cues draws a
            // black border and a translucent blue fill, with no text. The plain no-accelerator
            // state draws the normal item. Any other combination draws nothing.
            if (e.State.Equals(DrawItemState.NoAccelerator | DrawItemState.Selected))
            {
                Pen borderPen = new Pen(Color.Black, 1);
                e.Graphics.DrawRectangle(borderPen, e.Bounds);

                SolidBrush bgBrush = new SolidBrush(Color.FromArgb(40, 10, 10, 255));
                e.Graphics.FillRectangle(bgBrush, e.Bounds);
            }
            else if (e.State.Equals(DrawItemState.NoAccelerator))
            {
                Pen borderPen = new Pen(Color.White, 1);
                e.Graphics.DrawRectangle(borderPen, e.Bounds);

                SolidBrush bgBrush = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(bgBrush, e.Bounds);

                MenuItem miTemp = (MenuItem)sender;
                System.Drawing.Rectangle TheBounds = e.Bounds;
                SolidBrush brush = new SolidBrush(Color.Black);
                // Text starts 20 pixels in, which leaves room for the 18-pixel-wide coloured strip
                // painted at the item's left edge.
                RectangleF r = new RectangleF(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

                SolidBrush bgBrush2 = new SolidBrush(Color.FromArgb(236, 233, 216));
                e.Graphics.FillRectangle(bgBrush2, TheBounds.Left, TheBounds.Top, 18, TheBounds.Bottom);

                e.Graphics.DrawString(miTemp.Text, e.Font, brush, r);
            }
        }

        private void mainMenuClick(object sender, System.EventArgs e)
        {

            // Ampersand accelerator markers are removed before the caption is matched, so
            // "&Graphs" matches "Graphs".
            string text = (sender as MenuItem).Text;
            text = text.Replace("&", "");
            switch (text)
            {
                case "Dimensioning Result":
                    toolBarMainMenuHandler("ShowDetails");
                    break;
                case "Graphs":
                    toolBarMainMenuHandler("ShowGraph");
                    break;
                case "Units Selected":
                    toolBarMainMenuHandler("UnitsSelected");
                    break;
                case "Network Check":
                    toolBarMainMenuHandler("NetworkCheck");
                    break;
                case "Manual Selection":
                    toolBarMainMenuHandler("UserSelection");
                    break;
                case "ConvertToLineConverter":
                    toolBarMainMenuHandler("ConvertToLineConverter");
                    break;
                // Captions with no mapping are passed on as the command name, unchanged.
                default:
                    toolBarMainMenuHandler(text);
                    break;

            }
        }

        private void chkResultMenuItems(object sender, System.EventArgs e)
        {
            ReturnType ret = ReturnType.success;
            string[,] res = null;
            // Both items start disabled. They are enabled only for inverter, total-system and
            // supply-section nodes whose "DimState" result reads partly.
            mnuiDimResult.Enabled = false;
            mnuiGraphs.Enabled = false;
            if (Globals.Utility.GetNodeType(unitId) == NodeType.inverter ||
                 Globals.Utility.GetNodeType(unitId) == NodeType.totalsystem ||
                 Globals.Utility.GetNodeType(unitId) == NodeType.supplysection)
            {
                ret = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out res);
                if (ret == Globals.ReturnType.success && res != null && res[0, 0] == State.partly.ToString())
                {
                    mnuiDimResult.Enabled = true;
                    mnuiGraphs.Enabled = true;
                }
            }
            // Supply units enable the Graphs item only, whatever their dimensioning state.
            if (Globals.Utility.GetNodeType(unitId) == NodeType.supplyunit)
            {
                mnuiGraphs.Enabled = true;
            }

        }

        private void exitMainApp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled when the form isn't just being hidden and changesSaved returns
            // false.
            if (!IsHiding && !changesSaved())
            {
                e.Cancel = true;
            }
        }

        #region Progressbar methods

        /// <summary>
        /// Reads and writes the same progMax field as MaxProgressTick, but never touches the bar's
        /// Maximum.
        /// </summary>
        internal int ProgressMode
        {
            get
            {
                return progMax;
            }
            set
            {
                progMax = value;
            }
        }

        internal int MaxProgressTick
        {
            get
            {
                return progMax;
            }
            set
            {
                // Zero or negative values set progMax to 10 and return before the bar's Maximum is
                // changed.
                if (value <= 0)
                {
                    progMax = 10;
                    return;
                }
                progMax = value;
                pbDimensionStatus.Maximum = progMax;
            }
        }

        internal void Tick(int Value)
        {
            // The bar is clamped at progMax. With progMax 100, a value of 80 and a tick of 30, the
            // bar ends at 100.
            if (pbDimensionStatus.Value + Value <= progMax)
                pbDimensionStatus.Value += Value;
            else
                pbDimensionStatus.Value = progMax;
        }
        internal void SetLoadingStatus(bool isProgressBarVisible)
        {
            // The progress bar and the ambient status bar share one place; exactly one of them is
            // visible.
            sbAmbientBar.Visible = !isProgressBarVisible;
            pbDimensionStatus.Visible = isProgressBarVisible;
        }
        #endregion

        private void ambientBarDblClick(object sender, System.EventArgs e)
        {
            displayAmbientDialog();
        }


        private void changeMotionMovementUnit(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The distance label is swapped for the unit combo, which takes focus. Losing focus or
            // picking a unit swaps them back.
            lblMNMovDist.Visible = false;
            toggleAngularUnits();

            cboMNUnitType.Visible = true;
            cboMNUnitType.Focus();
        }


        private void motionTypeChange(object sender, System.EventArgs e)
        {
            int unitIndex = 0;
            string[,] unitData = new string[1, 1];
            string[,] results = new string[1, 1];
            // RequiredType "1" or "5" counts as rotating mechanics; every other value is linear.
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out unitData);

            if (unitData[0, 0] == "1" || unitData[0, 0] == "5")
            {
                isRotatingMechanics = true;
            }
            else
            {
                isRotatingMechanics = false;
            }
            cboMNUnitType.Visible = false;
            lblMNMovDist.Visible = true;
            // The combo lists one group of units at a time. Rotating units are offset by 2 in
            // DistanceUnitType, so combo index 0 becomes enum value 2.
            unitIndex = cboMNUnitType.SelectedIndex;
            if (isRotatingMechanics)
            {
                // angular distance units
                unitIndex = unitIndex + 2;
            }
            results[0, 0] = unitIndex.ToString();
            // The numeric string is parsed as the enum's value. The same number is stored as the
            // child unit's DistanceUnit, and the form is then marked as modified.
            distanceUnitType = (DistanceUnitType)Enum.Parse(typeof(DistanceUnitType), unitIndex.ToString(), true);
            lblMNMovDist.Text = getDistanceTextFromEnum();
            ProjectBridge.ProjectInterface.SetUnitPar(getChildId(unitId), "DistanceUnit", results);
            updateModifiedData(sender, EventArgs.Empty);
        }
        private void closeStarter(object sender, System.EventArgs e)
        {
            // Excel is closed before the starter is.
            closeAllExcel();
            appInterface.CloseStarter();
        }

        private void motionUnitTypeLostFocus(object sender, System.EventArgs e)
        {
            cboMNUnitType.Visible = false;
            lblMNMovDist.Visible = true;
        }


        internal PrintDialog PrintDialog
        {
            get { return printDialog; }
        }


        /// <summary>
        /// Fills the inverter RMS and maximum current boxes. It combines stored results with a
        /// load-time-weighted RMS over the supply segments, and a user-entered segment current
        /// makes the computed values win.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateInverterCurrents()
        {
            string[,] result = null;
            HashList hashResult = null;
            float[,] calcCurrents = null;
            string[,] res = null;
            string unitParentId = string.Empty;
            Globals.ReturnType ret = ReturnType.success;
            int count = 0;
            string[,] supplyData = null;

            // The start value is lower than any real current, so the first segment that counts
            // replaces it.
            float maxCurr = -99999;
            float inverseCurr = 0;
            float inverseCurrSquare = 0;
            float sumOfLoadTime = 0;
            float inverterMaxCurr = 0;
            float invBrakingSegCurr = 0;
            float supplyCurrent = 0;

            ret = ProjectBridge.ProjectInterface.GetUnitResult(getChildId(unitId), "DimState", out result);
            // Stored currents are read only when the child's "DimState" is partly. Otherwise
            // inverseCurr and inverterMaxCurr stay 0 and the segment calculation decides.
            if (ret == Globals.ReturnType.success && result[0, 0] == State.partly.ToString())
            {
                ret = ProjectBridge.ProjectInterface.GetUnitGraphResult(getChildId(unitId), "CalcCurrents", out hashResult);
                if (ret == Globals.ReturnType.success && hashResult != null)
                {
                    calcCurrents = (float[,])hashResult["CalcCurrents"];
                }


                ret = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out result);
                // When this unit is itself partly dimensioned, its own "Irms" / "Immax" are used;
                // otherwise the child's "Irms" / "IMax" are used.
                if (result[0, 0] == State.partly.ToString())
                {
                    ret = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Irms", out res);
                    inverseCurr = float.Parse(res[0, 0]);
                    ret = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Immax", out res);
                    inverterMaxCurr = float.Parse(res[0, 0]);
                }
                else
                {
                    ret = ProjectBridge.ProjectInterface.GetUnitResult(getChildId(unitId), "Irms", out res);
                    inverseCurr = float.Parse(res[0, 0]);
                    ret = ProjectBridge.ProjectInterface.GetUnitResult(getChildId(unitId), "IMax", out res);
                    inverterMaxCurr = float.Parse(res[0, 0]);
                }
            }

            // SegmentData is read from the id reached by applying getChildId four times to unitId.
            unitParentId = getChildId(getChildId(getChildId(getChildId(unitId))));
            ret = ProjectBridge.ProjectInterface.GetUnitPar(unitParentId, "SegmentData", out supplyData);

            // On first use invSegmentData is created with one row per segment. Column 1, the user
            // current, is "0", meaning no override.
            if (invSegmentData == null && supplyData != null)
            {
                invSegmentData = new string[supplyData.GetLength(0), 6];
                for (count = 0; count < supplyData.GetLength(0); count++)
                {
                    invSegmentData[count, 1] = "0";
                }
            }
            if (ret == ReturnType.success && supplyData != null && invSegmentData != null)
            {
                // Only rows present in both arrays are used. Column 0 of supplyData weights each
                // segment, and segments whose weight is 0 are skipped.
                for (count = 0; count < supplyData.GetLength(0) && count < invSegmentData.GetLength(0); count++)
                {
                    invBrakingSegCurr = System.Convert.ToSingle(invSegmentData[count, 1]);
                    supplyCurrent = System.Convert.ToSingle(supplyData[count, 0]);
                    if (invBrakingSegCurr != 0)
                    {
                        // isUsrCurentUpdate is set by any nonzero user current, and nothing in
                        // this method clears it.
                        isUsrCurentUpdate = true;
                    }
                    if (supplyCurrent != 0)
                    {
                        if (invBrakingSegCurr == 0 && calcCurrents != null)
                        {
                            invBrakingSegCurr = calcCurrents[count, 0];
                        }
                        // The weighted RMS is the square root of the sum of I² times the weight,
                        // divided by the sum of weights. Currents 10 and 20 with weights 1 and 3
                        // give (100 + 1200) / 4 = 325, so about 18.03.
                        inverseCurrSquare += System.Convert.ToSingle(System.Math.Pow(invBrakingSegCurr, 2) * supplyCurrent);
                        sumOfLoadTime += supplyCurrent;
                        if (maxCurr < invBrakingSegCurr)
                        {
                            maxCurr = invBrakingSegCurr;
                        }
                    }
                }

            }

            // The computed RMS replaces the stored one when there is no stored value or a user
            // current was entered.
            if (inverseCurr == 0 || isUsrCurentUpdate)
            {
                inverseCurr = System.Convert.ToSingle(System.Math.Sqrt(inverseCurrSquare / sumOfLoadTime));
            }
            txtINRMSCalc.Text = System.Convert.ToString(DRAVEVIO.MCSize.Project.Module.ConvDecimals(inverseCurr, 0));
            // The stored maximum is kept only when it is nonzero and no user current was entered;
            // otherwise the largest segment current is shown.
            if (inverterMaxCurr != 0 && !isUsrCurentUpdate)
            {

                maxCurr = inverterMaxCurr;
            }
            txtINMaxCurrent.Text = System.Convert.ToString(DRAVEVIO.MCSize.Project.Module.ConvDecimals(maxCurr, 0));

            return Globals.ReturnType.success;
        }
       
        private void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {

            // The user is warned and the form closes. Unhooking exitMainApp first keeps the
            // unsaved-changes check from cancelling the close.
            MessageBox.Show(this,
                e.Exception.Message + Environment.NewLine + "Changes will be lost", "Unhandled Exception in MCSize", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            this.Closing -= new System.ComponentModel.CancelEventHandler(exitMainApp);
            this.closeAllExcel();            
            this.Close();
        }
        private void closeAllExcel()
        {
            // Only when a report has been viewed, the first EXCEL process with an empty
            // main-window title is killed, and the loop stops there.
            if (ProjectBridge.ProjectInterface.IsReportViewed)
            {
                foreach (Process ExcelProcess in Process.GetProcessesByName("EXCEL"))
                {
                    if (ExcelProcess.MainWindowTitle.Equals("") || ExcelProcess.MainWindowTitle.Length == 0)
                    {
                        ExcelProcess.Kill();
                        return;
                    }
                }
            }
        }

        internal static Control GetFocusedControl()
        {
            Control focusedControl = null;
            // To get hold of the focused control: 
            IntPtr focusedHandle = GetFocus();
            // A zero handle means nothing has focus, and null is returned.
            if (focusedHandle != IntPtr.Zero)
                // Note that if the focused Handle is not a .NET control, then this returns null. 
                focusedControl = Control.FromHandle(focusedHandle);
            return focusedControl;
        }

        /// <summary>
        /// The handle of the control that has the keyboard focus, as user32's GetFocus gives it.
        /// Mono has no user32, so the focus is followed down the active form's active controls.
        /// </summary>
        private static IntPtr GetFocus()
        {
            Control control = Form.ActiveForm;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                control = ((ContainerControl)control).ActiveControl;
            return control != null && control.Focused ? control.Handle : IntPtr.Zero;
        }
        private void updateSupplyDutyType(object sender, System.EventArgs e)
        {
            // Index 0 selects the load-profile grid. Any other index selects the Pdc duty cycle
            // and opens its dialog.
            if (cboSuppChangeProfile.SelectedIndex == 0)
            {
                setSupplyScreenForDutyType(false, false);
            }
            else
                setSupplyScreenForDutyType(true, true);
        }
        private void setSupplyScreenForDutyType(bool isManualPdc, bool openPdcForm)
        {
            string[,] loadData = null;
            float maxPower = 0;
            float minPower = 0;
            string[,] pValue = new string[1, 1];

            int loadIndex = 0;
            // loadIndex 1 shows the Pdc panel and 0 shows the profile grid. 2 means a cancelled
            // dialog with Pdc previously selected. Manual Pdc without openPdcForm goes straight to
            // 1.
            if (isManualPdc)
            {
                loadIndex = 1;
                if (openPdcForm)
                {
                    DRAVEVIO.MCSize.UI.Dialogs.InverterProfile inverterProfile = new InverterProfile(unitId);
                    DialogResult returnResult = inverterProfile.ShowDialog(this);
                    if (returnResult == DialogResult.OK)
                    {
                        loadIndex = 1; // if OK is pressed sets the load type pdc. else sets the previous value
                    }
                    else
                    {
                        // A cancelled dialog falls back to the grid unless Pdc was the previous
                        // type.
                        if (!isPrevPdc)
                        {
                            loadIndex = 0;
                        }
                        else
                        {
                            // A cancelled dialog restores the previous selection. loadIndex 2
                            // matches neither branch below, so the combo and panels stay
                            // unchanged, LoadType is written back as "1", and pdc stays the
                            // previous type.
                            loadIndex = 2; // to change the selectedindex to previously pdc.
                            pValue[0, 0] = "1";
                        }
                    }
                }
            }
            else
            {
                loadIndex = 0;
            }
            if (loadIndex == 1)
            {
                // The handler is detached while the index is set, so the change doesn't re-enter
                // updateSupplyDutyType and open the dialog again.
                cboSuppChangeProfile.SelectedIndexChanged -= new EventHandler(updateSupplyDutyType);
                cboSuppChangeProfile.SelectedIndex = 1;
                cboSuppChangeProfile.SelectedIndexChanged += new EventHandler(updateSupplyDutyType);
                isPrevPdc = true;
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadCycle", out loadData);
                // Column 1 of each LoadCycle row is a power. maxPower keeps the largest value
                // above 0, and minPower keeps the negative value of greatest magnitude. Rows 5,
                // -3, 8, -7 give max 8 and min -7; if no row is positive, max stays 0.
                for (int i = 0; i < loadData.GetLength(0); i++)
                {
                    if (float.Parse(loadData[i, 1]) > maxPower)
                    {
                        maxPower = float.Parse(loadData[i, 1]);
                    }
                    if (float.Parse(loadData[i, 1]) < 0)
                    {
                        if (Math.Abs(float.Parse(loadData[i, 1])) > Math.Abs(minPower))
                        {
                            minPower = float.Parse(loadData[i, 1]);
                        }
                    }
                }
                if (!isMetric)
                {
                    // display converted hp
                    lblPdcmax.Text = "Pdcmax [HP]";
                    lblPdcmin.Text = "Pdcmin [HP]";
                    // Dividing by 0.746 converts kW to horsepower, so 7.46 kW shows as 10 HP.
                    maxPower = maxPower / 0.746f;
                    minPower = minPower / 0.746f;
                }
                else
                {
                    lblPdcmax.Text = "Pdcmax [kW]";
                    lblPdcmin.Text = "Pdcmin [kW]";
                    //display kilowatts
                }
                txtPdcmax.Text = maxPower.ToString();
                txtPdcmin.Text = minPower.ToString();
                // The cycle time is column 0 of the last LoadCycle row, rounded with ConvDecimals
                // to 0 places.
                txtCycletime.Text = Module.ConvDecimals(loadData[loadData.GetLength(0) - 1, 0], 0).ToString();
                grdSuppData.Visible = false;
                pnlSupplyData.Visible = true;
                pValue[0, 0] = "1";
            }
            else
            {
                if (loadIndex == 0)
                {
                    cboSuppChangeProfile.SelectedIndexChanged -= new EventHandler(updateSupplyDutyType);
                    cboSuppChangeProfile.SelectedIndex = 0;
                    cboSuppChangeProfile.SelectedIndexChanged += new EventHandler(updateSupplyDutyType);
                    ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadProfile", out loadData);
                    FillgrdSuppData(loadData);
                    pValue[0, 0] = "0";
                    grdSuppData.Visible = true;
                    pnlSupplyData.Visible = false;
                }
                // isPrevPdc becomes false after the grid path (0) and stays true for a restored
                // Pdc (2).
                isPrevPdc = (loadIndex == 2);
            }
            // LoadType is always written: "1" for Pdc, including a restored Pdc, and "0" for the
            // load profile.
            ProjectBridge.ProjectInterface.SetUnitPar(unitId, "LoadType", pValue);
        }
        /// <summary>
        /// Enables disable dimensioning menu item based on state of the unit.
        /// </summary>
        /// <param name="enable"></param>
        private void EnableDimension(bool enable)
        {
            // All five dimensioning entries, in the context menu, the main menu and the
            // DimensionUnit control, are switched together.
            cnuDimension.Enabled = enable;
            cnuDimensionAll.Enabled = enable;
            mnuiDimUnit.Enabled = enable;
            mnuiDimAll.Enabled = enable;
            DimensionUnit.Enabled = enable;
        }
    }

}
