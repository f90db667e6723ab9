/*
 * Draws a target brightness-response curve and the measured one on a canvas from the XAML. Both
 * are drawn once, when the canvas loads. DrawBase adds 12 evenly spaced grid lines. DrawEOTF then
 * plots the target in blue, sampled at 101 input levels through LuminanceToEOTFConverter for
 * GamutIndex. After that it plots the measured patches in gray, with each patch's luminance
 * divided by the luminance of the last entry in ChartData that has EOTFPatternData. Both curves are built as path markup
 * strings in canvas pixels, with y flipped so that 0 is at the bottom.
 */
using IXVEVO.DisplayCenter.Common.Models;
using IXVEVO.DisplayCenter.UI.Converters.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Extensions;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for EOTFGraph.xaml
    /// </summary>
    public partial class EOTFGraph : UserControl
    {
        public static readonly DependencyProperty ChartDataProperty =
             DependencyProperty.Register("ChartData",
                typeof(List<PatternData>),
                typeof(EOTFGraph),
                new PropertyMetadata(new List<PatternData>()));

        public static readonly DependencyProperty PresetNameProperty =
             DependencyProperty.Register("PresetName",
                typeof(string),
                typeof(EOTFGraph),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Passed to LuminanceToEOTFConverter to choose the target curve.
        /// </summary>
        public static readonly DependencyProperty GamutIndexProperty =
             DependencyProperty.Register("GamutIndex",
                typeof(int),
                typeof(EOTFGraph),
                new PropertyMetadata(0));

        public List<PatternData> ChartData
        {
            get => (List<PatternData>)GetValue(ChartDataProperty);
            set => SetValue(ChartDataProperty, value);
        }
        public string PresetName
        {
            get => (string)GetValue(PresetNameProperty);
            set => SetValue(PresetNameProperty, value);
        }
        public int GamutIndex
        {
            get => (int)GetValue(GamutIndexProperty);
            set => SetValue(GamutIndexProperty, value);
        }

        private bool isDrawn;

        private void ChartCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            if (isDrawn) return;
            isDrawn = true;
            DrawBase();
            DrawEOTF();
        }

        private void DrawBase()
        {
            // Eleven divisions give twelve lines, from the bottom edge to the top. A 220-pixel
            // canvas puts them 20 pixels apart.
            int numberOfDivisions = 11;
            double stepHeight = ChartCanvas.ActualHeight / numberOfDivisions;
            for (double yValue = 0; yValue <= numberOfDivisions; yValue++)
            {
                DrawHorizontalLines(ChartCanvas.ActualWidth, (yValue * stepHeight));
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
            Canvas.SetLeft(line, 0);
            Canvas.SetBottom(line, YPos);
            ChartCanvas.Children.Add(line);
        }

        public EOTFGraph()
        {
            InitializeComponent();
            ChartCanvas.Loaded += ChartCanvas_Loaded;
        }

        private void DrawEOTF()
        {
            ReportPresetConstants reportPresetConstants = new ReportPresetConstants();
            ReportDataConstants reportDataConstants = reportPresetConstants.GetPresetConstants((string)PresetName);

            var nonLinearPathData = new StringBuilder();
            // Samples 0.00 to 1.00 in steps of 0.01. The first point starts the figure with M and
            // the rest extend it with L.
            for (int i = 0; i <= 100; i++)
            {
                double normalizedGrayValue = i / 100.0;
                nonLinearPathData.Append(normalizedGrayValue == 0 ? "M " : "L ");
                // The invariant culture keeps '.' as the decimal mark, so the comma between x and
                // y stays an unambiguous separator for Geometry.Parse.
                nonLinearPathData.Append((normalizedGrayValue * ChartCanvas.ActualWidth).ToString(CultureInfo.InvariantCulture));
                nonLinearPathData.Append(",");
                // Canvas y grows downward, so the output is subtracted from the height. For
                // example, with a 400×200 canvas, input 0.5 and output 0.2, the point is 200,160.
                nonLinearPathData.Append((ChartCanvas.ActualHeight - (LuminanceToEOTFConverter.Convert(GamutIndex, normalizedGrayValue) * ChartCanvas.ActualHeight)).ToString(CultureInfo.InvariantCulture));
                nonLinearPathData.Append(" ");
            }
            ChartCanvas.Children.Add(GetPathCurve(nonLinearPathData.ToString(), Brushes.Blue));

            if (ChartData == null) return;

            StringBuilder linearPathData = new StringBuilder();
            foreach (var patternData in ChartData)
            {
                if (patternData.EOTFPatternData != null)
                {
                    float normalizedGrayValue = patternData.EOTFPatternData.NormalizedGrayValue;
                    // Scales each luminance by the value of the last entry that has
                    // EOTFPatternData, so the curve ends at 1.
                    float normalizedLuminanceValue = patternData.EOTFPatternData.NormalizedLuminanceValue / ChartData.Last(p => p.EOTFPatternData != null).EOTFPatternData.NormalizedLuminanceValue;

                    // The first appended point gets M, and every later one gets L.
                    linearPathData.Append(linearPathData.ToString() == string.Empty ? "M " : "L ");
                    // A gray value outside 0..1 is plotted at x = 0 rather than off the canvas.
                    // For example, 1.2 becomes 0.
                    linearPathData.Append(((normalizedGrayValue < 0 || normalizedGrayValue > 1 ? 0 : normalizedGrayValue) * ChartCanvas.ActualWidth).ToString(CultureInfo.InvariantCulture));
                    linearPathData.Append(",");
                    // The same rule applies to luminance: an out-of-range value is drawn on the
                    // bottom edge.
                    linearPathData.Append((ChartCanvas.ActualHeight -
                                           ((normalizedLuminanceValue < 0 || normalizedLuminanceValue > 1 ? 0 : normalizedLuminanceValue) * ChartCanvas.ActualHeight)).ToString(CultureInfo.InvariantCulture));
                    linearPathData.Append(" ");
                }
            }
            ChartCanvas.Children.Add(GetPathCurve(linearPathData.ToString(), Brushes.Gray));
        }

        private Path GetPathCurve(string pathData, Brush strokeBrush)
        {
            // Geometry.Parse reads the path-markup string that DrawEOTF built.
            Path path = new Path
            {
                Stroke = strokeBrush,
                StrokeThickness = 2,
                Data = Geometry.Parse(pathData)
            };
            return path;
        }
    }
}
