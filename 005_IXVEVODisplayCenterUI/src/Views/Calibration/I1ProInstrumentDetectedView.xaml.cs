/*
 * Shows the window for a detected instrument. It builds its view model with the logger,
 * calibration handler and the window to return to. It listens for the view model's meter-check
 * failure. On failure, it closes the instrument-detected window by name and shows alert 6 against
 * the colour instrument window. The subscription is removed when this window is closing.
 */
using IXVEVO.Displays.Log;
using System;
using System.ComponentModel;
using System.Windows;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for I1ProInstrumentDetectedView.xaml
    /// </summary>
    public partial class I1ProInstrumentDetectedView : Window
    {
        #region Variable declaration
        private readonly ILogger _logger;
        #endregion

        #region Properties
        /// <summary>
        /// Created in the constructor and used as the data context, so XAML bindings and commands
        /// go to it.
        /// </summary>
        public I1ProInstrumentDetectedViewModel ViewModel { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for I1ProInstrumentDetectedView
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="calibrationHandler"></param>
        /// <param name="previousWindow"></param>
        public I1ProInstrumentDetectedView(ILogger loggerInstance, ICalibrationHandler calibrationHandler, Window previousWindow = null)
        {
            InitializeComponent();
            _logger = loggerInstance;
            Owner = Application.Current.MainWindow;
            // previousWindow may be null; it is handed to the view model unchanged.
            ViewModel = new I1ProInstrumentDetectedViewModel(_logger, calibrationHandler, previousWindow);
            DataContext = ViewModel;
            // Paired with the unsubscribe in the closing handler, so a closed window no longer
            // reacts to failures.
            ViewModel.MeterCheckFailed += OnMeterCheckFailed;
        }
        #endregion

        #region Private Methods
        /// <summary>
        ///  Event for Meter Check Failed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMeterCheckFailed(object sender, EventArgs e)
        {
            // Queued on the dispatcher so the window work runs on the UI thread, whatever thread
            // raised the event.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                CommonDialogHandler.CloseWindow("InstrumentDetectedWin");
                // When no window named ColorInstrumentWin is found, the ?. passes a null name to
                // the alert.
                var meterWindow = CommonDialogHandler.GetWindow("ColorInstrumentWin");
                CommonDialogHandler.ShowAlertWindow(6, meterWindow?.Name);
            }));
        }

        /// <summary>
        /// OnInstrumentDetectedWindowClosing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstrumentDetectedWindowClosing(object sender, CancelEventArgs e)
        {
            // The null check covers a closing that happens before ViewModel is assigned.
            if (ViewModel != null)
            {
                ViewModel.MeterCheckFailed -= OnMeterCheckFailed;
            }
        }
        #endregion
    }
}
