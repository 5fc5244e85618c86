// Stand-in for Microsoft.Office.Interop.Excel ChartObjects, ChartObject, Chart, Series, Border, Axis
// and AxisTitle (Excel cannot be had here): only the members the code calls. Charts are accepted
// and drawn nowhere; a sheet has no chart objects.
namespace Microsoft.Office.Interop.Excel
{
	public class ChartObjects
	{
		public int Count => 0;
	}

	public class ChartObject
	{
		public Chart Chart { get; } = new Chart();
	}

	public class Chart
	{
		public XlDisplayBlanksAs DisplayBlanksAs { get; set; }

		public bool PlotVisibleOnly { get; set; }

		public void ChartWizard(object Source, object Gallery, object Format, object PlotBy, object CategoryLabels,
			object SeriesLabels, object HasLegend, object Title, object CategoryTitle, object ValueTitle, object ExtraTitle)
		{
		}

		public object SeriesCollection(object Index) => new Series();

		public object Axes(object Type, XlAxisGroup AxisGroup) => new Axis();
	}

	public class Series
	{
		public Border Border { get; } = new Border();

		public XlMarkerStyle MarkerStyle { get; set; }
	}

	public class Border
	{
		public object Weight { get; set; }

		public object ColorIndex { get; set; }
	}

	public class Axis
	{
		public bool HasTitle { get; set; }

		public AxisTitle AxisTitle { get; } = new AxisTitle();
	}

	public class AxisTitle
	{
		public string Caption { get; set; }
	}
}
