/*
 * Passes a value the user edits on the main form to the project layer, then shows the recalculated
 * results. updateModifiedData reads the parameter name from the sending control's Tag and the new
 * value from its text or selected index. It sends them to the update object for the selected
 * unit's node type. If the project rejects the value, resetUpdatedValue restores the stored one.
 * Motion and mechanics edits also move the shared field unitId to the child motion node and back,
 * and change the field flags isMultiform, isValueUpdate and distanceUnitType, which
 * DisplayUnitResults and displayMotionResults read later. confirmUserAction and ReCalculation
 * confirm and recalculate dimensioning, and UpdateAmbientBar fills the status bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.XPath;

using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Dialogs;


namespace DRAVEVIO.MCSize.UI
{
	/// <summary>
	/// Main form of the application. This is usually fired during application startup.
	/// </summary>
	public partial class MainApp : System.Windows.Forms.Form
	{
        #region Methods

        /// <summary>
        /// This method passes a value changed by the user in a UI control to the Project layer.
        /// </summary>
        private void updateModifiedData(object sender, EventArgs e)
        {
            // Every edit first marks the project unsaved and the update valid; resetUpdatedValue
            // sets isUpdateValid back to false when the project rejects the value, so callers can
            // read the outcome afterwards.
            isSaved = false;
            isUpdateValid = true;
            string tagName = String.Empty;
            string controlName = String.Empty;
            // One-cell array, because UpdateRequirements and SetUnitPar take values as a 2-D
            // string grid; if the control has no Tag, the cell stays null and tagName stays empty.
            string[,] valueArr = new string[1, 1];
            string[,] resultData = new string[1, 1];
            ReturnType errorCode = ReturnType.Success;
            string[,] paramResults = new string[1, 1];
            string[,] units = new string[1, 1];

            // Runs before the control is inspected, so the title is updated even for events that
            // return early below.
            setFormTitle(fileName, true);

            // The node type of the currently selected unit decides which update object gets the
            // value; it is read once, before the field unitId can be changed further down.
            Globals.NodeType nodeType = Globals.Utility.GetNodeType(unitId);

            // Identify the UI control that raised the event, to get the tag name and new value.
            if (sender is TextBox)
            {
                TextBox currentTextbox = sender as TextBox;
                // Only edits typed by the user, or set by code that marks them Modified (the inertia
                // calculator, a catalogue gearhead), are passed on; other text set by code leaves
                // Modified false, so no feedback loop starts here.
                if (!currentTextbox.Modified)
                {
                    return;
                }
                // The Tag carries the project parameter name; a textbox without one still reaches
                // the node switch, but with an empty name and a null value.
                if (currentTextbox.Tag != null)
                {
                    tagName = currentTextbox.Tag.ToString();
                    controlName = currentTextbox.Name;
                    // An emptied box is stored as "0", so the project always receives a number
                    // rather than an empty string.
                    if (currentTextbox.Text.Length == 0)
                    {
                        currentTextbox.Text = "0";
                    }
                    valueArr[0, 0] = currentTextbox.Text;
                }
            }
            else if (sender is ComboBox)
            {
                if ((sender as ComboBox).Tag != null)
                {
                    ComboBox currentCombo = sender as ComboBox;
                    tagName = currentCombo.Tag.ToString();
                    controlName = currentCombo.Name;
                    // A combo box sends its selected index, not the item text; picking the third
                    // entry sends "2", and no selection sends "-1".
                    valueArr[0, 0] = currentCombo.SelectedIndex.ToString();
                }

                // For a mechanics node, a change of the required type switches the angular units
                // on screen before the project is updated.
                if (nodeType == Globals.NodeType.GenMechanics && tagName.Equals("RequiredType"))
                {
                    toggleAngularUnits();
                }

                // The auxiliary voltage combo also gates dimensioning: its item is converted to an
                // unsigned number, and a failed conversion leaves 0.
                if ((sender as ComboBox) == cboSecVolt)
                {
                    uint updatedAuxVoltage = 0;
                    try
                    {
                        updatedAuxVoltage = Convert.ToUInt32(cboSecVolt.SelectedItem);
                    }
                    catch { }
                    // check if updated voltage is within the limits for dimensioning
                    EnableDimension((updatedAuxVoltage > 199) ? true : false);
                }
            }
            else if (sender is InertiaProvider)
            {
                // The inertia control is handled like a textbox, but without the Modified check,
                // so every event from it is passed on.
                InertiaProvider currentIP = sender as InertiaProvider;
                tagName = currentIP.Tag.ToString();
                controlName = currentIP.Name;
                if (currentIP.Text.Length == 0)
                {
                    currentIP.Text = "0";
                }
                valueArr[0, 0] = currentIP.Text;
            }

            // based on the unit type call the corresponding update methods 
            switch (nodeType)
            {
                // Success and Information both accept the value; any other code restores the
                // control from the project. In the transformer branch the last error is also
                // shown.
                case Globals.NodeType.Transformer:
                    errorCode = trafoObject.UpdateRequirements(unitId, tagName, valueArr);
                    switch (errorCode)
                    {
                        case ReturnType.Success:
                            break;

                        case ReturnType.Information:
                            break;

                        default:
                            resetUpdatedValue(errorCode, unitId, sender, tagName);
                            ProjectBridge.ShowLastError();
                            break;
                    }
                    break;

                // The supply, inverter and motor branches follow the same pattern but only restore
                // the control, without showing the last error here.
                case Globals.NodeType.Supply:
                    errorCode = supplyObject.UpdateRequirements(unitId, tagName, valueArr);
                    switch (errorCode)
                    {
                        case ReturnType.Success:
                            break;

                        case ReturnType.Information:
                            break;

                        default:
                            resetUpdatedValue(errorCode, unitId, sender, tagName);
                            break;
                    }
                    break;

                case Globals.NodeType.Inverter:
                    errorCode = inverterObject.UpdateRequirements(unitId, tagName, valueArr);
                    switch (errorCode)
                    {
                        case ReturnType.Success:
                            break;

                        case ReturnType.Information:
                            break;

                        default:
                            resetUpdatedValue(errorCode, unitId, sender, tagName);
                            break;
                    }
                    break;

                case Globals.NodeType.Motor:
                    errorCode = motorObject.UpdateRequirements(unitId, tagName, valueArr);
                    switch (errorCode)
                    {
                        case ReturnType.Success:
                            break;

                        case ReturnType.Information:
                            break;

                        default:
                            resetUpdatedValue(errorCode, unitId, sender, tagName);
                            break;
                    }
                    break;

                case Globals.NodeType.Reduction:
                    // isValueUpdate is true only for the duration of the reduction update, and
                    // only for tags other than the three stage required-type selectors; the form
                    // itself is passed so the reduction object can work on its controls.
                    if (!tagName.Equals("R1RequiredType") && !tagName.Equals("R2RequiredType") && !tagName.Equals("R3RequiredType"))
                    {
                        isValueUpdate = true;
                    }
                    errorCode = reductionObject.UpdateRequirements(this, unitId, tagName, valueArr);
                    // Cleared right after the call returns, so the flag does not stay set for
                    // later edits.
                    isValueUpdate = false;
                    switch (errorCode)
                    {
                        case ReturnType.Success:
                            break;

                        case ReturnType.Information:
                            break;

                        default:
                            resetUpdatedValue(errorCode, unitId, sender, tagName);
                            break;
                    }
                    break;

                // Motion and mechanics edits share one branch. The selected unit is kept in
                // motionUnitId because the field unitId is moved to the child motion node further
                // down and must be restored afterwards.
                case Globals.NodeType.Motion:
                case Globals.NodeType.GenMechanics:
                    string motionUnitId = unitId;
                    childId = ProjectBridge.ProjectInterface.GetChildID(unitId);
                    // The stored load type is read before the new one is written below, so the old
                    // duty type can be compared with the new selection.
                    if ((sender as ComboBox) == cboDutyType)
                    {
                        ProjectBridge.ProjectInterface.GetUnitPar(childId, "LoadType", out dutyTypeArr);
                    }
                    // Controls tagged "Motion" edit the child motion node; every other tag is a
                    // mechanics parameter handled in the else branch.
                    if (tagName.Equals("Motion"))
                    {
                        // An S-curve result of "1" shows the dynamic power fields. Any other
                        // value, or a failed read, hides them.
                        errorCode = ProjectBridge.ProjectInterface.GetUnitResult(childId, "SCurve", out resultData);
                        if (errorCode == ReturnType.Success && resultData[0, 0].Equals("1"))
                        {
                            toggleMotionResult(cboProfileType.SelectedIndex, true);
                        }
                        else
                        {
                            toggleMotionResult(cboProfileType.SelectedIndex, false);
                        }
                        // All motion controls share the tag "Motion", so the control name chooses
                        // the project parameter. Each case also renames tagName to that parameter,
                        // so that resetUpdatedValue reads back the right value if the write fails.
                        switch (controlName)
                        {
                            case "cboDutyType":
                                errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "LoadType", valueArr);
                                tagName = "LoadType";
                                // Index 0 is simple cyclic duty; any other index switches the
                                // screen to multiform mode.
                                if (cboDutyType.SelectedIndex == 0)
                                {
                                    isMultiFormUpdate = false;
                                    // Defaults are reapplied and the motion details reread only
                                    // when the stored load type was "1". They are skipped while
                                    // setMultiformScreen sets the combo back to 0, so that this
                                    // reset does not wipe the user's values.
                                    if (dutyTypeArr[0, 0].Equals("1") && !resetMultiForm)
                                    {
                                        setDefaultValues();
                                        motionObject.ReadMotionDetails(childId, this);
                                    }
                                    setMotionScreenForDutyType(true);
                                    isMultiform = false;
                                }
                                else
                                {
                                    isMultiform = true;
                                    // When isFillCombo is set, the flag is consumed and only the
                                    // simple-motion controls are disabled. The overload dialog is
                                    // not opened, and the rest of the update is skipped.
                                    if (isFillCombo)
                                    {
                                        setMotionScreenForDutyType(false);
                                        isFillCombo = false;
                                        return;
                                    }
                                    // Opens the overload dialog; the return skips the code below
                                    // because setMultiformScreen recalculates and displays results
                                    // on its own.
                                    setMultiformScreen(childId, isMultiFormUpdate);
                                    return;
                                }
                                break;

                            case "cboProfileType":
                                errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "ProfileType", valueArr);
                                tagName = "ProfileType";
                                break;

                            case "cboAccelType":
                                errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "AccelType", valueArr);
                                tagName = "AccelType";
                                break;

                            // Only renames the tag; nothing is written here, so errorCode still
                            // holds the result of the S-curve read above when it is checked below.
                            case "cboMNUnitCylRT":
                                tagName = "DistanceUnit";
                                break;

                            case "txtMovDist":
                                errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementDistance", valueArr);
                                tagName = "MovementDistance";
                                break;

                            case "txtMveTime":
                                // With profile type index 3, the movement time is stored only
                                // after validateMotionResult succeeds. On failure the text is
                                // selected and focused, and the method returns without storing or
                                // recalculating.
                                if (cboProfileType.SelectedIndex != 3)
                                {
                                    errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementTime", valueArr);
                                    tagName = "MovementTime";
                                }
                                else
                                {
                                    errorCode = validateMotionResult();
                                    if (errorCode == ReturnType.Success)
                                    {
                                        errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "MovementTime", valueArr);
                                        tagName = "MovementTime";
                                    }
                                    else
                                    {
                                        txtMveTime.SelectAll();
                                        txtMveTime.Focus();
                                        return;
                                    }
                                }
                                break;

                            case "txtDwellTime":
                                errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "DwellTime", valueArr);
                                tagName = "DwellTime";
                                break;

                            case "txtMNResAccelTime":
                                // Acceleration and deceleration times are validated the same way
                                // before they are written. A rejected value keeps focus in its box
                                // and ends the update.
                                errorCode = validateMotionResult();
                                if (errorCode == ReturnType.Success)
                                {
                                    errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "AccelerationTime", valueArr);
                                    tagName = "AccelerationTime";
                                }
                                else
                                {
                                    txtMNResAccelTime.SelectAll();
                                    txtMNResAccelTime.Focus();
                                    return;
                                }
                                break;

                            case "txtMNResDecelTime":
                                errorCode = validateMotionResult();
                                if (errorCode == ReturnType.Success)
                                {
                                    errorCode = ProjectBridge.ProjectInterface.SetUnitPar(childId, "DecelerationTime", valueArr);
                                    tagName = "DecelerationTime";
                                }
                                else
                                {
                                    txtMNResDecelTime.SelectAll();
                                    txtMNResDecelTime.Focus();
                                    return;
                                }
                                break;

                            default:
                                break;
                        }
                        // Here even an Information code shows the last error, but only codes other
                        // than Success and Information restore the control, using the child node
                        // and the renamed tag.
                        if (errorCode != ReturnType.Success)
                        {
                            ProjectBridge.ShowLastError();
                        }
                        switch (errorCode)
                        {
                            case ReturnType.Success:
                                break;

                            case ReturnType.Information:
                                break;

                            default:
                                resetUpdatedValue(errorCode, childId, sender, tagName);
                                break;
                        }

                        // In simple mode the motion requirements are rebuilt from the current
                        // controls. float.Parse uses the current culture and throws on text that
                        // is not a number.
                        if (!isMultiform)
                        {
                            Globals.MotionRequirements motionData = new Globals.MotionRequirements();
                            motionData.MotionCurveType = (Globals.CurveType)cboAccelType.SelectedIndex;
                            motionData.MotionLoadType = (Globals.LoadType)cboDutyType.SelectedIndex;
                            motionData.MotionProfileType = (Globals.ProfileType)cboProfileType.SelectedIndex;
                            motionData.MovementDistance = float.Parse(txtMovDist.Text);
                            motionData.MovementDwellTime = float.Parse(txtDwellTime.Text);
                            motionData.MovementTime = float.Parse(txtMveTime.Text);
                            // The field unitId is pointed at the motion node while its results are
                            // computed and displayed, then set back to the mechanics node below.
                            unitId = childId;
                            // With the maximum-speed profile, the four result boxes also act as
                            // inputs and are passed in this order: acceleration time, deceleration
                            // time, acceleration, deceleration.
                            if (motionData.MotionProfileType == Globals.ProfileType.ProfTypeMaxSpeed)
                            {
                                float[] motionResults = new float[4];
                                motionResults[0] = float.Parse(txtMNResAccelTime.Text);
                                motionResults[1] = float.Parse(txtMNResDecelTime.Text);
                                motionResults[2] = float.Parse(txtMNResAccel.Text);
                                motionResults[3] = float.Parse(txtMNResDecel.Text);
                                errorCode = motionObject.UpdateDetails(motionData, motionResults, isMetric);
                                DisplayUnitResults(childId);
                            }
                            else
                            {
                                motionObject.UpdateDetails(motionData, isMetric);
                                DisplayUnitResults(childId);
                            }
                        }
                        unitId = motionUnitId;
                        // After any motion change the parent mechanics node is recalculated and
                        // redisplayed, so its results follow the new motion.
                        mechanicsObject.CalculateMechanicsDetails(unitId);
                        DisplayUnitResults(unitId);
                    }
                    else
                    {
                        // Mechanics parameters other than the required type are flagged as plain
                        // value updates while mechanicsObject handles them.
                        if (!tagName.Equals("RequiredType"))
                        {
                            isValueUpdate = true;
                        }
                        else
                        {
                            // units holds the required type stored before this change, because the
                            // new value is only written by UpdateRequirements further down. "1"
                            // and "5" mark rotating mechanics.
                            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out units);
                            // Defaults are reset only when the type crosses between rotating and
                            // non-rotating, and never in multiform mode. For example, stored "2"
                            // with new "5" resets them, while "1" to "5" does not.
                            if (valueArr[0, 0] == "1" || valueArr[0, 0] == "5")
                            {
                                isRotatingMechanics = true;
                                if (!units[0, 0].Equals("1") && !units[0, 0].Equals("5") && !isMultiform)
                                {
                                    setDefaultValues();
                                }
                            }
                            else
                            {
                                isRotatingMechanics = false;
                                if (units[0, 0].Equals("1") || units[0, 0].Equals("5"))
                                {
                                    if (!isMultiform)
                                    {
                                        setDefaultValues();
                                    }
                                }
                            }
                            // Types "7" and "8" allow only simple cyclic duty. Leaving them
                            // restores both duty entries, and entering them keeps one entry and
                            // selects it. Clearing the items also clears the selection, so after a
                            // restore no duty entry is selected.
                            if (units[0, 0].Equals("8") || units[0, 0].Equals("7"))
                            {
                                if (!valueArr[0, 0].Equals("8") && !valueArr[0, 0].Equals("7"))
                                {
                                    cboDutyType.Items.Clear();
                                    cboDutyType.Items.AddRange(new object[] { "Simple cyclic", "Multiform cyclic" });
                                }
                            }
                            else
                            {
                                if (valueArr[0, 0].Equals("8") || valueArr[0, 0].Equals("7"))
                                {
                                    cboDutyType.Items.Clear();
                                    cboDutyType.Items.AddRange(new object[] { "Simple cyclic" });
                                    cboDutyType.SelectedIndex = 0;
                                }
                            }
                        }
                        Globals.MotionRequirements motionData = new Globals.MotionRequirements();
                        // The distance unit is recomputed only when the required type changes, the
                        // second duty entry is not selected and the screen is not in multiform
                        // mode.
                        if (cboDutyType.SelectedIndex != 1 && tagName.Equals("RequiredType") && !isMultiform)
                        {
                            motionData.MotionCurveType = (Globals.CurveType)cboAccelType.SelectedIndex;
                            motionData.MotionLoadType = (Globals.LoadType)cboDutyType.SelectedIndex;
                            motionData.MotionProfileType = (Globals.ProfileType)cboProfileType.SelectedIndex;
                            motionData.MovementDistance = float.Parse(txtMovDist.Text);
                            motionData.MovementDwellTime = float.Parse(txtDwellTime.Text);
                            motionData.MovementTime = float.Parse(txtMveTime.Text);
                            float[] motionResults = new float[4];
                            motionResults[0] = float.Parse(txtMNResAccelTime.Text);
                            motionResults[1] = float.Parse(txtMNResDecelTime.Text);
                            motionResults[2] = float.Parse(txtMNResAccel.Text);
                            motionResults[3] = float.Parse(txtMNResDecel.Text);
                            // Traced cases: rotating with Millimeter or Inch gives "2";
                            // non-rotating with any other unit gives "0"; rotating with Radian
                            // gives "2", with Revolution "3", and otherwise "4"; non-rotating with
                            // Inch gives "1"; non-rotating with Millimeter gives "0".
                            if ((distanceUnitType == Globals.DistanceUnitType.Millimeter || distanceUnitType == Globals.DistanceUnitType.Inch) && isRotatingMechanics)
                            {
                                paramResults[0, 0] = "2";
                            }
                            else if (!isRotatingMechanics && (distanceUnitType != Globals.DistanceUnitType.Millimeter && distanceUnitType != Globals.DistanceUnitType.Inch))
                            {
                                paramResults[0, 0] = "0";
                            }
                            else if (distanceUnitType != Globals.DistanceUnitType.Millimeter && isRotatingMechanics)
                            {
                                if (distanceUnitType == Globals.DistanceUnitType.Radian)
                                {
                                    paramResults[0, 0] = "2";
                                }
                                else if (distanceUnitType == Globals.DistanceUnitType.Revolution)
                                {
                                    paramResults[0, 0] = "3";
                                }
                                else
                                {
                                    paramResults[0, 0] = "4";
                                }
                            }
                            else if (distanceUnitType != Globals.DistanceUnitType.Millimeter && !isRotatingMechanics)
                            {
                                paramResults[0, 0] = "1";
                            }
                            else if (!isRotatingMechanics)
                            {
                                if (distanceUnitType == Globals.DistanceUnitType.Millimeter)
                                {
                                    paramResults[0, 0] = "0";
                                }
                                else if (distanceUnitType == Globals.DistanceUnitType.Radian)
                                {
                                    paramResults[0, 0] = "1";
                                }
                            }
                            // The mapped code is written to the child motion node, not to the
                            // mechanics node itself.
                            ProjectBridge.ProjectInterface.SetUnitPar(getChildId(unitId), "DistanceUnit", paramResults);
                            // Enum.Parse accepts the numeric string, so the field becomes the enum
                            // member whose value is that number; the distance label is then
                            // rebuilt from it.
                            distanceUnitType = (Globals.DistanceUnitType)Enum.Parse(typeof(Globals.DistanceUnitType), paramResults[0, 0], true);
                            lblMNMovDist.Text = getDistanceTextFromEnum();
                        }
                        errorCode = ReturnType.Success;
                        // The final errorCode comes from the mechanics update. For a required-type
                        // change it is then replaced by the motion update result, which runs with
                        // a default MotionRequirements if the block above was skipped.
                        errorCode = mechanicsObject.UpdateRequirements(this, unitId, tagName, valueArr);
                        if (tagName.Equals("RequiredType"))
                        {
                            errorCode = motionObject.UpdateDetails(motionData, isMetric);
                            DisplayUnitResults(childId);
                        }
                        isValueUpdate = false;
                        switch (errorCode)
                        {
                            case ReturnType.Success:
                                break;

                            case ReturnType.Information:
                                break;

                            default:
                                resetUpdatedValue(errorCode, unitId, sender, tagName);
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This method updates the ambient bar after the unit results are obtained from the Project.
        /// </summary>
        internal void UpdateAmbientBar()
        {
            string[,] paramVal;
            string value = String.Empty;
            string distUnit = " m";
            string tempUnit = "°C";

            // The metric flag is refreshed from the project here and stored in the field, which
            // displayMotionResults later uses for its conversion factors.
            isMetric = ProjectBridge.ProjectInterface.IsMetric;
            if (!isMetric)
            {
                distUnit = " ft";
                tempUnit = "°F";
            }
            pbDimensionStatus.Visible = false;
            // The ambient values are read from the global unit "GL0". Each is parsed and rounded
            // to a whole number; Math.Round uses banker's rounding, so 350.6 shows as 351 and 12.5
            // as 12.
            ProjectBridge.ProjectInterface.GetUnitPar("GL0", "AltitudeTrafo", out paramVal);
            string strValue = Math.Round(float.Parse(paramVal[0, 0]), 0).ToString();
            sbAmbientBar.Panels[0].Text = "Altitude  " + strValue + distUnit;

            //Resize the altitude Panel w.r.t. different values of DPI.

            using (Graphics graphics = this.CreateGraphics())
            {
                float dpi = graphics.DpiX;

                // Only these four DPI values resize the altitude panel; at any other DPI its width
                // is left as it was.
                if (dpi == 96)
                {
                    sbAltitude.Width = 85;
                }
                else if (dpi == 120)
                {
                    sbAltitude.Width = 100;
                }
                else if (dpi == 144)
                {
                    sbAltitude.Width = 125;
                }
                else if (dpi == 192)
                {
                    sbAltitude.Width = 165;
                }
            }

            // Panels 1 to 3 hold only the transformer, drive and motor temperatures with their
            // unit, without a caption.
            ProjectBridge.ProjectInterface.GetUnitPar("GL0", "TemperatureTrafo", out paramVal);
            strValue = Math.Round(float.Parse(paramVal[0, 0]), 0).ToString();
            value = strValue + tempUnit;
            sbAmbientBar.Panels[1].Text = value;

            ProjectBridge.ProjectInterface.GetUnitPar("GL0", "TemperatureDrive", out paramVal);
            strValue = Math.Round(float.Parse(paramVal[0, 0]), 0).ToString();
            value = strValue + tempUnit;
            sbAmbientBar.Panels[2].Text = value;

            ProjectBridge.ProjectInterface.GetUnitPar("GL0", "TemperatureMotor", out paramVal);
            strValue = Math.Round(float.Parse(paramVal[0, 0]), 0).ToString();
            value = strValue + tempUnit;
            sbAmbientBar.Panels[3].Text = value;
        }

        /// <summary>
        /// This method opens the overload screen when the duty type is multi-form or multi-form cyclic.
        /// </summary>
        private void setMultiformScreen(string childId, bool isUpdate)
        {
            string[,] resultData;
            // The dialog is opened for the child of the field unitId, not for the childId
            // argument.
            OverloadConditions overload = new OverloadConditions(2, getChildId(unitId));
            overload.ShowDialog(this);
            // If the dialog confirms multiform duty, mechanics are recalculated and both the
            // mechanics node and its motion child are redisplayed, and the simple-motion controls
            // are disabled.
            if (overload.IsMultiForm)
            {
                isMultiFormUpdate = true;

                mechanicsObject.CalculateMechanicsDetails(unitId);
                DisplayUnitResults(unitId);
                DisplayUnitResults(getChildId(unitId));
                setMotionScreenForDutyType(false);
            }
            else
            {
                // A cancelled first opening sets the duty combo back to simple. resetMultiForm is
                // true only during that change, so updateModifiedData does not reapply defaults
                // while handling it.
                if (!isUpdate)
                {
                    resetMultiForm = true;
                    cboDutyType.SelectedIndex = 0;
                    resetMultiForm = false;
                    isMultiFormUpdate = false;
                }
            }
            ProjectBridge.ProjectInterface.GetUnitResult(childId, "SCurve", out resultData);
        }

        /// <summary>
        /// This method enables or disables the motion related user-input controls based on the duty type.
        /// </summary>
        private void setMotionScreenForDutyType(bool flag)
        {
            // true enables the simple-duty motion inputs and shows the four acceleration and
            // deceleration result fields; false disables the inputs and hides those fields for
            // multiform duty.
            lblMNProfileType.Enabled = flag;
            cboProfileType.Enabled = flag;
            lblMNAccelType.Enabled = flag;
            cboAccelType.Enabled = flag;
            lblMNMovDist.Enabled = flag;
            txtMovDist.Enabled = flag;
            lblMNMovTime.Enabled = flag;
            txtMveTime.Enabled = flag;
            lblMNDwellTime.Enabled = flag;
            txtDwellTime.Enabled = flag;
            if (flag)
            {
                string[,] dmDutyType;
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out dmDutyType);
            }
            lblAccelTime.Visible = flag;
            txtMNResAccelTime.Visible = flag;
            lblDecelTime.Visible = flag;
            txtMNResDecelTime.Visible = flag;
            lblAcclrtn.Visible = flag;
            txtMNResAccel.Visible = flag;
            lblDecelrtn.Visible = flag;
            txtMNResDecel.Visible = flag;
        }

        /// <summary>
        /// Update the grid after succesful setting of parameter.
        /// </summary>
        private void UpdateDataGrid(string unitId, string paramName, int cboIndex, out string[,] grdData)
        {
            string[,] unitReqTypeIndex;
            string[,] resultArray = new string[1, 1];
            // The combo index is written as the parameter value, and the requirement grid is
            // reread right after, so grdData reflects the stored value before any dialog below
            // opens.
            resultArray[0, 0] = cboIndex.ToString();
            unitReqTypeIndex = resultArray;
            ProjectBridge.ProjectInterface.SetUnitPar(unitId, paramName, unitReqTypeIndex);
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ", out grdData);
            // Changing a motor's required type to "2" or "3" opens the existing-motor dialog for
            // that unit.
            if (Globals.Utility.GetNodeType(unitId) == Globals.NodeType.Motor && paramName.Equals("RequiredType"))
            {
                if (unitReqTypeIndex[0, 0].Equals("2") || unitReqTypeIndex[0, 0].Equals("3"))
                {
                    ExistingMotor motorParam = new ExistingMotor(unitId);
                    motorParam.ShowDialog(this);
                }
            }
            if (Globals.Utility.GetNodeType(unitId) == Globals.NodeType.Inverter)
            {
                string[,] inverterTypeArr = new string[1, 1];
                // The inverter's required type is reread after the write, so when paramName is the
                // required type, the new value decides the menu state. Types "1" to "5" disable
                // the convert menu item, and any other type enables it.
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out inverterTypeArr);
                if (inverterTypeArr[0, 0] == "1" || inverterTypeArr[0, 0] == "2" || inverterTypeArr[0, 0] == "3" || inverterTypeArr[0, 0] == "4" || inverterTypeArr[0, 0] == "5")
                {
                    mnuiconvertToLC.Enabled = false;
                    if ((paramName == "BreakingChopper" || paramName == "BreakingResistor") && unitReqTypeIndex[0, 0].Equals("1"))
                    {
                        MessageBox.Show("Not implemented yet", "MCSize", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        unitReqTypeIndex[0, 0] = "0";
                        ProjectBridge.ProjectInterface.SetUnitPar(unitId, paramName, unitReqTypeIndex);
                        ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ", out grdData);
                        return;
                    }
                }
                else
                {
                    mnuiconvertToLC.Enabled = true;
                }
            }
        }

        /// <summary>
        /// To update the control with value from Project, in case of an update error.
        /// </summary>
        private void resetUpdatedValue(ReturnType errorCheck, string unitId, object sender, string tagName)
        {
            // The update is marked invalid even when the stored value cannot be read back; in that
            // case the control keeps the rejected value.
            isUpdateValid = false;
            string[,] resetValue;
            if (ProjectBridge.ProjectInterface.GetUnitPar(unitId, tagName, out resetValue) == ReturnType.Success)
            {
                // The stored value goes back into the control in the same form it was sent: text
                // for text controls, and a parsed index for combo boxes.
                if (sender is TextBox)
                {
                    (sender as TextBox).Text = resetValue[0, 0];
                }
                else if (sender is ComboBox)
                {
                    (sender as ComboBox).SelectedIndex = Int32.Parse(resetValue[0, 0]);
                }
                else if (sender is InertiaProvider)
                {
                    (sender as InertiaProvider).Text = resetValue[0, 0];
                }
            }
        }

        /// <summary>
        /// This method confirms the users action to dimension. This should be invoked in all cases where the state should be confirmed.
        /// </summary>
        internal ReturnType confirmUserAction()
        {
            ReturnType returnType;
            string[,] dimState = null;
            // A failed read or a missing state shows the last error and returns the failing code
            // without confirming anything.
            returnType = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out dimState);
            if (returnType != ReturnType.Success || dimState == null)
            {
                ProjectBridge.ShowLastError();
                return returnType;
            }
            // The state string is compared with enum member names. Only a trouble or undimensioned
            // state is confirmed; any other state returns Success unchanged.
            if (dimState[0, 0] == Globals.State.StateTrouble.ToString() || dimState[0, 0] == Globals.State.StateUndimensioned.ToString())
            {
                // dimState is passed by ref, so the project action can replace it.
                returnType = ProjectBridge.ProjectInterface.ProjAction("Confirm", "", unitId, ref dimState);

                // if the assembly node is selected, then changes should be reflected in the tree node of the inverter.
                // tree update happens only for the node for which calculation is done.
                if (Globals.Utility.GetNodeType(unitId) == Globals.NodeType.Motion)
                {
                    // For a motion node the field unitId is moved to its parent mechanics, so the
                    // refresh, and later calls that use this field, act on the parent.
                    unitId = ProjectBridge.ProjectInterface.GetFatherId(unitId);
                }

                // Success refreshes the screen, Information first recalculates and then refreshes,
                // and any other code leaves the screen as it is. The caller receives the code
                // either way.
                switch (returnType)
                {
                    case ReturnType.Success:
                        refreshMainScreen(Globals.Utility.GetNodeType(unitId));
                        break;

                    case ReturnType.Information:
                        ReCalculation();
                        refreshMainScreen(Globals.Utility.GetNodeType(unitId));
                        break;

                    default:
                        break;
                }
            }
            return returnType;
        }

        /// <summary>
        /// This method reconfirms the state to dimension.
        /// </summary>
        private void ReCalculation()
        {
            ReturnType errorCode = Globals.ReturnType.Success;
            string[,] dimState = null;
            string[,] dimensionErrors = null;
            // The wait cursor is shown for the whole recalculation and reset at the end.
            this.Cursor = Cursors.WaitCursor;
            // Recalculates the unit in the field unitId. Unit errors are fetched either way but
            // printed only when the calculation fails; on success the new results are displayed.
            // The tree is updated in both cases.
            errorCode = ProjectBridge.ProjectInterface.ProjAction("Calculate", "recalc", unitId, ref dimState);
            ProjectBridge.GetDimErrors(unitId, out dimensionErrors, "unit");
            if (errorCode == ReturnType.Success)
            {
                DisplayUnitResults(unitId);
                UpdateTree();
            }
            else
            {
                printErrors(dimensionErrors);
                UpdateTree();
            }
            CheckDimErrors("subtree");
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// This method checks the dimensioning error and updates the approporiate UI controls based on the current action.
        /// </summary>
        private void CheckDimErrors(string action)
        {
            // Check all dimension errors.
            string[,] dimUnitError = null;
            // Fetches unit errors and the errors for the given scope, such as "subtree" from
            // ReCalculation; only the unit errors are printed.
            ProjectBridge.GetDimErrors(unitId, out dimUnitError, "unit");
            string[,] dimSubTreeError = null;
            ProjectBridge.GetDimErrors(unitId, out dimSubTreeError, action);

            printErrors(dimUnitError);
        }

        /// <summary>
        /// This method toggles the motion result directly accessed by the user, based on the profile type.
        /// </summary>
        private void toggleMotionResult(int profileType, bool accl)
        {
            bool flag;
            // Only the maximum-speed profile makes the acceleration and deceleration time boxes
            // editable, because that profile takes them as inputs.
            if (profileType == (int)Globals.ProfileType.ProfTypeMaxSpeed)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            txtMNResAccelTime.ReadOnly = flag;
            txtMNResDecelTime.ReadOnly = flag;
            if (!flag)
            {
                // When the times are editable, the motion results group is moved ahead of the
                // mechanics group in tab order by swapping their indexes. Other profiles restore
                // the fixed order with mechanics at 8 and motion results at 9.
                if (grpMotionRslt.TabIndex > grpMechanicsData.TabIndex)
                {
                    int i = grpMotionRslt.TabIndex;
                    grpMotionRslt.TabIndex = grpMechanicsData.TabIndex;
                    grpMechanicsData.TabIndex = i;
                }
            }
            else
            {
                grpMotionRslt.TabIndex = 9;
                grpMechanicsData.TabIndex = 8;
            }
            // accl, true when the S-curve result is "1", shows or hides the dynamic power label
            // and boxes.
            lblMNMaxDynPwr.Visible = accl;
            txtMNResDynPwr.Visible = accl;
            lblMSResDynSpd.Visible = accl;
            txtMSResDynPwr.Visible = accl;
        }

        /// <summary>
        /// This method updates the results obtained from the Project and sets it to the UI controls.
        /// </summary>
        public void DisplayUnitResults(string unitId)
        {
            string[,] resultData;
            Globals.NodeType nodeType = Globals.Utility.GetNodeType(unitId);
            Globals.HashList graphData;
            Globals.ReturnType returnValue = Globals.ReturnType.Success;
            switch (nodeType)
            {
                case Globals.NodeType.Motion:
                    // A failed motion result read shows the last error and skips the graph; the
                    // other node types display their results without checking the return value.
                    returnValue = motionObject.GetResultData(unitId, out resultData);
                    if (returnValue == Globals.ReturnType.Success)
                    {
                        displayMotionResults(resultData);
                    }
                    else
                    {
                        ProjectBridge.ShowLastError();
                        break;
                    }
                    string graphType;
                    Color selectedGraphColor;
                    // Graph type index 0 draws the speed graph in blue; any other index draws the
                    // displacement graph in green.
                    if (cboGraphType.SelectedIndex == 0)
                    {
                        graphType = "SpeedGraph";
                        selectedGraphColor = Color.Blue;
                    }
                    else
                    {
                        graphType = "DisplacementGraph";
                        selectedGraphColor = Color.Green;
                    }
                    motionObject.GetGraphData(unitId, graphType, out graphData);
                    displayMotionGraph(graphData, selectedGraphColor);
                    break;

                case Globals.NodeType.GenMechanics:
                    mechanicsObject.GetResultData(unitId, out resultData);
                    displayMechanicsResults(resultData);
                    break;

                case Globals.NodeType.Reduction:
                    reductionObject.GetResultData(unitId, out resultData);
                    displayReductionResults(resultData);
                    break;

                case Globals.NodeType.Motor:
                    motorObject.GetResultData(unitId, out resultData);
                    displayMotorResults(resultData);
                    break;

                case Globals.NodeType.Inverter:
                    inverterObject.GetResultData(unitId, out resultData);
                    displayInverterResults(resultData);
                    break;

                case Globals.NodeType.Supply:
                    supplyObject.GetResultData(unitId, out resultData);
                    displaySupplyResults(resultData);
                    break;

                case Globals.NodeType.Transformer:
                    trafoObject.GetResultData(unitId, out resultData);
                    displayTransformerResults(resultData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This method displays the motion results on the UI controls.
        /// </summary>
        private void displayMotionResults(string[,] resultData)
        {
            string[,] resultData1 = new string[1, 1];
            float conversionFactor = 1;
            // The S-curve result is read for the field childId, whatever node the caller passed,
            // and a failed read hides the dynamic power fields.
            ReturnType returnVal = ProjectBridge.ProjectInterface.GetUnitResult(childId, "SCurve", out resultData1);
            if (returnVal == ReturnType.Success)
            {
                if (resultData1[0, 0].Equals("1"))
                {
                    toggleMotionResult(cboProfileType.SelectedIndex, true);
                }
                else
                {
                    toggleMotionResult(cboProfileType.SelectedIndex, false);
                }
            }
            else
            {
                toggleMotionResult(cboProfileType.SelectedIndex, false);
            }
            // Multiform mode and linear units (Millimeter, Inch) leave values unscaled with factor
            // 1, and any unit not listed below also keeps 1.
            if (isMultiform)
            {
                conversionFactor = 1;
            }
            else if (distanceUnitType == Globals.DistanceUnitType.Millimeter || distanceUnitType == Globals.DistanceUnitType.Inch)
            {
                conversionFactor = 1;
            }
            else if (distanceUnitType == Globals.DistanceUnitType.Radian)
            {
                if (isMetric)
                {
                    // In metric mode, Radian values are multiplied by 180/π (radians to degrees),
                    // and Revolution values below by 1/(2π).
                    conversionFactor = (float)(180 / Math.PI);
                }
                else
                {
                    conversionFactor = 17.475212f;
                }
            }
            else if (distanceUnitType == Globals.DistanceUnitType.Revolution)
            {
                if (isMetric)
                {
                    conversionFactor = (float)(1 / (2 * Math.PI));
                }
                else
                {
                    conversionFactor = 0.048542257f;
                }
            }
            else if (distanceUnitType == Globals.DistanceUnitType.RevsPerMin)
            {
                if (isMetric)
                {
                    conversionFactor = (float)(9.549296);
                }
                else
                {
                    conversionFactor = 2.9125354f;
                }
                // For RevsPerMin, the acceleration and deceleration values in rows 2 and 3 are
                // first divided by 60 and then scaled; for example "120" becomes "2" before
                // scaling. Null and "0" cells are left unchanged.
                if (resultData[2, 3] != null && !resultData[2, 3].Equals("0"))
                {
                    resultData[2, 3] = (float.Parse(resultData[2, 3]) / 60).ToString();
                }
                if (resultData[3, 3] != null && !resultData[3, 3].Equals("0"))
                {
                    resultData[3, 3] = (float.Parse(resultData[3, 3]) / 60).ToString();
                }
            }
            // Rows 0 to 5 are acceleration time, deceleration time, acceleration, deceleration,
            // velocity and dynamic power, with the caption in column 1 and the value in column 3.
            // The two times are never scaled and are left untouched in multiform mode.
            if (!isMultiform)
            {
                lblAccelTime.Text = resultData[0, 1];
                txtMNResAccelTime.Text = resultData[0, 3];
                lblDecelTime.Text = resultData[1, 1];
                txtMNResDecelTime.Text = resultData[1, 3];
            }
            // Acceleration, deceleration, velocity and dynamic power are all multiplied by the
            // same factor before rounding, and parsing assumes every value cell holds a number.
            txtMNResAccel.Text = Globals.Utility.RoundDecimals(float.Parse(resultData[2, 3]) * conversionFactor).ToString();
            txtMNResDecel.Text = Globals.Utility.RoundDecimals(float.Parse(resultData[3, 3]) * conversionFactor).ToString();
            txtMNResVel.Text = Globals.Utility.RoundDecimals(float.Parse(resultData[4, 3]) * conversionFactor).ToString();
            txtMNResDynPwr.Text = Globals.Utility.RoundDecimals(float.Parse(resultData[5, 3]) * conversionFactor).ToString();

            lblAcclrtn.Text = resultData[2, 1];
            lblDecelrtn.Text = resultData[3, 1];
            lblMaxVelocity.Text = resultData[4, 1];
            lblMNMaxDynPwr.Text = resultData[5, 1];
        }

        #endregion Methods
    }
}
