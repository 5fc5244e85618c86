// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (Mono lacks the Windows Forms
// chart control): a Control that keeps its chart areas and series and paints them plainly, the
// series as lines or columns scaled to the axes, with grid, axis lines through the crossings,
// labels and axis titles.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public class Chart : Control, ISupportInitialize
	{
		public Chart()
		{
			ChartAreas = new ChartAreaCollection(this);
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		public ChartAreaCollection ChartAreas { get; }
		public SeriesCollection Series { get; } = new SeriesCollection();
		public BorderSkin BorderSkin { get; } = new BorderSkin();
		public bool IsSoftShadows { get; set; }
		public ChartColorPalette Palette { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void ResetAutoValues()
		{
			foreach (ChartArea area in ChartAreas)
				area.RecalculateAxesScale();
		}

		// A data point within 4 pixels of (x, y), else nothing.
		public HitTestResult HitTest(int x, int y, params ChartElementType[] requestedElement)
		{
			// Only the first chart area's data points are searched, and requestedElement is
			// ignored, so axes, tick marks and other elements are never reported; the real Chart
			// can return any requested element type at the point.
			if (ChartAreas.Count > 0)
				foreach (Series s in Series)
					for (int i = 0; i < s.Points.Count; i++)
					{
						PointF at = ChartAreas[0].PointAt(s, i);
						if (Math.Abs(at.X - x) <= 4 && Math.Abs(at.Y - y) <= 4)
							return new HitTestResult { ChartElementType = ChartElementType.DataPoint, PointIndex = i };
					}
			return new HitTestResult();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			foreach (ChartArea area in ChartAreas)
			{
				area.Scale();
				RectangleF b = area.Bounds(), p = area.PlotRect();
				if (p.Width <= 0 || p.Height <= 0)
					continue;
				using (Brush back = new SolidBrush(area.BackColor))
					g.FillRectangle(back, b);
				Axis x = area.AxisX, y = area.AxisY, y2 = area.AxisY2;
				bool second = area.HasSecondary;
				foreach (Axis a in second ? new[] { x, y, y2 } : new[] { x, y })
				{
					float free = float.MinValue;	// an X label that would overlap the one before is left out
					using (Pen grid = new Pen(a.MajorGrid.LineColor))
						foreach (double v in a.Marks())
						{
							float at = a.ValueToPixel(v);
							string text = v.ToString(a.LabelStyle.Format);
							SizeF size = g.MeasureString(text, Font);
							if (a == x)
							{
								if (a.MajorGrid.Enabled)
									g.DrawLine(grid, at, p.Top, at, p.Bottom);
								if (at - size.Width / 2 >= free)
								{
									g.DrawString(text, Font, Brushes.Black, at - size.Width / 2, p.Bottom + 2);
									free = at + size.Width / 2;
								}
							}
							else
							{
								if (a.MajorGrid.Enabled)
									g.DrawLine(grid, p.Left, at, p.Right, at);
								g.DrawString(text, Font, Brushes.Black, a == y ? p.Left - size.Width - 2 : p.Right + 2, at - size.Height / 2);
							}
						}
				}
				DrawTitle(g, x, p.Left, p.Bottom + Font.Height + 4, p.Width, 0);
				DrawTitle(g, y, b.Left, p.Bottom, p.Height, -90);
				if (second)
					DrawTitle(g, y2, b.Right, p.Top, p.Height, 90);

				g.SetClip(p);
				// Every series is drawn in every area here, with its ChartArea name left unused,
				// while the real chart draws a series only in the area it names.
				foreach (Series s in Series)
				{
					PointF[] points = new PointF[s.Points.Count];
					for (int i = 0; i < points.Length; i++)
						points[i] = area.PointAt(s, i);
					Axis sy = s.YAxisType == AxisType.Secondary ? y2 : y;
					float zero = sy.ValueToPixel(Math.Max(sy.Minimum, Math.Min(sy.Maximum, 0))), width = p.Width / (points.Length + 1) * 0.6f, m = s.MarkerSize / 2f;
					// A series with no color set is drawn black in this stub, whereas the real
					// chart gives it the next color of its palette.
					Color color = s.Color.IsEmpty ? Color.Black : s.Color;
					using (Pen line = new Pen(color, s.BorderWidth))
					using (Brush fill = new SolidBrush(color))
					using (Pen marker = new Pen(s.MarkerColor.IsEmpty ? color : s.MarkerColor, 2))
					using (Pen border = new Pen(s.MarkerBorderColor.IsEmpty ? color : s.MarkerBorderColor, s.MarkerBorderWidth))
					using (Brush markerFill = new SolidBrush(marker.Color))
					{
						if (s.ChartType == SeriesChartType.Line && points.Length > 1)
							g.DrawLines(line, points);
						foreach (PointF pt in points)
						{
							if (s.ChartType == SeriesChartType.Column)
								g.FillRectangle(fill, pt.X - width / 2, Math.Min(pt.Y, zero), width, Math.Abs(zero - pt.Y));
							if (s.MarkerStyle == MarkerStyle.Cross)
							{
								g.DrawLine(marker, pt.X - m, pt.Y - m, pt.X + m, pt.Y + m);
								g.DrawLine(marker, pt.X - m, pt.Y + m, pt.X + m, pt.Y - m);
							}
							else if (s.MarkerStyle == MarkerStyle.Circle)
							{
								g.FillEllipse(markerFill, pt.X - m, pt.Y - m, 2 * m, 2 * m);
								g.DrawEllipse(border, pt.X - m, pt.Y - m, 2 * m, 2 * m);
							}
						}
					}
				}
				g.ResetClip();

				// The X axis line lies at AxisY.Crossing, the Y axis line at AxisX.Crossing.
				float ox = x.ValueToPixel(x.CrossingValue), oy = y.ValueToPixel(y.CrossingValue);
				g.DrawLine(Pens.Black, p.Left, oy, p.Right, oy);
				g.DrawLine(Pens.Black, ox, p.Top, ox, p.Bottom);
				if (second)
					g.DrawLine(Pens.Black, p.Right, p.Top, p.Right, p.Bottom);
			}
		}

		// The title along the axis at (x, y), turned by angle, placed by the axis' TitleAlignment.
		private void DrawTitle(Graphics g, Axis axis, float x, float y, float length, float angle)
		{
			GraphicsState state = g.Save();
			g.TranslateTransform(x, y);
			g.RotateTransform(angle);
			using (StringFormat format = new StringFormat { Alignment = axis.TitleAlignment })
				g.DrawString(axis.Title, axis.TitleFont ?? Font, Brushes.Black, new RectangleF(0, 0, length, 2 * Font.Height), format);
			g.Restore(state);
		}
	}

	public class HitTestResult
	{
		public ChartElementType ChartElementType { get; set; }
		public int PointIndex { get; set; } = -1;
	}

	public class BorderSkin
	{
		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
		public Color PageColor { get; set; }
	}
}
