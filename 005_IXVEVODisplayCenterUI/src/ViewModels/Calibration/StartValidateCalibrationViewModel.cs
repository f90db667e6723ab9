/*
 * Drives the validation step of the calibration wizard. The Loaded command hides the previous
 * window and moves the validation crosshair window to the target monitor. The Start command hides
 * the earlier wizard windows, attaches the success and failure handlers and asks the calibration
 * handler to validate. A modal progress ring is queued on the UI dispatcher and kept in
 * progressRing, which the status, success and failure handlers update or close. Success opens the
 * delta-E report when data came back, failure closes the ring and shows an alert, and Back and
 * Close leave the step.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.Common.Enums;


namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class StartValidateCalibrationViewModel
    {
        private readonly ILogger logger = default;
        private ICalibrationHandler calibrationHandler;
        /// <summary>
        /// Stays null until the queued dialog work runs, so every handler checks it first; the
        /// failure handler sets it back to null after closing the ring.
        /// </summary>
        private ProgressRingView? progressRing;

        /// <summary>
        /// Hidden on Loaded rather than closed, so that Back can show it again outside HDR mode.
        /// </summary>
        public Window? PreviousWindow { get; private set; }
        public RelayCommand StartValidationCalibrationLoadedCommand { get; private set; }
        public RelayCommand StartValidateButtonCommand { get; private set; }
        public RelayCommand BackButtonCommand { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }

        public StartValidateCalibrationViewModel(ICalibrationHandler calibrationHandler, ILogger logger, Window previousWindow = null)
        {
            PreviousWindow = previousWindow;
            this.calibrationHandler = calibrationHandler;
            this.logger = logger;
            // The status event is attached for the object's whole life, while the success and
            // failure events are attached only when Start is pressed.
            calibrationHandler.CalibrationStatusChanged += CalibrationHandler_CalibrationStatusChanged;
            StartValidationCalibrationLoadedCommand = new RelayCommand(StartValidateCalibrationLoaded);
            StartValidateButtonCommand = new RelayCommand(StartButtonExecute);
            BackButtonCommand = new RelayCommand(BackButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
        }

        internal void CalibrationHandler_ValidationFailed(IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.Status status)
        {
            logger.WriteLog(EventLevel.Error, "Validation Event: Validation Failed ");
            // Closing the ring and opening the alert are queued to the dispatcher, since WPF
            // windows may only be touched from their owning thread.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                if (progressRing != null)
                {
                    progressRing.Close();
                    // Clearing the field keeps later status or success callbacks from touching the
                    // closed ring.
                    progressRing = null;
                }
                // Requests alert screen 0 and passes the previous window's name, or null when
                // there is no previous window.
                CommonDialogHandler.ShowAlertWindow(0, PreviousWindow?.Name);
            }
            );
        }

        internal void CalibrationHandler_CalibrationStatusChanged(IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.CalibrationStatus calibrationStatus)
        {
            // Stays empty for every status except ValidationStarted, so any other status replaces
            // the ring text with an empty string.
            string progressText = string.Empty;
            logger.WriteLog(EventLevel.Informational, $"Calibration status changed : {calibrationStatus}");

            if (calibrationStatus == CalibrationEnums.CalibrationStatus.ValidationStarted)
            {
                progressText = IXVEVO.DisplayCenter.UI.Resources.Resources.ValidatingCalibratedData;
            }
            if (progressRing != null)
            {
                // The null check runs on the calling thread, so no text update is queued before
                // the ring exists.
                Application.Current.Dispatcher.BeginInvoke(() => { progressRing.UpdateProgressViewText(progressText); });
            }
        }

        internal void CalibrationHandler_ValidationSucceeded(List<ValidationData> validationDatas)
        {
            // With no ring, this handler does nothing, and no report opens.
            if (progressRing != null)
            {
                Application.Current.Dispatcher.BeginInvoke(() => { progressRing.Close(); });
                logger.WriteLog(EventLevel.Informational, "Validation Event: Validation Completed ");

                // The report opens only for a non-null list with at least one entry; an empty list
                // just closes the ring and logs.
                if (validationDatas?.ToList() != null && validationDatas?.ToList().Count > 0)
                {
                    calibrationHandler.GetCalibrationPresetName(out string presetName);
                    // The preset name is read from the handler into the shared static
                    // CalibrationData before the report is built.
                    CalibrationData.PresetName = presetName;
                    logger.WriteLog(EventLevel.Informational, "Validation Completed: " + CalibrationData.PresetName);
                    CIEDeltaEReportView deltaEReportView = new CIEDeltaEReportView(logger, CalibrationOptions.IsHDR);
                    // ToList gives the report its own list, so later changes to the handler's list
                    // don't alter what the report holds.
                    deltaEReportView.SetValidationData(validationDatas.ToList());
                    deltaEReportView.Show();
                }
            }
        }

        private void StartValidateCalibrationLoaded()
        {
            PreviousWindow?.Hide();
            GoyaWindowHandler.MoveWindowToTargetMonitor(CommonDialogHandler.GetWindow("CrossHairWinValidation"));
            logger.WriteLog(EventLevel.Informational, "StartValidateCalibrationViewModel:StartValidateCalibrationLoaded");
        }

        private void StartButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, "Entering StartButtonExecute");
            CommonDialogHandler.HideWindow("InstrumentDetectedWin");
            CommonDialogHandler.HideWindow("ColorCalibrationStandardWin");
            CommonDialogHandler.HideWindow("ColorCalibrationUseCaseWin");
            CommonDialogHandler.HideWindow("CalibrationTypeWin");
            CommonDialogHandler.HideWindow("ColorPresetWin");
            CommonDialogHandler.HideWindow("PresetWelcomeWin");
            CommonDialogHandler.HideWindow("SimulateDeviceWin");
            CommonDialogHandler.HideWindow("CrossHairWin");
            CommonDialogHandler.HideWindow("CrossHairWinValidation");
            CommonDialogHandler.CloseWindow("StatusAlertDialogWin");
            // Removing before adding keeps a single subscription of each handler even when Start
            // is pressed more than once.
            calibrationHandler.ValidationSucceeded -= CalibrationHandler_ValidationSucceeded;
            calibrationHandler.ValidationFailed -= CalibrationHandler_ValidationFailed;
            calibrationHandler.ValidationSucceeded += CalibrationHandler_ValidationSucceeded;
            calibrationHandler.ValidationFailed += CalibrationHandler_ValidationFailed;
            ExecuteValidationLoadTask();

        }

        /// <summary>
        /// Calibration validation load thread
        /// </summary>
        public void ExecuteValidationLoadTask()
        {
            try
            {
                // BeginInvoke returns at once, so the modal ShowDialog loop doesn't block this
                // method, and validation starts without waiting for the ring to appear.
                Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    progressRing = new ProgressRingView(IXVEVO.DisplayCenter.UI.Resources.Resources.ValidatingCalibratedData, null, true);
                    progressRing.ShowDialog();
                });
                // Validates against the serial number held in shared CalibrationOptions; an
                // exception thrown synchronously here is only logged.
                calibrationHandler.ValidateCalibration(CalibrationOptions.serialNumber);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private void BackButtonExecute()
        {
            // In HDR mode Back closes GoyaStarterWin instead of reshowing the previous window;
            // both paths then close the crosshair window.
            if (CalibrationOptions.IsHDR)
            {
                CommonDialogHandler.CloseWindow("GoyaStarterWin");
            }
            else
            {
                PreviousWindow?.Show();
            }
            CommonDialogHandler.CloseWindow("CrossHairWinValidation");
        }

        private void CloseButtonExecute()
        {
            // Clears the shared calibration values and stops the walkthrough before closing the
            // alert dialog.
            CalibrationData.ResetCalibrationValues();
            CommonDialogHandler.StopCalibrationWalkthrough();
            CommonDialogHandler.CloseWindow("StatusAlertDialogWin");
        }
    }
}
