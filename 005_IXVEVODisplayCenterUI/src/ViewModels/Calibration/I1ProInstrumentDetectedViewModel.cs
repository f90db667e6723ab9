/*
 * Drives the instrument-detection step of the wizard. The constructor subscribes to the handler's
 * meter-check status event. The loaded command sets the texts, picks the title from the
 * calibration mode, disables Next and starts the check. A status of 0 enables Next, which hides
 * this window and opens the success window; any other status keeps Next disabled. Close asks for
 * confirmation before stopping the walkthrough, and Back reopens the previous window except in
 * mode 4.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using System;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Threading;
using System.Windows;
using static IXVEVO.DisplayCenter.SDKBridge.Handlers.CalibrationHandler;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class I1ProInstrumentDetectedViewModel : ObservableRecipient, IDisposable
    {
        #region Data
        private bool calibrationStopped = false;
        private readonly ILogger logger;
        private ICalibrationHandler calibrationHandler;

        private string dialogHeader;
        private string header1Text;
        private string header2Text;
        private string subHeader1Text;
        private string subHeader2Text;
        private bool nextIsEnabled;
        /// <summary>
        /// Starts signalled; Close resets it while the confirmation is pending and sets it again
        /// once the user answers.
        /// </summary>
        private readonly ManualResetEvent waitForcancellationEvent;
        /// <summary>
        /// If a confirmed close finds it busy, it is cancelled and dropped; otherwise it is
        /// disposed in Dispose.
        /// </summary>
        private BackgroundWorker bgworker = new BackgroundWorker();
        #endregion

        #region Events
        public event EventHandler MeterCheckFailed;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the event and the commands; the other constructor chains here, so every instance
        /// has them.
        /// </summary>
        public I1ProInstrumentDetectedViewModel()
        {
            waitForcancellationEvent = new ManualResetEvent(true);
            InstrumentDetectedLoaded = new RelayCommand(ExecuteInstrumentDetectedLoaded);
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
            BackButtonCommand = new RelayCommand(BackButtonExecute);
            NextButtonCommand = new RelayCommand(NextButtonExecute);
        }
        /// <summary>
        /// Runs the parameterless constructor first, then subscribes to the meter-check result, so
        /// the status handler is attached before the view can load.
        /// </summary>
        public I1ProInstrumentDetectedViewModel(ILogger loggerInstance, ICalibrationHandler calibrationHandler, Window previousWindow) : this()
        {
            logger = loggerInstance;
            PreviousWindow = previousWindow;
            this.calibrationHandler = calibrationHandler;

            calibrationHandler.Xritei1ProMeterCheckStatusChanged += CalibrationHandler_Xritei1ProMeterCheckStatusChanged;
        }
        #endregion

        #region Properties
        public Window PreviousWindow { get; private set; }

        #endregion

        #region Relay commands
        public RelayCommand InstrumentDetectedLoaded { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }
        public RelayCommand BackButtonCommand { get; private set; }
        public RelayCommand NextButtonCommand { get; private set; }
        #endregion  

        #region Notify properties     
        public bool NextIsEnabled { get { return nextIsEnabled; } set { nextIsEnabled = value; OnPropertyChanged(nameof(NextIsEnabled)); } }
        public string DialogHeader { get { return dialogHeader; } set { dialogHeader = value; OnPropertyChanged(nameof(DialogHeader)); } }
        public string Header1Text { get { return header1Text; } set { header1Text = value; OnPropertyChanged(nameof(Header1Text)); } }
        public string Header2Text { get { return header2Text; } set { header2Text = value; OnPropertyChanged(nameof(Header2Text)); } }
        public string SubHeader1Text { get { return subHeader1Text; } set { subHeader1Text = value; OnPropertyChanged(nameof(SubHeader1Text)); } }
        public string SubHeader2Text { get { return subHeader2Text; } set { subHeader2Text = value; OnPropertyChanged(nameof(SubHeader2Text)); } }
        #endregion

        #region Command Methods
        private void ExecuteInstrumentDetectedLoaded()
        {
            var dlgHeader = Resources.Resources.CreateNewWelcomeHeader;

            // Modes 2 and 3 each replace the default title; any other mode keeps the create-new
            // title, for example mode 1.
            if (CalibrationOptions.CalibrationMode == 2)
              dlgHeader = Resources.Resources.ModifyWelcomeHeader;

            if (CalibrationOptions.CalibrationMode == 3)
              dlgHeader = Resources.Resources.RecalibrateInstrument;

            DialogHeader = dlgHeader;


            // Next stays off until the status handler reports 0.
            NextIsEnabled = false;

            Header1Text = Resources.Resources.InstDetectHeader1XRite;
            Header2Text = Resources.Resources.InstDetectHeader2XRite;
            SubHeader1Text = Resources.Resources.InstDetectSubHeader1XRite;
            SubHeader2Text = Resources.Resources.InstDetectSubHeader2XRite;
            // Starts the check; its result arrives in
            // CalibrationHandler_Xritei1ProMeterCheckStatusChanged, which may run more than once.
            calibrationHandler.ExecuteXritei1Pro();
        }

        private void CalibrationHandler_Xritei1ProMeterCheckStatusChanged(int result)
        {
            // Only 0 counts as a pass: result 0 enables Next, while 1 or -1 disables it again.
            NextIsEnabled = (result == 0);
        }

        private void CloseButtonExecute()
        {
            waitForcancellationEvent.Reset();
            // If the user declines, the event is only reset and set again and the walkthrough
            // continues.
            bool cancellationStatus = CommonDialogHandler.ConfirmCancellation(CommonDialogHandler.GetWindow(@"InstrumentDetectedWin"), false);
            if (cancellationStatus)
            {
                calibrationStopped = true;
                waitForcancellationEvent.Set();

                if (bgworker != null && bgworker.IsBusy)
                {
                    bgworker.CancelAsync();
                    // Set to null after CancelAsync, so Dispose skips this worker.
                    bgworker = null;
                }
                CommonDialogHandler.StopCalibrationWalkthrough();
            }
            waitForcancellationEvent.Set();
        }

        private void BackButtonExecute()
        {
            calibrationStopped = true;
            waitForcancellationEvent.Reset();

            // In mode 4 the previous window is not shown again; in other modes it is shown if one
            // was passed in.
            if (CalibrationOptions.CalibrationMode != 4) PreviousWindow?.Show();
            CommonDialogHandler.CloseWindow(@"InstrumentDetectedWin");
        }

        private void NextButtonExecute()
        {
            Window currentWindow = CommonDialogHandler.GetWindow(@"InstrumentDetectedWin");
            // Hides rather than closes, so the window stays alive; the success window gets the
            // color-instrument window as its previous window.
            currentWindow?.Hide();

            var win = new InstrumentSuccessful(logger, calibrationHandler, CommonDialogHandler.GetWindow(@"ColorInstrumentWin"));
            win?.Show();
        }

        /// <summary>
        /// Disposes both objects whatever the flag is; bgworker may already be null after a
        /// confirmed close.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (calibrationHandler != null)
                calibrationHandler.Xritei1ProMeterCheckStatusChanged -= CalibrationHandler_Xritei1ProMeterCheckStatusChanged;
            bgworker?.Dispose();
            waitForcancellationEvent?.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
