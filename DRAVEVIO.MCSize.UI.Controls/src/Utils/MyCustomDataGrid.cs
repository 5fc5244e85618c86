using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI.Controls.Utils
{
    #region Custom Editable DataGrid


    /// <summary>
	/// ComboBoxColumn class overrides the DataGridColumn class. It provides a combobox instead of a textbox
	/// for selecting the option to be placed in a cell in the data grid control.
	/// </summary>
	public class ComboBoxColumn : DataGridTextBoxColumn
	{
		private ComboBox comboBox;
		private CurrencyManager cm;
		private int iCurrentRow;
        public event RecalculateOnClick ValidateOnClick;
        public bool IsDefaultValueFill = false;
        private int editRow;
		public ComboBoxColumn() : base()
		{
			cm = null;
			comboBox = new ComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Leave += new EventHandler(comboBox_Leave);
		}

        /// <summary>
        /// Gets the combo box on the column.
        /// </summary>
        public ComboBox ComboBox
        {
            get { return comboBox; }
        }

        public int EditRow
        {
            get { return editRow; }
            set { editRow = value; }
        }

        /// <summary>
		/// Overrides the DataGridTextBoxColumn functionality
		/// Prepares the combo box with selection indices and locations
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, 
			string instantText, bool cellIsVisible)
		{
            // Only the row in EditRow can be edited; clicking another row raises ValidateOnClick
            // instead, which throws if no handler is attached.
            if (rowNum != editRow)
            {
                ValidateOnClick();
            }
            else
            {
                try
                {
                    base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Grid exception", MessageBoxButtons.OK);
                }
                if (!readOnly)
                {
                    if (cellIsVisible)
                    {
                        // save the current row and the current source
                        iCurrentRow = rowNum;
                        cm = source;

                        // add an event to this guy for the scroll
                        this.DataGridTableStyle.DataGrid.Scroll += new EventHandler(DataGrid_Scroll);

                        // set the combo box
                        comboBox.Parent = this.TextBox.Parent;

                        // get the rectangle of this cell, so
                        // I can position the combo box
                        Rectangle r = this.DataGridTableStyle.DataGrid.GetCurrentCellBounds();
                        comboBox.Location = r.Location;
                        comboBox.Size = new Size(this.TextBox.Size.Width, comboBox.Size.Height);
                        // Marks the SelectedIndex set below as a programmatic fill, so handlers
                        // can ignore it.
                        IsDefaultValueFill = true;
                        comboBox.SelectedIndex = comboBox.FindStringExact(this.TextBox.Text);
                        comboBox.Show();
                        comboBox.BringToFront();
                        comboBox.Focus();
                        IsDefaultValueFill = false;
                    }
                }
            }
		}

        public void NotifyOnIndexChange(object sender)
        {
            base.ColumnStartedEditing((Control)sender);
        }

        /// <summary>
        /// Maps the stored ValueMember to its DisplayMember text by a linear scan of the combo's
        /// data. A value with no match shows as DBNull.
        /// </summary>
        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            object value = base.GetColumnValueAtRow(source, rowNum);

            CurrencyManager valueManager = (CurrencyManager)this.DataGridTableStyle.DataGrid.BindingContext[comboBox.DataSource];
            DataView dv = valueManager.List as DataView;

            int i;
            for (i = 0; i < dv.Count; i++)
            {
                if (value.Equals(dv[i][comboBox.ValueMember]))
                    break;
            }

            if (i < dv.Count)
                return dv[i][comboBox.DisplayMember];

            return System.DBNull.Value;
        }

        /// <summary>
        /// This is the reverse mapping: display text becomes the stored value, and unknown text is
        /// stored as DBNull.
        /// </summary>
        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
            // Set the ValueMember of the Selected Item in the source column to 
            // the DisplayMember of the same column seen on the grid
            object colvalue = value;
            CurrencyManager valueManager = (CurrencyManager)this.DataGridTableStyle.DataGrid.BindingContext[comboBox.DataSource];
            DataView dv = valueManager.List as DataView;

            int i;
            for (i = 0; i < dv.Count; i++)
            {
                if (colvalue.Equals(dv[i][comboBox.DisplayMember]))
                    break;
            }
            if (i < dv.Count)
                colvalue = dv[i][comboBox.ValueMember];
            else
                colvalue = System.DBNull.Value;

            // call the base class method.
            base.SetColumnValueAtRow(source, rowNum, colvalue);
        }
		/// <summary>
		/// Invokes when the user scrolls the grid
		/// Hides the combo box
		/// </summary>
		private void DataGrid_Scroll(object sender, EventArgs e)
		{
			comboBox.Hide();
		}
		/// <summary>
		/// Invokes when the combo box is left
		/// Sets the value of the current cell to the value of the combo box text
		/// </summary>
		private void comboBox_Leave(object sender, EventArgs e)
		{
			// SelectedItem is expected to be a DataRowView; with no selection this cast returns
			// null, and the cell keeps its value.
			DataRowView drv = ((DataRowView) comboBox.SelectedItem) ;
			if (drv != null)
			{
				string s = (string)(drv.Row[comboBox.DisplayMember]);

				try
				{
					SetColumnValueAtRow(cm, iCurrentRow, s);
				}
				catch (Exception)
				{ }
			}
            this.Invalidate();
			comboBox.Hide();
			// Removes the scroll handler that Edit added, so each edit adds one handler and
			// removes one.
			this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(DataGrid_Scroll);
		}
	}

    /// <summary>
    /// A handler sets ColType to ReadOnly to lock a cell and paint it grey.
    /// </summary>

    /// <summary>
    /// DataGridDisableCellEventArgs class represents the EventArgs argument of DataGrid
    /// DataGridDisableCellHandler event.
    /// </summary>
    public class DataGridDisableCellEventArgs : EventArgs
    {
        private int column;
        private int row;
        private ColumnType colType;
        private bool paintCall;

        /// <summary>
        /// method to set the row and column on which the event is invoked
        /// for checking the celltype transformation
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        public DataGridDisableCellEventArgs(int row, int col)
        {
            this.row = row;
            this.column = col;
        }
        /// <summary>
        /// Column no on which the event is invoked
        /// </summary>
        public int Column
        {
            get
            {
                return column;
            }
            set
            {
                column = value;
            }
        }
        /// <summary>
        /// Row no on which the event is invoked
        /// </summary>
        public int Row
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }
        /// <summary>
        /// Celltype after celltype transformation 
        /// </summary>
        public ColumnType ColType
        {
            get
            {
                return colType;
            }
            set
            {
                colType = value;
            }
        }
        /// <summary>
        /// Flag which denotes for which action celltype transformation is invoked
        /// </summary>
        public bool IsPaintCall
        {
            get
            {
                return paintCall;
            }
            set
            {
                paintCall = value;
            }
        }
    }

    /// <summary>
    /// CustomTextBoxColumn custimizes the DataGridTextBox class to paint a column's all the cells with a
    /// basecolor as well as it can change cell edit mode.
    /// </summary>
    public class CustomTextBoxColumn : DataGridTextBoxColumn
    {
        int col;
        public event DataGridDisableCellHandler DataGridDisableCell;

        public CustomTextBoxColumn(int column)
            : base()
        {
            col = column;
            // Entry in these cells is capped at 8 characters.
            TextBox.MaxLength = 8;
        }

        /// <summary>
        /// Property to get the TextBox which is displayed when a cell is selected in normal 
        /// editable mode.
        /// </summary>
        public override TextBox TextBox
        {
            get
            {
                return base.TextBox;
            }
        }

        /// <summary>
        /// This method overrides the method paint and changes the cell type of the cell to be painted
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        /// <param name="alignToRight"></param>
        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds,
            System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush,
            System.Drawing.Brush foreBrush, bool alignToRight)
        {
            if (DataGridDisableCell != null)
            {
                // Asked on every paint so each cell can be locked separately. IsPaintCall lets the
                // handler tell a repaint from an edit.
                DataGridDisableCellEventArgs args = new DataGridDisableCellEventArgs(rowNum, col);
                args.IsPaintCall = true;
                DataGridDisableCell(this, args);

                if (args.ColType == ColumnType.ReadOnly)
                {
                    Color c = Color.FromArgb(212, 208, 200);
                    backBrush = new System.Drawing.SolidBrush(c);
                    foreBrush = System.Drawing.Brushes.Black;
                }
            }
            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }


        /// <summary>
        /// This method overrides the method Edit and changes the cell type of the cell to be edited
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="readOnly"></param>
        /// <param name="instantText"></param>
        /// <param name="cellIsVisible"></param>
        protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum,
            System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            DataGridDisableCellEventArgs args = null;
            if (DataGridDisableCell != null)
            {
                args = new DataGridDisableCellEventArgs(rowNum, col);
                args.IsPaintCall = false;
                DataGridDisableCell(this, args);
            }

            // With no handler attached, all cells stay editable.
            if (args == null || args.ColType != ColumnType.ReadOnly)
            {
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
            }
        }
    }
    #endregion

    #region DataGridComboBoxColumn

    /// <summary>
	/// DataGridComboBoxColumn class overrides the DataGridTextBoxColumn class. It provides a combobox instead of a textbox
	/// for selecting an option in the data grid control. It is an advanced version of ComboBoxColumn.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		private ComboBox comboBox;
		private CurrencyManager cm;
        private DataSet SrcDS;
		private int iCurrentRow;
        public event TextboxUpdate TextBoxChanged;
        public bool IsDefaultValueFill = false;
        private object txtBoxEdit;
        private int rowEdit;
        private string strTextBoxString;
        private bool isTextEdit;
		public DataGridComboBoxColumn() : base()
		{
			cm = null;
			comboBox = new ComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Leave += new EventHandler(comboBox_Leave);
			// Typed values are capped at 20 characters.
			TextBox.MaxLength = 20;
            TextBox.Leave += new EventHandler(TextBox_Leave);
            TextBox.Enter += new EventHandler(TextBox_Enter);
            TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
		}

        public DataSet SetSrcDataSet
        {
            set
            {
                this.SrcDS = value;
            }
        }

        /// <summary>
        /// Gets the combo box on the column.
        /// </summary>
        public ComboBox ComboBox
        {
            get { return comboBox; }
        }

		/// <summary>
		/// Overrides the DataGridTextBoxColumn functionality
		/// Prepares the combo box with selection indices and locations
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, 
			string instantText, bool cellIsVisible)
		{
            // If a typed value is still pending when another cell is entered, the host is told
            // before the base Edit moves the textbox, with the row the edit began in. Mono calls
            // Edit once more for the cell just edited; that is no move.
            if (isTextEdit && rowNum != iCurrentRow)
            {
                int rowId = rowEdit;
                TextBoxChanged(txtBoxEdit, this.DataGridTableStyle.DataGrid[rowId, 3].ToString(), (txtBoxEdit as TextBox).Text);                
                isTextEdit = false;
            }
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			// save the current row and the current source
			iCurrentRow = rowNum;

            if (!readOnly)
            {
                if (cellIsVisible)
                {
                    // Column 2 marks dropdown rows; column 3 names the DataSet table that holds
                    // their choices.
                    if (this.DataGridTableStyle.DataGrid[rowNum, 2].Equals("ENUM_TYPE"))
                    {
                        // save the current row and the current source
                        cm = source;

                        // add an event to this guy for the scroll
                        this.DataGridTableStyle.DataGrid.Scroll += new EventHandler(DataGrid_Scroll);

                        // set the combo box
                        comboBox.Parent = this.TextBox.Parent;

                        // get the rectangle of this cell, so
                        // I can position the combo box
                        Rectangle r = this.DataGridTableStyle.DataGrid.GetCurrentCellBounds();
                        comboBox.Location = r.Location;
                        comboBox.Size = new Size(this.TextBox.Size.Width, comboBox.Size.Height);
                        IsDefaultValueFill = true;
                        // The enum table's column 0 is shown as text and column 1 is the stored
                        // value, matching the Text and Index columns built by ArrayToDataTable.
                        DataTable dTable = SrcDS.Tables[this.DataGridTableStyle.DataGrid[rowNum, 3].ToString()];
                        comboBox.DataSource = dTable;
                        comboBox.DisplayMember = dTable.Columns[0].ColumnName;
                        comboBox.ValueMember = dTable.Columns[1].ColumnName;
                        comboBox.SelectedIndex = comboBox.FindStringExact(this.TextBox.Text);
                        // Cleared before the box loses the focus, so its Leave sends no text for this row.
                        isTextEdit = false;
                        this.TextBox.Hide();
                        comboBox.Show();
                        comboBox.BringToFront();
                        comboBox.Focus();
                        // The selection is now the user's, so later changes reach comboUpdate.
                        IsDefaultValueFill = false;
                    }
                    else
                    {
                        TextBox.Show();
                        TextBox.BringToFront();
                        TextBox.Focus();
                        // Sets the text-edit flag so the value is reported on leave or on the next
                        // Edit.
                        isTextEdit = true;
                    }
                }
            }


		}

        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
                return base.GetColumnValueAtRow(source, rowNum);
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
                // Write errors are swallowed, so a value that fails to save leaves the cell
                // unchanged.
                try
                {
                    base.SetColumnValueAtRow(source, rowNum, value);
                }
                catch (Exception)
                {                   
                }               
        }
		/// <summary>
		/// Invokes when the user scrolls the grid
		/// Hides the combo box
		/// </summary>
		private void DataGrid_Scroll(object sender, EventArgs e)
		{
			comboBox.Hide();
		}
		/// <summary>
		/// Invokes when the combo box is left
		/// Sets the value of the current cell to the value of the combo box text
		/// </summary>
		private void comboBox_Leave(object sender, EventArgs e)
		{            
            // With no selection (the cell's text matches no item) the cell keeps its value.
            DataRowView drv = ((DataRowView)comboBox.SelectedItem);
            if (drv != null)
            {
                string s = (string)(drv.Row[comboBox.DisplayMember]);
                SetColumnValueAtRow(cm, iCurrentRow, s);
            }
            
			this.Invalidate();
			comboBox.Hide();
            this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(DataGrid_Scroll);
		}

        /// <summary>
        /// Numeric check; nothing in this class attaches it to Validating.
        /// </summary>
        private void TextBoxValidation(object sender, System.ComponentModel.CancelEventArgs ce)
        {
            try
            {
                int.Parse(TextBox.Text);
            }
            catch (Exception)
            {
                ce.Cancel = true;
                MessageBox.Show("Please Enter Numeric Value");
            }
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            isTextEdit = false;
            // Keeps the original text so that only a real change marks the edit.
            strTextBoxString = (sender as TextBox).Text;
            txtBoxEdit = sender;
            rowEdit = iCurrentRow;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Typing and then restoring the original text clears the flag, so no update is sent.
            // The text Edit puts in before the box has focus is no typing (under Mono the grid's
            // Enter, raised by that Focus, runs Edit again before the box's own Enter).
            isTextEdit = (sender as TextBox).Focused && !(sender as TextBox).Text.Equals(strTextBoxString);
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            if (isTextEdit)
            {
                // Column 3 of the row supplies the parameter name sent to the host.
                TextBoxChanged(sender, this.DataGridTableStyle.DataGrid[iCurrentRow, 3].ToString(), TextBox.Text);
                isTextEdit = false;
            }            
        }
	}

    #endregion
}
