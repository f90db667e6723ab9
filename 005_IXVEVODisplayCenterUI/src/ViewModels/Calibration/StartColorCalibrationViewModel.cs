/*
 * Runs the final step of the walkthrough. On load it hides the previous window and moves the
 * crosshair window to the target monitor. Start hides the earlier wizard windows by name, queues a
 * modal progress ring on the UI dispatcher and asks the calibration handler to calibrate the
 * display with the serial number stored in CalibrationOptions. The handler events subscribed in
 * the three-argument constructor carry the rest of the run: status changes update the ring text,
 * success closes the ring, broadcasts the preset names and opens the colour accuracy report, and
 * failure shows an alert. The progressRing field is shared between the start path and these event
 * handlers.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    /// <summary>
    /// The class has no base type, so no property raises change notices. Only the commands are
    /// bound.
    /// </summary>
    public class StartColorCalibrationViewModel
    {
        private readonly ILogger logger;
        private ICalibrationHandler calibrationHandler;
        private ProgressRingView progressRing;

        /// <summary>
        /// This constructor only builds the commands. The other constructor calls it first, so the
        /// commands exist before the handler events are subscribed.
        /// </summary>
        public StartColorCalibrationViewModel()
        {
            StartColorCalibrationLoadedCommand = new RelayCommand(StartColorCalibrationLoaded);
            StartButtonCommand = new RelayCommand(StartButtonExecute);
            BackButtonCommand = new RelayCommand(BackButtonExecute);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
        }
        public StartColorCalibrationViewModel(ICalibrationHandler calibrationHandler, ILogger logger, Window previousWindow) : this()
        {
            this.PreviousWindow = previousWindow;
            this.logger = logger;
            this.calibrationHandler = calibrationHandler;
            // These three subscriptions are the only route by which the calibration outcome
            // reaches this view model.
            this.calibrationHandler.CalibrationStatusChanged += CalibrationHandler_CalibrationStatusChanged;
            this.calibrationHandler.CalibrationFailed += this.CalibrationHandler_calibrationFailed;
            this.calibrationHandler.CalibrationSucceeded += this.CalibrationHandler_CalibrationSucceeded;
        }
        public Window PreviousWindow { get; private set; }
        public RelayCommand StartColorCalibrationLoadedCommand { get; private set; }
        public RelayCommand StartButtonCommand { get; private set; }
        public RelayCommand BackButtonCommand { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }
        private void StartColorCalibrationLoaded()
        {
            this.PreviousWindow?.Hide();
            var CrosshairWin = CommonDialogHandler.GetWindow("CrossHairWin");
            // The crosshair window is moved to the target monitor before the user presses Start.
            GoyaWindowHandler.MoveWindowToTargetMonitor(CrosshairWin);
            this.logger.WriteLog(EventLevel.Informational, "StartColorCalibrationViewModel:StartColorCalibrationLoaded");
        }
        private void StartButtonExecute()
        {
            this.logger.WriteLog(EventLevel.Informational, "Calibration Start");
            // Earlier wizard windows are hidden by their registered names, while the status alert
            // is closed. This leaves only the progress ring and later the report on screen.
            CommonDialogHandler.HideWindow("InstrumentDetectedWin");
            CommonDialogHandler.HideWindow("ColorCalibrationStandardWin");
            CommonDialogHandler.HideWindow("ColorCalibrationUseCaseWin");
            CommonDialogHandler.HideWindow("CalibrationTypeWin");
            CommonDialogHandler.HideWindow("ColorPresetWin");
            CommonDialogHandler.HideWindow("PresetWelcomeWin");
            CommonDialogHandler.HideWindow("SimulateDeviceWin");
            IXVEVO.DisplayCenter.UI.Helpers.Calibration.CommonDialogHandler.HideWindow("CrossHairWin");
            IXVEVO.DisplayCenter.UI.Helpers.Calibration.CommonDialogHandler.HideWindow("CrossHairWinValidation");
            IXVEVO.DisplayCenter.UI.Helpers.Calibration.CommonDialogHandler.CloseWindow("StatusAlertDialogWin");
            ExecuteCalibrationLoadTask();
        }

        public void ExecuteCalibrationLoadTask()
        {
            try
            {
                // BeginInvoke only queues the creation and ShowDialog of the ring, so
                // StartCalibration below runs without waiting for the modal dialog to open.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.progressRing = new ProgressRingView(Resources.Resources.InitializingCalibration, null,true);
                    this.progressRing.ShowDialog();

                }));
                ErrorCode status = ErrorCode.UnknownError;
                // The calibration targets the serial number held in the shared CalibrationOptions.
                status = this.calibrationHandler.StartCalibration(CalibrationOptions.serialNumber);
                if (status != ErrorCode.Success)
                {
                    this.logger.WriteLog(EventLevel.Error, "StartColorCalibrationViewModel:" + $"ExecuteCalibrationLoadTask: StartCalibration failed with error code {status}");
                    // The close is queued on the same dispatcher after the show, so it runs once
                    // the ring exists. The null check guards against a ring that a handler has
                    // already closed.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (this.progressRing != null)
                        {
                            this.progressRing.Close();
                            this.progressRing = null;
                        }
                    }));
                    // The alert receives the previous window's name, or null when there is none.
                    CommonDialogHandler.ShowAlertWindow(0, this.PreviousWindow?.Name);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from starting are logged and not rethrown, so the Start command
                // itself does not fail.
                this.logger.LogException(ex);
            }
        }
        
        internal void CalibrationHandler_CalibrationSucceeded(List<ValidationData> validationDatas)
        {
            // This handler does nothing at all, not even logging, unless a progress ring is still
            // open.
            if (this.progressRing != null)
            {
                // Closing and clearing the ring is queued on the UI thread, and the rest of this
                // handler runs without waiting for it.
                Application.Current.Dispatcher.BeginInvoke(new Action(()=>
                {
                    this.progressRing.Close();
                    this.progressRing = null;
                }));
                this.logger.WriteLog(EventLevel.Informational, "Calibration Event: Calibration Completed ");
                // The report opens only for a non-null, non-empty list. For example, an empty list
                // closes the ring but shows no report.
                if (validationDatas?.ToList() is not null && validationDatas?.ToList().Count > 0)
                {
                    // The refreshed preset names are sent through WeakReferenceMessenger to any
                    // recipient registered for UserCalibMsgModel.
                    var result = calibrationHandler.GetPresetNames();
                    WeakReferenceMessenger.Default.Send(new UserCalibMsgModel() { userCalibPrests = result.ToArray() });                         
                    // The report is built with the HDR flag, and its validation data is set before
                    // it is shown.
                    CIEDeltaEReportView cIEDeltaEReportView = new CIEDeltaEReportView(logger, CalibrationOptions.IsHDR);

                    cIEDeltaEReportView.SetValidationData(validationDatas.ToList());
                    cIEDeltaEReportView.Show();                
                }
            }
        }

        internal void CalibrationHandler_calibrationFailed(object sender, EventArgs e)
        {
            this.logger.WriteLog(EventLevel.Error, "CAlibration Event: Calibration Failed ");
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.progressRing != null)
                {
                    this.progressRing.Close();
                    this.progressRing = null;
                }
            }));
            // The alert is given an empty owner name.
            CommonDialogHandler.ShowAlertWindow(0, "");
        }

        // Calibration Event :calibration status changed 
        internal void CalibrationHandler_CalibrationStatusChanged(CalibrationEnums.CalibrationStatus calibrationStatus)
        {
            // Statuses not listed below leave this empty, so the ring text is set to an empty
            // string.
            string calibStatus = string.Empty;
            this.logger.WriteLog(EventLevel.Informational, $"Calibration status changed : {calibrationStatus}");
            switch (calibrationStatus)
            {
                case CalibrationEnums.CalibrationStatus.VerifyingConfig:
                    calibStatus = Resources.Resources.CalibrationStatusVerifyingConfig;
                    break;
                case CalibrationEnums.CalibrationStatus.FetchFactoryMeasurements:
                    calibStatus = Resources.Resources.CalibrationStatusFetchFactoryMeasurements;
                    break;
                case CalibrationEnums.CalibrationStatus.CalculatingLUTs:
                    calibStatus = Resources.Resources.CalibrationStatusCalculatingLUTs;
                    break;
                case CalibrationEnums.CalibrationStatus.Initializing:
                    calibStatus = Resources.Resources.CalibrationStatusInitializing;
                    break;
                case CalibrationEnums.CalibrationStatus.ReadMeasurements:
                    calibStatus = Resources.Resources.CalibrationStatusReadMeasurements;
                    break;
                case CalibrationEnums.CalibrationStatus.ValidatingCalibData:
                    calibStatus = Resources.Resources.ValidatingCalibratedData;
                    break;
                case CalibrationEnums.CalibrationStatus.GeneratingIcc:
                    calibStatus = Resources.Resources.IccProfileStatus;
                    break;
                case CalibrationEnums.CalibrationStatus.SavingData:
                    calibStatus = Resources.Resources.CalibrationStatusSavingData;
                    break;
                case CalibrationEnums.CalibrationStatus.Uploading:
                    calibStatus = Resources.Resources.CalibrationStatusUploading;
                    break;
                case CalibrationEnums.CalibrationStatus.LuminanceCalibration:
                    calibStatus = Resources.Resources.CalibrationStatusLuminanceCalibration;
                    break;
                case CalibrationEnums.CalibrationStatus.CreateGammaTable:
                    calibStatus = Resources.Resources.CreateHDRGammaTable;
                    break;
                case CalibrationEnums.CalibrationStatus.CreatePanelInfo:
                    calibStatus = Resources.Resources.CreateHDRPanelInfo;
                    break;
                case CalibrationEnums.CalibrationStatus.ExitModeHDR:
                    calibStatus = Resources.Resources.ExitHDRMode;
                    break;
                case CalibrationEnums.CalibrationStatus.SaveHDRAdjustment:
                    calibStatus = Resources.Resources.SaveHDRAdjustment;
                    break;
                case CalibrationEnums.CalibrationStatus.UploadHDRPanelGamma:
                    calibStatus = Resources.Resources.UploadHDRPanelGamma;
                    break;
                case CalibrationEnums.CalibrationStatus.SetBackLight:
                    calibStatus = Resources.Resources.SetBackLight;
                    break;
                case CalibrationEnums.CalibrationStatus.SetLutCalibration:
                    calibStatus = Resources.Resources.LutCalibration;
                    break;
                case CalibrationEnums.CalibrationStatus.SetMatrixCalibration:
                    calibStatus = Resources.Resources.MatrixCalibration;
                    break;
                default:
                    break;
            }

            // The text update is queued on the UI dispatcher only while a ring exists.
            if (this.progressRing != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.progressRing.UpdateProgressViewText(calibStatus); }));
            }
        }
        private void BackButtonExecute()
        {
            // In HDR mode the starter window registered by name is closed instead of returning to
            // the previous window. The crosshair window is closed in both cases.
            if (CalibrationOptions.IsHDR)
            {
                CommonDialogHandler.CloseWindow("GoyaStarterWin");
            }
            else
            {
                PreviousWindow?.Show();
            }
            CommonDialogHandler.CloseWindow("CrossHairWin");
        }
        private void CloseButtonExecute()
        {
            // Unlike the close commands of the earlier steps, this one asks for no confirmation.
            // It clears calibration values before stopping the walkthrough.
            CalibrationData.ResetCalibrationValues();
            CommonDialogHandler.StopCalibrationWalkthrough();
            CommonDialogHandler.CloseWindow("StatusAlertDialogWin");
        }
    }
}
