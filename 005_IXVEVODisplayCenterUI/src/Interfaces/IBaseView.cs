using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;

namespace IXVEVO.DisplayCenter.UI.Interfaces
{
    /// <summary>
    /// A report window that leaves its result for the window service to read.
    /// </summary>
    public interface IBaseView
    {
        ReportEnums.DialogResult DialogResult { get; }
    }
}
