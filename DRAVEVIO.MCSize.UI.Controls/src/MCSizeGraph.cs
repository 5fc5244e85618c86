/*
 * Hosts a chart with a single chart area and draws column or line series into it, plus a data grid
 * subclass with its scroll bars hidden. Callers draw a curve, then adjust the axes through the
 * other public methods: titles, fonts, tick colors, a secondary Y axis, or a range query. Every
 * method works on ChartAreas[0], the only area created in InitializeComponent. The isMultiCurve
 * flag decides whether each draw call replaces the existing series or adds to them.
 * AddAdditionalAxis reads Series[1], so at least two curves must be drawn with IsMultiCurve set to
 * true before it is called.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.UI.Controls
{
    public class MCSizeGraph : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartControl;
        /// <summary>
        /// When false, each DrawBarGraph or DrawLineGraph call clears every series first, so only
        /// the new curve is shown; when true, curves accumulate in the order they are drawn.
        /// </summary>
        private bool isMultiCurve;

        /// <summary>
        /// Constructor
        /// </summary>
        public MCSizeGraph()
        {
            // This call is required by the Windows.Forms Designer.            
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chartControl = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            this.SuspendLayout();
            // 
            // chartControl
            // 
            this.chartControl.BackColor = System.Drawing.SystemColors.Control;
            this.chartControl.BorderSkin.BackColor = System.Drawing.Color.SteelBlue;
            this.chartControl.BorderSkin.BorderColor = System.Drawing.Color.Empty;
            this.chartControl.BorderSkin.PageColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelAutoFitStyle = ((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles)((((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.IncreaseFont | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.LabelsAngleStep30)));
            chartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea1.BackColor = System.Drawing.SystemColors.Control;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 94F;
            chartArea1.Position.Width = 96F;
            chartArea1.Position.Y = 3F;
            this.chartControl.ChartAreas.Add(chartArea1);
            this.chartControl.IsSoftShadows = false;
            this.chartControl.Location = new System.Drawing.Point(3, 3);
            this.chartControl.Name = "chartControl";
            this.chartControl.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            series1.BorderColor = System.Drawing.Color.Black;
            series1.ChartArea = "ChartArea1";
            series1.Color = System.Drawing.Color.Orange;
            series1.MarkerBorderColor = System.Drawing.Color.Black;
            series1.Name = "Series1";
            series1.SmartLabelStyle.CalloutBackColor = System.Drawing.Color.White;
            this.chartControl.Series.Add(series1);
            this.chartControl.Size = new System.Drawing.Size(264, 176);
            this.chartControl.TabIndex = 34;
            this.chartControl.Text = "chartControl";
            // 
            // MCSizeGraph
            // 
            this.Controls.Add(this.chartControl);
            this.Name = "MCSizeGraph";
            this.Size = new System.Drawing.Size(264, 176);
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public bool IsMultiCurve
        {
            get { return isMultiCurve; }
            set { isMultiCurve = value; }
        }
        /// <summary>
        /// The chart sets no Dock or Anchor in InitializeComponent, so it only follows the
        /// control's size when this method or SetOffset is called.
        /// </summary>
        public void SetGraphSize()
        {
            chartControl.Size = this.Size;
        }

        /// <summary>
        /// Each row of strData is one point, with column 0 as X and column 1 as Y; every cell goes
        /// through float.Parse, so a cell that is not a number throws. A null array returns without
        /// changing the chart.
        /// </summary>
        public void DrawBarGraph(string curveName, string[,] strData, Color colr)
        {
            if (strData == null)
                return;
            if (!isMultiCurve)
            {
                chartControl.Series.Clear();
                if (chartControl.Series.Count > 2)
                    chartControl.Series.RemoveAt(2);
            }
            Series Curve = new Series();
            float[,] valArr = this.getFloatArray(strData);
            for (int count = 0; count < valArr.GetLength(0); ++count)
            {
               
                Curve.Points.AddXY(valArr[count,0], valArr[count,1]);
            }

            Curve.Color = colr;
            Curve.BorderWidth = 3;
            // Fixes the Y axis at zero so columns rise from a common baseline; DrawLineGraph sets
            // this back to automatic.
            chartControl.ChartAreas[0].AxisY.Minimum = 0;

            Curve.ChartType = SeriesChartType.Column;
            chartControl.Series.Add(Curve);

            chartControl.ChartAreas[0].AxisX.LabelStyle.Format = "#";
            chartControl.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            chartControl.ChartAreas[0].AxisX.TitleAlignment = StringAlignment.Center;
            chartControl.ChartAreas[0].AxisY.MinorGrid.Interval = 5;
            // Indexes the first series in the chart, which is this curve only when IsMultiCurve is
            // false, so its columns are spaced evenly by position instead of by X value.
            chartControl.Series[0].IsXValueIndexed = true;

            chartControl.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Silver;
            // Makes the chart recompute its automatic axis values for the newly added data.
            chartControl.ResetAutoValues();

        }
        /// <summary>
        /// Plot the Line Graph
        /// </summary>
        /// <param name="curveName">Curve Name</param>
        /// <param name="strData">Data for curve</param>
        /// <param name="colr"></param>
        public void DrawLineGraph(string curveName, ArrayList strData, Color colr)
        {
                       
            // Each item in strData must be a FloatPoint, otherwise the cast in the loop throws. A
            // null list returns without changing the chart.
            if (strData == null)
                return;
            if (!isMultiCurve)
            {
                chartControl.Series.Clear();
                if (chartControl.Series.Count > 2)
                    chartControl.Series.RemoveAt(2);
            }

            FloatPoint floatCoord;
            Series Curve = new Series();

            Curve.ChartType = SeriesChartType.Line;
            // Tracks the largest absolute X, which chooses the label format below. With an empty
            // list it stays at double.MinValue, whose absolute value is at least 10, so the format
            // becomes "#".
            double maxVal = double.MinValue;
            for (int counter = 0; counter < strData.Count; ++counter)
            {
                floatCoord = (FloatPoint)strData[counter];
                Curve.Points.AddXY(floatCoord.X, floatCoord.Y);
                if (maxVal < Math.Abs(floatCoord.X))
                    maxVal = Math.Abs(floatCoord.X);
                // Any negative X clears the fixed minimum of 0 that InitializeComponent sets, so
                // the X axis can extend left of zero.
                if (floatCoord.X < 0)
                    chartControl.ChartAreas[0].AxisX.Minimum = double.NaN;
            }
            Curve.MarkerBorderWidth = 1;

            // A single point draws no line segment, so a cross marker is added to keep it visible.
            if (Curve.Points.Count == 1)
            {
                Curve.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Cross;
                Curve.MarkerColor = colr;
                Curve.MarkerSize = 6;
            }
            Curve.Color = colr;
            
            chartControl.Series.Add(Curve);
            chartControl.Text = string.Empty;
            
            chartControl.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;

            chartControl.ChartAreas[0].AxisX.TitleAlignment = StringAlignment.Near;
            // Picks decimal places by the size of maxVal: for example 0.005 gives "0.0000", 0.05
            // gives "0.000", 3.2 gives "0.0" and 250 gives "#". The "Simple Motion" curve gets an
            // empty format, so the chart uses its default labels.
            if (curveName != "Simple Motion")
            {
                string labelFormat = "#";
                if (Math.Abs(maxVal) > 0D && Math.Abs(maxVal) < 1D)
                {
                    if (Math.Abs(maxVal) > 0D && Math.Abs(maxVal) < 0.001)
                        labelFormat = "0.00000";
                    else if (Math.Abs(maxVal) > 0.001 && Math.Abs(maxVal) < 0.01)
                        labelFormat = "0.0000";
                    else if (Math.Abs(maxVal) > 0.01 && Math.Abs(maxVal) < 0.1)
                        labelFormat = "0.000";
                    else
                        labelFormat = "0.00";
                }
                else if (Math.Abs(maxVal) >= 1D && Math.Abs(maxVal) < 10D)
                    labelFormat = "0.0";
                else if (Math.Abs(maxVal) >= 10D)
                    labelFormat = "#";
                chartControl.ChartAreas[0].AxisX.LabelStyle.Format = labelFormat;
            }
            else   //Code for Motor Speed and Load Speed.
                chartControl.ChartAreas[0].AxisX.LabelStyle.Format = "";
            chartControl.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;

            // Both axes cross at zero so they pass through the origin. Setting the Y minimum to
            // NaN puts it back under automatic scaling and undoes the 0 set by DrawBarGraph.
            chartControl.ChartAreas[0].AxisX.Crossing = 0;
            chartControl.ChartAreas[0].AxisY.Crossing = 0;
            chartControl.ChartAreas[0].AxisY.Minimum = double.NaN;

            chartControl.ResetAutoValues();
        }
        /// <summary>
        /// Sets both primary axis titles and aligns them to the far end of their axes.
        /// </summary>
        public void AxisLabels(string xAxisLabel, string yAxisLabel) {
            chartControl.ChartAreas[0].AxisX.Title = xAxisLabel;
            chartControl.ChartAreas[0].AxisX.TitleAlignment = StringAlignment.Far;
            chartControl.ChartAreas[0].AxisY.Title = yAxisLabel;
            chartControl.ChartAreas[0].AxisY.TitleAlignment = StringAlignment.Far;
        }

        /// <summary>
        /// Applies the font to the primary axis titles, and to the secondary axis titles when the
        /// chart area reports more than two axes.
        /// </summary>
        public void SetGraphFont(Font fnt)
        {
            chartControl.ChartAreas[0].AxisX.TitleFont = fnt;
            chartControl.ChartAreas[0].AxisY.TitleFont = fnt;
            if (chartControl.ChartAreas[0].Axes.Length > 2)
            {
                chartControl.ChartAreas[0].AxisX2.TitleFont = fnt;
                chartControl.ChartAreas[0].AxisY2.TitleFont = fnt;
            }
        }

        /// <summary>
        /// Returns an array with the same shape as strData, parsing each cell with float.Parse
        /// under the current culture.
        /// </summary>
        private float[,] getFloatArray(string[,] strData)
        {

            float[,] FloatArray = new float[strData.GetLength(0), strData.GetLength(1)];
            for (int rowCount = 0; rowCount < strData.GetLength(0); ++rowCount)
            {
                for (int colCount = 0; colCount < strData.GetLength(1); ++colCount)
                    FloatArray[rowCount, colCount] = float.Parse(strData[rowCount, colCount]);
            }
            return FloatArray;
        }

        /// <summary>
        /// Recalculates the scale first so that AxisY.Minimum reflects the plotted data before it
        /// is tested.
        /// </summary>
        public void DrawXYAxisLine() {
            chartControl.ChartAreas[0].RecalculateAxesScale();
            if (chartControl.ChartAreas[0].AxisY.Minimum <= 0)
                this.SetOffset();
        }
        /// <summary>
        /// Resizes the chart to the control between BeginInit and EndInit, then recomputes the
        /// automatic axis values.
        /// </summary>
        public void SetOffset()
        {
            this.chartControl.BeginInit();
            chartControl.Height = this.Height;
            chartControl.Width = this.Width;
            chartControl.EndInit();
            chartControl.ResetAutoValues();
            
        }
        /// <summary>
        /// Colors the minor tick marks on the primary axes, and on the secondary axes when the
        /// chart area reports more than two.
        /// </summary>
        public void SetSmallTicksColor(Color clr)
        {
            chartControl.ChartAreas[0].AxisY.MinorTickMark.LineColor = clr;
            chartControl.ChartAreas[0].AxisX.MinorTickMark.LineColor = clr;
            if (chartControl.ChartAreas[0].Axes.Length > 2)
            {
                chartControl.ChartAreas[0].AxisX2.MinorTickMark.LineColor = clr;
                chartControl.ChartAreas[0].AxisX2.MinorTickMark.LineColor = clr;
                chartControl.ChartAreas[0].AxisY2.MinorTickMark.LineColor = clr;
                chartControl.ChartAreas[0].AxisY2.MinorTickMark.LineColor = clr;
            }
        }

        /// <summary>
        /// Moves Series[1] onto the secondary Y axis and scales that axis so its labels line up
        /// with the primary grid. The loop makes the primary Y range symmetric around zero. For an
        /// automatic range of -20 to 50, 50 is the larger magnitude, so Minimum becomes -50; the
        /// loop repeats until recalculation leaves Maximum unchanged.
        /// </summary>
        public void AddAdditionalAxis(float minVal, float maxVal, string axisName)
        {
            chartControl.Series[1].YAxisType = AxisType.Secondary;
            double orgLimit = 0;
            do
            {
                chartControl.ChartAreas[0].RecalculateAxesScale();

                double maxYAbsValue = Math.Abs(chartControl.ChartAreas[0].AxisY.Maximum);
                double minYAbsValue = Math.Abs(chartControl.ChartAreas[0].AxisY.Minimum);
                orgLimit = chartControl.ChartAreas[0].AxisY.Maximum;
                if (maxYAbsValue > minYAbsValue)
                    chartControl.ChartAreas[0].AxisY.Minimum = -chartControl.ChartAreas[0].AxisY.Maximum;
                else
                    chartControl.ChartAreas[0].AxisY.Maximum = minYAbsValue;
                chartControl.ChartAreas[0].RecalculateAxesScale();
            } while (orgLimit != chartControl.ChartAreas[0].AxisY.Maximum);

            /// Interval and Interval offser of Secondary Y-Axis is not considered while
            /// calculating no of Intervals (Consider a case of multiple accel and gravity while calculating means
            ///                             Accel is ok but Gravity graph will go out of bounds i.e. negative). 
       
            int tempIntervals ;
            // Counts how many label intervals span the primary axis; for example, -50 to 50 with a
            // label interval of 10 gives 10.
            if (chartControl.ChartAreas[0].AxisY.Minimum < 0)
                tempIntervals = (int)((-chartControl.ChartAreas[0].AxisY.Minimum + chartControl.ChartAreas[0].AxisY.Maximum) / chartControl.ChartAreas[0].AxisY.LabelStyle.Interval);
            else
                tempIntervals = (int)((chartControl.ChartAreas[0].AxisY.Maximum - chartControl.ChartAreas[0].AxisY.Minimum) / chartControl.ChartAreas[0].AxisY.LabelStyle.Interval);
            // Divides the secondary range into that many steps: for minVal -4 and maxVal 16 over
            // 10 intervals, each step is 2.
            float intrVal;
            if (minVal < 0)
                intrVal = ((-1 * minVal + maxVal) / tempIntervals);
            else
                intrVal =((maxVal - minVal) / tempIntervals );
            // Pads each end by a fifth of a step, which turns -4 to 16 into -4.4 to 16.4.
            minVal = minVal - (intrVal / 5);
            maxVal = maxVal + (intrVal / 5);

            /*
             *  Reason for adding code
             *      When Load Torque = 88.74, it crosses to next higher value i.e. 89
             *      Therefore Axis, Offset, and Peak listing, all don't match. 
             *      Added to avoid issues in case of >88.738, and <88.75 issues. 
             *      
             *  Checked against the granular graph axis calculations of the technical guide.
            */

            chartControl.ChartAreas[0].AxisY2.LabelStyle.Format = "F2";
            chartControl.Series[1].YAxisType = AxisType.Secondary;
            // Lets the chart place the X axis automatically, while both Y axes cross it at zero.
            chartControl.ChartAreas[0].AxisX.Crossing = double.NaN;
            chartControl.ChartAreas[0].AxisY.Crossing = 0;
            chartControl.ChartAreas[0].AxisY2.Crossing = 0;
            chartControl.ChartAreas[0].AxisY2.Title = axisName;
            chartControl.ChartAreas[0].AxisY2.Minimum = minVal;
            chartControl.ChartAreas[0].AxisY2.Maximum = maxVal;
            chartControl.ChartAreas[0].AxisY2.LabelStyle.Interval = intrVal;
            chartControl.ChartAreas[0].AxisY2.MajorGrid.LineColor = Color.Silver;
            // Only the primary axis draws grid lines, so the two axes do not overlay two different
            // grids.
            chartControl.ChartAreas[0].AxisY2.MajorGrid.Enabled = false;


            chartControl.ResetAutoValues();

        }

        /// <summary>
        /// Puts the primary Y maximum back under automatic scaling, which undoes the symmetric
        /// range fixed by AddAdditionalAxis. Any exception is caught and written to the console.
        /// </summary>
        public void ResetXYAxisLocation() {
            try
            {
                chartControl.ResetAutoValues();
                chartControl.ChartAreas[0].AxisY.Maximum = double.NaN;
            }
            catch { Console.WriteLine("Error occured while Reset XY Axis"); }
        }

        /// <summary>
        /// After recalculating the scale, max is the larger magnitude of the two Y limits; a range
        /// of -60 to 40 gives 60. interval is read from AxisY.Interval.
        /// </summary>
        public void GetRange(out double min, out double max, out double interval)
        {
            min = 1.0;
            max = 1.0;
            interval = 1.0;
            chartControl.ChartAreas[0].RecalculateAxesScale();
            max = Utility.Max((float)Math.Abs(chartControl.ChartAreas[0].AxisY.Maximum), (float)Math.Abs(chartControl.ChartAreas[0].AxisY.Minimum));
            interval = chartControl.ChartAreas[0].AxisY.Interval;
        }

        private void minMaxValue(ArrayList tmpGraph, out float minFloat, out float maxFloat)
        {
            minFloat = 0;
            maxFloat = 0;
            foreach (FloatPoint pt in tmpGraph)
            {
                if (pt.Y > maxFloat)
                    maxFloat = pt.Y;
                else if (pt.Y < minFloat)
                    minFloat = pt.Y;
            }

            maxFloat = Utility.Max((float)Math.Abs(maxFloat), (float)Math.Abs(minFloat));

            minFloat = -1 * maxFloat;
        }
    }

    /// <summary>
    /// Hides both scroll bars, sets their size to zero, and takes the grid out of the tab order.
    /// </summary>
    public class MCDataGrid : System.Windows.Forms.DataGrid
    {
        public MCDataGrid()
        {
            this.HorizScrollBar.Visible = false;
            this.VertScrollBar.Visible = false;
            this.VertScrollBar.Width = 0;
            this.HorizScrollBar.Height = 0;
            this.TabStop = false;
        }
    }
}
