/*
 * Implements a dialog that edits a unit's motion profile as a grid of segments (time, speed,
 * distance, accel/decel and running total) next to a graph of speed or displacement over time.
 * SegmentData is read from the project into a DataTable, and each edited row is checked and
 * completed by kinematic formulas. Every successful validation pass writes the rows back with
 * SetUnitPar, runs the project's Calculate and redraws from the computed curves. Points dragged,
 * inserted or deleted on the graph come back through events and go through the same validation.
 * previousRow, currentRowClicked, errorRow and a set of flags are shared by the grid, combo and
 * graph handlers to tell pending edits from programmatic changes. A failed check restores the rows
 * the project last accepted, and Cancel writes back the copy taken on opening.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Resources;
using DRAVEVIO.MCSize.UI.Controls.Utils;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	internal class OverloadConditions : System.Windows.Forms.Form
	{		
		private System.Windows.Forms.GroupBox grpGrid;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnReport;
		private System.Windows.Forms.GroupBox groupBox2;
		private NewDataGrid GrdMotionProfile;

		private System.Windows.Forms.GroupBox grpTimeVS;
		private ComboBoxColumn segmentDataCol;
		private ComboBoxColumn curveTypeCol;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Format for the running total distance written by ArrayToDataTable: up to three decimals
		/// and no trailing zeros, so 12.5 shows as "12.5" and 3.14159 as "3.142".
		/// </summary>
		private const string FORMAT = "0.###";
		/// <summary>
		/// Column mapping names. Index i here, in TitleArr and in ColSize describes the same grid
		/// column, and the cell indexes used throughout follow this order: 3 time, 4 speed, 5
		/// distance, 6 accel/decel, 7 total.
		/// </summary>
		private string[] ArrStr;
		private string[] TitleArr;
		//Other variables
		private string unitId;
		private string graphType = string.Empty;

		private MultiformGraph graphOverLoad;
		private DataSet DSet;
		private System.Data.DataTable MCDataTable;
		private int[] ColSize;
		/// <summary>
		/// bmb and CM both come from the form's BindingContext for the grid's table. bmb reports
		/// position changes to initNewRow, and CM's list is the DataView held in dataView.
		/// </summary>
		private System.Windows.Forms.BindingManagerBase  bmb;
		private System.Windows.Forms.CurrencyManager  CM;

		/// <summary>
		/// previousRow is the row whose edits are still unvalidated, and
		/// currentRowClicked/currentColClicked is where the user moved. validateChangedData
		/// recalculates only when these rows differ or forceValidation is set.
		/// </summary>
		private int previousRow;
		private int previousCol ;
		private int currentRowClicked;
		private int currentColClicked;
        /// <summary>
        /// Position of the last appended new row seen by initNewRow, or -1 for none. gridHitTest
        /// resets it when it points past the end of the view.
        /// </summary>
        private int pastNewRow = -1;

		/// <summary>
		/// Copy of SegmentData read on opening, which Cancel writes back to the project.
		/// </summary>
		private string[,] initSegData;

		private int Type;
		/// <summary>
		/// Index of the row currently marked invalid, or -1 for none. While it is set, new rows are
		/// disallowed and the combo columns edit this row.
		/// </summary>
		private int errorRow=-1;
		private DataView dataView;
		private Label lblErrorMsg;
		/// <summary>
		/// Segment type texts in index order. getPointTypeTable fills it, and formSegmentData uses
		/// it to turn the stored index back into text.
		/// </summary>
		private string[] cmboSegmentTypeTxt;
		private GroupBox grpErrInfo;

		private TextBox debugInfo;
		private ContextMenu cnuMultiFormGrid;
		private MenuItem cnuInsertRow;

		private float graphX;
		private float graphY;
		private GroupBox grpZoomDrag;
		private RadioButton rbtDragEnable;
		private RadioButton rbtZoomEnable;
		private RadioButton rbtSpeed;
		private RadioButton rbtDisplacement;
		private RadioButton rbtSpeedDisp;
		private HelpProvider helpProvider;
		private string axisLabelTime = "Time [s]";        
		private string axisLabelSpeed = "Speed [m/s]";
		private string axisLabelDisp = "Displacement [m]";        

		private Label lblMinY;
		private Label lblMaxY;
		private Button btnYMinMax;
		private TextBox txtMinY;
		private TextBox txtMaxY;
        private bool isMetric = true;
        private RadioButton rbtEditEnable;
        /// <summary>
        /// minY and maxY hold the speed range found by formSegmentData, and maxX holds the total
        /// time from calculateTotalTime. The prev* values are the last axis limits shown, which are
        /// restored when an axis entry is rejected.
        /// </summary>
        private float minY;
        private float maxY;
        private float maxX;
        private float prevMaxX;
        private float prevMinY;
        private float prevMaxY;

		// used in drag mode and grid change
		private bool isRestoredData;
		/// <summary>
		/// Set by any cell, combo or graph edit and cleared after a successful validation. While it
		/// is false, validateChangedData skips recalculation.
		/// </summary>
		private bool isGridDataChanged;
		private bool isDataUpdated = false;
		private bool isRightClick;
		/// <summary>
		/// isNewRowInsert stops gridRowChangeKB from validating while InsertNewRow moves the
		/// current cell. isGraphNewRow lets InsertNewRow insert from the graph even at an empty
		/// row.
		/// </summary>
		private bool isNewRowInsert;
		private bool isGraphNewRow;
		private bool isUserFocus;
		/// <summary>
		/// isRowNoUpdate makes gridRowChangeKB ignore cell changes caused by renumbering.
		/// forceValidation makes the next validateChangedData run even when the clicked row equals
		/// previousRow, and that run clears it.
		/// </summary>
		private bool isRowNoUpdate;
		private bool forceValidation;
		private GroupBox grpAxisSettings;
		private Label lblMaxX;
		private TextBox txtMaxX;
		/// <summary>
		/// Guards validateChangedData against re-entry. That method sets CurrentCell, which raises
		/// CurrentCellChanged and so calls gridRowChangeKB, which would call validateChangedData
		/// again.
		/// </summary>
		private bool isValidationInProgress = false;
		private MenuItem cnuDeleteRow;

		private string[] rowHeaders1 = {"Point 1","Point 2"};
		/// <summary>
		/// InitializeComponent must come first, because InitGraph and InitGrid read the radio
		/// buttons and attach to the grid and graph it creates. This overload sets no unitId, and
		/// it is the only one that sets the help file path.
		/// </summary>
		internal OverloadConditions()
		{
			InitializeComponent();
			graphType = "SpeedGraph";
			this.Type = 2;
			InitGraph();
			InitGrid();
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
		}

		/// <summary>
		/// unitId names the project unit whose SegmentData is edited; its father unit's
		/// RequiredType decides whether radian labels are used.
		/// </summary>
		internal OverloadConditions(int Val,string unitId)
		{
			InitializeComponent();
			graphType = "SpeedGraph";
			this.Type = Val;
			this.unitId = unitId;
			InitGraph();
			InitGrid();
		}		

		/// <summary>
		/// Copies the Graph Options radio states to the graph. toggleDragZoom calls it again before
		/// each redraw when one of those radios changes.
		/// </summary>
		void InitGraph()
		{
			graphOverLoad.IsCurveDraggable = rbtDragEnable.Checked;
            graphOverLoad.IsEditable = rbtEditEnable.Checked;
			graphOverLoad.IsZoomEnabled = rbtZoomEnable.Checked;
			graphOverLoad.SetGraphSize();
		}		

		/// <summary>
		/// The order of steps matters. The tables must exist before FillGrid binds them, FillGrid
		/// creates dataView before formGraphData reads it, and bmb is taken only after the data
		/// source is set. Any exception is shown in a message box, and the remaining steps are
		/// skipped.
		/// </summary>
		void InitGrid()
		{
			//get the new data added to grid from the graph
			graphOverLoad.UpdateGraphValues+= new GraphDataChanged(this.updateGraphValues);
			// A click on the graph clears the grid error, and graph point insert/delete requests
			// come back through addDeleteGraphSegment.
			graphOverLoad.CleanGridErrors += new ClearGridErrors(this.clearGridErrors);
			graphOverLoad.UpdateSegmentInfo += new AddDeleteSegment(this.addDeleteGraphSegment);

            try
            {
                DSet = new DataSet("NewDataSet");
                ColSize = new int[] { 50, 150, 85, 42, 65, 70, 105, 75 };
                this.ArrStr = new string[] { "Segment", "SegmentType", "AclDclType", "Time", "Speed", "Distance", "AccelDecl", "TotalDistance" };
                this.TitleArr = new string[] { "Segment", "Segment Type", "Accel/DeclType", "Time\n[s]", "Speed\n[m/s]", "Distance\n[m]", "Accel/Decl\n[m/s^2]", "Total Dist.\n[m]" };
               
                // Imperial titles are set first, and the radian titles below overwrite them, so a
                // rotary unit shows radians in either measuring system.
                this.isMetric = ProjectBridge.ProjectInterface.IsMetric;
                if (!isMetric)
                {
                    this.TitleArr[4] = "Speed \n [ft/s]";
                    this.TitleArr[5] = "Distance \n [ft]";
                    this.TitleArr[6] = "Accel/Decl\n [ft/sec^2]";
                    this.TitleArr[7] = "Total Dist.\n [ft]";
                    this.axisLabelSpeed = "Speed [ft/s]";
                    this.axisLabelDisp = "Displacement [ft]";
                }
                string rowId;
                string[,] value;

                //Ring mot adaption (Added Rev motion) ---start---
                rowId = ProjectBridge.ProjectInterface.GetFatherId(this.unitId);
                ProjectBridge.ProjectInterface.GetUnitPar(rowId, "RequiredType", out value);
                // value[0,0] is the father unit's RequiredType. drawGraphType checks the same
                // values '1' and '5' before skipping unit conversion.
                if (value[0, 0].Equals("1") || value[0, 0].Equals("5"))
                {
                    this.TitleArr[4] = "Speed \n [rad/s]";
                    this.TitleArr[5] = "Distance \n [rad]";
                    this.TitleArr[6] = "Accel/Decl\n [rad/sec^2]";
                    this.TitleArr[7] = "Total Dist.\n [rad]";
                    this.axisLabelSpeed = "Speed [rad/s]";
                    this.axisLabelDisp = "Displacement [rad]";
                }
                //Ring mot adaption (Added Rev motion) ---end---

                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "SegmentData", out value);

                //Just to keep the clone data intact with changes in grid.
                initSegData = (string[,])value.Clone();
                    
                // PtType must be built here because getPointTypeTable also fills
                // cmboSegmentTypeTxt, which formSegmentData needs during the first formGraphData.
                DSet.Tables.Add(ArrayToDataTable("DataRow", value));
                DSet.Tables.Add(getPointTypeTable("PtType"));
                DSet.Tables.Add(getAclDclTable("ADType"));
                

                MCDataTable = DSet.Tables["DataRow"];
                // DefaultValue is evaluated once here, so 4 rows give 5; initNewRow and
                // InsertNewRow overwrite the number anyway. The zero defaults make a fresh row
                // count as empty in isEmptyRow.
                this.MCDataTable.Columns["Segment"].DefaultValue = MCDataTable.Rows.Count + 1;
                MCDataTable.Columns["SegmentType"].DefaultValue = 0;
                MCDataTable.Columns["AclDclType"].DefaultValue = 0;
                MCDataTable.Columns["Time"].DefaultValue = 0;
                MCDataTable.Columns["Speed"].DefaultValue = 0;
                MCDataTable.Columns["Distance"].DefaultValue = 0;
                MCDataTable.Columns["AccelDecl"].DefaultValue = 0;
                MCDataTable.Columns["TotalDistance"].DefaultValue = 0;
                FillGrid();
                formGraphData();
                // PositionChanged fires when the user moves onto the new row at the bottom, and
                // initNewRow numbers and validates that row.
                this.bmb = this.BindingContext[this.GrdMotionProfile.DataSource];
                bmb.PositionChanged += new EventHandler(this.initNewRow);

                // DataRow.Delete in rowDelete and restoreBackupView raises these events.
                // preRowDelete fixes indexes before the delete; postRowDelete renumbers and
                // revalidates after it.
                MCDataTable.RowDeleting += new DataRowChangeEventHandler(this.preRowDelete);
                MCDataTable.RowDeleted += new DataRowChangeEventHandler(this.postRowDelete);

                // This MouseDown handler is added after the designer's gridMouseDown, and handlers
                // run in subscription order. So isRightClick is already set when gridHitTest
                // decides whether to show the context menu.
                this.GrdMotionProfile.MouseDown += new MouseEventHandler(this.gridHitTest);
                this.GrdMotionProfile.InsertNewRow += new InsertKeyPress(this.InsertNewRow);
                this.GrdMotionProfile.PreDeleteCheck += new ValidateOnDelete(this.PreDeleteCheck);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message.ToString());
            };
		}
		/// <summary>
		/// Wraps DataView.AllowNew. displayErrorMessage sets it to false while a row is in error,
		/// and a successful validation or deleting the error row sets it back to true.
		/// </summary>
		private bool allowNewRow{
			get{return this.dataView.AllowNew; }
			set{this.dataView.AllowNew = value; }
		}
		/// <summary>
		/// Builds one table style whose column styles follow ArrStr: a row header, the two combo
		/// columns, then text columns, each with editing handlers. It then binds the grid and
		/// captures the CurrencyManager and its DataView.
		/// </summary>
		private void FillGrid()
		{
			DataGridTableStyle dataGridTableStyle1 = new DataGridTableStyle();
			dataGridTableStyle1.MappingName = "DataRow";
			System.Drawing.Color navajo = System.Drawing.Color.FromArgb(212, 208, 200);

			// Widths in ColSize are for 96 DPI. At 120 DPI the ratio is 1.25, so the 150-pixel
			// Segment Type column becomes 187.
			float dpiRatio = 1.0f;
			Graphics gh = this.CreateGraphics();
			if(gh.DpiX != 96)
			{
				dpiRatio = gh.DpiX/96;
			}
			ComboBoxColumn col;
			for(int i = 0; i < MCDataTable.Columns.Count; ++i)
			{
				switch (i)
				{					
					case 0: 
						DataGridRowHeaderColumn headerCol = new DataGridRowHeaderColumn(navajo);
						headerCol.MappingName = ArrStr[i];
						headerCol.HeaderText = TitleArr[i];
                        headerCol.Width = (int)(ColSize[i] * dpiRatio);
						dataGridTableStyle1.GridColumnStyles.Add(headerCol);						
						break;
					case 1:	
						col = new ComboBoxColumn();
						col.MappingName = ArrStr[i];
						// The combo shows the Value text and stores the ID column (the index as a
						// string) in the cell.
						col.ComboBox.DataSource = DSet.Tables["PtType"];
						col.ComboBox.DisplayMember = DSet.Tables["PtType"].Columns["Value"].ColumnName;
						col.ComboBox.ValueMember = DSet.Tables["PtType"].Columns["ID"].ColumnName;
						col.HeaderText = TitleArr[i];
                        col.Width = (int)(ColSize[i] * dpiRatio);
						// Rows are made as tall as the combo so the editor fits inside a row.
						dataGridTableStyle1.PreferredRowHeight = col.ComboBox.Height;
						dataGridTableStyle1.GridColumnStyles.Add(col);
						col.ComboBox.SelectedIndexChanged +=new EventHandler(this.segmentDataChanged);
						col.ComboBox.VisibleChanged +=new EventHandler(this.toggleComboVisibility);
						col.ValidateOnClick +=new RecalculateOnClick(this.validateChangedData);
						this.segmentDataCol = col;
						break;
					case 2:
						col = new ComboBoxColumn();
						col.MappingName = ArrStr[i];
						col.ComboBox.DataSource = DSet.Tables["ADType"];
						col.ComboBox.DisplayMember = DSet.Tables["ADType"].Columns["Value"].ColumnName;
						col.ComboBox.ValueMember = DSet.Tables["ADType"].Columns["ID"].ColumnName;
						col.HeaderText = TitleArr[i];
                        col.Width = (int)(ColSize[i] * dpiRatio);
						dataGridTableStyle1.GridColumnStyles.Add(col);
						col.ComboBox.SelectedIndexChanged +=new EventHandler(this.curveTypeChanged);
						col.ComboBox.VisibleChanged +=new EventHandler(this.toggleComboVisibility);
						col.ValidateOnClick +=new RecalculateOnClick(this.validateChangedData);
						this.curveTypeCol = col;
						break;
					default: 
						// CustomTextBoxColumn receives its column index. Its DataGridDisableCell
						// event asks createReadOnlyCells whether a cell is editable for that row's
						// segment type.
						CustomTextBoxColumn txtCol = new CustomTextBoxColumn(i);
						txtCol.MappingName = ArrStr[i];
						txtCol.HeaderText = TitleArr[i];
                        txtCol.Width = (int)(ColSize[i] * dpiRatio);
						dataGridTableStyle1.GridColumnStyles.Add(txtCol);
						
						// Enter locks fields that the segment type derives, Leave normalises the
						// typed text, and KeyPress filters characters.
						txtCol.TextBox.Enter  +=new EventHandler(this.validateCellEditStatus);

						txtCol.TextBox.AcceptsReturn = false;
						txtCol.TextBox.Leave +=new EventHandler(this.cellValueChanged);
						txtCol.TextBox.KeyPress +=new KeyPressEventHandler(this.validateKeyPress);
                        
                        txtCol.DataGridDisableCell += new DataGridDisableCellHandler(this.createReadOnlyCells);

						break;
				}				
			}
			GrdMotionProfile.TableStyles.Clear();
			dataGridTableStyle1.GridLineColor = System.Drawing.Color.DimGray;
			dataGridTableStyle1.AllowSorting = false;
			GrdMotionProfile.TableStyles.Add(dataGridTableStyle1);
			GrdMotionProfile.RowHeaderWidth = 30;
			GrdMotionProfile.DataSource = this.MCDataTable;
			// Binding to a DataTable gives a CurrencyManager whose List is a DataView over the
			// table, so edits through dataView and edits in the grid reach the same rows.
			this.CM = (CurrencyManager)this.BindingContext[this.GrdMotionProfile.DataSource, this.GrdMotionProfile.DataMember];
			this.dataView =(DataView) this.CM.List;
			this.allowNewRow = true;
            gh.Dispose();
		}
	
		//used in complx motion to get the flag on content of the grid changed.
		//if the data is updates, flag will be yes, if not it will be no.
		internal bool IsMultiForm
		{ 
			// Set by cell, combo, graph and delete edits; commandHandler clears it on Cancel.
			get{return this.isDataUpdated;}
			set{this.isDataUpdated = value;}
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpGrid = new System.Windows.Forms.GroupBox();
			this.GrdMotionProfile = new DRAVEVIO.MCSize.UI.Dialogs.NewDataGrid();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnReport = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.grpAxisSettings = new System.Windows.Forms.GroupBox();
			this.txtMaxX = new System.Windows.Forms.TextBox();
			this.lblMaxX = new System.Windows.Forms.Label();
			this.txtMaxY = new System.Windows.Forms.TextBox();
			this.txtMinY = new System.Windows.Forms.TextBox();
			this.lblMaxY = new System.Windows.Forms.Label();
			this.lblMinY = new System.Windows.Forms.Label();
			this.btnYMinMax = new System.Windows.Forms.Button();
			this.grpZoomDrag = new System.Windows.Forms.GroupBox();
			this.rbtZoomEnable = new System.Windows.Forms.RadioButton();
			this.rbtDragEnable = new System.Windows.Forms.RadioButton();
			this.debugInfo = new System.Windows.Forms.TextBox();
			this.graphOverLoad = new DRAVEVIO.MCSize.UI.Controls.MultiformGraph();
			this.grpTimeVS = new System.Windows.Forms.GroupBox();
			this.rbtSpeedDisp = new System.Windows.Forms.RadioButton();
			this.rbtDisplacement = new System.Windows.Forms.RadioButton();
			this.rbtSpeed = new System.Windows.Forms.RadioButton();
			this.grpErrInfo = new System.Windows.Forms.GroupBox();
			this.lblErrorMsg = new System.Windows.Forms.Label();
			this.cnuMultiFormGrid = new System.Windows.Forms.ContextMenu();
			this.cnuInsertRow = new System.Windows.Forms.MenuItem();
			this.cnuDeleteRow = new System.Windows.Forms.MenuItem();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.rbtEditEnable = new System.Windows.Forms.RadioButton();
			this.grpGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GrdMotionProfile)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.grpAxisSettings.SuspendLayout();
			this.grpZoomDrag.SuspendLayout();
			this.grpTimeVS.SuspendLayout();
			this.grpErrInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpGrid
			// 
			this.grpGrid.Controls.Add(this.GrdMotionProfile);
			this.grpGrid.Location = new System.Drawing.Point(0, 0);
			this.grpGrid.Name = "grpGrid";
			this.grpGrid.Size = new System.Drawing.Size(712, 288);
			this.grpGrid.TabIndex = 0;
			this.grpGrid.TabStop = false;
			// 
			// GrdMotionProfile
			// 
			this.GrdMotionProfile.AllowSorting = false;
			this.GrdMotionProfile.CaptionVisible = false;
			this.GrdMotionProfile.ColumnHeaderHeight = 26;
			this.GrdMotionProfile.DataMember = "";
			this.GrdMotionProfile.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.GrdMotionProfile.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.helpProvider.SetHelpKeyword(this.GrdMotionProfile, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.GrdMotionProfile, System.Windows.Forms.HelpNavigator.Topic);
			this.GrdMotionProfile.IsRowDeletable = true;
			this.GrdMotionProfile.Location = new System.Drawing.Point(8, 16);
			this.GrdMotionProfile.Name = "GrdMotionProfile";
			this.helpProvider.SetShowHelp(this.GrdMotionProfile, true);
			this.GrdMotionProfile.Size = new System.Drawing.Size(696, 264);
			this.GrdMotionProfile.TabIndex = 0;
			this.GrdMotionProfile.UnDeleteReason = "";
			this.GrdMotionProfile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridMouseDown);
			this.GrdMotionProfile.CurrentCellChanged += new System.EventHandler(this.gridRowChangeKB);
			// 
			// btnOK
			// 
			this.helpProvider.SetHelpKeyword(this.btnOK, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.btnOK, System.Windows.Forms.HelpNavigator.Topic);
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(720, 24);
			this.btnOK.Name = "btnOK";
			this.helpProvider.SetShowHelp(this.btnOK, true);
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnCancel
			// 
			this.helpProvider.SetHelpKeyword(this.btnCancel, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.btnCancel, System.Windows.Forms.HelpNavigator.Topic);
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(720, 56);
			this.btnCancel.Name = "btnCancel";
			this.helpProvider.SetShowHelp(this.btnCancel, true);
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnReport
			// 
			this.helpProvider.SetHelpKeyword(this.btnReport, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.btnReport, System.Windows.Forms.HelpNavigator.Topic);
			this.btnReport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnReport.Location = new System.Drawing.Point(720, 88);
			this.btnReport.Name = "btnReport";
			this.helpProvider.SetShowHelp(this.btnReport, true);
			this.btnReport.Size = new System.Drawing.Size(80, 24);
			this.btnReport.TabIndex = 5;
			this.btnReport.Text = "Report";
			this.btnReport.Click += new System.EventHandler(this.commandHandler);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Controls.Add(this.grpAxisSettings);
			this.groupBox2.Controls.Add(this.grpZoomDrag);
			this.groupBox2.Controls.Add(this.debugInfo);
			this.groupBox2.Controls.Add(this.graphOverLoad);
			this.groupBox2.Controls.Add(this.grpTimeVS);
			this.groupBox2.Location = new System.Drawing.Point(0, 288);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(800, 344);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			// 
			// grpAxisSettings
			// 
			this.grpAxisSettings.Controls.Add(this.txtMaxY);
			this.grpAxisSettings.Controls.Add(this.txtMinY);
			this.grpAxisSettings.Controls.Add(this.lblMaxY);
			this.grpAxisSettings.Controls.Add(this.lblMinY);
			this.grpAxisSettings.Controls.Add(this.lblMaxX);
			this.grpAxisSettings.Controls.Add(this.txtMaxX);
			this.grpAxisSettings.Controls.Add(this.btnYMinMax);
			this.grpAxisSettings.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpAxisSettings.Location = new System.Drawing.Point(672, 216);
			this.grpAxisSettings.Name = "grpAxisSettings";
			this.grpAxisSettings.Size = new System.Drawing.Size(120, 120);
			this.grpAxisSettings.TabIndex = 12;
			this.grpAxisSettings.TabStop = false;
			this.grpAxisSettings.Text = "Graph Settings";
			// 
			// txtMaxX
			// 
			this.txtMaxX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txtMaxX.Location = new System.Drawing.Point(56, 72);
			this.txtMaxX.Name = "txtMaxX";
			this.txtMaxX.Size = new System.Drawing.Size(56, 20);
			this.txtMaxX.TabIndex = 23;
			this.txtMaxX.Text = "";
			this.txtMaxX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateTextBox);
			// 
			// lblMaxX
			// 
			this.lblMaxX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMaxX.Location = new System.Drawing.Point(16, 72);
			this.lblMaxX.Name = "lblMaxX";
			this.lblMaxX.Size = new System.Drawing.Size(40, 16);
			this.lblMaxX.TabIndex = 8;
			this.lblMaxX.Text = "Max X";
			// 
			// txtMaxY
			// 
			this.txtMaxY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txtMaxY.Location = new System.Drawing.Point(56, 48);
			this.txtMaxY.Name = "txtMaxY";
			this.txtMaxY.Size = new System.Drawing.Size(56, 20);
			this.txtMaxY.TabIndex = 22;
			this.txtMaxY.Text = "";
			this.txtMaxY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateTextBox);
			// 
			// txtMinY
			// 
			this.txtMinY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txtMinY.Location = new System.Drawing.Point(56, 24);
			this.txtMinY.Name = "txtMinY";
			this.txtMinY.Size = new System.Drawing.Size(56, 20);
			this.txtMinY.TabIndex = 21;
			this.txtMinY.Text = "";
			this.txtMinY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateTextBox);
			// 
			// lblMaxY
			// 
			this.lblMaxY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMaxY.Location = new System.Drawing.Point(16, 48);
			this.lblMaxY.Name = "lblMaxY";
			this.lblMaxY.Size = new System.Drawing.Size(40, 16);
			this.lblMaxY.TabIndex = 1;
			this.lblMaxY.Text = "Max Y";
			// 
			// lblMinY
			// 
			this.lblMinY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMinY.Location = new System.Drawing.Point(16, 24);
			this.lblMinY.Name = "lblMinY";
			this.lblMinY.Size = new System.Drawing.Size(40, 16);
			this.lblMinY.TabIndex = 0;
			this.lblMinY.Text = "Min Y";
			// 
			// btnYMinMax
			// 
			this.btnYMinMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnYMinMax.Location = new System.Drawing.Point(24, 93);
			this.btnYMinMax.Name = "btnYMinMax";
			this.btnYMinMax.Size = new System.Drawing.Size(72, 22);
			this.btnYMinMax.TabIndex = 24;
			this.btnYMinMax.Text = "Update";
			this.btnYMinMax.Click += new System.EventHandler(this.updateAxesMixMaxValues);
			// 
			// grpZoomDrag
			// 
			this.grpZoomDrag.Controls.Add(this.rbtEditEnable);
			this.grpZoomDrag.Controls.Add(this.rbtZoomEnable);
			this.grpZoomDrag.Controls.Add(this.rbtDragEnable);
			this.grpZoomDrag.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpZoomDrag, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.grpZoomDrag, System.Windows.Forms.HelpNavigator.Topic);
			this.grpZoomDrag.Location = new System.Drawing.Point(672, 112);
			this.grpZoomDrag.Name = "grpZoomDrag";
			this.helpProvider.SetShowHelp(this.grpZoomDrag, true);
			this.grpZoomDrag.Size = new System.Drawing.Size(120, 104);
			this.grpZoomDrag.TabIndex = 11;
			this.grpZoomDrag.TabStop = false;
			this.grpZoomDrag.Text = "Graph Options";
			// 
			// rbtEditEnable
			// 
			this.rbtEditEnable.Checked = true;
			this.rbtEditEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rbtEditEnable.Location = new System.Drawing.Point(8, 22);
			this.rbtEditEnable.Name = "rbtEditEnable";
			this.rbtEditEnable.Size = new System.Drawing.Size(104, 16);
			this.rbtEditEnable.TabIndex = 3;
			this.rbtEditEnable.TabStop = true;
			this.rbtEditEnable.Text = "&Edit";
			this.rbtEditEnable.CheckedChanged += new System.EventHandler(this.toggleDragZoom);
			// 
			// rbtZoomEnable
			// 
			this.rbtZoomEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtZoomEnable, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.rbtZoomEnable, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtZoomEnable.Location = new System.Drawing.Point(8, 72);
			this.rbtZoomEnable.Name = "rbtZoomEnable";
			this.helpProvider.SetShowHelp(this.rbtZoomEnable, true);
			this.rbtZoomEnable.Size = new System.Drawing.Size(104, 16);
			this.rbtZoomEnable.TabIndex = 1;
			this.rbtZoomEnable.Text = "&Zoom";
			this.rbtZoomEnable.CheckedChanged += new System.EventHandler(this.toggleDragZoom);
			// 
			// rbtDragEnable
			// 
			this.rbtDragEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtDragEnable, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.rbtDragEnable, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtDragEnable.Location = new System.Drawing.Point(8, 48);
			this.rbtDragEnable.Name = "rbtDragEnable";
			this.helpProvider.SetShowHelp(this.rbtDragEnable, true);
			this.rbtDragEnable.Size = new System.Drawing.Size(104, 16);
			this.rbtDragEnable.TabIndex = 0;
			this.rbtDragEnable.Text = "&Drag";
			this.rbtDragEnable.CheckedChanged += new System.EventHandler(this.toggleDragZoom);
			// 
			// debugInfo
			// 
			this.helpProvider.SetHelpKeyword(this.debugInfo, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.debugInfo, System.Windows.Forms.HelpNavigator.Topic);
			this.debugInfo.Location = new System.Drawing.Point(672, 16);
			this.debugInfo.Multiline = true;
			this.debugInfo.Name = "debugInfo";
			this.debugInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.helpProvider.SetShowHelp(this.debugInfo, true);
			this.debugInfo.Size = new System.Drawing.Size(120, 104);
			this.debugInfo.TabIndex = 10;
			this.debugInfo.Text = "";
			this.debugInfo.Visible = false;
			// 
			// graphOverLoad
			// 
			this.helpProvider.SetHelpKeyword(this.graphOverLoad, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.graphOverLoad, System.Windows.Forms.HelpNavigator.Topic);
			this.graphOverLoad.IsCurveDraggable = false;
			this.graphOverLoad.IsMultiCurve = false;
			this.graphOverLoad.IsZoomEnabled = true;
			this.graphOverLoad.Location = new System.Drawing.Point(8, 8);
			this.graphOverLoad.Name = "graphOverLoad";
			this.helpProvider.SetShowHelp(this.graphOverLoad, true);
			this.graphOverLoad.Size = new System.Drawing.Size(664, 320);
			this.graphOverLoad.TabIndex = 9;
			// 
			// grpTimeVS
			// 
			this.grpTimeVS.Controls.Add(this.rbtSpeedDisp);
			this.grpTimeVS.Controls.Add(this.rbtDisplacement);
			this.grpTimeVS.Controls.Add(this.rbtSpeed);
			this.grpTimeVS.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.helpProvider.SetHelpKeyword(this.grpTimeVS, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.grpTimeVS, System.Windows.Forms.HelpNavigator.Topic);
			this.grpTimeVS.Location = new System.Drawing.Point(672, 16);
			this.grpTimeVS.Name = "grpTimeVS";
			this.helpProvider.SetShowHelp(this.grpTimeVS, true);
			this.grpTimeVS.Size = new System.Drawing.Size(120, 96);
			this.grpTimeVS.TabIndex = 8;
			this.grpTimeVS.TabStop = false;
			this.grpTimeVS.Text = "Graph type";
			// 
			// rbtSpeedDisp
			// 
			this.rbtSpeedDisp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtSpeedDisp, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.rbtSpeedDisp, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtSpeedDisp.Location = new System.Drawing.Point(8, 72);
			this.rbtSpeedDisp.Name = "rbtSpeedDisp";
			this.helpProvider.SetShowHelp(this.rbtSpeedDisp, true);
			this.rbtSpeedDisp.Size = new System.Drawing.Size(88, 16);
			this.rbtSpeedDisp.TabIndex = 4;
			this.rbtSpeedDisp.Text = "All";
			this.rbtSpeedDisp.CheckedChanged += new System.EventHandler(this.graphDisplayUpdate);
			// 
			// rbtDisplacement
			// 
			this.rbtDisplacement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtDisplacement, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.rbtDisplacement, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtDisplacement.Location = new System.Drawing.Point(8, 40);
			this.rbtDisplacement.Name = "rbtDisplacement";
			this.helpProvider.SetShowHelp(this.rbtDisplacement, true);
			this.rbtDisplacement.Size = new System.Drawing.Size(104, 32);
			this.rbtDisplacement.TabIndex = 3;
			this.rbtDisplacement.Text = "Displacement vs time";
			this.rbtDisplacement.CheckedChanged += new System.EventHandler(this.graphDisplayUpdate);
			// 
			// rbtSpeed
			// 
			this.rbtSpeed.Checked = true;
			this.rbtSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtSpeed, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.rbtSpeed, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtSpeed.Location = new System.Drawing.Point(8, 24);
			this.rbtSpeed.Name = "rbtSpeed";
			this.helpProvider.SetShowHelp(this.rbtSpeed, true);
			this.rbtSpeed.Size = new System.Drawing.Size(104, 16);
			this.rbtSpeed.TabIndex = 2;
			this.rbtSpeed.TabStop = true;
			this.rbtSpeed.Text = "Speed vs time";
			this.rbtSpeed.CheckedChanged += new System.EventHandler(this.graphDisplayUpdate);
			// 
			// grpErrInfo
			// 
			this.grpErrInfo.Controls.Add(this.lblErrorMsg);
			this.grpErrInfo.Location = new System.Drawing.Point(714, 152);
			this.grpErrInfo.Name = "grpErrInfo";
			this.grpErrInfo.Size = new System.Drawing.Size(86, 136);
			this.grpErrInfo.TabIndex = 8;
			this.grpErrInfo.TabStop = false;
			this.grpErrInfo.Text = "Error info:";
			// 
			// lblErrorMsg
			// 
			this.lblErrorMsg.ForeColor = System.Drawing.Color.Red;
			this.helpProvider.SetHelpKeyword(this.lblErrorMsg, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this.lblErrorMsg, System.Windows.Forms.HelpNavigator.Topic);
			this.lblErrorMsg.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblErrorMsg.Location = new System.Drawing.Point(8, 16);
			this.lblErrorMsg.Name = "lblErrorMsg";
			this.helpProvider.SetShowHelp(this.lblErrorMsg, true);
			this.lblErrorMsg.Size = new System.Drawing.Size(73, 113);
			this.lblErrorMsg.TabIndex = 9;
			// 
			// cnuMultiFormGrid
			// 
			this.cnuMultiFormGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.cnuInsertRow,
																							 this.cnuDeleteRow});
			// 
			// cnuInsertRow
			// 
			this.cnuInsertRow.Index = 0;
			this.cnuInsertRow.Text = "Insert";
			this.cnuInsertRow.Click += new System.EventHandler(this.insertDeleteRow);
			// 
			// cnuDeleteRow
			// 
			this.cnuDeleteRow.Index = 1;
			this.cnuDeleteRow.Text = "Delete";
			this.cnuDeleteRow.Click += new System.EventHandler(this.insertDeleteRow);
			// 
			// OverloadConditions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(802, 639);
			this.Controls.Add(this.grpErrInfo);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnReport);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "EditComplexProfile.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OverloadConditions";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Motion profiles";
			this.grpGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GrdMotionProfile)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.grpAxisSettings.ResumeLayout(false);
			this.grpZoomDrag.ResumeLayout(false);
			this.grpTimeVS.ResumeLayout(false);
			this.grpErrInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region User defined methods
		/// <summary>
		/// Dispatches on the button's Name. OK only closes, because each valid edit was already
		/// written to the project by formGraphData. Cancel writes back initSegData and recalculates
		/// before closing. Report asks the project for a print preview and keeps the dialog open.
		/// </summary>
		private void commandHandler(object sender, EventArgs e)
		{
			string[,] value;
			// 1x1 placeholder passed by ref to ProjAction.
			value = new string[1,1] {{""}};
			ReturnType result;
			switch((sender as Button).Name)
			{
				case "btnOK":
					this.Close();
					break;
				case "btnCancel":
					this.isDataUpdated = false;
					result = ProjectBridge.ProjectInterface.SetUnitPar(this.unitId, "SegmentData", this.initSegData);		//set the init data to cache used for calculation
					if(result == ReturnType.OK)
					{
						ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", this.unitId, ref value);
					}					
					this.Close();
					break;
				case "btnReport":
					ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", "dutycycle", this.unitId, ref value);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Writes the grid rows to the project, recalculates if that write succeeds, then redraws
		/// according to the Graph type radio. This is the only path from grid to graph, called
		/// after each successful validation, delete, type change and graph option change.
		/// </summary>
		private void formGraphData()
		{
			string[,] value = null;
			ReturnType ret = ProjectBridge.ProjectInterface.SetUnitPar(unitId, "SegmentData", this.formSegmentData());					//set this new data to the MF file
			if(ret == ReturnType.OK)
			{
				ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", unitId, ref value);							//call calculate
			}
			this.graphOverLoad.IsMultiCurve = false;
			// For 'All', speed is drawn first as a single curve. IsMultiCurve is then switched on
			// so the displacement curve is added rather than replacing it, and the Y label lists
			// both units.
			if(this.rbtSpeedDisp.Checked)
			{
				this.drawGraphType("SpeedGraph");
				this.graphOverLoad.IsMultiCurve = true;					//set the flag to allow multi curve
				graphOverLoad.AxisLabels(axisLabelTime, axisLabelSpeed + ", " + axisLabelDisp);
				this.drawGraphType("DisplacementGraph");								//update the multicurve and graphs
			}
			else if(this.rbtDisplacement.Checked)
			{
				graphOverLoad.AxisLabels(axisLabelTime, axisLabelDisp);
				this.drawGraphType("DisplacementGraph");
			}
			else if(this.rbtSpeed.Checked)
			{
				graphOverLoad.AxisLabels(axisLabelTime, axisLabelSpeed);
				this.drawGraphType("SpeedGraph");
			}
		}

		/// <summary>
		/// Fetches the computed curve named by str and converts it to the display unit. In Drag and
		/// Edit mode it draws only the segment end points, otherwise all points. It then copies the
		/// resulting axis range into the Graph Settings boxes.
		/// </summary>
		private void drawGraphType(string str)
		{
			graphType = str;
			ArrayList lists = new ArrayList();
			HashList segGraph = null;
			// With no rows, no result is fetched, segGraph stays null and nothing is drawn.
			if(dataView.Count > 0)
			{
				ProjectBridge.ProjectInterface.GetUnitGraphResult(unitId, this.graphType, out segGraph);
			}
			if(segGraph != null)
			{
				//get the arraylist from the hash
				DictionaryEntry de = (DictionaryEntry)segGraph[0];
				lists = (ArrayList)de.Value;
				float convertRatio = 1.0f;
				bool convertToMetric = false;
				//If joint step size displacement unit is changed, convert graph values to prefered unit mode
				string[,] values = new string[1,1];
				ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "DistanceUnit", out values);
				DistanceUnitType distUnit = (DistanceUnitType)System.Enum.Parse(typeof(DistanceUnitType), values[0,0], true);
				ArrayList convertedPoints = new ArrayList();
				//Ring motor rev motion: no conversion of the graph values is needed
				string[,] loadType = null;

				// A failed or null LoadType read is treated as '0', so conversion still applies.
				ReturnType ret = ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "LoadType", out loadType);
				if (ret != ReturnType.OK || loadType == null)
				{
					loadType = new string[1,1];
					loadType[0,0] = "0";
				}
				string [,] value = null;
				string rowId  = ProjectBridge.ProjectInterface.GetFatherId(unitId);
				ProjectBridge.ProjectInterface.GetUnitPar(rowId, "RequiredType", out value);

				bool skipConversion = false;
				// Load type '1' together with father RequiredType '1' or '5' (the radian case from
				// InitGrid) leaves the points unconverted.
				if(loadType[0,0] == "1") //Rev Motion
				{
					if(value[0,0].Equals("1") || value[0,0].Equals("5"))
					{
						convertToMetric = false;
						skipConversion = true;
					}
				}

				if(!skipConversion)
				{
					// For foot the ratio is always set, but convertToMetric becomes true only in
					// an imperial project, so a metric project passes the ratio with the flag
					// false.
					if(distUnit == DistanceUnitType.foot)
					{
						convertRatio = 3.2786884f; //equals to 1/0.305
						if(!this.isMetric)
						{
							convertToMetric = true;
						}
					}
					else if(distUnit == DistanceUnitType.radian)
					{
						convertRatio = 57.295776f; //equals to 180/pi
						convertToMetric = true;
					}
					else if(distUnit == DistanceUnitType.rev)
					{
						// The rev ratio 1/(2π) and the revMinute ratio 30/π are the standard
						// factors from radians to revolutions and from rad/s to rev/min.
						convertRatio = 1.0f/(2.0f*3.14159265f);
						convertToMetric = true;
					}
					else if(distUnit == DistanceUnitType.revMinute)
					{
						convertRatio = 30.0f/(3.14159265f);
						convertToMetric = true;
					}
				}

				// lists is then replaced by the output list, so every later step sees only
				// converted points.
				Utility.ConvertGraphData(convertToMetric, convertRatio, lists, convertedPoints);
				lists = convertedPoints;

				if (lists != null)
				{
					// toggleZoom runs before drawing so IsZoomEnabled is already correct for this
					// curve.
					this.toggleZoom(lists);//to set the zoom checkbox Enabled status
					if(graphType.Equals("SpeedGraph"))
					{
						// Drag and Edit get one point per segment boundary so that each moved
						// point maps to a grid row; Zoom mode draws every sample.
						if(rbtDragEnable.Checked || rbtEditEnable.Checked)
							graphOverLoad.DrawLineGraph("SpeedGraph",this.getDragPoints(lists),System.Drawing.Color.Blue);
						else
							graphOverLoad.DrawLineGraph("SpeedGraph",lists,System.Drawing.Color.Blue);
					}
					else
					{
						if(rbtDragEnable.Checked || rbtEditEnable.Checked)
							graphOverLoad.DrawLineGraph("DisplacementGraph",this.getDragPoints(lists),System.Drawing.Color.Green);
						else
							graphOverLoad.DrawLineGraph("DisplacementGraph",lists,System.Drawing.Color.Green);
					}
					// These are the axis ranges the graph reports after drawing. The prev* copies
					// let updateAxesMixMaxValues restore a box after rejected input.
					this.txtMinY.Text = this.graphOverLoad.YMin.ToString();
					this.txtMaxY.Text = this.graphOverLoad.YMax.ToString();
					this.txtMaxX.Text = this.graphOverLoad.XMax.ToString();
					this.prevMinY = (float)this.graphOverLoad.YMin;
					this.prevMaxY = (float)this.graphOverLoad.YMax;
					this.prevMaxX = (float)this.graphOverLoad.XMax;
				}
			}
		}
		/// <summary>
		/// Zoom is offered only when the last sample's time is above 10 or there are at least 10
		/// segments. For example, 3 segments ending at 12 s enable it, and 3 segments ending at 8 s
		/// disable it. Drag mode turns the graph's zoom off even when zoom is allowed.
		/// </summary>
		private void toggleZoom(ArrayList aList)
		{
            int segmentCount = aList.Count / Utility.NUM_POINTS_PER_S_CURVE;

			if(((FloatPoint)aList[aList.Count-1]).X>10||segmentCount>=10)
				this.rbtZoomEnable.Enabled = true;
			else
				this.rbtZoomEnable.Enabled = false;

			this.graphOverLoad.IsZoomEnabled = this.rbtZoomEnable.Enabled;
			if(rbtDragEnable.Checked)
				this.graphOverLoad.IsZoomEnabled = false;
		}
		/// <summary>
		/// Keeps the first sample and then every NUM_POINTS_PER_S_CURVE-th one, which gives the
		/// start of the profile and the end of each segment. With N points per curve and a list of
		/// 3N+1 samples, segmentCount is 3 and indexes 0, N, 2N and 3N are returned.
		/// </summary>
		private ArrayList getDragPoints(ArrayList aList)
		{
            int segmentCount = aList.Count / Utility.NUM_POINTS_PER_S_CURVE;
			ArrayList dragPoints = new ArrayList(segmentCount + 1);
			int i = 0;
			dragPoints.Add(aList[0]);
			for(int x = 1;x <= segmentCount; x++)
			{
                i += Utility.NUM_POINTS_PER_S_CURVE;
				dragPoints.Add(aList[i]);
			}
			return dragPoints;
		}
		/// <summary>
		/// A row counts as empty when it lies beyond the view, or when its time, speed, distance
		/// and accel cells are all exactly the string "0", as the column defaults produce. A cell
		/// holding "0.0" does not count as zero.
		/// </summary>
		private bool isEmptyRow(int rowNum)
		{
			if(this.dataView.Count <= rowNum)
				return true;
			return (this.dataView[rowNum][3].ToString().Equals("0") && this.dataView[rowNum][4].ToString().Equals("0") && this.dataView[rowNum][5].ToString().Equals("0") && this.dataView[rowNum][6].ToString().Equals("0"));
		}
		/// <summary>
		/// Converts the view to the project's SegmentData layout, the reverse of ArrayToDataTable:
		/// [0] time, [1] speed, [2] distance, [3] accel/decel type index, [4] segment type text,
		/// [5] accel/decel. A trailing empty row is left out, and imperial values are converted
		/// back to meters.
		/// </summary>
		private string[,] formSegmentData()
		{
			int MaxNorows;
			MaxNorows = dataView.Count - 1;			
			//if Motion speed and distance is zero, we should't calculate.
			if(isEmptyRow(MaxNorows))
				MaxNorows--;	//remove last empty row

			string[,] arr = new string[MaxNorows + 1 , 6];

			// minY and maxY are seeded from row 0 only when more than two rows are written;
			// otherwise they keep earlier values. The loop keeps the lowest speed in minY and the
			// speed with the largest magnitude in maxY, so speeds 0, 4, -1 give minY -1 and maxY
			// 4.
			if(MaxNorows > 1)
			{
				minY = float.Parse(this.dataView[0][4].ToString());
				maxY = float.Parse(this.dataView[0][4].ToString());
			}
			for (int i = 0; i <= MaxNorows; i++)
			{
				arr[i,0] = this.dataView[i][3].ToString();
				arr[i,1] = this.dataView[i][4].ToString();
				arr[i,2] = this.dataView[i][5].ToString();
				arr[i,3] = this.dataView[i][2].ToString();
				// Column 1 holds the type index, so the text is looked up; getPointTypeTable must
				// therefore have run first.
				arr[i,4] = this.cmboSegmentTypeTxt[int.Parse(this.dataView[i][1].ToString())];
				arr[i,5] = this.dataView[i][6].ToString();
				
				if(float.Parse(this.dataView[i][4].ToString())<minY)
				{
					minY = float.Parse(this.dataView[i][4].ToString());
				}

				if(Math.Abs(float.Parse(this.dataView[i][4].ToString()))>Math.Abs(maxY))
				{
					maxY = float.Parse(this.dataView[i][4].ToString());
				}
			}
			// footToMeter multiplies by 0.305 without rounding, so 10 ft becomes 3.05.
			if(!this.isMetric)
			{
				for(int i=0;i<arr.GetLength(0);++i)
				{
					arr[i,1] = this.footToMeter(arr[i,1]);
					arr[i,2] = this.footToMeter(arr[i,2]);
					arr[i,5] = this.footToMeter(arr[i,5]);
				}
			}
			return arr;
		}

		/// <summary>
		/// Handles a segment type pick. Values that the column fills in itself are ignored through
		/// IsDefaultValueFill. The index goes straight into column 1 and the row is marked as
		/// changed, but recalculation waits until validateChangedData runs on leaving the row or
		/// opening another cell. Picking on the error row clears its error mark.
		/// </summary>
		private void segmentDataChanged(object sender, EventArgs e)
		{
			int index = (sender as ComboBox).SelectedIndex;
			this.debug("Inside SegmentDataChanged: " + index);
			if(!this.segmentDataCol.IsDefaultValueFill)
			{
				this.previousRow = this.GrdMotionProfile.CurrentCell.RowNumber;
				this.isGridDataChanged = true;
				this.isDataUpdated = true;
				this.segmentDataCol.NotifyOnIndexChange(sender);
				(sender as ComboBox).Hide();
				this.dataView[GrdMotionProfile.CurrentCell.RowNumber][1] = index;
				if(this.errorRow != -1 && this.errorRow == this.currentRowClicked)
				{
					this.dataView[this.errorRow].Row.ClearErrors();
					this.isRestoredData = false;
				}
				this.GrdMotionProfile.Refresh();
			}
		}
		/// <summary>
		/// Unlike segmentDataChanged, it does not write the cell itself; it redraws at once through
		/// formGraphData.
		/// </summary>
		private void curveTypeChanged(object sender, EventArgs e)
		{
			int index = (sender as ComboBox).SelectedIndex;

			this.debug("Inside curveTypeChanged " + index);
			if(!this.curveTypeCol.IsDefaultValueFill)
			{
				this.previousRow = this.GrdMotionProfile.CurrentCell.RowNumber;
				this.isGridDataChanged = true;
				this.isDataUpdated = true;
				this.curveTypeCol.NotifyOnIndexChange(sender);
				(sender as ComboBox).Hide();
				this.formGraphData();
			}
		}

		/// <summary>
		/// //returns the index of curve type combo box based on the string passed
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private int getComboIndex(string str)
		{
			switch (str)
			{
				case "Speed & Accl/Decl":							//new miss labelled text
				case "Linear":
					return 0;

				case "Speed & Time":								//new miss labelled text
				case "1/4 S Curve":
					return 1;

				case "Speed & distance":							//new miss labelled text
				case "5/8 S Curve":
					return 2;

				case "AcclDecl & distance":							//new miss labelled text
				case "Full S Curve":
					return 3;

				case "AcclDecl & time":
					return 4;

				case "Distance & time":
					return 5;

				case "Dwell segment":
					return 6;

				case "Const.Speed - distance only":
					return 7;

				case "Const.Speed- time only":
					return 8;

				case "Hold segment":
					return 9;
				default:
					return 0;
			}
		}	

		/// <summary>
		/// Runs on leaving a text cell. A blank, a lone '-' or a lone '.' becomes "0". Non-numeric
		/// text keeps focus and shows a message. Anything else is rounded to three decimals, so
		/// "2.34567" becomes "2.346".
		/// </summary>
		private void cellValueChanged(object sender, EventArgs e)
		{
			TextBox txtBox = sender as TextBox;
			if(txtBox.Text == string.Empty || txtBox.Text == "-" || txtBox.Text == ".")
			{
				txtBox.Text = "0";
				return;
			}

			if(!Globals.Validate.IsNumeric(txtBox.Text))
			{
				MessageBox.Show(this, "Please enter a valid digit","Invalid input");
				txtBox.SelectAll();
				txtBox.Focus();
				return;
			}

			txtBox.Text = formatDigit(txtBox.Text);
		}

		/// <summary>
		/// Validates one row and fills the cells its segment type derives, using v0 (the previous
		/// row's speed, or 0 for row 0) and the previous row's Distance cell. Each case reads the
		/// editable inputs from isCellEditable and rejects impossible combinations with a message
		/// that also records the column to refocus. It then writes the derived values, and the
		/// total time check must also pass.
		/// </summary>
		private bool calculateGridDetails(int segType, int rowNo)
		{
			// Any error mark left by an earlier failure is removed first; a new failure sets it
			// again through displayErrorMessage.
			if(this.errorRow>=0)
				this.dataView[this.errorRow].Row.ClearErrors();
			this.displayErrorMessage(string.Empty, 0);
			debug("Inside calculateGridDetails rowNo: " + rowNo);
			if(rowNo < 0 )
			{
				this.displayErrorMessage("Unexpected data passed for validation", 4);
				return false;
			}
			float v1;
			float t;
			float accel;
			float d;
			float v0;
			float disp;
			if(rowNo == 0 )
			{
				v0 = 0;
				disp = 0;
			}
			else
			{
				// Column 5 is the previous segment's own distance, not the running total.
				v0 = float.Parse(this.dataView[rowNo - 1][4].ToString());
				disp = float.Parse(this.dataView[rowNo - 1][5].ToString());
			}
			switch(segType)
			{
					// Speed & Accl/Decl
				case 0:
					v1 = float.Parse(this.dataView[rowNo][4].ToString());
					accel = float.Parse(this.dataView[rowNo][6].ToString());

					if(v1 == 0 && accel == 0)
					{
						//both speed and accl cannot be zero together.
						this.displayErrorMessage("Both speed and acceleration cannot be zero",4);
						return false;
					}
					if(v0 == v1)
					{
						this.displayErrorMessage("Only constant speed segment type can have initial speed and final speed as zero",4);
						return false;
					}
					if(v0 != v1 && accel == 0)
					{
						this.displayErrorMessage("Acceleration cannot be zero, if there is a change in segment speed",6);
						return false;
					}
					if(v0 == v1 && accel != 0)
					{
						this.displayErrorMessage("Acceleration must be zero, if there is no change in segment speed.",6);
						return false;
					}

					// t = Δv/a. For example, v0 2, v1 6 and accel 2 give t 2 and d = 2·2 + 2·2²/2
					// = 8. A non-positive t means the acceleration sign does not match the speed
					// change.
					t = (v1 - v0)/accel;						
					if(t <= 0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment decrease the speed/distance ",4);
						return false;
					}
					// This sign rule, repeated in most cases, lets a segment start or end at zero
					// speed but never go from positive to negative speed within one segment.
					if(v1!=0 && v0!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
					{
						this.displayErrorMessage("Initial and final speed must be of same sign. decrease speed/distance",6);
						return false;
					}				
					d = v0 * t + accel*t*t/2;

					dataView[rowNo][3] = formatDigit(t);
					dataView[rowNo][5] = formatDigit(d);
					break;

					//speed & time
				case 1:
					v1 = float.Parse(this.dataView[rowNo][4].ToString());
					t = float.Parse(this.dataView[rowNo][3].ToString());


					if(v0 == v1)
					{
						this.displayErrorMessage("Only constant speed segment type can have initial speed and final speed equal",4);
						return false;
					}

					if(v1!=0 && v0!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
					{
						this.displayErrorMessage("Initial and final speed must be of same sign. Increase time or decrease speed",6);
						return false;
					}

					if(t <= 0 && rowNo != 0)
					{
						this.displayErrorMessage("Time cannot be Zero for the segment, please check the inputs",3);
						return false;
					}

					// Row 0 may have zero time, and then accel, d and disp are all 0. Otherwise
					// accel = Δv/t: v0 0, v1 4 and t 2 give accel 2 and d 4. Column 7 then gets
					// the previous row's distance plus 4, until calculateTotalDistance rewrites
					// it.
					if(t == 0)
					{
						accel = 0;
						d = 0;
						disp = 0;
					}
					else
					{
						accel = (v1 - v0)/t;						
						d = v0*t + accel*t*t/2;
						disp = disp + d;
					}

					dataView[rowNo][5] = formatDigit(d);
					dataView[rowNo][7] = formatDigit(disp);
					dataView[rowNo][6] = formatDigit(accel);
					break;
					
					//speed & distance
				case 2:
					v1 = float.Parse(this.dataView[rowNo][4].ToString());
					d = float.Parse(this.dataView[rowNo][5].ToString());

					if(v1 == 0 && d == 0)
					{
						//both speed and distance cannot be zero.
						this.displayErrorMessage("Distance and speed cannot be zero for the segment",4);
						return false;
					}

					if(v0 == 0 && v1 == 0 && d != 0)
					{
						this.displayErrorMessage("Distance should be zero when initial and final speed of the segment are zero.",4);
						return false;
					}
					if(d == 0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment, please check the inputs",4);
						return false;
					}
					if(v1!=0 && v0!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
					{
						this.displayErrorMessage("Initial and final speed must be of same sign. Decrease speed/distance",6);
						return false;
					}
					// Time comes from the mean speed: v0 2, v1 6 and d 8 give t = 8/4 = 2 and
					// accel = 4/2 = 2. A non-positive t is rejected only when v0 is 0 or d is
					// positive, and the stored time is the absolute value.
					t = d/((v1+v0)/2);
					if(v0 == 0 && t<=0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment.Decrease speed/distance ",4);
						return false;
					}
					if(t <= 0 && d > 0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment.Decrease speed/distance ",4);
						return false;
					}

					t = Math.Abs(t);

					accel = (v1-v0)/t;

					dataView[rowNo][3] = formatDigit(t);
					dataView[rowNo][6] = formatDigit(accel);
					break;

					//acceleration and distance
				case 3:														
					d = float.Parse(this.dataView[rowNo][5].ToString());
					accel = float.Parse(this.dataView[rowNo][6].ToString());

					if(accel == 0 && d == 0)
					{
						this.displayErrorMessage("Both acceleration and distance can not be zero",
							5);
						return false;
					}
					
					if(d == 0)
					{
						this.displayErrorMessage("Distance cannot be zero in this segment",
							5);
						return false;
					}
					if(v0 == 0 && accel == 0)
					{
						this.displayErrorMessage("Initial speed and acceleration can not be zero in this segment",
							5);
						return false;
					}
					// Final speed comes from v1² = v0² + 2·a·d: v0 2, accel 2 and d 8 give num 36,
					// v1 6 and t = 8/((6+2)/2) = 2. For a negative d the root is negated.
					float num = v0*v0+2*accel*d;
					if(num<0 && d > 0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment. Decrease speed/distance",4);
						return false;
					}
					if(v0>num && accel > 0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment. Decrease speed/distance",4);
						return false;
					}
					v1 = (float)Math.Sqrt(Math.Abs(num));
					if (d < 0)
					{
						v1 = v1*(-1);
					}
					if(v1!=0 && v0!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
					{
						this.displayErrorMessage("Initial and final speed must be of same sign. Decrease speed/distance",6);
						return false;
					}
					t = d/((v1+v0)/2);
					if(t <= 0 && d > 0)
					{
						this.displayErrorMessage("Calculated current is negative for the segment. Decrease speed/distance",4);
						return false;
					}					
					t = Math.Abs(t);
					dataView[rowNo][3] = formatDigit(t);
					dataView[rowNo][4] = formatDigit(v1); 
					break;
				
					//acceleraration & time
				case 4:
					t = float.Parse(this.dataView[rowNo][3].ToString());
					if(t <= 0 && rowNo != 0)
					{
						this.displayErrorMessage("Time cannot be Zero for the segment, please check the inputs",3);
						return false;
					}
					accel = float.Parse(this.dataView[rowNo][6].ToString());
					// v1 = v0 + a·t, and d is the mean speed times t: v0 2, accel 2 and t 2 give
					// v1 6 and d 8. Row 0 may have zero time.
					v1 = v0 + accel*t;
					if(v1!=0 && v0!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
					{
						this.displayErrorMessage("Initial and final speed must be of same sign. Increase the time or decrease speed/distance",6);
						return false;
					}
					d = (v1+v0)/2*t;
					dataView[rowNo][4] = formatDigit(v1);
					dataView[rowNo][5] = formatDigit(d);
					break;

					//Time & Distance
				case 5:
					t = float.Parse(this.dataView[rowNo][3].ToString());
					d = float.Parse(this.dataView[rowNo][5].ToString());
					if(t <= 0)
					{
						this.displayErrorMessage("Time cannot be Zero for the segment",
							3);
						return false;
					}
					if(d == 0)
					{
						this.displayErrorMessage("Distance cannot be zero in this segment.",
							3);
						return false;
					}
					d = float.Parse(this.dataView[rowNo][5].ToString());
					// From d = (v0+v1)/2·t it follows that v1 = 2·(d/t − v0/2): v0 2, t 2 and d 8
					// give v1 = 2·(4−1) = 6 and accel 2.
					v1 = (d/t - v0/2)*2;
					if(v1!=0 && v0!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
					{
						this.displayErrorMessage("Initial and final speed must be of same sign. Increase the time or decrease speed/distance",6);
						return false;
					}
					accel = (v1-v0)/t;
					dataView[rowNo][4] = formatDigit(v1);
					dataView[rowNo][6] = formatDigit(accel);
					break;
					
					//dwell segment
				case 6:
					t = float.Parse(this.dataView[rowNo][3].ToString());
					// The first row is refused, tested on the grid's current cell row, and v0 must
					// be 0. So speed, distance and accel all come out 0 for the given time.
					DataGridCell cell = this.GrdMotionProfile.CurrentCell;
					if(cell.RowNumber == 0)
					{
						this.displayErrorMessage("First Segment cannot be dwell segment",3);
						return false;
					}
					if(v0 != 0)
					{
						this.displayErrorMessage("Initial speed for dwell segment must be zero",3);
						return false;
					}
					if(t <= 0)
					{
						this.displayErrorMessage("Time cannot be Zero for the segment, please check the inputs",3);
						return false;
					}
					v1 = v0;
					d = (v1+v0)/2*t;
					accel = (v1-v0)/2;
					dataView[rowNo][4] = formatDigit(v1);
					dataView[rowNo][5] = formatDigit(d);
					dataView[rowNo][6] = formatDigit(accel);
					break;
					
					// constant speed and distance only
				case 7:
					d = float.Parse(this.dataView[rowNo][5].ToString());
					v1 = v0;
					if(d == 0)
					{
						this.displayErrorMessage("Distance cannot be Zero for the segment, please check the inputs",
							5);
						return false;
					}
					if(v0 == 0)
					{
						this.displayErrorMessage("Initial speed for cannot be zero for this segment",5);
						return false;
					}
					if(Math.Sign(d)!=Math.Sign(v1))
					{
						this.displayErrorMessage("Distance and speed must be of same sign.",5);
						return false;
					}
					// Constant speed keeps v0, so t = d/v0: v0 3 and d 6 give t 2, and accel
					// (v1−v0)/2 is 0.
					t = d/((v1+v0)/2);
					if(t <= 0 && rowNo != 0 && d > 0)
					{
						this.displayErrorMessage("Computed time is less than or equals zero. decrease the distance",
							5);
						return false;
					}

					t = Math.Abs(t);
					accel =(v1-v0)/2;
					dataView[rowNo][3] = formatDigit(t);
					dataView[rowNo][4] = formatDigit(v1);
					dataView[rowNo][6] = formatDigit(accel);
					break;

					// constant speed and time only
				case 8:
					t = float.Parse(this.dataView[rowNo][3].ToString());
					v1 = v0;
					if(t <= 0 && rowNo != 0)
					{
						this.displayErrorMessage("Time cannot be Zero for the segment, please check the inputs",3);
						return false;
					}
					if(v0 == 0 )
					{
						this.displayErrorMessage("Initial speed cannot be zero for this segment",
							3);
						return false;
					}
					// d = v0·t, so v0 3 and t 2 give 6.
					d = (v1+v0)/2*t;
					accel =(v1-v0)/2;
					dataView[rowNo][4] = formatDigit(v1);
					dataView[rowNo][5] = formatDigit(d);
					dataView[rowNo][6] = formatDigit(accel);
					break;

				case 9:
					t = float.Parse(this.dataView[rowNo][3].ToString());
					// Hold follows the same rules and gives the same results as the dwell case.
					if(GrdMotionProfile.CurrentCell.RowNumber == 0)
					{
						this.displayErrorMessage("First Segment cannot be Hold segment",3);
						return false;
					}
					if(v0 != 0)
					{
						this.displayErrorMessage("Initial speed for Hold segment must be zero",3);
						return false;
					}
					if(t <= 0)
					{
						this.displayErrorMessage("Time cannot be Zero for the segment, please check the inputs",3);
						return false;
					}
					v1 = v0;
					d = (v1+v0)/2*t;
					accel = (v1-v0)/2;
					dataView[rowNo][4] = formatDigit(v1);
					dataView[rowNo][5] = formatDigit(d);
					dataView[rowNo][6] = formatDigit(accel);
					break;
			}	
			// OK is re-enabled once the segment passes. displayErrorMessage disables it again on
			// any failure, including the total time check below.
			this.btnOK.Enabled = true;

			/* Total time cannot be more than 900s */
			if(!this.calculateTotalTime())
			{
				this.displayErrorMessage("Total time cannot be more than 15 mins",3);
				return false;
			}

			// On success previousRow moves to the clicked row, so the next validateChangedData
			// starts from there.
			this.previousRow = this.currentRowClicked;

			return true;
		}

		/// <summary>
		/// Rewrites column 7 as the running sum of column 5 over all rows; distances 4, 8, 2 give
		/// totals 4, 12, 14.
		/// </summary>
		private void calculateTotalDistance()
		{
			float total = 0;
			float loca;
			for(int j = 0; j < this.dataView.Count; j++)
			{
				loca = float.Parse(this.dataView[j][5].ToString());
				total = total + loca;
				this.dataView[j][7] = this.formatDigit(total);

			}
		}

		/// <summary>
		/// This method sums up all the segments time and compares it with the maximum time limit - currently it is 900s
		/// </summary>
		private bool calculateTotalTime()
		{
			float total = 0;
			for(int j = 0; j < this.dataView.Count; j++)
			{
				total += float.Parse(this.dataView[j][3].ToString());

			}
			// The sum is also stored in maxX, which is the smallest X axis maximum that
			// updateAxesMixMaxValues accepts.
			this.maxX = total;
			if(total > 900)			
				return false;
			return true;
		}
		/// <summary>
		/// Runs on each binding position change. On the appended new row it writes the segment
		/// number (position + 1). If the position has just moved past the previous new row, that
		/// row is validated explicitly from pastNewRow. Otherwise a pending combo edit in column 1
		/// or 2 is validated. The new row's position is then remembered.
		/// </summary>
		private void initNewRow(object sender, EventArgs e)
		{
			DataRowView drv=this.dataView[bmb.Position];
			if(drv.IsNew)
			{
				drv[0] = bmb.Position + 1;
				//if the row no is not saved since it is default value fill
				if((this.bmb.Position - 1 == this.pastNewRow))
				{
					this.isGridDataChanged = true;
					this.previousRow = this.pastNewRow;
					validateChangedData();
				}
				else
				{
					if(this.currentColClicked == 1 || this.currentColClicked == 2)
						validateChangedData();
				}
			}
			if(drv.IsNew)
				this.pastNewRow = this.bmb.Position;
		}		

		/// <summary>
		/// Displays error message for incorrect and insufficient data entered in validation section
		/// </summary>
		/// <param name="msg">String containing the message to be displayed</param>
		/// <param name="colNo">Integer containing the column number to focus in case of error</param>
		private void displayErrorMessage(string msg, int colNo)
		{
			// An empty msg only clears the label. Otherwise the row number shown is previousRow+1,
			// that row becomes errorRow, and colNo is kept in previousCol so validateChangedData
			// can refocus it. New rows and OK stay blocked until a later successful validation or
			// the error row's deletion.
			if(msg.Length != 0)
			{
				this.lblErrorMsg.Text = "Row " + (previousRow+1) + ":" + msg;
				this.previousCol = colNo;
				this.errorRow = this.previousRow;

				this.allowNewRow = false;
				this.btnOK.Enabled = false;
				this.GrdMotionProfile.RowHeaderWidth = 30;
				this.GrdMotionProfile.Refresh();
			}
			else
				this.lblErrorMsg.Text = string.Empty;
		}

		/// <summary>
		/// Decides for each cell whether it is editable for the row's segment type. A non-paint
		/// request on the clicked row while an edit is pending triggers validation, so moving into
		/// a derived cell first recalculates the row.
		/// </summary>
		private void createReadOnlyCells(object sender, DataGridDisableCellEventArgs e)
		{
		   //sets the cell in the grid readonly or readwrite based on the adjacent combo box selection
			int type = getComboIndex(this.GrdMotionProfile[e.Row,1].ToString());			
			if(!this.isCellEditable(type, e.Column))
			{
				e.ColType = ColumnType.ReadOnly;
				if(!e.IsPaintCall && e.Row == this.currentRowClicked && this.isGridDataChanged)
				{
					this.validateChangedData();
					return;
				}
			}
			else
			{
				e.ColType = ColumnType.Default;
			}
		}	

		/// <summary>
		/// Builds a grid table from SegmentData, the inverse of formSegmentData; Segment is an int
		/// and every other column a string. It is also used to rebuild the last accepted project
		/// data as a 'Temp' table when a change is undone. Column 7 is summed from the distance
		/// column, converted to feet for imperial projects.
		/// </summary>
		private DataTable ArrayToDataTable(string tableName, string[,] segData)
		{
			System.Data.DataTable tbl = new System.Data.DataTable(tableName);
			tbl.Columns.Add(this.ArrStr[0], typeof(int));
			for(int i = 1; i < this.ArrStr.Length; i++)
			{
				tbl.Columns.Add(this.ArrStr[i], typeof(string));
			}

			float totalDist=0.0f;

			for(int i = 0; i < segData.GetLength(0); i++)
			{
				if (this.isMetric)
				{
					totalDist = totalDist + float.Parse(segData[i,2]);
				}
				else
				{
					totalDist = totalDist + meterToFoot(float.Parse(segData[i,2]));
				}

				DataRow row = tbl.NewRow();							
				row[0] = i + 1;
				row[1] = getComboIndex(segData[i,4]);
				// Enum.Parse is case-insensitive here and also accepts a numeric string, which is
				// what formSegmentData writes back for this column.
				row[2] = (int)System.Enum.Parse(typeof(CurveType), segData[i,3], true);
				row[3] = this.formatDigit(segData[i,0]);
				if(this.isMetric)
				{
					row[4] = this.formatDigit(segData[i,1]);
					row[5] = this.formatDigit(segData[i,2]);
					row[6] = this.formatDigit(segData[i,5]);
				}
				else
				{
					// meterToFoot divides by 0.305 and rounds to three decimals, so 1 m shows as
					// 3.279 ft.
					row[4] = this.meterToFoot(segData[i,1]);
					row[5] = this.meterToFoot(segData[i,2]);
					row[6] = this.meterToFoot(segData[i,5]);
				}
				row[7] = totalDist.ToString(OverloadConditions.FORMAT);
				tbl.Rows.Add(row);
			}
			return tbl;
		}
		/// <summary>
		/// Lists the ten segment types, each with an ID equal to its index as a string. This array
		/// order defines the numbers used by calculateGridDetails, isCellEditable and
		/// getComboIndex.
		/// </summary>
		private DataTable getPointTypeTable(string tableName)
		{
			System.Data.DataTable tbl = new System.Data.DataTable(tableName);
			this.cmboSegmentTypeTxt = new string[]{"Speed & Accl/Decl",	"Speed & Time",
													  "Speed & distance", "AcclDecl & distance",
													  "AcclDecl & time", "Distance & time",
													  "Dwell segment", "Const.Speed - distance only",
													  "Const.Speed- time only","Hold segment"};
			tbl.Columns.Add("Value", typeof(string));
			tbl.Columns.Add("ID", typeof(string));

			for(int i = 0; i < cmboSegmentTypeTxt.Length; i++)
			{
				DataRow row = tbl.NewRow();							
				row[0] = this.cmboSegmentTypeTxt[i];
				row[1] = i.ToString();
				tbl.Rows.Add(row);
			}
			return tbl;
		}

		/// <summary>
		/// The four accel/decel curve names with IDs 0–3; getComboIndex maps the same names to the
		/// same numbers.
		/// </summary>
		private DataTable getAclDclTable(string tableName)
		{
			System.Data.DataTable tbl = new System.Data.DataTable(tableName);
			string[] cmboAccelTypeTxt = {"Linear","1/4 S Curve","5/8 S Curve","Full S Curve"};

			tbl.Columns.Add("Value", typeof(string));
			tbl.Columns.Add("ID", typeof(string));

			for(int i = 0; i < cmboAccelTypeTxt.Length; i++)
			{
				DataRow row = tbl.NewRow();							
				row[0] = cmboAccelTypeTxt[i];
				row[1] = i.ToString();
				tbl.Rows.Add(row);
			}
			return tbl;
		}
		/// <summary>
		/// For 'All', Drag is unchecked and disabled and Zoom is selected; leaving 'All' enables
		/// Drag again. The graph is then redrawn for the chosen view.
		/// </summary>
		private void graphDisplayUpdate(object sender, EventArgs e)
		{
			if(rbtSpeedDisp.Checked)
			{
				rbtDragEnable.Checked = false;
				rbtZoomEnable.Checked = true;
				rbtDragEnable.Enabled = false;
			}
			else if (!rbtDragEnable.Enabled)
				rbtDragEnable.Enabled = true;
			
			this.formGraphData();
		}

		/// <summary>
		/// Only the time, speed, distance and accel columns (3–6) can be locked, so the combo and
		/// header columns always return true, and column 7 never does. Most types leave two inputs
		/// open. Dwell, hold and both constant speed types leave one.
		/// </summary>
		private bool isCellEditable(int segNo, int colNo)
		{
			//check if edit is allowed or not based on segment type and the column no passed
			if(colNo == 7)//if total distance, always return no
				return false;

			switch (segNo)
			{
				case 0://S&Acc - col 4 & 6 editable
					if(colNo == 3 || colNo == 5)
						return false;
					break;

				case 1://S&T - col 3 & 4
					if(colNo == 5 || colNo == 6)
						return false;
					break;

				case 2:// S&D - col 4 & 5
					if(colNo == 3 || colNo == 6)
						return false;
					break;

				case 3://ACL&D - col 5,6
					if(colNo == 3 || colNo == 4)
						return false;
					break;

				case 4://ACL&T - col 3,6
					if(colNo == 4 || colNo == 5)
						return false;
					break;

				case 5://D&T - col 3,5
					if(colNo == 4 || colNo == 6)
						return false;
					break;

				case 6://Dwell - col 3
					if(colNo == 4 || colNo == 5 || colNo == 6)
						return false;
					break;

				case 7://Const speed - col 5
					if(colNo == 3 || colNo == 4 || colNo == 6)
						return false;
					break;

				case 8://Const time -col 3
					if(colNo == 4 || colNo == 5 || colNo == 6)
						return false;
					break;

				case 9:// Hold segment
					if(colNo == 4 || colNo == 5 || colNo == 6)
						return false;
					break;
				default: 
					break;
			}
			return true;
		}
		/// <summary>
		/// Runs when a text cell's editor gets focus. A focus set by the restore path is consumed
		/// once and ignored. If a pending edit elsewhere fails validation, the editor is hidden.
		/// Otherwise a cell that the row's type derives is made read-only, with the row clamped to
		/// the last row when the click landed past it.
		/// </summary>
		private void validateCellEditStatus(object sender, EventArgs e)
		{
			// to verify if the the changed data is for restoring, hence not inserted
			if(this.isRestoredData)
			{
				this.isRestoredData = false;
				return;
			}
			if(this.isGridDataChanged && !this.validateChangedData())
			{
				(sender as System.Windows.Forms.TextBox).Hide();
				return;
			}

			int rowNo = this.currentRowClicked;
			int colNo = this.currentColClicked;
			if(rowNo >= dataView.Count)
				rowNo = dataView.Count - 1;
			int type = getComboIndex(this.GrdMotionProfile[rowNo, 1].ToString());
			debug("Inside validateCellEditStatus() rowNo: " + rowNo);
			if(!this.isCellEditable(type, colNo))
			{
				TextBox txtBox = sender as TextBox;
				if(txtBox != null)
				{
					txtBox.ReadOnly = true;
				}
			}

			debug("Inside validateCellEditStatus() Data not changed");
		}
		/// <summary>
		/// Filters typing in text cells using the current culture's decimal separator. Digits and
		/// control keys pass. One separator is allowed unless the text already has one that is not
		/// fully selected. '-' is allowed only in columns 4–6, when none is present or all text is
		/// selected. Any key press also marks the row changed and clears the mark on the error row.
		/// </summary>
		private void validateKeyPress(object sender, KeyPressEventArgs e)
		{	
			base.OnKeyPress(e);

			string numDecimal =  System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			char cKKey=char.Parse(numDecimal);

			bool blOk = false;

			previousRow = GrdMotionProfile.CurrentCell.RowNumber;
			previousCol = GrdMotionProfile.CurrentCell.ColumnNumber;
			this.isGridDataChanged = true;
			this.isDataUpdated = true;
			
			if(this.errorRow != -1 && this.errorRow == previousRow)
			{
				this.dataView[this.errorRow].Row.ClearErrors();
				this.isRestoredData = false;
				
			}

			if(e.KeyChar == cKKey)
			{
				if((sender as System.Windows.Forms.TextBox).Text.IndexOf(cKKey) >= 0)
				{
					if( (sender as TextBox).SelectedText.Equals((sender as TextBox).Text))
					{
						blOk = true;
					}
					else
					{
						blOk = false;
					}
				}
				else
				{
					blOk=true;
				}
			}


			/* following code will allow negative input to only certain columns in grid - for e.g: acceleration and distance */
			char cKKey1='-';
			if(e.KeyChar==cKKey1)
			{
				if(previousCol==4||previousCol==5||previousCol==6)
				{
					if((sender as TextBox).Text.IndexOf(cKKey1)<0 || (sender as TextBox).SelectedText.Equals((sender as TextBox).Text))
					{
						return;
					}
					e.Handled=true;
					return;
				}
			}
			if(!(char.IsControl (e.KeyChar)) && !char.IsDigit(e.KeyChar) && !blOk)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Central validation step, called from the cell, combo, position, mouse, insert and delete
		/// handlers. It recalculates only when the cursor has left previousRow or forceValidation
		/// is set, a change is pending and no run is already active. On success the totals are
		/// rebuilt, the data is pushed and redrawn, and the cursor goes to the clicked cell. On
		/// failure the last accepted project data is restored from previousRow down, and the row is
		/// marked and refocused.
		/// </summary>
		private bool validateChangedData()
		{
			bool ret = true;
			int rowNo = this.currentRowClicked;
			// A view holding only the unsaved new row has nothing to validate.
			if(this.dataView.Count == 1 && this.dataView[0].IsNew)
				return true;
				int colNo = this.currentColClicked;
			int newPrevRow = this.previousRow;
			if(this.previousRow != this.currentRowClicked || this.forceValidation)
			{
				if(!this.isValidationInProgress)
				{
					int type;
					this.forceValidation = false;
					this.isValidationInProgress = true;
					if(this.isGridDataChanged)
					{
						// An edit on the last row affects no other row. An earlier row changes v0
						// for every later row, so all rows from previousRow on are recalculated
						// until one fails.
						if(this.previousRow == this.dataView.Count - 1)
						{
							type = getComboIndex(this.GrdMotionProfile[this.previousRow, 1].ToString());
							ret = calculateGridDetails(type, this.previousRow);
							if(!ret)
							{
								this.CM.Refresh();
								MessageBox.Show(this, this.lblErrorMsg.Text + "\r\n Values will be restored ","Invalid input");
							}
						}
						else
						{
							for(int i = previousRow; i < dataView.Count; i++)
							{
								// The cells are parsed with float.Parse, so a formatted decimal
								// value such as "0.5" in these columns is accepted.
								if(!this.dataView[i].IsNew || float.Parse(this.dataView[i][3].ToString()) != 0 || float.Parse(this.dataView[i][4].ToString()) != 0 || float.Parse(this.dataView[i][5].ToString()) != 0 || float.Parse(this.dataView[i][6].ToString()) != 0)
								{
									type = getComboIndex(this.GrdMotionProfile[i, 1].ToString());
									this.previousRow = i;
									ret = calculateGridDetails(type, i);
									if(!ret)
									{
										this.CM.Refresh();
										MessageBox.Show(this, this.lblErrorMsg.Text + "\r\n Values will be restored ","Invalid input");
										break;
									}
								}
							}
						}
						if(ret)
						{
							calculateTotalDistance();
							this.formGraphData();
							this.previousRow = rowNo;
							this.previousCol = colNo;
							DataGridCell cell = new DataGridCell(this.previousRow,this.previousCol);
							this.GrdMotionProfile.CurrentCell = cell;
							this.errorRow = -1;
							this.allowNewRow = true;
							this.isGridDataChanged = false;

						}
						else
						{
							this.previousRow = newPrevRow;
							this.errorRow = newPrevRow;
							string[,] value;
							// The project still holds the last rows that passed validation,
							// because formGraphData writes them on each success, so reading
							// SegmentData back undoes the failed edit.
							ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "SegmentData", out value);
							this.restoreBackupView(this.previousRow ,ArrayToDataTable("Temp", value));
							if(this.dataView.Count == 0)
								return ret;
							if(this.errorRow != -1)
								this.dataView[this.errorRow].Row.RowError = this.lblErrorMsg.Text;
							this.currentRowClicked = this.errorRow;	
							this.dataView.AllowNew = true;
							this.GrdMotionProfile.CurrentCell = new DataGridCell(previousRow,previousCol);
							// Columns above 2 are text columns; their editor gets focus with
							// isRestoredData set, so validateCellEditStatus skips its checks once.
							// For combo columns, the editor text is set from the restored cell.
							if(previousCol > 2)
							{
								CustomTextBoxColumn col;

								col = (CustomTextBoxColumn) this.GrdMotionProfile.TableStyles[0].GridColumnStyles[previousCol];
								if(this.currentRowClicked != -1)
								{
									this.isRestoredData = true;
									col.TextBox.Focus();
								}
							}
							else
							{
								this.isRestoredData = true;
                                ComboBoxColumn col;
								col = (ComboBoxColumn) this.GrdMotionProfile.TableStyles[0].GridColumnStyles[previousCol];
								col.TextBox.Text =  GrdMotionProfile[previousRow, previousCol].ToString();
							}
						}
					}
				}
			}
			this.isValidationInProgress = false;
			return ret;
		}

		/// <summary>
		/// Records the clicked cell for the validation logic. On a row header click it decides
		/// whether the row may be deleted and why not, leaving the verdict in IsRowDeletable and
		/// UnDeleteReason for insertDeleteRow. The first row is protected when its speed is 0 or
		/// the next row is a constant speed type (7 or 8). A middle row is protected when the rows
		/// around it have speeds of opposite sign.
		/// </summary>
		private void gridHitTest(object sender, MouseEventArgs e)
		{
			DataGrid.HitTestInfo myHitInfo = GrdMotionProfile.HitTest(e.X, e.Y);
			if(myHitInfo.Row != -1 || myHitInfo.Column != -1)
			{
				this.currentRowClicked = myHitInfo.Row;
				this.currentColClicked = myHitInfo.Column;
				if(myHitInfo.Type == DataGrid.HitTestType.RowHeader)
				{
					this.GrdMotionProfile.IsRowDeletable = true;
					this.cnuDeleteRow.Enabled = true;
					// Insert is offered only on a non-empty row, matching InsertNewRow's own
					// check.
					this.cnuInsertRow.Enabled = !this.isEmptyRow(this.currentRowClicked);

					if(this.dataView.Count - 1 == this.errorRow) //check if blank row is added after to the error row, if so enable it
						this.dataView.AllowNew = true;

					if(this.currentRowClicked == 0 && dataView.Count == 0)
					{
						this.GrdMotionProfile.IsRowDeletable = false;
						this.GrdMotionProfile.UnDeleteReason  = "Cannot delete empty or new row";
						this.cnuDeleteRow.Enabled = false;
					}
					else if(this.currentRowClicked == 0 && dataView.Count > 1)	
					{
						int type1 = int.Parse(this.dataView[this.currentRowClicked + 1][1].ToString());
						float v0 =float.Parse(this.dataView[this.currentRowClicked][4].ToString());
						if(v0 == 0)
						{
							this.GrdMotionProfile.IsRowDeletable = false;
							this.GrdMotionProfile.UnDeleteReason  = "Cannot delete first segment with zero speed";
							this.cnuDeleteRow.Enabled = false;
						}
						else if(type1 == 7 || type1 == 8)
						{
							this.GrdMotionProfile.IsRowDeletable = false;
							this.GrdMotionProfile.UnDeleteReason  = "Cannot delete first segment, profile cannot start with dwell segment";
							this.cnuDeleteRow.Enabled = false;
						}
						else
							this.GrdMotionProfile.IsRowDeletable =true;
						
					}
					else if(this.currentRowClicked == this.dataView.Count - 1)
					{
						this.GrdMotionProfile.IsRowDeletable =true;
					}
					else if(this.currentRowClicked > this.dataView.Count - 1)
					{
						this.GrdMotionProfile.IsRowDeletable = false;
						this.GrdMotionProfile.UnDeleteReason  = "Cannot delete a new segment";
						this.cnuDeleteRow.Enabled = false;
					}
					else
					{
						float v0 =float.Parse(this.dataView[this.currentRowClicked - 1][4].ToString());
						float v1 =float.Parse(this.dataView[this.currentRowClicked + 1][4].ToString());
						if(v0!=0&&v1!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
						{							
							this.GrdMotionProfile.IsRowDeletable = false;
							this.GrdMotionProfile.UnDeleteReason  = "Cannot delete segment, speed of row before and after, current row doesnt match";
							this.cnuDeleteRow.Enabled = false;							
						}
					}

					if (this.isRightClick)
						this.cnuMultiFormGrid.Show(this.GrdMotionProfile, new System.Drawing.Point(e.X, e.Y));					
				}
			}
			else if(this.dataView.Count == 1)
			{
				// A click outside any cell with a single row forces validation of row 0, by
				// setting previousRow to 0 and the clicked row to -1.
				this.isGridDataChanged = true;
				this.GrdMotionProfile.CurrentCell = new DataGridCell(0,0);
				this.previousRow = 0;
				this.previousCol = 0;
				this.currentRowClicked = myHitInfo.Row;
				this.currentColClicked = myHitInfo.Column;
				this.validateChangedData();
				this.allowNewRow = true;
			}
			if(this.errorRow == -1)
			{
				this.segmentDataCol.EditRow = this.currentRowClicked;
				this.curveTypeCol.EditRow = this.currentRowClicked;
			}
			else
			{
				this.segmentDataCol.EditRow = this.errorRow;
				this.curveTypeCol.EditRow = this.errorRow;
			}

			//remove a new row if a new segment is inserted, but immediately delete then the row will be out of sync
			//this next if will reset it if row is out of sync
			if(this.pastNewRow >= this.dataView.Count && this.dataView.Count != 0)
				this.pastNewRow = -1;
		}

		private void debug(string msg)
		{
		}

		/// <summary>
		/// When a combo editor appears, pending changes are validated first, and the combo is
		/// hidden if that fails.
		/// </summary>
		private void toggleComboVisibility(object sender, EventArgs e)
		{
			if((sender as ComboBox).Visible)
				if(!validateChangedData())
					(sender as ComboBox).Hide();
		}

		/// <summary>
		/// After a delete, a dwell (6) row now at currentRowClicked becomes Speed &amp; Time (1).
		/// Rows are renumbered 1..n, validation restarts from the row before, and the totals and
		/// graph are refreshed.
		/// </summary>
		private void postRowDelete(object sender, DataRowChangeEventArgs e)
		{
			if(this.currentRowClicked <= this.dataView.Count - 1)
			{
				int type = getComboIndex(this.GrdMotionProfile[this.currentRowClicked, 1].ToString());
				if(type == 6)
					this.dataView[this.currentRowClicked][1] = 1;
			}

			for(int i = 0; i < dataView.Count; i++)
			{
				dataView[i][0] = (i+1).ToString();
			}
			this.CM.Refresh();
			if(this.currentRowClicked != 0)
			{
				this.previousRow = currentRowClicked - 1;
				this.isGridDataChanged = true;
			}
			this.validateChangedData();
			this.calculateTotalDistance();
			this.formGraphData();
			this.isDataUpdated = true;
		}	

		private void preRowDelete(object sender, DataRowChangeEventArgs e)
		{
			//if the row being deleted is the errorRow, this code will reset the errorrow,lblerrormsg & allowrow
			//if not, it will decrement the currentRow By 1 (since the delete happens on currentRow - 1) 
			if(int.Parse(e.Row[0].ToString()) - 1 == this.errorRow)
			{
				if(this.currentRowClicked >= this.dataView.Count - 1 && this.dataView.Count > 1)
				{
					this.previousRow = this.errorRow - 1;
					this.currentRowClicked = this.previousRow;
				}
				this.allowNewRow = true;
				this.errorRow = -1;
				this.btnOK.Enabled = true;
			}
			else if(this.currentRowClicked >= this.dataView.Count - 1)
			{
				this.currentRowClicked--;
				this.previousRow = this.currentRowClicked;
			}
			
		}

		/// <summary>
		/// Validates pending edits, then inserts a blank row with all-zero defaults before the
		/// clicked row. Renumbering runs under isRowNoUpdate, and sorting by Segment then orders
		/// the view by the new numbers. Finally the rows are written to the project without
		/// recalculating.
		/// </summary>
		private void InsertNewRow()
		{
			int newRow = 0;
			//if any new row and current row < where we wish to insert, then don't perform insert
			if(!this.isGraphNewRow && this.isEmptyRow(this.currentRowClicked))	
			{
				MessageBox.Show(this, "Current row is new row, cannot insert new rows further", "Cannot insert new row");
				return;
			}			
			
			this.forceValidation = true;
			if(!this.validateChangedData())
			{
				MessageBox.Show(this, "Error in updated data, cannot insert new row", "Cannot insert new row");
				return; //If current row has errors, throw an error dialog and cancel insert operation
			}
			newRow = this.currentRowClicked;
			
			this.isNewRowInsert = true;
			DataRow new_row = DSet.Tables["DataRow"].NewRow();
			DSet.Tables["DataRow"].Rows.InsertAt(new_row, this.currentRowClicked);

			DSet.Tables["DataRow"].AcceptChanges();
			this.isGridDataChanged = true; // if the grid is not changed, it will leave whether it is row changed or not and hence update wont happen
			this.previousRow = newRow;
			this.isRowNoUpdate = true;
			for(int i = 0; i < this.MCDataTable.Rows.Count; i++)
			{
				DSet.Tables["DataRow"].Rows[i][0] = i + 1;
			}
			this.isRowNoUpdate = false;
			this.GrdMotionProfile.CurrentCell  =  new DataGridCell(this.previousRow, previousCol);
			this.dataView.Sort = "Segment";
			this.isNewRowInsert = false;
			ReturnType ret = ProjectBridge.ProjectInterface.SetUnitPar(this.unitId, "SegmentData", this.formSegmentData());					//set this new data to the MF file
		}
		/*
		 * This method is called if validation fails and it has to restore previous view
		 */
		private void restoreBackupView(int rowStart, DataTable backup)
		{
			this.isRestoredData = true;
			int i = 0;
			if(this.dataView.Count < backup.Rows.Count)
			{
				this.dataView.AllowNew = true;
				this.InsertNewRow();
			}
			i = rowStart;
			for(; i < backup.Rows.Count; i++)
			{
				this.dataView[i].Row.ItemArray = backup.Rows[i].ItemArray;
			}

			if(this.dataView.Count > backup.Rows.Count)
			{
				i = backup.Rows.Count;
				for(; i < dataView.Count; )
				{
					this.dataView[i].Delete();
					this.dataView.Table.AcceptChanges();
				}
			}
			
			if(this.errorRow != -1)
				this.dataView[errorRow].Row.ClearErrors();
			//Must reset the pointer before trying to set it to edit - or else it points to prevNew which is remvooed
			if(this.previousRow >= this.dataView.Count)
				this.previousRow = this.dataView.Count - 1;
			if(this.dataView[this.dataView.Count - 1].IsEdit && this.dataView[this.dataView.Count - 1].IsNew)
				this.previousRow = this.dataView.Count - 2;
		}

		/// <summary>
		/// This method performs check before the row delete happens:
		/// the first row cannot be deleted, the last row can always be deleted,
		/// for other rows the following segments are recalculated without the row
		/// and the delete is refused if the recalculation fails.
		/// </summary>		
		private bool PreDeleteCheck()
		{
			bool ret = true;

			if(this.currentRowClicked == 0)
			{
				this.GrdMotionProfile.UnDeleteReason = "Motion profile can not be blank";
				return false;
			}
			else if(this.currentRowClicked == 0 || this.currentRowClicked == this.dataView.Count - 1)
				return true;

			int type;
			string[,] value;
			int i;
			// The row is overwritten with the previous row's values so the next row sees the same
			// v0 as after a real delete. With speeds 2, 6, 4 and row 1 selected, row 2 is
			// recalculated from v0 2 instead of 6. The original values are put back before
			// returning.
			object[] obj = this.dataView[currentRowClicked].Row.ItemArray;	//poor man's backup
			this.dataView[currentRowClicked].Row.ItemArray = this.dataView[currentRowClicked - 1].Row.ItemArray;
			for(i = this.currentRowClicked + 1; i < this.dataView.Count; i++)
			{
				if(!this.dataView[i].IsNew)
				{
					type = getComboIndex(this.GrdMotionProfile[i, 1].ToString());
					this.previousRow = i;
					ret = this.calculateGridDetails(type, i);	//performs validation by calling calcGrid
					if(!ret)
					{
						ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "SegmentData", out value);
						this.restoreBackupView(this.currentRowClicked ,ArrayToDataTable("Temp", value));
						this.dataView.AllowNew = true;
						this.GrdMotionProfile.UnDeleteReason = this.lblErrorMsg.Text;
						break;
					}				
				}
			}
			this.dataView[currentRowClicked].Row.ItemArray = obj;
			return ret;
		}

		/// <summary>
		/// Context menu handler; the two items are told apart by their text. Delete uses the
		/// verdict that gridHitTest left in IsRowDeletable.
		/// </summary>
		private void insertDeleteRow(object sender, EventArgs e)
		{
			if((sender as MenuItem).Text.Equals("Insert"))
				this.InsertNewRow();
			else
			{
				if(!this.GrdMotionProfile.IsRowDeletable)
				{
					MessageBox.Show(this.GrdMotionProfile.UnDeleteReason,"Unable to delete row", MessageBoxButtons.OK , MessageBoxIcon.Error);
					return;					
				}

				this.rowDelete();
			}
		}
        /// <summary>
        /// Deletes the current row selected in the grid table
        /// </summary>
        private void rowDelete()
        {

            if (!this.PreDeleteCheck())
            {
                MessageBox.Show("Cannot delete this row. \r\n Reason: " + this.GrdMotionProfile.UnDeleteReason, "Cannot perform the requested operation", MessageBoxButtons.OK);
            }
            else
            {
                // Delete on the row raises RowDeleting and RowDeleted, so preRowDelete and
                // postRowDelete run around it and revalidate the remaining rows.
                this.dataView[this.currentRowClicked].Delete();
                this.dataView.Table.AcceptChanges();
            }
        }

		private void gridMouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
				this.isRightClick = true;
			else 
				this.isRightClick = false;
		}

		/// <summary>
		/// Runs on every current cell change, including keyboard moves. A non-numeric value left in
		/// columns 3–6 sends the cursor back with a message, and isUserFocus stops the message
		/// repeating when that move raises this event again. A change of row triggers validation
		/// unless InsertNewRow is moving the cursor.
		/// </summary>
		private void gridRowChangeKB(object sender, EventArgs e)
		{
			//if from event handler in form grid changed due to insertion, discard this step
			if(this.isRowNoUpdate)
				return;

			if( this.previousRow != -1 && 
				this.previousRow < this.dataView.Count && 
				this.previousCol > 2 && this.previousCol < 7 && 
				!Globals.Validate.IsNumeric(this.GrdMotionProfile[this.previousRow, this.previousCol].ToString()))
			{
				if(!this.isUserFocus)
					MessageBox.Show(this, "Please enter a valid digit ","Invalid input");
				this.isUserFocus = true;
				this.GrdMotionProfile.CurrentCell = new DataGridCell(this.previousRow, this.previousCol);
				this.isUserFocus = false;
				return;
			}

			if(this.previousRow != this.GrdMotionProfile.CurrentCell.RowNumber)
			{
				this.currentRowClicked = this.GrdMotionProfile.CurrentCell.RowNumber;
				if(!this.isNewRowInsert)
					this.validateChangedData();
			}
		}
		/// <summary>
		/// Both overloads round to three decimals and format with the current culture, so 1.23456
		/// gives "1.235" and 2.0 gives "2".
		/// </summary>
		private string formatDigit(string strVal)
		{
			float val = float.Parse(strVal);
            return Math.Round((double)val, 3).ToString();
		}
		private string formatDigit(float floatVal)
		{
            return Math.Round((double)floatVal, 3).ToString();
		}
		private string meterToFoot(string meters)
		{
			return formatDigit((float.Parse(meters)/0.305).ToString()); 
		}
		private float meterToFoot(float meters)
		{
			return (float)(meters/0.305); 
		}
		private string footToMeter(string foot)
		{// 1 foot = 0.305 meters
			return ((float.Parse(foot)*0.305).ToString());
		}
		/// <summary>
		/// Updates the grid values in the table, recalculates the other values, vel, acc, dist
		/// Further changes the total distance travelled & updates the MF file
		/// </summary>
		/// <param name="rowNo"></param>
		/// <param name="speed"></param>
		/// <param name="time"></param>
		/// <param name="calculate"></param>
		private void updateGraphValues(int rowNo, double speed, double time, bool calculate)
		{
			// Called when a point is dragged on the graph. The row gets the new time and speed,
			// and accel = (speed − previous speed)/time, so a change from 2 to 6 in 2 s gives 2.
			// With calculate set, currentRowClicked is moved to a neighbouring row so it differs
			// from previousRow, and validateChangedData recalculates from rowNo. Row 0 uses row 1,
			// and the last row uses the one before it.
			double acc = 0, dist = 0, preVelocity = 0;
			if(rowNo > 0)
				preVelocity = float.Parse(this.dataView[rowNo - 1][4].ToString());
			acc = (speed - preVelocity)/time;
			dist = preVelocity*time+0.0*acc*(time*time);
			this.dataView[rowNo][3] = this.formatDigit((float)time);
			this.dataView[rowNo][4] = this.formatDigit((float)speed);
			this.dataView[rowNo][5] = this.formatDigit((float)dist);
			this.dataView[rowNo][6] = this.formatDigit((float)acc);
			this.isGridDataChanged = true;
			this.isDataUpdated = true;
			if (calculate)
			{
				this.previousRow = rowNo;
				this.previousCol = 3;
				this.currentColClicked = 3;
				if(rowNo == 0)
					this.currentRowClicked = 1;
				else if(rowNo == this.dataView.Count - 1)
					this.currentRowClicked = rowNo - 1;
				else
					this.currentRowClicked = rowNo + 1;
				this.validateChangedData();
			}
		}
		/// <summary>
		/// Toggles the drag & zoom option based on which graph rendered is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toggleDragZoom(object sender, EventArgs e)
		{
			InitGraph();
			formGraphData();
		}

		/// <summary>
		/// clears the grid error on clicking on the graph
		/// </summary>
		private void clearGridErrors()
		{
			if(this.errorRow != -1)
			{
				this.dataView[this.errorRow].Row.ClearErrors();
				this.errorRow = -1;
				this.lblErrorMsg.Text = string.Empty;
				this.formGraphData();
				this.GrdMotionProfile.Refresh();
			}
		}

		/// <summary>
		/// Gets the total time, used to add new newly created points
		/// </summary>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private double getTotalTime(int rowNum)
		{
			// Sums the times of rows 0..rowNum inclusive, which is the end time of that row; a
			// rowNum of -1 gives 0.
			double time = 0;
			for(int i = 0; i <= rowNum; i++)
			{
				time += float.Parse(this.dataView[i][3].ToString());
			}
			return time;
		}

		/// <summary>
		/// This method is called by updateSegmetInfo with xLoc, yLoc and delete boolean flag
		/// After calculating the position of row to insert, it calls insert new row & updates the graph info,
		/// validate if it fails, it restores to the previous data.
		/// </summary>
		/// <param name="position"></param>
		/// <param name="xLoc"></param>
		/// <param name="yLoc"></param>
		/// <param name="isDelete"></param>
		private void addDeleteGraphSegment(int position, float xLoc, float yLoc, bool isDelete)
		{
			//if position == -1 mean it is the last row, else -1 since currentRow starts at index 0
			if(position == -1)
				position = this.dataView.Count;
			else 
				position--;
			// A delete from the graph applies preDeleteCheckGraph, and rowDelete then applies
			// PreDeleteCheck as well. A refusal redraws from the unchanged rows.
			if(isDelete)
			{
				this.currentRowClicked = position;
				if(this.preDeleteCheckGraph())
					this.rowDelete();
				else
				{			
					System.Windows.Forms.MessageBox.Show("Cannot delete this row. \r\n Reason: " + this.GrdMotionProfile.UnDeleteReason,
						"Cannot perform the requested operation", System.Windows.Forms.MessageBoxButtons.OK);
					this.formGraphData();
					return;
				}
				this.calculateTotalDistance();
				this.isDataUpdated = true;
				this.formGraphData();
				return;
			}
			this.currentRowClicked = position;//insert at this row
			this.isGraphNewRow = true;
			this.graphX = xLoc;
			this.graphY = yLoc;
			// A snapshot in project layout, taken before the insert, so that a failed validation
			// can rebuild the old rows through ArrayToDataTable.
			string[,] value = this.formSegmentData();

			this.InsertNewRow();

			//Calculate the row based on input & recalculate the other values & update the graph
			this.updateNewGraphSegment(position, xLoc, yLoc);

			this.forceValidation = true;
			// Forced validation recalculates from the new row. On failure the inserted row is
			// removed and the snapshot is restored.
			if(!this.validateChangedData())
			{
				this.dataView[this.currentRowClicked].Delete();
				this.dataView.Table.AcceptChanges();
				this.restoreBackupView(currentRowClicked, ArrayToDataTable("Temp", value));
				this.formGraphData();
			}
			this.isGraphNewRow = false;
		}

		/// <summary>
		/// this method is called to insert a new row after the segment to which xLoc and yLoc belong
		/// </summary>
		/// <param name="rowNo"></param>
		/// <param name="time"></param>
		/// <param name="speed"></param>
		private void updateNewGraphSegment(int rowNo, double time, double speed)
		{
			// Splits a segment at the clicked time. With a following row, the new row takes the
			// part before the click and the old segment the remainder. For example, earlier rows
			// ending at 4 s, an old 6 s segment and a click at 7 s give 3 s to each. At the end of
			// the profile the new row runs from the current end to the click, so end 10 s and
			// click 12 s give 2 s. The row becomes Speed & Time with the clicked speed.
			double acc = 0, dist = 0, preVelocity = 0, total = 0, timeLeft = 0;
			if(this.dataView.Count > rowNo + 1)
			{
				total = this.getTotalTime(rowNo + 1);
				double timeLeftAfterT = total - time;
				timeLeft = float.Parse(this.dataView[rowNo+1][3].ToString()) - timeLeftAfterT;
				this.dataView[rowNo+1][3] = this.formatDigit((float)timeLeftAfterT);
				this.dataView[rowNo][3] = this.formatDigit((float)timeLeft);
				time = (float)timeLeft;
			}
			else
			{
				total = this.getTotalTime(rowNo - 1);
				timeLeft = time - total;
				this.dataView[rowNo][3] = this.formatDigit((float)timeLeft);
			}
			if(rowNo > 0)
				preVelocity = float.Parse(this.dataView[rowNo - 1][4].ToString());
			acc = (speed - preVelocity)/time;
			dist = preVelocity*time+0.0*acc*(time*time);
			this.dataView[rowNo][1] = 1;
			this.dataView[rowNo][4] = this.formatDigit((float)speed);
			this.dataView[rowNo][5] = this.formatDigit((float)dist);
			this.dataView[rowNo][6] = this.formatDigit((float)acc);
			this.calculateTotalDistance();
			this.isNewRowInsert = true;
			this.isDataUpdated = true;
			ReturnType ret = ProjectBridge.ProjectInterface.SetUnitPar(this.unitId, "SegmentData", this.formSegmentData());
		}

		/// <summary>
		/// Do the validation if row can be deleted
		/// </summary>
		/// <returns></returns>
		private bool preDeleteCheckGraph()
		{
			// Applies the same deletability rules as a row header click in gridHitTest, without
			// touching the context menu. The result is left in IsRowDeletable and UnDeleteReason
			// for the caller's message.
			this.GrdMotionProfile.IsRowDeletable =true;
			if(this.currentRowClicked == 0 && this.dataView.Count >1)	
			{
				int type1 = int.Parse(this.dataView[this.currentRowClicked + 1][1].ToString());
				float visible_vel =float.Parse(this.dataView[this.currentRowClicked][4].ToString());
				if(visible_vel == 0)
				{
					this.GrdMotionProfile.IsRowDeletable = false;
					this.GrdMotionProfile.UnDeleteReason  = "Cannot delete first segment with zero speed";
				}
				else if(type1 == 7 || type1 == 8)
				{
					this.GrdMotionProfile.IsRowDeletable = false;
					this.GrdMotionProfile.UnDeleteReason  = "Cannot delete first segment, profile cannot start with dwell segment";
				}
				else
					this.GrdMotionProfile.IsRowDeletable =true;
			}
			else if(this.currentRowClicked == this.dataView.Count - 1)
			{
				this.GrdMotionProfile.IsRowDeletable =true;
			}
			else
			{
				float v0 =float.Parse(this.dataView[this.currentRowClicked - 1][4].ToString());
				float v1 =float.Parse(this.dataView[this.currentRowClicked + 1][4].ToString());
				if(v0!=0&&v1!=0 &&(Math.Sign(v1)!=Math.Sign(v0)))
				{							
					this.GrdMotionProfile.IsRowDeletable = false;
					this.GrdMotionProfile.UnDeleteReason  = "Cannot delete segment, speed of row before and after, current row doesn't match";
				}
			}

			return this.GrdMotionProfile.IsRowDeletable;
		}

        /// <summary>
        /// Updates graph settings based on user changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateAxesMixMaxValues(object sender, System.EventArgs e)
        {
            // Applies the Graph Settings boxes. Min Y must not exceed the lowest speed, Max Y must
            // not be below maxY from formSegmentData, and Max X must not be below the total time.
            // A rejected box is reset to its last accepted value, and only the first rejection
            // shows a message. Both Y limits are applied only if both pass, while X is checked and
            // applied on its own.
            bool error = false;
            // Validation - Numeric
            if (!Globals.Validate.IsNumeric(this.txtMinY.Text))
            {
                MessageBox.Show(this, "Please enter a valid margin", "Invalid input");
                this.txtMinY.Text = this.prevMinY.ToString();
                error = true;
            }
            // Validation - X below minimum velocity/displacement
            else if (float.Parse(this.txtMinY.Text) > minY || float.Parse(this.txtMinY.Text) > maxY)
            {
                MessageBox.Show(this, "Please enter a valid margin", "Invalid input");
                this.txtMinY.Text = this.prevMinY.ToString();
                error = true;
            }

            if (!Globals.Validate.IsNumeric(this.txtMaxY.Text))
            {
                if (!error)
                {
                    MessageBox.Show(this, "Please enter a valid margin", "Invalid input");
                }
                this.txtMaxY.Text = this.prevMaxY.ToString();
                error = true;
            }
                // Validation - X above maximum velocity/displacement
            else if (float.Parse(this.txtMaxY.Text) < maxY)
            {
                if (!error)
                {
                    MessageBox.Show(this, "Please enter a valid margin", "Invalid input");
                }
                this.txtMaxY.Text = this.prevMaxY.ToString();
                error = true;
            }

            if (!error)
            {
                this.graphOverLoad.SetYAxisMinMax(double.Parse(this.txtMinY.Text), double.Parse(this.txtMaxY.Text));
                this.prevMinY = float.Parse(this.txtMinY.Text);
                this.prevMaxY = float.Parse(this.txtMaxY.Text);
            }

            if (!Globals.Validate.IsNumeric(this.txtMaxX.Text))
            {
                if (!error)
                {
                    MessageBox.Show(this, "Please enter a valid margin", "Invalid input");
                }
                this.txtMaxX.Text = this.prevMaxX.ToString();
                return;
            }

            // Validation - X below minimum total time
            if (float.Parse(this.txtMaxX.Text) < maxX)
            {
                if (!error)
                {
                    MessageBox.Show(this, "Please enter a valid margin", "Invalid input");
                }
                this.txtMaxX.Text = this.prevMaxX.ToString();
                return;
            }

            this.graphOverLoad.SetXAxisMinMax(0, double.Parse(this.txtMaxX.Text));
            this.prevMaxX = float.Parse(this.txtMaxX.Text);
        }

		private void validateTextBox(object sender,KeyPressEventArgs e)
		{
            // allow all numeric characters, "-" (minus) character, and appropriate nav keys
			if(e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == 8 || e.KeyChar == Convert.ToChar(Convert.ToByte('\r')) || e.KeyChar == 11 || e.KeyChar == '-')
				return;
			e.Handled = true;

		}
		#endregion
	}
}
