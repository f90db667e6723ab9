/*
 * Draws a square chromaticity chart over three stacked layers: layoutCanvas at the back, then
 * ImageHolder, then graphAreaCanvas on top. Size, GraphMargin and GraphTextFontSize each trigger a
 * full redraw through DrawUserControl. The redraw clears both canvases, plots the fixed outline
 * table, adds tick marks and axes, and sizes the image to the plot area. A PresetName change
 * queues the drawing of the preset's red-green-blue triangle on the dispatcher and then raises
 * ChromaticityGraphLoaded. All drawing shares the pixel fields windowHeight/Width,
 * graphAreaHeight/Width, xAxisLenght and refrect, which the property callbacks and
 * MarkCoordinatePoints keep up to date.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using IXVEVO.DisplayCenter.Common.Struct;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ChromaticityGraph.xaml
    /// </summary>
    public partial class ChromaticityGraph : UserControl
    {
        #region Variable
        /// <summary>
        /// Full scale of both axes: a chart value of 0.9 maps to the right edge or to the top edge
        /// of the plot area.
        /// </summary>
        const double MaxX = 0.9;
        const double MaxY = 0.9;

        /// <summary>
        /// Pixel size of the whole square, set only through the private Height and Width setters.
        /// </summary>
        double windowHeight = 0;
        double windowWidth = 0;

        /// <summary>
        /// Plot area size, which is the window size minus GraphMargin; the margin sits only on the
        /// left and at the bottom.
        /// </summary>
        double graphAreaHeight = 0;
        double graphAreaWidth = 0;
        /// <summary>
        /// Pixel X of the last X tick, written by MarkCoordinatePoints and read afterwards by
        /// DrawXYCoordinates as the end of the X axis.
        /// </summary>
        double xAxisLenght = 0;

        /// <summary>
        /// Holds the reference rectangle from the latest DrawRefRect call;
        /// SetCIEBackgroundImageSize copies its size.
        /// </summary>
        Rectangle refrect;

        private const double SquareSide = 7.0;
        private const double DotDiameter = 3.0;
        private const double PointWidth = 1.0;
        #endregion

        #region Public Method
        public ChromaticityGraph()
        {
            // Nine intervals across the 0.9 scale give steps of 0.1; these properties have no
            // change callback, so setting them here draws nothing.
            NumberOfXIntervals = 9;
            NumberOfYIntervals = 9;

            InitializeComponent();
        }

        /// <summary>
        /// Private setter; OnSizeChanged writes it from Size, so the chart is always square.
        /// </summary>
        public double Height
        {
            get
            {
                return windowHeight;
            }
            private set
            {
                // Values below three margins are ignored, which keeps the previous size. Example:
                // margin 30 and value 300 pass, giving graphAreaHeight 270.
                if (value >= GraphMargin * 3)
                {
                    windowHeight = value;
                    graphAreaHeight = windowHeight - GraphMargin;
                    OnPropertyChanged("Height");
                }
            }
        }

        public double Width
        {
            get
            {
                return windowWidth;
            }
            private set
            {
                if (value >= GraphMargin * 3)
                {
                    windowWidth = value;
                    graphAreaWidth = windowWidth - GraphMargin;
                    OnPropertyChanged("Width");
                }
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged when the private Height or Width setters accept a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised after the preset triangle has been drawn on the dispatcher queue.
        /// </summary>
        public event EventHandler ChromaticityGraphLoaded;

        public string PresetName
        {
            get { return (string)GetValue(PresetNameProperty); }
            set { SetValue(PresetNameProperty, value); }
        }

        /// <summary>
        /// Each change of value queues a redraw of the triangle for the named preset.
        /// </summary>
        public static readonly DependencyProperty PresetNameProperty =
            DependencyProperty.Register("PresetName", typeof(string), typeof(ChromaticityGraph), new UIPropertyMetadata(OnPresetNameChanged));

        [System.ComponentModel.Category("ChromaticityGraph")]
        public double Size
        {
            get { return (double)GetValue(SizePropery); }
            // The three-margin check runs only when the value is set through this wrapper; a value
            // set directly with SetValue still reaches OnSizeChanged, where the Height and Width
            // setters apply the same check.
            set
            {
                if (value >= GraphMargin * 3)
                {
                    SetValue(SizePropery, value);
                }
            }
        }

        public static readonly DependencyProperty SizePropery =
            DependencyProperty.Register("Size", typeof(double), typeof(ChromaticityGraph), new UIPropertyMetadata(OnSizeChanged));

        [System.ComponentModel.Category("ChromaticityGraph")]
        public uint GraphMargin
        {
            get { return (uint)GetValue(GraphMarginProperty); }
            set { SetValue(GraphMarginProperty, value); }
        }

        /// <summary>
        /// No default value is given, so the margin starts at 0, and DrawUserControl draws nothing
        /// until it is positive.
        /// </summary>
        public static readonly DependencyProperty GraphMarginProperty =
            DependencyProperty.Register("GraphMargin", typeof(uint), typeof(ChromaticityGraph), new UIPropertyMetadata(OnGraphMarginChanged));

        [System.ComponentModel.Category("ChromaticityGraph")]
        public double GraphTextFontSize
        {
            get { return (double)GetValue(GraphTextFontSizeProperty); }
            set { SetValue(GraphTextFontSizeProperty, value); }
        }

        /// <summary>
        /// Starts at 0, which blocks DrawUserControl until a positive size is set.
        /// </summary>
        public static readonly DependencyProperty GraphTextFontSizeProperty =
            DependencyProperty.Register("GraphTextFontSize", typeof(double), typeof(ChromaticityGraph), new UIPropertyMetadata(OnGraphTextFontSizeChanged));

        [System.ComponentModel.Category("ChromaticityGraph")]
        public uint NumberOfXIntervals
        {
            get { return (uint)GetValue(NumberOfXIntervalsProperty); }
            set { SetValue(NumberOfXIntervalsProperty, value); }
        }

        public static readonly DependencyProperty NumberOfXIntervalsProperty =
            DependencyProperty.Register("NumberOfXIntervals", typeof(uint), typeof(ChromaticityGraph));

        [System.ComponentModel.Category("ChromaticityGraph")]
        public uint NumberOfYIntervals
        {
            get { return (uint)GetValue(NumberOfYIntervalsProperty); }
            set { SetValue(NumberOfYIntervalsProperty, value); }
        }

        public static readonly DependencyProperty NumberOfYIntervalsProperty =
            DependencyProperty.Register("NumberOfYIntervals", typeof(uint), typeof(ChromaticityGraph));

        /// <summary>
        /// CallerMemberName fills the name when it is omitted; Height and Width pass their names
        /// explicitly.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Outline of the chart in chart coordinates; the last entry repeats the first, so
        /// connecting the 64 entries in order gives 63 segments that close the shape.
        /// </summary>
        private readonly Primary[] points =
        {
            new Primary(){x=0.175596,y=0.005295},
            new Primary(){x=0.172787,y=0.0048},
            new Primary(){x=0.170806,y=0.005472},
            new Primary(){x=0.170085,y=0.005976},
            new Primary(){x=0.160343,y=0.014496},
            new Primary(){x=0.146958,y=0.026643},
            new Primary(){x=0.139149,y=0.035211},
            new Primary(){x=0.133536,y=0.042704},
            new Primary(){x=0.126688,y=0.053441},
            new Primary(){x=0.11583,y=0.073601},
            new Primary(){x=0.109616,y=0.086866},
            new Primary(){x=0.099146,y=0.112037},
            new Primary(){x=0.09131,y=0.132737},
            new Primary(){x=0.07813,y=0.170464},
            new Primary(){x=0.068717,y=0.200773},
            new Primary(){x=0.054675,y=0.254155},
            new Primary(){x=0.040763,y=0.317049},
            new Primary(){x=0.027497,y=0.387997},
            new Primary(){x=0.01627,y=0.463035},
            new Primary(){x=0.008169,y=0.538504},
            new Primary(){x=0.004876,y=0.587196},
            new Primary(){x=0.003983,y=0.610526},
            new Primary(){x=0.003859,y=0.654897},
            new Primary(){x=0.004646,y=0.67597},
            new Primary(){x=0.007988,y=0.715407},
            new Primary(){x=0.01387,y=0.750246},
            new Primary(){x=0.022244,y=0.779682},
            new Primary(){x=0.027273,y=0.792153},
            new Primary(){x=0.03282,y=0.802971},
            new Primary(){x=0.038851,y=0.812059},
            new Primary(){x=0.045327,y=0.81943},
            new Primary(){x=0.052175,y=0.8252},
            new Primary(){x=0.059323,y=0.82946},
            new Primary(){x=0.066713,y=0.832306},
            new Primary(){x=0.074299,y=0.833833},
            new Primary(){x=0.089937,y=0.833316},
            new Primary(){x=0.114155,y=0.826231},
            new Primary(){x=0.138695,y=0.814796},
            new Primary(){x=0.154714,y=0.805884},
            new Primary(){x=0.192865,y=0.781648},
            new Primary(){x=0.229607,y=0.754347},
            new Primary(){x=0.26576,y=0.724342},
            new Primary(){x=0.301588,y=0.692326},
            new Primary(){x=0.337346,y=0.658867},
            new Primary(){x=0.373083,y=0.62447},
            new Primary(){x=0.408717,y=0.589626},
            new Primary(){x=0.444043,y=0.554734},
            new Primary(){x=0.478755,y=0.520222},
            new Primary(){x=0.512467,y=0.486611},
            new Primary(){x=0.544767,y=0.454454},
            new Primary(){x=0.575132,y=0.424252},
            new Primary(){x=0.602914,y=0.396516},
            new Primary(){x=0.627018,y=0.37251},
            new Primary(){x=0.648215,y=0.351413},
            new Primary(){x=0.665746,y=0.334028},
            new Primary(){x=0.680061,y=0.319765},
            new Primary(){x=0.691487,y=0.308359},
            new Primary(){x=0.700589,y=0.299317},
            new Primary(){x=0.707901,y=0.292044},
            new Primary(){x=0.714015,y=0.285945},
            new Primary(){x=0.719017,y=0.280951},
            new Primary(){x=0.723016,y=0.276964},
            new Primary(){x=0.734674,y=0.265326},
            new Primary(){x=0.175596,y=0.005295},
        };

        /// <summary>
        /// Rebuilds the whole chart through DrawUserControl, using the current property values.
        /// </summary>
        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            DrawUserControl();
        }

        /// <summary>
        /// Every step depends on the pixel fields set by the Size and GraphMargin callbacks, so
        /// this runs again after each change to those properties.
        /// </summary>
        private void DrawUserControl()
        {
            // Skips all drawing until the margin and font size are positive and both sides hold at
            // least three margins. Example: margin 30 needs a size of at least 90.
            if (GraphMargin > 0 && GraphTextFontSize > 0 &&
                windowHeight >= GraphMargin * 3 && windowWidth >= GraphMargin * 3)
            {
                // Clearing graphAreaCanvas also removes a triangle drawn earlier by DrawTriangle;
                // it is drawn again at the end of this redraw when a preset name is set.
                graphAreaCanvas.Children.Clear();
                DrawRefRect(graphAreaCanvas);


                layoutCanvas.Children.Clear();
                DrawRefRect(layoutCanvas);

                // Order matters here: MarkCoordinatePoints sets xAxisLenght before
                // DrawXYCoordinates reads it, and DrawRefRect sets refrect before
                // SetCIEBackgroundImageSize reads it.
                DrawCIEOutLine();

                MarkCoordinatePoints();

                DrawXYCoordinates();

                SetCIEBackgroundImageSize();

                if (!string.IsNullOrEmpty(PresetName))
                {
                    DrawTriangle();
                }
            }
        }


        /// <summary>
        /// Adds a rectangle with a transparent stroke that covers the plot area, offset right by
        /// the margin, and keeps it in refrect.
        /// </summary>
        private void DrawRefRect(Canvas refCanvas)
        {
            // The size comes from the Height and Width shown in this class, that is, the window
            // size minus the margin.
            refrect = new Rectangle
            {
                Stroke = new SolidColorBrush(Colors.Transparent),
                Height = Height - GraphMargin,
                Width = Width - GraphMargin
            };
            Canvas.SetLeft(refrect, GraphMargin);
            Canvas.SetTop(refrect, 0);
            refCanvas.Children.Add(refrect);

        }

        /// <summary>
        /// Connects each table entry to the next one, converting both points to pixels through
        /// DrawLineOnGraph.
        /// </summary>
        private void DrawCIEOutLine()
        {
            // FindResource throws if the key cannot be found; "as" gives null if the resource is
            // not a Style.
            Style style = FindResource("TransparentGraphLineStyle") as Style;

            for (var i = 0; i < points.Length - 1; i++)
            {

                DrawLineOnGraph(points[i].x, points[i].y,
                    points[i + 1].x, points[i + 1].y, style);
            }
        }

        /// <summary>
        /// Draws the X axis along the bottom of the plot area and the Y axis at x = GraphMargin,
        /// both on the top canvas.
        /// </summary>
        private void DrawXYCoordinates()
        {
            Style style = FindResource("GraphLineStyle") as Style;

            DrawLine(GraphMargin, graphAreaHeight, xAxisLenght, graphAreaHeight, style);
            DrawLine(GraphMargin, 0, GraphMargin, graphAreaHeight, style);

            // This diagonal line goes on layoutCanvas, which sits behind ImageHolder in the Grid,
            // so the image is drawn over it.
            DrawLineBelowImage(GraphMargin, 0, xAxisLenght, graphAreaHeight, style);
        }

        /// <summary>
        /// Draws 2-pixel ticks: downward below the X axis and leftward from the Y axis.
        /// </summary>
        private void MarkCoordinatePoints()
        {
            Style styleGraphLine = FindResource("GraphLineStyle") as Style;


            // Both axes use the larger interval count as their divisor, so the tick spacing is the
            // same in both directions.
            uint maxGraphSize = NumberOfXIntervals >= NumberOfYIntervals ? NumberOfXIntervals : NumberOfYIntervals;
            for (var i = 1; i <= NumberOfXIntervals; i++)
            {
                // Example: margin 30, plot width 270 and 9 intervals give ticks at 60, 90 and so
                // on up to 300. The last value is kept for the X axis even if that tick is not
                // drawn; with zero intervals the field keeps its previous value.
                xAxisLenght = GraphMargin + graphAreaWidth * i / maxGraphSize;
                var y = graphAreaHeight + 2;
                // A tick that would fall right of the window is skipped. With the default 9
                // intervals the last tick lands exactly on the window width and is still drawn.
                if (xAxisLenght <= windowWidth)
                {
                    DrawLine(xAxisLenght, graphAreaHeight, xAxisLenght, y, styleGraphLine);
                }
            }

            for (var i = 1; i <= NumberOfYIntervals; i++)
            {
                // Measured up from the bottom. Example: height 270, i = 3, 9 intervals gives 180,
                // which is the same pixel GetPixelPointY gives for 0.3.
                var y = graphAreaHeight - graphAreaHeight * i / maxGraphSize;
                var x = GraphMargin - 2;
                if (y >= 0)
                {
                    DrawLine(GraphMargin, y, x, y, styleGraphLine);
                }
            }
        }

        /// <summary>
        /// Places "0.i" labels under the X ticks, using the same spacing and window check as
        /// MarkCoordinatePoints.
        /// </summary>
        private void AddXCoordinatePointLabels()
        {
            Style style = FindResource("DeltaEGraphAxisTextStyle") as Style;

            var maxGraphSize = NumberOfXIntervals >= NumberOfYIntervals ? NumberOfXIntervals : NumberOfYIntervals;
            // Falls back to a font size of 6 when GraphTextFontSize is not positive.
            var graphFontSize = GraphTextFontSize > 0 ? GraphTextFontSize : 6;
            for (var i = 1; i <= NumberOfXIntervals; i++)
            {
                var x = GraphMargin + graphAreaWidth * i / maxGraphSize;
                var y = graphAreaHeight + 2;
                if (x <= windowWidth)
                {
                    var label = new TextBlock
                    {
                        Text = string.Format("0.{0}", i),
                        FontSize = graphFontSize,
                        Style = style
                    };

                    // The shift uses integer division of the character count, so "0.5" moves left
                    // by 1 pixel.
                    Canvas.SetLeft(label, x - (label.Text.Length / 2));
                    Canvas.SetTop(label, y + 3);
                    graphAreaCanvas.Children.Add(label);


                }
            }
        }

        /// <summary>
        /// Places "0.i" labels to the left of the Y ticks, using the same spacing as
        /// MarkCoordinatePoints.
        /// </summary>
        private void AddYCoordinatePointLabels()
        {
            Style style = FindResource("CIEGraphAxisTextStyle") as Style;
            var maxGraphSize = NumberOfXIntervals >= NumberOfYIntervals ? NumberOfXIntervals : NumberOfYIntervals;
            var graphFontSize = GraphTextFontSize > 0 ? GraphTextFontSize : 6;

            for (var i = 1; i <= NumberOfYIntervals; i++)
            {
                var y = graphAreaHeight - graphAreaHeight * i / maxGraphSize;
                if (y >= 0)
                {
                    var label = new TextBlock
                    {
                        Text = string.Format("0.{0}", i),
                        FontSize = graphFontSize,
                        Style = style
                    };

                    // Estimates the label width as characters times font size. Example: "0.5" at
                    // font size 10 starts 30 pixels left of the axis.
                    double xPoint = GraphMargin - (label.Text.Length * graphFontSize);
                    Canvas.SetLeft(label, xPoint);
                    // Moves the label up by half a font size so that its text lines up with the
                    // tick.
                    Canvas.SetTop(label, y - graphFontSize / 2);
                    graphAreaCanvas.Children.Add(label);


                }
            }
        }

        /// <summary>
        /// Gives the image the size and left offset of the reference rectangle, so that it covers
        /// the same area the lines are plotted on.
        /// </summary>
        private void SetCIEBackgroundImageSize()
        {
            ImageHolder.Width = refrect.Width;
            ImageHolder.Height = refrect.Height;

            ImageHolder.Margin = new Thickness(GraphMargin, 0, 0, 0);
        }

        /// <summary>
        /// Copies Size into both the Height and the Width setters, then redraws; a value they
        /// reject leaves the old size in place.
        /// </summary>
        private static void OnSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            ChromaticityGraph graph = obj as ChromaticityGraph;
            if (graph != null)
            {
                // Both setters test against the margin in force when they run.
                graph.Height = (double)eventArg.NewValue;
                graph.Width = (double)eventArg.NewValue;
                graph.DrawUserControl();
            }
        }

        /// <summary>
        /// Recomputes the plot area from the current window size and the new margin. A larger
        /// margin is not checked here, but DrawUserControl applies the three-margin check again.
        /// </summary>
        private static void OnGraphMarginChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            ChromaticityGraph graph = obj as ChromaticityGraph;
            if (graph != null)
            {
                graph.graphAreaHeight = graph.Height - (UInt32)eventArg.NewValue;
                graph.graphAreaWidth = graph.Width - (UInt32)eventArg.NewValue;

                graph.DrawUserControl();
            }
        }

        /// <summary>
        /// Only triggers a redraw; the font size itself matters to the guard in DrawUserControl.
        /// </summary>
        private static void OnGraphTextFontSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            ChromaticityGraph graph = obj as ChromaticityGraph;
            if (graph != null)
            {
                graph.DrawUserControl();
            }
        }

        /// <summary>
        /// Uses a pattern match, so only a ChromaticityGraph instance triggers the update.
        /// </summary>
        private static void OnPresetNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            if (obj is ChromaticityGraph graph)
            {
                graph.UpdateChromaticityGraph();
            }
        }

        private void UpdateChromaticityGraph()
        {
            // The triangle is drawn later on the UI thread, after this property callback has
            // returned, and the event is raised only if DrawTriangle returns without throwing.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                DrawTriangle();
                ChromaticityGraphLoaded?.Invoke(this, EventArgs.Empty);
            }));
        }

        /// <summary>
        /// Looks up the preset's three primaries, clamps each one into the chart range, and draws
        /// the lines red to green, green to blue and blue back to red to close the triangle.
        /// </summary>
        private void DrawTriangle()
        {
            // Uses PresetName as it is when the queued action runs, not when the change occurred.
            ReportPresetConstants reportPreseConst = new ReportPresetConstants();
            ReportDataConstants reportConst = reportPreseConst.GetPresetConstants(PresetName);

            Primary primaryRedXY = new Primary()
            {
                x = reportConst.RedX,
                y = reportConst.RedY
            };

            Primary primaryGreenXY = new Primary()
            {
                x = reportConst.GreenX,
                y = reportConst.GreenY
            };

            Primary primaryBlueXY = new Primary()
            {
                x = reportConst.BlueX,
                y = reportConst.BlueY
            };

            // Like the other styles, this one must be found among the control's resources, or
            // FindResource throws.
            Style style = FindResource("ReportCIETriangleStyle") as Style;

            // Each primary is clamped just before the line that starts from it is drawn.
            primaryRedXY = SetXYValuesInValidRange(primaryRedXY);
            DrawLineOnGraph(primaryRedXY.x, primaryRedXY.y, primaryGreenXY.x, primaryGreenXY.y, style);

            primaryGreenXY = SetXYValuesInValidRange(primaryGreenXY);
            DrawLineOnGraph(primaryGreenXY.x, primaryGreenXY.y, primaryBlueXY.x, primaryBlueXY.y, style);

            primaryBlueXY = SetXYValuesInValidRange(primaryBlueXY);
            DrawLineOnGraph(primaryBlueXY.x, primaryBlueXY.y, primaryRedXY.x, primaryRedXY.y, style);
        }

        /// <summary>
        /// Clamps both coordinates into the range 0 to 0.9. Example: (-0.02, 0.95) becomes (0,
        /// 0.9). NaN fails both comparisons and passes through unchanged; the caller uses the
        /// returned value.
        /// </summary>
        private static Primary SetXYValuesInValidRange(Primary point)
        {
            point.x = (point.x < 0) ? 0 : point.x;
            point.x = (point.x > MaxX) ? MaxX : point.x;

            point.y = (point.y < 0) ? 0 : point.y;
            point.y = (point.y > MaxY) ? MaxY : point.y;

            return point;

        }

        /// <summary>
        /// Maps 0 to 0.9 onto the margin through margin + graphAreaWidth. Example: margin 30, width
        /// 270, x = 0.3 gives 120.
        /// </summary>
        private double GetPixelPointX(double x)
        {
            double tempXPoint = (x / MaxX) * graphAreaWidth;
            return GraphMargin + tempXPoint;
        }

        /// <summary>
        /// The Y value is inverted because canvas Y grows downward: 0 maps to the bottom of the
        /// plot area and 0.9 to the top, with no top margin.
        /// </summary>
        private double GetPixelPointY(double y)
        {
            double tempYPoint = (y / MaxY) * graphAreaHeight;
            return graphAreaHeight - tempYPoint;
        }

        /// <summary>
        /// All lines drawn here go on the top canvas, above the image.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2, Style style)
        {
            Line xAxisLine = new Line
            {
                X1 = x1,
                Y1 = y1,
                X2 = x2,
                Y2 = y2,
                Style = style
            };
            graphAreaCanvas.Children.Add(xAxisLine);
        }

        /// <summary>
        /// Same as DrawLine, but puts the line on the back canvas, behind the image.
        /// </summary>
        private void DrawLineBelowImage(double x1, double y1, double x2, double y2, Style style)
        {
            Line xAxisLine = new Line
            {
                X1 = x1,
                Y1 = y1,
                X2 = x2,
                Y2 = y2,
                Style = style
            };
            layoutCanvas.Children.Add(xAxisLine);
        }

        /// <summary>
        /// Converts chart coordinates to pixels at the current plot size; lines drawn this way do
        /// not move when the chart is later resized.
        /// </summary>
        private void DrawLineOnGraph(double x1, double y1, double x2, double y2, Style style)
        {
            double xPoint1 = GetPixelPointX(x1);
            double yPoint1 = GetPixelPointY(y1);

            double xPoint2 = GetPixelPointX(x2);
            double yPoint2 = GetPixelPointY(y2);

            DrawLine(xPoint1, yPoint1, xPoint2, yPoint2, style);
        }
        #endregion
    }
}
