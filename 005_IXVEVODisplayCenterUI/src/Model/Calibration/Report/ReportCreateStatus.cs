namespace IXVEVO.DisplayCenter.UI.Model.Calibration.Report
{
    /// <summary>
    /// Sent when the report create screen closes: whether a report was saved.
    /// </summary>
    public class ReportCreateStatus
    {
        public bool IsReportUpdated { get; set; }
    }
}
