/*
 * Draws a bar chart of one value per test patch, scaled against a fixed Y maximum, onto a canvas
 * defined in the XAML. Drawing happens once, in the canvas Loaded handler, using the canvas size
 * and ChartData at that moment. The handler first picks the bottom margin from the label lengths.
 * DrawBase then lays the frame, grid lines and Y labels, and DrawBars adds one coloured bar and
 * one slanted name label per patch. All placement uses the four margin fields, so frame, grid and
 * bars share one plot area.
 */
using IXVEVO.DisplayCenter.Common.Models;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for DeltaEGraph.xaml
    /// </summary>
    public partial class DeltaEGraph : UserControl
    {
        public static readonly DependencyProperty ChartDataProperty =
             DependencyProperty.Register("ChartData",
                typeof(List<PatternData>),
                typeof(DeltaEGraph),
                new PropertyMetadata(new List<PatternData>(), OnComponentChanged));

        /// <summary>
        /// Default of 315 degrees, which slants the patch names under the bars.
        /// </summary>
        public static readonly DependencyProperty XLegendAngleProperty =
             DependencyProperty.Register("XLegendAngle",
                typeof(int),
                typeof(DeltaEGraph),
                new PropertyMetadata(315));

        /// <summary>
        /// Top of the Y axis. It sets both the grid labels and the pixels per unit that bar heights
        /// use.
        /// </summary>
        public static readonly DependencyProperty YMaxValueProperty =
             DependencyProperty.Register("YMaxValue",
                typeof(double),
                typeof(DeltaEGraph),
                new PropertyMetadata(5.0));

        public List<PatternData> ChartData
        {
            get => (List<PatternData>)GetValue(ChartDataProperty);
            set => SetValue(ChartDataProperty, value);
        }

        private static void OnComponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public int XLegendAngle
        {
            get => (int)GetValue(XLegendAngleProperty);
            set => SetValue(XLegendAngleProperty, value);
        }

        public double YMaxValue
        {
            get => (double)GetValue(YMaxValueProperty);
            set => SetValue(YMaxValueProperty, value);
        }

        /// <summary>
        /// Space kept around the plot area on the canvas; the bottom margin holds the patch-name
        /// labels under the bars.
        /// </summary>
        private int marginLeft = 15;
        private int marginRight = 0;
        private int marginTop = 0;
        private int marginBottom = 60;

        public DeltaEGraph()
        {
            InitializeComponent();
            BarChartCanvas.Loaded += BarChartCanvas_Loaded;
        }

        private void BarChartCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            // Names with NUL characters removed are checked. If no name is longer than 3
            // characters, the labels need less room, so the margin drops from 60 to 32. When
            // ChartData is null the comparison is null == 0, which is false, so the margin stays
            // 60.
            if (ChartData?.Count(x => x.PatternName.Replace("\0", "").Length > 3) == 0)
            {
                marginBottom = 32;
            }
            DrawBase();
            DrawBars();
        }

        private void DrawBase()
        {
            // Frame whose bottom edge sits marginBottom above the canvas bottom. The grid lines
            // and bars measure from that same point.
            Rectangle rectangle = new Rectangle
            {
                Width = BarChartCanvas.ActualWidth - (marginLeft + marginRight),
                Height = BarChartCanvas.ActualHeight - (marginTop + marginBottom),
                Stroke = Brushes.Gray,
                StrokeThickness = 1
            };

            Canvas.SetLeft(rectangle, marginLeft);
            Canvas.SetTop(rectangle, marginTop);

            BarChartCanvas.Children.Add(rectangle);

            int numberOfDivisions = 5;
            double valueStep = YMaxValue / numberOfDivisions;
            double stepHeight = rectangle.Height / numberOfDivisions;
            // Runs for 0 through 5 inclusive, so six lines from the frame bottom to its top. With
            // YMaxValue 5.0 and a 200-pixel plot, the lines sit at bottom offsets 60, 100 … 260
            // and are labelled 0.0 to 5.0.
            for (double yValue = 0; yValue <= numberOfDivisions; yValue++)
            {
                DrawHorizontalLines(rectangle.Width, yValue * stepHeight + marginBottom);
                // The first argument is used as a Canvas.Right distance. It puts the 30-wide
                // label's right edge 5 pixels left of the frame, level with its grid line.
                DrawYLegend(BarChartCanvas.ActualWidth - (marginLeft + marginRight) + 5, yValue * stepHeight + marginBottom, (yValue * valueStep).ToString("0.0"));
            }
        }

        private void DrawHorizontalLines(double width, double YPos)
        {
            Line line = new Line
            {
                Stroke = Brushes.Gray,
                StrokeThickness = 1,
                X1 = 0,
                X2 = width,
                Y1 = 0,
                Y2 = 0
            };
            Canvas.SetLeft(line, marginLeft);
            Canvas.SetBottom(line, YPos);
            BarChartCanvas.Children.Add(line);
        }

        private void DrawBars()
        {
            if (ChartData == null) return;

            double chartWidth = BarChartCanvas.ActualWidth - (marginLeft + marginRight);
            // Largest PatternValue, or 0 when the list is empty.
            double maxValue = ChartData?.OrderByDescending(x => x.PatternValue)?.FirstOrDefault()?.PatternValue ?? 0;
            double maxWidth = BarChartCanvas.ActualHeight - (marginTop + marginBottom);
            // Pixels per unit. A 200-pixel plot with YMaxValue 5 gives 40.
            double ratio = maxWidth / YMaxValue;
            // Each patch gets an equal slot. The bar fills two thirds of it, with a sixth left
            // empty on either side. For example, 300 pixels and 10 patches give 30-pixel slots,
            // 20-pixel bars and bar i starting at 15 + 30i + 5.
            double barWidth = chartWidth / (ChartData?.Count ?? 1);
            double dWidth = barWidth / 3;

            int index = 0;

            foreach (var patternData in ChartData)
            {
                Rectangle rectangle = new Rectangle
                {
                    StrokeThickness = 1,
                    Stroke = Brushes.Gray,
                    Width = (barWidth) - (dWidth),
                    Height = (ratio * patternData.PatternValue) > maxWidth ? maxWidth : (ratio * patternData.PatternValue),
                    Fill = (Brush)new BrushConverter().ConvertFromString(patternData.HexRGB)
                };

                Canvas.SetLeft(rectangle, (index * (barWidth)) + (marginLeft + (dWidth / 2)));
                Canvas.SetBottom(rectangle, marginBottom);

                // Passed as a Canvas.Right distance. It puts the label's right edge at i·slot +
                // marginLeft + slot − dWidth: in the 30-pixel example, 35 for the first bar, which
                // spans 20 to 40.
                DrawXLegend(BarChartCanvas.ActualWidth - ((index * (barWidth) + marginLeft) + (barWidth - dWidth)), BarChartCanvas.ActualHeight - marginBottom, patternData.PatternName, XLegendAngle);
                BarChartCanvas.Children.Add(rectangle);
                index++;
            }
        }

        /// <summary>
        /// canvasLeft is applied as Canvas.Right. The label is 100 wide and right-aligned, so the
        /// text ends at that point.
        /// </summary>
        private void DrawXLegend(double canvasLeft, double canvasTop, string content, double rotationAngle = 0)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Background = Brushes.Transparent;
            // FindResource throws if the resource key is not reachable from this control.
            textBlock.Foreground = (SolidColorBrush)FindResource("FeedTextForeColor");
            textBlock.Text = content;
            textBlock.FontSize = 10;
            textBlock.TextAlignment = System.Windows.TextAlignment.Right;
            textBlock.Width = 100;

            // When rotationAngle is nonzero, the label is turned by that angle about (100, 15),
            // near its right end. At the default 315 degrees the text rises to the right toward
            // its bar.
            if (rotationAngle != 0)
            {
                RotateTransform transform = new RotateTransform
                {
                    Angle = rotationAngle,
                    CenterX = 100,
                    CenterY = 15
                };
                textBlock.RenderTransform = transform;
            }

            Canvas.SetRight(textBlock, canvasLeft);
            Canvas.SetTop(textBlock, canvasTop);
            BarChartCanvas.Children.Add(textBlock);
        }

        /// <summary>
        /// canvasLeft and canvasTop are applied as Canvas.Right and Canvas.Bottom.
        /// </summary>
        private void DrawYLegend(double canvasLeft, double canvasTop, string content)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Background = Brushes.Transparent;
            textBlock.Foreground = (SolidColorBrush)FindResource("FeedTextForeColor");
            textBlock.Text = content;
            textBlock.FontSize = 10;
            textBlock.TextAlignment = System.Windows.TextAlignment.Right;
            textBlock.Width = 30;

            Canvas.SetRight(textBlock, canvasLeft);
            Canvas.SetBottom(textBlock, canvasTop);
            BarChartCanvas.Children.Add(textBlock);
        }
    }
}
