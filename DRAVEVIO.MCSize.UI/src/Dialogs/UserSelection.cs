/*
 * Shows a read-only grid of selection alternatives for one unit and stores the row the user picks.
 * The unit-id constructor sets up help and a column provider, then fetches the list from
 * ProjectBridge into calcList. FillGrid sizes and titles the columns by the unit id's prefix and
 * required type, then binds the provider's table. A click selects a row through SelectRow. OK or a
 * double-click on the grid goes through commandHandler, which asks for confirmation, sends the row
 * index back, closes and asks the UI to refresh. A null calcList means there is nothing to store,
 * so commandHandler then only closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI.Controls.Utils;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary> Class for the UserSelection window
	/// </summary>
    internal class UserSelection : System.Windows.Forms.Form
    {
        #region Private and internal class variables
        System.ComponentModel.Container components;
		/// <summary> GridColoumnProvider object for grid data</summary>
		GridColumnProvider GrdColProvider;
		/// <summary> DataGridTableStyle object for grid data</summary>
		private DataGridTableStyle TableStyle=null;
        /// <summary>
        /// UnitId of the corresponding user selection component.
        /// </summary>
        private string unitId;
        /// <summary>
        /// Cancel button.
        /// </summary>
        private Button btnCancel;
        /// <summary>
        /// Ok button.
        /// </summary>
        private Button btnOk;
        /// <summary>
        /// Label for Catalogue.
        /// </summary>
        private Label lblCatalogue;
        /// <summary>
        /// GroupBox, which contains all the motor data from Catalogue.
        /// </summary>
        private GroupBox grpSelection;
        /// <summary>
        /// Grid control for motor data.
        /// </summary>
        private MCSizeDataGrid grdData;
		private HelpProvider helpProvider;
		/// <summary>
		/// Selection alternatives filled by the GetList action, one row per alternative; null after
		/// a failed fetch.
		/// </summary>
		private string[,] calcList;
        #endregion

       
		/// <summary>
		/// Construtor
		/// </summary>
        internal UserSelection()
        {
            // Builds only the controls: no unit id is set and no list is loaded, so calcList stays
            // null and a command just closes the dialog.
            InitializeComponent();			
        }

		/// <summary>
		/// Init method
		/// </summary>
		/// <param name="unitId"></param>
        internal UserSelection(string unitId)
        {
            InitializeComponent();
			// The help file name is appended directly to the path returned by the UI bridge.
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
            // The provider must exist before InitUserSelectionList, which stores the data in it
            // and builds the table style from it.
            this.GrdColProvider    = new GridColumnProvider();
			this.unitId           = unitId;
            // Runs after unitId is assigned, because both the fetch and FillGrid depend on it.
            this.InitUserSelectionList();
        }
        #region Private methods
        /// <summary>
        /// Retrieves a list of the Unit selection alternatives and sets it to the grid.
        /// </summary>
        private void InitUserSelectionList()
        {
            ReturnType type;
			string tableName = string.Empty;
			int      cntr_cols =0; 
			// The action fills calcList through the ref parameter, and the return value reports
			// whether it succeeded.
			type = ProjectBridge.ProjectInterface.ProjAction("UserSelection", "GetList", unitId, ref calcList);
			// Returns early when the list is null or the call failed; the list is then cleared so
			// that no selection is stored from it.
			if(calcList == null || type != ReturnType.Success)
			{
				calcList = null;
                return;
			}
			tableName = "UserSelection";
			// The provider keeps the array under this table name; FillGrid later reads it back
			// with GetTable under the same name.
			this.GrdColProvider.SetDataSource(tableName, calcList);
			// One column type for each column of the array, as given by GetLength(1).
			ColType[] colHeader = new ColType[calcList.GetLength(1)] ;
			colHeader[0]=ColType.String;
			for(cntr_cols=0;cntr_cols<calcList.GetLength(1);cntr_cols++)
			{
				colHeader[cntr_cols] = ColType.Double;
			}
			// The style's column styles are the ones FillGrid then indexes by position, so their
			// count follows the array's column count.
			this.TableStyle = GrdColProvider.CreateTableStyle(tableName, colHeader);
            this.FillGrid(tableName, this.TableStyle);
            // Set after binding, so catalogue values in the grid can't be edited.
            this.grdData.ReadOnly = true;
			// Preselects the first row whose column 1 holds "0" and stops there; if no row
			// matches, nothing is preselected.
			for(cntr_cols=0;cntr_cols<calcList.GetLength(0);cntr_cols++)
            {
                if(calcList[cntr_cols, 1] == "0")
                {
                    this.grdData.Select(cntr_cols);
                    break;
                }
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Filles the datagrid with data.
        /// </summary>
        /// <param name="tableName">Tablename for the DataSource.</param>
        /// <param name="TableStyle">Tablestyle for the DataGrid.</param>
        private void FillGrid(string tableName, DataGridTableStyle TableStyle)
        {
            // If a motor's required type is none of the handled values, both flags stay false;
            // widths then keep the provider's defaults and only the shared headers are set.
            bool isIM = false;
            bool isDC = false;

            // Removes any earlier style so the grid holds only the style added at the end.
            this.grdData.TableStyles.Clear();
            // Widths are given for 96 DPI and scaled by horizontal DPI; at 120 DPI scale is 1.25,
            // so a width of 35 becomes (int)43.75 = 43.
            float scale = 1.0f;
            Graphics graphics = this.CreateGraphics();
            if (graphics.DpiX != 96)
            {
                scale = graphics.DpiX / 96.0f;
            }

            #region Create motor data grid
            // Substring(0, 2) requires a unit id of at least two characters, otherwise it throws.
            if (this.unitId.Substring(0, 2) == "MO")
            {
                ReturnType retStatus;
                string[,] requiredType;
                retStatus = ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "RequiredType", out requiredType);
                // A failed call, a null array or a null first element all fall back to "0", so the
                // Equals checks below never run on null.
                if (retStatus != ReturnType.Success || requiredType == null)
                {
                    requiredType = new string[1, 1];
                    requiredType[0, 0] = "0";
                }
                else if (requiredType[0, 0] == null)
                {
                    requiredType = new string[1, 1];
                    requiredType[0, 0] = "0";
                }

                // "1" and "5" select the DC layout and "0" the IM layout; for "4" the choice
                // depends on whether Utility.UsrInductionMotIndex is 4.
                if (requiredType[0, 0].Equals("1"))
                {                              // 1 = DC
                    isDC = true;
                }
                else if (requiredType[0, 0].Equals("0"))
                {
                    isIM = true;
                }
                else if (requiredType[0, 0].Equals("4"))
                {
                    if (DRAVEVIO.MCSize.Globals.Utility.UsrInductionMotIndex == 4)
                    {
                        isDC = true;
                    }
                    else
                    {
                        isIM = true;
                    }
                }
                else if (requiredType[0, 0].Equals("5"))
                {
                    isDC = true;
                }
                if (isDC)
                { // DC
                    // The DC layout indexes up to column 14, so the table needs at least 15
                    // columns; the width of 0 hides the type designation column.
                    TableStyle.GridColumnStyles[0].Width = (int)(1 * scale);
                    TableStyle.GridColumnStyles[1].Width = (int)(35 * scale);
                    TableStyle.GridColumnStyles[2].Width = (int)(0 * scale);
                    TableStyle.GridColumnStyles[3].Width = (int)(60 * scale);
                    TableStyle.GridColumnStyles[4].Width = (int)(35 * scale);
                    TableStyle.GridColumnStyles[5].Width = (int)(65 * scale);
                    TableStyle.GridColumnStyles[6].Width = (int)(35 * scale);
                    TableStyle.GridColumnStyles[7].Width = (int)(45 * scale);
                    TableStyle.GridColumnStyles[8].Width = (int)(50 * scale);
                    TableStyle.GridColumnStyles[9].Width = (int)(73 * scale);
                    TableStyle.GridColumnStyles[10].Width = (int)(73 * scale);
                    TableStyle.GridColumnStyles[11].Width = (int)(70 * scale);
                    TableStyle.GridColumnStyles[12].Width = (int)(40 * scale);
                    TableStyle.GridColumnStyles[13].Width = (int)(53 * scale);
                    TableStyle.GridColumnStyles[14].Width = (int)(85 * scale);
                    TableStyle.GridColumnStyles[8].HeaderText = "Tmax/Tn";
                    TableStyle.GridColumnStyles[14].HeaderText = "Thermal margin";
                }
                else if (isIM)
                {  // IM
                    // The IM layout stops at column 13 and keeps the type designation column
                    // visible.
                    TableStyle.GridColumnStyles[0].Width = (int)(1 * scale);
                    TableStyle.GridColumnStyles[1].Width = (int)(35 * scale);
                    TableStyle.GridColumnStyles[2].Width = (int)(135 * scale);
                    TableStyle.GridColumnStyles[3].Width = (int)(70 * scale);
                    TableStyle.GridColumnStyles[4].Width = (int)(35 * scale);
                    TableStyle.GridColumnStyles[5].Width = (int)(75 * scale);
                    TableStyle.GridColumnStyles[6].Width = (int)(35 * scale);
                    TableStyle.GridColumnStyles[7].Width = (int)(45 * scale);
                    TableStyle.GridColumnStyles[8].Width = (int)(60 * scale);
                    TableStyle.GridColumnStyles[9].Width = (int)(75 * scale);
                    TableStyle.GridColumnStyles[10].Width = (int)(75 * scale);
                    TableStyle.GridColumnStyles[11].Width = (int)(70 * scale);
                    TableStyle.GridColumnStyles[12].Width = (int)(75 * scale);
                    TableStyle.GridColumnStyles[13].Width = (int)(85 * scale);
                    TableStyle.GridColumnStyles[8].HeaderText = "Tmax[Nm]";
                }
                // These headers are shared by both motor layouts and are also set when neither
                // flag is true; column 8's header is set only inside the branches.
                TableStyle.GridColumnStyles[0].HeaderText = string.Empty;
                TableStyle.GridColumnStyles[1].HeaderText = "#";
                TableStyle.GridColumnStyles[2].HeaderText = "Type designation";
                TableStyle.GridColumnStyles[3].HeaderText = "Power[kW]";
                TableStyle.GridColumnStyles[4].HeaderText = "Poles";
                TableStyle.GridColumnStyles[5].HeaderText = "Speed[rpm]";
                TableStyle.GridColumnStyles[6].HeaderText = "In[A]";
                TableStyle.GridColumnStyles[7].HeaderText = "Tn[Nm]";
                TableStyle.GridColumnStyles[9].HeaderText = "Tcont margin";
                TableStyle.GridColumnStyles[10].HeaderText = "Tmax margin";
                TableStyle.GridColumnStyles[11].HeaderText = "Inertia ratio";
                TableStyle.GridColumnStyles[12].HeaderText = "Im[A]";
                TableStyle.GridColumnStyles[13].HeaderText = "Immax[A]";
            }
            else if (this.unitId.Substring(0, 2) == "IN" || this.unitId.Substring(0, 2) == "SU")
            {
                // IN and SU units share columns 0 to 8; column 8 gets its width here, but its
                // header is chosen below.
                TableStyle.GridColumnStyles[0].Width = (int)(1 * scale);
                TableStyle.GridColumnStyles[0].HeaderText = "";
                TableStyle.GridColumnStyles[1].Width = (int)(35 * scale);
                TableStyle.GridColumnStyles[1].HeaderText = "#";
                TableStyle.GridColumnStyles[2].Width = (int)(130 * scale);
                TableStyle.GridColumnStyles[2].HeaderText = "Type designation";
                TableStyle.GridColumnStyles[3].Width = (int)(90 * scale);
                TableStyle.GridColumnStyles[3].HeaderText = "Power kW";
                TableStyle.GridColumnStyles[4].Width = (int)(80 * scale);
                TableStyle.GridColumnStyles[4].HeaderText = "Icont [A]";
                TableStyle.GridColumnStyles[5].Width = (int)(75 * scale);
                TableStyle.GridColumnStyles[5].HeaderText = "Margin";
                TableStyle.GridColumnStyles[6].Width = (int)(110 * scale);
                TableStyle.GridColumnStyles[6].HeaderText = "Imax [A] (peak)";
                TableStyle.GridColumnStyles[7].Width = (int)(85 * scale);
                TableStyle.GridColumnStyles[7].HeaderText = "Margin";
                TableStyle.GridColumnStyles[8].Width = (int)(135 * scale);
                if (this.unitId.Substring(0, 2) == "IN")
                {
                    ReturnType retStatus;
                    string[,] requiredType;
                    retStatus = ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "RequiredType", out requiredType);
                    if (retStatus != ReturnType.Success || requiredType == null)
                    {
                        requiredType = new string[1, 1];
                        requiredType[0, 0] = "0";
                    }
                    else if (requiredType[0, 0] == null)
                    {
                        requiredType = new string[1, 1];
                        requiredType[0, 0] = "0";
                    }

                    // Type "0", or the fallback, keeps one header; any other value relabels column
                    // 8 and also uses columns 9 and 10, so the table then needs at least 11
                    // columns.
                    if (requiredType[0, 0] == "0")
                    {
                        TableStyle.GridColumnStyles[8].HeaderText = "Dyn current margin";
                    }
                    else
                    {
                        TableStyle.GridColumnStyles[8].HeaderText = "Current integrator level";
                        TableStyle.GridColumnStyles[9].HeaderText = "Overload mode";
                        TableStyle.GridColumnStyles[9].Width = (int)(85 * scale);
                        TableStyle.GridColumnStyles[10].HeaderText = "Switching mode [kHz]";
                        TableStyle.GridColumnStyles[10].Width = (int)(115 * scale);
                    }
                }
                else
                {
                    // SU units always use this header.
                    TableStyle.GridColumnStyles[8].HeaderText = "Dyn current margin";
                }
            }
            // These settings apply to every unit type, including ids whose prefix matches no
            // branch.
            TableStyle.GridLineColor = Color.DimGray;
            TableStyle.RowHeadersVisible = false;

            // Sorting is off, so a grid row number stays equal to its index in calcList, which
            // commandHandler sends back as the selection.
            TableStyle.AllowSorting = false;

            // The style is added before the table is bound.
            this.grdData.TableStyles.Add(TableStyle);
            this.grdData.DataSource = GrdColProvider.GetTable(tableName);

            // The cast assumes the bound source exposes a DataView, as a DataTable does; turning
            // off AllowNew removes the empty new-row line.
            CurrencyManager myCurrencyManager = (CurrencyManager)this.BindingContext[this.grdData.DataSource, this.grdData.DataMember];
            ((DataView)myCurrencyManager.List).AllowNew = false;
            // The Graphics taken for DPI scaling is released once the layout is done.
            graphics.Dispose();
            #endregion
			
        }
        #endregion

        #region Memory and resource handling
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on explicit disposal; the base form is
			// disposed in both cases.
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		#region Windows Forms Initialization
		/// <summary>
		/// This method initializes the visual components of this form.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCatalogue = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpSelection = new System.Windows.Forms.GroupBox();
			this.grdData = new DRAVEVIO.MCSize.Globals.MCSizeDataGrid();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.grpSelection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
			this.SuspendLayout();
			// 
			// lblCatalogue
			// 
			this.lblCatalogue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCatalogue.Location = new System.Drawing.Point(485, 0);
			this.lblCatalogue.Name = "lblCatalogue";
			this.lblCatalogue.Size = new System.Drawing.Size(115, 18);
			this.lblCatalogue.TabIndex = 0;
			this.lblCatalogue.Text = "Catalogue data";
			this.lblCatalogue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider.SetHelpKeyword(this.btnCancel, "UserSel.htm");
			this.helpProvider.SetHelpNavigator(this.btnCancel, System.Windows.Forms.HelpNavigator.Topic);
			this.btnCancel.Location = new System.Drawing.Point(914, 378);
			this.btnCancel.Name = "btnCancel";
			this.helpProvider.SetShowHelp(this.btnCancel, true);
			this.btnCancel.Size = new System.Drawing.Size(96, 28);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnOk
			// 
			this.helpProvider.SetHelpKeyword(this.btnOk, "UserSel.htm");
			this.helpProvider.SetHelpNavigator(this.btnOk, System.Windows.Forms.HelpNavigator.Topic);
			this.btnOk.Location = new System.Drawing.Point(1019, 378);
			this.btnOk.Name = "btnOk";
			this.helpProvider.SetShowHelp(this.btnOk, true);
			this.btnOk.Size = new System.Drawing.Size(96, 28);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.commandHandler);
			// 
			// grpSelection
			// 
			this.grpSelection.Controls.Add(this.grdData);
			this.grpSelection.Location = new System.Drawing.Point(10, 18);
			this.grpSelection.Name = "grpSelection";
			this.grpSelection.Size = new System.Drawing.Size(1107, 351);
			this.grpSelection.TabIndex = 6;
			this.grpSelection.TabStop = false;
			// 
			// grdData
			// 
			this.grdData.CaptionVisible = false;
			this.grdData.DataMember = "";
			this.grdData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.helpProvider.SetHelpKeyword(this.grdData, "UserSel.htm");
			this.helpProvider.SetHelpNavigator(this.grdData, System.Windows.Forms.HelpNavigator.Topic);
			this.grdData.Location = new System.Drawing.Point(10, 18);
			this.grdData.Name = "grdData";
			this.grdData.ReadOnly = true;
			this.helpProvider.SetShowHelp(this.grdData, true);
			this.grdData.Size = new System.Drawing.Size(1095, 324);
			this.grdData.TabIndex = 2;
			this.grdData.DoubleClick += new System.EventHandler(this.commandHandler);
			this.grdData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SelectRow);
			// 
			// UserSelection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.AutoScroll = true;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(1122, 415);
			this.Controls.Add(this.grpSelection);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblCatalogue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "UserSel.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserSelection";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Manual Selection";
			this.grpSelection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		#endregion
		
		/// <summary>
		/// Event handler for MouseUp Event on DataGrid.
		/// <para>Selects the clicked row.</para>
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Mouse event argument.</param>
		private void SelectRow(object sender, MouseEventArgs e)
		{
			// Hit-tests the release point: only a hit on a cell moves the current cell and
			// highlights the whole row, and clicks elsewhere change nothing.
			Point mousePt = new Point(e.X, e.Y);
            DataGrid.HitTestInfo hitTestInfo = this.grdData.HitTest(mousePt);
			if(hitTestInfo.Type == DataGrid.HitTestType.Cell)
			{
				this.grdData.CurrentCell = new DataGridCell(hitTestInfo.Row, hitTestInfo.Column);
                this.grdData.Select(hitTestInfo.Row);
			}
		}

		#region Event handling
        /// <summary>
        /// Event handler for commands.
        /// </summary>
        /// <param name="sender">Command sender.</param>
        /// <param name="e">Command arguments.</param>
        private void commandHandler(object sender, EventArgs e)
        {
            #region Declarations
            // Shared by the Cancel and OK clicks and by a double-click on the grid.
            ReturnType type;
            string[,] calcData = null;
            #endregion

            #region Check Sender 
            if (sender is Button)
            {
                // Cancel closes without storing anything.
                if ((sender as Button).Name.Equals("btnCancel"))
                {
                    Close();
                    return;
                }
                else if ((sender as Button).Name.Equals("btnReport"))
                {
					string[,] arrMdfl = new string[1,1];
					arrMdfl[0,0] = "";
					string[,] calcListTemp = arrMdfl;
                    type = ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", "other", this.unitId, ref calcListTemp);
                    if (type != ReturnType.Success)
                        ProjectBridge.ShowLastError();

                    return;
                }
            }
            #endregion

            #region Header Click
            // Plain EventArgs carry no coordinates, so the cursor position is hit-tested; a
            // double-click on a column header is ignored and the dialog stays open.
            Point pt = this.grdData.PointToClient(Cursor.Position);
            DataGrid.HitTestInfo hi = this.grdData.HitTest(pt);
            if (hi.Type == DataGrid.HitTestType.ColumnHeader)
                return;
            #endregion

            DataGridCell currentCell = this.grdData.CurrentCell;

            // With no list or no current row, the dialog closes without storing anything.
            if (this.calcList == null || currentCell.RowNumber < 0)
            {
                Close();
                return;
            }

            // Declining the confirmation closes the dialog without changing the unit.
            if (this.AskChange() == DialogResult.No)
            {
                Close();
                return;
            }

            // The selection is sent as a one-element array holding the row index as text; for the
            // third row that is "2".
            calcData = new string[1, 1];
			calcData[0, 0] = currentCell.RowNumber.ToString();
            // CurrentCell returns a value copy, so the column is reset on the copy and assigned
            // back to take effect.
            currentCell.ColumnNumber = 0;
            this.grdData.CurrentCell = currentCell;

            // On failure the last error is shown, but the dialog still closes and the list refresh
            // is still requested.
            type = ProjectBridge.ProjectInterface.ProjAction("UserSelection", "SetSelection", this.unitId, ref calcData);
            if (type != ReturnType.Success)
                ProjectBridge.ShowLastError();

            Close();
			// Runs after Close, so the refresh sees the stored selection.
			ProjectBridge.UI.UpdateUserSelectionList();
		}
		#endregion

        /// <summary>
        /// Shows an message box for confirm the selection a new unit.
        /// </summary>
        /// <returns>DialogResult of the message box.</returns>
        private DialogResult AskChange()
        {
            string Text = string.Empty;

            // The lines are joined with carriage returns to form a three-line warning.
            Text = "You have selected a new unit, which can affect dimensioning of " + '\r' +
                   "to its connected units." + '\r' +
                   "Are you sure you want to change the unit ?";

            // Returns Yes or No; commandHandler stops on No.
            return MessageBox.Show(null, Text, "Confirm change", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
    }
}
