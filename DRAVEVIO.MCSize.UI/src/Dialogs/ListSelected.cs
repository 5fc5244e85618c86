/*
 * Shows a fixed-size dialog that lists project units whose column-2 type is not Motion, Reduction
 * or Mechanics. The constructor that takes a unit id fetches every unit row through the project
 * interface and filters the rows into a smaller array. It then hands that array to a
 * GridColumnProvider to build a named table and style, and FillGrid sets the headers and binds the
 * grid. The Report and Return buttons share one click handler: Report asks the project interface
 * for a report preview, and Return closes the form.
 */
namespace DRAVEVIO.MCSize.UI.Dialogs
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using DRAVEVIO.MCSize.Globals;
	using DRAVEVIO.MCSize.UI.Controls.Utils;

	internal class ListSelected : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpSeln;
		private MCSizeDataGrid grdData;
		/// <summary>
		/// Holds the table built from the filtered rows under a name. FillGrid reads it back by
		/// that name, so SetDataSource must run before GetTable.
		/// </summary>
		private GridColumnProvider GrdColProvider;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnReport;
		private System.Windows.Forms.DataGridTableStyle TableStyle;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string unitId = string.Empty;

		/// <summary>
		/// Does not call InitSelectedList, so the grid stays empty.
		/// </summary>
		internal ListSelected()
		{
			this.InitializeComponent();
			this.GrdColProvider = new GridColumnProvider();
		}

		/// <summary>
		/// Builds the list at once, so the form is filled when the constructor returns.
		/// </summary>
		internal ListSelected(string unitId)
		{
			this.InitializeComponent();
			this.unitId = unitId;
			this.GrdColProvider = new GridColumnProvider();
			this.InitSelectedList();
		}

		private void InitSelectedList()
		{
			ReturnType result = ReturnType.SUCCESS;
			string dataSetName = string.Empty;
			string[,] unitsinfo = null;
			string[,] validUnits = null;
			int iCount = 0;
			int count = 0;
			int index = 0;
			dataSetName = "List Of Selected";
			result = ProjectBridge.ProjectInterface.GetUnitResult("", "", out unitsinfo);
			// Returns when the call fails or yields no array.
			if (result != ReturnType.SUCCESS || unitsinfo == null)
			{
				return;
			}

			// The first pass only counts kept rows to size validUnits, and the second pass copies
			// them. For example, five rows with two of type Motion give a three-row array. Calling
			// Equals on column 2 needs that cell to be non-null in every row.
			for (iCount = 0; iCount < unitsinfo.GetLength(0); iCount++)
			{
				if (!unitsinfo[iCount, 2].Equals("Motion") && !unitsinfo[iCount, 2].Equals("Reduction") && !unitsinfo[iCount, 2].Equals("Mechanics"))
				{
					count++;
				}
			}
			//Array to hold Dimensioned units only
			validUnits = new string[count, unitsinfo.GetLength(1)];


			// index advances only for kept rows, so they stay packed in their original order.
			for (iCount = 0, index = 0; iCount < unitsinfo.GetLength(0); iCount++)
			{
				if (!unitsinfo[iCount, 2].Equals("Motion") && !unitsinfo[iCount, 2].Equals("Reduction") && !unitsinfo[iCount, 2].Equals("Mechanics"))
				{
					// Only columns 0 to 5 are copied, so each source row needs at least six
					// columns.
					validUnits[index, 0] = unitsinfo[iCount, 0];
					validUnits[index, 1] = unitsinfo[iCount, 1];
					validUnits[index, 2] = unitsinfo[iCount, 2];
					validUnits[index, 3] = unitsinfo[iCount, 3];
					validUnits[index, 4] = unitsinfo[iCount, 4];
					validUnits[index, 5] = unitsinfo[iCount, 5];
					index++;
				}
			}

			// Must come before CreateTableStyle and FillGrid, since both look the table up by
			// dataSetName.
			this.GrdColProvider.SetDataSource(dataSetName, validUnits);
			ColType[] types = new ColType[6];
			types[0] = ColType.TEXT;
			for (iCount = 0; iCount < 6; iCount++)
			{
				types[iCount] = ColType.TEXTBOX;
			}

			this.TableStyle = this.GrdColProvider.CreateTableStyle(dataSetName, types);
			this.FillGrid(dataSetName, this.TableStyle);

		}

		private void FillGrid(string tableName, DataGridTableStyle TableStyle)
		{
			// Clearing first leaves exactly one table style on the grid.
			this.grdData.TableStyles.Clear();
			#region Setting Headers

			// Headers assume the six copied columns in this order. The widths total 590 pixels
			// inside the 696-pixel grid.
			this.TableStyle.GridColumnStyles[0].Width = 30;			//Row
			this.TableStyle.GridColumnStyles[0].HeaderText = "Row";

			this.TableStyle.GridColumnStyles[1].Width = 50;			//Unit Quantity
			this.TableStyle.GridColumnStyles[1].HeaderText = "Quantity";

			this.TableStyle.GridColumnStyles[2].Width = 90;			//Main Type
			this.TableStyle.GridColumnStyles[2].HeaderText = "Main type";

			this.TableStyle.GridColumnStyles[3].Width = 140;			//Type Designation
			this.TableStyle.GridColumnStyles[3].HeaderText = "Type designation";

			this.TableStyle.GridColumnStyles[4].Width = 140;			//Unit Name
			this.TableStyle.GridColumnStyles[4].HeaderText = "Unit Name";

			this.TableStyle.GridColumnStyles[5].Width = 140;			//Dimensioning Status
			this.TableStyle.GridColumnStyles[5].HeaderText = "Dimensioning status";

			#endregion Setting Headers
			this.TableStyle.GridLineColor = System.Drawing.Color.DimGray;
			this.TableStyle.RowHeadersVisible = false;
			this.TableStyle.AllowSorting = false;
			this.grdData.TableStyles.Add(this.TableStyle);
			this.grdData.DataSource = this.GrdColProvider.GetTable(tableName);
			// The binding list is cast to a DataView. Turning AllowNew off stops the grid from
			// offering a blank row for new entries.
			CurrencyManager currency = (CurrencyManager)this.BindingContext[this.grdData.DataSource, this.grdData.DataMember];
			((DataView)currency.List).AllowNew = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpSeln = new System.Windows.Forms.GroupBox();
			this.grdData = new MCSizeDataGrid();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnReport = new System.Windows.Forms.Button();
			this.grpSeln.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
			this.SuspendLayout();
			// 
			// grpSeln
			// 
			this.grpSeln.Controls.Add(this.grdData);
			this.grpSeln.Location = new System.Drawing.Point(0, 0);
			this.grpSeln.Name = "grpSeln";
			this.grpSeln.Size = new System.Drawing.Size(712, 304);
			this.grpSeln.TabIndex = 11;
			this.grpSeln.TabStop = false;
			// 
			// grdData
			// 
			this.grdData.AllowSorting = false;
			this.grdData.CaptionVisible = false;
			this.grdData.DataMember = "";
			this.grdData.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdData.Location = new System.Drawing.Point(8, 16);
			this.grdData.Name = "grdData";
			this.grdData.RowHeadersVisible = false;
			this.grdData.Size = new System.Drawing.Size(696, 280);
			this.grdData.TabIndex = 2;
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnClose.Location = new System.Drawing.Point(360, 308);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "&Return";
			this.btnClose.Click+=new EventHandler(this.commandHandler);
			// 
			// btnReport
			// 
			this.btnReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnReport.Location = new System.Drawing.Point(272, 308);
			this.btnReport.Name = "btnReport";
			this.btnReport.Size = new System.Drawing.Size(80, 24);
			this.btnReport.TabIndex = 8;
			this.btnReport.Text = "Re&port";
			this.btnReport.Click+=new EventHandler(this.commandHandler);
			// 
			// ListSelected
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.ClientSize = new System.Drawing.Size(712, 333);
			this.Controls.Add(this.grpSeln);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnReport);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListSelected";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Units Selected";
			this.grpSeln.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Both buttons are wired here and told apart by the sender's Name. Any sender other than
		/// the Report button closes the form.
		/// </summary>
		private void commandHandler(object sender, EventArgs e)
		{
			if ((sender as System.Windows.Forms.Button).Name.Equals(this.btnReport.Name))
			{
				ReturnType res = ReturnType.SUCCESS;
				string[,] param = new string[1, 1] { { "" } };
				// If the call fails, the last project error is shown and the dialog stays open.
				res = ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", "pds", "GL0", ref param);
				if (res != ReturnType.SUCCESS)
				{
					ProjectBridge.ShowLastError();
					return;
				}
			}
			else
			{
				this.Close();
			}
		}
	}
}
