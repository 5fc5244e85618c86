using System;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Window with the product name that AppInterface shows on its own thread while a project
	/// opens, and ends by aborting that thread.
	/// </summary>
	internal class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;

		internal SplashScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblProduct = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Text = "Motion Control DriveSize\n\nPlease wait...";
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SplashScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 120);
			this.ControlBox = false;
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
