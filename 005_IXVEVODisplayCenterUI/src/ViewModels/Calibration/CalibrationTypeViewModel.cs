/*
 * Lets the user pick one of three calibration paths (standard, use case or simulate device) and
 * opens the matching window. Each choice resets the shared CalibrationData and records a type
 * string: "STD", "USECASE" or "SIMULATE". It then hands the window registered as
 * "CalibrationTypeWin" to the next view as the one to return to, along with the logger and
 * calibration handler received in the constructor. On load the earlier window is hidden. Back
 * shows it again and closes this window, and Close ends the walkthrough only after the user
 * confirms.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

/// <summary>
/// Represents the ViewModel for the Calibration Type  window. Acts as the data context for the corresponding View.
/// </summary>
public class CalibrationTypeViewModel : ObservableRecipient
{
    #region Private Member Variables

        private string dialogHeader;
        private readonly ILogger logger;
        /// <summary>
        /// This class only hands the handler on to the next view. Like the logger, it stays null
        /// when just the parameterless constructor is used.
        /// </summary>
        private ICalibrationHandler calibrationHandler;
    #endregion

    #region Constructor and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationTypeViewModel"/> class.
        /// </summary>
        public CalibrationTypeViewModel()
        {
            CalibrationTypeViewLoadedCommand = new RelayCommand(CalibrationTypeViewLoaded);
            StandardButtonCommand = new RelayCommand(StandardButtonExecute);
            UsecaseButtonCommand = new RelayCommand(USecaseButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
            BackButtonCommand = new RelayCommand(BackButtonExecute);
            SimulateButtonCommand = new RelayCommand(SimulateButtonExecute);
            var header = Resources.Resources.CreateNewWelcomeHeader;
            // CalibrationOptions stores the mode as a uint, so the enum is cast for the
            // comparison. Any value other than Modify keeps the create-new header.
            if ((uint)CalibrationMode.Modify == CalibrationOptions.CalibrationMode)
            {
                header = Resources.Resources.ModifyWelcomeHeader;
            }
            DialogHeader = header;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationTypeViewModel"/> class with the specified preview window, 
        /// logger instance and Calibration Handler.
        /// </summary>
        /// <param name="previousWindow">The window from which to navigate to calibration type view.</param>
        /// <param name="loggerInstance">The logger instance.</param>
        /// <param name="calibrationHandler">The calibration handler from which to navigate to.</param>
        public CalibrationTypeViewModel(Window previousWindow, ILogger loggerInstance, ICalibrationHandler calibrationHandler) : this()
        {
            // The chained parameterless constructor has already built the commands and header
            // before these values are stored.
            this.PreviousWindow = previousWindow;
            this.logger = loggerInstance;
            this.calibrationHandler = calibrationHandler;
        }
    #endregion

    #region Public Properties

        
        /// <summary>
        /// Gets the current window.
        /// </summary>
        public Window PreviousWindow { get; private set; }

        /// <summary>
        /// Gets the calibration type view loaded command.
        /// </summary>
        public RelayCommand CalibrationTypeViewLoadedCommand { get; private set; }

        /// <summary>
        /// Gets the standard button command.
        /// </summary>
        public RelayCommand StandardButtonCommand { get; private set; }

        /// <summary>
        /// Gets the  USe Case button command.
        /// </summary>
        public RelayCommand UsecaseButtonCommand { get; private set; }

        /// <summary>
        /// Gets the  Close button command.
        /// </summary>
        public RelayCommand CloseButtonCommand { get; private set; }

        /// <summary>
        /// Gets the Back button command.
        /// </summary>
        public RelayCommand BackButtonCommand { get; private set; }

        /// <summary>
        /// Gets the Simulate button command.
        /// </summary>
        public RelayCommand SimulateButtonCommand { get; private set; }

        /// <summary>
        /// Gets or sets the Header value.
        /// </summary>
        public string DialogHeader
        {
            get { return dialogHeader; }
            set { SetProperty(ref dialogHeader, value); }
        }

    #endregion
    #region Private Methods

    /// <summary>
    /// Calibration Type window loaded method.
    /// </summary>
    private void CalibrationTypeViewLoaded()
        {
            // The earlier window is hidden rather than closed, so Back can show it again. Nothing
            // happens when no previous window was given.
            this.PreviousWindow?.Hide();
        }

        /// <summary>
        /// This method navigates to calibration type to ColorCalibrationStandardView.
        /// </summary>
        private void StandardButtonExecute()
        {
            // Values from an earlier pass are reset before this path's type is recorded, and the
            // same order is used by all three choices.
            CalibrationData.ResetCalibrationValues();
            CalibrationData.CalibrationType = "STD";
            // The standard view takes the window as its first argument, while the use-case and
            // simulate views take it last.
            var window = new ColorCalibrationStandardView(CommonDialogHandler.GetWindow("CalibrationTypeWin"), logger, calibrationHandler);
            window.Show();
        }

        /// <summary>
        /// This method navigates to calibration type to ColorCalibrationUseCaseView.
        /// </summary>
        private void USecaseButtonExecute()
        {
            CalibrationData.ResetCalibrationValues();
            CalibrationData.CalibrationType = "USECASE";
            var window = new ColorCalibrationUseCaseView(logger, calibrationHandler, CommonDialogHandler.GetWindow("CalibrationTypeWin"));
            window.Show();
        }

        /// <summary>
        /// This method navigates to calibration type to SimulateDeviceView.
        /// </summary>
        private void SimulateButtonExecute()
        {
            CalibrationData.ResetCalibrationValues();
            CalibrationData.CalibrationType = "SIMULATE";
            var window = new SimulateDeviceView(logger, calibrationHandler, CommonDialogHandler.GetWindow("CalibrationTypeWin"));
            window.Show();
        }

        /// <summary>
        /// Closes the button execute.
        /// </summary>
        private static void CloseButtonExecute()
        {
            // Only a true result from the confirmation stops the walkthrough. Otherwise the type
            // window stays open.
            if (CommonDialogHandler.ConfirmCancellation(CommonDialogHandler.GetWindow("CalibrationTypeWin"), false))
            {
                CommonDialogHandler.StopCalibrationWalkthrough();
            }
        }

        /// <summary>
        ///  Back button navigates to Welcome page
        /// </summary>
        private void BackButtonExecute()
        {
            // The earlier window is shown before this one is closed, so the user always has a
            // visible window.
            this.PreviousWindow?.Show();
            CommonDialogHandler.CloseWindow("CalibrationTypeWin");
        }
    #endregion
}
