/*
 * Shows and edits a unit's load profile in a grid above a line graph, in one of two modes chosen
 * by the first two characters of the unit id. Ids starting "IN" list one row per motion segment,
 * and only the manual current can be edited; it is saved back as "SegmentData". Other ids list
 * time/Pdc points that can grow, and these are saved as "LoadCycle". The constructor calls
 * loadGridData, which builds the bound table, and then loadGraphData, which plots it. Edits flow
 * from validateKeyPress, which records the cell, to cellValueChanged on Leave, which stores the
 * value and redraws, while initNewRow reacts to row moves.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Threading;

using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Controls.Utils;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Summary description for InverterProfile.
	/// </summary>
	internal class InverterProfile : Form
	{
		private System.Windows.Forms.GroupBox grpGrid;
		private System.Windows.Forms.Button btnOk;
		private MCSizeDataGrid grdInverter;
		private System.Data.DataView dataView;

		private System.Windows.Forms.GroupBox groupBox1;
		private MCSizeGraph graphInverter;
		
		/// <summary>
		/// Read in the constructor. When false, supply Pdc is shown in HP and converted back to kW
		/// on OK.
		/// </summary>
		private bool isMetric;
	    private string unitId = string.Empty;
			
		/// <summary>
		/// Per-segment values of this unit. Column 1 holds the manual current, and edits are
		/// written at the grid's row and column index.
		/// </summary>
		private string[,] segmentData;
		/// <summary>
		/// Segment table of the unit reached by four GetChildID steps. Its row count sets the grid
		/// row count, column 0 gives default durations and column 3 the curve type.
		/// </summary>
		private string[,] motionSegmentData;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Set when any loaded manual current is not "0". loadGraphData then plots the manual
		/// currents from grdData instead of results.
		/// </summary>
		private bool isUserEdited;
		private string[] ArrStr;
		private int[] ColSize;
		private string[,] grdData;
		/// <summary>
		/// Cell captured on each keystroke by validateKeyPress; -1 means no edit is pending.
		/// cellValueChanged consumes and resets both.
		/// </summary>
		private int previousRow = -1;
		private int previousCol = -1;

		private System.Windows.Forms.HelpProvider helpProvider;

		/// <summary>
		/// Supply load cycle rows of [time, Pdc], rebuilt from dataView when rows are added and on
		/// OK.
		/// </summary>
		private string[,] pdc;
		private System.Windows.Forms.CurrencyManager CM;
		/// <summary>
		/// Set by validPdc to the first row whose time is not greater than the time before it.
		/// </summary>
		private int invalidRow;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The unit id must have at least two characters, because every mode test takes its first
		/// two.
		/// </summary>
		internal InverterProfile(string unitId)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		
			// The help file is looked up next to the executable.
			helpProvider.HelpNamespace = ProjectBridge.UI.GetExecutablePath() +  "MCSizeHelp.chm";
			
			// Setting custom graph size for Inverter profile graph 
			graphInverter.SetGraphSize();

			string[,] state = null;
            this.unitId = unitId;
		    // The grid and graph load only when the dimension state can be read; otherwise the
		    // dialog opens empty.
		    ReturnType ret = ProjectBridge.ProjectInterface.GetUnitResult(ProjectBridge.ProjectInterface.GetChildID(unitId), "DimState", out state);
		    isMetric = ProjectBridge.ProjectInterface.IsMetric;
			if (ret == ReturnType.rtOK && null != state)
			{
				loadGridData();
				loadGraphData();
			}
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
			this.grpGrid = new System.Windows.Forms.GroupBox();
			this.grdInverter = new MCSizeDataGrid();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.graphInverter = new DRAVEVIO.MCSize.UI.Controls.MCSizeGraph();
			this.btnCancel = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.grpGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdInverter)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpGrid
			// 
			this.grpGrid.Controls.Add(this.grdInverter);
			this.grpGrid.Location = new System.Drawing.Point(0, 0);
			this.grpGrid.Name = "grpGrid";
			this.grpGrid.Size = new System.Drawing.Size(664, 248);
			this.grpGrid.TabIndex = 0;
			this.grpGrid.TabStop = false;
			// 
			// grdInverter
			// 
			this.grdInverter.CaptionVisible = false;
			this.grdInverter.DataMember = "";
			this.grdInverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdInverter.GridLineColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.grdInverter.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grdInverter.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdInverter.Location = new System.Drawing.Point(8, 16);
			this.grdInverter.Name = "grdInverter";
			this.grdInverter.Size = new System.Drawing.Size(648, 224);
			this.grdInverter.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(688, 32);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.graphInverter);
			this.groupBox1.Location = new System.Drawing.Point(0, 264);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(800, 344);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// graphInverter
			// 
			this.graphInverter.IsMultiCurve = false;
			this.graphInverter.Location = new System.Drawing.Point(16, 24);
			this.graphInverter.Name = "graphInverter";
			this.graphInverter.Size = new System.Drawing.Size(776, 296);
			this.graphInverter.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(688, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// InverterProfile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(802, 639);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grpGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetHelpKeyword(this, "EditDriveLoad.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InverterProfile";
			this.helpProvider.SetShowHelp(this, true);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Inverter Profile";
			this.grpGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdInverter)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills grdData, ArrStr and ColSize for the unit's mode, binds them to the grid through
		/// GetTheTable, adds one column style per column, and hooks the CurrencyManager that drives
		/// initNewRow.
		/// </summary>
		private void loadGridData()
		{
			ReturnType ret = ReturnType.rtOK;
			string GridName = String.Empty;
			int j = 0;
			float[,] InverterPoints = null;
			HashList _hlist = null;
			DataTable dt;
			string _masterId = string.Empty;
			string[,] state = new string[1,1];
			float devFac = 1;
			float dpi;
			Graphics graphics;


			// Column widths are scaled by DPI relative to 96; at 120 DPI devFac is 1.25, so a 135
			// wide column becomes 168.
			graphics = this.CreateGraphics();
			dpi = graphics.DpiX;
			if(dpi != 96)
				devFac = dpi/96;

			DataGridTableStyle tableStyle = new DataGridTableStyle();
			Color gridHeaderBg = Color.FromArgb(212, 208, 200);

		
			if (this.unitId.Substring(0,2).Equals("IN"))
			{
				ColSize = new int[]{79, 135,135,125, 135};
				ArrStr = new String[]{"Segment","Manual currents [A]", "Calc currents [A]", (isMetric?"Duration [s]":"Duration [s]"), "Frequency [Hz]"};
		 
				_masterId = ProjectBridge.ProjectInterface.GetChildID(this.unitId);
				_masterId = ProjectBridge.ProjectInterface.GetChildID(_masterId);
				_masterId = ProjectBridge.ProjectInterface.GetChildID(_masterId);
				_masterId = ProjectBridge.ProjectInterface.GetChildID(_masterId);

				ret = ProjectBridge.ProjectInterface.GetUnitPar(_masterId, "SegmentData", out motionSegmentData);

				ret = ProjectBridge.ProjectInterface.GetUnitPar(this.unitId, "SegmentData", out segmentData);
			
			
				ret = ProjectBridge.ProjectInterface.GetUnitResult(ProjectBridge.ProjectInterface.GetChildID(this.unitId), "DimState", out state);

				// Calculated currents are requested only once the unit is dimensioned; otherwise
				// _hlist stays null and the fallback below is used.
				if (!state[0,0].Equals("NotDimensioned")) 
				{
					ret = ProjectBridge.ProjectInterface.GetUnitGraphResult(ProjectBridge.ProjectInterface.GetChildID(this.unitId), "CalcCurrents", out _hlist);

				}
		    
				if ((ret == ReturnType.rtOK) &&  null != _hlist)
				{
					InverterPoints =	(float[,])_hlist["CalcCurrents"];
				}
				else
				{
					// Fallback with calculated current 0 and duration taken from motionSegmentData
					// column 0.
					InverterPoints = new float[motionSegmentData.GetLength(0) , 2];
					for(j=0; j<motionSegmentData.GetLength(0); j++)
					{
						InverterPoints[j, 0] = 0;
						InverterPoints[j, 1] = Convert.ToSingle(motionSegmentData[j,0]);
					}
				}
				// A stored table with a different row count is replaced by one with all manual
				// currents "0", so old values are not matched to the wrong segments.
				if (null == segmentData || segmentData.GetLength(0)!=motionSegmentData.GetLength(0))
				{
					segmentData = new string[motionSegmentData.GetLength(0) , 6];
					for(j=0; j<motionSegmentData.GetLength(0); j++)
						segmentData[j,1] = "0";
				}
				grdData = new string[motionSegmentData.GetLength(0) , 5];
				for(j=0; j<InverterPoints.GetLength(0); j++)
				{
					grdData[j, 0] = (j+1).ToString();
					if(j < segmentData.GetLength(0))
					{
						grdData[j, 1] = segmentData[j,1];
					}
					else
					{
						grdData[j, 1] = "0";
					}
					// Values are rounded to 4 decimals, so 12.34567 is shown as 12.3457.
					grdData[j, 2] = Convert.ToString(Math.Round(InverterPoints[j,0],4));
					grdData[j, 3] = Convert.ToString(Math.Round(InverterPoints[j,1],4));
					grdData[j, 4] = "50";
					if(!grdData[j, 1].Equals("0"))
					{
						isUserEdited = true;
					}
				}
				GridName = "Calculated currents";
				helpProvider.SetHelpKeyword(this, "EditDriveLoad.htm");
			}

			else 
			{
				helpProvider.SetHelpKeyword(this, "EnteringSupply.htm");
				this.Text = "Supply Unit Profile";
				ColSize = new int[]{79, 135, 135};
				if (!isMetric)
					ArrStr = new String[]{"Pdc points", "Time [s]", "Pdc [HP]" };
				else
					ArrStr = new String[]{"Pdc points", "Time [s]", "Pdc [kW]" };

				grdData = new string[7, 3];
				// Supply mode has three columns: point number, time and Pdc.
				ret = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadCycle", out pdc);
				if(null != pdc)
				{
					grdData = new string [pdc.GetLength(0), 3];
					for(j=0; j<pdc.GetLength(0); j++)
					{
						grdData[j, 0] = (j+1).ToString();
						grdData[j, 1] = pdc[j,0];
						grdData[j, 2] = pdc[j,1];
					}

					if (!isMetric)
					{
						for(j=0; j<pdc.GetLength(0); j++)
						{
							// Pdc is stored in kW and shown in HP by dividing by 0.746, so 7.46 kW
							// is shown as about 10.
							grdData[j, 2] = Utility.RoundDecimals((float)(float.Parse(grdData[j, 2]) / 0.746)).ToString();
						}
					}
				}
				else
				{
					// With no stored load cycle, the grid starts with a single zero row.
					pdc = new string[1,3];
					pdc[0, 0]= "0";
					pdc[0, 1]= "0";
					pdc[0, 2]= "0";

					grdData = new string[1, 3];

					grdData[0, 1] = "0";
					grdData[0, 2] = "0";
					grdData[0, 0] = "1";
				}

				// The grid is narrowed to fit three columns.
				this.grdInverter.Size = new Size(388, 224);
				this.grpGrid.Width = 400;
				GridName = "Pdc";
			}
		
			dt = GetTheTable(GridName, grdData);
			tableStyle.MappingName = GridName;
			grdInverter.DataSource = dt;
		
			int m=0;
			// Column 0 is always read-only, column 1 is editable, column 2 is editable only for
			// "SU" ids, and later columns are read-only.
			for(m = 0; m < dt.Columns.Count; m++)
			{
				switch(m)
				{
					case 0:
						DataGridRowHeaderColumn headerWritaleCol = new DataGridRowHeaderColumn(gridHeaderBg);
						headerWritaleCol.MappingName = ArrStr[m];
						headerWritaleCol.HeaderText = ArrStr[m];
						headerWritaleCol.Width = (int)(ColSize[m] * devFac);
						tableStyle.GridColumnStyles.Add(headerWritaleCol);
						break;
					case 1:
						DataGridTextBoxColumn txtCol = new DataGridTextBoxColumn();
						txtCol.MappingName = ArrStr[m];
						txtCol.HeaderText = ArrStr[m];
						txtCol.Width = (int)(ColSize[m] * devFac);
						tableStyle.GridColumnStyles.Add(txtCol);
						txtCol.TextBox.AcceptsReturn = false;
						// KeyPress records the cell before Leave commits it, and cellValueChanged
						// depends on that order.
						txtCol.TextBox.Leave += new EventHandler(cellValueChanged);
						txtCol.TextBox.KeyPress += new KeyPressEventHandler(validateKeyPress);
						break;

					case 2:
						if (this.unitId.Substring(0,2).Equals("SU"))
						{
							DataGridTextBoxColumn textCol = new DataGridTextBoxColumn();
							textCol.MappingName = ArrStr[m];
							textCol.HeaderText = ArrStr[m];
							textCol.Width = (int)(ColSize[m] * devFac);
							tableStyle.GridColumnStyles.Add(textCol);
							textCol.TextBox.AcceptsReturn = false;
							textCol.TextBox.Leave += new EventHandler(cellValueChanged);
							textCol.TextBox.KeyPress += new KeyPressEventHandler(validateKeyPress);
						}
						else
						{
							DataGridRowHeaderColumn headerCol = new DataGridRowHeaderColumn(gridHeaderBg);
							headerCol.MappingName = ArrStr[m];
							headerCol.HeaderText = ArrStr[m];
							headerCol.Width = (int)(ColSize[m] * devFac);
							tableStyle.GridColumnStyles.Add(headerCol);
						}
						break;

					default:
						DataGridRowHeaderColumn headerCol1 = new DataGridRowHeaderColumn(gridHeaderBg);
						headerCol1.MappingName = ArrStr[m];
						headerCol1.HeaderText = ArrStr[m];
						headerCol1.Width = (int)(ColSize[m] * devFac);
						tableStyle.GridColumnStyles.Add(headerCol1);
						break;
				}
			}

			// Old styles are cleared so this style, whose MappingName equals the table name, is
			// the one applied.
			grdInverter.TableStyles.Clear();
			tableStyle.GridLineColor = Color.DimGray;
			tableStyle.AllowSorting = false;
			this.grdInverter.TableStyles.Add(tableStyle);

			// PositionChanged fires whenever the current row moves, including into the new row,
			// and runs initNewRow. Only supply mode allows adding rows.
			CM = (CurrencyManager)this.BindingContext[grdInverter.DataSource, grdInverter.DataMember];
			CM.PositionChanged += new EventHandler(initNewRow);
			dataView = (System.Data.DataView) CM.List;
			if (this.unitId.Substring(0,2).Equals("IN"))
				dataView.AllowNew = false;
			else
				dataView.AllowNew = true;

			graphics.Dispose();

		}

		/// <summary>
		/// Builds a string-typed table whose column names come from ArrStr, so ArrStr needs at
		/// least as many entries as grdData has columns. New rows default to "New" in column 0,
		/// which initNewRow looks for, and "0" elsewhere.
		/// </summary>
		private DataTable GetTheTable(string tableName, string [,] grdData)
		{
			DataTable tbl = new DataTable(tableName);
			int totCol = grdData.GetLength(1);
			int totRow = grdData.GetLength(0);

			for(int k = 0; k < totCol; k++)
			{
				tbl.Columns.Add(ArrStr[k], typeof(string));
				if(k == 0)
				{
					tbl.Columns[k].DefaultValue = "New";
				}
				else
				{
				tbl.Columns[k].DefaultValue = "0";}
			}

			for(int j = 0; j < totRow; j++)
			{
				DataRow tmpRow = tbl.NewRow();
				
				for(int i = 0; i < totCol; i++)
					tmpRow[i] = grdData[j, i];
				
				
				tbl.Rows.Add(tmpRow);
			}


			return tbl;
		}

		/// <summary>
		/// Commits an edited cell when its TextBox loses focus, storing the value in segmentData or
		/// pdc and redrawing the graph.
		/// </summary>
		private void cellValueChanged(object sender, EventArgs e)
		{
			// Row and column are copied first because they are reset to -1 once the value is
			// stored.
			int column = this.previousCol;
			int row = this.previousRow;
			TextBox tb = sender as TextBox;
			if (tb.Text == string.Empty || tb.Text == "-" || tb.Text == ".")
			{
				tb.Text = "0";
				// Adding this return, as we will not get an event back 
				// when we clear the cell like this
				return;
			}else if (false == DRAVEVIO.MCSize.Globals.Validate.IsNumeric(tb.Text))
			{
				
				MessageBox.Show(this, "Please enter a valid digit","Invalid input");
				tb.SelectAll();
				tb.Focus();
				return;
			}

			// The value is stored rounded, through formatDigit.
			tb.Text = formatDigit(tb.Text);
			if (this.unitId.Substring(0,2).Equals("IN"))
			{
				if (null != this.segmentData && previousRow != -1 && previousCol != -1)
				{
					segmentData[this.previousRow, this.previousCol] = tb.Text;
					previousRow = -1;
					previousCol = -1;					
				}
			}
			else
			{
				if (null != pdc)
				{

					
					if (this.previousRow < this.pdc.GetLength(0))
					{

						if ((previousRow != -1) && (previousCol != -1))
						{
							// Grid column 1 is time and column 2 is Pdc, so they map to pdc
							// columns 0 and 1.
							pdc[previousRow, previousCol-1 ] = tb.Text;
							previousRow = -1;
							previousCol = -1;					
						}

						// A time edit is rejected only when the whole list is not increasing and
						// both this time and the one before are non-zero. The first offending
						// row's time is then reset to "0".
						if (column == 1 && 
							false == validPdc(dataView.Count) &&
							row > 0 && false == dataView[row][1].Equals("0") && false == dataView[row - 1][1].Equals("0"))
						{
							MessageBox.Show(this, "Please enter Time in increasing order");
							dataView[invalidRow][column] = "0";
							grdInverter.Refresh();
							this.CM.Refresh();
						}
					}
					else
					{
						// The edited row lies beyond pdc, so pdc is rebuilt from every row of the
						// view.
						pdc = new string[dataView.Count, 2];
						for(int i=0; i < dataView.Count; i++)
						{
							pdc[i, 0] = dataView[i][1].ToString();
							pdc[i, 1] = dataView[i][2].ToString();
						}
					}

					loadGraphData();					
				}
			}
		}

		/// <summary>
		/// Parses with the current culture and rounds to 3 decimals, so "1.23456" becomes "1.235".
		/// </summary>
		private string formatDigit(string strVal)
		{
			float _tmpVal = float.Parse(strVal);
			return Math.Round(_tmpVal,3).ToString();
		}

		/// <summary>
		/// Filters keys in editable cells, allowing only control keys, digits, a single decimal
		/// separator and, in supply column 2, a leading minus.
		/// </summary>
		private void validateKeyPress(object sender, KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			string fsItemSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			char theChar = char.Parse(fsItemSep);
			bool dotValidated = false;

			// The cell is recorded on every keystroke so cellValueChanged knows where to write
			// when focus leaves.
			this.previousRow = grdInverter.CurrentCell.RowNumber;
			this.previousCol = grdInverter.CurrentCell.ColumnNumber;
			bool minusAllowed =false;

			// Code for validating multiple decimals in the textbox
			if(e.KeyChar.Equals(theChar))
			{
				// A second separator is accepted only when the whole text is selected, because
				// typing then replaces it.
				if ((sender as TextBox).Text.IndexOf(theChar) >=0)
				{
					if ((sender as TextBox).SelectedText.Equals((sender as TextBox).Text))
						dotValidated = true;
					else
						dotValidated = false;
				}
				else
				{
					dotValidated = true;
				}
			}

			if (this.previousCol == 2 && unitId.Substring(0,2).Equals("SU") && e.KeyChar.Equals('-') && (sender as TextBox).Text.IndexOf("-")<0 )
			{
				minusAllowed = true;
			}
			char minus = '-';
			if (e.KeyChar.Equals(minus) && this.previousCol == 2  && unitId.Substring(0,2).Equals("SU"))
			{
				// A minus is kept only when the caret is at position 0.
				int curPos = (sender as TextBox).SelectionStart;
				if (curPos != 0)
					e.Handled = true;

			}
			else if (!(char.IsControl(e.KeyChar)|| char.IsDigit(e.KeyChar) || dotValidated || minusAllowed))
			{
				e.Handled = true;
			}

			// The first time value of a supply profile only accepts zero
			if (this.previousCol == 1 && this.previousRow == 0 && unitId.Substring(0,2).Equals("SU") && false == e.KeyChar.Equals('0'))
				e.Handled = true;

			if (e.KeyChar.Equals('e'))
			{
				// 'e' is rejected as input above, but it commits the current text at once.
				this.cellValueChanged(sender, e);
			}
		}


		/// <summary>
		/// Chooses the plotted points by mode: manual segment currents, supply Pdc rows from
		/// dataView, or calculated results read from the unit.
		/// </summary>
		private void loadGraphData()
		{
			HashList _hlist = null;
			HashList _plist;
			ArrayList PlotCurrentCurve;
			ArrayList PerformanceCurve;
			ArrayList alist = null;
			int pointCounts = Utility.NUM_POINTS_PER_S_CURVE+1;
			int segmtCount = 0;
			string[,] state = new string[1,1];
			float _prevTime = 0;
			ReturnType ret = ReturnType.rtOK;

			if (this.isUserEdited)
			{
				alist = new ArrayList();
				for(int i=0; i<grdData.GetLength(0); i++)
				{
					FloatPoint p = new FloatPoint();
					p.X = _prevTime;
					p.Y = float.Parse(grdData[i,1]);

					alist.Add(p);
					_prevTime += float.Parse(grdData[i,3]);
					p.Y = float.Parse(grdData[i,1]);
					p.X = _prevTime;
					alist.Add(p);
				}
			}
			else if (this.unitId.Substring(0,2).Equals("SU"))
			{
				alist = new ArrayList();

				int pdcLen = dataView.Count;
				// A last row whose time is still "0", such as a fresh new row, is left out of the
				// plot.
				if (dataView[dataView.Count-1][1].ToString()=="0")
					pdcLen--;
				for(int i = 0; i < pdcLen; i++)
				{
					FloatPoint p = new FloatPoint();
					if (dataView[i][1].ToString()!=string.Empty)
					{
						p.X = float.Parse(dataView[i][1].ToString());
					}
					else
					{
						p.X = 0;
					}

					if (dataView[i][2].ToString()!=string.Empty)
					{
						p.Y = float.Parse(dataView[i][2].ToString());
					}
					alist.Add(p);
				}
			}
			else
			{
				ret = ProjectBridge.ProjectInterface.GetUnitResult(ProjectBridge.ProjectInterface.GetChildID(this.unitId), "DimState", out state);
	
				if (!state[0,0].Equals("NotDimensioned")) 
				{
					ret = ProjectBridge.ProjectInterface.GetUnitGraphResult(ProjectBridge.ProjectInterface.GetChildID(this.unitId), "ActualCurrentGraph", out _hlist);
				}

				if (ret != ReturnType.rtOK || null == _hlist) 
				{
					graphInverter.Refresh();
					alist= new ArrayList();
					alist.Clear();
					FloatPoint p = new FloatPoint();
					p.Y = 0;
					p.X = 0;
					alist.Add(p);
				}
				else
				{
					graphInverter.Show();
					PlotCurrentCurve = (ArrayList)_hlist["ActualCurrentGraph"];

					ret = ProjectBridge.ProjectInterface.GetUnitGraphResult(ProjectBridge.ProjectInterface.GetChildID(this.unitId), "PerformanceGraph", out _plist);

					if (null == _plist || ret != ReturnType.rtOK ) 
					{
						// Without a performance graph, nothing is drawn.
						return;
					}

					PerformanceCurve = (ArrayList)_plist["PerformanceCurve"];

					if (null != alist)
					{
						alist.Clear();
						alist = null;
					}
					alist = new ArrayList();
					// Takes each X from PerformanceCurve and each Y from ActualCurrentGraph. pi
					// can run ahead of i, so the loop stops at whichever list ends first.
					for (int i=0, pi=0; i < PerformanceCurve.Count && pi < PlotCurrentCurve.Count; i++, pi++)
					{
						FloatPoint pnt = new FloatPoint();
						pnt.Y = ((FloatPoint)PlotCurrentCurve[pi]).Y;
						pnt.X = ((FloatPoint)PerformanceCurve[i]).X;

						// pointCounts starts at NUM_POINTS_PER_S_CURVE + 1 and counts down, so
						// with N points per curve the boundaries fall at i = N+1, 2N+1 and so on.
						// At an "s" curve boundary, an extra point at the previous X takes the
						// next current sample.
						if (pointCounts==0)
						{
							if((CurveType)Enum.Parse(typeof(CurveType), motionSegmentData[segmtCount, 3], true) == CurveType.curve_s)
							{		
								pi++;
								pnt.X = ((FloatPoint)PerformanceCurve[i-1]).X;
								pnt.Y = ((FloatPoint)PlotCurrentCurve[pi]).Y;

								alist.Add(pnt);

								pnt.X = ((FloatPoint)PerformanceCurve[i]).X;
							}

							segmtCount++;
							pointCounts = Utility.NUM_POINTS_PER_S_CURVE;
						}
						pointCounts--;

						alist.Add(pnt);
					}
				}
			}
			this.graphInverter.IsMultiCurve = false;
			graphInverter.DrawLineGraph("ActualCurrentGraph", alist, Color.Blue );

			if(this.unitId.Substring(0,2).Equals("IN"))
				graphInverter.AxisLabels("Time [s]", "Current [A]");
			else	
				graphInverter.AxisLabels("Time [s]", "Pdc [kW]");

			graphInverter.SetGraphFont (new Font ("Arial", 8));	
		}

		/// <summary>
		/// Hit-tests the mouse position and, if it is over a cell, makes that cell current and
		/// selects its row.
		/// </summary>
		private void SelectRow(object sender, MouseEventArgs e)
		{

			Point p = new Point(e.X, e.Y);	
			System.Windows.Forms.DataGrid.HitTestInfo hti;

			hti = grdInverter.HitTest(p);
			if (hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell)
			{

				grdInverter.CurrentCell = new DataGridCell(hti.Row, hti.Column);
				grdInverter.Select(hti.Row);
			}
		}


		/// <summary>
		/// Runs on every row change. While there are fewer than 50 rows, it numbers a new row and,
		/// in supply mode, checks the times of all rows except the last. At 50 rows, adding is
		/// switched off.
		/// </summary>
		private void initNewRow(object sender, EventArgs e)
		{
			if(this.dataView.Count < 50)
			{

				if(this.dataView.Count > 0)
				{
					if(dataView[dataView.Count-1][0].Equals("New"))
					{
						// A row still showing the "New" default is given its 1-based number, which
						// is the view count.
						dataView[dataView.Count-1][0] = dataView.Count;
					}
					if (unitId.Substring(0,2).Equals("SU") && false == this.validPdc(dataView.Count-1))
					{
						// On a time-order failure, the second-to-last row's time is reset to "0".
						dataView[dataView.Count-2][1] = "0";
						CM.Refresh();
						MessageBox.Show(this, "Please enter Time in increasing order");
					}		
					loadGraphData();
				}
			}
			else
			{
			
				dataView.AllowNew = false;
			}
		}
		
		/// <summary>
		/// Saves the edited profile and closes with OK. A supply profile whose times are not
		/// strictly increasing keeps the dialog open, but a failed save still closes it.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			ReturnType ret = ReturnType.rtOK;
			bool okClosed = true;
			if (this.unitId.Substring(0,2).Equals("IN"))
			{
				if (null != this.segmentData)
				{
					ret = ProjectBridge.ProjectInterface.SetUnitPar(unitId, "SegmentData", segmentData);
					if (ret != ReturnType.rtOK)
						ProjectBridge.ShowLastError();
				}
			}
			else
			{
				if (null != this.pdc)
				{
					if(!validPdc(dataView.Count))
					{
						MessageBox.Show(this, "Please enter Time in increasing order");
						this.grdInverter.Focus();
						okClosed = false;
					}
					else
					{
						pdc = new string[dataView.Count, 2];
						for(int i=0; i < dataView.Count; i++)
						{
							pdc[i, 0] = dataView[i][1].ToString();
							pdc[i, 1] = dataView[i][2].ToString();
						}

						if (!this.isMetric)
						{
							for(int i=0; i < pdc.GetLength(0); i++)
							{
								// HP back to kW by multiplying by 0.746, so 10 HP is saved as
								// about 7.46 kW.
								pdc [i,1] = Utility.RoundDecimals(float.Parse(pdc[i,1]) * 0.746f).ToString();
							}
						}
	

						ret = ProjectBridge.ProjectInterface.SetUnitPar(unitId, "LoadCycle", pdc);
						if (ret != ReturnType.rtOK)
							ProjectBridge.ShowLastError();
					}
				}
			}

			if (okClosed == true)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Checks that the times in column 1 strictly increase over the first count rows, so a
		/// count of 0 or 1 passes. Times 0, 2, 2 fail with invalidRow set to 2.
		/// </summary>
		private bool validPdc(int count)
		{
			bool ret = true;
			for(int i = 1; i < count; i++)
			{
				if (float.Parse(dataView[i][1].ToString()) <= float.Parse(dataView[i-1][1].ToString()))
				{
					invalidRow = i;
					ret = false;
					break;
				}
			}
			return ret;	
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The button's DialogResult is Cancel, so the form returns Cancel.
			Close ();
		}
	}
}
