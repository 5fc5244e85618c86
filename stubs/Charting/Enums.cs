// Stand-in for the System.Windows.Forms.DataVisualization.Charting enumerations the graphs use
// (Mono lacks the Windows Forms chart control).
using System;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public enum SeriesChartType { Line, Column }

	public enum MarkerStyle { None, Circle, Cross }

	public enum AxisType { Primary, Secondary }

	public enum IntervalAutoMode { FixedCount, VariableCount }

	[Flags]
	public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4, LabelsAngleStep30 = 8 }

	public enum ChartColorPalette { None }

	public enum ChartElementType { Nothing, DataPoint, Axis, TickMarks }
}
