/*
 * Shows the calibration-complete summary window, binding a view model created with the window as
 * its DataContext and setting the main window as owner.
 */
using System.Windows;

using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    public partial class CalibrationCompleteView : Window
    {
        public CalibrationCompleteViewModel ViewModel { get; } = new CalibrationCompleteViewModel();

        /// <summary>
        /// Calibration Complete View Instatiating
        /// </summary>
        public CalibrationCompleteView()
        {
            this.InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            DataContext = ViewModel;
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.CalibrationCompleteLoadedCommand?.Execute(null);
        }
    }
}
