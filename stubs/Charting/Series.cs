// Stand-in for the Windows Forms chart control's Series, DataPoint and their collections (Mono lacks
// the Windows Forms chart control): keeps the points and the look the code sets for Chart to draw.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public class Series
	{
		public string Name { get; set; } = "";
		public string ChartArea { get; set; } = "";
		public string AxisLabel { get; set; } = "";
		public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
		public AxisType YAxisType { get; set; }
		public bool IsXValueIndexed { get; set; }
		public Color Color { get; set; }
		public Color BorderColor { get; set; }
		public int BorderWidth { get; set; } = 1;
		public MarkerStyle MarkerStyle { get; set; }
		public Color MarkerColor { get; set; }
		public Color MarkerBorderColor { get; set; }
		public int MarkerBorderWidth { get; set; } = 1;
		public int MarkerSize { get; set; } = 5;
		public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
		public DataPointCollection Points { get; } = new DataPointCollection();

		internal double X(int i) => IsXValueIndexed ? i + 1 : Points[i].XValue;
	}

	public class DataPoint
	{
		public double XValue { get; set; }
		public double[] YValues { get; set; } = new double[1];
	}

	public class DataPointCollection : Collection<DataPoint>
	{
		public int AddXY(double xValue, double yValue)
		{
			Add(new DataPoint { XValue = xValue, YValues = new[] { yValue } });
			return Count - 1;
		}
	}

	public class SeriesCollection : Collection<Series>
	{
	}

	public class SmartLabelStyle
	{
		public Color CalloutBackColor { get; set; }
	}
}
