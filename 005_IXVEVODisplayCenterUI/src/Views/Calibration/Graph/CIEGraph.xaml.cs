/*
 * Draws a square xy chart on graphAreaCanvas in two passes that share the canvas and the cached
 * sizes. Setting Size, GraphMargin or GraphTextFontSize runs DrawUserControl, which clears the
 * canvas and rebuilds the static parts: a transparent reference rectangle, the closed outline from
 * the points table, tick marks, axes, tick labels and the background image bounds. Setting
 * ValidationData queues UpdateCIEGraph on the dispatcher, which adds the primaries triangle,
 * target squares and measured dots to a freshly drawn chart and then raises CIEGraphLoaded.
 * Chart values from 0 to 0.9 on both axes map into the area right of and above the margin through
 * GetPixelPointX and GetPixelPointY. The static pass clears the canvas, so plotted results
 * disappear whenever it runs again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Graph
{
    public partial class CIEGraph : UserControl, INotifyPropertyChanged
    {
        #region Public_Properties

        // Max x and y values in CIE graph.
        private const double MaxX = 0.9;
        /// <summary>
        /// Upper bound of both axes. SetXYValuesInValidRange clamps to it and the pixel helpers
        /// divide by it, so a value of 0.9 lands on the far edge of the plot area.
        /// </summary>
        private const double MaxY = 0.9;
        // Squares and Circles size(pixels values).
        private const double SquareSide = 7;
        /// <summary>
        /// A dot is centred on its point by shifting it by half this diameter.
        /// </summary>
        private const double DotDiameter = 3;
        /// <summary>
        /// Stroke thickness of each target square's outline.
        /// </summary>
        private const double PointWidth = 1;
        // Height properties
        private double windowHeight, windowWidth;
        /// <summary>
        /// Plot area extents in pixels: the window size minus GraphMargin. The plot starts
        /// GraphMargin from the left and ends GraphMargin above the bottom. These are recomputed by
        /// the Height/Width setters and by OnGraphMarginChanged.
        /// </summary>
        private double graphAreaHeight, graphAreaWidth;

        /// <summary>
        /// Right end of the x-axis. MarkCoordinatePoints sets it to its last tick position and
        /// DrawXYCoordinates reads it, so the ticks must be drawn first. Example: Size 300, margin
        /// 30, 6 X intervals and 9 Y intervals leave it at 30 + 270*6/9 = 210.
        /// </summary>
        private double xAxisLenght;

        /// <summary>
        /// Registered without a default, so the value starts null. Its callback redraws the axes
        /// and outline, then plots the results.
        /// </summary>
        public static readonly DependencyProperty ValidationDataPropery =
            DependencyProperty.Register("ValidationData", typeof(List<IXVEVO.DisplayCenter.Common.Struct.ValidationData>),
            typeof(CIEGraph), new UIPropertyMetadata(OnValidationDataChanged));
        [Category("CIEGraph")]
        public List<IXVEVO.DisplayCenter.Common.Struct.ValidationData> ValidationData
        {
            get
            {
                return (List<IXVEVO.DisplayCenter.Common.Struct.ValidationData>)GetValue(ValidationDataPropery);
            }
            set
            {
                SetValue(ValidationDataPropery, value);
            }
        }
        /// <summary>
        /// Hides the inherited FrameworkElement.Height. Reads through a CIEGraph reference get the
        /// cached window size, while layout still uses the base property. The private setter
        /// silently ignores values below three margins and keeps the previous size.
        /// </summary>
        public double Height
        {
            get
            {
                return windowHeight;
            }
            private set
            {
                if (value >= (GraphMargin * 3))
                {
                    windowHeight = value;
                    // Keeps the plot height in step with the window; the x-axis is drawn at this y
                    // pixel.
                    graphAreaHeight = windowHeight - this.GraphMargin;
                    OnPropertyChanged("Height");
                }
            }
        }
        /// <summary>
        /// Mirrors Height for the horizontal extent and applies the same three-margin rule.
        /// </summary>
        public double Width
        {
            get
            {
                return windowWidth;
            }
            private set
            {
                if (value >= (GraphMargin * 3))
                {
                    windowWidth = value;
                    graphAreaWidth = windowWidth - this.GraphMargin;
                    OnPropertyChanged("Width");
                }
            }
        }
        /// <summary>
        /// Single side length for the chart. Its callback copies the value into both Height and
        /// Width and redraws, so the chart is always square.
        /// </summary>
        public static readonly DependencyProperty SizePropery =
            DependencyProperty.Register("Size", typeof(double), typeof(CIEGraph),
            new UIPropertyMetadata(OnSizeChanged));
        [Category("CIEGraph")]
        public double Size
        {
            get
            {
                return (double)GetValue(SizePropery);
            }
            set
            {
                // This check guards only the CLR setter. Values set through bindings or SetValue
                // reach OnSizeChanged directly, where the private Height/Width setters apply the
                // same rule.
                if (value >= (GraphMargin * 3))
                {
                    SetValue(SizePropery, value);
                }
            }
        }

        /// <summary>
        /// Like the other registered value-type properties without a default, GraphMargin starts at
        /// 0. DrawUserControl draws nothing until it is positive.
        /// </summary>
        public static readonly DependencyProperty GraphMarginProperty =
            DependencyProperty.Register("GraphMargin", typeof(uint), typeof(CIEGraph),
            new UIPropertyMetadata(OnGraphMarginChanged));
        [Category("CIEGraph")]
        public uint GraphMargin
        {
            get
            {
                return (uint)GetValue(GraphMarginProperty);
            }
            set
            {
                SetValue(GraphMarginProperty, value);
            }
        }

        /// <summary>
        /// Font size for the tick labels; a change redraws the static pass.
        /// </summary>
        public static readonly DependencyProperty GraphTextFontSizeProperty =
            DependencyProperty.Register("GraphTextFontSize", typeof(double), typeof(CIEGraph),
            new UIPropertyMetadata(OnGraphTextFontSizeChanged));
        [Category("CIEGraph")]
        public double GraphTextFontSize
        {
            get
            {
                return (double)GetValue(GraphTextFontSizeProperty);
            }
            set
            {
                SetValue(GraphTextFontSizeProperty, value);
            }
        }

        /// <summary>
        /// The tick counts have no change callback, so a new value takes effect only on the next
        /// DrawUserControl call.
        /// </summary>
        public static readonly DependencyProperty NumberOfXIntervalsProperty =
            DependencyProperty.Register("NumberOfXIntervals", typeof(uint), typeof(CIEGraph));
        [Category("CIEGraph")]
        public uint NumberOfXIntervals
        {
            get
            {
                return (uint)GetValue(NumberOfXIntervalsProperty);
            }
            set
            {
                SetValue(NumberOfXIntervalsProperty, value);
            }
        }

        public static readonly DependencyProperty NumberOfYIntervalsProperty =
            DependencyProperty.Register("NumberOfYIntervals", typeof(uint), typeof(CIEGraph));
        [Category("CIEGraph")]
        public uint NumberOfYIntervals
        {
            get
            {
                return (uint)GetValue(NumberOfYIntervalsProperty);
            }
            set
            {
                SetValue(NumberOfYIntervalsProperty, value);
            }
        }

        /// <summary>
        /// Within this class, raised only by OnPropertyChanged from the private Height/Width
        /// setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on the dispatcher at the end of each plotting pass, whether or not the triangle
        /// was drawn.
        /// </summary>
        public event EventHandler CIEGraphLoaded;

        // Rectange to get refrence of graph area.
        private Rectangle refrect;


        /// <summary>
        /// Closed outline traced by DrawCIEOutLine in array order. The final entry repeats the
        /// first, so the last segment returns to the start. All entries lie inside the 0 to 0.9
        /// chart range.
        /// </summary>
        readonly IXVEVO.DisplayCenter.Common.Struct.Primary[] points = new IXVEVO.DisplayCenter.Common.Struct.Primary[]
        {
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.175596,
                y = 0.005295
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.172787,
                y = 0.0048
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.170806,
                y = 0.005472
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.170085,
                y = 0.005976
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.160343,
                y = 0.014496
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.146958,
                y = 0.026643
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.139149,
                y = 0.035211
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.133536,
                y = 0.042704
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.126688,
                y = 0.053441
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.11583,
                y = 0.073601
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.109616,
                y = 0.086866
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.099146,
                y = 0.112037
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.09131,
                y = 0.132737
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.07813,
                y = 0.170464
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.068717,
                y = 0.200773
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.054675,
                y = 0.254155
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.040763,
                y = 0.317049
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.027497,
                y = 0.387997
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.01627,
                y = 0.463035
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.008169,
                y = 0.538504
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
              x = 0.004876,
              y = 0.587196
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.003983,
                y = 0.610526
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.003859,
                y = 0.654897
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.004646,
                y = 0.67597
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.007988,
                y = 0.715407
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.01387,
                y = 0.750246
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.022244,
                y = 0.779682
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.027273,
                y = 0.792153
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.03282,
                y = 0.802971
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.038851,
                y = 0.812059
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.045327,
                y = 0.81943
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.052175,
                y = 0.8252
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.059323,
                y = 0.82946
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.066713,
                y = 0.832306
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.074299,
                y = 0.833833
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.089937,
                y = 0.833316
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.114155,
                y = 0.826231
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.138695,
                y = 0.814796
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.154714,
                y = 0.805884
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.192865,
                y = 0.781648
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.229607,
                y = 0.754347
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.26576,
                y = 0.724342
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.301588,
                y = 0.692326
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.337346,
                y = 0.658867
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.373083,
                y = 0.62447
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.408717,
                y = 0.589626
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.444043,
                y = 0.554734
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.478755,
                y = 0.520222
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.512467,
                y = 0.486611
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.544767,
                y = 0.454454
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.575132,
                y = 0.424252
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.602914,
                y = 0.396516
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.627018,
                y = 0.37251
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.648215,
                y = 0.351413
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.665746,
                y = 0.334028
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.680061,
                y = 0.319765
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.691487,
                y = 0.308359
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.700589,
                y = 0.299317
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.707901,
                y = 0.292044
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.714015,
                y = 0.285945
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.719017,
                y = 0.280951
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.723016,
                y = 0.276964
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.734674,
                y = 0.265326
            },
            new IXVEVO.DisplayCenter.Common.Struct.Primary
            {
                x = 0.175596,
                y = 0.005295
            },
        };
        #endregion //Public_Properties
        #region Constructor

        /// <summary>
        /// Set before InitializeComponent. With nine intervals over the 0.9 range, each tick stands
        /// for 0.1 of a chart unit.
        /// </summary>
        public CIEGraph()
        {
            NumberOfXIntervals = 9;
            NumberOfYIntervals = 9;
            InitializeComponent();
        }

        #endregion // Constructor
        #region Events
        /// <summary>
        /// If the new value is under three margins, the private setters keep the old sizes, but the
        /// redraw still runs with them.
        /// </summary>
        private static void OnSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            CIEGraph Graph = obj as CIEGraph;
            if (Graph != null)
            {
                Graph.Height = (double)eventArg.NewValue;
                Graph.Width = (double)eventArg.NewValue;
                Graph.DrawUserControl();
            }
        }

        /// <summary>
        /// Recomputes the plot extents from the cached window size and the new margin. Before Size
        /// is set the window size is 0, so the extents go negative; DrawUserControl's three-margin
        /// check then skips drawing.
        /// </summary>
        private static void OnGraphMarginChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            CIEGraph Graph = obj as CIEGraph;
            if (Graph != null)
            {
                Graph.graphAreaHeight = Graph.Height - (uint)eventArg.NewValue;
                Graph.graphAreaWidth = Graph.Width - (uint)eventArg.NewValue;
                Graph.DrawUserControl();
            }
        }

        private static void OnGraphTextFontSizeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            CIEGraph Graph = obj as CIEGraph;
            Graph?.DrawUserControl();
        }
        /// <summary>
        /// Plots through UpdateCIEGraph in place of the earlier plot.
        /// </summary>
        private static void OnValidationDataChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArg)
        {
            CIEGraph Graph = obj as CIEGraph;
            Graph?.UpdateCIEGraph();
        }

        private void UpdateCIEGraph()
        {
            // BeginInvoke queues the plotting at normal priority, so the property setter returns
            // before anything is drawn.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                graphAreaCanvas.Children.Clear();
                DrawUserControl();
                DrawTriangle();
                DrawSquares();
                DrawDots();
                CIEGraphLoaded?.Invoke(this, EventArgs.Empty);
            }));
        }

        /// <summary>
        /// Joins the measured points of the entries named exactly "Red 100", "Green 100" and "Blue
        /// 100", using a case-sensitive invariant comparison. If any of the three has x and y both
        /// 0, nothing is drawn.
        /// </summary>
        private void DrawTriangle()
        {
            var red = ValidationData.FirstOrDefault(e => e.Name.Equals("Red 100", StringComparison.InvariantCulture)).Actual;
            var green = ValidationData.FirstOrDefault(e => e.Name.Equals("Green 100", StringComparison.InvariantCulture)).Actual;
            var blue = ValidationData.FirstOrDefault(e => e.Name.Equals("Blue 100", StringComparison.InvariantCulture)).Actual;
            if ((red.x == 0 && red.y == 0) || (green.x == 0 && green.y == 0) || (blue.x == 0 && blue.y == 0))
            {
                return;
            }
            // FindResource throws if no resource with this key is in scope, so the style must be
            // defined where the control can reach it.
            var style = this.FindResource("CIETriangleStyle") as Style;
            red = SetXYValuesInValidRange(red);
            DrawLineOnGraph(red.x, red.y, green.x, green.y, style);
            green = SetXYValuesInValidRange(green);
            DrawLineOnGraph(green.x, green.y, blue.x, blue.y, style);
            blue = SetXYValuesInValidRange(blue);
            DrawLineOnGraph(blue.x, blue.y, red.x, red.y, style);
        }

        /// <summary>
        /// Draws one hollow square at the target of each entry except "White 100" and "Black", so
        /// the three primaries get squares too. Targets are clamped to 0 to 0.9 first, so an
        /// out-of-range target is drawn on the border.
        /// </summary>
        private void DrawSquares()
        {
            ValidationData.ForEach((data) =>
            {
                if (data.Name.Equals("White 100", StringComparison.InvariantCulture) ||
                data.Name.Equals("Black", StringComparison.InvariantCulture))
                {
                    return;
                }
                data.Target = SetXYValuesInValidRange(data.Target);
                DrawSquareOnGraph(data.Target.x, data.Target.y);
            });
        }

        /// <summary>
        /// Draws a dot at each measured point. It skips the primaries, which appear as triangle
        /// corners, as well as white and black.
        /// </summary>
        private void DrawDots()
        {
            ValidationData.ForEach((data) =>
            {
                if (data.Name.Equals("Red 100", StringComparison.InvariantCulture) ||
                data.Name.Equals("Green 100", StringComparison.InvariantCulture) ||
                data.Name.Equals("Blue 100", StringComparison.InvariantCulture) ||
                data.Name.Equals("White 100", StringComparison.InvariantCulture) ||
                data.Name.Equals("Black", StringComparison.InvariantCulture))
                {
                    return;
                }
                data.Actual = SetXYValuesInValidRange(data.Actual);
                DrawDotsOnGraph(data.Actual.x, data.Actual.y);
            });
        }

        /// <summary>
        /// Clamps each coordinate separately into 0 to MaxX/MaxY and returns the result; callers
        /// assign it back. Example: (-0.02, 0.95) becomes (0, 0.9).
        /// </summary>
        private static IXVEVO.DisplayCenter.Common.Struct.Primary SetXYValuesInValidRange(IXVEVO.DisplayCenter.Common.Struct.Primary point)
        {
            point.x = point.x < 0 ? 0 : point.x;
            point.x = point.x > MaxX ? MaxX : point.x;
            point.y = point.y < 0 ? 0 : point.y;
            point.y = point.y > MaxY ? MaxY : point.y;
            return point;
        }

        /// <summary>
        /// CallerMemberName supplies the calling member's name when none is passed; the size
        /// setters pass theirs explicitly.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Redraws the static parts with the current properties; it does not replot the validation
        /// data.
        /// </summary>
        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            DrawUserControl();
        }

        #endregion
        #region Draw_User_Control

        #region Draw_User_Control_Main

        /// <summary>
        /// Static pass. It draws only when the margin and font size are positive and both cached
        /// sizes are at least three margins; for example, margin 30 needs a size of 90 or more.
        /// Clearing the canvas also removes plotted results, which return only when ValidationData
        /// changes.
        /// </summary>
        private void DrawUserControl()
        {
            if (GraphMargin > 0 && GraphTextFontSize > 0
                 && (windowHeight >= (GraphMargin * 3))
                 && (windowWidth >= (GraphMargin * 3)))
            {
                graphAreaCanvas.Children.Clear();

                DrawRefRect();
                DrawCIEOutLine();
                // Must come before DrawXYCoordinates, which reads the xAxisLenght this call leaves
                // behind.
                MarkCoordinatePoints();
                DrawXYCoordinates();
                AddXCoordinatePointLabels();
                AddYCoordinatePointLabels();
                // Relies on the refrect created by DrawRefRect above.
                SetCIEBackgroundImageSize();
            }
        }

        /// <summary>
        /// Invisible rectangle covering the plot area. It starts at x = GraphMargin, y = 0 and is
        /// the window size minus the margin in each direction. SetCIEBackgroundImageSize copies its
        /// size to the image.
        /// </summary>
        private void DrawRefRect()
        {
            refrect = new Rectangle()
            {
                Stroke = new SolidColorBrush(Colors.Transparent),
                Height = (Height - GraphMargin),
                Width = (Width - GraphMargin),
            };

            Canvas.SetLeft(refrect, GraphMargin);
            Canvas.SetTop(refrect, 0);
            graphAreaCanvas.Children.Add(refrect);
        }

        /// <summary>
        /// Joins each point to the next, giving points.Length - 1 segments; the repeated first
        /// point closes the shape.
        /// </summary>
        private void DrawCIEOutLine()
        {
            var style = this.FindResource("TransparentGraphLineStyle") as Style;
            for (int i = 0; i < points.Length - 1; i++)
            {
                DrawLineOnGraph(points[i].x, points[i].y, points[i + 1].x, points[i + 1].y, style);
            }
        }

        #endregion  // Draw_User_Control_Main
        #region Draw_X_Y_Coordinates

        /// <summary>
        /// Both axes meet at (GraphMargin, graphAreaHeight). The y-axis reaches the top of the
        /// canvas, and the x-axis stops at the last tick position.
        /// </summary>
        private void DrawXYCoordinates()
        {
            // Get Style.
            var style = this.FindResource("GraphLineStyle") as Style;
            // Paint X-Axis
            DrawLine(GraphMargin, graphAreaHeight, xAxisLenght, graphAreaHeight, style);
            // Paint Y-Axis
            DrawLine(GraphMargin, 0, GraphMargin, graphAreaHeight, style);

        }

        /// <summary>
        /// Draws the short tick marks on both axes and, as a side effect, sets xAxisLenght.
        /// </summary>
        private void MarkCoordinatePoints()
        {
            // Get Style.
            var style = this.FindResource("GraphLineStyle") as Style;

            // Both axes divide by the larger of the two counts, so the tick spacing is the same on
            // each axis even when the counts differ.
            uint NumberOfIntervals = (NumberOfXIntervals >= NumberOfYIntervals) ?
                                    NumberOfXIntervals : NumberOfYIntervals;


            // Make points for X-Axis
            for (int i = 1; i <= NumberOfXIntervals; i++)
            {
                // Tick i sits at GraphMargin + graphAreaWidth*i/N. With Size 300, margin 30 and N
                // = 9 that is 30 + 30i, so tick 9 lands at 300, equal to windowWidth, and still
                // passes the check. Ticks match data values of i*0.1 only when N is 9, because
                // data maps through MaxX.
                xAxisLenght = GraphMargin + ((graphAreaWidth * i) / NumberOfIntervals);
                // X ticks hang 2 px below the x-axis.
                double lineHightLength = graphAreaHeight + 2;

                if (xAxisLenght <= windowWidth)
                {
                    //drawing a vertical line
                    DrawLine(xAxisLenght, graphAreaHeight, xAxisLenght, lineHightLength, style);
                }
            }
            // Make points for Y-Axis
            for (int i = 1; i <= NumberOfYIntervals; i++)
            {
                // Measured up from the x-axis: i = 9 of 9 gives 0, the top edge of the canvas.
                double yCoordinate = graphAreaHeight - ((graphAreaHeight * i) / NumberOfIntervals);
                // Y ticks stick out 2 px to the left of the y-axis.
                double lineWidthLength = GraphMargin - 2;

                if (yCoordinate >= 0)
                {
                    //drawing a horizontal line
                    DrawLine(GraphMargin, yCoordinate, lineWidthLength, yCoordinate, style);
                }
            }
        }

        /// <summary>
        /// Labels sit 5 px below the x-axis: the 2 px tick end plus 3. Their text is built from the
        /// tick number i ("0.1", "0.2" and so on), not from the mapped value.
        /// </summary>
        private void AddXCoordinatePointLabels()
        {
            // Get Style.
            var style = this.FindResource("DeltaEGraphAxisTextStyle") as Style;

            uint NumberOfIntervals = (NumberOfXIntervals >= NumberOfYIntervals) ?
                                    NumberOfXIntervals : NumberOfYIntervals;

            var fontsize = GraphTextFontSize > 0 ? GraphTextFontSize : 6;

            for (int i = 1; i <= NumberOfXIntervals; i++)
            {
                double xCoordinate = GraphMargin + (graphAreaWidth * i) / NumberOfIntervals;
                double yCoordinate = graphAreaHeight + 2;

                if (xCoordinate <= windowWidth)
                {
                    TextBlock minorTitle = new TextBlock()
                    {
                        Text = string.Format("0.{0}", i),
                        FontSize = fontsize,
                        Style = style
                    };

                    // Length / 2 is integer division: "0.1" has length 3, so the label moves 1 px
                    // left of the tick.
                    Canvas.SetLeft(minorTitle, xCoordinate - minorTitle.Text.Length / 2);
                    Canvas.SetTop(minorTitle, yCoordinate + 3);
                    graphAreaCanvas.Children.Add(minorTitle);
                }
            }
        }

        private void AddYCoordinatePointLabels()
        {
            // Get Style.
            var style = this.FindResource("DeltaEGraphAxisTextStyle") as Style;

            uint NumberOfIntervals = (NumberOfXIntervals >= NumberOfYIntervals) ?
                                    NumberOfXIntervals : NumberOfYIntervals;

            var fontsize = GraphTextFontSize > 0 ? GraphTextFontSize : 6;


            for (int i = 1; i <= NumberOfYIntervals; i++)
            {
                double yCoordinate = graphAreaHeight - (graphAreaHeight * i) / NumberOfIntervals;

                if (yCoordinate >= 0)
                {
                    TextBlock minorTitle = new TextBlock()
                    {
                        Text = string.Format("0.{0}", i),
                        FontSize = fontsize,
                        Style = style
                    };
                    // Right-aligns by assuming one font size of width per character. With font 10,
                    // "0.1" is placed at GraphMargin - 30.
                    double xCoordinate = GraphMargin - (minorTitle.Text.Length * fontsize);
                    Canvas.SetLeft(minorTitle, xCoordinate);
                    // Raises the text by half the font size so it sits level with the tick.
                    Canvas.SetTop(minorTitle, yCoordinate - (fontsize / 2));
                    graphAreaCanvas.Children.Add(minorTitle);
                }
            }
        }
        /// <summary>
        /// Aligns the image with the plot area. It takes refrect's size and is indented by the
        /// margin, matching the rectangle's canvas position, since the image is top-left aligned in
        /// the shared Grid.
        /// </summary>
        private void SetCIEBackgroundImageSize()
        {
            ImageHolder.Width = refrect.Width;
            ImageHolder.Height = refrect.Height;
            ImageHolder.Margin = new Thickness((double)GraphMargin, 0, 0, 0);
        }
        #endregion // Draw_X_Y_Coordinates   
        #region Helpers

        /// <summary>
        /// Maps a chart x value to a canvas pixel: 0 goes to GraphMargin and MaxX goes to
        /// GraphMargin + graphAreaWidth. Example: width 270, margin 30 and x 0.3 give 30 + 90 =
        /// 120.
        /// </summary>
        private double GetPixelPointX(double x)
        {
            double psuedoX = x / MaxX * graphAreaWidth;
            return GraphMargin + psuedoX;
        }

        // This function calculates the coorinate to draw point on graph.
        // Y-Axis value must be subtracted from graph height, as graph y origin starts from bottom-left corner.

        private double GetPixelPointY(double y)
        {
            // Example: graphAreaHeight 270 and y 0.3 give 270 - 90 = 180; y 0.9 gives 0, the top.
            double psuedoY = y / MaxY * graphAreaHeight;
            return (graphAreaHeight - psuedoY);
        }

        /// <summary>
        /// Takes chart values. It draws a white outlined square of side 7 placed 3 px up and left
        /// of the point, so it spans p-3 to p+4 and its centre sits half a pixel right of and below
        /// the point.
        /// </summary>
        public void DrawSquareOnGraph(double x, double y)
        {
            double p_x = GetPixelPointX(x);
            double p_y = GetPixelPointY(y);

            double offset = 3;
            double left = p_x - offset;
            double top = p_y - offset;

            Rectangle square = new Rectangle()
            {
                StrokeThickness = PointWidth,
                Stroke = new SolidColorBrush(Colors.White),
                Height = SquareSide,
                Width = SquareSide
            };
            Canvas.SetLeft(square, left);
            Canvas.SetTop(square, top);
            graphAreaCanvas.Children.Add(square);
        }

        /// <summary>
        /// Takes chart values and draws a filled black circle centred on the point; left and top
        /// are shifted by 1.5 px, half of DotDiameter.
        /// </summary>
        public void DrawDotsOnGraph(double x, double y)
        {
            double p_x = GetPixelPointX(x);
            double p_y = GetPixelPointY(y);

            Ellipse dot = new Ellipse()
            {
                Width = DotDiameter,
                Height = DotDiameter,
                Stroke = Brushes.Black,
                Fill = Brushes.Black
            };
            Canvas.SetLeft(dot, p_x - DotDiameter / 2);
            Canvas.SetTop(dot, p_y - DotDiameter / 2);
            graphAreaCanvas.Children.Add(dot);
        }

        /// <summary>
        /// Takes canvas pixels directly and is used for the axes and ticks; DrawLineOnGraph
        /// converts chart values before calling it.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2, Style style)
        {
            //drawing a line
            Line line = new Line()
            {
                X1 = x1,
                Y1 = y1,
                X2 = x2,
                Y2 = y2,
                Style = style
            };
            graphAreaCanvas.Children.Add(line);
        }

        /// <summary>
        /// Converts both ends from chart values to pixels, so any value outside 0 to 0.9 lands
        /// outside the plot area unless it was clamped first.
        /// </summary>
        private void DrawLineOnGraph(double x1, double y1, double x2, double y2, Style style)
        {
            double p_x1 = GetPixelPointX(x1);
            double p_y1 = GetPixelPointY(y1);

            double p_x2 = GetPixelPointX(x2);
            double p_y2 = GetPixelPointY(y2);

            DrawLine(p_x1, p_y1, p_x2, p_y2, style);
        }


        #endregion // helpers
        #endregion // Draw_User_Control
    }
}
