/*
 * Defines the fixed set of error alert screens for the calibration wizard and routes their Back
 * and Close buttons. The constructor builds a table of 17 entries, each at the position equal to
 * its ID. StatusAlertScreen(int) copies one entry's texts, image and flags into the bound
 * StatusScreen. The Loaded command subscribes to that view-model's ButtonClicked, which picks a
 * navigation step from the screen ID and the button pressed. StatusScreen must be assigned before
 * either runs, since both dereference it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using System.Collections.Generic;
using System.Windows;
using static IXVEVO.DisplayCenter.UI.Resources.Resources;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class StatusAlertDialogViewViewModel: ObservableObject
    {
        /// <summary>
        /// Read by position in StatusAlertScreen, so each entry's index must stay equal to its ID.
        /// </summary>
        private readonly List<StatusAlertScreen> statusAlertScreen;

        #region Private members

        /// <summary>
        /// Storage field for statusScreen
        /// </summary>
        private StatusAlertControlViewModel statusScreen;
        /// <summary>
        /// Shown again when a button is pressed on the i1Pro failure screen.
        /// </summary>
        public Window? PreviousWindow { get; private set; }
        public RelayCommand StatusAlertDialogLoadedCommand { get; private set; }

        #endregion
        public StatusAlertDialogViewViewModel()
        {

            StatusAlertDialogLoadedCommand = new RelayCommand(ExecuteStatusAlertDialogLoaded);

            // Mode 3 picks RecalibrateInstrument and every other mode picks CalibrateInstrument.
            // The mode is read once here, so the table keeps the text for the mode in force at
            // construction.
            string deviceSupport = CalibrationOptions.CalibrationMode == 3 ? RecalibrateInstrument : CalibrateInstrument;

            // IDs run from 0 to 16 in order. Entry 7, built from the
            // CalibratedDataValidationFailed texts, is the only one passing true as its last
            // argument.
            statusAlertScreen = new List<StatusAlertScreen>()
            {

                   new StatusAlertScreen(0, deviceSupport, HeaderUnknown,
                   HeaderUnknownError, "/Assets/Calibration/GeneralError3x.png",
                   130, 300, true, false),
                new StatusAlertScreen(1, deviceSupport, HeaderInstuDisconnect,
                 HeaderInstuDisconnect1, "/Assets/Calibration/InstrumentDisconnected3x.png",
                 (124), 300, true, false),
                new StatusAlertScreen(2, deviceSupport, HeaderNoInstrument,
                 HeaderNoInstru1, "/Assets/Calibration/NoInstrument3x.png",(124), 300, true, false),
                new StatusAlertScreen(3, deviceSupport, HeaderMonitorCommunicationError,
                 MonitorCommunicationError,"/Assets/Calibration/MonitorDisconnected3x.png",
                 (124), 300, true, false),
                new StatusAlertScreen(4, deviceSupport, HeaderWriteError,
                 HeaderWriteError1, "/Assets/Calibration/WritingError3x.png",
                 (124), 300, true, false),
                new StatusAlertScreen(5, deviceSupport, string.Empty,
                 NoSupportMonitorConnected, "/Assets/Calibration/GeneralError3x.png",
                 130, 300, true, false),
                 new StatusAlertScreen(6, deviceSupport, i1ProCalibrateFailedHeader,
                 i1ProCalibrateFailedError, "/Assets/Calibration/GeneralError3x.png",
                 (124), 300, true, false),
                 new StatusAlertScreen(7, deviceSupport, CalibratedDataValidationFailedHeader,
                 CalibratedDataValidationFailed, "/Assets/Calibration/GeneralError3x.png",
                 130, 300, true, true),

                 new StatusAlertScreen(8, deviceSupport, HeaderUmatchedSerialNumber,
                 SerialNumberNotMatchingError, "/Assets/Calibration/GeneralError3x.png",
                 (124), 300, true, false),

                 new StatusAlertScreen(9, deviceSupport, FilesRequiredError,
                 FileMissingError, "/Assets/Calibration/GeneralError3x.png",
                 (124), 300, true, false),

                new StatusAlertScreen(10, deviceSupport, ReadingDataError,
                 MonitorConnetionFailureError, "/Assets/Calibration/MonitorDisconnected3x.png",
                 (124), 300, true, false),
                  new StatusAlertScreen(11, deviceSupport, string.Empty,
                 MonitorNotDetectedError, "/Assets/Calibration/MonitorDisconnected3x.png",
                 (124), 300, true, false),
                  new StatusAlertScreen(12, deviceSupport, string.Empty,
                 USBNoPrivilageError, "/Assets/Calibration/GeneralError3x.png", (124), 300, true, false),
                  new StatusAlertScreen(13, deviceSupport, HeaderMonitorCommunicationError,
                 MonitorCommunicationError, "/Assets/Calibration/MonitorDisconnected3x.png", (124), 300, true, false),
                  new StatusAlertScreen(14, deviceSupport, HeaderInstuDisconnect,
                  ColoriMeterCommunicationError, "/Assets/Calibration/ColoriMeterConnectionError3x.png", (124), 300, true, false),
                  new StatusAlertScreen(15, deviceSupport, string.Empty,
                  InvalidParameterError, "/Assets/Calibration/GeneralError3x.png", (124), 300, true, false),
                  new StatusAlertScreen(16, deviceSupport, HeaderInvalidMeasurementError,
                  InvalidMeasurementError, "/Assets/Calibration/InvalidMeasurementError3x.png", (124), 300, true, false),
            };
        }
        /// <summary>
        /// Calls this() so the screen table is built before the previous window is stored.
        /// </summary>
        public StatusAlertDialogViewViewModel(Window previousWindow = null) : this()
        {
            PreviousWindow = previousWindow;
        }

        public StatusAlertControlViewModel StatusScreen
        {
            get => statusScreen;
            set => SetProperty(ref statusScreen, value);
        }

        /// <summary>
        /// Copies nine values from the entry at that position; for example, 7 loads the
        /// validation-failure texts and image. Fonts and colours keep their earlier values, and an
        /// ID outside 0 to 16 makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public void StatusAlertScreen(int StatusScreenID)
        {
            StatusScreen.StatusScreenID = statusAlertScreen[StatusScreenID].ID;
            StatusScreen.DialogHeader = statusAlertScreen[StatusScreenID].DialogHeader;
            StatusScreen.HeaderText = statusAlertScreen[StatusScreenID].HeaderText;
            StatusScreen.SubHeaderText = statusAlertScreen[StatusScreenID].SubHeaderText;
            StatusScreen.ImagePath = statusAlertScreen[StatusScreenID].ImagePath;
            StatusScreen.ImageHeight = statusAlertScreen[StatusScreenID].ImageHeight;
            StatusScreen.ImageWidth = statusAlertScreen[StatusScreenID].ImageWidth;
            StatusScreen.BackIsEnabled = statusAlertScreen[StatusScreenID].BackIsEnabled;
            StatusScreen.ButtonText = statusAlertScreen[StatusScreenID].ButtonText;
        }
        private void ExecuteStatusAlertDialogLoaded()
        {
            // Wires the shown screen's buttons to this view-model when the dialog loads.
            StatusScreen.ButtonClicked += ButtonClicked;
        }

        private void ButtonClicked(UI.CalibrationEventArgs.ButtonClickEventArgs e)
        {
            // Any button code other than Back or Close is ignored.
            if (e.ButtonID == (uint)UI.CalibrationEventArgs.StatusScreenCalibrateEnums.Back ||
                 e.ButtonID == (uint)UI.CalibrationEventArgs.StatusScreenCalibrateEnums.Close)
            {
                // Back on the validation-failure screen closes all Goya windows; Close on that
                // screen falls through to the final branch.
                if (StatusScreen.StatusScreenID == (uint)StatusScreens.CalibratedDataValidationFailed && e.ButtonID == (uint)UI.CalibrationEventArgs.StatusScreenCalibrateEnums.Back)
                {
                    CommonDialogHandler.CloseAllGoyaWindows(true);
                }
                else if(StatusScreen.StatusScreenID == (uint)StatusScreens.i1ProCalibratedFailed)
                {
                    // On the i1Pro failure screen, either button returns to the previous window,
                    // if there is one, and closes only the alert dialog without stopping the
                    // walkthrough.
                    PreviousWindow?.Show();                    
                    CommonDialogHandler.CloseWindow("StatusAlertDialogWin");
                }
                else
                {
                    // Every other screen ends the walkthrough before closing the dialog.
                    CommonDialogHandler.StopCalibrationWalkthrough();
                    CommonDialogHandler.CloseWindow("StatusAlertDialogWin");

                }
            }
        }
    }
}
