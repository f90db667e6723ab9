/*
 * Drives the pixel refresh popup for one monitor: it starts the refresh through the display
 * handler, saves the start time in the registry under the monitor's serial number, and switches
 * which page of the popup is visible. A one-shot timer waits out the refresh span and then hands
 * off to a repeating 20-second poll timer. That timer asks the monitor for its refresh status
 * until it stops reporting in progress. On construction the saved start time is read back, so a
 * refresh begun in an earlier run resumes its timer for the remaining minutes instead of starting
 * over. While a refresh runs, the start button is disabled and a messenger message disables
 * calibration; completion re-enables both, closes the popup and deletes the registry value.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Timers;
using System.Windows;
using System.Windows.Media.Effects;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Pixel refresh card view model
    /// </summary>
    public class PixelRefreshViewModel : ViewModelBase
    {
        #region Declaration

        /// <summary>
        /// Supplies the serial number that keys every display handler call and every registry read,
        /// write and delete in this class.
        /// </summary>
        private readonly MonitorDetail monitorDetail;
        private OSDNotificationHelper notificationHelper;
        private readonly IDisplayHandler displayHandler;
        private readonly ILogger logger;
        /// <summary>
        /// Pixel refresh duration 6 minutes in milliseconds
        /// </summary>
        private const int _pixelRefreshOperationTiming = 360000;
        /// <summary>
        /// Polling timing 20 seconds
        /// </summary>
        private const int _pollTimingInterval = 20000;
        /// <summary>
        /// Pixel refresh timer
        /// </summary>
        private Timer _pixelRefreshTimer;
        /// <summary>
        /// Pixel refresh polling timer
        /// </summary>
        private Timer _pixelRefreshPollTimer;
        /// <summary>
        /// Pixel refresh anchorable popup view
        /// </summary>
        private PixelRefreshPopup _pixelRefreshPopup;

        /// <summary>
        /// Private boolean to check if it is pixel refresh or calibration
        /// </summary>
        private bool isCalibration;

        /// <summary>
        /// The start, progress and calibration page visibilities are always set together, with
        /// exactly one of them Visible in each constructor branch, on start and on completion.
        /// </summary>
        private Visibility prStartPageVisibility;

        /// <summary>
        /// Property to check visibility of Start page of pixel refresh control 
        /// </summary>
        public Visibility PRStartPageVisibility
        {
            get { return prStartPageVisibility; }
            set
            {
                prStartPageVisibility = value;
                // The setter raises the change notification even when the new value equals the old
                // one.
                OnPropertyRaised("PRStartPageVisibility");
            }
        }

        private Visibility prProgressPageVisibility;

        /// <summary>
        /// Property to check the visibility of Progress page of pixel refresh
        /// </summary>
        public Visibility PRProgressPageVisibility
        {
            get { return prProgressPageVisibility; }
            set
            {
                prProgressPageVisibility = value;
                OnPropertyRaised("PRProgressPageVisibility");
            }
        }

        private Visibility prCalibPageVisibility;
        /// <summary>
        /// Property to check the visibility of the start page when pixel refresh is being calibration
        /// </summary>
        public Visibility PRCalibPageVisibility
        {
            get { return prCalibPageVisibility; }
            set
            {
                prCalibPageVisibility = value;
                OnPropertyRaised("PRCalibPageVisibility");
            }
        }

        /// <summary>
        /// Property to check the visibility of the title bar in pixel refresh window
        /// </summary>
        private Visibility titleBarVisibility;

        /// <summary>
        /// Collapsed when a refresh starts and made Visible again when polling sees it finish.
        /// </summary>
        public Visibility TitleBarVisibility
        {
            get { return titleBarVisibility; }
            set
            {
                titleBarVisibility = value;
                OnPropertyRaised("TitleBarVisibility");
            }
        }
        /// <summary>
        /// False while a refresh is running or after the running check throws; true otherwise.
        /// </summary>
        private bool isButtonEnabled;

        /// <summary>
        /// Set flag for enabling / disabling button control
        /// </summary>
        public bool IsButtonEnabled
        {
            get { return isButtonEnabled; }
            set
            {
                isButtonEnabled = value;
                OnPropertyRaised("IsButtonEnabled");
            }
        }

        private string headerText;

        /// <summary>
        /// Property to set the header for pixel refresh window
        /// </summary>
        public string HeaderText
        {
            get { return headerText; }
            set
            {
                headerText = value;
                OnPropertyRaised("HeaderText");
            }
        }

        /// <summary>
        /// Pixel refresh anchorable popup close command
        /// </summary>
        public RelayCommand<object> CloseCommand { get; set; }
        /// <summary>
        /// Pixel refresh start command
        /// </summary>
        public RelayCommand StartPixelRefresh { get; set; }

        /// <summary>
        /// Pixel refresh popup open command
        /// </summary>
        public RelayCommand OpenPixelRefreshPopup { get; set; }

        /// <summary>
        /// Pixel refresh popup closed 
        /// </summary>
        public bool PixelRefreshClosed { get; set; }

        #endregion

        /// <summary>
        /// Pixel refresh view model constructor
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="handler"></param>
        /// <param name="monitor"></param>
        public PixelRefreshViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            // Unlike the calibration constructor, this one keeps the notification helper and
            // leaves isCalibration false, so a finished refresh always returns to the start page.
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;
            IsButtonEnabled = true;
            PRStartPageVisibility = Visibility.Visible;
            PRProgressPageVisibility = Visibility.Collapsed;
            PRCalibPageVisibility = Visibility.Collapsed;
            HeaderText = Resources.Resources.ManualPixelRefresh;
            // Runs last because it reads the registry and the monitor through the fields assigned
            // above, and it may override the IsButtonEnabled value just set.
            CheckVisibility();
        }


        /// <summary>
        /// Property to check the visibiity of the pixel refresh page 
        /// </summary>
        private void CheckVisibility()
        {
            // The commands are built before the running check, so they exist even if that check
            // throws.
            TitleBarVisibility = Visibility.Visible;
            OpenPixelRefreshPopup = new RelayCommand(OpenPixelRefreshPopupCard);
            StartPixelRefresh = new RelayCommand(StartPixelRefreshOperation);
            CloseCommand = new RelayCommand<object>(ClosePixelRefreshOperation);
            IsPixelRefreshRunning();
        }


        /// <summary>
        /// Constructor created for calibration to manage visibility for respective Pixel refresh and calibration checkbox option.
        /// In calibration Pixel refresh mandatory checkbook will not display.
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="handler"></param>
        /// <param name="monitor"></param>
        public PixelRefreshViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, bool iscalib)
        {
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            IsButtonEnabled = true;
            isCalibration = iscalib;
            // isCalibration picks the calibration page and the recalibration header now, and later
            // decides which page CheckPixelRefreshCompletion returns to.
            if (isCalibration)
            {
                PRStartPageVisibility = Visibility.Collapsed;
                PRProgressPageVisibility = Visibility.Collapsed;
                PRCalibPageVisibility = Visibility.Visible;
                HeaderText = Resources.Resources.Recalibration;
            }
            else
            {
                PRStartPageVisibility = Visibility.Visible;
                PRProgressPageVisibility = Visibility.Collapsed;
                PRCalibPageVisibility = Visibility.Collapsed;
                HeaderText = Resources.Resources.ManualPixelRefresh;
            }
            CheckVisibility();
        }
        /// <summary>
        /// Property to check if pixel refresh is already running when user opens default screen
        /// </summary>
        private void IsPixelRefreshRunning()
        {
            SubVcpFunction refreshStatus = new SubVcpFunction();
            try
            {
                // This class writes the value when a refresh starts and deletes it once the
                // monitor no longer reports one in progress; without it the button is simply
                // enabled.
                if (RegistryHandler.CheckKeyNameExistance(monitorDetail.SerialNum, "PIXELREFRESHSTARTTIME", "SOFTWARE\\IXVEVO\\DisplayCenter"))
                {
                    logger.WriteLog(EventLevel.Informational, $@"IsPixelRefreshRunning: Pixel Refresh  flag is active in Registry");
                    // The monitor's own status decides what happens next; the registry value only
                    // says that a refresh was started at some point.
                    displayHandler.GetPixelRefreshRunningStatus(monitorDetail.SerialNum, out refreshStatus);

                    //if status is 5015 refresh is still in progress
                    if (refreshStatus == SubVcpFunction.PR_REFRESH_SUCCESS_IN_PROGRESS) //5015
                    {
                        // A new timer is built only when none exists or the previous one is no
                        // longer enabled; otherwise the running timer already covers the refresh
                        // and only the UI is locked.
                        if (_pixelRefreshTimer == null || !_pixelRefreshTimer.Enabled)
                        {
                            // Six minutes, the same span as _pixelRefreshOperationTiming (360000
                            // ms).
                            int timerMin = 6;// minutes timer for refresh
                            logger.WriteLog(EventLevel.Informational, $@"IsPixelRefreshRunning: Pixel Refresh  flag is active ");

                            DateTime prStartTime;
                            string prTime = RegistryHandler.Read(monitorDetail.SerialNum, "PIXELREFRESHSTARTTIME", "SOFTWARE\\IXVEVO\\DisplayCenter");
                            // The "o" round-trip format with RoundtripKind reads back exactly the
                            // string SavePixelRefreshDetails wrote, keeping it local so the
                            // comparison with DateTime.Now lines up.
                            if (DateTime.TryParseExact(prTime, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out prStartTime))
                            {
                                // if refresh operation started less than 6 minutes ago, start a timer for the remaining time and start polling when it elapses
                                if (prStartTime.AddMinutes(timerMin) > DateTime.Now)
                                {
                                    // Example: started at T, now T plus 2.5 minutes, so T plus 6
                                    // minutes minus now gives 3.5 minutes, that is 210000 ms.
                                    double remainingTimer = prStartTime.AddMinutes(timerMin).Subtract(DateTime.Now).TotalMilliseconds;
                                    _pixelRefreshTimer = new Timer(Math.Round(remainingTimer));
                                    _pixelRefreshTimer.AutoReset = false; // raise the elapsed event only once
                                    logger.WriteLog(EventLevel.Informational, $@"IsPixelRefreshRunning:Pixel refresh is in progress , Remaining time {remainingTimer}");
                                    // When the remainder elapses, polling starts just as it would
                                    // after a fresh start.
                                    _pixelRefreshTimer.Elapsed += StartPixelRefreshStatusPolling;
                                    _pixelRefreshTimer.Start();
                                    IsButtonEnabled = false;
                                    // Tells messenger recipients to disable calibration while the
                                    // refresh runs.
                                    WeakReferenceMessenger.Default.Send(new DisableCalibrationMessageModel() { DisableCalibration = true });
                                }
                                else
                                {
                                    // Six minutes have passed even though the monitor still
                                    // reports in progress; the value is deleted anyway, no timer
                                    // is started and the button is enabled.
                                    RegistryHandler.DeleteKey(monitorDetail.SerialNum, "PIXELREFRESHSTARTTIME", "SOFTWARE\\IXVEVO\\DisplayCenter");
                                    logger.WriteLog(EventLevel.Informational, $@"IsPixelRefreshRunning: Pixel refresh completed , Removed pixel refresh key from registry ");
                                    IsButtonEnabled = true;
                                }
                            }
                            else
                            {
                                // The registry value is kept and the button keeps its current
                                // state, so a later check reads the value again.
                                logger.WriteLog(EventLevel.Warning, $@"IsPixelRefreshRunning: Pixel refresh Registry start Time parsing failed ");
                            }
                        }
                        else
                        {
                            logger.WriteLog(EventLevel.Informational, $@"IsPixelRefreshRunning: Pixel refresh in progress");
                            IsButtonEnabled = false;
                            WeakReferenceMessenger.Default.Send(new DisableCalibrationMessageModel() { DisableCalibration = true });
                        }
                    }
                    else
                    {
                        // Any status other than in progress counts as finished, so the stored
                        // start time is removed.
                        RegistryHandler.DeleteKey(monitorDetail.SerialNum, "PIXELREFRESHSTARTTIME", "SOFTWARE\\IXVEVO\\DisplayCenter");
                        logger.WriteLog(EventLevel.Informational, $@"IsPixelRefreshRunning: Pixel refresh completed , Removed pixel refresh key from registry ");
                        IsButtonEnabled = true;
                    }
                }
                else
                {
                    IsButtonEnabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure during the check leaves the start button disabled.
                logger.LogException(ex);
                IsButtonEnabled = false;
            }
        }


        /// <summary>
        /// Method to close pixel refresh popup 
        /// </summary>
        /// <param name="closeButtonClick"></param>
        private void ClosePixelRefreshOperation(object closeButtonClick)
        {
            // A null parameter gives false; a string parameter must read true or false, in any
            // case, or Convert throws.
            PixelRefreshClosed = Convert.ToBoolean(closeButtonClick);
            // Marshals the close onto the UI thread, which is needed because this method is also
            // reached from the poll timer's thread pool callback.
            Application.Current.Dispatcher.InvokeAsync(() =>
          {
              _pixelRefreshPopup?.Close();
              _pixelRefreshPopup = null;
              var windows = Application.Current.Windows;
              // A radius of zero assigns an effect object that leaves the grids unblurred.
              var blur = new BlurEffect { Radius = 00 };
              // Every open MainWindow has its mask hidden and its effects reset, not only the
              // popup's owner.
              foreach (var win in windows)
              {
                  if (win is MainWindow)
                  {
                      ((MainWindow)win).GridViewHolderMask.Visibility = Visibility.Collapsed;
                      ((MainWindow)win).GridViewHolder.Effect = blur;
                      ((MainWindow)win).SettingGridViewHolder.Effect = blur;
                      ((MainWindow)win).MenuBarGrid.Effect = blur;
                  }
              }
          });
        }

        /// <summary>
        /// Method to start pixel refresh operation 
        /// </summary>
        private void StartPixelRefreshOperation()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, $@"PixelRefreshViewModel : Inside StartPixelRefreshOperation");
                // Nothing changes in the UI or the registry unless the monitor accepts the start
                // command; on failure only a warning is logged and the start page stays.
                if (displayHandler.StartPixelRefresh(monitorDetail.SerialNum) == VCPErrorCode.Success)
                {
                    logger.WriteLog(EventLevel.Informational, $@"PixelRefreshViewModel : StartPixelRefreshOperation : Pixel Refresh Started");
                    // The start time is saved before the timer begins, so a restart can resume
                    // with the remaining time.
                    SavePixelRefreshDetails();
                    WeakReferenceMessenger.Default.Send(new DisableCalibrationMessageModel() { DisableCalibration = true });
                    TitleBarVisibility = Visibility.Collapsed;
                    PRStartPageVisibility = Visibility.Collapsed;
                    PRProgressPageVisibility = Visibility.Visible;
                    PRCalibPageVisibility = Visibility.Collapsed;
                    IsButtonEnabled = false;
                    // Waits the full 360000 ms, six minutes, before the first status poll; no
                    // completion check happens during that span.
                    _pixelRefreshTimer = new Timer(_pixelRefreshOperationTiming);
                    _pixelRefreshTimer.AutoReset = false; // raise the elapsed event only once
                    _pixelRefreshTimer.Elapsed += StartPixelRefreshStatusPolling;
                    _pixelRefreshTimer.Start();
                }
                else
                {
                    logger.WriteLog(EventLevel.Warning, $@"PixelRefreshViewModel : Pixel refresh set vcp failed");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Method to open pixel refresh popup card 
        /// </summary>
        internal void OpenPixelRefreshPopupCard()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, $@"PixelRefreshViewModel : OpenPixelRefreshPopupCard : Opening Popup window");

                // Unsubscribing first keeps a single handler even when the popup is opened
                // repeatedly.
                displayHandler.DeviceChanged -= MonitorEnumeration;
                displayHandler.DeviceChanged += MonitorEnumeration;
                _pixelRefreshPopup = new PixelRefreshPopup(this);
                _pixelRefreshPopup.Owner = Application.Current.MainWindow;
                App.ServiceProvider.GetService<MainWindow>().AddBlurEffect();
                // ShowDialog is modal, so this call returns only after the popup has closed.
                _pixelRefreshPopup.ShowDialog();
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Monitor enumeration event 
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="connectionStatus"></param>
        private void MonitorEnumeration(DeviceEnums.DeviceType deviceType, DeviceEnums.ConnectionStatus connectionStatus)
        {
            // Any device connect or disconnect event closes an open popup and passes true as the
            // close-button flag.
            if (_pixelRefreshPopup != null)
            {
                logger.WriteLog(EventLevel.Informational, "Monitor Enumeration event: closing pixel refresh window");
                ClosePixelRefreshOperation(true);
            }
        }

        /// <summary>
        /// Method to save pixel refresh start time 
        /// </summary>
        private void SavePixelRefreshDetails()
        {
            try
            {
                // Local time in round-trip "o" form, including its offset, so
                // IsPixelRefreshRunning can parse it back exactly; a failed write is only logged
                // and the refresh still goes on.
                DateTime startTime = DateTime.Now;
                string savedPixelRefreshTime = startTime.ToString("o", CultureInfo.InvariantCulture);
                logger.WriteLog(EventLevel.Informational, $@"SavePixelRefreshDetails : Save Pixel Refresh time " + savedPixelRefreshTime + " ");
                RegistryHandler.Write(monitorDetail.SerialNum, "PIXELREFRESHSTARTTIME", savedPixelRefreshTime, "SOFTWARE\\IXVEVO\\DisplayCenter");
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Method to start pixel refresh status polling 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartPixelRefreshStatusPolling(object sender, ElapsedEventArgs e)
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, $@"PixelRefreshViewModel : StartPixelRefreshStatusPolling : 7 minutes elapsed for Pixel Refresh Operation, Starting polling for status");
                // Runs on a thread pool thread; the one-shot timer is released, and a repeating
                // 20000 ms timer (AutoReset defaults to true) takes over.
                _pixelRefreshTimer.Stop();
                _pixelRefreshTimer.Dispose();
                _pixelRefreshPollTimer = new Timer(_pollTimingInterval);
                _pixelRefreshPollTimer.Elapsed += CheckPixelRefreshCompletion;
                _pixelRefreshPollTimer.Start();
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// CheckPixelRefreshCompletion checks if the pixel refresh operation is completed for every 20 seconds
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckPixelRefreshCompletion(object sender, ElapsedEventArgs e)
        {
            try
            {
                SubVcpFunction refreshStatus = new SubVcpFunction();
                // If the status query itself fails, this tick does nothing and the next tick, 20
                // seconds later, tries again.
                if (displayHandler.GetPixelRefreshRunningStatus(monitorDetail.SerialNum, out refreshStatus) == VCPErrorCode.Success)
                {
                    //if status is not 5015 that operation has completed
                    if (refreshStatus != SubVcpFunction.PR_REFRESH_SUCCESS_IN_PROGRESS) //5015
                    {
                        logger.WriteLog(EventLevel.Informational, $@"PixelRefreshViewModel : CheckPixelRefreshCompletion : Pixel refresh operation completed");
                        WeakReferenceMessenger.Default.Send(new DisableCalibrationMessageModel() { DisableCalibration = false });
                        IsButtonEnabled = true;
                        // The poll timer is stopped before any cleanup, so later ticks stop
                        // querying the monitor.
                        _pixelRefreshPollTimer.Enabled = false;
                        _pixelRefreshPollTimer.Stop();
                        _pixelRefreshPollTimer.Dispose();
                        // false records that the popup closed because the refresh finished, not
                        // through the close button.
                        ClosePixelRefreshOperation(false);
                        RegistryHandler.DeleteKey(monitorDetail.SerialNum, "PIXELREFRESHSTARTTIME", "SOFTWARE\\IXVEVO\\DisplayCenter");
                        TitleBarVisibility = Visibility.Visible;
                        // The popup returns to the page it opened on: the calibration page for a
                        // calibration instance, the start page otherwise.
                        PRStartPageVisibility = isCalibration ? Visibility.Collapsed : Visibility.Visible;
                        PRProgressPageVisibility = Visibility.Collapsed;
                        PRCalibPageVisibility = isCalibration ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        logger.WriteLog(EventLevel.Warning, $@"PixelRefreshViewModel : CheckPixelRefreshCompletion : Pixel refresh operation not completed");
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
    }
}
