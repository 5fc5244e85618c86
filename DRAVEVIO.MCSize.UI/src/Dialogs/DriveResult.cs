/*
 * Builds a read-only view of one unit's dimensioning result, all within the constructor. The type
 * designation from GetUnitResult fills the label, and the table from GetUnitGridResult is loaded
 * into the MCSizeGrid. The caller shows the dialog afterwards.
 */
using System;
using System.Windows.Forms;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Dialog showing the dimensioning result of one drive or supply unit: its type designation and
	/// its result grid (required and resulting values with their margins).
	/// </summary>
	internal class DriveResult : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpResult;
		private System.Windows.Forms.Label lblTypeDes;
		private System.Windows.Forms.Label lblTypeDesVal;
		private DRAVEVIO.MCSize.UI.Controls.MCSizeGrid grdResult;
		private System.Windows.Forms.Button btnReturn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal DriveResult(string unitId)
		{
			string[,] result = null;
			InitializeComponent();

			// A failed or empty designation query is silent and leaves the label blank. Only the
			// first cell of the returned array is used.
			if (ProjectBridge.ProjectInterface.GetUnitResult(unitId, "TypeDesignation", out result) == ReturnType.SUCCESS && result != null)
			{
				lblTypeDesVal.Text = result[0, 0];
			}
			// Row 0 of the result grid holds the column titles.
			if (ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "ResultGrid", out result) != ReturnType.SUCCESS || result == null)
			{
				// After returning here the grid stays empty, but the constructor still completes,
				// so the dialog can be shown with no result.
				ProjectBridge.ShowLastError();
				return;
			}
			grdResult.LoadResultGrid(unitId, result, true, false);
			grdResult.RefreshSize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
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
			this.grpResult = new System.Windows.Forms.GroupBox();
			this.lblTypeDes = new System.Windows.Forms.Label();
			this.lblTypeDesVal = new System.Windows.Forms.Label();
			this.grdResult = new DRAVEVIO.MCSize.UI.Controls.MCSizeGrid();
			this.btnReturn = new System.Windows.Forms.Button();
			this.grpResult.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpResult
			// 
			this.grpResult.Controls.Add(this.lblTypeDes);
			this.grpResult.Controls.Add(this.lblTypeDesVal);
			this.grpResult.Controls.Add(this.grdResult);
			this.grpResult.Location = new System.Drawing.Point(8, 0);
			this.grpResult.Name = "grpResult";
			this.grpResult.Size = new System.Drawing.Size(320, 256);
			this.grpResult.TabIndex = 0;
			this.grpResult.TabStop = false;
			// 
			// lblTypeDes
			// 
			this.lblTypeDes.Location = new System.Drawing.Point(8, 20);
			this.lblTypeDes.Name = "lblTypeDes";
			this.lblTypeDes.Size = new System.Drawing.Size(110, 16);
			this.lblTypeDes.Text = "Type designation";
			// 
			// lblTypeDesVal
			// 
			this.lblTypeDesVal.Location = new System.Drawing.Point(120, 20);
			this.lblTypeDesVal.Name = "lblTypeDesVal";
			this.lblTypeDesVal.Size = new System.Drawing.Size(190, 16);
			// 
			// grdResult
			// 
			this.grdResult.Location = new System.Drawing.Point(8, 44);
			this.grdResult.Name = "grdResult";
			this.grdResult.Size = new System.Drawing.Size(300, 200);
			this.grdResult.TabIndex = 1;
			// 
			// btnReturn
			// 
			this.btnReturn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnReturn.Location = new System.Drawing.Point(128, 264);
			this.btnReturn.Name = "btnReturn";
			this.btnReturn.Size = new System.Drawing.Size(80, 24);
			this.btnReturn.TabIndex = 2;
			this.btnReturn.Text = "&Return";
			// 
			// DriveResult
			// 
			this.AcceptButton = this.btnReturn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnReturn;
			this.ClientSize = new System.Drawing.Size(336, 296);
			this.Controls.Add(this.grpResult);
			this.Controls.Add(this.btnReturn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DriveResult";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dimensioning Result";
			this.grpResult.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
