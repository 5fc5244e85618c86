/*
 * Dispatches the main window's toolbar and menu commands, chosen by an action string, to project
 * file, printing, import, dimensioning, motion-profile, graph and help operations, and holds the
 * input helpers those screens share. Most commands act on the field unitId, the node selected in
 * the tree, whose type from Utility.GetNodeType or two-letter prefix picks the branch. Parameters
 * and results come back from ProjectBridge.ProjectInterface as string[,] tables, and usually only
 * their first cell is read. A pending text edit, recorded by textChangeTracker in textChanged and
 * textBoxObject, is committed through checkTextChange before a toolbar action runs. After a
 * calculation, printErrors, DisplayUnitResults, updateToolBar and UpdateTree refresh the error
 * box, the result groups, the toolbar and the tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI
{
    /// <summary>
    /// This is the main user interface form class . All the user actions related to project window are handled in this class.
    /// </summary>
    public partial class MainApp : System.Windows.Forms.Form
    {

        /// <summary>
        /// Central command dispatcher: action is the button Tag passed on by toolBarClick, or a
        /// menu string, and a string matching no case does nothing. The gear box and mechanical
        /// unit branch calls this method again with "Dimension", so that case must work for
        /// whatever node unitId holds at the time of the call.
        /// </summary>
        internal void toolBarMainMenuHandler(string action)
        {
            // oRs starts as Success and is overwritten by each bridge call; only some cases test
            // it before going on.
            ReturnType oRs = ReturnType.Success;
            string[,] typeDesignation;
            string requiredType = string.Empty;
            string[,] dimErrors;
            string[,] dimState;
            string[,] loadTypeValue;
            string mechParId = string.Empty;
            string sExePath = "";
            string[,] unitIds = null;
            NodeType nodeType;

            switch (action)
            {
                case "New":

                    // A false answer from changesSaved cancels the new project; otherwise the
                    // selection is cleared before the interface is told the "New" state.
                    if (changesSaved() == false) { return; }
                    unitId = "";
                    appInterface.RegisterState("New");
                    break;

                case "Open":

                    // Open runs only when changesSaved returns true, and the cursor goes back to
                    // default on both paths.
                    if (changesSaved())
                    {
                        Cursor = Cursors.WaitCursor;
                        openProject();
                    }
                    Cursor = Cursors.Default;
                    break;

                case "Save":
                    saveProject();
                    break;

                case "SaveAs..":
                    // saveProject then runs with fileName "Untitled" and isSaved false, the same
                    // state as a project that has never been saved.
                    fileName = "Untitled";
                    isSaved = false;
                    saveProject();
                    break;

                // Both motor kinds share one import routine, which receives the action string to
                // tell them apart.
                case "Servo motors":
                case "Induction motors":
                    ImportUserMotors(action);
                    break;

                case "Gear heads":
                    ImportUserGears();
                    break;

                case "Print":
                    // The result of confirmUserAction is not checked, so printProject runs after
                    // it in every case.
                    confirmUserAction();
                    printProject();
                    break;

                case "Printer Setup":
                    // A new PrinterSettings and PageSettings pair is given to the page setup
                    // dialog; afterwards only the printer settings are handed on to printDialog,
                    // whatever button closed the dialog.
                    System.Drawing.Printing.PrinterSettings printSettings = new System.Drawing.Printing.PrinterSettings();
                    System.Drawing.Printing.PageSettings pageSettings = new System.Drawing.Printing.PageSettings();
                    PageSetupDialog m_printSetup = new PageSetupDialog();
                    m_printSetup.PrinterSettings = printSettings;
                    m_printSetup.PageSettings = pageSettings;

                    m_printSetup.AllowOrientation = true;
                    m_printSetup.AllowMargins = true;
                    m_printSetup.ShowDialog();
                    printDialog.PrinterSettings = printSettings;
                    break;

                case "Project Info..":
                    projectDetails();
                    break;

                case "Drive + Motor + Mechanics":
                    // The two insert commands make the same call to insertDriveMotorMech and
                    // differ only in the value written to the insertDMM field first.
                    insertDMM = false;
                    insertDriveMotorMech();
                    break;

                case "Supply+Drive+Motor+Mechanics":
                    insertDMM = true;
                    // This needs a selected tree node with a Tag; a null SelectedNode or Tag
                    // throws here.
                    string unitType = tvwDriveTree.SelectedNode.Tag.ToString();
                    insertDriveMotorMech();
                    break;

                case "ConvertToLineConverter":
                    convertToLineConverter();
                    break;

                case "Ambient Condition":
                case "Ambient":
                    displayAmbientDialog();
                    break;

                case "UserSelection":
                    // Manual selection applies only to IDs that begin with "MO", "IN" or "SU"; any
                    // other ID returns at once. unitId needs at least two characters, because
                    // Substring(0, 2) throws on a shorter string.
                    Cursor = Cursors.WaitCursor;
                    if (!unitId.Substring(0, 2).Equals("MO") && !unitId.Substring(0, 2).Equals("IN") && !unitId.Substring(0, 2).Equals("SU"))
                    {
                        return;
                    }

                    // On failure the last bridge error is shown, and the case still goes on to the
                    // required-type check.
                    oRs = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "TypeDesignation", out typeDesignation);
                    if (oRs != ReturnType.Success)
                    {
                        Cursor = Cursors.Default;
                        ProjectBridge.ShowLastError();
                    }

                    requiredType = ProjectBridge.GetRequiredType(unitId);
                    // A motor whose required type contains "Existing" gets a message instead of
                    // the selection dialog.
                    if (unitId.Substring(0, 2).Equals("MO") && requiredType.IndexOf("Existing") >= 0)
                    {
                        Cursor = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show(this, "Manual selection is not avialable for motortype" + requiredType, ProjectBridge.ProgramName, System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }

                    // After the modal selection dialog closes, the unit's own errors (scope
                    // "unit") are fetched and shown through printErrors.
                    Dialogs.UserSelection userSelection = new Dialogs.UserSelection(unitId);
                    userSelection.ShowDialog(this);
                    Cursor = Cursors.Default;
                    ProjectBridge.GetDimErrors(unitId, out dimErrors, "unit");
                    printErrors(dimErrors);
                    break;


                // Three action names dimension just the selected unit. The error box is hidden
                // first, then the node type picks the calculation.
                case "Dimension":
                case "Dimension Unit":
                case "Select Unit":
                    Cursor = Cursors.WaitCursor;
                    grpErrorInfo.Visible = false;
                    switch (Utility.GetNodeType(unitId))
                    {

                        case NodeType.Motor:
                            // Edits in the focused control are passed to updateMotorData first, so
                            // that the calculation sees the values now on screen.
                            updateMotorData(GetFocusedControl(), System.EventArgs.Empty);
                            oRs = motorObject.CalculateMotorDetails(unitId);
                            ProjectBridge.GetDimErrors(unitId, out dimErrors, "unit");

                            // Failure shows the error list, hides the motor result group and sets
                            // the toolbar for an undimensioned motor; success sets it for a
                            // dimensioned one and shows the results.
                            if (oRs != ReturnType.Success)
                            {
                                printErrors(dimErrors);
                                grpMOResult.Visible = false;
                                updateToolBar(NodeType.Motor, false);
                            }
                            else
                            {
                                updateToolBar(NodeType.Motor, true);
                                DisplayUnitResults(unitId);
                            }

                            break;

                        case NodeType.InverterUnit:
                            // Inverter data and currents are pushed before the calculation, and
                            // UpdateInverterCurrents runs again afterwards whether the calculation
                            // passed or failed.
                            updateInverterData(GetFocusedControl(), System.EventArgs.Empty);
                            UpdateInverterCurrents();

                            oRs = inverterObject.CalculateInverterDetails(unitId);
                            ProjectBridge.GetDimErrors(unitId, out dimErrors, "unit");

                            if (oRs != ReturnType.Success)
                            {
                                printErrors(dimErrors);
                                grpINRslt.Visible = false;
                                updateToolBar(DRAVEVIO.MCSize.Globals.NodeType.InverterUnit, false);
                            }
                            else
                            {
                                // The unit's SegmentData is written into the field invSegmentData
                                // just before DisplaySegmentCurrents runs.
                                oRs = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "SegmentData", out invSegmentData);
                                DisplaySegmentCurrents();
                                updateToolBar(DRAVEVIO.MCSize.Globals.NodeType.InverterUnit, true);
                                DisplayUnitResults(unitId);
                            }

                            UpdateInverterCurrents();
                            break;
                        case NodeType.SupplyUnit:
                            oRs = supplyObject.CalculateSupplyDetails(unitId);
                            ProjectBridge.GetDimErrors(unitId, out dimErrors, "unit");
                            if (oRs != ReturnType.Success)
                            {
                                printErrors(dimErrors);
                                grpSuppRslt.Visible = false;
                                updateToolBar(DRAVEVIO.MCSize.Globals.NodeType.SupplyUnit, false);
                            }
                            else
                            {
                                updateToolBar(DRAVEVIO.MCSize.Globals.NodeType.SupplyUnit, true);
                                DisplayUnitResults(unitId);
                            }
                            break;

                        case NodeType.Transformer:
                            oRs = trafoObject.CalculateTrafoDetails(unitId);
                            // Unlike the other branches, transformer errors are fetched with scope
                            // "all" rather than "unit".
                            ProjectBridge.GetDimErrors(unitId, out dimErrors, "all");
                            if (oRs != ReturnType.Success)
                            {
                                printErrors(dimErrors);
                                grpTransRslt.Visible = false;
                                updateToolBar(DRAVEVIO.MCSize.Globals.NodeType.Transformer, false);
                            }
                            else
                            {
                                DisplayUnitResults(unitId);
                                updateToolBar(DRAVEVIO.MCSize.Globals.NodeType.Transformer, true);
                            }
                            break;

                        // Gear boxes and mechanical units are not calculated here. The code walks
                        // up the tree, checks whether two ancestor levels are dimensioned and, if
                        // not, dimensions the ancestor. Example: for mechanical unit M under gear
                        // box G under X under Y, unitId becomes X. If X is "Dimensioned", Y is
                        // checked too, and isDimensioned is true only when both are.
                        case NodeType.GearBox:
                        case NodeType.MechanicalUnit:

                            // tmpId keeps the original selection so that unitId can be restored on
                            // both paths after the walk up the tree.
                            string tmpId = unitId;

                            if (Utility.GetNodeType(unitId) == NodeType.MechanicalUnit)
                            {
                                unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
                            }

                            unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);

                            ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out dimState);
                            bool isDimensioned = false;
                            // The first cell of dimState is read without a null check, so
                            // GetUnitResult must return at least one cell here.
                            if (dimState[0, 0].Equals("Dimensioned"))
                            {
                                unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
                                ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out dimState);
                                isDimensioned = dimState[0, 0].Equals("Dimensioned");
                            }

                            if (isDimensioned)
                            {
                                unitId = tmpId;
                            }
                            else
                            {
                                // The recursive "Dimension" runs on the ancestor left in unitId: X
                                // when X was not dimensioned, Y when only Y was not. That call
                                // also runs its own UpdateTree and cursor reset. unitId is then
                                // restored, and the toolbar is enabled for the original node type.
                                toolBarMainMenuHandler("Dimension");
                                unitId = tmpId;
                                if (Utility.GetNodeType(unitId) == NodeType.MechanicalUnit)
                                    updateToolBar(NodeType.MechanicalUnit, true);
                                else if (Utility.GetNodeType(unitId) == NodeType.GearBox)
                                    updateToolBar(NodeType.GearBox, true);
                            }

                            // A gear box or mechanical unit shows none of the error, motor or
                            // inverter groups, so they are hidden on both paths.
                            grpErrorInfo.Visible = false;
                            grpMOResult.Visible = false;
                            grpINRslt.Visible = false;
                            break;


                    }

                    // UpdateTree and the cursor reset run for every node type, including types
                    // that have no case above.
                    UpdateTree();
                    Cursor = Cursors.Default;
                    break;

                // Dimensions the whole subtree below unitId. Result panels are hidden for every
                // node type except a mechanical unit, and pending motor or inverter edits are
                // committed first, as in single dimensioning.
                case "Dimension All":
                case "Select All":
                    Cursor = Cursors.WaitCursor;
                    nodeType = Utility.GetNodeType(unitId);
                    if (nodeType != NodeType.MechanicalUnit)
                    {
                        hideAllResultPanels();
                    }

                    if (nodeType == NodeType.Motor)
                    {
                        updateMotorData(GetFocusedControl(), System.EventArgs.Empty);
                    }
                    else if (nodeType == NodeType.InverterUnit)
                    {
                        updateInverterData(GetFocusedControl(), System.EventArgs.Empty);
                        UpdateInverterCurrents();
                    }
                    grpErrorInfo.Visible = false;

                    // ProjAction with "Confirm" and "DimAll" does the subtree dimensioning; its
                    // return value is overwritten by the transformer step that follows.
                    oRs = ProjectBridge.ProjectInterface.ProjAction("Confirm", "DimAll", unitId, ref unitIds);

                    // The transformer with the fixed ID "TR1" is dimensioned after every
                    // "Dimension All". On failure its errors are listed, a message box appears and
                    // the transformer result group is hidden.
                    oRs = trafoObject.CalculateTrafoDetails("TR1");
                    ProjectBridge.GetDimErrors("TR1", out dimErrors, "unit");
                    if (oRs != ReturnType.Success)
                    {
                        printErrors(dimErrors);
                        System.Windows.Forms.MessageBox.Show(this, "Transformer dimension failed. No Transformer meets the requirements.", "MCSize message", System.Windows.Forms.MessageBoxButtons.OK);
                        grpTransRslt.Visible = false;
                    }

                    oRs = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out dimState);
                    // State.Dimensioned.ToString() gives the enum member name, which is compared
                    // with the first cell of the unit's DimState.
                    if (dimState[0, 0] == DRAVEVIO.MCSize.Globals.State.Dimensioned.ToString())
                    {
                        grpErrorInfo.Visible = false;
                        DisplayUnitResults(unitId);
                    }

                    // For mechanical and gear box nodes the error, motor and inverter groups stay
                    // hidden even after results are displayed.
                    if (nodeType == NodeType.MechanicalUnit || nodeType == NodeType.GearBox)
                    {
                        grpErrorInfo.Visible = false;
                        grpMOResult.Visible = false;
                        grpINRslt.Visible = false;
                    }

                    // CheckDimErrors uses the "subtree" scope here, matching the range of the
                    // DimAll action.
                    updateToolBar(Utility.GetNodeType(unitId), true);
                    UpdateTree();
                    CheckDimErrors("subtree");
                    Cursor = Cursors.Default;
                    break;


                case "ShowDetails":
                    Dialogs.DriveResult driveResult = new Dialogs.DriveResult(unitId);
                    driveResult.ShowDialog(this);
                    break;

                case "ShowGraph":
                    Dialogs.Graphs graphs;
                    // With more than one entry in selectedUnits the graph dialog is built for all
                    // of them; otherwise it is built for unitId alone.
                    if (selectedUnits.Count > 1)
                    {
                        graphs = new DRAVEVIO.MCSize.UI.Dialogs.Graphs(selectedUnits);

                    }
                    else
                    {
                        graphs = new DRAVEVIO.MCSize.UI.Dialogs.Graphs(unitId);

                    }
                    // A non-empty GetGraphError text is shown in place of the dialog, and an
                    // exception from the dialog is reported by its stack trace.
                    if (graphs.GetGraphError() != "")
                    {
                        System.Windows.Forms.MessageBox.Show(graphs.GetGraphError());
                    }
                    else
                    {
                        try
                        {
                            graphs.ShowDialog(this);
                        }
                        catch (Exception ex) { MessageBox.Show(ex.StackTrace); }
                    }
                    // cntrlKey is cleared on every path through this case.
                    cntrlKey = false;


                    break;
                case "DutyCycle":
                case "Motion Profile":
                    // For a mechanical unit the profile screen is reached through the duty type
                    // combo. Assigning the index it already has raises no SelectedIndexChanged, so
                    // the else branch makes the same setMultiformScreen call directly.
                    if (Utility.GetNodeType(unitId) == NodeType.MechanicalUnit)
                    {
                        try
                        {
                            //Same logic used in cboDutyType_SelectedIndexChanged(). To avoid repetition, call selectedindex change on combobox
                            if (cboDutyType.SelectedIndex != 1)
                                cboDutyType.SelectedIndex = 1;
                            else
                                setMultiformScreen(getChildId(unitId), true);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                        }
                    }
                    else if (Utility.GetNodeType(unitId) == NodeType.SupplyUnit)
                    {
                        try
                        {
                            // Supply units get their duty-type screen from
                            // setSupplyScreenForDutyType, and any exception is shown as a message.
                            setSupplyScreenForDutyType(true, true);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                        }
                    }
                    else if (Utility.GetNodeType(unitId) == NodeType.InverterUnit)
                    {
                        try
                        {
                            // The mechanics parameter node lies four child levels below the
                            // inverter, and each getChildId call goes down one level. If the
                            // LoadType read fails or returns null, a single cell holding "0" is
                            // used instead.
                            mechParId = getChildId(getChildId(getChildId(getChildId(unitId))));
                            oRs = ProjectBridge.ProjectInterface.GetUnitPar(mechParId, "LoadType", out loadTypeValue);
                            if (oRs != ReturnType.Success || loadTypeValue == null) { loadTypeValue = new string[1, 1]; loadTypeValue[0, 0] = "0"; }

                            Dialogs.InverterProfile inverterProfile = new Dialogs.InverterProfile(unitId);
                            inverterProfile.ShowDialog(this);

                            // After the profile dialog closes, the segment data is read again and
                            // both current displays are refreshed.
                            oRs = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "SegmentData", out invSegmentData);
                            DisplaySegmentCurrents();
                            UpdateInverterCurrents();
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                        }
                    }
                    break;

                case "NetworkCheck":
                    // The network check opens only for a unit whose DimState is "Dimensioned"; a
                    // failed read or a null result returns quietly.
                    oRs = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out dimState);
                    if (oRs != ReturnType.Success || dimState == null) { return; }
                    if (dimState[0, 0] == DRAVEVIO.MCSize.Globals.State.Dimensioned.ToString())
                    {
                        Dialogs.NetworkCheck checkNetwork = new Dialogs.NetworkCheck(unitId);
                        checkNetwork.ShowDialog();
                    }
                    break;


                case "UnitsSelected":
                    Dialogs.ListSelected unitsSelected = new Dialogs.ListSelected(unitId);
                    unitsSelected.ShowDialog();
                    break;

                case "Reports":
                    projectReports();
                    break;

                case "Options":
                    projectOptions();
                    break;

                case "About":
                    displayAboutbox();
                    break;

                case "Contents":

                    // The help file name is appended directly to GetExecutablePath, so that path
                    // must already end with a separator.
                    sExePath = GetExecutablePath();
                    sExePath = sExePath + "MCSizeHelp.chm";
                    helpProvider.HelpNamespace = sExePath;
                    Help.ShowHelp(this, sExePath);
                    break;

                case "Exit":
                    Close();
                    break;
            }
        }

        /// <summary>
        /// This function handles all the toolbar click action.
        /// </summary>
        private void toolBarClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {

            // A pending text edit is committed first, and a false result from checkTextChange
            // cancels the click. The button Tag must be non-null, because its text is the action
            // name.
            if (checkTextChange() == false) { return; }
            toolBarMainMenuHandler(e.Button.Tag.ToString());

        }

        /// <summary>
        /// Index 0 draws the speed graph in blue; any other index draws the displacement graph in
        /// green. Both take their data from the child node of unitId.
        /// </summary>
        private void cboGraphType_SelectedIndexChanged(object sender, EventArgs e)
        {
            HashList oArgs;
            Color ColorSelect;

            if ((sender as ComboBox).SelectedIndex == 0)
            {
                motionObject.GetGraphData(getChildId(unitId), "SpeedGraph", out oArgs);
                ColorSelect = System.Drawing.Color.Blue;
            }
            else
            {
                motionObject.GetGraphData(getChildId(unitId), "DisplacementGraph", out oArgs);
                ColorSelect = System.Drawing.Color.Green;
            }
            displayMotionGraph(oArgs, ColorSelect);
        }

        private void displayAboutbox()
        {
            Dialogs.About about = new Dialogs.About();
            about.ShowDialog(this);
        }

        /// <summary>
        /// Records that an edit is pending and which control made it; checkTextChange later commits
        /// it and clears the flag.
        /// </summary>
        private void textChangeTracker(object sender, System.EventArgs e)
        {
            textChanged = true;
            textBoxObject = sender;
        }

        private void MainApp_Click(object sender, System.EventArgs e)
        {
            // Clicking the form commits any pending edit, and the validity result is ignored.
            checkTextChange();
        }

        /// <summary>
        /// Filters keys for numeric text boxes: control keys and digits pass, one decimal separator
        /// of the current culture passes, and one '-' passes where IsNegativeAllowed allows it.
        /// Example: with "." as separator and text "12.5", another "." is swallowed. char.Parse
        /// needs the culture's separator to be a single character.
        /// </summary>
        private void validateKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            string sDecimalSeparator;
            sDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            char decimalSeparator = char.Parse(sDecimalSeparator);
            bool decimalCheck = false;
            bool manipuCheck = false;
            // firstTime is set to true on every key press, whether the key is accepted or not.
            firstTime = true;
            if (e.KeyChar == decimalSeparator)
            {
                if ((sender as TextBox).Text.IndexOf(decimalSeparator) >= 0)
                {
                    decimalCheck = false;
                }
                else
                {
                    decimalCheck = true;
                }
            }
            else if (e.KeyChar == '\r')
            {
                // Enter is a control character and the final filter would let it through, so this
                // is the line that suppresses it.
                e.Handled = true;
            }

            // The minus sign is accepted only while the text holds no '-' yet; where the caret
            // stands is not checked.
            if ((e.KeyChar == '-') && IsNegativeAllowed(sender) && (sender as TextBox).Text.IndexOf("-") < 0)
            {
                manipuCheck = true;
            }

            // Any key that is not a control key, not a digit and not an approved separator or
            // minus sign is marked handled, so it never reaches the box.
            if (!(char.IsControl(e.KeyChar) || (char.IsDigit(e.KeyChar)) || decimalCheck || manipuCheck))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Returns whether a negative value may be entered in the given text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool IsNegativeAllowed(object sender)
        {
            // Exactly five boxes allow a minus sign. txtMovDist is the exception: it refuses one
            // while the mechanics type is "Winder" or "Unwinder". cboMechanics must have a
            // selected item whenever the sender is txtMovDist.
            TextBox objTxtBox = sender as TextBox;

            if (objTxtBox == txtMovDist)
            {
                if (cboMechanics.SelectedItem.ToString() == "Winder" ||
                    cboMechanics.SelectedItem.ToString() == "Unwinder")
                {
                    return false;
                }
            }

            if (objTxtBox == txtMovDist || objTxtBox == txtMOMaxTrqInp3 || objTxtBox == txtMOMaxTrqInp2
                || objTxtBox == txtMOMaxSpdInp4 || objTxtBox == txtMOMaxSpdInp3)
            {
                return true;
            }
            return false;
        }

        private void toggleAngularUnits()
        {
            // Mechanics indices 1 and 5 get the rotational unit list. Every other index gets the
            // metric or imperial linear list and hides the combo; the rotational branch leaves
            // Visible unchanged.
            int linearIndex = cboMechanics.SelectedIndex;

            if (linearIndex == 1 || linearIndex == 5)
            {
                cboMNUnitType.Items.Clear();
                cboMNUnitType.Items.AddRange(new object[] { "Rotational angle[deg]", "Number of Revolutions", "Top speed [rpm]" });
            }
            else
            {
                cboMNUnitType.Items.Clear();
                if (isMetric)
                {
                    cboMNUnitType.Items.AddRange(new object[] { "Movement distance [m]", "Top speed [m/s]" });
                }
                else
                {
                    cboMNUnitType.Items.AddRange(new object[] { "Movement distance [ft]", "Top speed [ft/s]" });
                }
                cboMNUnitType.Visible = false;
            }

            // FindStringExact returns -1 when the label text matches no item, and setting
            // SelectedIndex to -1 clears the selection.
            cboMNUnitType.SelectedIndex = cboMNUnitType.FindStringExact(lblMNMovDist.Text);
        }

        /// <summary>
        /// Sets the axis labels of the motion graph for the selected graph type and distance unit.
        /// </summary>
        private void setGraphLabels()
        {
            // In single-form mode the y-axis label depends on the graph index and
            // distanceUnitType, and the method returns after that. In multiform mode rotating
            // mechanics get rad units, and other mechanics get m or ft. A graph index other than 0
            // or 1 leaves the labels unchanged.
            if (isMultiform == false)
            {
                switch (cboGraphType.SelectedIndex)
                {
                    case 0:
                        switch (distanceUnitType)
                        {
                            case DistanceUnitType.RotationalAngle:
                                motionGraph.AxisLabels("Time [s]", "Speed [deg/s]");
                                break;

                            case DistanceUnitType.NumberOfRevolutions:
                                motionGraph.AxisLabels("Time [s]", "Speed [rev/s]");
                                break;

                            case DistanceUnitType.MovementDistanceMeter:
                            case DistanceUnitType.TopSpeedMeterPerSecond:
                                if (isMetric)
                                    motionGraph.AxisLabels("Time [s]", "Speed [m/s]");
                                else
                                    motionGraph.AxisLabels("Time [s]", "Speed [ft/s]");
                                break;

                            case DistanceUnitType.TopSpeedRpm:
                                motionGraph.AxisLabels("Time [s]", "Speed [rpm]");
                                break;
                        }
                        return;
                    case 1:
                        switch (distanceUnitType)
                        {
                            case DistanceUnitType.RotationalAngle:
                                motionGraph.AxisLabels("Time [s]", "Displcaement [deg]");
                                break;
                            case DistanceUnitType.NumberOfRevolutions:
                                motionGraph.AxisLabels("Time [s]", "Displcaement [rev]");
                                break;
                            case DistanceUnitType.MovementDistanceMeter:
                            case DistanceUnitType.TopSpeedMeterPerSecond:
                                if (isMetric)
                                    motionGraph.AxisLabels("Time [s]", "Displcaement [m]");
                                else
                                    motionGraph.AxisLabels("Time [s]", "Displcaement [ft]");
                                break;

                            case DistanceUnitType.TopSpeedRpm:
                                motionGraph.AxisLabels("Time [s]", "Displcaement [rotations]");
                                break;
                        }
                        return;
                    default:
                        return;
                }
            }
            // Only multiform mode reaches this point, because every path of the single-form switch
            // returns.
            if (isRotatingMechanics)
            {
                switch (cboGraphType.SelectedIndex)
                {
                    case 0:
                        motionGraph.AxisLabels("Time [s]", "Speed [rad/s]");
                        break;

                    case 1:
                        motionGraph.AxisLabels("Time [s]", "Displcaement [rad]");
                        break;

                    default:
                        return;
                }
            }
            else
            {
                switch (cboGraphType.SelectedIndex)
                {

                    case 0:
                        if (isMetric)
                            motionGraph.AxisLabels("Time [s]", "Speed [m/s]");
                        else
                            motionGraph.AxisLabels("Time [s]", "Speed [ft/s]");
                        break;
                    case 1:
                        if (isMetric)
                            motionGraph.AxisLabels("Time [s]", "Displcaement [m]");
                        else
                            motionGraph.AxisLabels("Time [s]", "Displcaement [ft]");
                        break;
                    default:
                        return;
                }

            }
        }

        /// <summary>
        /// Each error type shows an OK/Cancel box with its own icon. OK gives Success; Cancel, or
        /// an ErrorType with no case, gives Failure.
        /// </summary>
        private static ReturnType iFace_ShowMsgBox(string prompt, string title, ErrorType errType)
        {
            switch (errType)
            {
                case ErrorType.Info:
                    if (System.Windows.Forms.MessageBox.Show(prompt, title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
                        return ReturnType.Success;
                    break;
                case ErrorType.Error:
                    if (System.Windows.Forms.MessageBox.Show(prompt, title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.OK)
                        return ReturnType.Success;
                    break;
                case ErrorType.Warning:
                    if (System.Windows.Forms.MessageBox.Show(prompt, title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                        return ReturnType.Success;
                    break;
                case ErrorType.Okay:
                    if (System.Windows.Forms.MessageBox.Show(prompt, title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.None) == System.Windows.Forms.DialogResult.OK)
                        return ReturnType.Success;
                    break;
                case ErrorType.Question:
                    if (System.Windows.Forms.MessageBox.Show(prompt, title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                        return ReturnType.Success;
                    break;
            }
            return ReturnType.Failure;
        }

        /// <summary>
        /// Joins every cell row by row, with "\r\n" after each one. Example: a 2x1 table {"E1";
        /// "E2"} becomes "E1\r\nE2\r\n" and the box is shown. A null or empty table hides the box.
        /// A single empty cell gives only "\r\n", which leaves the label blank and the box
        /// visibility unchanged.
        /// </summary>
        private void printErrors(string[,] errorArray)
        {
            int lineCount;
            string resultInfo = string.Empty;
            lblErrorInfo.Text = "";

            if (errorArray != null && errorArray.GetLength(0) > 0)
            {
                for (lineCount = 0; lineCount < errorArray.GetLength(0); lineCount++)
                {
                    for (int charCount = 0; charCount < errorArray.GetLength(1); charCount++)
                    {
                        resultInfo = resultInfo + errorArray[lineCount, charCount] + "\r\n";


                    }
                }

                if (!resultInfo.Equals(string.Empty) && resultInfo != "\r\n")
                {
                    grpErrorInfo.Visible = true;
                    lblErrorInfo.Text = resultInfo;
                }
            }
            else
            {
                grpErrorInfo.Visible = false;
            }
        }

        private void GetEnumTable(string unitId, string tableName, out string[,] outData)
        {
            // Fills outData directly from the bridge's enum list for the unit and table name.
            ProjectBridge.ProjectInterface.GetEnumList(unitId, tableName, out outData);
        }

        /// <summary>
        /// This function returns the child ID of a particular parent node.
        /// </summary>
        /// <param name="parentId">Parent Node ID</param>
        private string getChildId(string parentId)
        {
            // Delegates to the bridge, which resolves the child of parentId.
            return ProjectBridge.ProjectInterface.GetChildID(parentId);
        }

        ///<summary>		
        ///This function returns the recent ID of a particular father node.		
        ///</summary>		
        ///<param name="fatherId">Father Node ID</param>
        private string getRecentId(string fatherId)
        {
            // Delegates to the bridge, which resolves the recent ID under fatherId.
            return ProjectBridge.ProjectInterface.GetRecentId(fatherId);
        }

        private void dimensionChildNodes(string unitId)
        {
            // Runs the matching calculation for motor, gear box, mechanical unit and motion nodes;
            // the return values are discarded, and other node types do nothing.
            switch (Utility.GetNodeType(unitId))
            {
                case NodeType.Motor:
                    motorObject.CalculateMotorDetails(unitId);

                    break;
                case NodeType.GearBox:
                    reductionObject.CalculateReductionDetails(unitId);
                    break;
                case NodeType.MechanicalUnit:
                    mechanicsObject.CalculateMechanicsDetails(unitId);
                    break;
                case NodeType.Motion:
                    motionObject.CalculateMotionDetails(unitId);
                    break;

            }
        }

        private ReturnType validateMotionResult()
        {
            // float.Parse uses the current culture and throws if a box holds no number. Example:
            // accel 0.5, decel 0.5 and movement 0.8 give 0.8 < 1.0, so an error is reported.
            float accelTimeValue = float.Parse(txtMNResAccelTime.Text);
            float decelTimeValue = float.Parse(txtMNResDecelTime.Text);
            float mvTimeValue = float.Parse(txtMveTime.Text);

            if (mvTimeValue < accelTimeValue + decelTimeValue)
            {
                System.Windows.Forms.MessageBox.Show("Movement time cannot be less than accelration time + deceleration time");
                return ReturnType.Error;
            }
            return ReturnType.Success;
        }

        private bool checkTextChange()
        {
            // The pending edit is committed at most once, and the flag is cleared afterwards. The
            // return value is the field isUpdateValid, not a result of this call.
            if (textChanged)
            {
                updateModifiedData(textBoxObject, System.EventArgs.Empty);
                textChanged = false;
            }

            return isUpdateValid;
        }

        /// <summary>
        /// Returns the distance value, label and combo box selection for a distance unit type.
        /// </summary>
        private void getDistanceValueLabel(DistanceUnitType unitType, string label,
                                        string Value, out string distValue, out string distLabel, out object selectedItem)
        {
            // distValue is always the given Value, and selectedItem always equals distLabel. The
            // first test uses the parameter unitType; the later tests use the field
            // distanceUnitType. In the top-speed branch the incoming label is replaced by "Top
            // Speed [m/s]" before conversion, so an imperial project gets "Top Speed [ft/s]". The
            // final else covers TopSpeedRpm and any other value.
            distLabel = null;
            distValue = null;
            selectedItem = null;

            if (unitType == DistanceUnitType.MovementDistanceMeter)
            {
                if (isMetric == false)
                    distLabel = label.Replace("[m]", "[ft]");
                else
                    distLabel = label.Replace("[ft]", "[m]");
                distValue = Value;
                selectedItem = distLabel;
            }
            else if (distanceUnitType == DistanceUnitType.TopSpeedMeterPerSecond)
            {
                label = "Top Speed [m/s]";
                if (isMetric == false)
                    distLabel = label.Replace("[m/s]", "[ft/s]");
                else
                    distLabel = label.Replace("[ft/s]", "[m/s]");
                distValue = Value;
                selectedItem = distLabel;
            }
            else if (distanceUnitType == DistanceUnitType.RotationalAngle)
            {
                distLabel = "Rotational angle[deg]";
                distValue = Value;
                selectedItem = "Rotational angle[deg]";
            }
            else if (distanceUnitType == DistanceUnitType.NumberOfRevolutions)
            {
                distLabel = "Number of Revolutions";
                distValue = Value;
                selectedItem = "Number of Revolutions";
            }
            else
            {
                distLabel = "Top speed [rpm]";
                distValue = Value;
                selectedItem = "Top speed [rpm]";
            }
        }

        private string getDistanceTextFromEnum()
        {
            // An enum value with no case leaves the text empty.
            string selectedText = string.Empty;
            string actualDist = string.Empty;
            switch (distanceUnitType)
            {
                case DistanceUnitType.MovementDistanceMeter:
                    actualDist = "Movement distance[m]";
                    break;

                case DistanceUnitType.TopSpeedMeterPerSecond:
                    actualDist = "Top speed [m/s]";
                    break;

                case DistanceUnitType.RotationalAngle:
                    actualDist = "Rotational angle[deg]";
                    break;

                case DistanceUnitType.NumberOfRevolutions:
                    actualDist = "Number of Revolutions";
                    break;

                case DistanceUnitType.TopSpeedRpm:
                    actualDist = "Top speed [rpm]";
                    break;
            }

            if (isMetric == false)
            {
                // Replacing "[m" turns "[m]" into "[ft]" and "[m/s]" into "[ft/s]"; the deg,
                // revolution and rpm labels contain no "[m" and stay as they are.
                selectedText = actualDist.Replace("[m", "[ft");
            }
            else
            {
                selectedText = actualDist;
            }
            return selectedText;
        }

        private void GridTextboxUpdate(object sender, string paramName, string paramValue)
        {
            ReturnType oRs = ReturnType.Success;
            string[,] dimState = null;
            string[,] treeLabels = null;
            // The bridge takes parameters as tables, so the single value is placed in a 1x1 array.
            string[,] paramData = new string[1, 1];
            paramData[0, 0] = paramValue;

            oRs = ProjectBridge.ProjectInterface.SetUnitPar(unitId, paramName, paramData);
            // On Success or Warning the method returns without resetting anything. The tree is
            // refreshed only when "Name" changed, the "Treelabels" setting of "GL0" is "1" and the
            // unit is dimensioned. A failed or null read of either table also returns early.
            switch (oRs)
            {
                case ReturnType.Success:
                case ReturnType.Warning:
                    oRs = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out dimState);
                    if (oRs != ReturnType.Success || dimState == null) { return; }

                    oRs = ProjectBridge.ProjectInterface.GetUnitPar("GL0", "Treelabels", out treeLabels);
                    if (oRs != ReturnType.Success || treeLabels == null) { return; }

                    if (paramName == "Name" && treeLabels[0, 0] == "1" && dimState[0, 0] == DRAVEVIO.MCSize.Globals.State.Dimensioned.ToString())
                    {
                        UpdateTree();
                    }
                    return;
            }

            // Any other result is passed to resetUpdatedValue with the control, and afterwards
            // isUpdateValid is set to true, so the next checkTextChange returns true.
            resetUpdatedValue(oRs, unitId, sender, paramName);
            isUpdateValid = true;
        }
    }
}
