/*
 * Drives a monitor's firmware card by switching a set of bound Visibility properties between an
 * idle card and the checking, update-found, download, success, failure and up-to-date cards. The
 * constructor stores its services, wires the button commands, initializes the firmware service and
 * reads the installed version, resets the cards to the idle card, then may start an automatic
 * check and starts a reminder check. Checks run on BackgroundWorker threads that call
 * CheckFirmwareUpdateAvailable and record the outcome in shared flags such as updateAvailable,
 * ftpConnectionFailed and ftpFwUpdateNotFound. Completed handlers read those flags to pick the
 * next card. Accepting an update runs DownloadAndFlash on another worker, and each cancel or OK
 * command hides its card and brings back the idle card.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Microsoft.Win32.TaskScheduler;
using System;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using static IXVEVO.DisplayCenter.UI.Helpers.ButtonCommandBinding;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class FirmwareViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound to the card buttons; each wraps one Perform method assigned in
        /// InitializeClickEvents.
        /// </summary>
        public ButtonCommandBinding FirmwareClick { get; set; }
        public ButtonCommandBinding YesClick { get; set; }
        public ButtonCommandBinding NoClick { get; set; }
        public ButtonCommandBinding ConnectionFailClick { get; set; }
        public ButtonCommandBinding DownloadFailClick { get; set; }
        public ButtonCommandBinding UpdateFailClick { get; set; }
        public ButtonCommandBinding UpdateNotFoundClick { get; set; }
        public ButtonCommandBinding FirmwareUptoDateClick { get; set; }
        public ButtonCommandBinding UpdateSuccessClick { get; set; }

        private readonly ILogger _logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;

        /// <summary>
        /// Backing field for AutoUpdateChecked; set to true once an automatic check has been
        /// started.
        /// </summary>
        private bool autoUpdateChecked;

        /// <summary>
        /// One field per card. noUpdateVisibility backs UptoDateCardVisibility, the
        /// already-up-to-date result card, while uptoDateVisibility backs UptoDateVisibility, the
        /// card shown after a successful flash.
        /// </summary>
        private Visibility updatesRequiredVisibility;
        private Visibility checkingUpdateVisibility;
        private Visibility checkUpdateVisibility;
        private Visibility updatingVisibility;
        private Visibility uptoDateVisibility;
        private Visibility updateFailVisibility;
        private Visibility noUpdateVisibility;
        private Visibility updateNotFoundVisibility;
        private Visibility connectionFailVisibility;
        private Visibility downloadVisibility;
        private Visibility downloadFailVisibility;
        private string fwUptoDateVersion;
        /// <summary>
        /// Written on worker threads by the check and flash methods and read later by the completed
        /// handlers on the thread that started the worker.
        /// </summary>
        private bool updateAvailable;
        private bool firmwareToast;
        private bool ftpConnectionFailed;
        private bool ftpFwUpdateNotFound;
        private string lastFwUpdatedDate;
        /// <summary>
        /// FirmwareUpdateToast and UpdateCompleted compare firmwareToastRepetition against this. On
        /// a fresh instance the count is 0, so 0 &lt; 2 lets the reminder check run and raises the
        /// count to 1; it is reset to 0 and written to the registry after a successful flash.
        /// </summary>
        private readonly int firmwareToastMaximum = 2;
        private int firmwareToastRepetition;

        private bool updateSuccess;
        private bool updateEnable;
        /// <summary>
        /// Both opacities start fully opaque; 0.3 dims the manual update control while automatic
        /// updates are on.
        /// </summary>
        private double firmwareCardOpacity = 1;
        private double updateEnableOpacity = 1;
        /// <summary>
        /// worker is replaced by every manual check, reminder check and flash, so UpdateCompleted
        /// works on whichever worker was created last; bgWorker is only used by the automatic
        /// check.
        /// </summary>
        BackgroundWorker worker, bgWorker;
        CancellationTokenSource cancellationToken;

        bool downloadStatus;
        bool enableFirmwareCard = true;

        /// <summary>
        /// The call order matters: the firmware service and version come first, SetViewVisibility
        /// resets the cards to idle, and only then may ExecuteAutoUpdateTask switch to the checking
        /// card without being overwritten. An exception in any step skips the remaining steps and
        /// is logged through the logger parameter.
        /// </summary>
        public FirmwareViewModel(ILogger logger, IDisplayHandler displayHandler, MonitorDetail monitorDetail)
        {
            try
            {
                _logger = logger;
                _displayHandler = displayHandler;
                _monitorDetail = monitorDetail;
                _logger.WriteLog(EventLevel.Informational, "Inside FirmwareViewModel ");
                InitializeClickEvents();
                EnableDisableFirmware();
                SetViewVisibility();
                // When automatic updates are enabled in the registry, both this call and
                // FirmwareUpdateToast start a check, and both write the same result flags.
                ExecuteAutoUpdateTask();
                FirmwareUpdateToast();

            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Every command is enabled at construction; nothing in this class disables them later.
        /// </summary>
        private void InitializeClickEvents()
        {
            FirmwareClick = new ButtonCommandBinding(PerformFirmwareUpdate);
            NoClick = new ButtonCommandBinding(PerformNoOperation);
            YesClick = new ButtonCommandBinding(PerformYesOperation);
            ConnectionFailClick = new ButtonCommandBinding(PerformConnectionCancel);
            DownloadFailClick = new ButtonCommandBinding(PerformDownloadCancel);
            UpdateFailClick = new ButtonCommandBinding(PerformUpdateCancel);
            UpdateNotFoundClick = new ButtonCommandBinding(PerformUpdateNotFoundCancel);
            FirmwareUptoDateClick = new ButtonCommandBinding(PerformUptoDateCancel);
            UpdateSuccessClick = new ButtonCommandBinding(PerformSuccessOkClick);

            UpdateFailClick.IsEnabled = true;
            DownloadFailClick.IsEnabled = true;
            ConnectionFailClick.IsEnabled = true;

            FirmwareClick.IsEnabled = true;
            NoClick.IsEnabled = true;
            YesClick.IsEnabled = true;

            UpdateNotFoundClick.IsEnabled = true;
            FirmwareUptoDateClick.IsEnabled = true;
            UpdateSuccessClick.IsEnabled = true;
        }

        /// <summary>
        /// Resets the card to its idle state. The first branch mirrors the AutoUpdateChecked
        /// setter, so the update control is dimmed whenever auto update is already on.
        /// </summary>
        private void SetViewVisibility()
        {
            if (AutoUpdateChecked)
            {
                UpdateEnable = false;
                UpdateEnableOpacity = 0.3;
            }
            else
            {
                UpdateEnable = true;
                UpdateEnableOpacity = 1;
            }

            //set the UI element visibility..
            UpdatesRequiredVisibility = Visibility.Visible;

            CheckingUpdateVisibility = Visibility.Collapsed;
            CheckUpdateVisibility = Visibility.Collapsed;
            UpdatingVisibility = Visibility.Collapsed;
            UptoDateVisibility = Visibility.Collapsed;
            UpdateFailVisibility = Visibility.Collapsed;
            UptoDateCardVisibility = Visibility.Collapsed;
            UpdateNotFoundVisibility = Visibility.Collapsed;
            ConnectionFailVisibility = Visibility.Collapsed;
            DownloadVisibility = Visibility.Collapsed;
            DownloadFailVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Starts the background check only when the monitor's AUTOFWUPDATE registry value reads
        /// exactly "True". It swaps the idle card for the checking card first, and
        /// WorkerThreadRunWorkerCompleted later picks the result card.
        /// </summary>
        private void ExecuteAutoUpdateTask()
        {
            if (CheckAutoUpdateStatus())
            {
                UpdatesRequiredVisibility = Visibility.Collapsed;
                CheckingUpdateVisibility = Visibility.Visible;
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += WorkerThreadDoWork;
                bgWorker.RunWorkerCompleted += WorkerThreadRunWorkerCompleted;
                bgWorker.RunWorkerAsync();
                bgWorker.WorkerSupportsCancellation = true;
                // Going through the property rather than the field also disables and dims the
                // manual update control via its setter.
                AutoUpdateChecked = true;
            }
        }

        /// <summary>
        /// Runs the same check as the manual button but with firmwareToast set, so UpdateCompleted
        /// immediately sends every result except update found back to the idle card. With a maximum
        /// of 2 and a fresh count of 0, the first call runs and leaves the count at 1.
        /// </summary>
        private void FirmwareUpdateToast()
        {
            if (firmwareToastRepetition < firmwareToastMaximum)
            {
                worker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = true,
                };
                firmwareToast = true;
                firmwareToastRepetition = firmwareToastRepetition + 1;
                worker.DoWork += new DoWorkEventHandler(StartUpdateThread);
                worker.RunWorkerAsync();
                worker.RunWorkerCompleted += UpdateCompleted;
            }
        }

        /// <summary>
        /// Reads the installed firmware version for this monitor's serial number through the out
        /// parameter and publishes it via FwUptoDateVersion, which raises a change notification.
        /// </summary>
        private void InitializeFtpService()
        {
            _displayHandler.GetFirmwareVersion(_monitorDetail.SerialNum, out string ver);
            FwUptoDateVersion = ver;
        }

        /// <summary>
        /// On any exception the card keeps its initial enabled state and full opacity, and
        /// FwUptoDateVersion stays null because InitializeFtpService was skipped.
        /// </summary>
        private void EnableDisableFirmware()
        {
            try
            {
                _displayHandler.InitializeFWUpdateService(_monitorDetail.SerialNum);
                InitializeFtpService();
                EnableFirmwareCard = true;
                FirmwareCardOpacity = 1;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Each cancel or OK handler below hides one result card and brings back the idle card, so
        /// the card returns to its starting state without a new check.
        /// </summary>
        private void PerformUpdateCancel()
        {
            UpdateFailVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        private void PerformDownloadCancel()
        {
            DownloadFailVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        private void PerformConnectionCancel()
        {
            ConnectionFailVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        private void PerformUpdateNotFoundCancel()
        {
            UpdateNotFoundVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        private void PerformUptoDateCancel()
        {
            UptoDateCardVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Dismisses the success card shown by FlashCompleted.
        /// </summary>
        private void PerformSuccessOkClick()
        {
            UptoDateVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        /// <summary>
        /// The already-up-to-date result card shown by the last branch of UpdateCompleted; it is
        /// backed by noUpdateVisibility.
        /// </summary>
        public Visibility UptoDateCardVisibility
        {
            get => noUpdateVisibility;
            set
            {
                noUpdateVisibility = value;
                OnPropertyRaised("UptoDateCardVisibility");
            }
        }
        public Visibility UpdateNotFoundVisibility
        {
            get => updateNotFoundVisibility;
            set
            {
                updateNotFoundVisibility = value;
                OnPropertyRaised("UpdateNotFoundVisibility");
            }
        }
        /// <summary>
        /// Holds the version string returned by GetFirmwareVersion for display.
        /// </summary>
        public string FwUptoDateVersion
        {
            get => fwUptoDateVersion;
            set
            {
                fwUptoDateVersion = value;
                OnPropertyRaised("FwUptoDateVersion");
            }
        }

        public string LastFwUpdatedDate
        {
            get => lastFwUpdatedDate;
            set
            {
                lastFwUpdatedDate = value;
                OnPropertyRaised("LastFwUpdatedDate");
            }
        }

        public Visibility UpdatesRequiredVisibility
        {
            get => updatesRequiredVisibility;
            set
            {
                updatesRequiredVisibility = value;
                OnPropertyRaised("UpdatesRequiredVisibility");
            }
        }

        public Visibility UpdateFailVisibility
        {
            get => updateFailVisibility;
            set
            {
                updateFailVisibility = value;
                OnPropertyRaised("UpdateFailVisibility");
            }
        }

        public Visibility CheckingUpdateVisibility
        {
            get => checkingUpdateVisibility;
            set
            {
                checkingUpdateVisibility = value;
                OnPropertyRaised("CheckingUpdateVisibility");
            }
        }
        public Visibility CheckUpdateVisibility
        {
            get => checkUpdateVisibility;
            set
            {
                checkUpdateVisibility = value;
                OnPropertyRaised("CheckUpdateVisibility");
            }
        }
        public Visibility ConnectionFailVisibility
        {
            get => connectionFailVisibility;
            set
            {
                connectionFailVisibility = value;
                OnPropertyRaised("ConnectionFailVisibility");
            }
        }
        public Visibility DownloadVisibility
        {
            get => downloadVisibility;
            set
            {
                downloadVisibility = value;
                OnPropertyRaised("DownloadVisibility");
            }
        }
        public Visibility DownloadFailVisibility
        {
            get => downloadFailVisibility;
            set
            {
                downloadFailVisibility = value;
                OnPropertyRaised("DownloadFailVisibility");
            }
        }
        public Visibility UpdatingVisibility
        {
            get => updatingVisibility;
            set
            {
                updatingVisibility = value;
                OnPropertyRaised("UpdatingVisibility");
            }
        }
        public Visibility UptoDateVisibility
        {
            get => uptoDateVisibility;
            set
            {
                uptoDateVisibility = value;
                OnPropertyRaised("UptoDateVisibility");
            }
        }

        /// <summary>
        /// Sets the field before reading it back, so the branch sees the new value. true gives
        /// UpdateEnable false and opacity 0.3; false restores true and 1.
        /// </summary>
        public bool AutoUpdateChecked
        {
            get => autoUpdateChecked;
            set
            {
                autoUpdateChecked = value;
                if (AutoUpdateChecked)
                {
                    UpdateEnable = false;
                    UpdateEnableOpacity = 0.3;
                }
                else
                {
                    UpdateEnable = true;
                    UpdateEnableOpacity = 1;
                }
                OnPropertyRaised("AutoUpdateChecked");
            }
        }

        /// <summary>
        /// Raises a change on every set, even when the value is unchanged.
        /// </summary>
        public bool UpdateEnable
        {
            get => updateEnable;
            set
            {
                updateEnable = value;
                OnPropertyRaised("UpdateEnable");
            }
        }

        /// <summary>
        /// Uses schedulerUniqueName as a regular expression wrapped in a group and deletes every
        /// root-folder task whose name contains a match; for example, "FwCheck" matches both
        /// "FwCheck" and "DailyFwCheckTask". Returns true only if at least one task was deleted and
        /// no exception occurred, so an exception after some deletions still returns false.
        /// </summary>
        public bool DeleteSchedulerWithName(string schedulerUniqueName)
        {
            bool updautoDeleted = false;
            try
            {
                _logger.WriteLog(EventLevel.Verbose, "SchedulerHandler::DeleteScheduler - Start");
                using (TaskService ts = new TaskService())
                {
                    Regex rgx = new Regex("(" + schedulerUniqueName + ")");
                    TaskCollection tasks = ts.RootFolder.GetTasks(rgx);
                    foreach (var task in tasks)
                    {
                        ts.RootFolder.DeleteTask(task.Name, true);
                        updautoDeleted = true;
                    }
                }
                _logger.WriteLog(EventLevel.Verbose, "SchedulerHandler::DeleteScheduler - End");
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                updautoDeleted = false;
            }

            return updautoDeleted;
        }

        /// <summary>
        /// Runs on bgWorker's thread. Task.Run followed by GetResult blocks this worker until the
        /// check finishes. The four manifest or no-update results all count as not found, a
        /// connection failure sets its own flag, and Success marks an update as available. An
        /// unlisted result leaves every flag as it was.
        /// </summary>
        private void WorkerThreadDoWork(object sender, DoWorkEventArgs e)
        {
            var updateResult = global::System.Threading.Tasks.Task.Run(() => _displayHandler.CheckFirmwareUpdateAvailable()).GetAwaiter().GetResult();
            switch (updateResult)
            {
                case Common.Enums.FirmwareUpdateError.NoUpdateForDevice:
                case Common.Enums.FirmwareUpdateError.NoManifestFile:
                case Common.Enums.FirmwareUpdateError.ManifestParsingFailure:
                case Common.Enums.FirmwareUpdateError.ManifestSyntaxMismatch:
                    // firmware update is not available
                    ftpFwUpdateNotFound = true;
                    updateAvailable = false;
                    break;

                case Common.Enums.FirmwareUpdateError.FtpConnectionOrDownloadFailed:
                    updateAvailable = false;
                    ftpConnectionFailed = true;
                    break;

                case Common.Enums.FirmwareUpdateError.Success:
                    updateAvailable = true;
                    break;
                // Writes the backing field directly rather than through the UptoDateVisibility
                // property.
                case Common.Enums.FirmwareUpdateError.DeviceFwAlreadyUptoDate:
                    updateAvailable = false;
                    uptoDateVisibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so "true" or a missing value both give
        /// false. The null-conditional call turns a null registry value into false, and a null
        /// monitor detail skips the read entirely.
        /// </summary>
        private bool CheckAutoUpdateStatus()
        {
            bool enable = false;
            if (_monitorDetail != null)
            {
                string val = RegistryHandler.Read(_monitorDetail.SerialNum, "AUTOFWUPDATE", "SOFTWARE\\IXVEVO\\DisplayCenter");
                if (val?.Equals("True") == true)
                {
                    enable = true;
                }
            }
            return enable;
        }

        /// <summary>
        /// Starts a manual check. Unlike the reminder, firmwareToast stays false because
        /// UpdateCompleted clears it, so the result card stays until the user dismisses it.
        /// </summary>
        private void PerformFirmwareUpdate()
        {
            worker = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true,
            };
            worker.DoWork += new DoWorkEventHandler(StartUpdateThread);
            worker.RunWorkerAsync();
            worker.RunWorkerCompleted += UpdateCompleted;
        }

        /// <summary>
        /// Declining the update hides the update-found card without flashing.
        /// </summary>
        private void PerformNoOperation()
        {
            CheckUpdateVisibility = Visibility.Collapsed;
            UpdatesRequiredVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Accepting runs StartFlashThread on a new worker that replaces the worker field;
        /// FlashCompleted then picks the result card.
        /// </summary>
        private void PerformYesOperation()
        {
            worker = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true,
            };
            worker.DoWork += new DoWorkEventHandler(StartFlashThread);
            worker.RunWorkerAsync();
            worker.RunWorkerCompleted += FlashCompleted;
        }

        /// <summary>
        /// The Updating card is always hidden here, but a result card is shown only when
        /// downloadStatus is true. On success, the success card appears, the stored capability
        /// string is removed, and the reminder count is reset to 0 and persisted under
        /// FIRMWAREREMINDERSTATUS.
        /// </summary>
        private void FlashCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdatingVisibility = Visibility.Collapsed;
            DownloadVisibility = Visibility.Collapsed;

            if (downloadStatus)
            {
                if (updateSuccess)
                {
                    UptoDateVisibility = Visibility.Visible;
                    // Delete capability string path
                    DeleteExistingCapString();

                    firmwareToastRepetition = 0;
                    RegistryHandler.Write(_monitorDetail.SerialNum, "FIRMWAREREMINDERSTATUS", (object)firmwareToastRepetition, "SOFTWARE\\IXVEVO\\DisplayCenter");
                }
                else
                {
                    UpdateFailVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Deletes the monitor's CAPABILITYSTRING registry entry only when it exists; any registry
        /// error is logged and swallowed, so the success path in FlashCompleted continues.
        /// </summary>
        private void DeleteExistingCapString()
        {
            try
            {
                if (RegistryHandler.CheckKeyNameExistance(_monitorDetail.SerialNum, "CAPABILITYSTRING", "SOFTWARE\\IXVEVO\\DisplayCenter"))
                {
                    RegistryHandler.DeleteKey(_monitorDetail.SerialNum, "CAPABILITYSTRING", "SOFTWARE\\IXVEVO\\DisplayCenter");
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It hides the update-found card and shows the download card
        /// before DownloadAndFlash blocks. Any result other than FlashSuccess is logged by name and
        /// leaves updateSuccess false.
        /// </summary>
        private void StartFlashThread(object sender, DoWorkEventArgs e)
        {
            updateSuccess = false;
            CheckUpdateVisibility = Visibility.Collapsed;
            DownloadVisibility = Visibility.Visible;
            var result = _displayHandler.DownloadAndFlash();
            downloadStatus = true;
            if (result == Common.Enums.FirmwareFlashStatus.FlashSuccess)
            {
                updateSuccess = true;
            }
            else
            {
                _logger.WriteLog(EventLevel.Informational, "DownloadAndFlash not completed becuase of" + result.ToString());
            }
        }

        /// <summary>
        /// Shared by the manual and reminder checks. It first swaps the idle card for the checking
        /// card, then maps the result to flags exactly as WorkerThreadDoWork does.
        /// </summary>
        private void StartUpdateThread(object sender, DoWorkEventArgs e)
        {
            //set the UI element visibility..
            UpdatesRequiredVisibility = Visibility.Collapsed;
            CheckingUpdateVisibility = Visibility.Visible;
            var updateResult = global::System.Threading.Tasks.Task.Run(() => _displayHandler.CheckFirmwareUpdateAvailable()).GetAwaiter().GetResult();
            switch (updateResult)
            {
                case Common.Enums.FirmwareUpdateError.NoUpdateForDevice:
                case Common.Enums.FirmwareUpdateError.NoManifestFile:
                case Common.Enums.FirmwareUpdateError.ManifestParsingFailure:
                case Common.Enums.FirmwareUpdateError.ManifestSyntaxMismatch:
                    // firmware update is not available
                    ftpFwUpdateNotFound = true;
                    updateAvailable = false;
                    break;

                case Common.Enums.FirmwareUpdateError.FtpConnectionOrDownloadFailed:
                    updateAvailable = false;
                    ftpConnectionFailed = true;
                    break;

                case Common.Enums.FirmwareUpdateError.Success:
                    updateAvailable = true;
                    break;
                case Common.Enums.FirmwareUpdateError.DeviceFwAlreadyUptoDate:
                    updateAvailable = false;
                    uptoDateVisibility = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Completion of the automatic check. It shows the update-found card when an update is
        /// available and otherwise returns to the idle card. It does not read
        /// ftpConnectionFailed or ftpFwUpdateNotFound, but clears the result flags.
        /// </summary>
        private void WorkerThreadRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (bgWorker.WorkerSupportsCancellation == true)
            {
                // Cancel the asynchronous operation.
                bgWorker.CancelAsync();
            }
            CheckingUpdateVisibility = Visibility.Collapsed;
            if (updateAvailable)
            {
                CheckUpdateVisibility = Visibility.Visible;
            }
            else
            {
                UpdatesRequiredVisibility = Visibility.Visible;
            }
            updateAvailable = false;
            ftpConnectionFailed = false;
            ftpFwUpdateNotFound = false;
        }

        /// <summary>
        /// Completion of a manual or reminder check. The branches are tested in this order:
        /// connection failure, update available, update not found, then already up to date. If two
        /// flags are set, the earlier branch wins.
        /// </summary>
        private void UpdateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (worker.WorkerSupportsCancellation == true)
            {
                // Cancel the asynchronous operation.
                worker.CancelAsync();
            }
            CheckingUpdateVisibility = Visibility.Collapsed;
            if (ftpConnectionFailed)
            {
                ConnectionFailVisibility = Visibility.Visible;
                // In reminder mode a connection failure is hidden again at once, so the reminder
                // only leaves a visible card when an update was found.
                if (firmwareToast)
                {
                    PerformConnectionCancel();
                }
            }
            else if (updateAvailable)
            {
                CheckUpdateVisibility = Visibility.Visible;
                if (firmwareToast)
                {
                    _logger.WriteLog(EventLevel.Informational, "FirmwareViewModel: Showing the Firmware Update Reminder.");
                    // After FirmwareUpdateToast's increment the count is 1 on the first reminder,
                    // and 1 < 2, so the call is made.
                    if (firmwareToastRepetition < firmwareToastMaximum)
                    {
                        SaveSchedulerCheckTask();
                    }
                }
            }
            else if (ftpFwUpdateNotFound)
            {
                UpdateNotFoundVisibility = Visibility.Visible;
                if (firmwareToast)
                {
                    PerformUpdateNotFoundCancel();
                }
            }
            else // already upto date scenario..
            {
                UptoDateCardVisibility = Visibility.Visible;
                if (firmwareToast)
                {
                    PerformUptoDateCancel();
                }
            }
            // Clears these four flags so the next check starts from them unset;
            // updateSuccess is not cleared here.
            firmwareToast = false;
            updateAvailable = false;
            ftpConnectionFailed = false;
            ftpFwUpdateNotFound = false;
        }

        private void SaveSchedulerCheckTask()
        {

        }

        /// <summary>
        /// Nulling the field after disposal makes a second call do nothing.
        /// </summary>
        public void Dispose()
        {
            if (cancellationToken != null)
            {
                cancellationToken.Dispose();
                cancellationToken = null;
            }
        }

        /// <summary>
        /// Raises a change only when DoubleExtension.AlmostEqualTo reports a difference. For
        /// example, SetViewVisibility setting 1 on a fresh instance raises nothing, while the later
        /// AutoUpdateChecked setter changing it to 0.3 raises one event.
        /// </summary>
        public double UpdateEnableOpacity
        {
            get => updateEnableOpacity;
            set
            {
                if (DoubleExtension.AlmostEqualTo(value, updateEnableOpacity) == false)
                {
                    // Update value
                    updateEnableOpacity = value;

                    // Raise property change
                    this.OnPropertyRaised(nameof(UpdateEnableOpacity));
                }
            }
        }

        /// <summary>
        /// Same guard as UpdateEnableOpacity. EnableDisableFirmware sets 1, which equals the
        /// initial value, so that call raises nothing.
        /// </summary>
        public double FirmwareCardOpacity
        {
            get => firmwareCardOpacity;
            set
            {
                if (DoubleExtension.AlmostEqualTo(value, firmwareCardOpacity) == false)
                {
                    // Update value
                    firmwareCardOpacity = value;

                    // Raise property change
                    this.OnPropertyRaised(nameof(FirmwareCardOpacity));
                }
            }
        }

        /// <summary>
        /// Raises only on an actual change. The true set by EnableDisableFirmware matches the
        /// initial value and so raises nothing.
        /// </summary>
        public bool EnableFirmwareCard
        {
            get => enableFirmwareCard;
            set
            {
                if (value != enableFirmwareCard)
                {
                    enableFirmwareCard = value;
                    this.OnPropertyRaised(nameof(EnableFirmwareCard));
                }
            }
        }
    }
}
