/*
 * Edits the nine GL0 project fields as plain text. The constructor reads each field through
 * GetUnitPar into its text box. The OK handler writes each box back through SetUnitPar in the same
 * order, then closes with OK. Fields and boxes are paired only by array index.
 */
using System;
using System.Windows.Forms;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Dialog for the project information kept in the global unit GL0 and saved with the project
	/// (those that AppInterface reports as FILEINFO, and the rest that the project data sheet prints;
	/// Filename is set on saving).
	/// </summary>
	internal class ProjectDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpDetails;
		private System.Windows.Forms.Label lblCustomer;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblCase;
		private System.Windows.Forms.Label lblCustRef;
		private System.Windows.Forms.Label lblReference;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblHandledby;
		private System.Windows.Forms.Label lblRev;
		private System.Windows.Forms.TextBox txtCustomer;
		private System.Windows.Forms.TextBox txtProject;
		private System.Windows.Forms.TextBox txtLocation;
		private System.Windows.Forms.TextBox txtCase;
		private System.Windows.Forms.TextBox txtCustRef;
		private System.Windows.Forms.TextBox txtReference;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.TextBox txtHandledby;
		private System.Windows.Forms.TextBox txtRev;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		// GL0 parameter names, in the order of parBoxes.
		private string[] parNames = { "Customer", "Project", "Location", "Case", "CustRef", "DRAVEVIORef", "Date", "Handledby", "Rev" };
		/// <summary>
		/// Filled in the constructor after InitializeComponent, because the text boxes are null
		/// until that runs. Its order must match parNames index for index, or values land in the
		/// wrong box.
		/// </summary>
		private TextBox[] parBoxes;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal ProjectDetails()
		{
			string[,] value = null;
			InitializeComponent();

			parBoxes = new TextBox[] { txtCustomer, txtProject, txtLocation, txtCase, txtCustRef, txtReference, txtDate, txtHandledby, txtRev };
			for (int i = 0; i < parNames.Length; i++)
			{
				// A failed read leaves that box empty without showing an error, and the loop goes
				// on to the next field. Only the first cell of the array is used.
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
			this.lblCustRef = new System.Windows.Forms.Label();
			this.lblReference = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblHandledby = new System.Windows.Forms.Label();
			this.lblRev = new System.Windows.Forms.Label();
			this.txtCustomer = new System.Windows.Forms.TextBox();
			this.txtProject = new System.Windows.Forms.TextBox();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.txtCase = new System.Windows.Forms.TextBox();
			this.txtCustRef = new System.Windows.Forms.TextBox();
			this.txtReference = new System.Windows.Forms.TextBox();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.txtHandledby = new System.Windows.Forms.TextBox();
			this.txtRev = new System.Windows.Forms.TextBox();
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
			this.grpDetails.Controls.Add(this.lblCustRef);
			this.grpDetails.Controls.Add(this.txtCustRef);
			this.grpDetails.Controls.Add(this.lblReference);
			this.grpDetails.Controls.Add(this.txtReference);
			this.grpDetails.Controls.Add(this.lblDate);
			this.grpDetails.Controls.Add(this.txtDate);
			this.grpDetails.Controls.Add(this.lblHandledby);
			this.grpDetails.Controls.Add(this.txtHandledby);
			this.grpDetails.Controls.Add(this.lblRev);
			this.grpDetails.Controls.Add(this.txtRev);
			this.grpDetails.Location = new System.Drawing.Point(8, 0);
			this.grpDetails.Name = "grpDetails";
			this.grpDetails.Size = new System.Drawing.Size(344, 258);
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
			// lblCustRef
			// 
			this.lblCustRef.Location = new System.Drawing.Point(8, 124);
			this.lblCustRef.Name = "lblCustRef";
			this.lblCustRef.Size = new System.Drawing.Size(80, 20);
			this.lblCustRef.Text = "Customer ref.";
			// 
			// txtCustRef
			// 
			this.txtCustRef.Location = new System.Drawing.Point(96, 122);
			this.txtCustRef.MaxLength = 45;
			this.txtCustRef.Name = "txtCustRef";
			this.txtCustRef.Size = new System.Drawing.Size(240, 20);
			this.txtCustRef.TabIndex = 5;
			// 
			// lblReference
			// 
			this.lblReference.Location = new System.Drawing.Point(8, 150);
			this.lblReference.Name = "lblReference";
			this.lblReference.Size = new System.Drawing.Size(80, 20);
			this.lblReference.Text = "Reference";
			// 
			// txtReference
			// 
			this.txtReference.Location = new System.Drawing.Point(96, 148);
			this.txtReference.MaxLength = 45;
			this.txtReference.Name = "txtReference";
			this.txtReference.Size = new System.Drawing.Size(240, 20);
			this.txtReference.TabIndex = 6;
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(8, 176);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(80, 20);
			this.lblDate.Text = "Date";
			// 
			// txtDate
			// 
			this.txtDate.Location = new System.Drawing.Point(96, 174);
			this.txtDate.MaxLength = 45;
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(240, 20);
			this.txtDate.TabIndex = 7;
			// 
			// lblHandledby
			// 
			this.lblHandledby.Location = new System.Drawing.Point(8, 202);
			this.lblHandledby.Name = "lblHandledby";
			this.lblHandledby.Size = new System.Drawing.Size(80, 20);
			this.lblHandledby.Text = "Handled by";
			// 
			// txtHandledby
			// 
			this.txtHandledby.Location = new System.Drawing.Point(96, 200);
			this.txtHandledby.MaxLength = 45;
			this.txtHandledby.Name = "txtHandledby";
			this.txtHandledby.Size = new System.Drawing.Size(240, 20);
			this.txtHandledby.TabIndex = 8;
			// 
			// lblRev
			// 
			this.lblRev.Location = new System.Drawing.Point(8, 228);
			this.lblRev.Name = "lblRev";
			this.lblRev.Size = new System.Drawing.Size(80, 20);
			this.lblRev.Text = "Revision";
			// 
			// txtRev
			// 
			this.txtRev.Location = new System.Drawing.Point(96, 226);
			this.txtRev.MaxLength = 45;
			this.txtRev.Name = "txtRev";
			this.txtRev.Size = new System.Drawing.Size(240, 20);
			this.txtRev.TabIndex = 9;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(96, 266);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 266);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "&Cancel";
			// 
			// ProjectDetails
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 298);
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

		/// <summary>
		/// Wired only to btnOk; btnCancel closes through its own DialogResult without writing
		/// anything.
		/// </summary>
		private void commandHandler(object sender, EventArgs e)
		{
			// Each field is written back to its GL0 parameter; the dialog stays open on a failure.
			for (int i = 0; i < parNames.Length; i++)
			{
				// Each value is sent as a 1 by 1 array. Fields written before a failing one stay
				// written in GL0.
				if (ProjectBridge.ProjectInterface.SetUnitPar("GL0", parNames[i], new string[,] { { parBoxes[i].Text } }) != ReturnType.SUCCESS)
				{
					ProjectBridge.ShowLastError();
					return;
				}
			}
			// btnOk has no DialogResult of its own, so the result is set here, and only after
			// every write has succeeded.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
