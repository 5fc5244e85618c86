/*
 * Options dialog for choosing how system configuration names appear (type designation or unit
 * name) and which unit system applies (metric or imperial). The constructor picks the US or common
 * registry subkey, then sets the radio buttons from the stored Metric and UnitName values. OK
 * writes both choices to the registry and to the project through SetUnitPar, then refreshes the
 * UI; Cancel just closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;



namespace DRAVEVIO.MCSize.UI.Dialogs 
{
	/// <summary> 
	/// Description for OptionsScreen.
	/// </summary>
	internal class OptionsScreen : Form
	{
		#region MemberVaraiables

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbtUnitName;
		private System.Windows.Forms.RadioButton rbtTypeDesignation;
		private System.Windows.Forms.RadioButton rbtImperial;
		private System.Windows.Forms.RadioButton rbtMetric;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// The subkey is set once in the constructor and reused by commandHandler, so reads and
		/// writes go to the same registry key.
		/// </summary>
		private ModifyRegistry modifyReg;
	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		internal OptionsScreen()
		{
			string sMetric=string.Empty;
			string sUnitName =string.Empty;
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			modifyReg = new ModifyRegistry();
			if(VersionChecker.VersionCheckerObj!= null && VersionChecker.VersionCheckerObj.IsUSVersion)
			{
				modifyReg.SubKey = Utility.MCSZ_REG_COMMON_US;
			}
			else
			{
				modifyReg.SubKey = Utility.MCSZ_REG_COMMON;
			}

			sMetric=modifyReg.Read("Metric");
			// Only the exact string True selects Metric; any other stored value, including empty,
			// selects Imperial.
			if(sMetric.Equals("True"))
			{
				rbtMetric.Checked=true;
				rbtImperial.Checked=false;
			}
				
			else
			{
				rbtImperial.Checked=true;
				rbtMetric.Checked=false;
			}

			sUnitName=modifyReg.Read("UnitName");
			// A missing or empty UnitName defaults to True, which selects Type designation.
			if((sUnitName==null)||(sUnitName==String.Empty))
				sUnitName="True";

			if(sUnitName =="True")
			{
				rbtTypeDesignation.Checked=true;
				rbtUnitName.Checked=false;
			}
			else
			{
				rbtTypeDesignation.Checked=false;
				rbtUnitName.Checked=true;
			}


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
			this.rbtUnitName = new System.Windows.Forms.RadioButton();
			this.rbtTypeDesignation = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbtImperial = new System.Windows.Forms.RadioButton();
			this.rbtMetric = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbtUnitName);
			this.groupBox1.Controls.Add(this.rbtTypeDesignation);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 72);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Names in system configuration";
			// 
			// rbtUnitName
			// 
			this.rbtUnitName.Location = new System.Drawing.Point(16, 48);
			this.rbtUnitName.Name = "rbtUnitName";
			this.rbtUnitName.Size = new System.Drawing.Size(120, 16);
			this.rbtUnitName.TabIndex = 1;
			this.rbtUnitName.Tag = "";
			this.rbtUnitName.Text = "Unit Name";
			// 
			// rbtTypeDesignation
			// 
			this.rbtTypeDesignation.Checked = true;
			this.rbtTypeDesignation.Location = new System.Drawing.Point(16, 24);
			this.rbtTypeDesignation.Name = "rbtTypeDesignation";
			this.rbtTypeDesignation.Size = new System.Drawing.Size(120, 16);
			this.rbtTypeDesignation.TabIndex = 0;
			this.rbtTypeDesignation.TabStop = true;
			this.rbtTypeDesignation.Tag = "";
			this.rbtTypeDesignation.Text = "Type designation";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbtImperial);
			this.groupBox2.Controls.Add(this.rbtMetric);
			this.groupBox2.Location = new System.Drawing.Point(8, 80);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 72);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Unit";
			// 
			// rbtImperial
			// 
			this.rbtImperial.Location = new System.Drawing.Point(16, 48);
			this.rbtImperial.Name = "rbtImperial";
			this.rbtImperial.Size = new System.Drawing.Size(120, 16);
			this.rbtImperial.TabIndex = 3;
			this.rbtImperial.Tag = "";
			this.rbtImperial.Text = "Imperial";
			// 
			// rbtMetric
			// 
			this.rbtMetric.Checked = true;
			this.rbtMetric.Location = new System.Drawing.Point(16, 24);
			this.rbtMetric.Name = "rbtMetric";
			this.rbtMetric.Size = new System.Drawing.Size(120, 16);
			this.rbtMetric.TabIndex = 2;
			this.rbtMetric.TabStop = true;
			this.rbtMetric.Tag = "";
			this.rbtMetric.Text = "Metric";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(200, 16);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.commandHandler);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(200, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.commandHandler);
			// 
			// OptionsScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 157);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers


	

		private void commandHandler(object sender, EventArgs e)
		{
			// Both buttons share this handler and are told apart by control Name; anything other
			// than btnOk only closes the dialog.
			if((sender as Button).Name.Equals("btnOk"))
			{
				ReturnType retVal;
				string[,] data = {{"1"}};

				// Unit name stores UnitName False and sends Treelabels 1, while Type designation
				// stores True and sends 0; later, Metric sends ParUnit 0 and Imperial sends 1.
				if(this.rbtUnitName.Checked)
				{
					modifyReg.Write("UnitName",(object)"False");
					retVal = ProjectBridge.ProjectInterface.SetUnitPar("GL0","Treelabels",data); 
				}
				else
				{
					modifyReg.Write("UnitName",(object)"True");
					data[0,0]="0";
					retVal = ProjectBridge.ProjectInterface.SetUnitPar("GL0","Treelabels",data); 
				}
				if(this.rbtMetric.Checked)
				{
					modifyReg.Write("Metric",(object)"True");
					data[0,0]="0";
					retVal = ProjectBridge.ProjectInterface.SetUnitPar("GL0","ParUnit",data); 
				}
				else
				{
					modifyReg.Write("Metric",(object)"False");
					data[0,0]="1";
					retVal = ProjectBridge.ProjectInterface.SetUnitPar("GL0","ParUnit",data); 
				}

				if(retVal!= ReturnType.Ok)
				{
					ProjectBridge.ShowLastError();
				}
				// The tree and screen are refreshed before the dialog closes, and the ambient bar
				// is updated after Close returns.
				ProjectBridge.UI.RefreshTree();
				ProjectBridge.UI.RefreshUIScreen();
				this.Close();
				ProjectBridge.UI.UpdateAmbientBar();
			}
			else
				this.Close();
		}

		#endregion
		
	
	
	}
}
