/*
 * A Windows Forms user control wraps a single-area Chart that plots line curves from lists of
 * FloatPoint values. When enabled, it also lets the user drag points and add or delete them.
 * DrawLineGraph builds the series and keeps the caller's list and color, so the context-menu
 * actions can edit that list and redraw. MouseDown and MouseMove each have two handlers: hovering
 * finds a point within a tolerance and sets a Cross cursor, a press records drag limits or the
 * click position, moving drags the point, and release commits it. Edits go out through
 * UpdateGraphValues, UpdateSegmentInfo and CleanGridErrors, and the shared seriesIndex and
 * pointIndex fields (-1 for none) tie these steps together.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DRAVEVIO.MCSize.Globals;
#endregion

namespace DRAVEVIO.MCSize.UI.Controls
{
    public class MultiformGraph : UserControl
    {
        #region Member Variables

        private System.ComponentModel.IContainer components;
        private Chart chartControl;
        /// <summary>
        /// Set with isDragging when a drag starts and cleared when it is committed; while set,
        /// mouseMove skips its step that restores the default cursor.
        /// </summary>
        private bool currentRegion;
        private double xmin;
        private double ymax;
        private double ymin;
        private double xmax;
        /// <summary>
        /// Lower X limit for the dragged point, 0.1 to the right of its left neighbor, set in
        /// chartRegionMouseDown.
        /// </summary>
        private double minX;
        /// <summary>
        /// Upper X limit for the dragged point: 0.1 left of its right neighbor, or the X axis
        /// maximum for the last point.
        /// </summary>
        private double maxX;
        /// <summary>
        /// Y value held fixed during a drag when the grabbed point is level with a neighbor; set by
        /// isDwellCursor.
        /// </summary>
        private double dwellY;
        private bool isDwellSegment;
        private bool isCurveDraggable;
        private bool isDragging;
        private bool isEditable;
        /// <summary>
        /// True when the hover hit test found point 0; a drag then pins that point at X = 0.
        /// </summary>
        private bool isInitialPoint;
        private bool isMultiCurve;
        /// <summary>
        /// Set by mouseDown for a right button press; mouseUp does not commit a drag while it is
        /// true.
        /// </summary>
        private bool isRightClick;
        private bool enableXZooming;
        private ContextMenu contextMenu;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private HelpProvider helpProvider;
        private ToolTip toolTip1;

        /// <summary>
        /// A position in axis units; getCursorPoint rounds both values to two decimals.
        /// </summary>
        private struct graphPoint
        {
            internal double X;
            internal double Y;

            public override string ToString()
            {
                return " (" + X + ", " + Y + ")";
            }
        }

        /// <summary>
        /// Position in axis units where the Add Point menu item inserts a new point.
        /// </summary>
        private graphPoint mouseDownPoint;
        #endregion

        #region Constructor

        public MultiformGraph()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The chart keeps its designer size of 376 by 248 until this is called, because no Dock is
        /// set on it here.
        /// </summary>
        public void SetGraphSize()
        {
            chartControl.Size = this.Size;
        }

        #endregion

        #region Component Designer generated code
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
     
        /// <summary>
        /// MouseDown and MouseMove each get two handlers, which run in the order added: mouseDown
        /// before chartRegionMouseDown, and mouseMove before chartRegionMouseHover. Both menu items
        /// route to onClickItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea ChartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series Series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.chartControl = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 200;
            this.toolTip1.AutoPopDelay = 2000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 20;
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "&Add Point";
            this.menuItem1.Click += new System.EventHandler(this.onClickItem);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "&Delete Line";
            this.menuItem2.Click += new System.EventHandler(this.onClickItem);
            // 
            // chartControl
            // 
            this.chartControl.BackColor = System.Drawing.SystemColors.Control;
            this.chartControl.BorderSkin.BackColor = System.Drawing.Color.SteelBlue;
            this.chartControl.BorderSkin.BorderColor = System.Drawing.Color.Empty;
            this.chartControl.BorderSkin.PageColor = System.Drawing.SystemColors.Control;
            ChartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            ChartArea1.AxisX.IsStartedFromZero = false;
            ChartArea1.AxisX.Minimum = 0D;
            ChartArea1.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            ChartArea1.AxisY.IsStartedFromZero = false;
            ChartArea1.AxisY.LabelAutoFitStyle = ((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles)((((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.IncreaseFont | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont)
                        | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels)
                        | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.LabelsAngleStep30)));
            ChartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Far;
            ChartArea1.BackColor = System.Drawing.SystemColors.Control;
            ChartArea1.Name = "ChartArea1";
            ChartArea1.Position.Auto = false;
            ChartArea1.Position.Height = 94F;
            ChartArea1.Position.Width = 96F;
            ChartArea1.Position.Y = 3F;
            this.chartControl.ChartAreas.Add(ChartArea1);
            this.chartControl.IsSoftShadows = false;
            this.chartControl.Location = new System.Drawing.Point(0, 0);
            this.chartControl.Name = "chartControl";
            this.chartControl.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            Series1.BorderColor = System.Drawing.Color.Black;
            Series1.ChartArea = "ChartArea1";
            Series1.Color = System.Drawing.Color.Orange;
            Series1.MarkerBorderColor = System.Drawing.Color.Black;
            Series1.Name = "Series1";
            Series1.SmartLabelStyle.CalloutBackColor = System.Drawing.Color.White;
            this.chartControl.Series.Add(Series1);
            this.chartControl.Size = new System.Drawing.Size(376, 248);
            this.chartControl.TabIndex = 35;
            this.chartControl.Text = "chartControl";
            this.chartControl.Click += new System.EventHandler(this.multiformGraphClick);
            this.chartControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
            this.chartControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartRegionMouseDown);
            this.chartControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMove);
            this.chartControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartRegionMouseHover);
            this.chartControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseUp);
            // 
            // MultiformGraph2
            // 
            this.Controls.Add(this.chartControl);
            this.Name = "MultiformGraph2";
            this.Size = new System.Drawing.Size(376, 248);
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        /// <summary>
        /// Enables the multi-curve option to plot multiple curves on same character area.
        /// </summary>
        public bool IsMultiCurve
        {
            set { isMultiCurve = value; }
            get { return isMultiCurve; }
        }

        /// <summary>
        /// Enables the option to allow the user to move the curve by dragging the mouse.
        /// Default value is false.
        /// </summary>
        public bool IsCurveDraggable
        {
            set { isCurveDraggable = value; }
            get { return isCurveDraggable; }
        }

        /// <summary>
        /// Enables the X-axis zooming.
        /// </summary>
        public bool IsZoomEnabled
        {
            // Turns the X cursor, mouse range selection and a zoomable X scale view on or off
            // together, with the scroll bar drawn inside the plot when on; only the first chart
            // area is affected.
            set
            {
                enableXZooming = value;
                if (enableXZooming)
                {
                    chartControl.ChartAreas[0].CursorX.IsUserEnabled = true;
                    chartControl.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
                    chartControl.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
                    chartControl.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

                }
                else
                {
                    chartControl.ChartAreas[0].CursorX.IsUserEnabled = false;
                    chartControl.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
                    chartControl.ChartAreas[0].AxisX.ScaleView.Zoomable = false;
                    chartControl.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = false;
                }
            }
            get { return enableXZooming; }
        }

        public bool IsEditable
        {
            set
            {
                // Attaching the context menu is what makes Add Point and Delete Line reachable,
                // and mouseDown detaches it again for clicks outside the axis range. Turning
                // editing off also clears isRightClick.
                isEditable = value;
                if (value)
                {
                    chartControl.ContextMenu = contextMenu;
                }
                else
                {
                    chartControl.ContextMenu = null;
                    isRightClick = false;
                }
            }
            get { return isEditable; }
        }

        /// <summary>
        /// These values are cached by the last DrawLineGraph call rather than read from the axis,
        /// so SetYAxisMinMax and SetXAxisMinMax do not change them.
        /// </summary>
        public double YMin
        {
            get { return ymin; }
        }

        public double YMax
        {
            get { return ymax; }
        }

        public double XMax
        {
            get { return xmax; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Each item of strData is cast directly to FloatPoint, so every item must be one. The list
        /// reference and color are kept so that point insertion and deletion can change that same
        /// list and redraw through this method. A null list leaves the chart untouched.
        /// </summary>
        public void DrawLineGraph(string curveName, ArrayList strData, Color colr)
        {
            if (strData == null) return;

            this.strData = strData;
            graphLineColor = colr;

            SetGraphFont(new Font("Arial", (float)8));

            //To differentiate between single and multi-curve charts
            if (!isMultiCurve)
            {
                // In single-curve mode all earlier series are removed, so each call shows only the
                // new curve. In multi-curve mode curves accumulate, so each needs a name not
                // already in the chart's series collection, which rejects duplicates.
                chartControl.Series.Clear();
                if (chartControl.Series.Count > 2)
                    chartControl.Series.RemoveAt(2);
            }
            FloatPoint tmpFP;
            Series graphData = new Series();
            graphData.Name = curveName;
            graphData.ChartType = SeriesChartType.Line;

            //Plot Series
            for (int i = 0; i < strData.Count; i++)
            {
                tmpFP = (FloatPoint)strData[i];
                graphData.Points.AddXY(tmpFP.X, tmpFP.Y);
                // A negative X anywhere switches the X minimum from the designer's fixed 0 to
                // automatic (NaN), so points left of zero stay visible. Nothing here sets it back
                // to 0 on later calls.
                if (tmpFP.X < 0)
                    chartControl.ChartAreas[0].AxisX.Minimum = Double.NaN;
            }

            graphData.MarkerBorderWidth = 1;
            //Enable drag and drop for the curve
            if (isCurveDraggable || isEditable)
            {
                // Markers are shown only when the curve can be dragged or edited, giving the user
                // visible handles to grab.
                graphData.MarkerStyle = MarkerStyle.Circle;
                graphData.MarkerColor = Color.Red;
                graphData.MarkerSize = 6;
                graphData.MarkerBorderColor = Color.Black;
                graphData.MarkerBorderWidth = 1;
            }

            graphData.Color = colr;
            chartControl.Series.Add(graphData);

            chartControl.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Silver;
            chartControl.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Silver;
            chartControl.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Silver;

            // A crossing of 0 makes each axis pass through the other's zero instead of sitting at
            // the plot edge.
            chartControl.ChartAreas[0].AxisX.Crossing = 0;
            chartControl.ChartAreas[0].AxisY.Crossing = 0;

            // Recalculating first makes the Minimum and Maximum read below reflect the new data
            // when the axes scale automatically.
            chartControl.ChartAreas[0].RecalculateAxesScale();

            xmin = (double)DRAVEVIO.MCSize.Project.Module.ConvDecimals(chartControl.ChartAreas[0].AxisX.Minimum, 0);
            ymax = (double)DRAVEVIO.MCSize.Project.Module.ConvDecimals(chartControl.ChartAreas[0].AxisY.Maximum, 0);
            ymin = (double)DRAVEVIO.MCSize.Project.Module.ConvDecimals(chartControl.ChartAreas[0].AxisY.Minimum, 0);
            xmax = (double)DRAVEVIO.MCSize.Project.Module.ConvDecimals(chartControl.ChartAreas[0].AxisX.Maximum, 0);
        }

        /// <summary>
        /// Series and point under the cursor, or -1 when none. Set by isDraggable and
        /// isSeriesPoint, reset by the hover handler, and read by the drag and delete code.
        /// </summary>
        private int seriesIndex = -1;
        private int pointIndex = -1;
        /// <summary>
        /// The caller's list from DrawLineGraph; add and delete change it in place, so the caller's
        /// list shows the edits.
        /// </summary>
        private ArrayList strData;
        private Color graphLineColor;

        /// <summary>
        /// Both menu items share this handler and are told apart by their text. Any item other than
        /// Add Point deletes the point at pointIndex, so changing a caption changes which branch
        /// runs.
        /// </summary>
        public void onClickItem(object obj, EventArgs e)
        {
            if ((obj as MenuItem).Text.Equals("&Add Point"))
            {
                checkPointPosition();
            }
            else
            {
                deleteCurrentPoint();
            }
        }

        /// <summary>
        /// Keeps the number of Y label intervals the chart currently shows and spreads them over
        /// the new range. Example: an axis from 0 to 100 with interval 20 has 5 intervals, and a
        /// new range of -10 to 40 gives (10 + 40) / 5 = 10. Both branches give the same span, since
        /// -min + max equals max - min.
        /// </summary>
        public void SetYAxisMinMax(double min, double max)
        {
            chartControl.ChartAreas[0].RecalculateAxesScale();
            int intervalNums;

            if (chartControl.ChartAreas[0].AxisY.Minimum < 0)
                intervalNums = (int) ((-(chartControl.ChartAreas[0].AxisY.Minimum) + chartControl.ChartAreas[0].AxisY.Maximum) / chartControl.ChartAreas[0].AxisY.LabelStyle.Interval);
            else
                intervalNums = (int) ((chartControl.ChartAreas[0].AxisY.Maximum - chartControl.ChartAreas[0].AxisY.Minimum) / chartControl.ChartAreas[0].AxisY.LabelStyle.Interval);

            double newInterval;

            if (min < 0)
                newInterval = ((-1 * min) + (max)) / intervalNums;
            else
                newInterval = (max - min) / intervalNums;

            chartControl.ChartAreas[0].AxisY.Maximum = max;
            chartControl.ChartAreas[0].AxisY.Minimum = min;
            // The interval is rounded to two decimals, so the last label may not land exactly on
            // max; a range of 0 to 10 over 3 intervals gives 3.33.
            chartControl.ChartAreas[0].AxisY.LabelStyle.Interval = Math.Round(newInterval,2);

            chartControl.ResetAutoValues();
        }

        /// <summary>
        /// Unlike the Y version, this leaves the X label interval as it is.
        /// </summary>
        public void SetXAxisMinMax(double min, double max)
        {
            chartControl.ChartAreas[0].AxisX.Minimum = min;
            chartControl.ChartAreas[0].AxisX.Maximum = max;

            chartControl.ResetAutoValues();
        }

        public void AxisLabels(string xAxisLabel, string yAxisLabel)
        {
            chartControl.ChartAreas[0].AxisX.Title = xAxisLabel;
            chartControl.ChartAreas[0].AxisX.TitleAlignment = System.Drawing.StringAlignment.Center;
            chartControl.ChartAreas[0].AxisY.Title = yAxisLabel;
            chartControl.ChartAreas[0].AxisY.TitleAlignment = System.Drawing.StringAlignment.Center;
        }

        public void SetGraphFont(Font fnt)
        {
            chartControl.ChartAreas[0].AxisX.TitleFont = fnt;
            chartControl.ChartAreas[0].AxisY.TitleFont = fnt;

            // Secondary axis titles also get the font when the area reports more than two axes.
            if (chartControl.ChartAreas[0].Axes.Length > 2)
            {
                chartControl.ChartAreas[0].AxisX2.TitleFont = fnt;
                chartControl.ChartAreas[0].AxisY2.TitleFont = fnt;
            }
        }
        #endregion
        
        #region Private Methods

        /// <summary>
        /// Raised while a point is dragged and again on release. It carries the index of the
        /// segment ending at that point, the new Y, that segment's X width, and a flag that is true
        /// only on release.
        /// </summary>
        public event GraphDataChanged UpdateGraphValues;

        public event ClearGridErrors CleanGridErrors;

        /// <summary>
        /// Raised after a point is added or deleted. It carries the list index (-1 for append), the
        /// point's X and Y (or -1 and -1 for a delete), and a flag that is true for a delete.
        /// </summary>
        public event AddDeleteSegment UpdateSegmentInfo;

        /// <summary>
        /// Compares Y values rounded to two decimals to decide whether the point at pointIndex is
        /// level with a neighbor. The first point is compared with the next, the last with the
        /// previous, and any other with the previous and then the next. A match records dwellY;
        /// isDwellSegment is never cleared here, because isSeriesPoint resets it before each
        /// search. Example: Y values 10, 10, 25 at index 1 match the previous point, giving dwellY
        /// 10.
        /// </summary>
        private bool isDwellCursor()
        {
            double tmpPrevPT, tmpNextPT;
            bool resValue = false;
            
            tmpPrevPT = Math.Round(Convert.ToDouble(chartControl.Series[seriesIndex].Points[pointIndex].YValues[0]), 2);

            if (pointIndex == 0)
            {
                tmpNextPT = Math.Round(Convert.ToDouble(chartControl.Series[seriesIndex].Points[pointIndex+1].YValues[0]), 2);
                if (tmpPrevPT == tmpNextPT)
                    resValue = true;

            }
            else if (pointIndex == chartControl.Series[seriesIndex].Points.Count-1)
            {
                tmpNextPT = Math.Round(Convert.ToDouble(chartControl.Series[seriesIndex].Points[pointIndex-1].YValues[0]), 2);
                if (tmpPrevPT == tmpNextPT)
                    resValue = true;
            }
            else
            {
                tmpNextPT = Math.Round(Convert.ToDouble(chartControl.Series[seriesIndex].Points[pointIndex-1].YValues[0]), 2);
                if (tmpPrevPT != tmpNextPT)
                {
                    tmpNextPT = Math.Round(Convert.ToDouble(chartControl.Series[seriesIndex].Points[pointIndex+1].YValues[0]), 2);
                    if (tmpPrevPT == tmpNextPT)
                        resValue = true;
                }
                else
                    resValue = true;

            }
            
            if (resValue)
            {
                isDwellSegment = true;
                dwellY = tmpPrevPT;
            }
            
            return resValue;
        } 

        private void MsgWin(string msg)
        {
        }

        /// <summary>
        /// A drag starts only when the hover step has set a non-default cursor and curve dragging
        /// is on; X limits then come from the neighbors. Example: points at X 2, 5 and 9 with the
        /// middle one grabbed give minX 2.1 and maxX 8.9. Any other press records the cursor
        /// position for Add Point, replacing the value mouseDown stored.
        /// </summary>
        private void chartRegionMouseDown(object sender, MouseEventArgs e)
        {
            HitTestResult result;
            try
            {
                result = chartControl.HitTest(e.X, e.Y);
                if ((result.ChartElementType == ChartElementType.DataPoint) || (result.ChartElementType == ChartElementType.TickMarks) || (result.ChartElementType == ChartElementType.Axis))
                {

                    if ((this.Cursor != Cursors.Default) && isCurveDraggable)
                    {
                        isDragging = true;
                        currentRegion = true;
                        int prevIndex = 0;
                        int nextIndex = 1;

                        // For point 0 the limits come from points 0 and 1, but mouseMove and
                        // mouseUp pin that point to X = 0 through isInitialPoint anyway.
                        if (pointIndex > 0)
                        {
                            prevIndex = pointIndex - 1;
                            nextIndex = pointIndex + 1;
                        }

                        minX = Math.Round(chartControl.Series[seriesIndex].Points[prevIndex].XValue + 0.1, 2);
                        if (pointIndex == chartControl.Series[seriesIndex].Points.Count - 1)
                            maxX = Math.Round(chartControl.ChartAreas[0].AxisX.Maximum, 2);
                        else
                            maxX = Math.Round(chartControl.Series[seriesIndex].Points[nextIndex].XValue - 0.1, 2);

                    }
                    else
                        mouseDownPoint = getCursorPoint(e);

                }
                else
                    //Right Click event code, Set Parameters for adding point to the line
                    mouseDownPoint = getCursorPoint(e);

            }
            catch (Exception ex)
            {
                testMsg("Exception : " + ex.Message);
            }

        }

        /// <summary>
        /// Inserts before the first point whose X is greater than the clicked X and whose
        /// predecessor's X is smaller, keeping the curve ordered by X. Example: with X values 0, 4,
        /// 8, a click at 6 inserts at index 2, a click at 10 appends, and a click at -1 or exactly
        /// 4 adds nothing. An empty first series gets the point appended. Only series 0 is
        /// searched.
        /// </summary>
        private void checkPointPosition()
        {
            int counter = 0;
            bool firstPoint = true;

            for (counter = 0; counter < chartControl.Series[0].Points.Count; counter++)
            {
                if (counter > 0 && chartControl.Series[0].Points[counter].XValue > mouseDownPoint.X &&
                    chartControl.Series[0].Points[counter - 1].XValue < mouseDownPoint.X)
                {
                    updateNewPoint(counter);
                    firstPoint = false;
                    break;
                }
            }

            // Reached both after a break and after passing every point; the firstPoint check keeps
            // an inserted point from also being appended.
            if (counter == 0 || chartControl.Series[0].Points[counter - 1].XValue < mouseDownPoint.X)
            {
                if (firstPoint)
                {
                    updateNewPoint(-1);
                }
            }

        }

        /// <summary>
        /// Removes the list item at pointIndex, so the list and series 0 must share the same order;
        /// it then redraws and reports the deletion.
        /// </summary>
        private void deleteCurrentPoint()
        {
            // The curve name for the redraw is taken from the first series' AxisLabel.
            string curveName = chartControl.Series[0].AxisLabel;
            strData.RemoveAt(pointIndex);
            isDragging = false;
            DrawLineGraph(curveName, strData, graphLineColor);
            UpdateSegmentInfo(pointIndex, -1, -1, true); 
        }

        /// <summary>
        /// location is a list index, or -1 to append. The rounded double click position is narrowed
        /// to float for the FloatPoint, and the list is changed before redrawing so the new series
        /// includes the point.
        /// </summary>
        private void updateNewPoint(int location) 
        {
            string curveName = chartControl.Series[0].AxisLabel;
            FloatPoint locPoint = new FloatPoint();

            locPoint.X = (float)mouseDownPoint.X;
            locPoint.Y = (float)mouseDownPoint.Y;
            
            if (location == -1)
                strData.Add(locPoint);
            else
                strData.Insert(location, locPoint);

            DrawLineGraph(curveName, strData, graphLineColor);
            UpdateSegmentInfo(location, locPoint.X, locPoint.Y, false); 
        }

        /// <summary>
        /// Runs before chartRegionMouseDown for the same press and prepares the context menu. There
        /// is no menu outside the X range or above the Y maximum, only Add Point with the default
        /// cursor, and both items when the Cross cursor marks a point. A right press also stores
        /// the clicked value with Y unclamped, which chartRegionMouseDown may overwrite.
        /// </summary>
        private void mouseDown(object sender, MouseEventArgs e)
        {
            if (!isEditable)
                return;

            graphPoint tPoint;
            tPoint = getCursorPoint(e);

            //condintion to check X-axis and Y-axis min & max bounds
            if (tPoint.X > chartControl.ChartAreas[0].AxisX.Maximum || tPoint.X < chartControl.ChartAreas[0].AxisX.Minimum ||
                tPoint.Y > chartControl.ChartAreas[0].AxisY.Maximum)
            {
                chartControl.ContextMenu = null;
            }
            else if (this.Cursor == Cursors.Default)
            {
                chartControl.ContextMenu = contextMenu;
                contextMenu.MenuItems[0].Enabled = true;
                contextMenu.MenuItems[1].Enabled = false;
            }
            else
            {
                chartControl.ContextMenu = contextMenu;
                contextMenu.MenuItems[0].Enabled = true;
                contextMenu.MenuItems[1].Enabled = true;
            }



            if (e.Button == MouseButtons.Right)
            {
                isRightClick = true;

                double yValue = chartControl.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
                double xValue = chartControl.ChartAreas[0].AxisX.PixelPositionToValue(e.X);

                mouseDownPoint.X = Math.Round(xValue, 2);
                mouseDownPoint.Y = Math.Round(yValue, 2);
            }
            else
                isRightClick = false;
        }

        /// <summary>
        /// Applies the same limits as mouseMove one last time, writes the point into the series,
        /// raises UpdateGraphValues with the final flag true, and ends the drag. The cursor is
        /// reset to default on every release, whether or not a drag took place.
        /// </summary>
        private void mouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (isDragging)
                {
                    if (!isRightClick)
                    {
                        graphPoint mouseUpPoint;
                        double xValue;
                        double yValue = dwellY;
                        double prevXValue = 0;

                        mouseUpPoint = getCursorPoint(e);
                        xValue = mouseUpPoint.X;

                        // On a level segment Y stays at dwellY so the segment stays flat;
                        // otherwise Y follows the cursor.
                        if (!isDwellSegment)
                            yValue = mouseUpPoint.Y;

                        // The first point is held at X = 0, and other points stay between minX and
                        // maxX so they cannot pass their neighbors.
                        if (isInitialPoint)
                            xValue = 0;
                        else if (xValue < minX)
                            xValue = minX;
                        else if (xValue > maxX)
                            xValue = maxX;

                        chartControl.Series[seriesIndex].Points[pointIndex].XValue = xValue;
                        chartControl.Series[seriesIndex].Points[pointIndex].YValues[0] = yValue;
                        // Point 0 has no segment ending at it, so no event is raised for it.
                        // Example: with the previous point at X 2, a release at X 5 reports
                        // segment pointIndex - 1 with width 3.
                        if (pointIndex > 0)
                        {
                            //Xvalue changes to the value of the segment i.e. from (-5,-5), (-1,-5) to (0,-5), (6,-5)
                            prevXValue = chartControl.Series[seriesIndex].Points[pointIndex - 1].XValue;
                            xValue = xValue - prevXValue; 
                            UpdateGraphValues(pointIndex - 1, yValue, xValue, true);
                            
                        }

                        isDragging = false;
                        currentRegion = false;
                    }
                    
                }
                MsgWin("MouseUp: Default Cursor");
                this.Cursor = Cursors.Default;

            }
            catch (Exception ex)
            {
                testMsg("MouseUp Exception : " + ex.Message);
            }
        }

        /// <summary>
        /// During a drag, moves the point as the mouse moves, shows its value in the tooltip, and
        /// reports each step with the final flag false. Outside a drag region, it restores the
        /// default cursor once the pointer leaves the tracked point's tolerance box.
        /// </summary>
        private void mouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (isDragging)
                {
                    double xValue;
                    double yValue = dwellY;
                    double prevXValue = 0;

                    graphPoint mousePoint = getCursorPoint(e);
                    xValue = mousePoint.X;
                    
                    if (!isDwellSegment)
                        yValue = mousePoint.Y;

                    if (isInitialPoint)
                        xValue = 0;
                    else if (xValue < minX)
                        xValue = minX;
                    else if (xValue > maxX)
                        xValue = maxX;


                    chartControl.Series[seriesIndex].Points[pointIndex].XValue = xValue;
                    chartControl.Series[seriesIndex].Points[pointIndex].YValues[0] = yValue;

                    toolTip1.SetToolTip(this.chartControl, xValue + ", " + yValue);
                    // Refresh redraws at once so the point follows the mouse.
                    chartControl.Refresh();

                    if (pointIndex > 0)
                    {
                        //Xvalue changes to the value of the segment i.e. from (-5,-5), (-1,-5) to (0,-5), (6,-5)
                        prevXValue = chartControl.Series[seriesIndex].Points[pointIndex - 1].XValue;
                        xValue = xValue - prevXValue;
                        UpdateGraphValues(pointIndex - 1, yValue, xValue, false); 
                    }
                }
                else if (!currentRegion)
                {
                    // isSeriesPoint serves here as a test, but a hit also updates pointIndex and
                    // may set the Cross cursor again.
                    if (seriesIndex != -1 && pointIndex != -1)
                    {
                        graphPoint pointCheck;
                        pointCheck = getCursorPoint(e);

                        if (!isSeriesPoint(pointCheck) && this.Cursor != Cursors.Default)
                        {
                            this.Cursor = Cursors.Default;
                            MsgWin("MouseMove: Default cursor");
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                testMsg("Exception in MouseMove: " + ex.Message);
            }
        }

        /// <summary>
        /// When the pointer is over a draggable point and no drag is running, sets the Cross
        /// cursor, marks whether it is point 0, and shows the value under the cursor in the
        /// tooltip. Leaving that region resets the tracked indices to -1 and the cursor to default.
        /// </summary>
        private void chartRegionMouseHover(object sender, MouseEventArgs e)
        {
            try
            {
                // isDraggable also runs while this message is built, and its first call with unset
                // indices assigns them, so the call in the condition below can already return true
                // on the same move.
                MsgWin("isChartPoint:  isDraggable: "+isDraggable(e));
                HitTestResult result;

                result = chartControl.HitTest(e.X, e.Y, ChartElementType.DataPoint);
                if (((result.ChartElementType == ChartElementType.DataPoint) || (result.ChartElementType == ChartElementType.TickMarks) || (result.ChartElementType == ChartElementType.Axis)) && isDraggable(e))
                {
                    MsgWin(result.ChartElementType.ToString());
                    if (!isDragging)
                    {
                        if (isSeriesPoint(getCursorPoint(e)))
                        {
                            setDragCursor(e);
                            string dispayString;
                            graphPoint tPoint; double xVal, yVal;

                            tPoint = getCursorPoint(e);
                            xVal = tPoint.X;
                            yVal = tPoint.Y;
                            
                            dispayString = xVal+ ", " + yVal;
                            toolTip1.SetToolTip(this.chartControl, dispayString);

                        }
                    }

                }
                else if (this.Cursor != Cursors.Default && !isDragging)
                {
                    seriesIndex = -1;
                    pointIndex = -1;
                    MsgWin("MouseHover: Default Cursor");
                    this.Cursor = Cursors.Default;
                }

            }
            catch (Exception ex)
            {
                testMsg("Exception in MouseHover: " + ex.Message);
            }

        }

        /// <summary>
        /// Converts a mouse position to axis values rounded to two decimals. Only Y is clamped to
        /// the chart's pixel height, so a press dragged above or below the chart maps to the edge
        /// value; X is converted as is.
        /// </summary>
        private graphPoint getCursorPoint(MouseEventArgs e)
        {
            graphPoint tPoint;
            int yCoord = e.Y;
            if (yCoord < 0) yCoord = 0;
            if (yCoord > chartControl.Size.Height - 1) yCoord = chartControl.Size.Height - 1;

            int xCoord = e.X;

            double yValue = chartControl.ChartAreas[0].AxisY.PixelPositionToValue(yCoord);
            double xValue = chartControl.ChartAreas[0].AxisX.PixelPositionToValue(xCoord);

            tPoint.X = Math.Round(xValue, 2);
            tPoint.Y = Math.Round(yValue, 2);

            return tPoint;
        }

        /// <summary>
        /// With no tracked point, it hit-tests, stores series 0 and the hit's point index, and
        /// returns false. Only on a later call does it return true, and only if curve dragging is
        /// on and the point index is not negative.
        /// </summary>
        private bool isDraggable(MouseEventArgs e)
        {
             if (seriesIndex == -1 || pointIndex == -1)
            {
                HitTestResult result;

                result = chartControl.HitTest(e.X, e.Y);
                seriesIndex = 0;
                pointIndex = result.PointIndex;
                return false;
            }

            if (!isCurveDraggable || pointIndex < 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Hit-tests again only to learn whether the point is the first one; isInitialPoint then
        /// pins it at X = 0 during a drag.
        /// </summary>
        private void setDragCursor(MouseEventArgs e)
        {
            HitTestResult result;
            result = chartControl.HitTest(e.X, e.Y);

            if (result.PointIndex == 0)
                isInitialPoint = true;
            else
                isInitialPoint = false;
            this.Cursor = Cursors.Cross;
        }

        /// <summary>
        /// Searches series 0 and 1 when no series is tracked, otherwise only the tracked one, and
        /// takes the first point within both tolerances. Example: X interval 10 and Y interval 5
        /// give deltas 0.5 and 0.25, so a cursor at (4.8, 20.1) matches a point at (5, 20). A match
        /// sets pointIndex, sets the series if none was tracked, and for draggable or editable
        /// curves sets the dwell state and the Cross cursor.
        /// </summary>
        private bool isSeriesPoint(graphPoint gpt)
        {
            float xDelta = (float) 0.07;
            float yDelta = (float) 0.07;
            double xPt = gpt.X;
            double yPt = gpt.Y;
            isDwellSegment = false;
            //Tolerance = X-axis interval / 20
            xDelta = (float)Math.Round((chartControl.ChartAreas[0].AxisX.LabelStyle.Interval / 20), 2);
            //Tolerance = Y-axis interval / 20
            yDelta = (float)Math.Round((chartControl.ChartAreas[0].AxisY.LabelStyle.Interval / 20), 2);

            int[] arrTab;
            

            if (seriesIndex == -1)
                arrTab = new int[] { 0, 1 };
            else
                arrTab = new int[] { seriesIndex };

            #region series value checking
            // An index outside the series list lands in the catch, and the method then returns
            // false.
            try
            {
                for (int seriesCount = 0; seriesCount < arrTab.Length; seriesCount++)
                {
                    if (chartControl.Series.Count < seriesCount)
                    {
                        break;
                    }

                    for (int pointCount = 0; pointCount < chartControl.Series[arrTab[seriesCount]].Points.Count; pointCount++)
                    {
                        double tst1, tst2;
                        double tst3, tst4;


                        tst1 = chartControl.Series[arrTab[seriesCount]].Points[pointCount].XValue;
                        tst2 = chartControl.Series[arrTab[seriesCount]].Points[pointCount].YValues[0];

                        tst3 = Math.Abs(Math.Round(tst1 - xPt, 2));
                        tst4 = Math.Abs(Math.Round(tst2 - yPt, 2));

                        if (tst3 < xDelta && tst4 < yDelta)                        
                        {

                            if (seriesIndex == -1)
                                seriesIndex = arrTab[seriesCount];

                            pointIndex = pointCount;
                            if (isCurveDraggable || isEditable)
                            {
                                isDwellCursor();
                                this.Cursor = Cursors.Cross;
                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
           {
                testMsg("Search beyond available values : "+ ex.Message);
            }

            #endregion
                return false;
           
        }

        private void testMsg(string str)
        {
        }

        /// <summary>
        /// Any click on the chart raises CleanGridErrors.
        /// </summary>
        private void multiformGraphClick(object sender, EventArgs e)
        {
            CleanGridErrors();
        }

        #endregion
    }
}
