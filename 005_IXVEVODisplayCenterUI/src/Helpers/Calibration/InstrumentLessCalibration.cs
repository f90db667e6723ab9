/*
 * Runs a colour calibration that needs no measuring instrument through an ICalibrationHandler, and
 * shows a modal progress ring while it works. StartInstrumentLessCalibration subscribes this
 * object's handlers to the handler's status, failure and success events. It then starts the run
 * for CalibrationOptions.serialNumber and queues the progress dialog onto the UI dispatcher.
 * Status events turn each calibration status into a resource string for the dialog. Failure and
 * success close the dialog and clear the shared progressRing field through the dispatcher. On
 * success the code also opens a completion view chosen by CalibrationData.CalibrationType and
 * broadcasts the monitor's preset names with WeakReferenceMessenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    internal class InstrumentLessCalibration
    {
        readonly ILogger logger;
        private ICalibrationHandler calibrationHandler;

        /// <summary>
        /// Created on the dispatcher in StartInstrumentLessCalibration and set back to null by the
        /// failure and success handlers; every handler checks it before touching the dialog. The
        /// dialog is created by a queued BeginInvoke, so an event that arrives before that action
        /// has run sees null and has no dialog to update.
        /// </summary>
        ProgressRingView progressRing;

        public InstrumentLessCalibration(ICalibrationHandler calibrationHandler,ILogger logger)
        {
            this.logger = logger;
            this.calibrationHandler = calibrationHandler;
        }

        /// <summary>
        /// This method to start instrument Less Calibration
        /// </summary>
        public void StartInstrumentLessCalibration()
        {
            // Each handler is removed before it is added, so calling
            // StartInstrumentLessCalibration again does not stack a second subscription and make
            // every message or close happen twice.
            this.calibrationHandler.CalibrationStatusChanged -= new CalibrationHandler.CalibrationStatusEventHandler(CalibrationHandler_CalibrationStatusChanged);
            this.calibrationHandler.CalibrationFailed -= new EventHandler(CalibrationHandler_calibrationFailed);
            this.calibrationHandler.CalibrationSucceeded -= new CalibrationHandler.CalibrationValidationEventHandler(CalibrationHandler_CalibrationSucceeded);
            this.calibrationHandler.CalibrationStatusChanged += new CalibrationHandler.CalibrationStatusEventHandler(CalibrationHandler_CalibrationStatusChanged);
            this.calibrationHandler.CalibrationFailed += new EventHandler(CalibrationHandler_calibrationFailed);
            this.calibrationHandler.CalibrationSucceeded += new CalibrationHandler.CalibrationValidationEventHandler(CalibrationHandler_CalibrationSucceeded);

            // The handlers are attached before the run is started, so events raised once it begins
            // reach this object.
            this.calibrationHandler.StartInstrumentLessCalibration(CalibrationOptions.serialNumber);

            this.logger.WriteLog(EventLevel.Informational, "InstrumentLessCalibration:StartInstrumentLessCalibration");
            // BeginInvoke returns at once, so this method does not wait for the dialog. ShowDialog
            // then runs a nested message loop on the UI thread, so the updates and closes that the
            // event handlers queue later are still processed while the dialog is open.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                progressRing = new ProgressRingView(Resources.Resources.InitializingCalibration, null, true);
                progressRing.ShowDialog();
                
            }));
        }

        /// <summary>
        /// CalibrationHandler_CalibrationStatusChanged event to get status for instrumentLess calibration
        /// </summary>
        /// <param name="calibrationStatus"></param>
        internal void CalibrationHandler_CalibrationStatusChanged(CalibrationEnums.CalibrationStatus calibrationStatus)
        {
            // A status with no case below leaves this empty, so an empty string is passed to
            // UpdateProgressViewText.
            string progressMessage = string.Empty;

            this.logger.WriteLog(EventLevel.Informational, string.Format("Instrument Less Calibration status changed : {0}", calibrationStatus));

            //Update the progress message according to the Calibration Status
            switch (calibrationStatus)
            {
                case CalibrationEnums.CalibrationStatus.VerifyingConfig:
                    progressMessage = Resources.Resources.CalibrationStatusVerifyingConfig;
                    break;
                case CalibrationEnums.CalibrationStatus.FetchFactoryMeasurements:
                    progressMessage = Resources.Resources.CalibrationStatusFetchFactoryMeasurements;
                    break;
                case CalibrationEnums.CalibrationStatus.CalculatingLUTs:
                    progressMessage = Resources.Resources.CalibrationStatusCalculatingLUTs;
                    break;
                case CalibrationEnums.CalibrationStatus.Initializing:
                    progressMessage = Resources.Resources.CalibrationStatusInitializing;
                    break;
                case CalibrationEnums.CalibrationStatus.ReadMeasurements:
                    progressMessage = Resources.Resources.CalibrationStatusReadMeasurements;
                    break;
                case CalibrationEnums.CalibrationStatus.Validating:
                    progressMessage = Resources.Resources.ValidatingCalibratedData;
                    break;
                case CalibrationEnums.CalibrationStatus.IccProfileComplete:
                    progressMessage = Resources.Resources.IccProfileStatus;
                    break;
                case CalibrationEnums.CalibrationStatus.SavingData:
                    progressMessage = Resources.Resources.CalibrationStatusSavingData;
                    break;
                case CalibrationEnums.CalibrationStatus.Uploading:
                    progressMessage = Resources.Resources.CalibrationStatusUploading;
                    break;
                case CalibrationEnums.CalibrationStatus.LuminanceCalibration:
                    progressMessage = Resources.Resources.CalibrationStatusLuminanceCalibration;
                    break;
                case CalibrationEnums.CalibrationStatus.CreateHDRGammaTable:
                    progressMessage = Resources.Resources.CreateHDRGammaTable;
                    break;
                case CalibrationEnums.CalibrationStatus.CreateHDRPanelInfo:
                    progressMessage = Resources.Resources.CreateHDRPanelInfo;
                    break;
                case CalibrationEnums.CalibrationStatus.ExitHDRMode:
                    progressMessage = Resources.Resources.ExitHDRMode;
                    break;
                case CalibrationEnums.CalibrationStatus.SaveHDRAdjustment:
                    progressMessage = Resources.Resources.SaveHDRAdjustment;
                    break;
                case CalibrationEnums.CalibrationStatus.UploadHDRPanelGamma:
                    progressMessage = Resources.Resources.UploadHDRPanelGamma;
                    break;
                case CalibrationEnums.CalibrationStatus.SetBackLight:
                    progressMessage = Resources.Resources.SetBackLight;
                    break;
                case CalibrationEnums.CalibrationStatus.LutCalibration:
                    progressMessage = Resources.Resources.LutCalibration;
                    break;
                case CalibrationEnums.CalibrationStatus.MatrixCalibration:
                    progressMessage = Resources.Resources.MatrixCalibration;
                    break;
                default:
                    break;
            }
            // The dialog is a WPF window owned by the UI thread, so the text change is queued
            // through the dispatcher whatever thread raised the event.
            if (progressRing != null)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    progressRing.UpdateProgressViewText(progressMessage);
                }));
            }
        }

        /// <summary>
        /// Closes the progress dialog if one is known, logs the failure and shows the generic error
        /// alert with an empty message argument. The alert call is made on the thread that raised
        /// the event, not through the dispatcher.
        /// </summary>
        internal void CalibrationHandler_calibrationFailed(object sender, EventArgs e)
        {
            if (progressRing != null)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    progressRing.Close();
                    progressRing = null;
                }));
            }
            this.logger.WriteLog(EventLevel.Error, "Calibration Event: InstrumentLess Calibration Failed ");
            CommonDialogHandler.ShowAlertWindow(MessageType.AlertCommon_Error, "");
        }

        /// <summary>
        /// All work here, including the completion view and the preset broadcast, sits inside the
        /// null check. A success event raised while progressRing is null therefore does nothing at
        /// all.
        /// </summary>
        internal void CalibrationHandler_CalibrationSucceeded(List<ValidationData> validationDatas)
        {
            if (progressRing != null)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    progressRing.Close();
                    progressRing = null;
                }));
               this.logger.WriteLog(EventLevel.Informational, "Calibration Event:Instrument Less Calibration Completed ");

                //For STD Flow
                if (UI.Model.Calibration.CalibrationData.CalibrationType == "STD" || UI.Model.Calibration.CalibrationData.CalibrationType == "SIMULATE")
                {
                    CalibrationCompleteView calibrationCompleteView = new CalibrationCompleteView();
                    calibrationCompleteView.Show();
                }
                else if (UI.Model.Calibration.CalibrationData.CalibrationType == "USECASE")
                {
                    CalibrationCompleteUseCaseView calibrationCompleteUseCaseView = new CalibrationCompleteUseCaseView();
                    calibrationCompleteUseCaseView.Show();
                }

                // The handler's current preset names are sent as an array in a UserCalibMsgModel
                // to every recipient registered for it. WeakReferenceMessenger holds its
                // recipients weakly, so only views that are still alive receive the message.
                List<string> presetnames = calibrationHandler.GetPresetNames();
                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(new UI.Model.UserCalibMsgModel() { userCalibPrests = presetnames.ToArray() });
            }
        }
    }
}
