/*
 * A dialog for editing the altitude and the transformer, inverter and motor temperatures stored on
 * project unit GL0. On opening it labels the fields in metric or imperial units and shows each
 * value rounded to a whole number, keeping that text as the initial value. Each box writes its
 * value when it loses focus, if it was edited. OK writes again every box whose text differs from
 * its initial value, then closes. Cancel and Escape write all the initial values back. The single
 * altitude box always feeds three parameters: AltitudeMotor, AltitudeDrive and AltitudeTrafo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	internal class Ambient : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox grpAmbient;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtMotor;
		private System.Windows.Forms.TextBox txtInverter;
		private System.Windows.Forms.TextBox txtTrafo;
		private System.Windows.Forms.Label lblMotor;
		private System.Windows.Forms.Label lblInverter;
		private System.Windows.Forms.Label lblTrafo;
		private System.Windows.Forms.TextBox txtAltitude;
		private System.Windows.Forms.Label lblAltitude;
		private String initialAltitude, initialTrafo, initialInverter;
		private String tableName = string.Empty;
		private System.Windows.Forms.HelpProvider helpProvider;
		private String initialMotor;

		internal Ambient()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The help file sits next to the executable and opens at the SelectAmbient.htm topic
			// set in InitializeComponent.
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath()+"MCSizeHelp.chm";

			setLabelsUnits();
			// Must follow InitializeComponent, since it fills the text boxes and records the
			// initial strings that OK compares against and Cancel restores.
			fillAmbientValues();
		}
		
		private void setLabelsUnits()
		{
			String altitudeUnit = " [m]:";
			String temperatureUnit = " [°C]:";
			// Only the unit suffixes change; the values are shown as the project returns them.
			if(ProjectBridge.ProjectInterface.IsMetric == false)
			{
				altitudeUnit = " [ft]:";
				temperatureUnit = " [°F]:";
			}

			lblAltitude.Text = "Altitude"+ altitudeUnit;
			lblTrafo.Text = "Transformer"+ temperatureUnit;
			lblInverter.Text = "Inverter"+ temperatureUnit;
			lblMotor.Text = "Motor"+ temperatureUnit;
			lblDescription.Text = "Change the ambient condition values \n to reflect the operating environment.";
		}

		private void fillAmbientValues()
		{
			String[,] paramValue;

			ProjectBridge.ProjectInterface.GetUnitPar("GL0","AltitudeMotor",out paramValue);
			// Parsed with the current culture and rounded to no decimals, with halves going to
			// even, so 21.6 shows as 22 and 22.5 as 22. The altitude shown is read from
			// AltitudeMotor alone.
			this.txtAltitude.Text = Math.Round(float.Parse(paramValue[0,0]),0).ToString();
			initialAltitude = this.txtAltitude.Text;

			ProjectBridge.ProjectInterface.GetUnitPar("GL0","TemperatureDrive",out paramValue);
			this.txtInverter.Text = Math.Round(float.Parse(paramValue[0,0]),0).ToString();
			initialInverter = this.txtInverter.Text;

			ProjectBridge.ProjectInterface.GetUnitPar("GL0","TemperatureMotor",out paramValue);
			this.txtMotor.Text = Math.Round(float.Parse(paramValue[0,0]),0).ToString();
			initialMotor = this.txtMotor.Text;

			ProjectBridge.ProjectInterface.GetUnitPar("GL0","TemperatureTrafo",out paramValue);
			this.txtTrafo.Text = Math.Round(float.Parse(paramValue[0,0]),0).ToString();
			initialTrafo = this.txtTrafo.Text;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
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
			this.grpAmbient = new System.Windows.Forms.GroupBox();
			this.txtMotor = new System.Windows.Forms.TextBox();
			this.txtInverter = new System.Windows.Forms.TextBox();
			this.txtTrafo = new System.Windows.Forms.TextBox();
			this.lblMotor = new System.Windows.Forms.Label();
			this.lblInverter = new System.Windows.Forms.Label();
			this.lblTrafo = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtAltitude = new System.Windows.Forms.TextBox();
			this.lblAltitude = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.grpAmbient.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpAmbient
			// 
			this.grpAmbient.Controls.Add(this.txtMotor);
			this.grpAmbient.Controls.Add(this.txtInverter);
			this.grpAmbient.Controls.Add(this.txtTrafo);
			this.grpAmbient.Controls.Add(this.lblMotor);
			this.grpAmbient.Controls.Add(this.lblInverter);
			this.grpAmbient.Controls.Add(this.lblTrafo);
			this.grpAmbient.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpAmbient.Location = new System.Drawing.Point(2, 72);
			this.grpAmbient.Name = "grpAmbient";
			this.grpAmbient.Size = new System.Drawing.Size(193, 104);
			this.grpAmbient.TabIndex = 0;
			this.grpAmbient.TabStop = false;
			this.grpAmbient.Text = "Temperatures";
			// 
			// txtMotor
			// 
			this.txtMotor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtMotor.Location = new System.Drawing.Point(117, 72);
			this.txtMotor.Name = "txtMotor";
			this.txtMotor.Size = new System.Drawing.Size(54, 20);
			this.txtMotor.TabIndex = 5;
			this.txtMotor.Text = "";
			this.txtMotor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateKeyPress);
			this.txtMotor.Leave += new System.EventHandler(this.updateModifiedData);
			// 
			// txtInverter
			// 
			this.txtInverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtInverter.Location = new System.Drawing.Point(117, 47);
			this.txtInverter.Name = "txtInverter";
			this.txtInverter.Size = new System.Drawing.Size(54, 20);
			this.txtInverter.TabIndex = 4;
			this.txtInverter.Text = "";
			this.txtInverter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateKeyPress);
			this.txtInverter.Leave += new System.EventHandler(this.updateModifiedData);
			// 
			// txtTrafo
			// 
			this.txtTrafo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTrafo.Location = new System.Drawing.Point(117, 21);
			this.txtTrafo.Name = "txtTrafo";
			this.txtTrafo.Size = new System.Drawing.Size(54, 20);
			this.txtTrafo.TabIndex = 3;
			this.txtTrafo.Text = "";
			this.txtTrafo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateKeyPress);
			this.txtTrafo.Leave += new System.EventHandler(this.updateModifiedData);
			// 
			// lblMotor
			// 
			this.lblMotor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMotor.Location = new System.Drawing.Point(8, 72);
			this.lblMotor.Name = "lblMotor";
			this.lblMotor.Size = new System.Drawing.Size(89, 17);
			this.lblMotor.TabIndex = 2;
			this.lblMotor.Text = "Motor  [°C]:";
			// 
			// lblInverter
			// 
			this.lblInverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInverter.Location = new System.Drawing.Point(7, 47);
			this.lblInverter.Name = "lblInverter";
			this.lblInverter.Size = new System.Drawing.Size(89, 17);
			this.lblInverter.TabIndex = 1;
			this.lblInverter.Text = "Inverter  [°C]:";
			// 
			// lblTrafo
			// 
			this.lblTrafo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTrafo.Location = new System.Drawing.Point(6, 23);
			this.lblTrafo.Name = "lblTrafo";
			this.lblTrafo.Size = new System.Drawing.Size(95, 17);
			this.lblTrafo.TabIndex = 0;
			this.lblTrafo.Text = "Transformer [°C]:";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(122, 182);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnClickHandler);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.Location = new System.Drawing.Point(49, 182);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnClickHandler);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(4, 1);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(190, 34);
			this.lblDescription.TabIndex = 4;
			this.lblDescription.Text = "Change the ambient condition values";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtAltitude
			// 
			this.txtAltitude.Location = new System.Drawing.Point(120, 46);
			this.txtAltitude.Name = "txtAltitude";
			this.txtAltitude.Size = new System.Drawing.Size(54, 20);
			this.txtAltitude.TabIndex = 6;
			this.txtAltitude.Text = "";
			this.txtAltitude.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateKeyPress);
			this.txtAltitude.Leave += new System.EventHandler(this.updateModifiedData);
			// 
			// lblAltitude
			// 
			this.lblAltitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAltitude.Location = new System.Drawing.Point(18, 48);
			this.lblAltitude.Name = "lblAltitude";
			this.lblAltitude.Size = new System.Drawing.Size(89, 17);
			this.lblAltitude.TabIndex = 5;
			this.lblAltitude.Text = "Altitude [m]:";
			// 
			// Ambient
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(197, 212);
			this.Controls.Add(this.txtAltitude);
			this.Controls.Add(this.lblAltitude);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpAmbient);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "SelectAmbient.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Ambient";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ambient Conditions";
			this.grpAmbient.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void btnClickHandler(object sender, EventArgs e)
		{
			// OK and Cancel share this handler; any sender other than btnOK takes the cancel path.
			if(((sender as Button) == this.btnOK))
			{
				ReturnType errorCheck;
				//Set the modified values to tag
				String paramValue;
                
				// Only boxes whose text differs from the loaded text are written. A box typed as
				// 21.6 and already saved on Leave is written again here as 22.
				if(!this.txtAltitude.Text.Equals(initialAltitude))
				{
					paramValue = Math.Round(float.Parse(this.txtAltitude.Text),0).ToString();
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeMotor", new String[,]{{paramValue}});
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeDrive", new String[,]{{paramValue}});
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeTrafo", new String[,]{{paramValue}});
					if(errorCheck != ReturnType.RETURN_MCSIZE_SUCCESS)
					{
						resetTextBox(errorCheck, this.txtAltitude, "AltitudeMotor");
						// Returning skips Close, so the dialog stays open with the box reset.
						return;
					}
				}

				if(!this.txtInverter.Text.Equals(initialInverter))
				{
					paramValue = Math.Round(float.Parse(this.txtInverter.Text),0).ToString();
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureDrive", new String[,]{{paramValue}});
					if(errorCheck != ReturnType.RETURN_MCSIZE_SUCCESS)
					{
						resetTextBox(errorCheck, this.txtInverter, "TemperatureDrive");
						return;
					}
				}

				if(!this.txtMotor.Text.Equals(initialMotor))
				{
					paramValue = Math.Round(float.Parse(this.txtMotor.Text),0).ToString();
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureMotor", new String[,]{{paramValue}});
					if(errorCheck != ReturnType.RETURN_MCSIZE_SUCCESS)
					{
						resetTextBox(errorCheck, this.txtMotor, "TemperatureMotor");
						return;
					}
				}

				if(!this.txtTrafo.Text.Equals(initialTrafo))
				{
					paramValue = Math.Round(float.Parse(this.txtTrafo.Text),0).ToString();
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureTrafo", new String[,]{{paramValue}});
					if(errorCheck != ReturnType.RETURN_MCSIZE_SUCCESS)
					{
						// This last field has no return, so the dialog still closes after the box
						// is reset.
						resetTextBox(errorCheck, this.txtTrafo, "TemperatureTrafo");
					}
				}
			}
			else
			{
				// Cancel writes all six initial values back, which also undoes any writes made
				// when a box lost focus.
				this.resetOnCancel();
			}
			this.Close();
		}

		/// <summary>
		/// The restored values are the rounded display strings, so a stored 21.6 comes back as 22.
		/// </summary>
		private void resetOnCancel()
		{
			//Reset values to old values
			ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeMotor", new String[,]{{initialAltitude}});
			ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeDrive", new String[,]{{initialAltitude}});
			ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeTrafo", new String[,]{{initialAltitude}});
			ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureDrive", new String[,]{{initialInverter}});
			ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureMotor", new String[,]{{initialMotor}});
			ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureTrafo", new String[,]{{initialTrafo}});
		}

		/// <summary>
		/// Accepts digits, control keys and a single decimal separator taken from the current
		/// culture. The minus sign is not among the accepted keys. Enter becomes Tab and Escape
		/// cancels the dialog.
		/// </summary>
		private void validateKeyPress(Object sender, KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			String numberDecimal = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			char decimalChar = char.Parse(numberDecimal);
			bool decimalValidateFlag = false;
			if(e.KeyChar == decimalChar)
			{
				// A second separator is refused, so after typing "12.5" another "." is blocked.
				if((sender as TextBox).Text.IndexOf(decimalChar) >= 0)
				{
					decimalValidateFlag = false;
				}
				else
				{
					decimalValidateFlag = true;
				}
			}
			else if(e.KeyChar == '\r')
			{
				// Enter is swallowed and a Tab is sent in its place. Focus then moves on, which
				// fires Leave and saves the box.
				e.Handled = true;
				SendKeys.Send("\t");
			}
			
			if(!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !decimalValidateFlag)
			{
				e.Handled = true;
			}

			// Escape is a control character, so it gets past the filter above and then restores
			// the initial values and closes.
			if(e.KeyChar == (Char)Keys.Escape)
			{
				this.resetOnCancel();
				this.Close();
			}
		}

		/// <summary>
		/// Saves a box as soon as it loses focus, before OK is pressed.
		/// </summary>
		private void updateModifiedData(Object sender, EventArgs e)
		{
			String tableName = string.Empty;
			String paramValue = string.Empty; 
			ReturnType errorCheck;
			if(sender is TextBox)
			{
				TextBox tmpTB = (sender as TextBox);
				//if data has not been modified,return without updating database
				if(!tmpTB.Modified)
				{
					return;
				}
				if(tmpTB.Text.Length == 0)
					tmpTB.Text = "0";
                
				tableName = tmpTB.Name;
				// Written as typed and not rounded, unlike the OK path.
				paramValue = tmpTB.Text;
				if(tmpTB == this.txtAltitude)
				{
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeMotor", new String[,]{{paramValue}});
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeDrive", new String[,]{{paramValue}});
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeTrafo", new String[,]{{paramValue}});
                    tableName = "AltitudeMotor";
				}
					
				else if(tmpTB == this.txtInverter)
				{
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureDrive", new String[,]{{paramValue}});
					tableName = "TemperatureDrive";
				}	
				else if(tmpTB == this.txtMotor)
				{
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureMotor", new String[,]{{paramValue}});
					tableName = "TemperatureMotor";
				}
				else
				{
					errorCheck = ProjectBridge.ProjectInterface.SetUnitPar("GL0","TemperatureTrafo", new String[,]{{paramValue}});
					tableName = "TemperatureTrafo";
				}

				if(errorCheck != ReturnType.RETURN_MCSIZE_SUCCESS)
					resetTextBox(errorCheck, tmpTB, tableName);
			}
		}

		/// <summary>
		/// Shows the last error, then reloads the parameter's current project value into the box.
		/// This value is not rounded, unlike at load. For altitude the same value is written to all
		/// three altitude parameters so they stay equal.
		/// </summary>
		private void resetTextBox(ReturnType errorCheck, TextBox tmpTB, String paramName)
		{
			ProjectBridge.ShowLastError();
			String[,] initialVal;
			ProjectBridge.ProjectInterface.GetUnitPar("GL0",paramName,out initialVal);
			if(paramName.Equals("AltitudeMotor"))
			{
				ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeMotor", initialVal);
				ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeDrive", initialVal);
				ProjectBridge.ProjectInterface.SetUnitPar("GL0","AltitudeTrafo", initialVal);
			}
			tmpTB.Text = initialVal[0,0];
		}

		//This event is currently not wired!
		private void gridCurrentCellChanged(Object sender, EventArgs e)
		{
		}
		#endregion
	}
}
