// Stand-in for the Windows Forms chart control's ChartArea and Axis with their parts (Mono lacks the
// Windows Forms chart control): keeps what the code sets and works out a plain automatic scale
// from the data for the limits and intervals the code reads back.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public class ChartArea
	{
		internal Chart Chart;

		public ChartArea()
		{
			AxisX = new Axis(this, 0);
			AxisY = new Axis(this, 1);
			AxisX2 = new Axis(this, 2);
			AxisY2 = new Axis(this, 3);
		}

		public string Name { get; set; } = "";
		public Color BackColor { get; set; }
		public ElementPosition Position { get; } = new ElementPosition();
		/// <summary>
		/// CursorX and the axes' ScaleView and ScrollBar settings are kept but never read, so no
		/// cursor, selection, zoom or scroll bar appears, unlike the real chart.
		/// </summary>
		public Cursor CursorX { get; } = new Cursor();
		public Axis AxisX { get; }
		public Axis AxisY { get; }
		public Axis AxisX2 { get; }
		public Axis AxisY2 { get; }
		public Axis[] Axes => new[] { AxisX, AxisY, AxisX2, AxisY2 };

		public void RecalculateAxesScale()
		{
			Scale();
			Chart.Invalidate();
		}

		internal void Scale()
		{
			foreach (Axis axis in Axes)
				axis.Scale(Chart.Series);
		}

		internal bool HasSecondary => Chart.Series.Any(s => s.YAxisType == AxisType.Secondary);

		internal RectangleF Bounds()
		{
			Size size = Chart.ClientSize;
			return Position.Auto ? new RectangleF(0, 0, size.Width, size.Height)
				: new RectangleF(size.Width * Position.X / 100, size.Height * Position.Y / 100, size.Width * Position.Width / 100, size.Height * Position.Height / 100);
		}

		internal RectangleF PlotRect()
		{
			RectangleF b = Bounds();
			// The plot keeps fixed pixel margins here, whereas the real chart sizes them to fit
			// its labels and titles.
			return RectangleF.FromLTRB(b.Left + 55, b.Top + 8, b.Right - (HasSecondary ? 55 : 12), b.Bottom - 38);
		}

		internal PointF PointAt(Series series, int i) =>
			new PointF(AxisX.ValueToPixel(series.X(i)), (series.YAxisType == AxisType.Secondary ? AxisY2 : AxisY).ValueToPixel(series.Points[i].YValues[0]));
	}

	public class ChartAreaCollection : Collection<ChartArea>
	{
		private readonly Chart chart;

		internal ChartAreaCollection(Chart chart)
		{
			this.chart = chart;
		}

		protected override void InsertItem(int index, ChartArea item)
		{
			item.Chart = chart;
			base.InsertItem(index, item);
		}
	}

	public class Axis
	{
		private readonly ChartArea area;
		private readonly int kind;	// 0 X, 1 Y, 2 X2, 3 Y2
		private double minimum = double.NaN, maximum = double.NaN, scaleMin = double.NaN, scaleMax = double.NaN;

		internal Axis(ChartArea area, int kind)
		{
			this.area = area;
			this.kind = kind;
			LabelStyle = new LabelStyle(this);
		}

		public string Title { get; set; } = "";
		public Font TitleFont { get; set; }
		public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
		/// <summary>
		/// IntervalAutoMode and LabelAutoFitStyle are kept but never read: Scale always aims at
		/// about five steps, and labels keep one font and angle. In the real chart, VariableCount
		/// lets the number of intervals follow the axis length, and auto-fit can resize, stagger or
		/// turn labels.
		/// </summary>
		public IntervalAutoMode IntervalAutoMode { get; set; }
		public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
		public bool IsStartedFromZero { get; set; } = true;
		public double Crossing { get; set; } = double.NaN;
		public LabelStyle LabelStyle { get; }
		public Grid MajorGrid { get; } = new Grid { Enabled = true };
		public Grid MinorGrid { get; } = new Grid();
		public TickMark MinorTickMark { get; } = new TickMark();
		public AxisScaleView ScaleView { get; } = new AxisScaleView();
		public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
		public double Interval { get; private set; } = double.NaN;

		// NaN means automatic: then the scale worked out from the data is read.
		public double Minimum
		{
			get => double.IsNaN(minimum) ? scaleMin : minimum;
			set => minimum = value;
		}

		public double Maximum
		{
			get => double.IsNaN(maximum) ? scaleMax : maximum;
			set => maximum = value;
		}

		// Limits rounded out to an interval of 1, 2 or 5 times a power of ten giving about five steps
		// (columns keep half a unit clear on the X axis).
		internal void Scale(IEnumerable<Series> series)
		{
			double lo = double.NaN, hi = double.NaN;
			foreach (Series s in series)
				for (int i = 0; i < s.Points.Count; i++)
				{
					double v = kind == 0 ? s.X(i) : (kind == 1 && s.YAxisType == AxisType.Primary) || (kind == 3 && s.YAxisType == AxisType.Secondary) ? s.Points[i].YValues[0] : double.NaN;
					double margin = kind == 0 && s.ChartType == SeriesChartType.Column ? 0.5 : 0;
					if (double.IsNaN(v))
						continue;
					if (!(v - margin >= lo)) lo = v - margin;
					if (!(v + margin <= hi)) hi = v + margin;
				}
			if (double.IsNaN(lo)) { lo = 0; hi = 1; }
			if (IsStartedFromZero) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
			if (!double.IsNaN(minimum)) lo = minimum;
			if (!double.IsNaN(maximum)) hi = maximum;
			if (hi <= lo) hi = lo + 1;
			double step = Math.Pow(10, Math.Floor(Math.Log10((hi - lo) / 5))), f = (hi - lo) / 5 / step;
			Interval = step *= f <= 1.2 ? 1 : f <= 2.4 ? 2 : f <= 6 ? 5 : 10;
			scaleMin = Math.Floor(lo / step + 1e-9) * step;
			scaleMax = Math.Ceiling(hi / step - 1e-9) * step;
		}

		public double PixelPositionToValue(double position)
		{
			RectangleF r = area.PlotRect();
			double t = kind % 2 == 0 ? (position - r.Left) / r.Width : (r.Bottom - position) / r.Height;
			return Minimum + t * (Maximum - Minimum);
		}

		internal float ValueToPixel(double value)
		{
			RectangleF r = area.PlotRect();
			double t = (value - Minimum) / (Maximum - Minimum);
			return (float)(kind % 2 == 0 ? r.Left + t * r.Width : r.Bottom - t * r.Height);
		}

		// Where the opposite axis is drawn: at Crossing, or at the minimum when it is automatic.
		internal double CrossingValue => double.IsNaN(Crossing) ? Minimum : Math.Max(Minimum, Math.Min(Maximum, Crossing));

		// The label (and grid) values: the multiples of LabelStyle.Interval from the minimum to the maximum.
		internal IEnumerable<double> Marks()
		{
			double step = LabelStyle.Interval, first = Math.Ceiling(Minimum / step - 1e-9) * step, n = (Maximum - first) / step;
			if (n >= 0 && n <= 100)
				for (int i = 0; i <= n + 1e-9; i++)
					yield return Math.Round(first + i * step, 9);
		}
	}

	public class LabelStyle
	{
		private readonly Axis axis;
		private double interval;

		internal LabelStyle(Axis axis)
		{
			this.axis = axis;
		}

		public string Format { get; set; } = "";

		// 0 means the axis interval.
		public double Interval
		{
			get => interval > 0 ? interval : axis.Interval;
			set => interval = value;
		}
	}

	public class Grid
	{
		public bool Enabled { get; set; }
		public Color LineColor { get; set; } = Color.Black;
		public double Interval { get; set; }
	}

	public class TickMark : Grid
	{
	}

	public class AxisScaleView
	{
		public bool Zoomable { get; set; }
	}

	public class AxisScrollBar
	{
		public bool IsPositionedInside { get; set; }
	}

	public class Cursor
	{
		public bool IsUserEnabled { get; set; }
		public bool IsUserSelectionEnabled { get; set; }
	}

	public class ElementPosition
	{
		public bool Auto { get; set; } = true;
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
	}
}
