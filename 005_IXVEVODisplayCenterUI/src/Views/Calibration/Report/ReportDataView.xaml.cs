/*
 * Takes the measured patches in its constructor and sorts them by CategoryName into three
 * dependency properties that the XAML can bind: colour checker, fleshtones and grayscale.
 * Categories with other names are dropped. Groups that are absent keep the default empty list.
 */
using IXVEVO.DisplayCenter.Common.Models;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportDataView.xaml
    /// </summary>
    public partial class ReportDataView : UserControl
    {
        /// <summary>
        /// Every ReportDataView starts with the one list instance given in the metadata until a
        /// group is assigned here.
        /// </summary>
        public static readonly DependencyProperty FleshtoneProperty =
            DependencyProperty.Register("Fleshtone",
                typeof(List<PatternData>),
                typeof(ReportDataView),
                new PropertyMetadata(new List<PatternData>()));

        public static readonly DependencyProperty ColorCheckerProperty =
             DependencyProperty.Register("ColorChecker",
                typeof(List<PatternData>),
                typeof(ReportDataView),
                new PropertyMetadata(new List<PatternData>()));

        public static readonly DependencyProperty GrayScaleProperty =
             DependencyProperty.Register("GrayScale",
                typeof(List<PatternData>),
                typeof(ReportDataView),
                new PropertyMetadata(new List<PatternData>()));

        public ReportDataView(List<PatternData> patterns)
        {
            InitializeComponent();
            GroupPatterns(patterns);
        }

        public List<PatternData> Fleshtone
        {
            get => (List<PatternData>)GetValue(FleshtoneProperty);
            set => SetValue(FleshtoneProperty, value);
        }

        public List<PatternData> ColorChecker
        {
            get => (List<PatternData>)GetValue(ColorCheckerProperty);
            set => SetValue(ColorCheckerProperty, value);
        }

        public List<PatternData> GrayScale
        {
            get => (List<PatternData>)GetValue(GrayScaleProperty);
            set => SetValue(GrayScaleProperty, value);
        }

        private void GroupPatterns(List<PatternData> patterns)
        {
            // A null list leaves all three properties at their defaults.
            if (patterns == null) return;
            // GroupBy keeps each group's patterns in their input order. CategoryName must not be
            // null, because the key is trimmed below.
            List<IGrouping<string, PatternData>> groupedPatterns = patterns.GroupBy(x => x.CategoryName).ToList();

            foreach (IGrouping<string, PatternData> pattern in groupedPatterns)
            {
                // Trailing NUL characters are trimmed before comparing. Keys that differ only in
                // that padding form separate groups that match the same case. When that happens,
                // the later group replaces the earlier one.
                switch (pattern.Key.TrimEnd('\0'))
                {
                    case "ColorChecker":
                        ColorChecker = pattern.ToList();
                        break;
                    case "CC SV Fleshtones":
                        Fleshtone = pattern.ToList();
                        break;
                    case "Grayscale":
                        GrayScale = pattern.ToList();
                        break;
                }
            }
        }
    }
}
