/*
 * Shows a read-only grid of catalogue gear units fetched from the project engine and lets the user
 * pick one, plus a small window that lists the engine's debug messages for a unit. Each
 * UserGearSelection constructor builds the controls, points help at a help file beside the
 * executable and loads the list. InitUserSelectionList stores the rows in calcList, builds a table
 * style and hands it to FillGrid, which sizes, labels and binds the columns. A mouse-up on a cell
 * selects its row, and OK or a double-click runs commandHandler, which asks for confirmation,
 * copies the row's inertia, ratio and efficiency into public properties and closes with
 * DialogResult.Yes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI.Controls.Utils;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Selects standard catalogue unit
	/// </summary>
	internal class UserGearSelection : System.Windows.Forms.Form
	{
		#region constructors
		/// <summary>
		/// constructor for dymac UI
		/// </summary>
		internal UserGearSelection()
		{
			InitializeComponent();
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
			GrdColProvider = new GridColumnProvider();
			
			this.InitUserSelectionList();
		}

		/// <summary>
		/// constructor for a given unit
		/// </summary>

		internal UserGearSelection(string unitId)
		{
			InitializeComponent();
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
			GrdColProvider = new GridColumnProvider();
			// unitId is stored before the list is loaded; the parameterless constructor leaves it
			// null, and that null is what the report branch of commandHandler would pass on.
			this.unitId = unitId;
			this.InitUserSelectionList();
		}
			
		/// <summary>
		/// reads the gearbox list from dymac and shows the grid
		/// </summary>
		/// 
		private void InitUserSelectionList()
		{
			string tableName = string.Empty;
			ColType[] agcolTypes;
			int i;
			
			// get list of data from dymac
			if(ProjectBridge.ProjectInterface.ProjAction("UserSelection", "GetList", "USERGEAR", ref calcList) != ReturnType.Success || calcList == null)
			{
				// When the call fails or returns no data, calcList is cleared and the grid stays
				// unbound; commandHandler then treats OK or a double-click as a plain close.
				calcList = null;
				return;
			}
				
			tableName = "UserGearSelection";
			GrdColProvider.SetDataSource(tableName, calcList);
			// There is one column type per column of calcList, so the list needs at least one
			// column or the assignment to index 0 below throws.
			agcolTypes = new ColType[calcList.GetLength(1)];

			// iniialize all cols in grid
			agcolTypes[0] = ColType.ColOutput;
			for (i = 0 ; i < calcList.GetLength(1) ; i++)
			{
				agcolTypes[i] = ColType.ColText;				
			}

			// create table style
			TableStyle = GrdColProvider.CreateTableStyle(tableName, agcolTypes);
			
			// assign settings, and values to grid
			this.FillGrid(tableName, TableStyle);

			// specify that grid is read only
			grdData.ReadOnly = true;
			
			// select the current unit
			for (i = 0 ; i < calcList.GetLength(0); i++)
			{
				// Column 1 is the FAMILY position in UserSelModel; the first row holding "0" there
				// is highlighted, and if no row matches, nothing is selected.
				if (calcList[i, 1] == "0")
				{
					DRAVEVIO.MCSize.Globals.MCSizeDataGrid gridTable = grdData;
					gridTable.Select(i);
					break;
				}
			}

			this.Cursor = Cursors.Default;
			
			return;
		}
		
		/// <summary>
		/// assigns grid settings
		/// </summary>
		/// 
		private void FillGrid(string tableName, DataGridTableStyle TableStyle)
		{	
			grdData.TableStyles.Clear();

			float scaleFactor = 1.0f; // to handle different screen resolutions
			Graphics gTemp = this.CreateGraphics();
			if (gTemp.DpiX != 96) // usually it is 96
			{
				// Widths below are given for 96 DPI; at 120 DPI the factor is 1.25, so the 130
				// pixel type column becomes 162 after the int cast truncates 162.5.
				scaleFactor = (float)gTemp.DpiX / 96;
			}

			// specify column width in gird table
			TableStyle.GridColumnStyles[(int)UserSelModel.TYPEDES].Width = (int)(130 * scaleFactor);
			// Every index comes from UserSelModel, so the table style must hold a column for each
			// of its 15 values, in the same order.
			TableStyle.GridColumnStyles[(int)UserSelModel.FAMILY].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.GEARRATIO].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDPOWER].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.STAGES].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDSPEED].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDSPEEDLIMIT].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDM1].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.M1ACC].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDSPEEDOUT].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDM2].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.M2ACC].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.INERTIA].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.BACKLASH].Width = (int)(50 * scaleFactor);
			TableStyle.GridColumnStyles[(int)UserSelModel.EFFICIENTCY].Width = (int)(70 * scaleFactor);

			// specify header text in grid
			TableStyle.GridColumnStyles[(int)UserSelModel.TYPEDES].HeaderText = "Type designation";
			TableStyle.GridColumnStyles[(int)UserSelModel.FAMILY].HeaderText = "Family";
			TableStyle.GridColumnStyles[(int)UserSelModel.GEARRATIO].HeaderText = "Ratio";
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDPOWER].HeaderText = "RtdPower [kW]";
			TableStyle.GridColumnStyles[(int)UserSelModel.STAGES].HeaderText = "Stages";
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDSPEED].HeaderText = "RtdSpeed";
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDSPEEDLIMIT].HeaderText = "MaxSpeed";
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDM1].HeaderText = "RtdM1";
			TableStyle.GridColumnStyles[(int)UserSelModel.M1ACC].HeaderText = "M1acc";
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDSPEEDOUT].HeaderText = "RtdSpeedOut";
			TableStyle.GridColumnStyles[(int)UserSelModel.RTDM2].HeaderText = "RtdM2";
			TableStyle.GridColumnStyles[(int)UserSelModel.M2ACC].HeaderText = "M2acc";
			TableStyle.GridColumnStyles[(int)UserSelModel.INERTIA].HeaderText = "Inertia";
			TableStyle.GridColumnStyles[(int)UserSelModel.BACKLASH].HeaderText = "Backlash";
			TableStyle.GridColumnStyles[(int)UserSelModel.EFFICIENTCY].HeaderText = "Efficiency";
			
			// specify line color in table style
			TableStyle.GridLineColor = Color.DimGray;
			
			// specify the row header should not be visible
			TableStyle.RowHeadersVisible = false;

			//specify sorting not allowed by the table style
			TableStyle.AllowSorting = false;

			grdData.TableStyles.Add(TableStyle);
			grdData.DataSource = GrdColProvider.GetTable(tableName);
			// The currency manager's list is cast to DataView, which is what a bound DataTable
			// yields; turning off AllowNew removes the empty append row, and with sorting off, a
			// grid row number stays equal to the calcList row that commandHandler reads.
			CurrencyManager aCM = (CurrencyManager) this.BindingContext[grdData.DataSource, grdData.DataMember];
			((DataView)(aCM.List)).AllowNew = false;

			// The Graphics object was needed only to read the DPI and is released once binding is
			// done.
			gTemp.Dispose();

			return;
		}
		
		#endregion
		
		#region form components
		/// <summary>
		/// Clean up resource being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cancel carries DialogResult.Cancel and is the form's CancelButton, so Escape also closes
		/// the form; OK has no DialogResult of its own and goes through commandHandler, the same
		/// handler as the grid's double-click.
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
			this.lblCatalogue.Size = new System.Drawing.Size(129, 18);
			this.lblCatalogue.TabIndex = 0;
			this.lblCatalogue.Text = "Catalogue data";
			this.lblCatalogue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider.SetHelpKeyword(this.btnCancel, "UserSel.htm");
			this.helpProvider.SetHelpNavigator(this.btnCancel, System.Windows.Forms.HelpNavigator.Topic);
			this.btnCancel.Location = new System.Drawing.Point(869, 378);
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
			this.btnOk.Location = new System.Drawing.Point(974, 378);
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
			this.grpSelection.Size = new System.Drawing.Size(1062, 351);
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
			this.grdData.Size = new System.Drawing.Size(1040, 324);
			this.grdData.TabIndex = 2;
			this.grdData.DoubleClick += new System.EventHandler(this.commandHandler);
			this.grdData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SelectRow);
			// 
			// UserGearSelection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.AutoScroll = true;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(1077, 415);
			this.Controls.Add(this.grpSelection);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblCatalogue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "UserSel.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserGearSelection";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.grpSelection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// A click on any cell moves the current cell there and highlights the whole row, which is
		/// the row commandHandler later reads through CurrentCell; clicks on headers or empty space
		/// change nothing.
		/// </summary>
		private void SelectRow(object sender, MouseEventArgs e)
		{
			System.Drawing.Point mousePoint = new Point(e.X, e.Y);
			DataGrid.HitTestInfo hitInfo = grdData.HitTest(mousePoint);
    
			if (hitInfo.Type == DataGrid.HitTestType.Cell)
			{	
				grdData.CurrentCell = new DataGridCell(hitInfo.Row, hitInfo.Column);
				grdData.Select(hitInfo.Row);   
			}

			return;
		}
		
		private void commandHandler(object sender, System.EventArgs e)
		{	
			string retStr = string.Empty;
			ReturnType result = 0;
			string[,] returnArray = null;
			string[,] returnArrayTemp;
			Point mousePoint = grdData.PointToClient (Cursor.Position);
			// The hit test uses the cursor position at the moment of handling, so a double-click
			// on a column header is ignored, while a click on OK lies outside the grid and passes
			// this check.
			DataGrid.HitTestInfo hitInfo = grdData.HitTest(mousePoint);
			DataGridCell aCell;

			// check whther cancel button has been pressed
			if (sender is Button)
			{	
				if (((Button)sender).Name.Equals("btnCancel"))
				{	
					this.Close();
					return;
				}
				else if(((Button)sender).Name.Equals("btnReport"))
				{
					// A button named btnReport asks the engine for a print preview of this unit
					// and shows the last error unless the call returns RETURN_OK.
					returnArrayTemp = new string[1, 1];
					returnArrayTemp[0, 0] = "";
						
					// create preview screen for printing
					result = ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", "other", this.unitId, ref returnArrayTemp);
					if (result != ReturnType.RETURN_OK)
					{
						ProjectBridge.ShowLastError();
					}
					return;
				}
			}

			// return if clicked on column header
			if (hitInfo.Type == DataGrid.HitTestType.ColumnHeader)
				return;

			aCell = grdData.CurrentCell;

			// close if nothing is selected
			if (this.calcList == null || aCell.RowNumber < 0)
			{
				// Without loaded data or a current row, OK and double-click only close the form,
				// leaving Inertia, GearRatio and Efficiency null.
				this.Close();
				return;
			}

			// Declining the confirmation also closes the form without a Yes result.
			if (AskChange() == DialogResult.No)
			{
				this.Close();
				return;
			}

			returnArray = new string[1, 1];
			returnArray[0, 0] = aCell.RowNumber.ToString();
			// The current cell is moved to the type designation column of the same row before the
			// values are copied.
			aCell.ColumnNumber = Convert.ToInt32(UserSelModel.TYPEDES);
			grdData.CurrentCell = aCell;				
			// The three values are copied as strings straight from calcList, which works because
			// grid rows and calcList rows match one to one.
			this.Inertia = calcList[aCell.RowNumber,Convert.ToInt32(UserSelModel.INERTIA)];
			this.GearRatio = calcList[aCell.RowNumber, Convert.ToInt32(UserSelModel.GEARRATIO)];
			this.Efficiency = calcList[aCell.RowNumber,Convert.ToInt32(UserSelModel.EFFICIENTCY)];
			// A caller sees Yes, not OK, after a confirmed pick.
			this.DialogResult = DialogResult.Yes;		
			// The form is closed first, and only then is the user selection list refreshed through
			// ProjectBridge.
			this.Close();

			// Re-fill the user selection list
			ProjectBridge.UI.UpdateUserSelectionList();
		}

		private DialogResult AskChange()
		{
			string eMsg = string.Empty;
			// Character 13 is a carriage return, used as the line break inside the message text.
			char nextLn = (char) 13;

			eMsg = "You have selected a new unit, which can affect dimensioning of " + 
				nextLn + "to its connected units." + 
				nextLn + "Are you sure you want to change the unit ?";

			// Only Yes or No can come back, since those are the only buttons offered.
			return MessageBox.Show(null, eMsg, "Confirm change",
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation);
		}
		#endregion

		#region private attributes declarations
		/// <summary>
		/// designer components
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// grid style
		/// </summary>
		private DataGridTableStyle TableStyle;
		
		/// <summary>
		/// list of values show in the grid table
		/// </summary>
		private string[,] calcList;

		/// <summary>
		/// column provider to the grid table
		/// </summary>
		private GridColumnProvider GrdColProvider;

		/// <summary>
		/// unit id of the current unit
		/// </summary>
		private string unitId;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblCatalogue;
		private System.Windows.Forms.GroupBox grpSelection;
		private DRAVEVIO.MCSize.Globals.MCSizeDataGrid grdData;
		private System.Windows.Forms.HelpProvider helpProvider;
		#endregion

		#region public attributes declarations
		/// <summary>
		/// These stay null until the user confirms a row; each then holds that row's text exactly
		/// as the engine supplied it, with no conversion to numbers.
		/// </summary>
		public string Inertia {get; set;}
		public string GearRatio {get; set;}
		public string Efficiency {get; set;}
		#endregion
	}

	/// <summary>
	/// This class just showes the debug messages
	/// </summary>
	internal class DebugWindow : System.Windows.Forms.Form
	{
		#region constructors
	
		/// <summary>
		/// Asks the engine for debug output on the given unit and appends every cell in row order,
		/// one per line; for a 2 by 2 result the lines come as [0,0], [0,1], [1,0], [1,1]. If the
		/// call fails or returns null, the text box stays empty.
		/// </summary>
		internal DebugWindow(string unitId)
		{
			InitializeComponent();

			string[,] returnArray = null;
			int i, j;
			ReturnType result = 0;
			
			//get data from dymac
			result = ProjectBridge.ProjectInterface.ProjAction("Debug", "", unitId, ref returnArray);
				
			// show result
			if (result == ReturnType.RETURN_OK && returnArray != null)
			{
				for (i = 0 ; i < returnArray.GetLength(0); i++)
				{
					for (j = 0 ; j < returnArray.GetLength(1);j++)
					{
						this.txtMessage.AppendText(returnArray[i,j] + "\r\n");
					}
				}
			}
		}
		#endregion

		#region form components
		/// <summary>
		/// Clean up resource being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Close carries DialogResult.Cancel and is the CancelButton, so a click or Escape closes a
		/// modally shown window without any handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();

			this.SuspendLayout();

			// 
			// txtMessage
			// 
			this.txtMessage.Location = new System.Drawing.Point(0, 0);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(312, 400);
			this.txtMessage.TabIndex = 0;
			this.txtMessage.Text = "";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(328, 16);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(64, 24);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "&Close";
			// 
			// DebugWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(402, 405);
			this.Controls.Add(btnClose);
			this.Controls.Add(txtMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DebugWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DebugWindow";
			this.ResumeLayout(false);
		}
		#endregion
		
		#region attributes
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;
		#endregion
	}

	/// <summary>
	/// Columns of the gearhead list of the user selection (the order of the engine's list).
	/// </summary>
	internal enum UserSelModel
	{
		/// <summary>
		/// The member order gives each value's column index in calcList and in the grid's table
		/// style, so it must follow the engine's column order; reordering shifts every width,
		/// header and copied value.
		/// </summary>
		TYPEDES, FAMILY, GEARRATIO, RTDPOWER, STAGES, RTDSPEED, RTDSPEEDLIMIT, RTDM1, M1ACC,
		RTDSPEEDOUT, RTDM2, M2ACC, INERTIA, BACKLASH, EFFICIENTCY
	}
}
