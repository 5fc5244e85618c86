/*
 * Builds WinForms DataGrid table styles from a DataSet, loaded either from an XML file or from a
 * two-dimensional string array. SetDataSource must run first because it replaces the DataSet that
 * every later call reads. CreateTableStyle then takes the named table and walks a ColType array,
 * making one column style for each entry, matched by position to that table's columns. Read-only
 * and row-header entries use DataGridRowHeaderColumn. Combo entries take their lists from the
 * DataSet's tables in order.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI.Controls.Utils
{
    #region DataGrid RowHeader Class

    /// <summary>
    /// Read-only text column that paints its cell background with its own brush and never opens an
    /// editor.
    /// </summary>
    public class DataGridRowHeaderColumn : DataGridTextBoxColumn
    {
        private Brush ColumnColor;
        public DataGridRowHeaderColumn(Color Clr)
        {
            ReadOnly = true;
            ColumnColor = new SolidBrush(Clr);
        }

        /// <summary>
        /// Whatever background brush the grid passes is replaced by ColumnColor, so the background
        /// stays fixed for every row; the foreground brush still passes through.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            base.Paint(g, Bounds, Source, RowNum, ColumnColor, ForeBrush, AlignToRight);
        }
        /// <summary>
        /// Left empty so that no edit box appears even when the grid asks to edit a cell; ReadOnly
        /// alone is not relied on for this.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
        }
    }
    #endregion 

    #region Grid Column Style Provider

    /// <summary>
    /// CreateTableStyle compares these values by number, so each alias acts exactly like the member
    /// it equals: Double (2) gets a text box, and TEXT (1) gets a light-grey read-only column.
    /// </summary>
    public enum ColType
    {
        RowHeaderColumn = 0,
        ReadOnlyColumn = 1,
        TextBoxColumn = 2,
        ComboBoxColumn = 3,
        CustomComboBoxColumn = 4,
        // Names the dialogs use for read-only output and for plain text/number columns.
        ColOutput = ReadOnlyColumn,
        ReadOnlyText = ReadOnlyColumn,
        ReadOnlyNumber = ReadOnlyColumn,
        TEXT = ReadOnlyColumn,
        ColText = TextBoxColumn,
        TEXTBOX = TextBoxColumn,
        String = TextBoxColumn,
        Double = TextBoxColumn
    }

    public class GridColumnProvider
    {
        /// <summary>
        /// Parameter DataSource
        /// </summary>
        private DataSet DSet;
        /// <summary>
        /// Table picked by the last CreateTableStyle call; column styles take their mapping names
        /// from it by position.
        /// </summary>
        private DataTable MCDataTable;

        public GridColumnProvider()
        {

        }

        /// <summary>
        /// Replaces any earlier DataSet with the tables read from the XML file.
        /// </summary>
        public void SetDataSource(string FileName)
        {
            DSet = new DataSet("NewDataSet");
            DSet.ReadXml(@FileName);
        }
        /// <summary>
        /// The array becomes the only table, with columns named "0", "1" and so on.
        /// </summary>
        public void SetDataSource(string tableName, string[,] grdData)
        {
            DSet = new DataSet("NewDataSet");
            DataTable dataTab = ArrayToDataTable(tableName, grdData);
            DSet.Tables.Add(dataTab);
        }

        /// <summary>
        /// Defines DataGridTable and it's styles of column
        /// </summary>
        public DataGridTableStyle CreateTableStyle(string TableName, ColType[] CTypes)
        {
            // Throws NullReferenceException if SetDataSource was never called or if no table has
            // this name.
            MCDataTable = GetTable(TableName);
            DataGridTableStyle tableStyle = new DataGridTableStyle();
            tableStyle.MappingName = TableName;
            // index walks CTypes and the table's columns together, so the i-th ColType styles
            // column i; a longer CTypes array throws IndexOutOfRangeException.
            int index = 0;
            // Counts ComboBoxColumn entries only: the n-th such entry, counting from 0, lists
            // DSet.Tables[n], whichever table the grid itself shows.
            int comboboxIndex = 0;

            foreach (ColType cType in CTypes)
            {
                if (cType == ColType.RowHeaderColumn || cType == ColType.ReadOnlyColumn)
                {
                    // Row headers keep this fixed colour, while read-only columns switch to
                    // LightGray.
                    Color clr = Color.FromArgb(212, 208, 200);
                    if (cType == ColType.ReadOnlyColumn) clr = Color.LightGray;
                    DataGridRowHeaderColumn tColumn = new DataGridRowHeaderColumn(clr);
                    tColumn.MappingName = MCDataTable.Columns[index].ColumnName;
                    tColumn.HeaderText = MCDataTable.Columns[index].ColumnName;
                    // Width is 9 px per header character, e.g. "Torque" (6) gives 54.
                    tColumn.Width = MCDataTable.Columns[index].ColumnName.Length * 9;
                    tableStyle.GridColumnStyles.Add(tColumn);
                }
                else if (cType == ColType.TextBoxColumn)
                {
                    DataGridTextBoxColumn dataGridTextBoxCol = new DataGridTextBoxColumn();
                    dataGridTextBoxCol.TextBox.BorderStyle = BorderStyle.FixedSingle;
                    // Limits typed input to 8 characters.
                    dataGridTextBoxCol.TextBox.MaxLength = 8;
                    dataGridTextBoxCol.MappingName = MCDataTable.Columns[index].ColumnName;
                    dataGridTextBoxCol.HeaderText = MCDataTable.Columns[index].ColumnName;
                    dataGridTextBoxCol.Width = MCDataTable.Columns[index].ColumnName.Length * 9;
                    tableStyle.GridColumnStyles.Add(dataGridTextBoxCol);
                }
                else if (cType == ColType.ComboBoxColumn)
                {
                    ComboBoxColumn dataGridComboBoxCol = new ComboBoxColumn();
                    dataGridComboBoxCol.MappingName = MCDataTable.Columns[index].ColumnName;
                    // Populate the ComboBox.
                    dataGridComboBoxCol.ComboBox.DataSource = DSet.Tables[comboboxIndex];
                    // Set the display and value members.
                    dataGridComboBoxCol.ComboBox.DisplayMember = DSet.Tables[comboboxIndex].Columns["Value"].ColumnName;
                    dataGridComboBoxCol.ComboBox.ValueMember = DSet.Tables[comboboxIndex].Columns["ID"].ColumnName;
                    dataGridComboBoxCol.HeaderText = MCDataTable.Columns[index].ColumnName;
                    dataGridComboBoxCol.Width = MCDataTable.Columns[index].ColumnName.Length * 9;
                    // Each combo column overwrites this, so the last combo entry sets the row
                    // height for the whole grid.
                    tableStyle.PreferredRowHeight = dataGridComboBoxCol.ComboBox.Height;
                    tableStyle.GridColumnStyles.Add(dataGridComboBoxCol);
                    comboboxIndex++;
                }
                else if (cType == ColType.CustomComboBoxColumn)
                {
                    // Receives the whole DataSet instead of one table and does not advance
                    // comboboxIndex; its width is fixed at 116.
                    DataGridComboBoxColumn dataGridComboBoxCol = new DataGridComboBoxColumn();
                    // Populate the ComboBox.
                    dataGridComboBoxCol.SetSrcDataSet = DSet;
                    dataGridComboBoxCol.MappingName = MCDataTable.Columns[index].ColumnName;
                    dataGridComboBoxCol.HeaderText = MCDataTable.Columns[index].ColumnName;
                    dataGridComboBoxCol.Width = 116;
                    tableStyle.PreferredRowHeight = dataGridComboBoxCol.ComboBox.Height;
                    tableStyle.GridColumnStyles.Add(dataGridComboBoxCol);
                }
                index++;
            }

            return tableStyle;
        }
        public DataTable GetTable(string TableName)
        {
            return DSet.Tables[TableName];
        }

        /// <summary>
        /// Converts a two dimensions array to datatable
        /// </summary>
        private DataTable ArrayToDataTable(string tableName, string[,] strArr)
        {
            // A 3×2 array gives columns "0" and "1" holding strings and three rows; an array with
            // no rows gives columns only.
            DataTable dt = new DataTable(tableName);
            for (int i = 0; i < strArr.GetLength(1); i++)
            {
                dt.Columns.Add(i.ToString(), typeof(string));
            }
            for (int i = 0; i < strArr.GetLength(0); i++)
            {
                DataRow drow = dt.NewRow();
                for (int j = 0; j < strArr.GetLength(1); j++)
                {
                    drow[j] = strArr[i, j];
                }
                dt.Rows.Add(drow);
            }
            return dt;
        }
    }
    #endregion
}
