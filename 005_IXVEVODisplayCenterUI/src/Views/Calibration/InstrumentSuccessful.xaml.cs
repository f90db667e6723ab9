/*
 * Confirms that a measuring instrument was found and sends the walkthrough on to its next step.
 * The XAML buttons bind to the three RelayCommand properties through DataContext = this. Next
 * reads the shared static CalibrationOptions.CalibrationMode to pick the follow-on window. Back
 * re-shows the window passed in, and Close ends the whole walkthrough through CommonDialogHandler.
 * The constructor also writes shared state, clearing CalibrationOptions.InstrumentLessCalibration.
 */
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for InstrumentSuccessful.xaml
    /// </summary>
    public partial class InstrumentSuccessful : Window
    {
        /// <summary>
        /// The window that Back shows again. It must be non-null, since BackButtonExecute calls
        /// Show on it with no check.
        /// </summary>
        Window previousWindow;
        private readonly ILogger logger = null;
        private ICalibrationHandler calibrationHandler;

        /// <summary>
        /// Gets or sets the back button command.
        /// </summary>
        public RelayCommand BackButtonCommand { get; private set; }
        /// <summary>
        /// Gets or sets the next button command.
        /// </summary>
        public RelayCommand NextButtonCommand { get; private set; }
        /// <summary>
        /// Gets or sets the close button command.
        /// </summary>
        public RelayCommand CloseButtonCommand { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentSuccessful"/> class.
        /// </summary>
        /// <param name="loggerInstance">The logger instance.</param>
        /// <param name="calibrationHandler">The calibration handler.</param>
        /// <param name="prevWindow">The previous window.</param>
        public InstrumentSuccessful(ILogger loggerInstance, ICalibrationHandler calibrationHandler, Window prevWindow)
        {
            this.InitializeComponent();
            // The main window owns this window, so it stays above the main window and is minimized
            // with it.
            this.Owner = App.Current.MainWindow;
            this.logger = loggerInstance;
            this.calibrationHandler = calibrationHandler;
            this.previousWindow = prevWindow;
            this.DataContext = this;

            // Initializing the commands.
            BackButtonCommand = new RelayCommand(BackButtonExecute);
            NextButtonCommand = new RelayCommand(NextButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
            this.dialogHeader.Text = Utilities.GetWindowTitileBarText();
            // Clears the shared static flag, so the walkthrough from this point is not marked as
            // instrument-less.
            CalibrationOptions.InstrumentLessCalibration = false;
        }

        /// <summary>
        /// Handler for the next button.
        /// </summary>
        void NextButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, "InstrumentSuccessful:NextButtonExecute");
            // CalibrationMode is stored as a uint, so each branch compares it with the enum value
            // cast to uint.
            if (CalibrationOptions.CalibrationMode == (uint)CalibrationModeOptions.Calibration)
            {
                // This window is hidden rather than closed and is passed on as the previous
                // window, so the next view can still reach it.
                Window view = new CalibrationTypeView(logger, calibrationHandler, this);
                this.Hide();
                view.Show();
            }

            else if (CalibrationOptions.CalibrationMode == (uint)CalibrationModeOptions.CalibrationAndDefaultPreset)
            {
                Window view = new CalibColorPresetView(logger, calibrationHandler, this);
                this.Hide();
                view.Show();
            }

            else if (CalibrationOptions.CalibrationMode == (uint)CalibrationModeOptions.DefaultPresetOnly)
            {
                // Unlike the combined calibration-and-preset branch, no previous window is passed,
                // and the new view is shown before this one is hidden.
                CalibColorPresetView presetView = new CalibColorPresetView(logger, calibrationHandler, null);
                presetView.Show();
                this.Hide();
            }
            else
            {
                // Every other mode value, including Validation, goes to the start screen.
                ShowStartCalibrationScreen();
            }
        }

        /// <summary>
        /// Handler for the back button.
        /// </summary>
        void BackButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, "InstrumentSuccessful:BackButtonExecute");
            // The previous window is shown first and this one hidden after, so at least one wizard
            // window stays visible at all times.
            this.previousWindow.Show();

            this.Hide();
        }

        /// <summary>
        /// Handler for the close button.
        /// </summary>
        void CloseButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, "InstrumentSuccessful:CloseButtonExecute");
            // Closing is left to the shared handler, which ends the walkthrough rather than only
            // this window.
            CommonDialogHandler.StopCalibrationWalkthrough();
        }

        /// <summary>
        /// Shows the start calibration screen.
        /// </summary>
        void ShowStartCalibrationScreen()
        {
            logger.WriteLog(EventLevel.Informational,"InstrumentSuccessful:ShowStartCalibrationScreen");

            // Only Validation gets the validation start view. Any other mode that reaches here
            // gets the colour-calibration start view.
            if (CalibrationOptions.CalibrationMode != (uint)CalibrationModeOptions.Validation)
            {


                StartColorCalibrationView startCalibrationView = new StartColorCalibrationView(this.calibrationHandler, this.logger, this);
                // ShowDialog blocks here until the start view closes. This window is not hidden on
                // this path, unlike in NextButtonExecute.
                startCalibrationView.ShowDialog();

            }
            else
            {
                StartValidateCalibrationView stcv = new StartValidateCalibrationView(calibrationHandler, logger, this);
                stcv.ShowDialog();

            }
        }
    }
}
