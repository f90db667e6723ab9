/*
 * Finds, hides and closes the calibration wizard's windows by their WPF Name among the
 * application's open windows. It also opens the alert, cancel-confirmation and start dialogs. Name
 * lookups use exact, case-sensitive comparison and act only on the first match. The shared static
 * CalibrationOptions and CalibrationData values decide which window counts as the previous step
 * and which start screen opens. Stopping the walkthrough first stops the calibration handler's
 * data reading, obtained through the service provider's display handler, and then closes the
 * wizard windows from a fixed list of names.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    /// <summary>
    /// Handles the dialog with different windows
    /// </summary>
    public static class CommonDialogHandler
    {
        #region EXTERNAL API

        /// <summary>
        /// Handles the Close window from dialogs.
        /// </summary>
        /// <param name="WindowName"></param>
        /// <returns>It returns true if the dialog is closed or false otherwise.</returns>
        public static bool CloseWindow(string WindowName)
        {
            // Returns false, with nothing closed, when no open window has that name. A second
            // window with the same name stays open.
            bool isClose = false;
            foreach (Window _window in Application.Current.Windows)
            {
                if (_window.Name.Equals(WindowName, StringComparison.Ordinal))
                {
                    _window?.Close();
                    isClose = true;
                    break;
                }
            }
            return isClose;
        }


        /// <summary>
        /// handles the hide window from dialogs.
        /// </summary>
        /// <param name="windowName"></param>
        /// <returns>It returns true if the dialog is hide or false otherwise.</returns>
        public static bool HideWindow(string windowName)
        {
            bool isHide = false;
            foreach (Window _window in Application.Current.Windows)
            {
                if (_window.Name.Equals(windowName, StringComparison.Ordinal))
                {
                    // Hide keeps the window alive and still listed among the open windows, so
                    // GetWindow and CloseWindow can find it later.
                    _window.Hide();
                    isHide = true;
                    break;
                }
            }
            return isHide;
        }


        /// <summary>
        /// handles the selected window from dialogs.
        /// </summary>
        /// <param name="windowName"></param>
        /// <returns>It returns selected window</returns>
        public static Window? GetWindow(string windowName)
        {
            // Stays null when no window with that exact name is open. GetPreviousWindow passes
            // such a null on unchanged.
            Window? window = null;
            foreach (Window _window in Application.Current.Windows)
            {
                if (_window.Name.Equals(windowName, StringComparison.Ordinal))
                {
                    window = _window;
                    break;
                }
            }
            return window;
        }

        /// <summary>
        /// handles the showing of status alert dialog depending on status screen ID.
        /// </summary>
        /// <param name="iAlertScreenID">status screen id</param>
        /// <param name="previousWindow">its holds the previous window</param>
        /// <returns>returns true fore successful action</returns>
        public static bool ShowAlertWindow(int iAlertScreenID, string previousWindow = "")
        {
            // An empty name skips the lookup. A name with no open window also yields null, and the
            // alert is then created without a previous window.
            Window? prevWindow = (string.IsNullOrEmpty(previousWindow)) ? null : CommonDialogHandler.GetWindow(previousWindow);
            StatusAlertDialogView? statusAlertDialog = new StatusAlertDialogView(prevWindow);
            // The screen ID is applied before the window is shown. The dialog is modeless, so the
            // method returns at once and always reports true.
            statusAlertDialog?.StatusAlertScreen(iAlertScreenID);
            statusAlertDialog?.Show();
            return true;
        }

        /// <summary>
        /// To show cancel confirm dialog
        /// </summary>
        /// <param name="parentWindow"></param>
        /// <param name="topMost"></param>
        /// <returns></returns>
        public static bool ConfirmCancellation(Window parentWindow = null, bool topMost = false)
        {
            CancellatonConfirmView cancelConfirmView = new CancellatonConfirmView(parentWindow, topMost);
            // ShowDialog blocks until the dialog closes. A null result counts as false, so only an
            // explicit true confirms the cancellation.
            bool confirmationValue = cancelConfirmView.ShowDialog().GetValueOrDefault();
            return confirmationValue;
        }

        /// <summary>
        /// Close the calibration dialog based on the selection of yes
        /// </summary>
        /// <returns></returns>
        public static bool StopCalibrationWalkthrough()
        {
            ILogger? logger = App.ServiceProvider.GetService<ILogger>();
            try
            {
                logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Entering CommonDialogHandler::StopCalibrationWalkthrough");
                ICalibrationHandler? calibration = App.ServiceProvider.GetService<IDisplayHandler>().CalibrationHandler;
                // Data reading is stopped before the windows close. If this call throws,
                // CloseAllGoyaWindows is skipped and only the log entry remains. The method
                // returns true either way.
                calibration.StopReadingData();
                CloseAllGoyaWindows();
            }
            catch (Exception exception)
            {
                logger.LogException(exception);
            }

            return true;
        }

        /// <summary>
        /// Closing all Goya windows, the starter window only when requested.
        /// </summary>
        public static void CloseAllGoyaWindows(bool closeGoyaStarterWindow = true)
        {
            // Closing a name that is not open does nothing, so the fixed list can run from any
            // wizard step. Each name closes at most one window.
            CloseWindow("ProgressRingWindow");
            CloseWindow("CancelConfirm");
            CloseWindow("CIEDeltaEReportWin");
            CloseWindow("CalibrationCompleteWin");
            CloseWindow("CalibrationCompleteUCWin");
            CloseWindow("CrossHairWin");
            CloseWindow("CrossHairWinValidation");
            CloseWindow("InstrumentDetectedWin");
            CloseWindow("NoInstrumentDetectedWin");
            CloseWindow("ColorCalibrationSimDeviceWin");
            CloseWindow("ColorCalibrationStandardWin");
            CloseWindow("ColorCalibrationUseCaseWin");
            CloseWindow("CalibrationTypeWin");
            CloseWindow("ColorPresetWin");
            CloseWindow("PresetWelcomeWin");
            CloseWindow("SimulateDeviceWin");
            CloseWindow("ProfileSelectionWindow");
            CloseWindow("ColorInstrumentWin");
            CloseWindow("InstrumentDitectionWindow");
            CloseWindow("InstrumentDisconnectedWin");
            CloseWindow("InstrumentSuccessfulWindow");
            CloseWindow("MultipleInstrumentWin");
            // The starter window is closed last, and only when requested. Passing false leaves it
            // open.
            if (closeGoyaStarterWindow)
            {
                CloseWindow("GoyaStarterWin"); 
            }
        }

        /// <summary>
        /// GetPreviousWindow
        /// </summary>
        /// <returns></returns>
        public static Window? GetPreviousWindow()
        {
            Window? win;

            // HDR calibration has no previous window, and this check takes precedence over every
            // other setting.
            if(CalibrationOptions.IsHDR)
            {
                win = null;
                return win;
            }

            // Calibration mode 3 selects the preset window whatever the CalibrationType is. The
            // type strings are compared case-sensitively, and any other type falls back to the
            // starter window. Each branch still yields null if that window is not open.
            if (CalibrationOptions.CalibrationMode == 3u)
            {
                win = CommonDialogHandler.GetWindow("ColorPresetWin");
            }
            else if (CalibrationData.CalibrationType == "STD")
            {
                win = CommonDialogHandler.GetWindow("ColorCalibrationStandardWin");
            }
            else if (CalibrationData.CalibrationType == "USECASE")
            {
                win = CommonDialogHandler.GetWindow("ColorCalibrationUseCaseWin");
            }
            else if (CalibrationData.CalibrationType == "SIMULATE")
            {
                win = CommonDialogHandler.GetWindow("ColorCalibrationSimDeviceWin");
            }
            else
            {
                win = CommonDialogHandler.GetWindow("GoyaStarterWin");
            }
            return win;
        }

        /// <summary>
        /// This method handles the calibration and validation starting screens based on the calibration mode
        /// </summary>
        /// <param name="calibration"></param>
        /// <param name="logger"></param>
        /// <param name="previousWin"></param>
        internal static void ShowStartCalibrationScreen(ICalibrationHandler calibration, ILogger logger, Window previousWin)
        {
            // Mode 4 opens the validation start screen, and every other mode opens the calibration
            // start screen. Both are modal, so the method returns only after the dialog closes.
            if (CalibrationOptions.CalibrationMode != 4u)
            {
                StartColorCalibrationView calibrationView = new StartColorCalibrationView(calibration, logger, previousWin);
                calibrationView.ShowDialog();
            }
            else
            {
                StartValidateCalibrationView validationView = new StartValidateCalibrationView(calibration, logger, previousWin);
                validationView.ShowDialog();
            }
        }
        #endregion
    }
}
