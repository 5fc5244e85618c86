/*
 * A fixed dialog whose two radio buttons set the shared ProjectBridge.ProjectType to MCSD or MCMD.
 * The constructor defaults it to MCSD and loads two images found beside the assembly. OK and the
 * Closing handler each set the type again from the radio state and call mainapp.ReShowApp.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI
{
	/// <summary>
	/// Summary description for SelectionForm.
	/// </summary>
	public class SelectionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.RadioButton radiobtn_SD;
		private System.Windows.Forms.RadioButton radiobtn_MD;
		/// <summary>
		/// Set by any radio change or by OK; together with DialogResult.OK it tells the Closing
		/// handler that ReShowApp has already run.
		/// </summary>
		private bool driveSelected=false;
		MainApp mainapp;
		private System.Windows.Forms.PictureBox picMCSD;
		private System.Windows.Forms.PictureBox picMCMD;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		public delegate void UpdateProjectType(string driveType);
		public SelectionForm(MainApp mainapp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.mainapp = mainapp;
			// Matches the single-drive button that starts checked, so a type is set before any
			// input.
			ProjectBridge.ProjectType=ProductType.MCSD;
			string installPath=Assembly.GetExecutingAssembly().Location;
			// Replace is case-sensitive; if the exact file name is absent, the full path remains
			// and the image loads fail.
			installPath=installPath.Replace("DRAVEVIO.MCSize.UI.dll","");
			// Image.FromFile throws when a file is missing, so construction needs both images.
			picMCSD.Image = Image.FromFile(installPath+"/Image/Mcsd.png");
			picMCMD.Image=Image.FromFile(installPath+"/Image/Mcmd.png");

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radiobtn_MD = new System.Windows.Forms.RadioButton();
			this.radiobtn_SD = new System.Windows.Forms.RadioButton();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.picMCSD = new System.Windows.Forms.PictureBox();
			this.picMCMD = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.picMCMD);
			this.groupBox1.Controls.Add(this.picMCSD);
			this.groupBox1.Controls.Add(this.radiobtn_MD);
			this.groupBox1.Controls.Add(this.radiobtn_SD);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(16, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(407, 232);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// radiobtn_MD
			// 
			this.radiobtn_MD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radiobtn_MD.Location = new System.Drawing.Point(170, 28);
			this.radiobtn_MD.Name = "radiobtn_MD";
			this.radiobtn_MD.Size = new System.Drawing.Size(122, 24);
			this.radiobtn_MD.TabIndex = 1;
			this.radiobtn_MD.Text = "Regenerative drive";
			// 
			// radiobtn_SD
			// 
			this.radiobtn_SD.Checked = true;
			this.radiobtn_SD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radiobtn_SD.Location = new System.Drawing.Point(24, 28);
			this.radiobtn_SD.Name = "radiobtn_SD";
			this.radiobtn_SD.TabIndex = 0;
			this.radiobtn_SD.TabStop = true;
			this.radiobtn_SD.Text = "Single drive";
			this.radiobtn_SD.CheckedChanged += new System.EventHandler(this.radiobtn_SD_CheckedChanged);
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(192, 280);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(64, 24);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "&OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(360, 280);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(64, 24);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "&Cancel";
			this.btn_cancel.Visible = false;
			// 
			// picMCSD
			// 
			this.picMCSD.Location = new System.Drawing.Point(9, 58);
			this.picMCSD.Name = "picMCSD";
			this.picMCSD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMCSD.TabIndex = 2;
			this.picMCSD.TabStop = false;
			// 
			// picMCMD
			// 
			this.picMCMD.Location = new System.Drawing.Point(148, 58);
			this.picMCMD.Name = "picMCMD";
			this.picMCMD.Size = new System.Drawing.Size(136, 96);
			this.picMCMD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMCMD.TabIndex = 3;
			this.picMCMD.TabStop = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(72, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(304, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Select the type of drive you want to start with";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SelectionForm
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(436, 312);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "First Drive Type";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SelectionForm_Closing);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fires whenever SD's state flips, including when MD gets checked, so reading MD covers
		/// either change.
		/// </summary>
		private void radiobtn_SD_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radiobtn_MD.Checked)
				ProjectBridge.ProjectType=ProductType.MCMD;
			else
				ProjectBridge.ProjectType=ProductType.MCSD;
			driveSelected=true;
		}

		/// <summary>
		/// Closing then sees driveSelected with DialogResult.OK and skips a second ReShowApp.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			driveSelected=true;
			if(radiobtn_MD.Checked)
				ProjectBridge.ProjectType=ProductType.MCMD;
			else
				ProjectBridge.ProjectType=ProductType.MCSD;
			mainapp.ReShowApp();
		}

		private void SelectionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When closed without OK, closing keeps the type shown by the radio buttons (a single
			// drive unless changed) and still shows the main window, so the app always resumes
			// with a type set.
			if(driveSelected && this.DialogResult==DialogResult.OK)
				e.Cancel=false;
			else
			{
				ProjectBridge.ProjectType=radiobtn_MD.Checked?ProductType.MCMD:ProductType.MCSD;  
         		driveSelected=true;       
				mainapp.ReShowApp();
			}
		}
	} //END OF CLASS

}
