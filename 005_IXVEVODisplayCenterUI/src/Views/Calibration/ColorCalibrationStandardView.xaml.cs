/*
 * Hosts the standard calibration window, parented to the main window. The constructor builds its
 * view model from the previous window, the logger and the calibration handler, and binds it. It
 * then gives the view model the embedded calibration panel's view model, so the window's logic
 * drives that panel.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ColorCalibrationStandardView.xaml
    /// </summary>
    public partial class ColorCalibrationStandardView : Window
    {
        /// <summary>
        /// ColorCalibrationStandardView constructor
        /// </summary>
        public ColorCalibrationStandardView(Window previousWindow = null, ILogger logger = null, ICalibrationHandler calibrationHandler = null)
        {
            InitializeComponent();
            this.Owner = App.Current.MainWindow;
            // All three arguments are optional and passed on as given, so the view model may
            // receive null for any of them.
            ViewModel = new ColorCalibrationStandardViewModel(previousWindow, logger, calibrationHandler);
            this.DataContext = ViewModel;
            // This needs InitializeComponent to have run first, because that call creates the
            // named calibration element.
            ViewModel.Calibration = this.calibration.ViewModel;
        }

        /// <summary>
        /// Gets view model for the current view.
        /// </summary>
        public ColorCalibrationStandardViewModel ViewModel { get; private set; }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.ColorCalibrationStdLoadedCommand?.Execute(null);
        }

        private void ViewClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.ColorCalibrationStdClosingCommand?.Execute(null);
        }
    }
}
