/*
 * A confirmation window. Each button stores Success or Failure in the window's own DialogResult
 * property and then closes the window. The code that opened it can then read the choice.
 */
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration.Report;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportConfirmationView.xaml
    /// </summary>
    public partial class ReportConfirmationView : Window, IBaseView
    {
        /// <summary>
        /// This property hides Window's nullable-bool DialogResult, so setting it does not end
        /// ShowDialog; Close does. Closing any other way leaves its current value.
        /// </summary>
        public ReportEnums.DialogResult DialogResult { get; set; }

        public ReportConfirmationView()
        {
            InitializeComponent();
        }

        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = ReportEnums.DialogResult.Success;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = ReportEnums.DialogResult.Failure;
            Close();
        }
    }
}
