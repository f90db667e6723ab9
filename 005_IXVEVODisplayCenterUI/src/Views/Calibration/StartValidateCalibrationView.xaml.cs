/*
 * Opens the start-validation window sized to the primary screen and owned by the main window; its
 * view model receives the handler, logger and previous window.
 */
using System.Windows;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Window class for start validation.
    /// </summary>
    public partial class StartValidateCalibrationView : Window
    {
       
        public StartValidateCalibrationView(ICalibrationHandler calibrationHandler, ILogger logger, Window previousWindow = null)
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            // Uses the primary screen's size in device-independent units, whichever screen the
            // owner is on.
            this.Height = SystemParameters.PrimaryScreenHeight;
            this.Width = SystemParameters.PrimaryScreenWidth;
            this.DataContext = new StartValidateCalibrationViewModel(calibrationHandler, logger, previousWindow);
            // When the window is closing, the view model's methods are removed from the handler's
            // status, validation-failed and validation-succeeded events. The view model instance
            // is the same one set as DataContext here.
            this.Closing += (s, e) =>
            {
                calibrationHandler.CalibrationStatusChanged -= (this.DataContext as StartValidateCalibrationViewModel).CalibrationHandler_CalibrationStatusChanged;
                calibrationHandler.ValidationFailed -= (this.DataContext as StartValidateCalibrationViewModel).CalibrationHandler_ValidationFailed;
                calibrationHandler.ValidationSucceeded -= (this.DataContext as StartValidateCalibrationViewModel).CalibrationHandler_ValidationSucceeded;
            };
		}

        private void ViewLoaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as StartValidateCalibrationViewModel)?.StartValidationCalibrationLoadedCommand?.Execute(null);
        }
    }
}
