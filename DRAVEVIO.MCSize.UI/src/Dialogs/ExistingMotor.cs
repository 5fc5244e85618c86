/*
 * Lets the user edit one unit's catalog requirement parameters in a grid, then keep the changes or
 * roll them back. On construction it snapshots the current catalog parameters into either the
 * induction or the servo defaults object, chosen by RequiredType. It then loads the CATALOG
 * requirement grid. Grid edits are written to the project through SetUnitPar as soon as they
 * happen, so the project holds the edited values while the dialog is open. OK writes every row
 * back and closes. Cancel, or any close whose DialogResult is not OK, writes the snapshot back,
 * and snapshotRestored keeps that restore from running twice.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	internal class ExistingMotor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private MCSizeGrid grdExistingMtr;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the snapshot for RequiredType "3". Only the object matching RequiredType is
		/// filled; the other keeps the values it got at construction.
		/// </summary>
		private ExistingInductionMotorRequirements inductionDefault;
		/// <summary>
		/// Holds the snapshot for RequiredType "2", filled and restored only on that branch.
		/// </summary>
		private ExistingServoMotorRequirements servoDefault;
		private System.Windows.Forms.HelpProvider helpProvider;
		/// <summary>
		/// Identifies the unit for every ProjectInterface call made by this form, apart from the
		/// grid callbacks, which use the id the grid passes in.
		/// </summary>
		private string unitId;
		/// <summary>
		/// Set once the snapshot has been written back, so a Cancel click that closes the form does
		/// not trigger a second restore from FormClosing.
		/// </summary>
		private bool snapshotRestored;
		/// <summary>
		/// unitId must be stored before loadGridDetails, because the snapshot and the grid both
		/// read it. InitializeComponent must run first because helpProvider and the grid are
		/// created there.
		/// </summary>
		internal ExistingMotor(string unitId)
		{
            this.unitId = unitId;
			InitializeComponent();
			// The file name is appended with no separator, so the help file is found only if the
			// executable path already ends with one.
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() + "MCSizeHelp.chm";
			loadGridDetails();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Wires the grid's three callbacks to this form's handlers. AcceptButton and CancelButton
		/// map Enter and Esc to the OK and Cancel buttons, and their DialogResult values decide
		/// whether FormClosing restores the snapshot.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grdExistingMtr = new DRAVEVIO.MCSize.UI.Controls.MCSizeGrid();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(284, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(284, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grdExistingMtr
            // 
            this.grdExistingMtr.Location = new System.Drawing.Point(2, 2);
            this.grdExistingMtr.Name = "grdExistingMtr";
            this.grdExistingMtr.Size = new System.Drawing.Size(256, 240);
            this.grdExistingMtr.TabIndex = 3;
            this.grdExistingMtr.UpdateDataGrid += new DRAVEVIO.MCSize.UI.Controls.GridDataUpdate(this.UpdateDataGrid);
            this.grdExistingMtr.GetEnumTable += new DRAVEVIO.MCSize.UI.Controls.GetEnumList(this.GetEnumTable);
            this.grdExistingMtr.GridTextboxChanged += new DRAVEVIO.MCSize.UI.Controls.GridTextboxUpdate(this.GridTextboxUpdate);
            // 
            // ExistingMotor
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(362, 487);
            this.Controls.Add(this.grdExistingMtr);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpProvider.SetHelpKeyword(this, "EditMotorLoadSpec.htm");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExistingMotor";
            this.helpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Existing Motor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExistingMotor_FormClosing);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Both defaults objects are created fresh here. GetDefault runs before the grid is loaded,
		/// so the snapshot holds the values as they were before any edit in this dialog.
		/// </summary>
		private void loadGridDetails()
		{
            inductionDefault = new ExistingInductionMotorRequirements();
            servoDefault = new ExistingServoMotorRequirements();
			string[,] gridData;
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "CATALOG", out gridData);
			GetDefault();
            grdExistingMtr.LoadGrid(unitId, gridData, false);
			grdExistingMtr.RefreshSize();
		}

        /// <summary>
        /// Called by the grid when a combo choice changes. The selected index is written as text,
        /// so index 2 is stored as "2". The whole CATALOG grid is then read again and handed back,
        /// so rows that depend on the choice are refreshed. The result of SetUnitPar is not checked
        /// here.
        /// </summary>
        private void UpdateDataGrid(string unitId, string paramName, int cboIndex, out string[,] grdData)
        {
            string[,] paramValue = new string[1, 1];
            paramValue[0, 0] = cboIndex.ToString();
            ProjectBridge.ProjectInterface.SetUnitPar(unitId, paramName, paramValue);
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "CATALOG", out grdData);
        }

        /// <summary>
        /// Forwards the grid's request for an enumeration table unchanged. Whatever GetEnumList
        /// returns through outData goes straight back to the grid.
        /// </summary>
        private void GetEnumTable(string unitId, string tableName, out string[,] outData)
        {
            ProjectBridge.ProjectInterface.GetEnumList(unitId, tableName, out outData);
        }

        /// <summary>
        /// Called by the grid when a textbox or combo value is committed. SUCCESS and WARNING leave
        /// the control showing what the user entered. Any other status makes the handler read back
        /// the value the project actually stored and show that instead. If the read-back also
        /// fails, the control keeps the entered text.
        /// </summary>
        private void GridTextboxUpdate(System.Object sender, string paramName, string paramValue)
        {
            string[,] updatedValue;
            string[,] newValue = new string[1, 1];
            newValue[0, 0] = paramValue;
            ReturnType retVal = ProjectBridge.ProjectInterface.SetUnitPar(unitId, paramName, newValue);
            switch (retVal)
            {
                case ReturnType.SUCCESS:
                case ReturnType.WARNING:
                    break;
                default:
                    //SCR285c: Even if the value entered is out of the possible range -
                    //It takes up the new value entered and stores it. Hence getting the new value back from
                    //DRAVEVIO.MCSize.DLL and desplaying it -
                    //Even carrying the new value entered to the next stage -
                    if (ProjectBridge.ProjectInterface.GetUnitPar(unitId, paramName, out updatedValue) == ReturnType.SUCCESS)
                    {
                        // A TextBox shows the stored text. A ComboBox treats the stored value as
                        // its item index, and Int32.Parse throws if that value is not an integer.
                        // Other control types are left unchanged.
                        if (sender is TextBox)
                        {
                            (sender as TextBox).Text = updatedValue[0, 0];
                        }

                        else if (sender is ComboBox)
                        {
                            (sender as ComboBox).SelectedIndex = Int32.Parse(updatedValue[0, 0]);
                        }
                    }
                    //End SCR285c
                    break;
            }
        }

		#region Event Handlers
		private void btnClickHandler(System.Object sender, System.EventArgs e)
		{
			Close();
		}
		//The Event handler will be called when cancel button was clicked 
		//In this method the previous values will be loaded to the database
		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			// The 1x1 array is replaced by the out parameter; the same variable is then reused to
			// carry each value being written.
			string[,] stdCataolg = new string[1,1];
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out stdCataolg);
            // "3" restores the StdCat parameter set and "2" restores the ServoCat set. Any other
            // RequiredType restores nothing but still marks the snapshot as restored and closes.
            if (stdCataolg[0, 0].Equals("3"))
			{
				// Writes back the same parameter names GetDefault read, so only parameters
				// captured in the snapshot are rolled back.
				stdCataolg[0,0] = inductionDefault.CatTypeDes;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatTypeDes", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatVoltage;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatVoltage", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatFreq;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatFrequency", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatPn;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatPn", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatPf;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatPf", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatEff;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatEff", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatPn;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatPn", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatTmax;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatTmax", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatInertia;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatInertia", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatTempRise;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatTempriseclass", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatSpeed;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatSpeed", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatPoles;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatPoles", stdCataolg);
				stdCataolg[0,0] = inductionDefault.CatICClass;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "StdCatICClass", stdCataolg);
			}
            else if (stdCataolg[0, 0].Equals("2"))
			{
				// The servo branch mirrors the servo read sequence in GetDefault. A parameter
				// added to one of the two methods needs the matching line in the other.
				stdCataolg[0,0] = servoDefault.CatTypeDes;
				ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatTypeDes", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatVoltage;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatVoltage", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatFreq;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatFrequency", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatPn;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatPn", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatEff;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatEff", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatPn;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatPn", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatTempRise;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatTempriseclass", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatSpeed;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatSpeed", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatPoles;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatPoles", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatInertia;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatInertia", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatICClass;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatICClass", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatMcs;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatMcs", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatMn;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatMn", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatMp0;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatMp0", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatMp1;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatMp1", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatMp2;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatMp2", stdCataolg);
				stdCataolg[0,0] = servoDefault.Catn1;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatn1", stdCataolg);
				stdCataolg[0,0] = servoDefault.Catn2;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatn2", stdCataolg);
				stdCataolg[0,0] = servoDefault.Catn3;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatn3", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatKt;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatKt", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatLuv;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatLuv", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatRuv;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatRuv", stdCataolg);
				stdCataolg[0,0] = servoDefault.CatEMF;
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, "ServoCatEMF", stdCataolg);
			}
			// Set before Close, because Close raises FormClosing, which would otherwise call this
			// method again.
			snapshotRestored = true;
			// When FormClosing calls this method it passes the form as sender, and the form is
			// already closing, so Close is skipped.
			if (sender != this)
			{
				Close();
			}
		}

		//Closing the dialog any other way than OK restores the snapshot as Cancel does
		private void ExistingMotor_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A modal dialog closed from the title bar ends with DialogResult Cancel, so the
			// snapshot is restored. OK carries DialogResult.OK, so its written values stay.
			if (!snapshotRestored && DialogResult != DialogResult.OK)
			{
				btnCancel_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Reads RequiredType, then copies each catalog parameter of the matching motor kind into
		/// the defaults object. strDefault is reassigned by every out call, and each value is taken
		/// from element [0, 0]. Parameters outside the matching branch are not captured.
		/// </summary>
		private void GetDefault()
		{
			string[,] strDefault = new string[1,1];
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out strDefault);
            if (strDefault[0, 0].Equals("3"))
			{
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatTypeDes", out strDefault);
                inductionDefault.CatTypeDes = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatVoltage", out strDefault);
                inductionDefault.CatVoltage = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatFrequency", out strDefault);
                inductionDefault.CatFreq = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatPn", out strDefault);
                inductionDefault.CatPn = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatPf", out strDefault);
                inductionDefault.CatPf = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatEff", out strDefault);
                inductionDefault.CatEff = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatPn", out strDefault);
                inductionDefault.CatPn = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatTmax", out strDefault);
                inductionDefault.CatTmax = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatInertia", out strDefault);
                inductionDefault.CatInertia = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatTempriseclass", out strDefault);
                inductionDefault.CatTempRise = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatSpeed", out strDefault);
                inductionDefault.CatSpeed = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatPoles", out strDefault);
                inductionDefault.CatPoles = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "StdCatICClass", out strDefault);
                inductionDefault.CatICClass = strDefault[0, 0];
			}
            else if (strDefault[0, 0].Equals("2"))
			{
				ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatTypeDes", out strDefault);
                servoDefault.CatTypeDes = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatVoltage", out strDefault);
                servoDefault.CatVoltage = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatFrequency", out strDefault);
                servoDefault.CatFreq = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatPn", out strDefault);
                servoDefault.CatPn = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatEff", out strDefault);
                servoDefault.CatEff = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatPn", out strDefault);
                servoDefault.CatPn = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatTempriseclass", out strDefault);
                servoDefault.CatTempRise = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatSpeed", out strDefault);
                servoDefault.CatSpeed = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatPoles", out strDefault);
                servoDefault.CatPoles = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatInertia", out strDefault);
                servoDefault.CatInertia = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatICClass", out strDefault);
                servoDefault.CatICClass = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatMcs", out strDefault);
                servoDefault.CatMcs = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatMn", out strDefault);
                servoDefault.CatMn = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatMp0", out strDefault);
                servoDefault.CatMp0 = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatMp1", out strDefault);
                servoDefault.CatMp1 = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatMp2", out strDefault);
                servoDefault.CatMp2 = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatn1", out strDefault);
                servoDefault.Catn1 = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatn2", out strDefault);
                servoDefault.Catn2 = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatn3", out strDefault);
                servoDefault.Catn3 = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatKt", out strDefault);
                servoDefault.CatKt = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatLuv", out strDefault);
                servoDefault.CatLuv = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatRuv", out strDefault);
                servoDefault.CatRuv = strDefault[0, 0];
                ProjectBridge.ProjectInterface.GetUnitPar(unitId, "ServoCatEMF", out strDefault);
                servoDefault.CatEMF = strDefault[0, 0];
			}
		}
		/// <summary>
		/// Writes every row back, including unchanged ones, and an empty table writes nothing.
		/// Column 3 holds the parameter name and column 1 the value, for an enumeration row the
		/// item text, which is written as the item's index like the combo choice. The grid's
		/// DataSource must be a DataTable; otherwise dt is null and the loop throws.
		/// </summary>
		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			DataTable dt = grdExistingMtr.Grid.DataSource as DataTable;
			foreach(DataRow dr in dt.Rows)
			{
				// The displayed text is the value written unless an enumeration match below
				// replaces it.
				string value = Convert.ToString(dr[1]);
				string[,] items;
				// The enumeration list is fetched for each ENUM_TYPE row. If GetEnumList does not
				// return AllOK, the row's text is written as it stands.
				if (Convert.ToString(dr[2]) == "ENUM_TYPE" && ProjectBridge.ProjectInterface.GetEnumList(unitId, Convert.ToString(dr[3]), out items) == ReturnType.AllOK)
				{
					// The loop does not stop at the first match, so if several items share the
					// same text the last one wins. For example, a row showing "Fast" with an item
					// ("Fast", "2") writes "2". If no item matches, "Fast" itself is written.
					for (int i = 0; i < items.GetLength(0); i++)
					{
						if (items[i, 0] == Convert.ToString(dr[1]))
							value = items[i, 1];
					}
				}
                // Each row is written on its own and the status is ignored, so a rejected row does
                // not stop the rows after it.
                ProjectBridge.ProjectInterface.SetUnitPar(unitId, Convert.ToString(dr[3]), new string[1, 1] { { value } });
			}
			// The button's DialogResult is OK, so the FormClosing raised here keeps the written
			// values instead of restoring the snapshot.
			Close();
		}
		#endregion

	}
}
