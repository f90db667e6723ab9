/*
 * Hosts the use-case calibration window, parented to the main window. The constructor builds its
 * view model from the logger, the calibration handler and the optional previous window. It binds
 * that view model and passes it the embedded calibration panel's view model.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ColorCalibrationUseCaseView.xaml
    /// </summary>
    public partial class ColorCalibrationUseCaseView : Window
    {
        /// <summary>
        /// ColorCalibrationUseCaseView constructor
        /// </summary>
        public ColorCalibrationUseCaseView(ILogger logger, ICalibrationHandler calibrationHandler, Window previousWindow = null)
        {
            InitializeComponent();
            this.Owner = App.Current.MainWindow;
            // The previous window defaults to null when omitted. Unlike the standard view, it is
            // passed last here.
            ViewModel = new ColorCalibrationUseCaseViewModel(logger, calibrationHandler, previousWindow);
            this.DataContext = ViewModel;
            // This needs the calibration element that InitializeComponent creates.
            ViewModel.Calibration = this.calibration.ViewModel;
        }

        /// <summary>
        /// Gets view model for the current view.
        /// </summary>
        public ColorCalibrationUseCaseViewModel ViewModel { get; private set; }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.ColorCalibrationUseCaseLoadedCommand?.Execute(null);
        }

        private void ViewClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.ColorCalibrationUseCaseClosingCommand?.Execute(null);
        }
    }
}
