/*
 * Runs the welcome step of the colour preset walkthrough. The loaded command picks the header,
 * sub-header and body text from resources according to the shared static
 * CalibrationOptions.CalibrationMode, so that mode must be set before the view loads. Begin hides
 * the window registered as "PresetWelcomeWin" and passes on to meter detection, using the logger,
 * calibration handler and monitor stored by the constructor. Close asks the user to confirm first
 * and then stops the whole walkthrough.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using System.Windows;
using IXVEVO.DisplayCenter.UI.Resources;
using System.Diagnostics.Tracing;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class PresetWelcomeViewModel : ObservableRecipient
    {
        private readonly ILogger logger;
        private string presetWelcomeHeader;
        private string presetWelcomeSubHeader;
        private string presetWelcomeText;
        private ICalibrationHandler calibrationHandler;
        private MonitorDetail monitorModel;
        /// <summary>
        /// The handler and monitor are kept only so that Begin can pass them on to meter detection.
        /// </summary>
        public PresetWelcomeViewModel(ILogger loggerInstance, ICalibrationHandler calibrationHandler, MonitorDetail monitor)
        {
            this.logger = loggerInstance;
            this.calibrationHandler = calibrationHandler;
            this.monitorModel = monitor;
            this.PresetWelcomeLoadedCommand = new RelayCommand(PresetWelcomeLoadedExecute);
            this.BeginButtonCommand = new RelayCommand(BeginButtonExecute);
            this.CloseButtonCommand = new RelayCommand(CloseButtonExecute);
        }
        public RelayCommand PresetWelcomeLoadedCommand { get; private set; }
        public RelayCommand BeginButtonCommand { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }

        public string PresetWelcomeHeader
        {
            get { return this.presetWelcomeHeader; }
            set
            {
                // This setter raises the change notice even when the value is unchanged, while the
                // SetProperty setters below skip equal values.
                this.presetWelcomeHeader = value;
                this.OnPropertyChanged("PresetWelcomeHeader");
            }
        }
        public string PresetWelcomeSubHeader
        {
            get { return this.presetWelcomeSubHeader; }
            set
            {
                SetProperty(ref presetWelcomeSubHeader, value);
            }
        }
        public string PresetWelcomeText
        {
            get { return this.presetWelcomeText; }
            set
            {
                SetProperty(ref presetWelcomeText, value);
            }
        }

        private void PresetWelcomeLoadedExecute()
        {
            this.logger.WriteLog(EventLevel.Informational, $"Entering PresetWelcomeLoaded. Mode = {CalibrationOptions.CalibrationMode}");
            string headerText = string.Empty;
            string subHeaderText = string.Empty;
            string welcomeText = string.Empty;

            // Mode 1 selects the create-new texts and mode 2 the modify texts. Any other value
            // leaves all three strings empty, so the view shows blank text.
            if (1u == CalibrationOptions.CalibrationMode)
            {
                headerText = Resources.Resources.CreateNewWelcomeHeader;
                subHeaderText = Resources.Resources.CreateNewWelcomeSubHeader;
                welcomeText = Resources.Resources.CreateNewWelcomeText;
            }
            else if (2u == CalibrationOptions.CalibrationMode)
            {
                headerText = Resources.Resources.ModifyWelcomeHeader;
                subHeaderText = Resources.Resources.ModifyWelcomeSubHeader;
                welcomeText = Resources.Resources.ModifyWelcomeText;
            }
            // The values are assigned through the properties so that the bound view is notified of
            // each one.
            this.PresetWelcomeHeader = headerText;
            this.PresetWelcomeSubHeader = subHeaderText;
            this.PresetWelcomeText = welcomeText;
            this.logger.WriteLog(EventLevel.Informational, "Leaving PresetWelcomeLoaded");
        }

        private void BeginButtonExecute()
        {
            // Stored calibration values are cleared only when a new preset is being created (mode
            // 1). In mode 2 whatever CalibrationData already holds is carried into the later
            // steps.
            if (1u == CalibrationOptions.CalibrationMode)
            {
                // Resets calibration data
                CalibrationData.ResetCalibrationValues();
            }

            // The window is found by its registered name and hidden, not closed, before meter
            // detection takes over the walkthrough.
            Window window = CommonDialogHandler.GetWindow("PresetWelcomeWin");
            window.Hide();
            Utilities.MeterDetection(this.logger, this.calibrationHandler, this.monitorModel);
        }
        private static void CloseButtonExecute()
        {
            Window window = CommonDialogHandler.GetWindow("PresetWelcomeWin");
            // If the user declines the confirmation, the method returns and the walkthrough keeps
            // running.
            if (!CommonDialogHandler.ConfirmCancellation(window, false))
            {
                return;
            }
            CommonDialogHandler.StopCalibrationWalkthrough();
        }
    }
}
