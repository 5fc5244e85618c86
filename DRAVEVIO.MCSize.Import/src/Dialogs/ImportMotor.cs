/*
 * Shows motor or gear data read from a user Excel file in a read-only grid and, once the user
 * confirms, replaces the matching tables in a user Access database with it. OpenProject must run
 * first: it picks the template object for the import type, has MotorExcel or GearExcel check and
 * read the file, and binds the main table to the grid. A non-success result makes AppInterface
 * skip showing the dialog. The import button then either moves an induction import on to its
 * loadability table or calls UpdateDatabase and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;
using DRAVEVIO.MCSize.Import.Class;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Import.Dialogs
{
	/// <summary>
	/// Dialog that shows the motor or gear data read from the excel file
	/// and writes it into the user database.
	/// </summary>
	public class ImportMotor : System.Windows.Forms.Form
	{
		#region private data
		private System.Windows.Forms.GroupBox grpSeln;
		private MCSizeDataGrid mcsizeDataGrid1;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button import;
		private System.ComponentModel.Container components = null;
		private MotorExcel motorExcel;
		private GearExcel gearExcel;
		/// <summary>
		/// Holds the main table for every import type, the gearhead table included, and is the
		/// table UpdateDatabase writes first.
		/// </summary>
		private DataTable motorTable;
		private DataTable loadabilityTable;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// After a successful OpenProject exactly one of userMotor and userGear is non-null, and
		/// import_Click and UpdateDatabase pick their path by which one is set.
		/// </summary>
		private UserMotors userMotor;
		private UserGears userGear;
		#endregion

		#region constructor/destructor
		public ImportMotor()
		{
			InitializeComponent();
		}
		#endregion
		
		#region public methods
		public ReturnType OpenProject(string pathFileName,ImportType importType)
		{
			#region local data
			ReturnType retVal;
			// The current culture is swapped to en-US while the sheet is read so numbers are
			// parsed with a dot decimal separator; it is restored when the method leaves.
			CultureInfo culture		=	Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture	=	new CultureInfo("en-US");
			string FileName			=	Path.GetFileName(pathFileName);
			#endregion
			
			#region implementation
			try
			{
			// The button caption set in each branch drives import_Click: "Import" writes on the
			// first click, while "Next>>" makes the first click show the loadability sheet
			// instead.
			if(importType == ImportType.GEAR)
			{
				this.label1.Text			=	"Gearhead data";
				import.Text					=	"Import";
				
				userGear					=	new UserGears();
				userMotor					=	null;
								
				// The returned map is not kept; this call only builds the shared header map, which
				// ReadUserGearData fetches again while validating.
				userGear.GetFieldNames("PlanetaryGearheads");
					
				gearExcel		=	new GearExcel();	
				retVal			=	gearExcel.ReadUserGearData(pathFileName,userGear);
				
				if(retVal != ReturnType.SUCCESS)
				{
					// Every non-success result from the reader gets this one message.
					MessageBox.Show("The template does not match");
					return retVal;
				}

				motorTable		=	gearExcel.GetUserGearValues("PlanetaryGearheads");

				this.mcsizeDataGrid1.DataSource	=	motorTable;
				Thread.CurrentThread.CurrentCulture	=culture;
				return ReturnType.SUCCESS;
			}			
			else
			{
				this.label1.Text			=	"Motor data";
					
				if(importType == ImportType.INDUCTION_MOTOR)
				{
					import.Text					=	"Next>>";
					userMotor					=	new UserInductionMotors();
					userGear					=	null;
				}
				else if(importType == ImportType.SERVO_MOTOR)
				{
					import.Text					=	"Import";
					userMotor					=	new UserServoMotors();
					userGear					=	null;
				}
				else
					userMotor					=	null;

				motorExcel	=	new MotorExcel();
			
				// For an induction motor the loadability sheet is read here as well, although the
				// grid shows only "Motors" until the first import click.
				retVal		=	motorExcel.ReadUserMotorData(pathFileName,userMotor);
				if(retVal != ReturnType.SUCCESS)
				{
					MessageBox.Show("The template does not match");
					return retVal;
				}

				motorTable	=	motorExcel.GetUserMotorValues("Motors");

				this.mcsizeDataGrid1.DataSource	=	motorTable;
				Thread.CurrentThread.CurrentCulture	=culture;
				return ReturnType.SUCCESS;
			}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture	=	culture;
			}
			#endregion
		}
		#endregion
		
		#region Windows Form Designer generated code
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
		
		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpSeln = new System.Windows.Forms.GroupBox();
			this.mcsizeDataGrid1 = new MCSizeDataGrid();
			this.import = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.grpSeln.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mcsizeDataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// grpSeln
			// 
			this.grpSeln.Controls.Add(this.label1);
			this.grpSeln.Controls.Add(this.mcsizeDataGrid1);
			this.grpSeln.Location = new System.Drawing.Point(8, 0);
			this.grpSeln.Name = "grpSeln";
			this.grpSeln.Size = new System.Drawing.Size(712, 304);
			this.grpSeln.TabIndex = 7;
			this.grpSeln.TabStop = false;
			// 
			// mcsizeDataGrid1
			// 
			this.mcsizeDataGrid1.CaptionVisible = false;
			this.mcsizeDataGrid1.DataMember = "";
			this.mcsizeDataGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mcsizeDataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.mcsizeDataGrid1.Location = new System.Drawing.Point(8, 32);
			this.mcsizeDataGrid1.Name = "mcsizeDataGrid1";
			this.mcsizeDataGrid1.ReadOnly = true;
			this.mcsizeDataGrid1.Size = new System.Drawing.Size(696, 264);
			this.mcsizeDataGrid1.TabIndex = 2;
			// 
			// import
			// 
			this.import.Location = new System.Drawing.Point(24, 328);
			this.import.Name = "import";
			this.import.Size = new System.Drawing.Size(80, 24);
			this.import.TabIndex = 8;
			this.import.Text = "Next>>";
			this.import.Click += new System.EventHandler(this.import_Click);
			// 
			// cancel
			// 
			this.cancel.Location = new System.Drawing.Point(152, 328);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 24);
			this.cancel.TabIndex = 9;
			this.cancel.Text = "Cancel";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(288, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Motor data";
			// 
			// ImportMotor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(728, 359);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.import);
			this.Controls.Add(this.grpSeln);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ImportMotor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Database";
			this.grpSeln.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mcsizeDataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		private void import_Click(object sender, System.EventArgs e)
		{	
			// Only an induction import still captioned "Next>>" takes this branch: the grid
			// switches to the table stored under "LoadabilityCurve", the caption becomes "Import"
			// and nothing is written, so the next click falls through to the write.
			if(userMotor != null)
			{
				if(userMotor.GetMotorType() == MotorType.INDUCTION_MOTOR )
				{
					if(import.Text.Equals("Next>>"))
					{
						loadabilityTable	=	motorExcel.GetUserMotorValues("LoadabilityCurve");
						this.mcsizeDataGrid1.DataSource	=	loadabilityTable;
						import.Text					=	"Import";
						return;
					}
				}
			}
			
			// Close runs whether the user confirmed or cancelled the overwrite prompt.
			UpdateDatabase();
			Close();
		}

		private void UpdateDatabase()
		{
			#region local data
			string folder		=	string.Empty;
			#endregion
			
			#region implementation
			DialogResult dialogResult = MessageBox.Show("This action will overwrite existing database! Continue ?", "", MessageBoxButtons.OKCancel);

			if(dialogResult == DialogResult.OK)
			{
				Module[] moduleArray	=Assembly.GetExecutingAssembly().GetModules();
				// Example: an assembly folder of C:\App becomes C:\App\system\, while a folder
				// that already ends in '\' is left as it is, with no system part added.
				folder			=	Path.GetDirectoryName(moduleArray[0].FullyQualifiedName);
				if(folder != "" && (folder[folder.Length-1] != '\\'))
				{
					folder		+=	"\\" + "system\\"; 
				}
				
				if(userMotor != null)
				{
					#region non-DAL dependant code
					string file		=	"UserMot.accdb";
					string workGroup=	"System.mdw";
					PersistentDB dataBase = new PersistentDB(file,workGroup,folder);

					if(userMotor.GetMotorType() == MotorType.INDUCTION_MOTOR)
					{
						// Each target table is emptied and then refilled from the DataTable
						// through a SELECT on the same table, so an import replaces rows rather
						// than merging them.
						dataBase.ExecuteSQL("DELETE * FROM [UserMotors]");
						dataBase.CloseConnection();
	
						string sql	=	"SELECT * FROM [UserMotors]";

						dataBase.UpdateDatabase(sql,motorTable);
						dataBase.CloseConnection();
						
						dataBase.ExecuteSQL("DELETE * FROM [LoadabCurves]");
						dataBase.CloseConnection();
	
						sql	=	"SELECT * FROM [LoadabCurves]";

						dataBase.UpdateDatabase(sql,loadabilityTable);
						dataBase.CloseConnection();
					}
					else if(userMotor.GetMotorType() == MotorType.SERVO_MOTOR)
					{
						dataBase.ExecuteSQL("DELETE * FROM [UserServoMotors]");
						dataBase.CloseConnection();
	
						string sql	=	"SELECT * FROM [UserServoMotors]";

						dataBase.UpdateDatabase(sql,motorTable);
						dataBase.CloseConnection();
					}
					#endregion
				}
				else if(userGear != null)
				{
					#region non-DAL dependant code
					string file		=	"UserGear.accdb";
					string workGroup=	"System.mdw";
					// Only the gear branch checks that the file exists; if it is missing, the stop
					// message is shown and the method returns before the restart message.
					if(!File.Exists(folder  + file))
					{
						MessageBox.Show("File " + folder  + file + " does not exists.","Unable to update database", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					
					PersistentDB dataBase = new PersistentDB(file,workGroup,folder);

					dataBase.ExecuteSQL("DELETE * FROM [PlanetaryGearheads]");
					dataBase.CloseConnection();

					string sql	=	"SELECT * FROM [PlanetaryGearheads]";

					dataBase.UpdateDatabase(sql,motorTable);
					dataBase.CloseConnection();
					#endregion
				}
				
				
				MessageBox.Show("Database updated, please restart DriveSize for the changes to take effect!","",MessageBoxButtons.OK);
				
			}
			#endregion
		}

		// Closes the form.
		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
