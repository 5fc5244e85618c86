/*
 * Hosts a docked MCDataGrid that shows either editable parameter rows (Title, Value, Type,
 * Default) or read-only result tables. Data arrives as an XML file, a DataSet, or 2D string arrays
 * that are turned into DataTables, and the table named "DataRow" is always the one that gets
 * bound. For an editable grid built from arrays, each distinct enum name from the ENUM_TYPE rows
 * becomes an extra table filled through GetEnumTable, and the combo column later finds that table
 * by name. Picking a combo item raises UpdateDataGrid, reloads the whole grid from the returned
 * array, and then RefreshSize fits the control to the rows and column widths. RefreshSize reads
 * MCDataTable and TableStyles[0], so a load call must come first. MyTextBox is a TextBox that
 * paints its own text, in a settable colour when disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Controls.Utils;
using System.Data;

namespace DRAVEVIO.MCSize.UI.Controls
{
	/// <summary>
    /// Summary description for MCSizeGrid.
    /// </summary>
    public class MCSizeGrid : UserControl
    {
        #region Private Variables

        /// <summary>
        /// The single grid that every style, binding and size calculation in this control works on.
        /// </summary>
        private MCDataGrid JaloGrid;
        /// <summary>
        /// The "DataRow" table that is currently bound; RefreshSize uses its row count for the
        /// height.
        /// </summary>
        private DataTable MCDataTable;
        /// <summary>
        /// Source set for the combo column, which looks up enum tables in it by the row's Default
        /// value.
        /// </summary>
        private DataSet DSet = null;
        /// <summary>
        /// Column names used by position in SetGridStyle: index 1 is the combo column and indexes 2
        /// and 3 are the near-hidden text columns.
        /// </summary>
        private string[] ArrStr = {"Title", "Value", "Type", "Default"};
        /// <summary>
        /// Distinct enum names taken from the Default column of ENUM_TYPE rows; each four-column
        /// conversion replaces it with a new list.
        /// </summary>
        private ArrayList comboArrayList;
        /// <summary>
        /// Passed back to UpdateDataGrid; comboUpdate also checks it for "IN".
        /// </summary>
        private string unitId;
        /// <summary>
        /// Selects which height formula RefreshSize uses.
        /// </summary>
        private bool isResultGrid;
        private System.ComponentModel.Container components = null;
        #endregion
        #region Events
        /// <summary>
        /// Raised once per enum name when an editable grid is loaded from arrays, with no null
        /// check, so a handler must be attached first.
        /// </summary>
        public event GetEnumList GetEnumTable;
        /// <summary>
        /// Raised on a user combo selection, with no null check; the array the handler returns is
        /// reloaded into the grid.
        /// </summary>
        public event GridDataUpdate UpdateDataGrid;
        /// <summary>
        /// Relays edits from the combo column's textbox, and is raised only when something is
        /// subscribed.
        /// </summary>
        public event GridTextboxUpdate GridTextboxChanged;
        #endregion
		#region Constructor

		public MCSizeGrid()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
        #region Properties

        public MCDataGrid Grid
        {
            get { return JaloGrid; }
        }

        #endregion
		#region Dispose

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

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.JaloGrid = new MCDataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.JaloGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // JaloGrid
            // 
            this.JaloGrid.AllowSorting = false;
            this.JaloGrid.AlternatingBackColor = System.Drawing.SystemColors.HighlightText;
            this.JaloGrid.BackColor = System.Drawing.SystemColors.HighlightText;
            this.JaloGrid.CaptionVisible = false;
            this.JaloGrid.ColumnHeadersVisible = false;
            this.JaloGrid.DataMember = "";
            this.JaloGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.JaloGrid.GridLineColor = System.Drawing.Color.Gray;
            this.JaloGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.JaloGrid.Location = new System.Drawing.Point(0, 0);
            this.JaloGrid.Name = "JaloGrid";
            this.JaloGrid.PreferredRowHeight = this.JaloGrid.PreferredRowHeight + 4;
            this.JaloGrid.RowHeadersVisible = false;
            this.JaloGrid.Size = new System.Drawing.Size(240, 208);
            this.JaloGrid.TabIndex = 0;
            this.JaloGrid.TabStop = false;
            // 
            // MCSizeGrid
            // 
            this.Controls.Add(this.JaloGrid);
            this.Name = "MCSizeGrid";
            this.Size = new System.Drawing.Size(240, 208);
            ((System.ComponentModel.ISupportInitialize)(this.JaloGrid)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region Public Methods

        /// <summary>
        /// Builds one table style mapped to "DataRow", keyed on column position. Column 0 is a
        /// shaded title column 140 wide. Column 1 is a combo/text column 135 wide when editing, or
        /// a grey column 116 wide for results. Columns 2 and 3 are text columns 1 pixel wide. Any
        /// column past the fourth gets no style.
        /// </summary>
        private void SetGridStyle(bool RsltGrid)
        {
            DataGridTableStyle style = new DataGridTableStyle();
            style.MappingName = "DataRow";
            isResultGrid = RsltGrid;
            for (int i = 0; i < MCDataTable.Columns.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        Color c = Color.FromArgb(212, 208, 200);
                        DataGridRowHeaderColumn RowColumn = new DataGridRowHeaderColumn(c);
                        RowColumn.MappingName = MCDataTable.Columns[i].ColumnName;
                        RowColumn.Width = 140;
                        style.GridColumnStyles.Add(RowColumn);
                        break;
                    case 1:
                        if (!RsltGrid)
                        {
                            DataGridComboBoxColumn ComboBoxColumn = new DataGridComboBoxColumn();
                            ComboBoxColumn.SetSrcDataSet = DSet;
                            ComboBoxColumn.MappingName = ArrStr[i];
                            ComboBoxColumn.Width = 135;
                            // Rows take the combo's height so the combo laid over a cell fits
                            // inside it.
                            style.PreferredRowHeight = ComboBoxColumn.ComboBox.Height;
                            style.GridColumnStyles.Add(ComboBoxColumn);
                            // Each call builds a new column, so these handlers belong to that
                            // column alone.
                            ComboBoxColumn.ComboBox.SelectedIndexChanged += new EventHandler(comboUpdate);
                            ComboBoxColumn.TextBoxChanged += new TextboxUpdate(TextValueChanged);
                        }
                        else
                        {
                            Color col = Color.LightGray;
                            DataGridRowHeaderColumn ResultGridColumn = new DataGridRowHeaderColumn(col);
                            ResultGridColumn.MappingName = MCDataTable.Columns[i].ColumnName;
                            ResultGridColumn.Width = 116;
                            style.GridColumnStyles.Add(ResultGridColumn);
                        }
                        break;
                    case 2:
                    case 3:
                        DataGridTextBoxColumn textCol = new DataGridTextBoxColumn();
                        textCol.MappingName = ArrStr[i];
                        // One pixel keeps Type and Default in the grid, where the combo column
                        // reads them as DataGrid[row, 2] and [row, 3], while leaving them almost
                        // invisible.
                        textCol.Width = 1;
                        style.GridColumnStyles.Add(textCol);
                        break;
                    default:
                        break;
                }
            }
            // Clearing before the Add keeps this style at TableStyles[0], the index that
            // comboUpdate and RefreshSize read.
            JaloGrid.TableStyles.Clear();
            style.RowHeadersVisible = false;
            style.GridLineColor = Color.DimGray;
            JaloGrid.TableStyles.Add(style);
            JaloGrid.DataSource = MCDataTable;
            JaloGrid.AllowNavigation = false;
            // A DataTable source is listed as a DataView, and turning off AllowNew stops the grid
            // from showing a blank append row.
            CurrencyManager cm = (CurrencyManager)this.BindingContext[JaloGrid.DataSource, JaloGrid.DataMember];
            ((DataView)cm.List).AllowNew = false;
        }

        /// <summary>
        /// Makes every column a shaded, non-editable column whose header text is its column name.
        /// With isDynWidth the first column is 125 wide and the rest 55; otherwise 90 and 65.
        /// </summary>
        private void SetResultGridStyle(bool isColHeaderVisible, bool isDynWidth )
        {
            DataGridTableStyle style = new DataGridTableStyle();
            style.MappingName = "DataRow";

            for (int i = 0; i < MCDataTable.Columns.Count; i++)
            {
                switch ( i )
                {
                case 0:
                    {
                        Color c = Color.FromArgb(212, 208, 200);
                        DataGridRowHeaderColumn RowColumn = new DataGridRowHeaderColumn(c);
                        RowColumn.MappingName = MCDataTable.Columns[i].ColumnName;
                        RowColumn.HeaderText  = MCDataTable.Columns[i].ColumnName;
			
                         if( isDynWidth == true )
                        {
                            RowColumn.Width = 125;
                        }
                        else
                        {
				                  RowColumn.Width = 90;
                        }
                        style.GridColumnStyles.Add(RowColumn);
                    }
                    break;
                default:
                    {
                        Color c = Color.LightGray;
                        DataGridRowHeaderColumn ResultGridColumn = new DataGridRowHeaderColumn(c);
                        ResultGridColumn.MappingName = MCDataTable.Columns[i].ColumnName;
                        ResultGridColumn.HeaderText = MCDataTable.Columns[i].ColumnName;
                        if( isDynWidth == true )
                        {
                            ResultGridColumn.Width = 55;
                        }
                        else
                        {
                            ResultGridColumn.Width = 65;
                        }
                        style.GridColumnStyles.Add(ResultGridColumn);
                    }
                    break;
                }
            }

            JaloGrid.TableStyles.Clear();
            JaloGrid.ColumnHeadersVisible = isColHeaderVisible;
            JaloGrid.AllowNavigation = false;
			
            style.RowHeadersVisible = false;
            style.AllowSorting = false;
            style.GridLineColor = Color.DimGray;
            JaloGrid.TableStyles.Add(style);
            JaloGrid.DataSource = MCDataTable;
            // Disabling the grid turns the result table into a display only.
            JaloGrid.Enabled = false;
            CurrencyManager cm = (CurrencyManager)this.BindingContext[JaloGrid.DataSource, JaloGrid.DataMember];
            ((DataView) cm.List).AllowNew = false;
        }

        /// <summary>
        /// Reads the XML into a new "Data" set, ignoring DTDs and with no resolver, so no external
        /// resource is fetched. A file without a "DataRow" table leaves MCDataTable null, and
        /// SetGridStyle then fails inside the try. Every error ends in a message box rather than
        /// reaching the caller.
        /// </summary>
        public void LoadGrid( string FileName, bool RsltGrid )
        {
            try
            {
                DSet = new DataSet("Data");
                string strFileName = FileName;
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(strFileName, settings))
                {
                    DSet.ReadXml(reader);
                }
                MCDataTable = DSet.Tables["DataRow"];
                SetGridStyle(RsltGrid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message.ToString());
            }
        }

		/// <summary>
		/// method fills the grid data according to the unitId
		/// </summary>
		/// <param name="unitId">name of the unit i.e IN1-IN4</param>
		/// <param name="arrData">2D String Arr</param>
		/// <param name="isResultGrid">Flag indicating it is a result grid</param>
		public void LoadGrid(string unitId, string[,] arrData, bool isResultGrid)
		{
			// Builds a "Data" set from the array. For an editable grid it also adds one table per
			// enum name, named after it so the combo column can find it, then binds everything
			// through the DataSet overload.
			this.unitId = unitId;
			this.isResultGrid = isResultGrid;
			string[,] arrDataArg;
			DataSet ds = new DataSet("Data");
			ds.Tables.Add(ArrayToDataTable("DataRow", arrData));
			if (!isResultGrid)
			{
				// The list was just filled by the ArrayToDataTable call above for the "DataRow"
				// table.
				foreach (string tName in comboArrayList)
				{
					this.GetEnumTable(unitId, tName, out arrDataArg);
					ds.Tables.Add(ArrayToDataTable(tName, arrDataArg));
				}
			}
			LoadGrid(ds, isResultGrid);
		}

		/// <summary>
		/// method fills the result grid data according to the unitId
		/// </summary>
		/// <param name="arrData">2D result data</param>
		public void LoadResultGrid(string unitId, string[,] arrData, bool isColHeaderVisible, bool isDynWidth)
		{
			// Row 0 of arrData supplies the column names and the following rows the values.
			this.unitId = unitId;
			DataSet ds = new DataSet("Data");
			ds.Tables.Add(ArrayToDataTable(arrData));
			LoadResultGrid(ds, isColHeaderVisible, isDynWidth);
		}

        /// <summary>
        /// A four-column array becomes a parameter table and also collects enum names; an array of
        /// any other width becomes a Text/Index table from its first two columns. Example: rows
        /// {"A","1","ENUM_TYPE","L"} and {"B","2","ENUM_TYPE","L"} add "L" to comboArrayList once.
        /// </summary>
        private DataTable ArrayToDataTable(string tableName ,string[,] strArr)
        {
            DataTable TempDataTable = new DataTable(tableName);

            int cols = strArr.GetLength(1);
            if (cols == 4)
            {
                comboArrayList = new ArrayList();
                TempDataTable.Columns.Add("Title", typeof(string));
                TempDataTable.Columns.Add("Value", typeof(string));
                TempDataTable.Columns.Add("Type", typeof(string));
                TempDataTable.Columns.Add("Default", typeof(string));

                for (int i = 0; i < strArr.GetLength(0); i++)
                {
                    DataRow dRow = TempDataTable.NewRow();
                    dRow[0] = strArr[i, 0];
                    dRow[1] = strArr[i, 1];
                    dRow[2] = strArr[i, 2];
                    dRow[3] = strArr[i, 3];
                    TempDataTable.Rows.Add(dRow);
                    if (strArr[i, 2].Equals("ENUM_TYPE"))
                    {
                        // Each enum name is listed once, since a duplicate table name in the
                        // DataSet throws.
                        if (!comboArrayList.Contains(strArr[i, 3]))
                            comboArrayList.Add(strArr[i, 3]);
                    }
                }
            }
            else
            {
                TempDataTable.Columns.Add("Text", typeof(string));
                TempDataTable.Columns.Add("Index", typeof(string));

                for (int i = 0; i < strArr.GetLength(0); i++)
                {
                    DataRow dRow = TempDataTable.NewRow();
                    dRow[0] = strArr[i, 0];
                    dRow[1] = strArr[i, 1];
                    TempDataTable.Rows.Add(dRow);
                }
            }
            return TempDataTable;
        }

        /// <summary>
        /// Row 0 names the columns and rows 1 onward fill them. Example: a 3x2 array gives 2
        /// columns and 2 data rows. Repeated header names make Columns.Add throw a
        /// DuplicateNameException.
        /// </summary>
        private DataTable ArrayToDataTable(string[,] strArr)
        {
            DataTable TempDataTable = new DataTable("DataRow");
            //for the columns of header row
            for (int i = 0; i < strArr.GetLength(1); i++)
            {
				TempDataTable.Columns.Add(strArr[0, i], typeof(string));                
            }
            //for populating the table other than the header row
            for (int j = 1; j < strArr.GetLength(0); j++)
            {
                DataRow row = TempDataTable.NewRow();
                for (int i = 0; i < strArr.GetLength(1); i++)
                {
                    row[i] = strArr[j, i];
                }
                TempDataTable.Rows.Add(row);
            }
            return TempDataTable;
        }

        /// <summary>
        /// Editable grids use 21 px per row plus 4, so 5 rows give 109. Result grids use
        /// (PreferredRowHeight - 3) per row plus 4, add one more row when headers are visible, and
        /// then start the width at 2. The width is the sum of the style's column widths plus 2; for
        /// example, 140 + 135 + 1 + 1 gives 279.
        /// </summary>
        public void RefreshSize()
        {
            int grdWidth = 0;
            if (isResultGrid)
            {
                this.Height = (JaloGrid.PreferredRowHeight-3) * (MCDataTable.Rows.Count) + 4;
                if (JaloGrid.ColumnHeadersVisible == true)
                {
                    this.Height += JaloGrid.PreferredRowHeight - 3;
                    grdWidth = 2;
                }
            }
            else
            {
                this.Height = (21 * MCDataTable.Rows.Count) + 4;
            }
            foreach (DataGridColumnStyle gridColumn in JaloGrid.TableStyles[0].GridColumnStyles)
            {
                grdWidth += (gridColumn as DataGridTextBoxColumn).Width;
            }
            this.Width = grdWidth + 2;
        }

        /// <summary>
        /// Keeps the set so the combo column's enum lookups resolve against it.
        /// </summary>
        public void LoadGrid(DataSet dSet, bool isResultGrid )
        {
            this.DSet = dSet;
            MCDataTable = DSet.Tables["DataRow"];
            SetGridStyle(isResultGrid);
		}

        /// <summary>
        /// Marks the control as a result grid so RefreshSize uses the row-height formula.
        /// </summary>
        public void LoadResultGrid(DataSet dSet, bool isColHeaderVisible, bool isDynWidth)
        {
            this.DSet = dSet;
            MCDataTable = DSet.Tables["DataRow"];
            isResultGrid = true;
            SetResultGridStyle(isColHeaderVisible,isDynWidth);
        }

        #endregion
		#region Events

        /// <summary>
        /// Runs on every SelectedIndexChanged, including the one Edit causes while
        /// IsDefaultValueFill is true; that one is skipped. For a user pick, it asks the host for
        /// new rows for this enum table and reloads the grid. RefreshSize runs in both cases.
        /// </summary>
        private void comboUpdate(object sender, EventArgs e)
        {
            string[,] arrData;
            DataGridComboBoxColumn comboBoxCol = JaloGrid.TableStyles[0].GridColumnStyles[1] as DataGridComboBoxColumn;
            if (!comboBoxCol.IsDefaultValueFill)
            {
                DataTable dTable = (DataTable)comboBoxCol.ComboBox.DataSource;
                // For "IN" units with the RequiredType table, the selected value (the item's Index
                // text) is sent as an int, and a non-numeric value makes Convert throw. In every
                // other case the item's position is sent.
                if (unitId.Contains("IN") && dTable.TableName.Equals("RequiredType"))
                {
                    this.UpdateDataGrid(unitId, dTable.TableName, Convert.ToInt32(comboBoxCol.ComboBox.SelectedValue.ToString()), out arrData);
                }
                else
                {
                    this.UpdateDataGrid(unitId, dTable.TableName, comboBoxCol.ComboBox.SelectedIndex, out arrData);
                }
                // The reload builds a new column style, so the combo that raised this event is
                // hidden through the sender.
                LoadGrid(unitId, arrData, false);
                (sender as ComboBox).Hide();
            }
            RefreshSize();
        }

        /// <summary>
        /// Passes on the column's Default value as the parameter name, along with the typed text.
        /// </summary>
        private void TextValueChanged(Object sender, string paramName, string paramValue)
        {
            if (GridTextboxChanged != null)
                GridTextboxChanged(sender, paramName, paramValue);
        }

        #endregion
    }

    #region Custom Editable DataGrid

    /// <summary>
    /// MyTextBox overrides the TextBox control. This textbox can be used to customize
    /// the text box color in disable mode of grid.
    /// </summary>
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// method to instantiate MyTextBox and set its control style
        /// </summary>
        public MyTextBox()
            : base()
        {
            // With UserPaint set, OnPaint below draws the text itself.
            this.SetStyle(ControlStyles.UserPaint, true);
        }
        Color disColor;
        /// <summary>
        /// Property getting/setting disabled mode color of MyTextBox
        /// </summary>
        public Color DisabledForeColor
        {
            get
            {
                return disColor; ;
            }
            set
            {
                disColor = value;
            }
        }

        /// <summary>
        /// Disabled: draws the text in DisabledForeColor on the Control colour. Enabled: black on
        /// white. Text is always drawn at 0,0.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color disColor = DisabledForeColor;
            if (Enabled == false)
            {
                this.BackColor = Color.FromKnownColor(KnownColor.Control);
                SolidBrush my_brush = new SolidBrush(disColor);
                e.Graphics.DrawString(this.Text, this.Font, my_brush, 0, 0);
            }
            else
            {
                this.BackColor = Color.White;
                SolidBrush my_brush = new SolidBrush(Color.Black);
                e.Graphics.DrawString(this.Text, this.Font, my_brush, 0, 0);
            }
        }
        /// <summary>
        /// Each of these input overrides invalidates so the self-drawn text is repainted after the
        /// interaction.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Invalidate();
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate();
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Invalidate();
        }
    }

    #endregion


}
