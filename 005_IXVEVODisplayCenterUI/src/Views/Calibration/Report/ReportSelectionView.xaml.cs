/*
 * Creates its own ReportSelectionViewModel with a WindowService and lets the hosting window ask
 * that view model whether it may close.
 */
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportSelectionView.xaml
    /// </summary>
    public partial class ReportSelectionView : UserControl
    {
        public ReportSelectionView()
        {
            InitializeComponent();
            DataContext = new ReportSelectionViewModel(new WindowService());
        }

        /// <summary>
        /// Update the report selection view model data context before redirecting to other view models
        /// </summary>
        /// <returns></returns>
        public bool RequestCloseView()
        {
            bool result = true;
            // Returns true when no ReportSelectionViewModel is attached; otherwise the view
            // model's RequestClose answer is passed back.
            if (DataContext != null && DataContext is ReportSelectionViewModel viewModel)
            {
                result = viewModel.RequestClose();
            }
            return result;
        }
    }
}
