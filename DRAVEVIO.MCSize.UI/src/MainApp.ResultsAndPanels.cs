/*
 * Fills the result group boxes for the current unitId from results that
 * ProjectBridge.ProjectInterface returns as string tables. It also shows or hides the data,
 * result, mechanics and reduction panels, fills combo boxes, and enables menu items and toolbar
 * buttons for the selected node type. Most display methods read single named results such as
 * "Selection" or "TypeDesignation", then scan a "Result" grid. In that grid, column 0 is a key,
 * column 1 goes to a label and column 3 goes to a text box. Remaining rows are passed to
 * fillGridDetails before the group is made visible. State shared between these methods includes
 * unitId, isMetric, distanceUnitType, isFillCombo and isValueUpdate.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI.Controls;
namespace DRAVEVIO.MCSize.UI
{
    public partial class MainApp : Form
    {
        #region Displaying Results

        /// <summary>
        /// Function to display converted graph.
        /// </summary>
        /// <param name="colgraphData">data</param>
        /// <param name="colr">color of graph</param>
        private void displayMotionGraph(HashList colgraphData, Color colr)
        {
            // These defaults reach Utility.ConvertGraphData unchanged when no unit branch below
            // sets them, for example in the multiform case or for a unit type not listed.
            float scalingFactor = 1f;
            bool isRad = false;

            DictionaryEntry de;
            ArrayList arrayL;
            // The converted points are written into this list, and it is this list that gets
            // drawn; arrayL itself is passed in as the source.
            ArrayList arrayLConv = new ArrayList(); ;
            // With an empty HashList nothing is drawn, and grpMotionRslt keeps whatever visibility
            // it already had.
            if (colgraphData.Count != 0)
            {
                // Only the first entry of the HashList is used; its Value must be the ArrayList of
                // graph points.
                de = (DictionaryEntry)colgraphData[0];
                arrayL = (ArrayList)de.Value;
                string[,] reqType = null;

                // In multiform mode, a RequiredType of "1" or "5" skips the unit branches, so the
                // data is converted with factor 1 and isRad false.
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out reqType);
                if (isMultiform && (reqType[0, 0].Equals("1") || reqType[0, 0].Equals("5")))
                {
                    isRad = false;
                }
                else
                {
                    // RPM sets the factor but turns isRad on only when not metric: metric RPM
                    // gives (false, 3.2786884), imperial RPM gives (true, 3.2786884). Rad, Rev and
                    // Deg always set isRad to true with their own factor.
                    if (distanceUnitType == DistanceUnitType.RPM)
                    {
                        scalingFactor = 3.2786884f;
                        if (!isMetric)
                        {
                            isRad = true;
                        }
                    }
                    else if (distanceUnitType == DistanceUnitType.Rad)
                    {
                        scalingFactor = 57.295776f;
                        isRad = true;
                    }
                    else if (distanceUnitType == DistanceUnitType.Rev)
                    {
                        scalingFactor = 0.15915494f;
                        isRad = true;
                    }
                    else if (distanceUnitType == DistanceUnitType.Deg)
                    {
                        scalingFactor = 9.549296f;
                        isRad = true;
                    }
                }
                Utility.ConvertGraphData(isRad, scalingFactor, arrayL, arrayLConv);
                // Single-curve mode is set before DrawLineGraph so the graph draws one line from
                // arrayLConv in the given colour.
                motionGraph.IsMultiCurve = false;
                motionGraph.DrawLineGraph("Simple Motion", arrayLConv, colr);
                setGraphLabels();
                motionGraph.SetGraphFont(new Font("Arial", 8));
                grpMotionRslt.Visible = true;

                // Axis lines are drawn last, after the curve, labels and font have been applied
                // and the group is visible.
                motionGraph.DrawXYAxisLine();
            }
        }

        /// <summary>
        /// Function to display Mechanics results data
        /// </summary>
        /// <param name="resultData">results to be displayed</param>
        private void displayMechanicsResults(string[,] resultData)
        {
            // Rows are fixed: row 0 is the opposing torque, up to row 7. Column 1 of each row goes
            // to a label and column 3 goes to the matching text box, so resultData needs at least
            // 8 rows and 4 columns.
            this.lblMSResOppTorq.Text = resultData[0, 1];
            this.txtMSResTorq.Text = resultData[0, 3];
            this.lblMSResInertia.Text = resultData[1, 1];
            this.txtMSResInertia.Text = resultData[1, 3];
            this.lblMSResMaxTorq.Text = resultData[2, 1];
            this.txtMSResMaxTorq.Text = resultData[2, 3];
            this.lblMSResMaxSpd.Text = resultData[3, 1];
            this.txtMSResMaxSpeed.Text = resultData[3, 3];
            this.lblMSResMaxPwr.Text = resultData[4, 1];
            this.txtMSResMaxPwr.Text = resultData[4, 3];
            this.lblMSResRMSTorq.Text = resultData[5, 1];
            this.txtMSResRMSTorq.Text = resultData[5, 3];
            this.lblMSResRMSSpd.Text = resultData[6, 1];
            this.txtMSResRMSSpeed.Text = resultData[6, 3];
            this.lblMSResDynSpd.Text = resultData[7, 1];
            this.txtMSResDynPwr.Text = resultData[7, 3];
            // Both the mechanics group and the combined result group are shown together.
            grpMechRslt.Visible = true;
            grpCmbndRslt.Visible = true;
        }

        /// <summary>
        /// Function to Display Reduction Results
        /// </summary>
        /// <param name="resultData">Data to be displayed</param>
        private void displayReductionResults(string[,] resultData)
        {

            // Rows interleave per stage: the even rows 0, 2 and 4 hold speeds and the odd rows 1,
            // 3 and 5 hold torques for stages 1 to 3. Rows 6 to 8 hold the per-stage maxima, and
            // rows 9, 10 and 11 hold total ratio, inertia and efficiency, so at least 12 rows are
            // read.
            this.txtRedResTorq1.Text = resultData[1, 3];
            this.txtRedResTorq2.Text = resultData[3, 3];
            this.txtRedResTorq3.Text = resultData[5, 3];
            this.txtRedResSpeed1.Text = resultData[0, 3];
            this.txtRedResSpeed2.Text = resultData[2, 3];
            this.txtRedResSpeed3.Text = resultData[4, 3];
            this.txtRedResTotRatio.Text = resultData[9, 3];
            this.txtRedResInertia.Text = resultData[10, 3];
            this.txtRedResEffy.Text = resultData[11, 3];
            this.txtResGearMax1.Text = resultData[6, 3];
            this.txtResGearMax2.Text = resultData[7, 3];
            this.txtResGearMax3.Text = resultData[8, 3];
            // Labels are set only for the torque, ratio, inertia and efficiency rows; speed and
            // gear-max labels keep their existing text.
            this.lblRedResTorq1.Text = resultData[1, 1];
            this.lblRedResTorq2.Text = resultData[3, 1];
            this.lblRedResTorq3.Text = resultData[5, 1];
            this.lblRedResRatio.Text = resultData[9, 1];
            this.lblRedResInertia.Text = resultData[10, 1];
            this.lblRefResEffy.Text = resultData[11, 1];
            // All three stage groups and the coupling group are shown whatever the number of
            // stages actually in use.
            grpRdctnRslt1.Visible = true;
            grpRdctnRslt2.Visible = true;
            grpRdctnRslt3.Visible = true;
            grpCoupling.Visible = true;
        }

        /// <summary>
        /// Function to display Motor Results
        /// </summary>
        /// <param name="resultData">data to be displayed</param>
        private void displayMotorResults(string[,] resultData)
        {
            string[,] unitResult = null;
            ReturnType retVal = ReturnType.SUCCESS;

            // On success with a non-empty value, only the text is set and Visible is left as it
            // was. Failure, a null entry or an empty entry hide the label.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Selection", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult[0, 0] != null && unitResult[0, 0] != string.Empty)
            {
                lblMOSelectionRes.Text = unitResult[0, 0];
            }
            else
            {
                lblMOSelectionRes.Visible = false;
            }

            // The caption label and the value label are shown or hidden as a pair. They show only
            // when the call succeeds and returns a non-empty first cell; otherwise both are
            // hidden.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Catno", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                if( unitResult[0, 0] != null && unitResult[0, 0] != string.Empty )
                {
                    lblResPrdtCode.Visible = true;
                    lblMOProdctCode.Visible =  true;
                    lblMOProdctCode.Text = unitResult[0, 0];
                }
                else
                {
                    lblResPrdtCode.Visible = false;
                    lblMOProdctCode.Visible = false;
                }
            }
            else
            {
                lblResPrdtCode.Visible = false;
                lblMOProdctCode.Visible = false;
            }

            unitResult = null;
            // Same pairing rule as the catalogue number: both type-designation labels are visible
            // only for a non-empty value.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "TypeDesignation", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                if (unitResult[0, 0] != null && unitResult[0, 0] != string.Empty )
                {
                    lblMOTypeCodeRes.Visible = true;
                    lblMOResTypeCode.Visible = true;
                    lblMOTypeCodeRes.Text = unitResult[0, 0];
                }
                else
                {
                    lblMOTypeCodeRes.Visible = false;
                    lblMOResTypeCode.Visible = false;
                }
            }
            else
            {
                lblMOTypeCodeRes.Visible = false;
                lblMOResTypeCode.Visible = false;
            }

            // These three values are copied as returned. When a call fails, the text box keeps its
            // previous content.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Mmax_motor", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                txtMOMaxAirGap.Text = unitResult[0, 0];
            }

            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Mrms_motor", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                txtMORmsTrq.Text = unitResult[0, 0];
            }

            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "InertiaRatio", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                txtMOInrRatio.Text = unitResult[0, 0];
            }
            //Units for the max air gap and RMS torque labels.
            if (!isMetric)
            {
                lblMOMaxAirGap.Text = "Max air gap torque [lbf-ft]";
                lblMORmsTrq.Text = "RMS-torque [lbf-ft]";
            }
            else
            {
                lblMOMaxAirGap.Text = "Max air gap torque [Nm]";
                lblMORmsTrq.Text = "RMS-torque [Nm]";
            }

            // The remaining per-row motor results are handed to the disabled result grid, which
            // may grow with screen DPI.
            fillGridDetails(resultData, "MotorResult");

            grpMOResult.Visible = true;
        }

        /// <summary>
        /// Function to display Supply Results
        /// </summary>
        /// <param name="resultData">data to be displayed</param>
        private void displaySupplyResults(string[,] resultData)
        {
            string[,] unitResult = null;
            ReturnType retVal = ReturnType.SUCCESS;

            // Same rule as for the motor selection: the text is set on a non-empty value, and the
            // label is hidden otherwise.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Selection", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult[0, 0] != null && unitResult[0, 0] != string.Empty)
            {
                lblSupDriveSize.Text = unitResult[0, 0];
            }
            else
            {
                lblSupDriveSize.Visible = false;
            }

            // The caption and value labels for the type code are shown or hidden together, only
            // for a non-empty value.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "TypeDesignation", out unitResult);
            if ( retVal == ReturnType.SUCCESS && unitResult != null)
            {
                if (unitResult[0, 0] != null && unitResult[0, 0] != string.Empty)
                {
                    lblSupTypeCode.Visible = true;
                    lblSupTypeCdeVal.Visible = true;
                    lblSupTypeCdeVal.Text = unitResult[0, 0];

                }
                else
                {
                    lblSupTypeCode.Visible = false;
                    lblSupTypeCdeVal.Visible = false;
                }
            }
            else
            {
                lblSupTypeCode.Visible = false;
                lblSupTypeCdeVal.Visible = false;
            }

            // The grid is loaded before the group is shown and before the duty-type layout is
            // applied below.
            fillGridDetails(resultData, "SupplyResult");

            grpSuppRslt.Visible = true;

            // The LoadType parameter chooses the supply screen layout: "0" passes false as the
            // first argument, and any other value passes true.
            retVal = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadType", out unitResult);
            if( unitResult[0,0].Equals("0"))
                setSupplyScreenForDutyType(false,false);
            else
                setSupplyScreenForDutyType(true,false);
        }

        /// <summary>
        /// Function to display Inverter Results
        /// </summary>
        /// <param name="resultData">data to be displayed</param>
        private void displayInverterResults(string[,] resultData)
        {
            int i = 0;
            string[,] unitResult = null;
            string[,] gridResult = null;
            ReturnType retVal = ReturnType.SUCCESS;

            // Same visibility rule as the supply selection label.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "Selection", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult[0, 0] != null && unitResult[0, 0] != string.Empty)
            {
                lblINDriveSize.Text = unitResult[0, 0];
            }
            else
            {
                lblINDriveSize.Visible = false;
            }

            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "TypeDesignation", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                if (unitResult[0, 0] != null && unitResult[0, 0] != string.Empty)
                {
                    lblINTypeCode.Visible = true;
                    lblINTypeCdeVal.Visible = true;
                    lblINTypeCdeVal.Text = unitResult[0, 0];

                }
                else
                {
                    lblINTypeCode.Visible = false;
                    lblINTypeCdeVal.Visible = false;
                }
            }
            else
            {
                lblINTypeCode.Visible = false;
                lblINTypeCdeVal.Visible = false;
            }

            // Only rows keyed "Irms" and "Immax" are used, and the other rows are ignored. If a
            // key appears twice, the later row wins.
            retVal = ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Result", out gridResult);
            if (retVal == ReturnType.SUCCESS && gridResult != null)
            {
                for (i = 0; i < gridResult.GetLength(0); i++)
                {
                    if (gridResult[i, 0].Equals("Irms"))
                    {
                        lblINRMSCurrent.Text = gridResult[i, 1];
                        // Column 3 is parsed with Double.Parse, so non-numeric text throws
                        // FormatException. The value is passed to ConvDecimals with 0 decimals and
                        // turned back into a string.
                        txtINRMSCalc.Text = Convert.ToString(Project.Module.ConvDecimals(Double.Parse(gridResult[i, 3]), 0));
                    }
                    else if (gridResult[i, 0].Equals("Immax"))
                    {
                        lblINMaxCurrent.Text = gridResult[i, 1];
                        txtINMaxCurrent.Text = Convert.ToString(Project.Module.ConvDecimals(Double.Parse(gridResult[i, 3]), 0));
                    }
                }

            }

            fillGridDetails(resultData, "InverterResult");

            grpINRslt.Visible = true;
        }

        /// <summary>
        /// Function to display Transformer results
        /// </summary>
        /// <param name="resultData">data to be displayed</param>
        private void displayTransformerResults(string[,] resultData)
        {
            int i = 0;
            string[,] unitResult = null;
            string[,] gridResult = null;
            ReturnType retVal = ReturnType.SUCCESS;
            string[,] dataPar = null;
            // LoadPower is read as a unit parameter, the user's input, not as a result. It sits
            // beside the calculated load power filled below.
            retVal = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadPower", out dataPar);
            if (retVal == ReturnType.SUCCESS && dataPar != null)
            {
                txtLoadPwr.Text = dataPar[0, 0];
            }

            // Unlike the other result views, the type designation is written even when empty, and
            // no label visibility changes here.
            retVal = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "TypeDesignation", out unitResult);
            if (retVal == ReturnType.SUCCESS && unitResult != null)
            {
                lblTypeDesVal.Text = unitResult[0, 0];
            }

            retVal = ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Result", out gridResult);
            if (retVal == ReturnType.SUCCESS && gridResult != null)
            {
                // Only the "CalcLoadPower" row is copied, with column 1 to the label and column 3
                // unparsed to the text box.
                for (i = 0; i < gridResult.GetLength(0); i++)
                {
                    if (gridResult[i, 0].Equals("CalcLoadPower"))
                    {
                        lblTRCalcLoadPwr.Text = gridResult[i, 1];
                        txtCalcLoadPwr.Text = gridResult[i, 3];
                    }
                }

            }

            fillGridDetails(resultData, "TransformerResult");

            // Both the result grid and its group are made visible after loading.
            grdTransRslt.Visible = true;
            grpTransRslt.Visible = true;
        }

        #endregion Displaying results

        #region Show And Hide Panels

        /// <summary>
        /// Function to fill Reduction panels
        /// </summary>
        /// <param name="redPanel">panel to be filled</param>
        /// <param name="dataArray">data used to fill panel</param>
        private void fillReductionPanel(Panel redPanel, string[,] dataArray)
        {
            // Each TextBox, InertiaProvider or Label directly inside the panel is matched to the
            // first row whose column 3 equals the control's Tag text. Labels receive column 0 and
            // the other types receive column 1. Example: a TextBox tagged "Ratio" takes column 1
            // of the row whose column 3 is "Ratio". Controls without a Tag, controls of other
            // types, and controls with no matching row keep their text.
            int i;
            foreach (Control cnt in redPanel.Controls)
            {
                if (cnt is TextBox || cnt is InertiaProvider || cnt is Label)
                {
                    for (i = 0; i < dataArray.GetLength(0); i++)
                    {
                        if (cnt.Tag != null && cnt.Tag.ToString().Equals(dataArray[i, 3]))
                        {
                            if (cnt is Label)
                            {
                                cnt.Text = dataArray[i, 0];
                                break;
                            }
                            else
                            {
                                cnt.Text = dataArray[i, 1];
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Display Motor Calculated Torques for Motor Sub Results
        /// </summary>
        /// <param name="unitId">id of the unit whose child holds the results</param>
        /// <returns>SUCCESS, or FAILED on an error</returns>
        private ReturnType DisplayMotorCalculatedTorques(string unitId)
        {
            string[,] gridResult = null;
            string childId = string.Empty;
            ReturnType retVal = ReturnType.SUCCESS;
            string[,] unitResult = null;

            try
            {
                // Results are read from the unit's child, not from unitId itself. The status of
                // the grid call is not captured, so only a null grid stops the scan.
                childId = getChildId(unitId);
                retVal = ProjectBridge.ProjectInterface.GetUnitResult(childId, "DimState", out unitResult);
                ProjectBridge.ProjectInterface.GetUnitGridResult(childId, "Result", out gridResult);
                // Text boxes are filled only when the child's DimState differs from the name of
                // State.None and a grid came back; otherwise they keep their previous values.
                if (retVal == ReturnType.SUCCESS && unitResult[0, 0] != (Enum.GetName(typeof(State), State.None)) && gridResult != null)
                {
                    for (int i = 0; i < gridResult.GetLength(0); i++)
                    {
                        if (gridResult[i, 0].Equals("CalcQ1Torque"))
                        {
                            txtMOMaxTrqCalc1.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ2Torque"))
                        {
                            txtMOMaxTrqCalc2.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ3Torque"))
                        {
                            txtMOMaxTrqCalc3.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ4Torque"))
                        {
                            txtMOMaxTrqCalc4.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ1Speed"))
                        {
                            txtMOMaxSpdCalc1.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ2Speed"))
                        {
                            txtMOMaxSpdCalc2.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ3Speed"))
                        {
                            txtMOMaxSpdCalc3.Text = gridResult[i, 3];
                        }
                        else if (gridResult[i, 0].Equals("CalcQ4Speed"))
                        {
                            txtMOMaxSpdCalc4.Text = gridResult[i, 3];
                        }

                        else if (gridResult[i, 0].Equals("CalcRMSTorque"))
                        {
                            txtMORMSTrqCalc.Text = gridResult[i, 3];
                            lblMORMSTorq.Text = gridResult[i, 1];
                        }
                        else if (gridResult[i, 0].Equals("CalcRMSSpeed"))
                        {
                            txtMORMSSpdCalc.Text = gridResult[i, 3];
                            lblMORMSSpd.Text = gridResult[i, 1];
                        }
                        else if (gridResult[i, 0].Equals("CalcRMSPower"))
                        {
                            // The RMS and maximum power values are also kept in form fields as
                            // strings, besides being shown.
                            rmsPwrCalc = gridResult[i, 3];
                            txtMORMSPwrCalc.Text = gridResult[i, 3];
                            lblMORMSPwr.Text = gridResult[i, 1];
                        }
                        else if (gridResult[i, 0].Equals("CalcMaxPower"))
                        {
                            maxPwrCalc = gridResult[i, 3];
                            txtMOMaxPwr.Text = gridResult[i, 3];
                            lblMOMaxPwr.Text = gridResult[i, 1];
                        }
                        else if (gridResult[i, 0].Equals("CalcReflInertia"))
                        {
                            txtMOReflInertia.Text = gridResult[i, 3];
                            lblMOReflInertia.Text = gridResult[i, 1];
                        }
                    }
                    // The torque caption unit follows isMetric and is set only when the grid was
                    // read.
                    if (isMetric)
                        lblMOMaxTorqCalc.Text = "Torque [Nm]";
                    else
                        lblMOMaxTorqCalc.Text = "Torque [lbf-ft]";
                }

                // updateMotorData is invoked with the two input text boxes as senders even when
                // the grid was skipped, so dependent motor data is refreshed on every call.
                updateMotorData(txtMOMaxTrqInp2, EventArgs.Empty);
                updateMotorData(txtMORMSTrqInp, EventArgs.Empty);

                return ReturnType.SUCCESS;
            }
            catch (Exception)
            {
                return ReturnType.FAILED;
            }
        }

        /// <summary>
        /// Function to fill Details grid
        /// </summary>
        /// <param name="gridData">data to be filled(for Results sections)</param>
        /// <param name="gridName">gridname to be filled</param>
        private void fillGridDetails(string[,] gridData, string gridName)
        {
            Graphics graph = null;
            // The Graphics object is used only to read DpiX for the large-font adjustment below.
            graph = this.CreateGraphics();
            // The "...Grid" names load editable specification grids with the flag false. The
            // "...Result" names load with true, disable the grid, and at any DPI other than 96
            // grow it by one pixel per data row. Example: 10 rows at 120 DPI add 10 to Height. An
            // unknown name does nothing.
            switch (gridName)
            {
                case "MotorGrid":
                    grdMotorSpec.LoadGrid(unitId, gridData, false);
                    grdMotorSpec.RefreshSize();
                    break;
                case "MotorResult":
                    grdMORslt.LoadGrid(unitId, gridData, true);
                    grdMORslt.Enabled = false;
                    grdMORslt.RefreshSize();
                    //Grow the grid for large fonts.
                    if (graph.DpiX != 96d && gridData != null)
                        grdMORslt.Height += gridData.GetLength(0);
                    break;
                case "InverterGrid":
                    grdINSpec.LoadGrid(unitId, gridData, false);
                    grdINSpec.RefreshSize();
                    break;
                case "InverterResult":
                    grdINResult.LoadGrid(unitId, gridData, true);
                    grdINResult.Enabled = false;
                    grdINResult.RefreshSize();
                    //Grow the grid for large fonts.
                    if (graph.DpiX != 96d && gridData != null)
                        grdINResult.Height += gridData.GetLength(0);
                    break;                    
                case "SupplyGrid":
                    grdSuppSpec.LoadGrid(unitId, gridData, false);
                    grdSuppSpec.RefreshSize();
                    break;
                case "SupplyResult":
                    grdSuppRslt.LoadGrid(unitId, gridData, true);
                    grdSuppRslt.Enabled = false;
                    grdSuppRslt.RefreshSize();
                    //Grow the grid for large fonts.
                    if (graph.DpiX != 96d && gridData != null)
                        grdSuppRslt.Height += gridData.GetLength(0);
                    break;
                case "TransformerGrid":
                    grdTransSpec.LoadGrid(unitId, gridData, false);
                    grdTransSpec.RefreshSize();
                    break;
                case "TransformerResult":
                    grdTransRslt.LoadGrid(unitId, gridData, true);
                    grdTransRslt.Enabled = false;
                    grdTransRslt.RefreshSize();
                    //Grow the grid for large fonts.
                    if (graph.DpiX != 96d && gridData != null)
                        grdTransRslt.Height += gridData.GetLength(0);
                    break;

            }
        }
        /// <summary>
        /// Function to fill combobox
        /// </summary>
        /// <param name="cboName">name of combo</param>
        /// <param name="valArray">string value to be filled</param>
        /// <param name="selectedVal">string value to be selected</param>
        public void FillCombo(string cboName, string[,] valArray, string selectedVal)
        {
            ComboBox combo;
            int i;
            string[,] unitResult = new string[1, 1];
            // Picks the combo box by name. For the duty, reduction and mechanics types,
            // isFillCombo is raised while the selection is changed. An unknown name leaves combo
            // null.
            switch (cboName) 
            {
                case "DutyType":
                    isFillCombo = true;
                    combo = cboDutyType;
                    break;
                case "InverterDutyType":
                    combo = cboINDutyType;
                    break;
                case "ProfileType":
                    //Acceleration and deceleration time for the triangular profile.
                    if (selectedVal.Equals(((int)ProfileType.TRIANGULAR).ToString()))
                    {
                        // The times come first from the motion object's result table, column 3.
                        // The SegmentData parameter, column 0, is used only when no result table
                        // is returned.
                        motionObject.GetResultData(getChildId(unitId), out unitResult);
                        if (unitResult != null)
                        {
                            txtMNResAccelTime.Text = unitResult[(int)TypeListIndex.Accel, 3];
                            txtMNResDecelTime.Text = unitResult[(int)TypeListIndex.Decel, 3];
                        }
                        else
                        {
                            ProjectBridge.ProjectInterface.GetUnitPar(getChildId(unitId), "SegmentData", out unitResult);

                            // The tolerance cell in column 5 is parsed only when there are exactly
                            // 3 rows, because of short-circuit evaluation. Fewer than 3 rows, or 3
                            // rows with zero tolerance, take the Decel row; otherwise the TriDecel
                            // row is used. Example: 4 rows use TriDecel.
                            if ((unitResult.GetLength(0) < 3) || (unitResult.GetLength(0) == 3 && float.Parse(unitResult[(int)TypeListIndex.ToleranceVal, 5]) == 0))
                            {
                                txtMNResAccelTime.Text = unitResult[(int)TypeListIndex.Accel, 0];
                                txtMNResDecelTime.Text = unitResult[(int)TypeListIndex.Decel, 0];
                            }
                            else
                            {
                                txtMNResAccelTime.Text = unitResult[(int)TypeListIndex.Accel, 0];
                                txtMNResDecelTime.Text = unitResult[(int)TypeListIndex.TriDecel, 0];
                            }
                        }
                    }
                    combo = cboProfileType;
                    // For every profile type, non-null AccelerationTime and DecelerationTime
                    // results overwrite whatever the triangular branch wrote.
                    ProjectBridge.ProjectInterface.GetUnitResult(getChildId(unitId), "AccelerationTime", out unitResult);
                    if (unitResult != null) { txtMNResAccelTime.Text = unitResult[0, 0]; }
                    ProjectBridge.ProjectInterface.GetUnitResult(getChildId(unitId), "DecelerationTime", out unitResult);
                    if (unitResult != null) { txtMNResDecelTime.Text = unitResult[0, 0]; }
                    break;

                case "AccelType":
                    combo = cboAccelType;
                    break;
                case "ReductionType1":
                    isFillCombo = true;
                    combo = cboTypeRed1;
                    break;
                case "ReductionType2":
                    isFillCombo = true;
                    combo = cboTypeRed2;
                    break;
                case "ReductionType3":
                    isFillCombo = true;
                    combo = cboTypeRed3;
                    break;
                case "MechanicsType":
                    isFillCombo = true;
                    combo = cboMechanics;
                    break;
                case "SecondaryVoltage":
                    combo = cboSecVolt;
                    break;
                case "Frequency":
                    combo = cboFreq;
                    break;
                default:
                    combo = null;
                    break;
            }

            // With no value list, only the selection changes, and an empty or null selectedVal
            // leaves it alone.
            if (valArray == null)
            {
                if (selectedVal != null && selectedVal.Length != 0)
                {
                    // For these combos, updateModifiedData is detached while SelectedIndex is set
                    // so the change made in code does not run it, then reattached. The other
                    // combos fire their handlers normally.
                    if (cboName == "ProfileType" || cboName == "AccelType" || cboName == "ReductionType1" || cboName == "ReductionType2" || cboName == "ReductionType3")
                    {
                        combo.SelectedIndexChanged -= new System.EventHandler(this.updateModifiedData);
                        combo.SelectedIndex = Convert.ToInt32(selectedVal);
                        combo.SelectedIndexChanged += new System.EventHandler(this.updateModifiedData);
                    }
                    else
                        combo.SelectedIndex = Convert.ToInt32(selectedVal);
                }
            }
            else
            {
                // Items are rebuilt from column 0. When a row's column 1 equals selectedVal,
                // SelectedIndex is set to selectedVal as an integer, not to the loop position, so
                // column 1 is expected to hold each row's own index. Example: codes "0", "1", "2"
                // with selectedVal "1" select index 1 once row 1 is added.
                combo.Items.Clear();
                for (i = 0; i < valArray.GetLength(0); i++)
                {
                    combo.Items.Add(valArray[i, 0]);
                    if (valArray[i, 1].Equals(selectedVal))
                        combo.SelectedIndex = Convert.ToInt32(selectedVal);
                }
            }
            // The flag is cleared for every name, including those that never raised it.
            isFillCombo = false;
        }

        /// <summary>
        /// Function to Hide all data panels
        /// </summary>
        private void hideAllDataPanels()
        {
            // Hides all nine input group boxes, which a caller can do before showing the one for
            // the selected node.
            grpTransData.Visible = false;
            grpSuppData.Visible = false;
            grpInvData.Visible = false;
            grpMotorLoad.Visible = false;
            grpReduction1.Visible = false;
            grpReduction2.Visible = false;
            grpReduction3.Visible = false;
            grpMotionData.Visible = false;
            grpMechanicsData.Visible = false;
        }

        /// <summary>
        /// Function to Hide all results panels
        /// </summary>
        private void hideAllResultPanels()
        {
            // Hides every result group, including the coupling, combined and error-information
            // groups.
            grpTransRslt.Visible = false;
            grpSuppRslt.Visible = false;
            grpINRslt.Visible = false;
            grpMOResult.Visible = false;
            grpRdctnRslt1.Visible = false;
            grpRdctnRslt2.Visible = false;
            grpRdctnRslt3.Visible = false;
            grpCoupling.Visible = false;
            grpMotionRslt.Visible = false;
            grpMechRslt.Visible = false;
            grpCmbndRslt.Visible = false;
            grpErrorInfo.Visible = false;
        }

        /// <summary>
        /// Function to Hide all mechanics panels
        /// </summary>
        private void hideAllMechanicsPanels()
        {
            // Hides all eight mechanics panels; the panel for the current mechanics type has to be
            // shown again afterwards.
            pnlConveyor.Visible = false;
            pnlLeadScrew.Visible = false;
            pnlRackPinion.Visible = false;
            pnlCylinder.Visible = false;
            pnlFeedRoll.Visible = false;
            pnlRotatingTable.Visible = false;
            pnlUserDefined.Visible = false;
            pnlWinder.Visible = false;
        }

        /// <summary>
        /// Function to Hide reduction panels
        /// </summary>
        private void hideAllReductionPanels(int mode)
        {
            // While isValueUpdate is set, the call returns at once and all reduction panels stay
            // as they are.
            if (isValueUpdate)
                return;
            // Mode picks the reduction stage 1, 2 or 3; any other value hides nothing. Only stage
            // 1 has a gearhead panel to hide.
            switch (mode)
            {
                case 1:
                    pnlBeltnPulley1.Visible = false;
                    pnlChainSproc1.Visible = false;
                    pnlGearBox1.Visible = false;
                    pnlGeargear1.Visible = false;
                    pnlNone1.Visible = false;
                    pnlGearhead1.Visible = false;
                    break;
                case 2:
                    pnlBeltnPulley2.Visible = false;
                    pnlChainSproc2.Visible = false;
                    pnlGearBox2.Visible = false;
                    pnlGeargear2.Visible = false;
                    pnlNone2.Visible = false;
                    break;
                case 3:
                    pnlBeltnPulley3.Visible = false;
                    pnlChainSproc3.Visible = false;
                    pnlGearBox3.Visible = false;
                    pnlGeargear3.Visible = false;
                    pnlNone3.Visible = false;
                    break;
            }
        }

        #endregion

        #region ToolBar Buttons

        /// <summary>
        /// Function to Disable toolbar button
        /// </summary>
        /// <param name="indx">index of button to be disabled</param>
        private void disableToolBarButtons(params int[] indx)
        {
            // Each index is a position in tlbMCSize.Buttons; an index outside the collection
            // throws. This method only disables buttons and never re-enables them.
            foreach (int index in indx)
            {
                tlbMCSize.Buttons[index].Enabled = false;
            }
        }

        /// <summary>
        /// Function to Update toolbar, according to nodetype and status
        /// </summary>
        /// <param name="unitType">unit type, whether supply, ind or motor</param>
        /// <param name="dimStatus">whether to enable dimension</param>
        private void updateToolBar(NodeType unitType, bool dimStatus)
        {
            object secondaryVoltage = null;
            UInt32 value = 0;
            // Items that depend on dimensioning start disabled and are re-enabled per case.
            // mnuiGraphs is not reset here, so outside the cases that enable it, it keeps its
            // previous state.
            mnuiDimResult.Enabled = false;
            mnuiUserSelection.Enabled = false;
            mnuiNetwork.Enabled = false;
            mnuiReports.Enabled = false;
            tlbMCSize.Buttons[9].Enabled = false; //Network button
            mnuiconvertToLC.Enabled = false; // Convert to liquid cooled

            switch (unitType)
            {
                case NodeType.TRANSFORMERTYPE:
                    mnuiMotionProfile.Enabled = false;
                    mnuiListSelected.Enabled = false;
                    // Dimensioning is allowed only when the selected secondary voltage is above
                    // 199. Example: 400 enables it, 100 disables it, and no selection leaves value
                    // 0 and disables it.
                    secondaryVoltage = cboSecVolt.SelectedItem;
                    if (secondaryVoltage != null)
                        value = Convert.ToUInt32(secondaryVoltage);
                    EnableDimension(value > 199);
                    tlbMCSize.Buttons[7].Enabled = false; //Motion Profile button
                    tlbMCSize.Buttons[12].Enabled = false; // Start Dimenstion button
                    tlbMCSize.Buttons[13].Enabled = false; // Hold Dimenstion button
                    tlbMCSize.Buttons[17].Enabled = false; // Convert To button
                    // For a dimensioned transformer, only Reports and Network are turned back on.
                    if (dimStatus )
                    {
                        mnuiReports.Enabled = true;
                        mnuiNetwork.Enabled = true;
                        tlbMCSize.Buttons[9].Enabled = true;
                    }
                    break;

                case NodeType.MAINSUPPLYTYPE:
                    mnuiMotionProfile.Enabled = true;
                    mnuiListSelected.Enabled = true;
                    tlbMCSize.Buttons[7].Enabled = true;
                    tlbMCSize.Buttons[17].Enabled = true;
                    if (dimStatus)
                    {
                        mnuiDimResult.Enabled = true;
                        mnuiUserSelection.Enabled = true;
                        mnuiReports.Enabled = true;
                        // For a SOFTLOAD project the network items are enabled, but the voltage
                        // check below turns them off again. Example: a selected voltage of 100, or
                        // none at all, disables them.
                        if (ProjectBridge.ProjectType == ProductType.SOFTLOAD)
                        {
                            tlbMCSize.Buttons[9].Enabled = true;
                            mnuiNetwork.Enabled = true;
                        }

                        secondaryVoltage = cboSecVolt.SelectedItem;
                        if (secondaryVoltage != null)
                            value = Convert.ToUInt32(secondaryVoltage);
                        if (value < 200)
                        {
                            tlbMCSize.Buttons[9].Enabled = false;
                            mnuiNetwork.Enabled = false;
                        }
                        tlbMCSize.Buttons[12].Enabled = true;
                        tlbMCSize.Buttons[13].Enabled = true;

                        // The Start and Hold buttons get image indices 8 and 9 whenever they are
                        // enabled.
                        tlbMCSize.Buttons[12].ImageIndex = 8;
                        tlbMCSize.Buttons[13].ImageIndex = 9;


                    }
                    else
                    {
                        
                        tlbMCSize.Buttons[12].Enabled = false;
                        tlbMCSize.Buttons[13].Enabled = false;
                    }
                    // Dimensioning is enabled for a main supply whether or not it has been
                    // dimensioned.
                    EnableDimension(true);

                    //'Convert to LC' only for radial inverters fed by a transformer.
                    if (ProjectBridge.ProjectInterface.GetFatherId(unitId).Substring(0, 2).Equals("TR"))
                    {
                        string[,] reqType = new string[0, 0];
                        ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out reqType);
                        InverterRequiredType gateUnitType = (InverterRequiredType)Enum.Parse(typeof(InverterRequiredType), reqType[0, 0], true);
                        if (gateUnitType == InverterRequiredType.InverterRadial)
                        {
                            mnuiconvertToLC.Enabled = true;
                        }
                    }
                    break;

                case NodeType.SUPPLYTYPE:
                    mnuiMotionProfile.Enabled = true;
                    mnuiListSelected.Enabled = true;
                    tlbMCSize.Buttons[7].Enabled = true;
                    tlbMCSize.Buttons[17].Enabled = true;
                    if (dimStatus)
                    {
                        mnuiDimResult.Enabled = true;
                        mnuiGraphs.Enabled = true;
                        mnuiUserSelection.Enabled = true;
                        mnuiReports.Enabled = true;
                        // Unlike the main supply, network access for a DRIVEGEN supply is not tied
                        // to the secondary voltage.
                        if (ProjectBridge.ProjectType == ProductType.DRIVEGEN)
                        {
                            tlbMCSize.Buttons[9].Enabled = true;
                            mnuiNetwork.Enabled = true;
                        }
                        tlbMCSize.Buttons[12].Enabled = true;
                        tlbMCSize.Buttons[13].Enabled = true;

                        tlbMCSize.Buttons[12].ImageIndex = 8;
                        tlbMCSize.Buttons[13].ImageIndex = 9;
                    }
                    else
                    {
                       
                        tlbMCSize.Buttons[12].Enabled = false;
                        tlbMCSize.Buttons[13].Enabled = false;
                    }
                    EnableDimension(true);
                    break;

                // For an inverter node the network items stay disabled from the reset above,
                // whatever dimStatus is.
                case NodeType.INVERTERTYPE:
                    mnuiMotionProfile.Enabled = false;
                    mnuiListSelected.Enabled = true;
                    tlbMCSize.Buttons[7].Enabled = false;
                    tlbMCSize.Buttons[17].Enabled = true;
                    if (dimStatus)
                    {
                        mnuiDimResult.Enabled = true;
                        mnuiUserSelection.Enabled = true;
                        mnuiReports.Enabled = true;
                        tlbMCSize.Buttons[12].Enabled = true;
                        tlbMCSize.Buttons[13].Enabled = true;

                        tlbMCSize.Buttons[12].ImageIndex = 8;
                        tlbMCSize.Buttons[13].ImageIndex = 9;
                    }
                    else
                    {
                       
                        tlbMCSize.Buttons[12].Enabled = false;
                        tlbMCSize.Buttons[13].Enabled = false;
                    }
                    EnableDimension(true);
                    break;
                // For a motor node dimStatus is not used, and Reports is enabled unconditionally.
                case NodeType.MOTORTYPE:
                    mnuiMotionProfile.Enabled = false;
                    mnuiListSelected.Enabled = true;
                    mnuiReports.Enabled = true;
                    tlbMCSize.Buttons[7].Enabled = false; //Motion Profile button
                    tlbMCSize.Buttons[12].Enabled = false; // Start Dimenstion button
                    tlbMCSize.Buttons[13].Enabled = false; // Hold Dimenstion button
                    tlbMCSize.Buttons[17].Enabled = false; // Convert To button
                    EnableDimension(true);
                    break;

                // Motion segments and mechanics share one setting: Hold stays enabled while Start
                // is disabled. Node types without a case keep only the resets made at the top.
                case NodeType.MOTIONSEGTYPE:
                case NodeType.MECHANICSTYPE:
                    mnuiMotionProfile.Enabled = true; //Motion Profile Button
                    mnuiGraphs.Enabled = true;
                    mnuiListSelected.Enabled = false;
                    mnuiReports.Enabled = true;
                    tlbMCSize.Buttons[7].Enabled = true; //Motion Profile Button
                    tlbMCSize.Buttons[12].Enabled = false; // Start Dimenstion button
                    tlbMCSize.Buttons[13].Enabled = true; // Hold Dimenstion button
                    tlbMCSize.Buttons[17].Enabled = false; // Convert To button
                    EnableDimension(true);
                    break;
            }

        }
        #endregion
    }
}
