/*
 * Extends the WinForms DataGrid with its own row-editing keys and mouse handling, plus a settable
 * column header height. Delete is checked against a flag and an owner-supplied PreDeleteCheck
 * handler before the grid may act on it. Insert raises InsertNewRow. Enter or Tab raise
 * editComplete and then move to the next cell. The header height is written by reflection into the
 * base grid's non-public headerFontHeight field before every layout and paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;

namespace DRAVEVIO.MCSize.UI.Dialogs
{
	/// <summary>
	/// Derived from DataGrid object.
	/// Provides the flagging features. Also has the ability to set the row height of the
	/// row containing the column headers.
	/// </summary>
	public class NewDataGrid:DataGrid
	{
		/// <summary>
		/// Pixel value copied into the base grid's header height field; a negative value is stored
		/// but never applied.
		/// </summary>
		private int columnHeaderHeight =26;
		/// <summary>
		/// When false, every Delete keypress this grid intercepts is consumed and the reason text
		/// is shown instead.
		/// </summary>
		private bool canDelete = true;
		/// <summary>
		/// Shown in both refusal messages, whether the refusal comes from canDelete or from
		/// PreDeleteCheck.
		/// </summary>
		private string reason = string.Empty;

		/// <summary>
		/// Windows key-down message id; PreProcessMessage acts only on this message, so other
		/// messages for Delete and Insert go to the base.
		/// </summary>
		private const int WM_KEYDOWN       =0x100;

		internal event InsertKeyPress InsertNewRow;
		internal event ValidateOnDelete PreDeleteCheck;
		/// <summary>
		/// Raised on Enter or Tab before the current cell moves, so handlers still see the cell
		/// being left.
		/// </summary>
		internal event EditComplete editComplete;

		

		public NewDataGrid()
		{
			// Hides the horizontal scroll bar and collapses its height so it takes no room.
			this.HorizScrollBar.Visible = false;
			this.HorizScrollBar.Height = 0;
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitInfo = this.HitTest(new Point(e.X,e.Y));
			// Dropping moves over a column border keeps the base grid from treating the pointer as
			// being on a resize zone.
			if(hitInfo.Type==DataGrid.HitTestType.ColumnResize)
			{
				return;
			}
			base.OnMouseMove (e);
		}	

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hitInfo = this.HitTest(new Point(e.X,e.Y));
			// Same column-border check as OnMouseMove, applied to the press that would begin a
			// resize drag, so column widths cannot be dragged.
			if(hitInfo.Type==DataGrid.HitTestType.ColumnResize)
			{
				return;
			}
			base.OnMouseDown (e);
		}


		public bool IsRowDeletable
		{
			get
			{
				return canDelete;
			}
			set
			{
				canDelete = value;
			}
		}

		/// <summary>
		/// Gets or sets the reason for not being able to delete a row.
		/// </summary>
		public string UnDeleteReason
		{
			get
			{
				return reason;
			}
			set
			{
				reason = value;
			}
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			IntPtr key = msg.WParam;
			// Enter and Tab are taken over here and return true, so the base grid never runs its
			// own navigation for them.
			if(key.ToInt32() ==(int)Keys.Enter || msg.WParam.ToInt32()==(int)Keys.Tab)
			{
				if(editComplete!=null)
				{
					editComplete();
				}
				
				DataGridCell cell = this.CurrentCell;
				// Moves right through the columns; from column 7 or beyond it wraps to column 1 of
				// the next row, e.g. (row 2, col 7) becomes (row 3, col 1), while (row 2, col 3)
				// becomes (row 2, col 4).
				if(cell.ColumnNumber<7)
				{
					this.CurrentCell= new DataGridCell(this.CurrentCell.RowNumber,this.CurrentCell.ColumnNumber+1);
				}
				else
				{
					this.CurrentCell= new DataGridCell(this.CurrentCell.RowNumber+1,1);
				}
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}


		/// <summary>
		/// Overridden Delete and Insert keys handling
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
		{
			//Delete Key handling
			Keys key = (Keys)msg.WParam.ToInt32() & Keys.KeyCode;
			// Delete is refused with the stored reason if deletion is disabled, otherwise
			// PreDeleteCheck decides; only a true answer falls through to the base grid.
			if(key == Keys.Delete & msg.Msg == WM_KEYDOWN)
			{
				if(!canDelete)
				{
					MessageBox.Show(reason, "Unable to delete row",MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return true;
				}

				bool ret	=	PreDeleteCheck.Invoke();

				if(!ret)
				{
					MessageBox.Show("Cannot delete this row. \r\n Reason: "+this.reason,"Cannot perform the requested operation",MessageBoxButtons.OK);
					return true;
				}
			}
			//insert key handling
			else if(key == Keys.Insert & msg.Msg==WM_KEYDOWN)
			{

				// Insert is always consumed, and InsertNewRow fires only while the current row is
				// selected, so the grid itself never inserts.
				if(this.IsSelected(this.CurrentCell.RowNumber))
				{
					InsertNewRow.Invoke();
				}
				return true;
			}

			return base.PreProcessMessage (ref msg);
		}


		protected override bool ProcessDialogKey(Keys keyCode)
		{
			// The mouse cursor position, not the focused cell, sets the context: the delete checks
			// apply only while the pointer is over a row header, and elsewhere Delete goes
			// straight to the base.
			Point pt = this.PointToClient(Cursor.Position);
			DataGrid.HitTestInfo ht = this.HitTest(pt);
			//Delete Key handling
			if(keyCode== Keys.Delete && ht.Type== DataGrid.HitTestType.RowHeader)
			{
				if(!canDelete)
				{
					MessageBox.Show(reason, "Unable to delete row",MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return true;
				}

				bool ret	=	PreDeleteCheck.Invoke();

				if(!ret)
				{
					MessageBox.Show("Cannot delete this row. \r\n Reason: "+this.reason,"Cannot perform the requested operation",MessageBoxButtons.OK);
					return true;
				}
			}
			return base.ProcessDialogKey(keyCode);
		}

		#region TLApply members

		[
		Category("Layout"),
		DefaultValue(13),
		Description("Sets the column header height in pixels"),
		Browsable(true)
		]
		public int ColumnHeaderHeight
		{
			get{return columnHeaderHeight;}
			set{columnHeaderHeight= value;
				   // Calling OnLayout applies the new height at once instead of waiting for the
				   // next layout or paint.
				   this.OnLayout(null);}
		}

		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
		{
			// Written before the base layout runs, so the layout uses ColumnHeaderHeight for the
			// header row.
			setColumnHeaderSize();
			base.OnLayout (levent);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			setColumnHeaderSize();
			base.OnPaint (e);
			// Resets the header font to 8.25 pt bold after each paint, creating a new Font object
			// every time.
			this.HeaderFont=new Font("Microsoft Sans Serif",(float)8.25,FontStyle.Bold,GraphicsUnit.Point,((byte)(0)));
		}

		private void setColumnHeaderSize()
		{
			try
			{
				if(this!=null)
				{
					// The new DataGrid only supplies the DataGrid type for finding the non-public
					// headerFontHeight field; the value is then read and written on this instance.
					DataGrid dg = new DataGrid();
					FieldInfo fi = dg.GetType().GetField(
						"headerFontHeight",BindingFlags.Instance|BindingFlags.NonPublic);
					// If the field cannot be found, nothing is written and the header keeps the
					// base grid's own height.
					if(fi!=null)
					{
						int a;
						a=(int)fi.GetValue(this);

						// Negative heights are skipped, leaving the field's previous value in
						// place.
						if(ColumnHeaderHeight>=0)
						{
							fi.SetValue(this,ColumnHeaderHeight);
						}
					}
				}
			}
			catch (Exception e)
			{
				throw(e);
			}
		}
		#endregion
	}
}
