/*
 * Asks the calibration handler for one monitor's user calibration presets when the view loads. It
 * relays the handler's fetch-started and fetch-completed signals as its own two events, so the
 * view learns when reading begins and ends. The serial number and scalar type are fixed at
 * construction, and the subscriptions are made there, before the load command can run.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using System;
using System.Diagnostics.Tracing;
using System.Windows;
using static IXVEVO.DisplayCenter.SDKBridge.Handlers.CalibrationHandler;
using EventLevel = System.Diagnostics.Tracing.EventLevel;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{    
    public class PresetInitializeViewModel : ObservableRecipient
    {
        #region Data
        private readonly ILogger logger;
        private readonly string selectedMonitorSerialNum;
        private readonly CalibrationEnums.MonitorScalarTypes scalar;
        private ICalibrationHandler calibrationHandler;
        #endregion

        #region Events
        public event EventHandler PresetViewInitializationStarted;
        public event EventHandler PresetViewInitializationCompleted;

        #endregion

        #region Constructors
        /// <summary>
        /// The serial number passed here decides whether the load command starts a fetch at all.
        /// </summary>
        public PresetInitializeViewModel(ILogger loggerInstance, ICalibrationHandler calibHandler, string SerialNum, CalibrationEnums.MonitorScalarTypes scalarMfr)
        {
            logger = loggerInstance;
            selectedMonitorSerialNum = SerialNum;
            scalar = scalarMfr;

            calibrationHandler = calibHandler;
            PresetInitializeViewLoadedCommand = new RelayCommand(PresetNameLoadedExecute);
            // Removing before adding leaves exactly one subscription of this instance's method on
            // each handler event.
            calibrationHandler.UserCalibrationDataFetchingStarted -= CalibrationHandler_UserCalibrationDataFetchingStarted;
            calibrationHandler.UserCalibrationDataFetchingStarted += CalibrationHandler_UserCalibrationDataFetchingStarted;
            calibrationHandler.UserCalibrationDataFetchingCompleted -= CalibrationHandler_UserCalibrationDataFetchingCompleted;
            calibrationHandler.UserCalibrationDataFetchingCompleted += CalibrationHandler_UserCalibrationDataFetchingCompleted;
        }

        #endregion

        #region Relay Commands
        public RelayCommand PresetInitializeViewLoadedCommand { get; private set; }
        #endregion

        #region Command Methods
       
        private void PresetNameLoadedExecute()
        {
            logger.WriteLog(EventLevel.Informational, " *** Goya -Inside PresetNameLoadedExecute*** ");
            
            try
            {
                // A null or empty serial number only logs an error; no fetch is started, so this
                // view model raises neither relayed event.
                if (!string.IsNullOrEmpty(selectedMonitorSerialNum))
                {
                    logger.WriteLog(EventLevel.Informational, " *** Goya -Reading user calib preset name*** ");
                    calibrationHandler.FetchUserCalibrationPresets(selectedMonitorSerialNum);
                }
                else
                {
                    logger.WriteLog(EventLevel.Error, @"Error in read user calib preset.invalid data");
                }
            }
            catch (InvalidOperationException ex)
            {
                logger.LogException(ex);
            }
            catch (Exception ex1)
            {
                logger.LogException(ex1);
            }
        }

        /// <summary>
        /// Passes the handler's completion on, with this view model as sender and empty event
        /// arguments.
        /// </summary>
        private void CalibrationHandler_UserCalibrationDataFetchingCompleted(object sender, EventArgs e)
        {
            PresetViewInitializationCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Passes the handler's start signal on in the same way, before any preset data arrives.
        /// </summary>
        private void CalibrationHandler_UserCalibrationDataFetchingStarted(object sender, EventArgs e)
        {
            PresetViewInitializationStarted?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
