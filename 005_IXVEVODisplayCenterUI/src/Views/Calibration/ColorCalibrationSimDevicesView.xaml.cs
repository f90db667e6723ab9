/*
 * Hosts the simulated-device calibration window, parented to the application's main window. The
 * constructor gets the window that CommonDialogHandler returns for the "SimulateDeviceWin" key and
 * builds the view model from it, the logger and the display handler's calibration handler. It then
 * binds that view model and gives it the embedded calibration panel's view model. Closing the
 * window tells the view model to close the simulated-device calibration.
 */
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.DisplayCenter.UI.Views;
using System.Windows;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ColorCalibrationSimDevicesView.xaml
    /// </summary>
    public partial class ColorCalibrationSimDevicesView : Window
    {
        /// <summary>
        /// ColorCalibrationSimDevicesView constructor
        /// </summary>
        public ColorCalibrationSimDevicesView(ILogger logger, IDisplayHandler displayHandler)
        {
            InitializeComponent();
            this.Owner = App.Current.MainWindow;
            Window simulateDeviceWin = CommonDialogHandler.GetWindow("SimulateDeviceWin");
            ViewModel = new ColorCalibrationSimDevicesViewModel(simulateDeviceWin, logger, displayHandler.CalibrationHandler);
            this.DataContext = ViewModel;
            // This must run after InitializeComponent, which creates the named calibration element
            // whose view model is shared here.
            ViewModel.Calibration = this.calibration.ViewModel;
        }

        /// <summary>
        /// Gets view model for the current view.
        /// </summary>
        public ColorCalibrationSimDevicesViewModel ViewModel { get; private set; }

        /// <summary>
        /// Closes the simulated devices calibration when the window is closing.
        /// </summary>
        /// <param name="e"> Cancel Event arguments </param>
        private void ColorCalibrationUseCaseWinClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This runs on Closing, so the view model acts before the window is gone. The cancel
            // arguments are left untouched, so closing always goes ahead.
            ViewModel.CloseSimDevicesCalibrationWindow();
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.ColorCalibrationSimDeviceLoadedCommand?.Execute(null);
        }
    }
}
