using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Linq;
using static IXVEVO.DisplayCenter.UI.Enums.Calibration.Report.ReportEnum;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration.Report
{
    /// <summary>
    /// A calibration report's layout: its name, and the charts, texts and tables it shows, each a
    /// sum of the flags of its enum. The standard report shows every part; a new custom report
    /// starts with none. Saved as JSON by the repository, keyed by CalibrationId.
    /// </summary>
    public class ReportConfiguration : ObservableObject
    {
        private bool isSelected;

        public ReportConfiguration() : this(true)
        {
        }

        public ReportConfiguration(bool isStandardReport)
        {
            ReportName = string.Empty;
            if (isStandardReport)
            {
                ReportCharts = Enum.GetValues<ReportCharts>().Sum(x => (int)x);
                ReportTexts = Enum.GetValues<ReportTexts>().Sum(x => (int)x);
                ReportTables = Enum.GetValues<ReportTable>().Sum(x => (int)x);
            }
        }

        public Guid CalibrationId { get; set; }

        public string ReportName { get; set; }

        public int ReportCharts { get; set; }

        public int ReportTexts { get; set; }

        public int ReportTables { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }
    }
}
