/*
 * Runs the colour-preset screen of the calibration walkthrough, whose headers and Next behaviour
 * depend on CalibrationOptions.CalibrationMode. In recalibration mode, Next starts a preset read
 * on the calibration handler, hides the ColorPresetWin window and shows a modal progress ring. The
 * handler's CalibrationPresetReadCompleted event then closes the ring and either opens the
 * start-calibration screen or shows an error window. In restart-initial mode, Next opens the
 * calibration type screen instead. The constructor subscribes to the handler's events, so the
 * handler passed in must not be null.
 */
using System;
using System.Diagnostics.Tracing;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class CalibColorPresetViewModel : ViewModelBase
    {
        private ILogger logger = null;
        private ICalibrationHandler calibrationHandler = null;
        private string dialogHeader;
        private string headerText;

        private ProgressRingView progressRing;
        public RelayCommand NextButtonCommand { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }
        public string DialogHeader
        {
            get { return dialogHeader; }
            set { dialogHeader = value; OnPropertyRaised("DialogHeader"); }
        }
        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; OnPropertyRaised("HeaderText"); }
        }
        public CalibColorPresetViewModel(ILogger logger, ICalibrationHandler calibrationHandler)
        {
            this.logger = logger;
            NextButtonCommand = new RelayCommand(NextButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
            string dialogHeaderText = Resources.Resources.ModifyWelcomeHeader;
            string headerText = Resources.Resources.ColorPresetTitle;
            // Recalibration swaps both texts; every other mode keeps the modify-welcome header and
            // the colour-preset title.
            if ((uint)CalibrationMode.Recalibration == CalibrationOptions.CalibrationMode)
            {
                dialogHeaderText = Resources.Resources.Recalibrate;
                headerText = Resources.Resources.RecalibrateColorPresetTitle;
            }

            DialogHeader = dialogHeaderText;
            HeaderText = headerText;
            this.calibrationHandler = calibrationHandler;
            // These two events report the outcome of the read started by ExecutePresetRead.
            calibrationHandler.CalibrationPresetReadCompleted += OnCalibrationPresetReadCompleted;
            calibrationHandler.CalibrationFailed += Calibration_CalibrationFailed;
        }

        /// <summary>
        /// This is  a callback function when preset data read from calibration is completed
        /// </summary>
        /// <param name="errorStatus">1 on success, otherwise the read failed.</param>
        internal void OnCalibrationPresetReadCompleted(int errorStatus)
        {
            logger.WriteLog(EventLevel.Informational, "Calibration Event: Calibration Preset Read Completed");

            // Queued on the application dispatcher, the same queue the ring is shown from, so it
            // runs after the action that created the ring. ShowDialog's nested message loop lets
            // it run while the ring is open, and the null check covers a ring that was never
            // created.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                progressRing?.Close();
                progressRing = null;
            }));

            // Only 1 counts as success; any other status, 0 included, shows the error window.
            if (errorStatus == 1)
            {
                CommonDialogHandler.ShowStartCalibrationScreen(calibrationHandler, logger, CommonDialogHandler.GetWindow("ColorPresetWin"));
            }
            else
            {
                logger.WriteLog(EventLevel.Error, "Calibration Event: Calibration Preset data Read Failed");
                ErrorWindowView errorWindowView = new ErrorWindowView(logger, Resources.Resources.GoyaCalibError);
                errorWindowView.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the same error as a failed read status, for failures reported through the
        /// CalibrationFailed event.
        /// </summary>
        internal void Calibration_CalibrationFailed(object sender, EventArgs e)
        {
            logger.WriteLog(EventLevel.Error, "Calibration Event: Calibration Preset data Read Failed");
            ErrorWindowView errorWindowView = new ErrorWindowView(logger, Resources.Resources.GoyaCalibError);
            errorWindowView.ShowDialog();
        }

        /// <summary>
        /// Navigation to next screen based on workflow
        /// </summary>
        private void NextButtonExecute()
        {
            // Runs in every mode, before the mode decides where Next leads.
            ResetCalibrationValues();
            // Modes other than these two do nothing beyond the reset.
            switch (CalibrationOptions.CalibrationMode)
            {
                case (uint)CalibrationMode.RestartInitialCalibration:
                    CalibrationTypeView calibrationTypeView = new CalibrationTypeView(this.logger, this.calibrationHandler, CommonDialogHandler.GetWindow("ColorPresetWin"));
                    calibrationTypeView.Show();
                    break;
                case (uint)CalibrationMode.Recalibration:
                    ExecutePresetRead();
                    break;
            }
        }

        /// <summary>
        /// Reads calibration preset data from the monitor when user clicks Next button
        /// </summary>
        private void ExecutePresetRead()
        {
            try
            {
                // Hiding the preset window and showing the ring are queued together; ShowDialog
                // blocks inside this queued action until the completion handler closes the ring.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CommonDialogHandler.HideWindow("ColorPresetWin");
                    this.progressRing = new ProgressRingView(Resources.Resources.FetchingPresetData, null, false);
                    this.progressRing.ShowDialog();
                }));
                // The read is started after the progress ring is queued; its result arrives later
                // through OnCalibrationPresetReadCompleted or CalibrationFailed.
                calibrationHandler.ExecutePresetReadOnReCalibrate();
                logger.WriteLog(EventLevel.Informational, "Read selected presets calibartion parameters  from monitor");
            }
            catch (InvalidOperationException exception)
            {
                logger.LogException(exception);
                Application.Current.Dispatcher.BeginInvoke(new Action(() => progressRing?.Close()));
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                Application.Current.Dispatcher.BeginInvoke(new Action(() => progressRing?.Close()));
            }
        }
        private static void ResetCalibrationValues()
        {
            // Each line turns null into an empty string and keeps any other value, so null becomes
            // empty and 2.2 stays 2.2; values already set are not cleared.
            CalibrationData.GamutType = string.IsNullOrEmpty(CalibrationData.GamutType) ? string.Empty : CalibrationData.GamutType;
            CalibrationData.WhitePointType = string.IsNullOrEmpty(CalibrationData.WhitePointType) ? string.Empty : CalibrationData.WhitePointType;
            CalibrationData.GammaValue = string.IsNullOrEmpty(CalibrationData.GammaValue) ? string.Empty : CalibrationData.GammaValue;
            CalibrationData.BrightnessValue = string.IsNullOrEmpty(CalibrationData.BrightnessValue) ? string.Empty : CalibrationData.BrightnessValue;
            CalibrationData.WorkTypeValue = string.IsNullOrEmpty(CalibrationData.WorkTypeValue) ? string.Empty : CalibrationData.WorkTypeValue;
            CalibrationData.LightBrightValue = string.IsNullOrEmpty(CalibrationData.LightBrightValue) ? string.Empty : CalibrationData.LightBrightValue;
        }
        private static void CloseButtonExecute()
        {
            // The walkthrough stops only when the user confirms; declining leaves the screen open.
            bool res = CommonDialogHandler.ConfirmCancellation(CommonDialogHandler.GetWindow("ColorPresetWin"), false);
            if (res)
                CommonDialogHandler.StopCalibrationWalkthrough();
        }
    }
}
