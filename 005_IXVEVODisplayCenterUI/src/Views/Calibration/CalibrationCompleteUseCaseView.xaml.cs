/*
 * Shows the calibration-complete window for a use-case profile; its view model is created with the
 * window, bound as DataContext, and the main window is set as owner.
 */
using System.Windows;

using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    public partial class CalibrationCompleteUseCaseView : Window
    {
        public CalibrationCompleteUseCaseViewModel ViewModel { get; } = new CalibrationCompleteUseCaseViewModel();

        /// <summary>
        /// Calibration Complete UseCase View Instatiating
        /// </summary>
        public CalibrationCompleteUseCaseView()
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
