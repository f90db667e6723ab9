/*
 * Draws a bar chart of DeltaEItp values on a canvas: a reference rectangle framing the plot area,
 * nine horizontal grid lines, Y labels 1.0 to 10.0, and one coloured bar per validation entry with
 * its name under the axis. Changing either margin or the font size runs DrawUserControl to draw
 * the frame. Assigning ValidationData queues filtering, position computation, name labels and bars
 * on the dispatcher, then raises DeltaEItpGraphLoaded. A ValidationDataBoundEventArgs message sets
 * HigherThresholdFlag and redraws the grid lines and labels. Every layout step scales by refRect,
 * so it must exist before data or messages arrive.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Constants;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Graph
{
    /// <summary>
    /// Interaction logic for DeltaEITPGraph.xaml
    /// </summary>
    public partial class DeltaEItpGraph : UserControl
    {
        public static readonly DependencyProperty GraphLeftMarginProperty = DependencyProperty.Register(
        "GraphLeftMargin", typeof(uint), typeof(DeltaEItpGraph), new UIPropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty GraphBottomMarginProperty = DependencyProperty.Register(
        "GraphBottomMargin", typeof(uint), typeof(DeltaEItpGraph), new UIPropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty GraphTextFontSizeProperty = DependencyProperty.Register(
        "GraphTextFontSize", typeof(double), typeof(DeltaEItpGraph), new UIPropertyMetadata(OnDependencyPropertyChanged));

        /// <summary>
        /// Only the public ValidationData wrapper reaches this private property; each change of its
        /// value runs OnValidationDataChanged.
        /// </summary>
        private static readonly DependencyProperty validationDataPropery = DependencyProperty.Register(
        "ValidationData", typeof(List<ValidationData>), typeof(DeltaEItpGraph), new UIPropertyMetadata(OnValidationDataChanged));
        /// <summary>
        /// Top of the value scale; values are clamped to it, and the constructor also uses it as
        /// the default font size.
        /// </summary>
        private const double MaxY = 10;
        private const int MinValue = 0;
        private const int MaxFontValue = 6;
        private const double SquareSide = 7;
        private const double PointWidth = 1;
        /// <summary>
        /// Filled by FillDeltaEGraphData with one entry per ValidationData item; X is a canvas
        /// pixel, while Y starts as the raw deviation and is clamped to 0..10 before a bar is
        /// drawn.
        /// </summary>
        private List<DeltaEitpGraphData> deltaEGraphData = new List<DeltaEitpGraphData>();
        private Rectangle refRect;
        private readonly List<UIElement> axisElements = new List<UIElement>();
        private readonly List<UIElement> dataElements = new List<UIElement>();

        private const double maxDeltaEITPthreshhold = 8;
        /// <summary>
        /// True when any entry left after filtering has DeltaEItp above 8; it switches the 8 grid
        /// line and the 8.0 label to the recalibrate styles.
        /// </summary>
        private bool HigherThresholdFlag;

        [System.ComponentModel.Category("DeltaEItpGrapgh")]
        public List<ValidationData> ValidationData
        {
            get
            {
                return (List<ValidationData>)GetValue(validationDataPropery);
            }

            set
            {
                SetValue(validationDataPropery, value);
            }
        }

        [System.ComponentModel.Category("DeltaEItpGrapgh")]
        public uint GraphLeftMargin
        {
            get
            {
                return (uint)GetValue(GraphLeftMarginProperty);
            }

            set
            {
                SetValue(GraphLeftMarginProperty, value);
            }
        }

        [System.ComponentModel.Category("DeltaEItpGrapgh")]
        public uint GraphBottomMargin
        {
            get
            {
                return (uint)GetValue(GraphBottomMarginProperty);
            }

            set
            {
                SetValue(GraphBottomMarginProperty, value);
            }
        }

        [System.ComponentModel.Category("DeltaEItpGrapgh")]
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

        public event EventHandler DeltaEItpGraphLoaded;

        /// <summary>
        /// The margins start at 0, so setting GraphTextFontSize and GraphLeftMargin fails the
        /// DrawUserControl guard; only GraphBottomMargin = 81 draws the frame, using the 554 x 366
        /// size set above.
        /// </summary>
        public DeltaEItpGraph()
        {
            InitializeComponent();
            Height = 366;
            Width = 554;
            GraphTextFontSize = MaxY;
            GraphLeftMargin = 86;
            GraphBottomMargin = 81;
            // The weak registration does not keep this control alive, and OnValidationDataBound
            // runs for each matching message.
            WeakReferenceMessenger.Default.Register<ValidationDataBoundEventArgs>(this, OnValidationDataBound);
        }

        private void DrawUserControl()
        {
            // A zero margin skips drawing, which also leaves refRect unset.
            if (GraphLeftMargin > MinValue && GraphBottomMargin > MinValue)
            {
                DrawRefRect();
                DrawGraphLines();
                AddYCoordinatePointLabels();
            }
        }

        private void DrawRefRect()
        {
            Style style = FindResource("GraphRectangleStyle") as Style;
            // With the constructor values the plot area is 554 - 86 = 468 wide and 366 - 81 = 285
            // high, placed right of the label column and above the name row.
            refRect = new Rectangle()
            {
                Width = Width - GraphLeftMargin,
                Height = Height - GraphBottomMargin,
                Style = style
            };
            Canvas.SetLeft(refRect, GraphLeftMargin);
            Canvas.SetTop(refRect, MinValue);
            graphAreaCanvas.Children.Add(refRect);
        }

        private void OnValidationDataBound(object recipient, ValidationDataBoundEventArgs args)
        {
            // The flag must be computed first so the grid lines and labels drawn next pick the
            // right style.
            CheckDeltaEItpValue();
            RemoveElements(axisElements);
            DrawGraphLines();
            AddYCoordinatePointLabels();
        }
        
        #region DeltaEItp Graph Elements

        private void DrawGraphLines()
        {
            Style style = FindResource("GraphLineStyle") as Style;
            Style recalibrateGraphStyle = FindResource("RecalibrateGraphLineStyle") as Style;
            // Row y is drawn y tenths of the height from the top, so row 2 sits at 57 px of 285,
            // where the 8.0 label goes.
            for (int y = 1; y < MaxY; ++y)
            {
                double x1 = GraphLeftMargin;
                double y1 = (refRect.Height * y) / MaxY;
                double x2 = Width;
                double y2 = (refRect.Height * y) / MaxY;

                // 8 / 4 = 2 selects row 2 from the top, which is the value-8 line on a 0..10
                // scale.
                bool isHigherThresholdLine = (y == maxDeltaEITPthreshhold / 4) && HigherThresholdFlag;

                DrawLine(x1, y1, x2, y2, isHigherThresholdLine ? recalibrateGraphStyle : style);
            }
        }

        private void AddYCoordinatePointLabels()
        {
            Style style = FindResource("DeltaEGraphAxisTextStyle") as Style;
            Style recalibrateGraphStyle = FindResource("RecalibrateDeltaEGraphAxisTextStyle") as Style;

            // A non-positive font size falls back to 6.
            double fontSize = GraphTextFontSize > MinValue ? GraphTextFontSize : MaxFontValue;

            for (int yValue = 1; yValue <= MaxY; ++yValue)
            {
                bool isHigherThresholdText = (yValue == maxDeltaEITPthreshhold) && HigherThresholdFlag;
                Style localizedStyle = isHigherThresholdText ? recalibrateGraphStyle : style;
                // Value 8 maps to 285 - 228 = 57 px; value 10 maps to 0, the top edge.
                double pixelValue = refRect.Height - (refRect.Height * yValue / MaxY);
                if (pixelValue >= MinValue)
                {
                    TextBlock textBlock = new TextBlock()
                    {
                        Text = string.Format("{0:F1}", yValue),
                        FontSize = fontSize,
                        Style = localizedStyle,
                        Margin = (yValue == MaxY) ? new Thickness(9.0, MinValue, MinValue, MinValue) : new System.Windows.Thickness(MinValue)
                    };
                    // The label is pushed left by one font size per character: "8.0" at size 10
                    // starts at 86 - 30 = 56.
                    double leftPixel = GraphLeftMargin - textBlock.Text.Length * fontSize;
                    Canvas.SetLeft(textBlock, leftPixel);
                    // Shifting up half the font size roughly centres the text on its grid line.
                    Canvas.SetTop(textBlock, pixelValue - (fontSize / 2));
                    graphAreaCanvas.Children.Add(textBlock);
                    axisElements.Add(textBlock);
                }
            }
        }

        private static void OnValidationDataChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as DeltaEItpGraph)?.UpdateValidationDataOnDeltaEGraph();
        }

        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as DeltaEItpGraph)?.DrawUserControl();
        }

        private void UpdateValidationDataOnDeltaEGraph()
        {
            // BeginInvoke defers the work to a later turn on the UI thread instead of running
            // inside the property change.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // This removes the extra patterns from the bound list itself, so the caller's list
                // also loses them.
                ValidationData.RemoveAll(x => CalibrationConstants.additionalPatternsToRemove.Contains(x.Name));
                FillDeltaEGraphData();
                CreateColorNameTextBlocks();
                DrawDeltaEGraphBars();
                DeltaEItpGraphLoaded?.Invoke(this, EventArgs.Empty);
            }));
        }

        private void CheckDeltaEItpValue()
        {
            // A copy is filtered so that the bound list is not changed here.
            List<ValidationData> localValidationData = new List<ValidationData>(ValidationData);
            localValidationData.RemoveAll(x => CalibrationConstants.additionalPatternsToRemove.Contains(x.Name));
            HigherThresholdFlag = localValidationData.Exists(x => x.DeltaEItp > maxDeltaEITPthreshhold);
        }

        private void FillDeltaEGraphData()
        {
            RemoveElements(dataElements);
            deltaEGraphData.Clear();
            double xPoint = 0;
            int incrementer = 0;
            ValidationData.ForEach(data =>
            {
                // Entries split the plot width evenly: with 12 entries and width 468, entry 3 gets
                // X = 86 + 117 = 203.
                xPoint = GraphLeftMargin + (refRect.Width * incrementer / ValidationData.Count);
                DeltaEitpGraphData deltaEitpGraphData = new DeltaEitpGraphData()
                {
                    Color = data.HDRColor,
                    Name = data.Name,
                    X = xPoint,
                    Y = data.DeltaEItp
                };
                deltaEGraphData.Add(deltaEitpGraphData);
                ++incrementer;
            });
        }

        private void CreateColorNameTextBlocks()
        {
            int counter = 0;
            // Half a slot width, used as the left and right margin of each name.
            double spacing = refRect.Width / ValidationData.Count / 2;
            Style style = FindResource("DeltaEGraphColorTextBlockStyle") as Style;
            deltaEGraphData.ForEach(data =>
            {
                // The pre-increment keeps the test true through the last entry, so every entry
                // gets a name; DrawDeltaEGraphBars walks the entries the same way.
                if (++counter <= deltaEGraphData.Count)
                {
                    TextBlock colorTextBlock = new TextBlock()
                    {
                        Name = string.Format("textBlock{0}", counter),
                        Text = data.Name,
                        Style = style,
                        Margin = new Thickness(spacing, 5, spacing, 0)
                    };
                    Canvas.SetLeft(colorTextBlock, data.X + 2);
                    Canvas.SetTop(colorTextBlock, refRect.Height);
                    graphAreaCanvas.Children.Add(colorTextBlock);
                    dataElements.Add(colorTextBlock);
                }
            });
        }

        private void DrawDeltaEGraphBars()
        {
            int counter = 0;
            deltaEGraphData.ForEach(data =>
            {
                if (++counter <= deltaEGraphData.Count)
                {
                    // X is clamped to 0..Width and Y to 0..10, so bars above 10 stop at the top of
                    // the plot.
                    data.X = data.X < 0 ? 0 : data.X;
                    data.X = data.X > Width ? Width : data.X;
                    data.Y = data.Y < 0 ? 0 : data.Y;
                    data.Y = data.Y > MaxY ? MaxY : data.Y;
                    if ((data.X >= 0) && (data.Y <= MaxY))
                    {
                        DrawDeltaEGraphBar(data);
                    }
                }
            });

        }

        /// <summary>
        /// Converts a value to a canvas Y measured from the top: value 5 with height 285 gives
        /// 142.5.
        /// </summary>
        private double GetPixelPointY(double y)
        {
            double refY = y / MaxY * refRect.Height;
            return refRect.Height - refY;
        }

        private void DrawDeltaEGraphBar(DeltaEitpGraphData data)
        {
            double x = data?.X ?? GraphLeftMargin;
            double y = GetPixelPointY(data?.Y ?? MinValue);
            double xPadding = refRect.Width / ValidationData.Count;
            double widthPadding = 3;
            // The bar is drawn at the right end of its slot, 3 px before the next slot begins.
            double localX = x + xPadding - widthPadding;
            // Each colour channel is divided by 4 before the byte cast.
            byte byteR = (byte)(data?.Color.R / 4);
            byte byteG = (byte)(data?.Color.G / 4);
            byte byteB = (byte)(data?.Color.B / 4);
            Color color = Color.FromRgb(byteR, byteG, byteB);
            // Bar height in pixels; the bar starts at the value's pixel and runs down toward the
            // axis, one pixel short when taller than 1.
            double pixelDomainY = (data?.Y * refRect.Height / MaxY) ?? MinValue;
            Rectangle dataPoint = new Rectangle
            {
                Stroke = new System.Windows.Media.SolidColorBrush(color),
                Fill = new System.Windows.Media.SolidColorBrush(color),
                Height = pixelDomainY > 1 ? pixelDomainY - 1 : pixelDomainY,
                Width = SquareSide
            };
            graphAreaCanvas.Children.Add(dataPoint);
            dataElements.Add(dataPoint);
            Canvas.SetLeft(dataPoint, localX);
            Canvas.SetTop(dataPoint, y);
        }

        #endregion // DeltaEItp Graph Elements

        /// <summary>
        /// Each call adds a new Line to the canvas; lines already there stay.
        /// </summary>
        private void DrawLine(double x1, double y1, double x2, double y2, Style style)
        {
            Line line = new Line()
            {
                X1 = x1,
                Y1 = y1,
                X2 = x2,
                Y2 = y2,
                Style = style
            };
            graphAreaCanvas.Children.Add(line);
            axisElements.Add(line);
        }

        private void RemoveElements(List<UIElement> elements)
        {
            elements.ForEach(element => graphAreaCanvas.Children.Remove(element));
            elements.Clear();
        }
    }
}
