/*
 * Builds the property screens for supply-side units (inverter, supply and transformer) and
 * refreshes whichever screen matches the selected drive-tree node. Each screen reads parameters,
 * requirement grids and results through ProjectBridge.ProjectInterface, shows them in text boxes
 * and grids, and writes user edits back before requesting a partial calculation. invSegmentData
 * holds the inverter's per-segment user currents; SetInverterDataScreen loads it,
 * DisplaySegmentCurrents shows it, and updateInverterData edits it. For the supply grid,
 * FillgrdSuppData captures CM and dataView so that phaseShiftChanged can read the edited phase
 * shifts back, and firstTime controls whether that read-back runs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Bridge = DRAVEVIO.MCSize.Project;
using Motor = DRAVEVIO.MCSize.UI.Class.Motor;
using Motion = DRAVEVIO.MCSize.UI.Class.Motion;
using Inverter = DRAVEVIO.MCSize.UI.Class.Inverter;
using Mechanics = DRAVEVIO.MCSize.UI.Class.Mechanics;
using Transformer = DRAVEVIO.MCSize.UI.Class.Transformer;
using Supply = DRAVEVIO.MCSize.UI.Class.Supply;
using Reduction = DRAVEVIO.MCSize.UI.Class.Reduction;
using Globals = DRAVEVIO.MCSize.Globals;
using System.Reflection;
using DRAVEVIO.MCSize.UI.Controls.Utils;


namespace DRAVEVIO.MCSize.UI
{
	public partial class MainApp : Form
	{
		/// <summary>
		/// Fills the four inverter segment rows with calculated current, duration and user current,
		/// or marks every box "custom" when the load is a custom duty type.
		/// </summary>
		private void DisplaySegmentCurrents()
		{
			string[,] results;
			string[,] segmentSpecData;
			short i;
			Globals.HashList hTemp = null;
			float[,] tempSegmentData = null; //temporary
			string[,] tempLoadType = null;
			string tempUnitId = string.Empty;

			Globals.ReturnType rTemp;

			// Segment durations and the load type come from the unit four child levels below
			// unitId, not from the inverter itself.
			tempUnitId = getChildId(getChildId(getChildId(getChildId(unitId))));
			rTemp = ProjectBridge.ProjectInterface.GetUnitPar(tempUnitId, "SegmentData", out segmentSpecData);

			// SetInverterDataScreen normally loads invSegmentData first; if it is still null, it
			// gets one row per segment spec with six columns, and every user current in column 1
			// is set to "0".
			if (invSegmentData == null)
			{
				invSegmentData = new string[segmentSpecData.GetLength(0), 6];
				i = 0;
				for (i = 0; i < invSegmentData.GetLength(0); i++)
				{
					invSegmentData[i, 1] = "0";
				}
			}

			// get "LoadType"
			rTemp = ProjectBridge.ProjectInterface.GetUnitPar(tempUnitId, "LoadType", out tempLoadType);
			// A failed or empty read falls back to "0", so the screen then takes the non-custom
			// path.
			if(rTemp != Globals.ReturnType.ALLOK || tempLoadType==null)
			{
				tempLoadType = new string[1, 1];
				tempLoadType[0, 0] = "0";
			}
            if (tempLoadType[0, 0] == "1") // custom duty type
			{
				cboINDutyType.SelectedIndex = 1;

				txtINCurrentCalc1.Text = "custom";
				txtINCurrentCalc2.Text = "custom";
				txtINCurrentCalc3.Text = "custom";
				txtINCurrentCalc4.Text = "custom";

				txtINDurationCalc1.Text = "custom";
				txtINDurationCalc2.Text = "custom";
				txtINDurationCalc3.Text = "custom";
				txtINDurationCalc4.Text = "custom";

				txtINCurrentInp1.Text = "custom";
				txtINCurrentInp2.Text = "custom";
				txtINCurrentInp3.Text = "custom";
				txtINCurrentInp4.Text = "custom";

				txtINCurrentInp1.Enabled = false;
				txtINCurrentInp2.Enabled = false;
				txtINCurrentInp3.Enabled = false;
				txtINCurrentInp4.Enabled = false;
			}
			else
			{
				cboINDutyType.SelectedIndex = 0;

				// Calculated currents are fetched only when the child unit's DimState is anything
				// other than Not_dimensioned.
				rTemp = ProjectBridge.ProjectInterface.GetUnitResult(getChildId(unitId), "DimState", out results);
				if (results[0, 0] != Globals.State.Not_dimensioned.ToString())
				{
					rTemp = ProjectBridge.ProjectInterface.GetUnitGraphResult(getChildId(unitId), "CalcCurrents", out hTemp);
					if (rTemp == Globals.ReturnType.ALLOK && hTemp != null)
					{
						// The graph result is keyed "CalcCurrents" and holds a float[,] whose
						// column 0 is the current shown for each segment.
						tempSegmentData = (float[,]) hTemp["CalcCurrents"];
					}
				}

				// Without calculated currents, a zero table with as many rows as the segment specs
				// keeps the four blocks below enabled exactly for the existing segments; for
				// example, three specs fill boxes 1 to 3 with 0 and disable box 4.
				if (tempSegmentData == null)
				{
                    tempSegmentData = new float[segmentSpecData.GetLength(0), 4];
					i = 0;
					for (i = 0; i < segmentSpecData.GetLength(0); i++)
					{
						tempSegmentData[i, 0] = 0;
						tempSegmentData[i, 1] = 0;
					}
				}
				cboINDutyType.SelectedIndex = 0;

				// Each of the four blocks shows segment n only if the current table has at least n
				// rows, and otherwise writes "0" and disables the input. Currents are rounded to
				// four places, so 12.345678 is shown as 12.3457.
				if (tempSegmentData.GetLength(0) >= 1)
				{
					txtINCurrentCalc1.Text = System.Convert.ToString(System.Math.Round(Convert.ToDouble(tempSegmentData[0, 0]), 4));
					txtINDurationCalc1.Text = DRAVEVIO.MCSize.Project.Module.ConvDecimals(segmentSpecData[0, 0], 0).ToString();
					txtINCurrentInp1.Text = invSegmentData[0, 1];
					txtINCurrentInp1.Enabled = true;
				}
				else
				{
					txtINCurrentCalc1.Text = "0";
					txtINDurationCalc1.Text = "0";
					txtINCurrentInp1.Text = "0";
					txtINCurrentInp1.Enabled = false;
				}

				if (tempSegmentData.GetLength(0) >= 2)
				{
					txtINCurrentCalc2.Text = System.Convert.ToString(System.Math.Round(Convert.ToDouble(tempSegmentData[1, 0]), 4));
					txtINDurationCalc2.Text = DRAVEVIO.MCSize.Project.Module.ConvDecimals(segmentSpecData[1, 0], 0).ToString();
					txtINCurrentInp2.Text = invSegmentData[1, 1];
					txtINCurrentInp2.Enabled = true;
				}
				else
				{
					txtINCurrentCalc2.Text = "0";
					txtINDurationCalc2.Text = "0";
					txtINCurrentInp2.Text = "0";
					txtINCurrentInp2.Enabled = false;
				}
				if (tempSegmentData.GetLength(0) >= 3)
				{
					txtINCurrentCalc3.Text = System.Convert.ToString(System.Math.Round(Convert.ToDouble(tempSegmentData[2, 0]), 4));
					txtINDurationCalc3.Text = DRAVEVIO.MCSize.Project.Module.ConvDecimals(segmentSpecData[2, 0], 0).ToString();
					// invSegmentData can have fewer rows than the current table, so rows 3 and 4
					// fall back to "0" when no stored user value exists.
					if (invSegmentData.GetLength(0) >= 3)
						txtINCurrentInp3.Text = invSegmentData[2, 1];
					else
						txtINCurrentInp3.Text = "0";

					txtINCurrentInp3.Enabled = true;
				}
				else
				{
					txtINCurrentCalc3.Text = "0";
					txtINDurationCalc3.Text = "0";
					txtINCurrentInp3.Text = "0";
					txtINCurrentInp3.Enabled = false;
				}
				if (tempSegmentData.GetLength(0) >= 4)
				{
					txtINCurrentCalc4.Text = System.Convert.ToString(System.Math.Round(Convert.ToDouble(tempSegmentData[3, 0]), 4));
					txtINDurationCalc4.Text = DRAVEVIO.MCSize.Project.Module.ConvDecimals(segmentSpecData[3, 0], 0).ToString();
					if (invSegmentData.GetLength(0) >= 4)
						txtINCurrentInp4.Text = invSegmentData[3, 1];
					else
						txtINCurrentInp4.Text = "0";

					txtINCurrentInp4.Enabled = true;
				}
				else
				{
					txtINCurrentCalc4.Text = "0";
					txtINDurationCalc4.Text = "0";
					txtINCurrentInp4.Text = "0";
					txtINCurrentInp4.Enabled = false;
				}
			}
		}



		#region Supply GUI Controls
		#region Screen ID 2 - Supply
		/// <summary>
		/// Binds the supply requirement data to grdSuppData with four headers whose power units
		/// follow isMetric (kW or HP). Column 1 (phase shift) is the only editable column style,
		/// and all other columns use grey row-header styles.
		/// </summary>
		private void FillgrdSuppData(string[,] gridData)
		{
			// The same name is used for the DataTable and the table style's MappingName; the style
			// only applies when the two match.
			string tableName = "k";
			string[] arrColHeaders;
			if (isMetric)
			{
				arrColHeaders = new string[]{"Cycle\n group", "Phase shift\n [s]", "Pdcmax\n [kW]", "Pdcmin\n [kW]"};
			}
			else
			{
				arrColHeaders = new string[]{"Cycle\n group", "Phase shift\n [s]", "Pdcmax\n [HP]", "Pdcmin\n [HP]"};
			}

			string[,] arrGridData = gridData;
			System.Windows.Forms.DataGridTableStyle dataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
			System.Drawing.Color hColor = Color.FromArgb(212, 208, 200);
			// The header and width arrays are indexed by column, one entry for each of the four
			// columns.
			int[] arrColWidths = new int[]{70, 70, 64, 64};
			//convert result data to table sources to bind with the grid.
			System.Data.DataTable table = GetTheTable(
				tableName,
				arrGridData,
				arrColHeaders);
			dataGridTableStyle.MappingName = tableName;
			grdSuppData.DataSource = table;

			int i;
			for (i = 0; i <= table.Columns.Count - 1; i++)
			{
				int j = i;
                // Only the phase-shift column gets the custom text box with edit handlers.
                if (j == 1)
                {
                    CustomTextBoxColumn textBoxColumn = new CustomTextBoxColumn(i);
                    textBoxColumn.MappingName = arrColHeaders[i];
                    textBoxColumn.HeaderText = arrColHeaders[i];
                    textBoxColumn.Width = arrColWidths[i];
                    dataGridTableStyle.GridColumnStyles.Add(textBoxColumn);
                    textBoxColumn.TextBox.AcceptsReturn = false;
                    // Leaving the cell editor recalculates through phaseShiftUpdated; keystrokes
                    // go to validateKeyPress, and each cell asks createReadOnlyCells whether it
                    // may be edited.
                    textBoxColumn.TextBox.Leave += new EventHandler(this.phaseShiftUpdated);
                    textBoxColumn.TextBox.KeyPress += new KeyPressEventHandler(this.validateKeyPress);
                    textBoxColumn.DataGridDisableCell += 
                        new DataGridDisableCellHandler(this.createReadOnlyCells);
                }
                else
                {
                    DataGridRowHeaderColumn textBoxColumn = new DataGridRowHeaderColumn(hColor);
                    textBoxColumn.MappingName = arrColHeaders[i];
                    textBoxColumn.HeaderText = arrColHeaders[i];
                    textBoxColumn.Width = arrColWidths[i];
                    dataGridTableStyle.GridColumnStyles.Add(textBoxColumn);
                }
			}

			// Old styles are cleared so that only the newly built style applies when the grid is
			// filled again.
			grdSuppData.TableStyles.Clear();

			dataGridTableStyle.GridLineColor = Color.DimGray;
			dataGridTableStyle.AllowSorting = false;
			dataGridTableStyle.RowHeadersVisible = false;
			grdSuppData.TableStyles.Add(dataGridTableStyle);
			// An edit completed in the grid also triggers phaseShiftChanged.
			grdSuppData.editComplete += new DRAVEVIO.MCSize.UI.Dialogs.EditComplete(this.phaseShiftChanged);
			// The currency manager's list is the DataView that phaseShiftChanged reads edited
			// values from; AllowNew false stops the grid from offering a blank new row.
			CM = (System.Windows.Forms.CurrencyManager) this.BindingContext[grdSuppData.DataSource, grdSuppData.DataMember];
			dataView = (System.Data.DataView) CM.List;
			dataView.AllowNew = false;
		}

		/// <summary>
		/// Makes one string column per data column, named from ArrStr, and one row per data row; a
		/// 3×4 array gives four columns and three rows, and an array with zero rows still gets its
		/// columns.
		/// </summary>
		private System.Data.DataTable GetTheTable(string tableName, string[,] grdData, string[] ArrStr)
		{
			// creates and populates a DataTable
			System.Data.DataTable dataTable = new System.Data.DataTable(tableName);
			int numCols = grdData.GetLength(1);
			int numRows = grdData.GetLength(0);
			// create DataTable Columns
			for (int i = 0; i < numCols; i++)
			{
				dataTable.Columns.Add(ArrStr[i], typeof (System.String));
			}


			for (int i = 0; i < numRows; i++)
			{
				System.Data.DataRow newRow = dataTable.NewRow();
				for (int x = 0; x < numCols; x++)
				{
					newRow[x] = grdData[i, x];

				}
				dataTable.Rows.Add(newRow);
			}
			return dataTable;
		}

		/// <summary>
		/// Decides per row whether the phase-shift cell is read-only; otherwise the ColType set by
		/// the grid is left unchanged.
		/// </summary>
		private void createReadOnlyCells(object sender, 
            DRAVEVIO.MCSize.UI.Controls.Utils.DataGridDisableCellEventArgs e)
		{
			string strGryColTest = grdSuppData[e.Row, 0].ToString();
			string strUsrColTest = grdSuppData[e.Row, 1].ToString();

		    // The row whose phase-shift cell reads "Total" is always locked.
		    if (strUsrColTest.Equals("Total"))
		    {
                e.ColType = ColumnType.ReadOnly;
		        return;
		    }

			// Row 0 is treated as the header and locked in the else branch below.
			if (e.Row > 0)
			{
				// IndexOf("[s]") > 0 needs "[s]" after the first character of column 0; such a
				// label row with an empty phase shift is locked.
				if ((strGryColTest.IndexOf("[s]") > 0 && strUsrColTest.Equals(string.Empty)))
				{
					e.ColType = ColumnType.ReadOnly;
                    return;
				}
				else
				{
				    string strPrevGryColTest =
                        grdSuppData[e.Row - 1, 0].ToString();
					string strPrevUsrColTest =
                        grdSuppData[e.Row - 1, 1].ToString();

                    // The row right after such an empty "[s]" label row is locked as well.
                    if (strPrevGryColTest.IndexOf("[s]") > 0 && 
                                        strPrevUsrColTest.Equals(string.Empty))
                    {
                        e.ColType = ColumnType.ReadOnly;
                        return;
                    }
				}
			}
				// setting headers as read only
			else
			{
                e.ColType = ColumnType.ReadOnly;
                return;
			}
			
		}

		/// <summary>
		/// Shows the supply panels, fills the requirement grid and sets up the screen for its duty
		/// type.
		/// </summary>
		internal void SetSupplyDataScreen()
		{
			string[,] arrGridData = null;
			Globals.ReturnType rTemp = Globals.ReturnType.ALLOK;
			string[,] tableDataResult = null;

			//Set Property Panel Visible
			pnlSupplyData.Visible = true;

			grpSuppData.Visible = true;

			//get the state of the Supply units
			rTemp = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out tableDataResult);

			//get the grid data from project module
			rTemp = ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ", out arrGridData);
			// The method stops here only when the grid is null and the call also failed; otherwise
			// the grid is filled.
			if (arrGridData == null && rTemp != Globals.ReturnType.ALLOK)
			{
				return;
			}
			else
			{
				fillGridDetails(arrGridData, "SupplyGrid");
			}
			// arrGridData is reused to hold the LoadType value.
			rTemp = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadType", out arrGridData);
			if (rTemp != Globals.ReturnType.ALLOK)
			{
				return;
			}
			// LoadType "0" is the speed/torque case; an undimensioned unit first gets a partial
			// calculation using the DimState read above.
			if (arrGridData[0, 0].Equals("0"))
			{
				//SpeedTorque
				if (Globals.StringToEnum.GetStateEnum(tableDataResult[0, 0]) == Globals.State.Not_dimensioned)
				{ 
                    ProjectBridge.ProjectInterface.ProjAction("Calculate", "partial", unitId, ref arrGridData);
				}
				setSupplyScreenForDutyType(false, false);
			}
			else
			{
				//CustomDuty or PowerVsTime
				setSupplyScreenForDutyType(true, false);
			}


		    grpSuppSpec.Visible = true;
		}

		/// <summary>
		/// Adapts the cell editor's Leave event to phaseShiftChanged.
		/// </summary>
		private void phaseShiftUpdated(object o, EventArgs e)
		{
			phaseShiftChanged();
		}

		/// <summary>
		/// Runs only while firstTime is true and then clears it, so later calls do nothing until
		/// firstTime is set true again.
		/// </summary>
		internal void phaseShiftChanged()
		{
			if (firstTime)
			{
				System.Collections.ArrayList newProfile = new System.Collections.ArrayList();
				// Refreshes the currency manager before the loop reads the DataView.
				CM.Refresh();
				// Starts at row 1 because row 0 is the header. It skips "[s]" label rows and the
				// Total row, so a view with a header, one label row, two values and Total gives a
				// two-entry profile.
				for (int i = 1; i < dataView.Count; i++)
				{
					if (dataView[i][0].ToString().IndexOf("[s]") <= 0 && 
                        !dataView[i][1].Equals("Total"))
						newProfile.Add(dataView[i][1].ToString());
				}

				// The profile becomes an N×1 array, the form that SetUnitPar receives as
				// LoadProfile.
				string[,] grdData = new string[newProfile.Count, 1];
				for (int i = 0; i < newProfile.Count; i++)
				{
					grdData[i, 0] = newProfile[i].ToString();
				}

				// The profile is written, a partial calculation runs, and the stored profile is
				// then read back and rebound, so the grid shows what the project kept.
				ProjectBridge.ProjectInterface.SetUnitPar(unitId, "LoadProfile", grdData);
                ProjectBridge.ProjectInterface.ProjAction("Calculate", 
                                                            "partial", unitId, ref grdData);
				ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadProfile", out grdData);
				FillgrdSuppData(grdData);
                updateToolBar(Globals.NodeType.SUP, false);
				firstTime = false;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// The order matters here: invSegmentData is loaded from the unit's SegmentData before
		/// DisplaySegmentCurrents, which would otherwise build a table of zeros.
		/// </summary>
		internal void SetInverterDataScreen()
		{
			string[,] arrGridData = null;
			Globals.ReturnType rTemp = Globals.ReturnType.ALLOK;

			//get the grid data from project module
			rTemp = ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ", out arrGridData);
			// The method returns only when the grid is null and the call failed.
			if (arrGridData == null && rTemp != Globals.ReturnType.ALLOK)
			{
				return;
			}

			rTemp = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "SegmentData", out invSegmentData);

			DisplaySegmentCurrents();

			fillGridDetails(arrGridData, "InverterGrid");
			grpInvData.Visible = true;
			grpINSpecification.Visible = true;
		}

		/// <summary>
		/// Shows the transformer's load power and calculated load power, then fills its requirement
		/// grid; it does nothing if either input is null.
		/// </summary>
		internal void SetTransformerDataScreen(string[,] trafoData, string[,] gridData)
		{
			string[,] arrData = new string[1, 1];

			if (trafoData == null || gridData == null)
				return;


			int i;
			// Scans every row for the id "LoadPower" in column 3, using column 1 as the value and
			// column 0 as the label; if several rows match, the last one wins.
			for (i = 0; i < trafoData.GetLength(0); i++)
			{
				if (trafoData[i, 3].Equals("LoadPower"))
				{
					txtLoadPwr.Text = trafoData[i, 1];
					lblTRLoadPwr.Text = trafoData[i, 0];
				}
			}

			Globals.ReturnType ret;
			ret = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "CalcLoadPower", out arrData);
			// The calculated load power shows "0" when the result is missing or the call failed.
			if (ret == Globals.ReturnType.ALLOK && arrData != null)
			{
				txtCalcLoadPwr.Text = arrData[0, 0];
			}
			else
			{
				txtCalcLoadPwr.Text = "0";
			}
			fillGridDetails(gridData, "TransformerGrid");

			grpTransData.Visible = true;
			grpTransSpec.Visible = true;
		}

		//refreshMainScreen
		//---------------------
		void refreshMainScreen(Globals.NodeType unitType)
		{
            //Set the Nesessary Screens
            Globals.ReturnType rTemp = Globals.ReturnType.ALLOK;
            // refreshMainScreen reloads the unit system and dimension state, updates the toolbar,
            // then lets the matching unit object reload the screen for the selected node type.
            string[,] arrTemp = null;

		    isMetric = ProjectBridge.ProjectInterface.IsMetric;

		    //To get the unit dimension state.
			rTemp = ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out arrTemp);
			// Only column 0 of the first row of the DimState result is used; the toolbar is
			// enabled for dimensioned units.
			Globals.State dimstate = Globals.StringToEnum.GetStateEnum(arrTemp[0, 0]);

			updateToolBar(unitType, dimstate == Globals.State.Dimensioned);
			switch (unitType)
			{
			    case Globals.NodeType.TRAFO:
					trafoObject.SetUnit(this, unitId);
					rTemp = ProjectBridge.ProjectInterface.GetUnitPar(unitId, 
                                                                "LoadPower", out arrTemp);
			        if (rTemp == Globals.ReturnType.ALLOK && arrTemp != null)
			        {
			            txtLoadPwr.Text = arrTemp[0, 0];
					}

					// DimState is read again because arrTemp was overwritten by the LoadPower
					// read.
					ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out arrTemp);
					if (arrTemp[0, 0].Equals("Dimensioned"))
					{
						DisplayUnitResults(unitId);
					}
				    break;

                case Globals.NodeType.SUP:
					supplyObject.SetUnit(this, unitId);
					ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out arrTemp);
                    if (arrTemp[0, 0].Equals("Dimensioned"))
                    {
                        DisplayUnitResults(unitId);
                    }
                    else
                    {
                        // For undimensioned units, toolbar buttons 12 and 13 are disabled.
                        disableToolBarButtons(new int[] { 12, 13 });
                    }
					break;

                case Globals.NodeType.INV:
					inverterObject.SetUnit(this, unitId);
					ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out arrTemp);
					if (arrTemp[0, 0].Equals("Dimensioned"))
					{
						// A dimensioned inverter shows segment currents before its results, and
						// UpdateInverterCurrents runs in both cases.
						DisplaySegmentCurrents();
						DisplayUnitResults(unitId);
					}
                    else
                    {
                        disableToolBarButtons(new int[] { 12, 13 });
                    }
					UpdateInverterCurrents();
					string[,] arrGridData;
					Globals.ReturnType rTemp2 = Globals.ReturnType.ALLOK;

					//get the grid data from project module
					rTemp2 = ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ", out arrGridData);
                    if (arrGridData == null && rTemp2 != Globals.ReturnType.ALLOK)
					{
						// This return leaves refreshMainScreen entirely, not only the switch.
						return;
					}
					else
					{
						fillGridDetails(arrGridData, "InverterGrid");
					}
					break;

                case Globals.NodeType.MOT:
					{
						// The motor's child nodes are dimensioned before the motor unit is loaded
						// and its torques displayed.
						dimensionChildNodes(getChildId(unitId));
						motorObject.SetUnit(this, unitId);

                        DisplayMotorCalculatedTorques(unitId);

                        ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out arrTemp);
						if (arrTemp[0, 0].Equals("Dimensioned"))
						{
							DisplayUnitResults(unitId);
						}
                        else
                        {
                            disableToolBarButtons(new int[] { 12, 13 });
                        }
                    }
					break;

                case Globals.NodeType.RED:
					reductionObject.SetUnit(this, unitId);
					// The tree node is relabelled from the total ratio text box after SetUnit;
					// isValueUpdate is cleared.
					tvwDriveTree.SelectedNode.Text = "Ratio " + txtRedResTotRatio.Text;
					isValueUpdate = false;
					break;

                case Globals.NodeType.LIN:
                case Globals.NodeType.ROT:
                    //Control Motion Unit
					motionObject.SetUnit(this, getChildId(unitId)); 

					//Control Mechanics Unit
					mechanicsObject.SetUnit(this, unitId);
					tvwDriveTree.SelectedNode.Text = cboMechanics.SelectedItem.ToString();
					break;
			}
		}




		#region Motor - Form Control Routines
		/// <summary>
		/// Stores an edited segment current in invSegmentData and writes the whole table back to
		/// the unit. Nothing is stored unless the box's Tag names one of the four currents.
		/// </summary>
		void updateInverterData(object sender, System.EventArgs e)
		{
			isUsrCurentUpdate = false;
			if (sender is System.Windows.Forms.TextBox && invSegmentData != null)
			{
				// An empty box is set to "0" before its value is stored.
				if (((System.Windows.Forms.TextBox) sender).TextLength == 0)
				{
					((System.Windows.Forms.TextBox) sender).Text = "0";
				}

				if (((System.Windows.Forms.TextBox)sender).Tag != null)
				{				
					// Tags Current1 to Current4 map to rows 0 to 3, column 1.
					if (((System.Windows.Forms.TextBox)sender).Tag.Equals("Current1"))
					{
						invSegmentData[0, 1] = ((System.Windows.Forms.TextBox) sender).Text;			
						isUsrCurentUpdate = true;			
					}
					else if (((System.Windows.Forms.TextBox)sender).Tag.Equals("Current2"))
					{
						invSegmentData[1, 1] = ((System.Windows.Forms.TextBox) sender).Text;			
						isUsrCurentUpdate = true;
					}
					else if (((System.Windows.Forms.TextBox)sender).Tag.Equals("Current3"))
					{
						invSegmentData[2, 1] = ((System.Windows.Forms.TextBox) sender).Text;			
						isUsrCurentUpdate = true;
					}
					else if (((System.Windows.Forms.TextBox)sender).Tag.Equals("Current4"))
					{
						// When the table has three rows, it grows to four. The 18 existing
						// elements are copied, then six elements from the descendant unit's
						// SegmentData, starting at flat index 18, fill the new row 3.
						if (invSegmentData.GetLength(0) <= 3)
						{
							int oldsize = invSegmentData.Length;
							string[,] newSegment = new string[invSegmentData.GetLength(0) + 1, 6];
                            System.Array.Copy(invSegmentData, newSegment, invSegmentData.Length);
							invSegmentData = newSegment;
							string tempUnitid = ProjectBridge.ProjectInterface.GetChildID(unitId);
							tempUnitid = ProjectBridge.ProjectInterface.GetChildID(tempUnitid);
							tempUnitid = ProjectBridge.ProjectInterface.GetChildID(tempUnitid);
							tempUnitid = ProjectBridge.ProjectInterface.GetChildID(tempUnitid);
							ProjectBridge.ProjectInterface.GetUnitPar(tempUnitid, "SegmentData", out newSegment);
							System.Array.Copy(newSegment, oldsize, invSegmentData, oldsize, 6);
						}
						invSegmentData[3, 1] = ((System.Windows.Forms.TextBox) sender).Text;			
						isUsrCurentUpdate = true;			
					}
				}

				// The unit is written only when a tagged current was stored.
				if (isUsrCurentUpdate)
				{
					ProjectBridge.ProjectInterface.SetUnitPar(unitId, "SegmentData", invSegmentData);
				}
			}
		}

		/// <summary>
		/// Recalculates the RMS or maximum power shown when a motor torque or speed box changes,
		/// then always calls updateModifiedData.
		/// </summary>
		void updateMotorData(object sender, System.EventArgs e)
		{
			bool isMax = false;
			if (sender is System.Windows.Forms.TextBox)
			{
				System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;
				if (textBox.Text == string.Empty || textBox.Text.Length == 0)
				{
					textBox.Text = "0";
				}
				switch (textBox.Name)
				{
					case "txtMORMSTrqInp":
					case "txtMORMSSpdInp":
						if (txtMORMSTrqInp.Text.Equals("0") == false && txtMORMSSpdInp.Text.Equals("0") == false)
						{
							// 9.549296 is 60/(2π), the factor between revolutions per minute and
							// radians per second. For example, 100 × 1500 / 9.549296 / 1000 ≈
							// 15.708. When either input is "0", the stored rmsPwrCalc is shown
							// instead.
							txtMORMSPwrCalc.Text = Globals.Utility.RoundDecimals((float.Parse(txtMORMSTrqInp.Text)*float.Parse(txtMORMSSpdInp.Text)/9.549296f/1000f)).ToString();
						}
						else
						{
							txtMORMSPwrCalc.Text = rmsPwrCalc;
						}
						break;
					case "txtMOMaxTrqInp1":
					case "txtMOMaxSpdInp1":
					case "txtMOMaxTrqInp2":
					case "txtMOMaxSpdInp2":
					case "txtMOMaxTrqInp3":
					case "txtMOMaxSpdInp3":
					case "txtMOMaxTrqInp4":
					case "txtMOMaxSpdInp4":
						float tempPower1 = 0.0f;
						float tempPower2 = 0.0f;
						float tempPower3 = 0.0f;
						float tempPower4 = 0.0f;
						float temp12 = 0.0f;
						float temp34 = 0.0f;
						float temp1234 = 0.0f;

						// Each visible pair whose texts are both not "0" gives a power and sets
						// isMax. The absolute value is taken of speed 2, of both values in pair 3
						// and of torque 4.
						if (txtMOMaxTrqInp1.Visible == true && txtMOMaxTrqInp1.Text.Equals("0") == false && txtMOMaxSpdInp1.Text.Equals("0") == false)
						{
							tempPower1 = ((float.Parse(txtMOMaxTrqInp1.Text))*float.Parse(txtMOMaxSpdInp1.Text)/9.549296f/1000f);
							if (isMax == false)
								isMax = true;
						}
						if (txtMOMaxTrqInp2.Visible == true && txtMOMaxTrqInp2.Text.Equals("0") == false && txtMOMaxSpdInp2.Text.Equals("0") == false)
						{
							tempPower2 = ((float.Parse(txtMOMaxTrqInp2.Text))*System.Math.Abs(float.Parse(txtMOMaxSpdInp2.Text))/9.549296f/1000f);
							if (isMax == false)
								isMax = true;
						}
						if (txtMOMaxTrqInp3.Visible == true && txtMOMaxTrqInp3.Text.Equals("0") == false && txtMOMaxSpdInp3.Text.Equals("0") == false)
						{
							tempPower3 = ((System.Math.Abs(float.Parse(txtMOMaxTrqInp3.Text)))*System.Math.Abs(float.Parse(txtMOMaxSpdInp3.Text))/9.549296f/1000f);
							if (isMax == false)
								isMax = true;
						}
						if (txtMOMaxTrqInp4.Visible == true && txtMOMaxTrqInp4.Text.Equals("0") == false && txtMOMaxSpdInp4.Text.Equals("0") == false)
						{
							tempPower4 = ((System.Math.Abs(float.Parse(txtMOMaxTrqInp4.Text)))*float.Parse(txtMOMaxSpdInp4.Text)/9.549296f/1000f);
							if (isMax == false)
								isMax = true;
						}

						
						// The largest of the four powers is shown; if no pair qualified, the
						// stored maxPwrCalc is shown.
						temp12 = Globals.Utility.Max(tempPower1, tempPower2);
						temp34 = Globals.Utility.Max(tempPower3, tempPower4);
						temp1234 = Globals.Utility.Max(temp12, temp34);
						if (isMax)
							txtMOMaxPwr.Text = Globals.Utility.RoundDecimals(temp1234).ToString();
						else
							txtMOMaxPwr.Text = maxPwrCalc;
						break;
				}
				updateModifiedData(sender, e);
			}
		}
		#endregion
	}
}
