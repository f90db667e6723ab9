/*
 * Opens the start-calibration window at the full size of the primary screen, owned by the main
 * window. Its view model is built from the handler, logger and previous window.
 */
using System.Windows;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
	/// Window class for start calibration.
	/// </summary>
	public partial class StartColorCalibrationView : Window
	{
        public StartColorCalibrationView(ICalibrationHandler calibrationHandler, ILogger logger, Window previousWindow = null)
		{
			this.InitializeComponent();
			this.Owner = Application.Current.MainWindow;
			this.Height = SystemParameters.PrimaryScreenHeight;
			this.Width = SystemParameters.PrimaryScreenWidth;
            this.DataContext = new StartColorCalibrationViewModel(calibrationHandler, logger, previousWindow);
            // On closing, removes the view model's three calibration handlers from the handler's
            // events; removing a handler that was never attached does nothing.
            this.Closing += (s, e) =>
            {
				calibrationHandler.CalibrationStatusChanged -= (this.DataContext as StartColorCalibrationViewModel).CalibrationHandler_CalibrationStatusChanged;
				calibrationHandler.CalibrationFailed -= (this.DataContext as StartColorCalibrationViewModel).CalibrationHandler_calibrationFailed;
				calibrationHandler.CalibrationSucceeded -= (this.DataContext as StartColorCalibrationViewModel).CalibrationHandler_CalibrationSucceeded;
			};
		}

		private void ViewLoaded(object sender, RoutedEventArgs e)
		{
			(this.DataContext as StartColorCalibrationViewModel)?.StartColorCalibrationLoadedCommand?.Execute(null);
		}
	}
}
