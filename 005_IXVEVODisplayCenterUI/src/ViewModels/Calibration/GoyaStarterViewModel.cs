/*
 * Starts a calibration run on one monitor and picks the wizard step that follows it. On load, the
 * view model subscribes to the handler's three initialization events and resets the shared
 * calibration data. It then copies the monitor details and wizard choices into the static
 * CalibrationOptions, blurs the main window and waits five seconds before asking the handler to
 * read the monitor's data. The handler's completion event chooses the preset welcome view, a
 * preset-count error or instrument detection, based on the calibration mode and the preset count.
 * Closing removes the same three subscriptions, closes the wizard windows and removes the blur.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using CalibrationMode = IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.CalibrationMode;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Constants;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using static IXVEVO.DisplayCenter.SDKBridge.Handlers.CalibrationHandler;
using EventLevel = System.Diagnostics.Tracing.EventLevel;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class GoyaStarterViewModel
    {
        #region Data
        private ILogger logger;
        private MonitorDetail monitor;
        private ICalibrationHandler calibrationHandler;
        private uint calibrationMode;
        private CancellationTokenSource loadCancellation;
        /// <summary>
        /// Holds the wizard's choices (mode, preset list, theme), which are copied into
        /// CalibrationOptions each time the view loads.
        /// </summary>
        private readonly GoyaData goyaData;
        #endregion


        #region Events
        public event EventHandler GoyaStarterInitializationStarted;
        public event EventHandler GoyaStarterInitializationCompleted;
        #endregion

        #region Relay Commands
        public RelayCommand GoyaStarterLoadedCommand { get; private set; }
        public RelayCommand GoyaStarterClosingCommand { get; private set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Only stores dependencies and wires the commands; nothing reaches the calibration handler
        /// until the loaded command runs.
        /// </summary>
        public GoyaStarterViewModel(ILogger logger, MonitorDetail monitor, ICalibrationHandler calibHandler, GoyaData goyaData)
        {
            this.monitor = monitor;
            this.calibrationHandler = calibHandler;
            this.logger = logger;
            this.goyaData = goyaData;

            GoyaStarterLoadedCommand = new RelayCommand(ExecuteMonitorLoadTask);
            GoyaStarterClosingCommand = new RelayCommand(GoyaStarterClosingExecute);
        }
        #endregion

        #region Command Methods

        /// <summary>
        /// Runs as async void from the command, so no exception can reach the caller; the catch
        /// below logs anything thrown before or after the awaits.
        /// </summary>
        private async void ExecuteMonitorLoadTask()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, " *** Color Calibration *** ");
                var cancellation = loadCancellation = new CancellationTokenSource();
                logger.WriteLog(EventLevel.Informational, $"Starting color calibration. CalibrationMode = {goyaData.CalibrationMode}," +
                    $" SerialNumber=" + monitor.SerialNum + ", Monitor Model " + monitor.UserFriendlyName);

                // These subscriptions are removed in GoyaStarterClosingExecute, so each load must
                // be paired with a close for every handler to run once per event.
                calibrationHandler.CalibrationInitializationStarted += CalibrationHandler_CalibrationInitializationStarted;
                calibrationHandler.CalibrationInitializationCompleted += CalibrationHandler_CalibrationInitializationCompleted;
                calibrationHandler.CalibrationInitializationErrorOccurred += CalibrationHandler_CalibrationInitializationErrorOccurred;

                // The reset comes before the options below are filled, so this run starts from the
                // shared data's reset state.
                CalibrationData.ResetCalibrationValues();

                CalibrationOptions.CalibrationMode = goyaData.CalibrationMode;
                CalibrationOptions.MonitorRect = new Rect(monitor.Rect.X, monitor.Rect.Y, monitor.Rect.Width, monitor.Rect.Height);
                // Mode value 5 marks an HDR run: mode 5 gives IsHDR true, and any other mode gives
                // false.
                CalibrationOptions.IsHDR = goyaData.CalibrationMode == 5;
                CalibrationOptions.serialNumber = monitor.SerialNum;
                // ToList stores a separate list in CalibrationOptions instead of the wizard's own
                // sequence.
                CalibrationOptions.ColorPresetList = goyaData.ColorPresetList.ToList();

                CalibrationOptions.Scalar = GetMonitorScalar(monitor.MonitorScalr);
                CalibrationOptions.IsLightTheme = goyaData.IsLightTheme;

                // Listeners are told before the blur and the countdown begin.
                GoyaStarterInitializationStarted?.Invoke(this, EventArgs.Empty);

                // The main window comes from the dependency-injection container; the blur added
                // here is removed in GoyaStarterClosingExecute.
                MainWindow mainWindow = App.ServiceProvider.GetService<MainWindow>();
                mainWindow.AddBlurEffect();

                // Counts 5 down to 1, one second apart, so the monitor data is read about five
                // seconds after load; awaiting Task.Delay keeps the UI thread free meanwhile.
                for (int i = 5; i > 0; i--)
                {
                    await Task.Delay(1000);
                    logger.WriteLog(EventLevel.Error, String.Format("Preparing for calibration {0}", i));
                }
                if (cancellation.IsCancellationRequested)
                    return;
                // The stored mode number is turned into the handler's mode; the handler answers
                // through the three events subscribed above.
                calibrationHandler.ReadMonitorData(monitor.SerialNum, HandlerMode(CalibrationOptions.CalibrationMode));
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// The walkthrough's mode numbers (CalibrationConstants: 1 new, 2 modify, 3 recalibrate,
        /// 4 validate, 5 HDR recalibrate) as the calibration handler's modes.
        /// </summary>
        private static CalibrationMode HandlerMode(uint mode) => mode switch
        {
            CalibrationConstants.CalibrationModeNew => CalibrationMode.CALIBRATION_MODE,
            CalibrationConstants.CalibrationModeModify => CalibrationMode.CALIBRATION_EDITMODE,
            CalibrationConstants.CalibrationModeRecalibrate => CalibrationMode.CALIBRATION_2NDCHANNELMODE,
            CalibrationConstants.CalibrationModeHDRRecalibrate => CalibrationMode.CALIBRATION_2NDCHANNELMODE_FORHDR,
            _ => CalibrationMode.CALIBRATION_3RDCHANNELMODE
        };

        /// <summary>
        /// Compares the reported scalar maker against two known names, ignoring case; null, empty
        /// or any other string falls through to DEFAULT.
        /// </summary>
        private CalibrationEnums.MonitorScalarTypes GetMonitorScalar(string scalarManuFacture)
        {
            if (string.Equals(scalarManuFacture, @"RealTek", StringComparison.OrdinalIgnoreCase))
                return CalibrationEnums.MonitorScalarTypes.REALTEK;
            else if (string.Equals(scalarManuFacture, @"MediaTek", StringComparison.OrdinalIgnoreCase))
                return CalibrationEnums.MonitorScalarTypes.MEDIATEK;
            else
                return CalibrationEnums.MonitorScalarTypes.DEFAULT;
        }

        private void CalibrationHandler_CalibrationInitializationStarted(object sender, EventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, "Calibration Event: Calibration Initialization Started ");
        }


        /// <summary>
        /// After Calibration initialization is completed, then preset welcome window will be shown.
        /// </summary>
        private void CalibrationHandler_CalibrationInitializationCompleted(string[] monitorPresetNames, int presetCount)
        {  
            logger.WriteLog(EventLevel.Informational, "Calibration Event: Calibration Initialization Completed ");
            GoyaStarterInitializationCompleted?.Invoke(this, EventArgs.Empty);

            // The preset names reported by the handler become the list that the later wizard steps
            // use.
            CalibrationOptions.CalibrationColorPresetList = monitorPresetNames.ToList();

            // A maximum of 7 presets means 4 factory presets; any other maximum means 3. For
            // example, 7 gives 4 and 6 gives 3.
            var presetCount1 = calibrationHandler.GetMaximumPresetCount(CalibrationOptions.serialNumber);
            CalibrationOptions.FactoryPresetCount = presetCount1 == 7 ? 4 : 3;

            // Edit mode goes straight to the preset welcome view and makes no free-slot check.
            CalibrationMode mode = HandlerMode(CalibrationOptions.CalibrationMode);
            if (mode == CalibrationMode.CALIBRATION_EDITMODE)
            {
                PresetWelcomeView wnd = new PresetWelcomeView(logger, calibrationHandler, monitor);
                wnd.Show();
            }
            else if (mode == CalibrationMode.CALIBRATION_MODE)
            {
                // A new preset needs a free slot. With presetCount 3, PresetNum becomes 4 and the
                // welcome view opens. At the queried maximum or more, the error is shown modally
                // and the starter window is closed afterwards.
                if (presetCount < presetCount1)
                {
                    CalibrationOptions.PresetNum = (byte)(presetCount + 1);
                    PresetWelcomeView wnd = new PresetWelcomeView(logger, calibrationHandler, monitor);
                    wnd.Show();
                }
                else
                {
                    ErrorWindowView wnd = new ErrorWindowView(logger, Resources.Resources.PresetCountExceededError);
                    wnd.ShowDialog();
                    CommonDialogHandler.CloseWindow(@"GoyaStarterWin");
                }
            }
            else if ((mode == CalibrationMode.CALIBRATION_2NDCHANNELMODE)
                || (mode == CalibrationMode.CALIBRATION_2NDCHANNELMODE_FORHDR)
                || (mode == CalibrationMode.CALIBRATION_3RDCHANNELMODE))
            {
                Utilities.MeterDetection(logger, calibrationHandler, monitor);
            }
        }

        /// <summary>
        /// Raises the completion event just as success does. The alert and the walkthrough stop are
        /// wrapped, so a failure in them is logged and does not escape the event handler.
        /// </summary>
        private void CalibrationHandler_CalibrationInitializationErrorOccurred(int errorCode)
        {
            logger.WriteLog(EventLevel.Error, "Calibration Event: Calibration Initialization Error ");

            GoyaStarterInitializationCompleted?.Invoke(this, EventArgs.Empty);
            try
            {
                CommonDialogHandler.ShowAlertWindow(errorCode, string.Empty);
                CommonDialogHandler.StopCalibrationWalkthrough();
            }
            catch (Exception ex1)
            {
                logger.LogException(ex1);
            }
        }

        /// <summary>
        /// Undoes the load in order: removes the three handlers, closes the wizard windows, then
        /// removes the main window's blur.
        /// </summary>
        private void GoyaStarterClosingExecute()
        {
            logger.WriteLog(EventLevel.Informational, "GoyaStarter window- Closing.");
            loadCancellation?.Cancel();

            calibrationHandler.CalibrationInitializationStarted -= CalibrationHandler_CalibrationInitializationStarted;
            calibrationHandler.CalibrationInitializationCompleted -= CalibrationHandler_CalibrationInitializationCompleted;
            calibrationHandler.CalibrationInitializationErrorOccurred -= CalibrationHandler_CalibrationInitializationErrorOccurred;
            CommonDialogHandler.CloseAllGoyaWindows(false);
          
            MainWindow mainWindow = App.ServiceProvider.GetService<MainWindow>();
            mainWindow.RemoveBlurEffect();
        }
        #endregion
    }
}
