/*
 * Shows the calibration-type step of the wizard; the view model receives the previous window, the
 * logger and the calibration handler, so the selection logic runs there.
 */
using System.Windows;

using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    public partial class CalibrationTypeView : Window
    {
        /// <summary>
        /// Calibration Type View Instantiating
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="calibrationHandler"></param>
        /// <param name="previousWindow"></param>
        public CalibrationTypeView(ILogger loggerInstance, ICalibrationHandler calibrationHandler, Window previousWindow = null)
        {
            this.InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            DataContext = new CalibrationTypeViewModel(previousWindow, loggerInstance, calibrationHandler);
            // The null-conditional call lets the window open without a logger; the view model
            // still receives whatever logger was passed in.
            loggerInstance?.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, " Load Color Preset Type Page ");
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            (DataContext as CalibrationTypeViewModel)?.CalibrationTypeViewLoadedCommand?.Execute(null);
        }
    }
}
