using System;
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// About box with the program's name and version as AppInterface.GetCompInfo reports them.
	/// </summary>
	internal class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Button btnOk;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal About()
		{
			InitializeComponent();

			// GetCompInfo leaves index 0 of both arrays empty; the entry itself is at index 1.
			string infoType = "PRODUCTNAME";
			Array names = new string[0];
			Array values = new object[0];
			ProjectBridge.UI.MainAppInterface.GetCompInfo(ref infoType, ref names, ref values);
			string product = names.GetValue(1) + "\n" + values.GetValue(1);
			this.Text = "About " + values.GetValue(1);
			infoType = "VERSION";
			ProjectBridge.UI.MainAppInterface.GetCompInfo(ref infoType, ref names, ref values);
			lblProduct.Text = product + " " + values.GetValue(1);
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
			this.lblProduct = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProduct.Location = new System.Drawing.Point(8, 8);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(264, 56);
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(100, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "&OK";
			// 
			// About
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(280, 104);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
