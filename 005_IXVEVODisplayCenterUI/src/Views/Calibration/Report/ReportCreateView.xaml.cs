/*
 * Hosts the report-creation form. It builds its own ReportCreateViewModel as the DataContext, and
 * RequestCloseView passes a close request to that view model.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportCreateView.xaml
    /// </summary>
    public partial class ReportCreateView : UserControl
    {
        public ReportCreateView()
        {
            InitializeComponent();
            this.DataContext = new ReportCreateViewModel();
        }

        /// <summary>
        /// Returns the view model's answer. It returns true when the DataContext is null or has
        /// been replaced by something other than a ReportCreateViewModel.
        /// </summary>
        public bool RequestCloseView()
        {
            bool isCloseAllowed = true;
            if (this.DataContext != null && this.DataContext is ReportCreateViewModel)
            {
                isCloseAllowed = (this.DataContext as ReportCreateViewModel).RequestClose();
            }

            return isCloseAllowed;
        }
    }
}
