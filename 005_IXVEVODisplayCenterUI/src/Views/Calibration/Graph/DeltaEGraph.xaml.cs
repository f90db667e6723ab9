/*
 * Draws a Delta E bar chart on a canvas: a framed plot area, grid lines, axis labels 1.0 to 5.0,
 * and one coloured bar and name per validation patch. Setting the margin and font-size properties
 * draws the frame, grid and labels. Setting ValidationData queues a dispatcher call that places
 * the patch names and bars and then raises DeltaEGraphLoaded. A ValidationDataBoundEventArgs
 * message recomputes HigherThresholdFlag and draws the grid and labels again on top of the
 * existing ones, highlighting the value-3 line and label when any patch exceeds 3. Every drawing
 * step reads refRect, so the frame must exist before either data path runs.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Constants;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Graph
{
    /// <summary>
    /// Interaction logic for DeltaEGraph.xaml
    /// </summary>
    public partial class DeltaEGraph : UserControl
    {
        #region Private variables
        /// <summary>
        /// Top of the Delta E scale; the plot height is split into MaxY bands, so with the default
        /// 195 px plot each unit is 39 px.
        /// </summary>
        private const double MaxY = 5;
        private const double SquareSide = 7;
        private const double PointWidth = 1;
        /// <summary>
        /// Patches whose Delta E is strictly greater than this value set HigherThresholdFlag.
        /// </summary>
        private const double maxDeltaEthreshhold = 3;

        /// <summary>
        /// Set only by CheckDeltaEValue and read by DrawGraphLines and AddYCoordinatePointLabels,
        /// so it must be computed before they draw.
        /// </summary>
        private bool HigherThresholdFlag;
        /// <summary>
        /// Pixel X and raw Delta E per patch, filled by FillDeltaEGraphData and read by the label
        /// and bar passes.
        /// </summary>
        private System.Collections.Generic.List<DeltaEGraphData> deltaEGraphData = new System.Collections.Generic.List<DeltaEGraphData>();
        /// <summary>
        /// Plot frame; its Width and Height define the pixel scale for every other element.
        /// </summary>
        private Rectangle refRect;

        // DependencyProperty declaration
        public static readonly DependencyProperty GraphLeftMarginProperty = DependencyProperty.Register("GraphLeftMargin", typeof(UInt32), typeof(DeltaEGraph), new UIPropertyMetadata(OnDependencyPropertyChanged));
        /// <summary>
        /// Each change to a margin or to the font size calls DrawUserControl, which adds another
        /// frame, grid and set of labels to the canvas.
        /// </summary>
        public static readonly DependencyProperty GraphBottomMarginProperty = DependencyProperty.Register("GraphBottomMargin", typeof(UInt32), typeof(DeltaEGraph), new UIPropertyMetadata(OnDependencyPropertyChanged));
        public static readonly DependencyProperty GraphTextFontSizeProperty = DependencyProperty.Register("GraphTextFontSize", typeof(double), typeof(DeltaEGraph), new UIPropertyMetadata(OnDependencyPropertyChanged));

        /// <summary>
        /// The callback fires when a different list instance is assigned; adding or removing items
        /// in the same list does not trigger it.
        /// </summary>
        private static readonly DependencyProperty validationDataPropery = DependencyProperty.Register("ValidationData", typeof(List<ValidationData>), typeof(DeltaEGraph), new UIPropertyMetadata(OnValidationDataChanged));

        #endregion

        #region Properties

        /// <summary>
        /// Raised on the dispatcher after names and bars have been added.
        /// </summary>
        public event EventHandler DeltaEGraphLoaded;

        [Category("DeltaEGraph")]
        public List<ValidationData> ValidationData
        {
            get { return (List<ValidationData>)GetValue(validationDataPropery); }
            set
            {
                SetValue(validationDataPropery, value);
            }
        }

        [Category("DeltaEGraph")]
        public UInt32 GraphLeftMargin
        {
            get { return (UInt32)GetValue(GraphLeftMarginProperty); }
            set { SetValue(GraphLeftMarginProperty, value); }
        }

        [Category("DeltaEGraph")]
        public UInt32 GraphBottomMargin
        {
            get { return (UInt32)GetValue(GraphBottomMarginProperty); }
            set { SetValue(GraphBottomMarginProperty, value); }
        }

        [Category("DeltaEGraph")]
        public double GraphTextFontSize
        {
            get { return (double)GetValue(GraphTextFontSizeProperty); }
            set { SetValue(GraphTextFontSizeProperty, value); }
        }
        #endregion
        public DeltaEGraph()
        {
            InitializeComponent();
            // Size and font are set before the margins because the last margin setter triggers the
            // first draw, which reads Width, Height and GraphTextFontSize.
            Height = 266;
            Width = 554;
            GraphTextFontSize = 10;
            GraphLeftMargin = 86;
            GraphBottomMargin = 71;

            this.Margin = new Thickness(-20, 0, 0, 0);

            //Register for the validation data bound event
            WeakReferenceMessenger.Default.Register<ValidationDataBoundEventArgs>(this, OnValidationDataBound);
        }

        /// <summary>
        /// Both margins start at 0, so the first two setter calls in the constructor draw nothing
        /// and only the third one does.
        /// </summary>
        private void DrawUserControl()
        {
            if (GraphLeftMargin > 0 && GraphBottomMargin > 0)
            {
                DrawRefRect();
                DrawGraphLines();
                AddYCoordinatePointLabels();
            }
        }

        private void DrawRefRect()
        {
            Style rectStyle = FindResource("GraphRectangleStyle") as Style;
            refRect = new Rectangle() { Width = Width - GraphLeftMargin, Height = Height - GraphBottomMargin, Style = rectStyle };
            Canvas.SetLeft(refRect, GraphLeftMargin);
            Canvas.SetTop(refRect, 0);
            graphAreaCanvas.Children.Add(refRect);
        }

        /// <summary>
        /// Computes the flag first so the redrawn line and label at value 3 get the highlight
        /// styles.
        /// </summary>
        private void OnValidationDataBound(object recipient, ValidationDataBoundEventArgs args)
        {
            CheckDeltaEValue();
            DrawGraphLines();
            AddYCoordinatePointLabels();
        }

        /// <summary>
        /// Draws the interior lines only: for a 195 px plot, i = 1 to 4 gives y = 39, 78, 117 and
        /// 156, leaving the frame edges at 0 and 195.
        /// </summary>
        private void DrawGraphLines()
        {
            Style graphLineStyle = FindResource("GraphLineStyle") as Style;
            Style recalGraphLineStyle = FindResource("RecalibrateGraphLineStyle") as Style;

            for (int i = 1; i < MaxY; i++)
            {
                double x1 = GraphLeftMargin;
                double y1 = refRect.Height * i / MaxY;
                double x2 = Width;
                double y2 = y1;
                // The line at y = 2/5 of the height from the top sits at value 5 - 2 = 3, the
                // threshold.
                if (i == 2 && HigherThresholdFlag)
                {
                    DrawLine(x1, y1, x2, y2, recalGraphLineStyle);
                }
                else
                {
                    DrawLine(x1, y1, x2, y2, graphLineStyle);
                }

            }

        }

        private void AddYCoordinatePointLabels()
        {
            Style style = FindResource("DeltaEGraphAxisTextStyle") as Style;
            Style recalStyle = FindResource("RecalibrateDeltaEGraphAxisTextStyle") as Style;

            // Falls back to 6 when the font size is zero or negative.
            double textSize = GraphTextFontSize > 0 ? GraphTextFontSize : 6;

            for (int i = 1; i <= MaxY; i++)
            {
                bool isPointOnHigherThreshold = i == maxDeltaEthreshhold && HigherThresholdFlag;
                Style currentStyle = isPointOnHigherThreshold ? recalStyle : style;
                // Value i is drawn at H - H*i/5 from the top; with H = 195, label 3.0 lands at y =
                // 78, matching the highlighted line.
                double yAxisPoint = refRect.Height - refRect.Height * i / MaxY;
                if (yAxisPoint >= 0)
                {
                    var title = new TextBlock() { Text = string.Format("{0:F1}", i), FontSize = textSize, Style = currentStyle };
                    // Right-aligns the label roughly by length: "3.0" at size 10 starts at 86 - 30
                    // = 56.
                    double xAxisPoint = GraphLeftMargin - title.Text.Length * textSize;

                    Canvas.SetLeft(title, xAxisPoint);
                    // Shifting up by half the font size centres the text on the line.
                    Canvas.SetTop(title, yAxisPoint - textSize / 2);
                    graphAreaCanvas.Children.Add(title);
                }
            }
        }

        private static void OnValidationDataChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var usercontrol = obj as DeltaEGraph;
            if (usercontrol != null)
                usercontrol.UpdateValidationDataOnDeltaEGraph();
        }

        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var usercontrol = obj as DeltaEGraph;
            if (usercontrol != null)
                usercontrol.DrawUserControl();
        }

        /// <summary>
        /// BeginInvoke queues the work on the UI thread, so the bars are added after this callback
        /// has returned.
        /// </summary>
        private void UpdateValidationDataOnDeltaEGraph()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                //Remove unwanted patterns from validation data
                ValidationData.RemoveAll(x => CalibrationConstants.additionalPatternsToRemove.Contains(x.Name));

                // FillDeltaEGraphData must run first because the name and bar passes read
                // deltaEGraphData.
                FillDeltaEGraphData();
                CreateColorNameTextBlocks();
                DrawDeltaEGraphBars();

                DeltaEGraphLoaded?.Invoke(this, EventArgs.Empty);
            }));

        }

        /// <summary>
        /// Filters a copy, so the bound list is left unchanged here, unlike
        /// UpdateValidationDataOnDeltaEGraph, which removes items from the bound list itself.
        /// </summary>
        private bool CheckDeltaEValue()
        {
            List<ValidationData> newValidationData = new List<ValidationData>(ValidationData);
            //Remove unwanted patterns from validation data
            newValidationData?.RemoveAll(x => CalibrationConstants.additionalPatternsToRemove.Contains(x.Name));
            return HigherThresholdFlag = newValidationData.Any(x => x.DeltaE > maxDeltaEthreshhold);
        }

        private void FillDeltaEGraphData()
        {
            double xPoint = 0.0;
            int incrementer = 0;
            deltaEGraphData.Clear();

            ValidationData.ForEach(data =>
            {
                // Gives each patch an equal slot: with a width of 468 and 6 patches, X = 86, 164,
                // 242, and so on.
                xPoint = GraphLeftMargin + refRect.Width * incrementer / ValidationData.Count;
                var dataPoint = new DeltaEGraphData
                {
                    Color = data.Color,
                    Name = data.Name,
                    X = xPoint,
                    Y = data.DeltaE
                };
                deltaEGraphData.Add(dataPoint);
                incrementer++;
            });
        }

        private void CreateColorNameTextBlocks()
        {
            int counter = 0;
            // Half a slot, used as the left margin of each name; for 6 patches this is 39 px.
            double spacing = refRect.Width / ValidationData.Count / 2;
            Style style = FindResource("DeltaEGraphColorTextBlockStyle") as Style;

            deltaEGraphData.ForEach(data =>
            {
                // Pre-increment numbers the names from 1; with 6 entries, names are created for
                // entries 1 to 6.
                if (++counter > deltaEGraphData.Count)
                {
                    return;
                }

                TextBlock textBlock = new TextBlock
                {
                    Name = string.Format("textBlock{0}", counter),
                    Text = data.Name,
                    Style = style,
                    Margin = new Thickness(left: spacing, top: 5, right: spacing, bottom: 0)
                };

                Canvas.SetLeft(textBlock, data.X + 2);
                Canvas.SetTop(textBlock, refRect.Height);
                graphAreaCanvas.Children.Add(textBlock);
            });
        }

        private void DrawDeltaEGraphBars()
        {
            int counter = 0;
            deltaEGraphData.ForEach(data =>
            {
                if (++counter > deltaEGraphData.Count)
                {
                    return;
                }
                // Clamps the stored entry in place, so a Delta E of 7.2 becomes 5 and is drawn at
                // full height.
                data.X = data.X < 0 ? 0 : data.X;
                data.X = data.X > Width ? Width : data.X;
                data.Y = data.Y < 0 ? 0 : data.Y;
                data.Y = data.Y > MaxY ? MaxY : data.Y;

                if (data.X >= 0 && data.Y <= MaxY)
                {
                    DrawDeltaEGraphBar(data);
                }
            });

        }

        /// <summary>
        /// Converts a Delta E value to a canvas top: y = 2 with H = 195 gives 195 - 78 = 117.
        /// </summary>
        private double GetPixelPointY(double y)
        {
            double deltaY = y / MaxY * refRect.Height;

            double yy = refRect.Height - deltaY;
            return yy;
        }

        private void DrawDeltaEGraphBar(DeltaEGraphData data)
        {
            double x = data?.X ?? GraphLeftMargin;
            double y = GetPixelPointY(data?.Y ?? 0);
            double singleBarWidth = refRect.Width / ValidationData.Count;
            double spacing = 3.0;
            // Places the bar 3 px before the slot's right edge: X = 86 with a 78 px slot gives a
            // left edge of 161, and the 7 px bar extends into the next slot.
            double xPoint = x + singleBarWidth - spacing;

            Color outlineColor = Color.FromRgb((byte)(data?.Color.R ?? 0), (byte)(data?.Color.G ?? 0), (byte)(data?.Color.B ?? 0));
            // Bar height is proportional to the value, so its bottom meets the plot floor: Y = 2
            // gives 78 px, drawn as 77 px from top 117, ending at 194, one pixel above the frame
            // edge.
            double barLength = (data?.Y * refRect.Height / MaxY) ?? 0;
            Rectangle square = new Rectangle
            {
                Stroke = new SolidColorBrush(outlineColor),
                Fill = new SolidColorBrush(outlineColor),
                Height = barLength > 1 ? barLength - 1 : barLength,
                Width = SquareSide
            };

            graphAreaCanvas.Children.Add(square);
            Canvas.SetLeft(square, xPoint);
            Canvas.SetTop(square, y);
        }

        /// <summary>
        /// Coordinates are canvas pixels; the style supplies stroke and thickness.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2, Style style)
        {
            Line line = new Line
            {
                X1 = x1,
                Y1 = y1,
                X2 = x2,
                Y2 = y2,
                Style = style
            };
            graphAreaCanvas.Children.Add(line);
        }
    }
}
