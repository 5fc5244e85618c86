using System;
using System.Windows.Forms;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Dialog for the project information kept in the global unit GL0 and saved with the project
	/// (the fields that AppInterface reports as FILEINFO).
	/// </summary>
	internal class ProjectDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpDetails;
		private System.Windows.Forms.Label lblCustomer;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblCase;
		private System.Windows.Forms.TextBox txtCustomer;
		private System.Windows.Forms.TextBox txtProject;
		private System.Windows.Forms.TextBox txtLocation;
		private System.Windows.Forms.TextBox txtCase;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		// GL0 parameter names, in the order of parBoxes.
		private string[] parNames = { "Customer", "Project", "Location", "Case" };
		private TextBox[] parBoxes;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal ProjectDetails()
		{
			string[,] value = null;
			InitializeComponent();

			parBoxes = new TextBox[] { txtCustomer, txtProject, txtLocation, txtCase };
			for (int i = 0; i < parNames.Length; i++)
			{
				if (ProjectBridge.ProjectInterface.GetUnitPar("GL0", parNames[i], out value) == ReturnType.SUCCESS && value != null)
				{
					parBoxes[i].Text = value[0, 0];
				}
			}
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
			this.grpDetails = new System.Windows.Forms.GroupBox();
			this.lblCustomer = new System.Windows.Forms.Label();
			this.lblProject = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblCase = new System.Windows.Forms.Label();
			this.txtCustomer = new System.Windows.Forms.TextBox();
			this.txtProject = new System.Windows.Forms.TextBox();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.txtCase = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDetails
			// 
			this.grpDetails.Controls.Add(this.lblCustomer);
			this.grpDetails.Controls.Add(this.txtCustomer);
			this.grpDetails.Controls.Add(this.lblProject);
			this.grpDetails.Controls.Add(this.txtProject);
			this.grpDetails.Controls.Add(this.lblLocation);
			this.grpDetails.Controls.Add(this.txtLocation);
			this.grpDetails.Controls.Add(this.lblCase);
			this.grpDetails.Controls.Add(this.txtCase);
			this.grpDetails.Location = new System.Drawing.Point(8, 0);
			this.grpDetails.Name = "grpDetails";
			this.grpDetails.Size = new System.Drawing.Size(344, 128);
			this.grpDetails.TabIndex = 0;
			this.grpDetails.TabStop = false;
			// 
			// lblCustomer
			// 
			this.lblCustomer.Location = new System.Drawing.Point(8, 20);
			this.lblCustomer.Name = "lblCustomer";
			this.lblCustomer.Size = new System.Drawing.Size(80, 20);
			this.lblCustomer.Text = "Customer";
			// 
			// txtCustomer
			// 
			this.txtCustomer.Location = new System.Drawing.Point(96, 18);
			this.txtCustomer.MaxLength = 45;
			this.txtCustomer.Name = "txtCustomer";
			this.txtCustomer.Size = new System.Drawing.Size(240, 20);
			this.txtCustomer.TabIndex = 1;
			// 
			// lblProject
			// 
			this.lblProject.Location = new System.Drawing.Point(8, 46);
			this.lblProject.Name = "lblProject";
			this.lblProject.Size = new System.Drawing.Size(80, 20);
			this.lblProject.Text = "Project";
			// 
			// txtProject
			// 
			this.txtProject.Location = new System.Drawing.Point(96, 44);
			this.txtProject.MaxLength = 45;
			this.txtProject.Name = "txtProject";
			this.txtProject.Size = new System.Drawing.Size(240, 20);
			this.txtProject.TabIndex = 2;
			// 
			// lblLocation
			// 
			this.lblLocation.Location = new System.Drawing.Point(8, 72);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(80, 20);
			this.lblLocation.Text = "Location";
			// 
			// txtLocation
			// 
			this.txtLocation.Location = new System.Drawing.Point(96, 70);
			this.txtLocation.MaxLength = 45;
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(240, 20);
			this.txtLocation.TabIndex = 3;
			// 
			// lblCase
			// 
			this.lblCase.Location = new System.Drawing.Point(8, 98);
			this.lblCase.Name = "lblCase";
			this.lblCase.Size = new System.Drawing.Size(80, 20);
			this.lblCase.Text = "Case";
			// 
			// txtCase
			// 
			this.txtCase.Location = new System.Drawing.Point(96, 96);
			this.txtCase.MaxLength = 45;
			this.txtCase.Name = "txtCase";
			this.txtCase.Size = new System.Drawing.Size(240, 20);
			this.txtCase.TabIndex = 4;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(96, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			// 
			// ProjectDetails
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 168);
			this.Controls.Add(this.grpDetails);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectDetails";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Project Information";
			this.grpDetails.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void commandHandler(object sender, EventArgs e)
		{
			// Each field is written back to its GL0 parameter; the dialog stays open on a failure.
			for (int i = 0; i < parNames.Length; i++)
			{
				if (ProjectBridge.ProjectInterface.SetUnitPar("GL0", parNames[i], new string[,] { { parBoxes[i].Text } }) != ReturnType.SUCCESS)
				{
					ProjectBridge.ShowLastError();
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
