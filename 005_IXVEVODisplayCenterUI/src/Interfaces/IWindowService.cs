using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using System;

namespace IXVEVO.DisplayCenter.UI.Interfaces
{
    /// <summary>
    /// Opens the window of a report view model.
    /// </summary>
    public interface IWindowService
    {
        void Show<TViewModel>() where TViewModel : class;

        ReportEnums.DialogResult ShowDialog<TViewModel>(Array args = null, string ownerWindow = "") where TViewModel : class;
    }
}
