/*
 * Backs a settings panel that lets the user install the bridge application for one monitor, open
 * its tutorial, check for a newer version, and switch the monitor's file-transfer VCP setting. The
 * constructor reads the IT-admin VCP value and registers for tutorial-closed messages.
 * SetVisibility then decides from the local-machine registry whether the app is installed and sets
 * the matching group of Visibility properties, and finally an automatic update check may run.
 * Install and update checks fetch files through displayHandler's FTP handler and then switch the
 * panel state. OSD notifications re-read the file-transfer value from the monitor and push it into
 * FileTransferCheck, while isDeviceBridgeInstalled and isTutorialVisited carry state between the
 * message handler, the install result and the auto-update check.
 */
using CommunityToolkit.Mvvm.ComponentModel;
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
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class DeviceBridgeViewModel : ViewModelBase
    {
        /// <summary>
        /// FileTransferCheck and the tutorial visit flag both use 1 for on and 0 for off.
        /// </summary>
        private const int TRUE = 1;
        private const int FALSE = 0;
        private readonly ILogger logger;
        private readonly MonitorDetail _monitorDetail;
        private readonly IDisplayHandler displayHandler;
        /// <summary>
        /// Set by SetVisibility from the per-monitor registry flag and by a tutorial-done message;
        /// it decides whether the tutorial link or the tutorial button is shown while the app is
        /// not installed.
        /// </summary>
        private bool isTutorialVisited;
        /// <summary>
        /// True after SetVisibility finds the app's registry key or after an install succeeds;
        /// OnDeviceBridgeTutorialClose and CheckAutoUpdateStatus branch on it.
        /// </summary>
        private bool isDeviceBridgeInstalled;
        private const string dBTutorialVisitFlag = "DBTutorialVisitFlag";
        private const string VersionText = "version.txt";
        /// <summary>
        /// Local-machine key that holds the installed version; SetVisibility reads the value named
        /// by hpDeviceBridge under it into CurrentVersion.
        /// </summary>
        private const string deviceBridgeRegPath = @"SOFTWARE\WOW6432Node\IXVEVO DeviceBridge";

        private const string hpDeviceBridge = "IXVEVO DeviceBridge";
        private const string hpdc = "HPDC";
        private const string dbZipName = "DB.zip";
        private const string deviceBridge = "devicebridge";
        private const string windows = "windows";
        /// <summary>
        /// Name of the per-monitor registry value that holds "True" or "False" for automatic update
        /// checks.
        /// </summary>
        internal const string RegistryAutoDBUpdate = "AUTODBUPDATE";

        /// <summary>
        /// Used by StartOSDSync to register for file-transfer change notifications.
        /// </summary>
        private OSDNotificationHelper notificationHelper;

        // Property definition start
        public RelayCommand InstallCommand { get; set; }
        public RelayCommand TutorialCommand { get; set; }
        public RelayCommand InstallCompleteCommand { get; set; }
        public RelayCommand CheckForUpdate { get; set; }
        /// <summary>
        /// Raw IT-admin VCP value read once in the constructor; ITAdminWarning turns it into
        /// InstallEnabled and DbWarningVisibility.
        /// </summary>
        private SubVcpFunction itAdminValue;
        public SubVcpFunction ItAdminValue => itAdminValue;

        private string currentVersion;
        public string CurrentVersion
        {
            get { return currentVersion; }
            set
            {
                currentVersion = value;
                OnPropertyRaised("CurrentVersion");
            }
        }

        /// <summary>
        /// Each Db*Visibility property shows or hides one panel state; SetVisibility, InstallClick,
        /// DownloadCompleted, CheckFTPVersion and the tutorial handler set them in groups to move
        /// between install, installing, completed, failed and update-check states.
        /// </summary>
        private Visibility dbInstallVisibility;
        public Visibility DbInstallVisibility
        {
            get { return dbInstallVisibility; }
            set
            {
                dbInstallVisibility = value;
                OnPropertyRaised("DbInstallVisibility");
            }
        }

        private Visibility dbWarningVisibility;
        public Visibility DbWarningVisibility
        {
            get
            { return dbWarningVisibility; }
            set
            {
                dbWarningVisibility = value;
                OnPropertyRaised("DbWarningVisibility");
            }
        }

        private Visibility dbInstallingVisibility;
        public Visibility DbInstallingVisibility
        {
            get { return dbInstallingVisibility; }
            set
            {
                dbInstallingVisibility = value;
                OnPropertyRaised("DbInstallingVisibility");
            }
        }

        private Visibility dbCompletedVisibility;
        public Visibility DbCompletedVisibility
        {
            get { return dbCompletedVisibility; }
            set
            {
                dbCompletedVisibility = value;
                OnPropertyRaised("DbCompletedVisibility");
            }
        }

        private Visibility dbInstallFailVisibility;
        public Visibility DbInstallFailVisibility
        {
            get { return dbInstallFailVisibility; }
            set
            {
                dbInstallFailVisibility = value;
                OnPropertyRaised("DbInstallFailVisibility");
            }
        }

        private Visibility tutorialButtonVisibility;
        public Visibility TutorialButtonVisibility
        {
            get { return tutorialButtonVisibility; }
            set
            {
                tutorialButtonVisibility = value;
                OnPropertyRaised("TutorialButtonVisibility");
            }
        }

        private Visibility tutorialLinkVisibility;
        public Visibility TutorialLinkVisibility
        {
            get { return tutorialLinkVisibility; }
            set
            {
                tutorialLinkVisibility = value;
                OnPropertyRaised("TutorialLinkVisibility");
            }
        }
        private Visibility dbUpdateVisibility;
        public Visibility DbUpdateVisibility
        {
            get { return dbUpdateVisibility; }
            set
            {
                dbUpdateVisibility = value;
                OnPropertyRaised("DbUpdateVisibility");
            }
        }
        private Visibility dbNoUpdateAvailableVisibility;
        public Visibility DbNoUpdateAvailableVisibility
        {
            get { return dbNoUpdateAvailableVisibility; }
            set
            {
                dbNoUpdateAvailableVisibility = value;
                OnPropertyRaised("DbNoUpdateAvailableVisibility");
            }
        }

        private Visibility dbUpdateAvilableVisibility;
        public Visibility DbUpdateAvilableVisibility
        {
            get { return dbUpdateAvilableVisibility; }
            set
            {
                dbUpdateAvilableVisibility = value;
                OnPropertyRaised("DbUpdateAvilableVisibility");
            }
        }

        private Visibility dbUpdateCheckingVisibility;
        public Visibility DbUpdateCheckingVisibility
        {
            get { return dbUpdateCheckingVisibility; }
            set
            {
                dbUpdateCheckingVisibility = value;
                OnPropertyRaised("DbUpdateCheckingVisibility");
            }
        }

        /// <summary>
        /// Holds 1 when the monitor reports file transfer set and 0 otherwise. The setter writes to
        /// the monitor first and only stores the value and raises the change when that write
        /// returns true, so a failed write leaves the binding on the old value.
        /// </summary>
        private int fileTransferCheck;
        public int FileTransferCheck
        {
            get { return fileTransferCheck; }
            set
            {
                // Any value other than 1 is sent to the monitor as a reset request.
                if (value == TRUE)
                {
                    if (displayHandler.SetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, SubVcpFunction.DBFileTransferSet))
                    {
                        fileTransferCheck = value;
                        OnPropertyRaised("FileTransferCheck");
                    }
                }
                else
                {
                    if(displayHandler.SetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, SubVcpFunction.DBFileTransferReset))
                    {
                        fileTransferCheck = value;
                        OnPropertyRaised("FileTransferCheck");
                    }

                }

            }
        }

        private bool installEnabled;
        public bool InstallEnabled
        {
            get { return installEnabled; }
            set
            {
                installEnabled = value;
                OnPropertyRaised("InstallEnabled");
            }
        }
        private bool updateEnable;
        public bool UpdateEnable
        {
            get { return updateEnable; }
            set
            {
                updateEnable = value;
                OnPropertyRaised("UpdateEnable");
            }
        }

        /// <summary>
        /// Each assignment, including the one in ExecuteAutoUpdateTask, disables the manual update
        /// button and dims it to 0.3 opacity when checked, restores it when unchecked, and stores
        /// the choice for this monitor through WriteAutoUpdate.
        /// </summary>
        private bool autoUpdateChecked;
        public bool AutoUpdateChecked
        {
            get { return autoUpdateChecked; }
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

                WriteAutoUpdate(value);
                OnPropertyRaised("AutoUpdateChecked");
            }
        }

        private double updateEnableOpacity = 1;
        public double UpdateEnableOpacity
        {
            get { return updateEnableOpacity; }
            set
            {
                // Skips the update when the new opacity is almost equal to the current one, so the
                // repeated 0.3 or 1 assignments from SetVisibility and AutoUpdateChecked raise no
                // extra change.
                if (!value.AlmostEqualTo(updateEnableOpacity))
                {
                    updateEnableOpacity = value;
                    OnPropertyRaised("UpdateEnableOpacity");
                }
            }
        }

        /// <summary>
        /// Turns itAdminValue into install permission: the disabled value blocks install and shows
        /// the warning, while the enabled value or any other value, which is logged as a failed
        /// read, allows install with the warning hidden. Called from SetVisibility when the app is
        /// not installed, after blocking the calling thread for 250 ms.
        /// </summary>
        private void ITAdminWarning()
        {
            System.Threading.Thread.Sleep(250);

            if (itAdminValue == SubVcpFunction.DisplayPortPowerDeliveryFeatureEnabled)
            {                
                InstallEnabled = true;
                DbWarningVisibility = Visibility.Hidden;
                logger.WriteLog(EventLevel.Informational, $"DeviceBridgeViewModel.SetVisibility: IT admin Device Bridge Feature Enabled - Able to install DB");
            }
            else if (itAdminValue == SubVcpFunction.DisplayPortPowerDeliveryFeatureDisabled)
            {                
                InstallEnabled = false;
                DbWarningVisibility = Visibility.Visible;
                logger.WriteLog(EventLevel.Informational, $"DeviceBridgeViewModel.SetVisibility: IT admin Device Bridge Feature Disabled - Unable to install DB");
            }
            else
            {
                InstallEnabled = true;
                DbWarningVisibility = Visibility.Hidden;
                logger.WriteLog(EventLevel.Error, $"DeviceBridgeViewModel.SetVisibility: IT Admin DeviceBridgeFileTransfer VCP Read failed.");
            }
        }

        /// <summary>
        /// Update UI based on OSD notification
        /// </summary>
        /// <param name="feature">VCP feature name</param>
        /// <param name="value">Value</param>
        private void UpdateUi(VcpFunction feature, int value)
        {
            // Acts only on a file-transfer notification whose value differs from the stored one,
            // so repeated notifications with the same value are ignored. It writes the value back
            // to the monitor, then sets the field directly and raises the change without going
            // through the FileTransferCheck setter, so the stored value changes whatever the write
            // returns.
            if (feature == VcpFunction.DeviceBridgeFileTransfer && this.fileTransferCheck != value)
            {
                if (value == TRUE)
                {
                    displayHandler.SetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, SubVcpFunction.DBFileTransferSet);
                }
                else
                {
                    displayHandler.SetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, SubVcpFunction.DBFileTransferReset);
                }

                this.fileTransferCheck = value;
                OnPropertyRaised(nameof(FileTransferCheck));
                logger.WriteLog(EventLevel.Informational, $"DeviceBridge File Transfer OSD sync: UI updated with value: {value}");
            }
        }

        /// <summary>
        /// Start to receive the OSD Notification
        /// </summary>
        public override async Task StartOSDSync()
        {
            // Each notification for DeviceBridgeFileTransfer calls fileTransferChanged, which
            // re-reads the value from the monitor rather than trusting the notification.
            await notificationHelper.RegisterOSDNotification(VcpFunction.DeviceBridgeFileTransfer, fileTransferChanged);
        }


        private void fileTransferChanged(VcpFunction function)
        {
            UpdateUIFileTransfer();
        }

        private void UpdateUIFileTransfer()
        {
            SubVcpFunction vcpSubFunction = 0;
            // The boolean result of the read is not checked; only DBFileTransferSet maps to 1, and
            // every other sub-value, including one left by a failed read, maps to 0.
            displayHandler.GetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, out vcpSubFunction);
            Dispatcher.CurrentDispatcher.Invoke(() => UpdateUi(VcpFunction.DeviceBridgeFileTransfer, vcpSubFunction == SubVcpFunction.DBFileTransferSet ? TRUE : FALSE));
        }

        /// <summary>
        /// Order matters here: itAdminValue must be read before SetVisibility because
        /// ITAdminWarning uses it, and SetVisibility must set isDeviceBridgeInstalled and
        /// CurrentVersion before ExecuteAutoUpdateTask and the update check read them.
        /// </summary>
        public DeviceBridgeViewModel(ILogger logInst, MonitorDetail monitor, IDisplayHandler handler, OSDNotificationHelper oSDNotification)
        {
            logger = logInst;
            _monitorDetail = monitor;
            logger?.WriteLog(EventLevel.Informational, "DeviceBridge View model");
            displayHandler = handler;
            notificationHelper = oSDNotification;

            InstallCommand = new RelayCommand(InstallClick);
            TutorialCommand = new RelayCommand(TutorialButtonClick);
            InstallCompleteCommand = new RelayCommand(InstallDoneClick);
            CheckForUpdate = new RelayCommand(UpdateCheck);

            displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.DeviceBridge, out itAdminValue);
            SubscribeMsg();
            SetVisibility();
            ExecuteAutoUpdateTask();
        }

        private void WriteAutoUpdate(bool isChecked)
        {
            logger.WriteLog(EventLevel.Informational, $"Device bridge auto update status changed: {isChecked}");
            // Keyed by the monitor serial number together with the value name, so the choice is
            // stored per monitor as the text "True" or "False", which CheckAutoUpdateStatus later
            // compares against.
            RegistryHandler.Write(_monitorDetail.SerialNum, RegistryAutoDBUpdate,
                isChecked ? "True" : "False", @"SOFTWARE\IXVEVO\DisplayCenter");
        }

        /// <summary>
        /// Declared async void so it can back a RelayCommand; nothing awaits it, so exceptions are
        /// caught and logged here. It hides the check button, shows the checking state, reads
        /// version.txt from the devicebridge/windows folder under the base FTP path and hands its
        /// text to CheckFTPVersion.
        /// </summary>
        private async void UpdateCheck()
        {
            try
            {
                DbUpdateVisibility = Visibility.Collapsed;
                DbUpdateCheckingVisibility = Visibility.Visible;
                UriBuilder uriBuilder = new UriBuilder($@"{ApplicationSetter.BaseFtpPath}{deviceBridge}{Path.DirectorySeparatorChar}{windows}{Path.DirectorySeparatorChar}{VersionText}");
                var ftpVersion = await this.displayHandler.FTPDownloadHandler.ReadFromFTP(uriBuilder);
                CheckFTPVersion(ftpVersion);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Compares the server version with CurrentVersion as System.Version values, so components
        /// compare numerically: current 2.9.0 against server 2.10.0 gives CompareTo 1 and shows the
        /// update-available panel, while an equal or older server version shows the no-update
        /// panel. Null or empty text restores the check button. An unparsable current or server
        /// version throws and is only logged.
        /// </summary>
        private void CheckFTPVersion(string ftpVersion)
        {
            try
            {
                if (!string.IsNullOrEmpty(ftpVersion))
                {
                    logger.WriteLog(EventLevel.Informational, $"Device bridge app version from FTP {ftpVersion}");
                    var v1 = new Version(currentVersion);
                    var v2 = new Version(ftpVersion);
                    int value = v2.CompareTo(v1);
                    if (value > 0)
                    {
                        logger.WriteLog(EventLevel.Informational, $"Device Bridge Update Available!");
                        DbUpdateCheckingVisibility = Visibility.Collapsed;
                        DbUpdateAvilableVisibility = Visibility.Visible;
                    }
                    else if (value < 0)
                    {
                        logger.WriteLog(EventLevel.Informational, $"current installed Device Bridge version is greater");
                        DbUpdateCheckingVisibility = Visibility.Collapsed;
                        DbNoUpdateAvailableVisibility = Visibility.Visible;
                    }
                    else
                    {
                        logger.WriteLog(EventLevel.Informational, $"Device Bridge Update not available");
                        DbUpdateCheckingVisibility = Visibility.Collapsed;
                        DbNoUpdateAvailableVisibility = Visibility.Visible;
                    }
                }
                else
                {
                    // A missing version text is treated as a failed check, so the user gets the
                    // check button back to try again.
                    DbUpdateVisibility = Visibility.Visible;
                    DbUpdateCheckingVisibility = Visibility.Collapsed;
                    logger.WriteLog(EventLevel.Warning, "Device bridge app FTP version check failed...");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Resolves the tutorial window from the app's service provider, so its lifetime follows
        /// that registration, sets the main window as owner and blocks until the modal dialog
        /// closes.
        /// </summary>
        private static void TutorialButtonClick()
        {
            var dbTutorial = App.ServiceProvider.GetService<DeviceBridgeTutorial>();
            dbTutorial.Owner = Application.Current.MainWindow;
            dbTutorial.ShowDialog();
        }

        /// <summary>
        /// Handles the tutorial-closed message. When the app is installed, skip or done just
        /// rebuilds the panel through SetVisibility. Otherwise both lead back to the install panel:
        /// skip keeps the current link-or-button choice, while done writes the visit flag once and
        /// switches to the link. A message with neither flag changes nothing.
        /// </summary>
        private void OnDeviceBridgeTutorialClose(object recipient, DeviceBridgeTutorialMessage message)
        {
            if (isDeviceBridgeInstalled)
            {
                if (message.SkipTutorial || message.DoneTutorial)
                {
                    SetVisibility();
                }
            }
            else
            {
                if (message.SkipTutorial)
                {
                    if (isTutorialVisited)
                    {
                        TutorialLinkVisibility = Visibility.Visible;
                        TutorialButtonVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        TutorialLinkVisibility = Visibility.Collapsed;
                        TutorialButtonVisibility = Visibility.Visible;
                    }
                    DbInstallVisibility = Visibility.Visible;
                    DbCompletedVisibility = Visibility.Collapsed;
                    DbInstallFailVisibility = Visibility.Collapsed;
                    DbInstallingVisibility = Visibility.Collapsed;
                }
                else if (message.DoneTutorial)
                {
                    if (!isTutorialVisited)
                    {
                        logger.WriteLog(EventLevel.Informational, $"Setting Tutorial Visit flag");
                        // Written only on the first completed tutorial; isTutorialVisited is set
                        // right after so later completions skip the registry write.
                        RegistryHandler.Write(_monitorDetail.SerialNum, dBTutorialVisitFlag,
                            TRUE, @"SOFTWARE\IXVEVO\DisplayCenter"); isTutorialVisited = true;
                    }

                    TutorialLinkVisibility = Visibility.Visible;
                    TutorialButtonVisibility = Visibility.Collapsed;
                    DbInstallVisibility = Visibility.Visible;
                    DbCompletedVisibility = Visibility.Collapsed;
                    DbInstallFailVisibility = Visibility.Collapsed;
                    DbInstallingVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Rebuilds the panel from the registry and the monitor: it resets the transient install
        /// and update states, then branches on whether the app's key is present. Called from the
        /// constructor, from InstallDoneClick, and after a tutorial closes while the app is
        /// installed.
        /// </summary>
        private void SetVisibility()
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
            // Clears the transient states so a rebuild after an install or update check starts
            // from the base panel.
            DbCompletedVisibility = Visibility.Collapsed;
            DbInstallFailVisibility = Visibility.Collapsed;
            DbInstallingVisibility = Visibility.Collapsed;
            DbNoUpdateAvailableVisibility = Visibility.Collapsed;
            DbUpdateAvilableVisibility = Visibility.Collapsed;
            DbUpdateCheckingVisibility = Visibility.Collapsed;
            SubVcpFunction vcpSubFunction = 0;

            // The app counts as installed when the hpDeviceBridge key exists under either the
            // WOW6432Node view or the plain SOFTWARE key of the local machine.
            if (RegistryHandler.CheckRegExistanceLocMachine(hpDeviceBridge, @"SOFTWARE\WOW6432Node\") ||
               RegistryHandler.CheckRegExistanceLocMachine(hpDeviceBridge, @"SOFTWARE\"))
            {
                isDeviceBridgeInstalled = true;
                DbUpdateVisibility = Visibility.Visible;
                DbInstallVisibility = Visibility.Collapsed;
                // CurrentVersion later feeds CheckFTPVersion as the installed version to compare
                // against.
                CurrentVersion = RegistryHandler.ReadLocalMachineReg(deviceBridgeRegPath, hpDeviceBridge);

                // Reads the monitor's file-transfer setting and writes the same state back,
                // falling back to reset when the read fails or returns anything but set. The field
                // is assigned directly so the setter does not write a second time.
                if (displayHandler.GetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, out vcpSubFunction) && vcpSubFunction == SubVcpFunction.DBFileTransferSet)
                {
                    fileTransferCheck = TRUE;
                    displayHandler.SetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, SubVcpFunction.DBFileTransferSet);
                }
                else
                {
                    displayHandler.SetDeviceBridgeFileTransfer(_monitorDetail.SerialNum, SubVcpFunction.DBFileTransferReset);
                    fileTransferCheck = FALSE;
                }
                OnPropertyRaised(nameof(FileTransferCheck));

                logger.WriteLog(EventLevel.Informational, $"Device Bridge Application Installed Current version {currentVersion}");
            }
            else
            {
                
                logger.WriteLog(EventLevel.Informational, "Device Bridge Application not installed");
                isDeviceBridgeInstalled = false;
                // A missing or non-numeric flag parses to 0, so only a stored 1 counts as visited.
                int.TryParse(RegistryHandler.Read(_monitorDetail.SerialNum, dBTutorialVisitFlag, @"SOFTWARE\IXVEVO\DisplayCenter"), out int isVisited);
                // Install permission is decided only in this branch, because the install panel is
                // collapsed when the app is already installed.
                ITAdminWarning();
                if (isVisited == 1)
                {
                    isTutorialVisited = true;
                    logger.WriteLog(EventLevel.Informational, $"Device Bridge Tutorial visit Reg key found");
                    TutorialLinkVisibility = Visibility.Visible;
                    TutorialButtonVisibility = Visibility.Collapsed;
                }
                else
                {
                    isTutorialVisited = false;
                    logger.WriteLog(EventLevel.Informational, $"Device Bridge Tutorial visit Reg key Not found");
                    TutorialButtonVisibility = Visibility.Visible;
                    TutorialLinkVisibility = Visibility.Collapsed;
                }
                DbInstallVisibility = Visibility.Visible;
                DbUpdateVisibility = Visibility.Collapsed;
            }
        }       

        /// <summary>
        /// Runs an update check at startup when the app is installed and this monitor's auto-update
        /// flag is "True". UpdateCheck is not awaited, so AutoUpdateChecked is set while the check
        /// may still be running, and that assignment also dims the manual button and rewrites the
        /// same flag.
        /// </summary>
        private void ExecuteAutoUpdateTask()
        {
            if (CheckAutoUpdateStatus())
            {
                UpdateCheck();
                AutoUpdateChecked = true;
            }
        }

        /// <summary>
        /// The stored text must equal "True" exactly and case-sensitively; null, missing or any
        /// other text means off, as does a missing monitor or an app that is not installed.
        /// </summary>
        private bool CheckAutoUpdateStatus()
        {
            if (isDeviceBridgeInstalled && _monitorDetail != null)
            {
                var autoUpdate = RegistryHandler.Read(_monitorDetail.SerialNum, RegistryAutoDBUpdate, @"SOFTWARE\IXVEVO\DisplayCenter");
                return autoUpdate?.Equals("True") == true;
            }
            return false;
        }

        /// <summary>
        /// Returning from the completed panel rebuilds every state, so once the app's registry key
        /// exists the update section and current version appear.
        /// </summary>
        private void InstallDoneClick()
        {
            SetVisibility();
        }

        /// <summary>
        /// Temp folder the installer archive is downloaded into; set by StartDownloadThread.
        /// </summary>
        private string downloadFolder;
        /// <summary>
        /// Shows only the installing panel, hides any update-available notice, then awaits the
        /// download and install. It is async void, so failures are caught and logged here.
        /// </summary>
        private async void InstallClick()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, $"DeviceBridge install button click");
                DbInstallingVisibility = Visibility.Visible;
                DbInstallVisibility = Visibility.Collapsed;
                DbCompletedVisibility = Visibility.Collapsed;
                DbInstallFailVisibility = Visibility.Collapsed;
                DbUpdateAvilableVisibility = Visibility.Collapsed;
                await StartDownloadThread();

            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private async Task StartDownloadThread()
        {
            logger.WriteLog(EventLevel.Informational, "DeviceBridgeViewModel : StartDownloadThread");
            // Downloads DB.zip from the devicebridge/windows folder under the base FTP path into
            // the hpdc\devicebridge folder below the user's temp path, then hands the resulting
            // status to DownloadCompleted.
            downloadFolder = Path.Combine(Path.GetTempPath(), hpdc, deviceBridge);
            UriBuilder uriBuilder = new UriBuilder($@"{ApplicationSetter.BaseFtpPath}{deviceBridge}{Path.DirectorySeparatorChar}{windows}{Path.DirectorySeparatorChar}{dbZipName}");
            FirmwareFlashStatus status = await displayHandler.FTPDownloadHandler.DownloadApplication(downloadFolder, uriBuilder);
            DownloadCompleted(status);
        }
        /// <summary>
        /// Only FlashSuccess counts as a finished download, after which InstallBegin's result
        /// decides success. An install failure shows the failure panel but leaves
        /// isDeviceBridgeInstalled unchanged, while a download failure clears the flag and shows
        /// the failure panel.
        /// </summary>
        private void DownloadCompleted(FirmwareFlashStatus status)
        {
            try
            {
                if (status == FirmwareFlashStatus.FlashSuccess)
                {
                    if (displayHandler.DownloadAndInstallHandler.InstallBegin())
                    {
                        isDeviceBridgeInstalled = true;
                        DbCompletedVisibility = Visibility.Visible;
                        DbInstallFailVisibility = Visibility.Collapsed;
                        DbInstallingVisibility = Visibility.Collapsed;
                        DbInstallVisibility = Visibility.Collapsed;
                        // Tells other recipients of the default messenger that the app is now
                        // installed.
                        WeakReferenceMessenger.Default.Send(new DeviceBridgeInstalledModel()
                        { Installed = true });
                    }
                    else
                    {
                        DbInstallFailVisibility = Visibility.Visible;
                        DbInstallingVisibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    isDeviceBridgeInstalled = false;
                    logger.WriteLog(EventLevel.Warning, "DeviceBridgeViewModel : DownloadCompleted : Device Bridge setup Download Failed!!");
                    DbInstallFailVisibility = Visibility.Visible;
                    DbInstallVisibility = Visibility.Collapsed;
                    DbInstallingVisibility = Visibility.Collapsed;
                    DbCompletedVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Uses the weak-reference messenger, so this registration does not by itself keep the view
        /// model alive.
        /// </summary>
        internal void SubscribeMsg()
        {
            WeakReferenceMessenger.Default.Register<DeviceBridgeTutorialMessage>(this, OnDeviceBridgeTutorialClose);
        }
    }
}
