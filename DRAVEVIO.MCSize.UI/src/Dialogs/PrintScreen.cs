/*
 * Shows a dialog where the user picks one of three report kinds and then prints, previews or sets
 * up the printer. Clicking a radio button copies its Tag into whatToPrint, so the last option
 * clicked decides the report code. Each button goes through commandHandler, which picks the action
 * by the button's Name. Print and Preview pass that code to ProjAction with the fixed "GL0"
 * argument and show the stored error on failure. Each matched action then closes the dialog. Every
 * control shows the same help topic from the help file set up in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using System.Drawing.Printing;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Dialog for choosing, previewing and printing a project report.
	/// </summary>
	internal class PrintScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSetup;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.GroupBox grpOptions;
		private System.Windows.Forms.RadioButton rbtAllData;
		private System.Windows.Forms.RadioButton rbtProjectTech;
		private System.Windows.Forms.RadioButton rbtProjectData;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Must match the Tag of rbtProjectData, which starts checked, so the default report agrees
		/// with the shown selection until the user clicks another option.
		/// </summary>
		private string whatToPrint = "pds";

		internal PrintScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The help file name is appended with no separator added, so the executable path must
			// already end in one.
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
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
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.rbtAllData = new System.Windows.Forms.RadioButton();
			this.rbtProjectTech = new System.Windows.Forms.RadioButton();
			this.rbtProjectData = new System.Windows.Forms.RadioButton();
			this.btnSetup = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.grpOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.rbtAllData);
			this.grpOptions.Controls.Add(this.rbtProjectTech);
			this.grpOptions.Controls.Add(this.rbtProjectData);
			this.grpOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.grpOptions, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.grpOptions, System.Windows.Forms.HelpNavigator.Topic);
			this.grpOptions.Location = new System.Drawing.Point(0, 0);
			this.grpOptions.Name = "grpOptions";
			this.helpProvider.SetShowHelp(this.grpOptions, true);
			this.grpOptions.Size = new System.Drawing.Size(192, 144);
			this.grpOptions.TabIndex = 0;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Information";
			// 
			// rbtAllData
			// 
			this.rbtAllData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtAllData, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.rbtAllData, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtAllData.Location = new System.Drawing.Point(16, 104);
			this.rbtAllData.Name = "rbtAllData";
			this.helpProvider.SetShowHelp(this.rbtAllData, true);
			this.rbtAllData.Size = new System.Drawing.Size(168, 16);
			this.rbtAllData.TabIndex = 2;
			this.rbtAllData.Tag = "all";
			this.rbtAllData.Text = "All data sheet";
			this.rbtAllData.Click += new System.EventHandler(this.printOptions);
			// 
			// rbtProjectTech
			// 
			this.rbtProjectTech.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtProjectTech, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.rbtProjectTech, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtProjectTech.Location = new System.Drawing.Point(16, 72);
			this.rbtProjectTech.Name = "rbtProjectTech";
			this.helpProvider.SetShowHelp(this.rbtProjectTech, true);
			this.rbtProjectTech.Size = new System.Drawing.Size(168, 16);
			this.rbtProjectTech.TabIndex = 1;
			this.rbtProjectTech.Tag = "ptds";
			this.rbtProjectTech.Text = "Project technical data sheet";
			this.rbtProjectTech.Click += new System.EventHandler(this.printOptions);
			// 
			// rbtProjectData
			// 
			this.rbtProjectData.Checked = true;
			this.rbtProjectData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.rbtProjectData, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.rbtProjectData, System.Windows.Forms.HelpNavigator.Topic);
			this.rbtProjectData.Location = new System.Drawing.Point(16, 40);
			this.rbtProjectData.Name = "rbtProjectData";
			this.helpProvider.SetShowHelp(this.rbtProjectData, true);
			this.rbtProjectData.Size = new System.Drawing.Size(168, 16);
			this.rbtProjectData.TabIndex = 0;
			this.rbtProjectData.TabStop = true;
			this.rbtProjectData.Tag = "pds";
			this.rbtProjectData.Text = "Project data sheet";
			this.rbtProjectData.Click += new System.EventHandler(this.printOptions);
			// 
			// btnSetup
			// 
			this.helpProvider.SetHelpKeyword(this.btnSetup, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.btnSetup, System.Windows.Forms.HelpNavigator.Topic);
			this.btnSetup.Location = new System.Drawing.Point(208, 112);
			this.btnSetup.Name = "btnSetup";
			this.helpProvider.SetShowHelp(this.btnSetup, true);
			this.btnSetup.TabIndex = 14;
			this.btnSetup.Text = "&Setup";
			this.btnSetup.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpProvider.SetHelpKeyword(this.btnClose, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.btnClose, System.Windows.Forms.HelpNavigator.Topic);
			this.btnClose.Location = new System.Drawing.Point(208, 80);
			this.btnClose.Name = "btnClose";
			this.helpProvider.SetShowHelp(this.btnClose, true);
			this.btnClose.TabIndex = 13;
			this.btnClose.Text = "&Return";
			this.btnClose.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnPreview
			// 
			this.helpProvider.SetHelpKeyword(this.btnPreview, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.btnPreview, System.Windows.Forms.HelpNavigator.Topic);
			this.btnPreview.Location = new System.Drawing.Point(208, 48);
			this.btnPreview.Name = "btnPreview";
			this.helpProvider.SetShowHelp(this.btnPreview, true);
			this.btnPreview.TabIndex = 12;
			this.btnPreview.Text = "Pre&view";
			this.btnPreview.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnPrint
			// 
			this.helpProvider.SetHelpKeyword(this.btnPrint, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this.btnPrint, System.Windows.Forms.HelpNavigator.Topic);
			this.btnPrint.Location = new System.Drawing.Point(208, 16);
			this.btnPrint.Name = "btnPrint";
			this.helpProvider.SetShowHelp(this.btnPrint, true);
			this.btnPrint.TabIndex = 11;
			this.btnPrint.Text = "&Print";
			this.btnPrint.Click += new System.EventHandler(this.commandHandler);
			// 
			// PrintScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(296, 149);
			this.Controls.Add(this.btnSetup);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.grpOptions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "H7Printing.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintScreen";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Screen";
			this.grpOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// One handler for all buttons. Each matched case sets the cursor itself, then ends with
		/// Close, so each opening of the dialog carries out at most one action.
		/// </summary>
		private void commandHandler(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			ReturnType ret;
			// A 1x1 array passed by ref to ProjAction; its contents are not read afterwards.
			string[,] sa2D = new string[,] { {""} };
			PrinterSettings mySetting;
			try
			{
				// Actions are chosen by control Name, so renaming a button in the designer drops
				// its action without any error.
				switch ((sender as Button).Name)
				{
					case "btnPrint":
						this.Cursor = Cursors.Default;
                        // For example, after "Project technical data sheet" is clicked this calls
                        // ProjAction("PrintReport", "ptds", "GL0", ...). A failed result shows the
                        // error, and the dialog still closes.
                        ret = ProjectBridge.ProjectInterface.ProjAction("PrintReport", whatToPrint, "GL0", ref sa2D);
						if (ret != ReturnType.Success)
						{
							ProjectBridge.ShowLastError();
						}
						Close();
						break;
					case "btnCancel":
						this.Cursor = Cursors.Default;
						Close();
						break;
					case "btnSetup":
						this.Cursor = Cursors.Default;
						// The settings go to the shared print dialog on ProjectBridge.UI, not to
						// this form.
						mySetting = new PrinterSettings();
						// A new PrinterSettings is assigned on every Setup, so earlier choices are
						// not carried over. The dialog closes whatever the user picks.
						ProjectBridge.UI.PrintDialog.PrinterSettings = mySetting;
						ProjectBridge.UI.PrintDialog.ShowDialog();
						Close();
						break;
					case "btnPreview":
						this.Cursor = Cursors.WaitCursor;
						// Unlike Print, the wait cursor stays on during this call and is reset
						// only after it returns.
						ret = ProjectBridge.ProjectInterface.ProjAction("PrintReportPreview", whatToPrint, "GL0", ref sa2D);
						if (ret != ReturnType.Success)
						{
							ProjectBridge.ShowLastError();
						}
						this.Cursor = Cursors.Default;						
						Close();
						break;
				}
			}
			catch (Exception ex)
			{
				// An exception skips Close, so the dialog stays open after the message.
				MessageBox.Show(this, ex.Message, "Error in printing", MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Shared by all three radio buttons and run on Click, so only a click by the user changes
		/// whatToPrint.
		/// </summary>
		private void printOptions ( object sender, System.EventArgs e) 
		{
			// The Tag is the report code passed to ProjAction, so every radio button wired to this
			// handler needs a non-null Tag.
			whatToPrint = (sender as RadioButton).Tag.ToString();
		}
	}
}
