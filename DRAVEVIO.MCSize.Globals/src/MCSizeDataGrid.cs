/*
 * A DataGrid that drops presses on column headers or resize borders, and moves over resize
 * borders, before the base grid sees them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Summary description for MCSizeDataGrid.
	/// </summary>
	public class MCSizeDataGrid : DataGrid
	{	
			
		public MCSizeDataGrid()
		{
		
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			DataGrid.HitTestInfo hi = HitTest(new Point(e.X, e.Y));
			// Skipping base.OnMouseDown keeps the grid from starting its own handling of this
			// press, such as a column resize.
			if(hi.Type == HitTestType.ColumnResize)
			{
				return;
			}
			else if(hi.Type == HitTestType.ColumnHeader)
			{
				return;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			DataGrid.HitTestInfo hi = HitTest(new Point(e.X, e.Y));
			if(hi.Type == HitTestType.ColumnResize)
			{
				return;
			}
			base.OnMouseMove(e);
		}

	}
}
