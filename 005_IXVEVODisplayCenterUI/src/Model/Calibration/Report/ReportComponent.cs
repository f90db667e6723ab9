using System;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration.Report
{
    /// <summary>
    /// One group of a report's parts (charts, texts or tables) as the create screen edits it: the
    /// enum of its parts and the sum of the chosen flags.
    /// </summary>
    public class ReportComponent
    {
        public string ComponentTitle { get; set; }

        public Type ComponentType { get; set; }

        public int SelectedValues { get; set; }
    }
}
