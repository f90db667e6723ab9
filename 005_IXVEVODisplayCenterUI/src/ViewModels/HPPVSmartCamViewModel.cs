/*
 * Shows or hides the buttons, status text and progress ring of a camera panel, and runs the
 * install and launch actions behind them. SetVisibility picks one state from four inputs: the
 * current camera, whether the polyCamPackName package was found at construction, whether either
 * uninstall registry key exists, and the shared ApplicationSetter.SmartcamDownloadStatus. It runs
 * in the constructor and again when a CameraMessageModel or a selected-camera CameraDeviceChanged
 * message arrives. The install command downloads an MSI into a temp folder, runs it, records the
 * outcome and broadcasts a CameraMessageModel, which makes SetVisibility run again. The launch
 * commands start an executable found through the registry or the package, after checking its path.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Windows.Management.Deployment;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand: each Visibility setter raises PropertyChanged
    /// with its own name through OnPropertyRaised, even when the new value equals the old one.
    /// </summary>
    public class HPPVSmartCamViewModel : INotifyPropertyChanged
    {
        private readonly ILogger _logger = null;
        private readonly IDisplayHandler _displayHandler = null;
        private readonly MFDevice _currentCamera;
        //Download Folder is alwats Temp path.
        private string downloadFolder;
        /// <summary>
        /// Joined under the temp path as folderName\appName to form the download folder; appName is
        /// also the middle segment of the download URL.
        /// </summary>
        private const string folderName = "HPDC";
        private const string appName = "SmartCamera";
        /// <summary>
        /// Uninstall key path under the local machine hive. The app counts as installed if a subkey
        /// named by either GUID exists, and LaunchSmartCam reads InstallLocation from the first
        /// GUID before falling back to the second.
        /// </summary>
        private const string sc3RegPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
        private const string sc3AppGUID = "{78A2D1FC-7E1F-42ED-B9AD-CF7838D8E55F}";
        private const string sc3AppNewGUID = "{78A2D1FC-7E1F-42ED-B9AD-CF7838D9E542}";
        /// <summary>
        /// Matched, ignoring case, against a package's family name (exact or as a prefix) or its
        /// name when searching the current user's packages.
        /// </summary>
        private const string polyCamPackName = "AD2F1837.11510256BE195";
        private const string polyCamAppName = "PolyCameraPro.exe";
        private const string HPPresenceVideo = "HPPresenceVideo.exe";
        /// <summary>
        /// Required tail of the launch path; LaunchSmartCam refuses any executable path that does
        /// not end with it.
        /// </summary>
        private const string HppresencePath = "Program Files\\IXVEVO\\IXVEVO Presence Video\\HPPresenceVideo.exe";
        /// <summary>
        /// Created in the constructor; SmartCamClick launches through the registry path and
        /// PolyCamClick through the package path.
        /// </summary>
        public RelayCommand SmartCamClick { get; set; }
        public RelayCommand PolyCamClick {   get; set; }
        public RelayCommand InstallClick { get; set; }

        /// <summary>
        /// No initializer, so this starts at Visibility's default of Visible until the
        /// constructor's SetVisibility call assigns it.
        /// </summary>
        private Visibility installButtonVisibility;
        public Visibility InstallButtonVisibility
        {
            get
            {
                return installButtonVisibility;
            }
            set
            {
                installButtonVisibility = value;
                OnPropertyRaised("InstallButtonVisibility");
            }
        }

        private Visibility smartCamTextVisibility;
        public Visibility SmartCamTextVisibility
        {
            get
            {
                return smartCamTextVisibility;
            }
            set
            {
                smartCamTextVisibility = value;
                OnPropertyRaised("SmartCamTextVisibility");
            }
        }

        /// <summary>
        /// Starts Hidden, unlike the install button and text, which start at the enum default of
        /// Visible.
        /// </summary>
        private Visibility tryAgainButtonVisibility = Visibility.Hidden;
        public Visibility TryAgainButtonVisibility
        {
            get
            {
                return tryAgainButtonVisibility;
            }
            set
            {
                tryAgainButtonVisibility = value;
                OnPropertyRaised("TryAgainButtonVisibility");
            }
        }

        private Visibility progressRingTextVisibility = Visibility.Hidden;
        public Visibility ProgressRingTextVisibility
        {
            get
            {
                return progressRingTextVisibility;
            }
            set
            {
                progressRingTextVisibility = value;
                OnPropertyRaised("ProgressRingTextVisibility");
            }
        }

        private Visibility openSmartCamButtonVisibility = Visibility.Hidden;
        public Visibility OpenSmartCamButtonVisibility
        {
            get
            {
                return openSmartCamButtonVisibility;
            }
            set
            {
                openSmartCamButtonVisibility = value;
                OnPropertyRaised("OpenSmartCamButtonVisibility");
            }
        }
        private Visibility polyCamButtonVisibility = Visibility.Hidden;
        public Visibility PolyCamButtonVisibility
        {
            get
            {
                return polyCamButtonVisibility;
            }
            set
            {
                polyCamButtonVisibility = value;
                OnPropertyRaised("PolyCamButtonVisibility");
            }
        }
        /// <summary>
        /// Both are set once in the constructor and never refreshed, so a package added or removed
        /// later goes unseen by SetVisibility and LaunchPolyCam for the life of this instance.
        /// </summary>
        private readonly string polyCameraFullPath;
        private readonly bool IsPolyCameraInstalled;
        /// <summary>
        /// IsPolyCameraInstalled must be assigned before SetVisibility runs, because SetVisibility
        /// reads it to choose the first branch for cameras that are not supported.
        /// </summary>
        public HPPVSmartCamViewModel(IDisplayHandler displayHandler, MFDevice currentCamera, ILogger logger)
        {
            _displayHandler = displayHandler;
            _currentCamera = currentCamera;
            _logger = logger;
            SubscribeMsg();
            IsPolyCameraInstalled = (IsPolyCameraAppInstalled(out polyCameraFullPath));
            InstallClick = new RelayCommand(InstallClickCommand);
            SetVisibility();
            SmartCamClick = new RelayCommand(SmartCamInitiateCommand);
            PolyCamClick =  new RelayCommand(PolyCamInitiateCommand);
        }

        internal void SubscribeMsg()
        {
            // Weak registration keyed on this instance. Tab-change messages are ignored unless
            // SmartCamInstallStatus is also set. Every other CameraMessageModel triggers
            // SetVisibility, including the ones this class sends after a download, after an
            // install and on launch.
            WeakReferenceMessenger.Default.Register<CameraMessageModel>(this, (recipient, cameraDeviceChanged) =>
            {
                if (cameraDeviceChanged.IsCameraTabChanged && !cameraDeviceChanged.SmartCamInstallStatus)
                {
                    return;
                }
                SetVisibility();
            });

            // Only messages flagged as a change of the selected camera refresh the panel.
            WeakReferenceMessenger.Default.Register<CameraDeviceChanged>(this, (recipient, cameraDeviceChanged) =>
            {
                if (!cameraDeviceChanged.SelectedCameraChange)
                {
                    return;
                }
                SetVisibility();
            });
        }

        /// <summary>
        /// Searches the current user's packages, since an empty user id means the current user, and
        /// appends polyCamAppName to the install folder of the first match. Returns true only if
        /// that file exists and passes Utilities.ValidateFilePath. The out path is assigned before
        /// those checks, so it can hold a combined path even when the result is false. Every
        /// exception is logged and gives false.
        /// </summary>
        bool IsPolyCameraAppInstalled(out string PolyCamAppFullPath)
        {
            PolyCamAppFullPath = string.Empty;
            bool isAppInstalled = false;
            //get appx package full path from given users 
              PackageManager packageManager = new Windows.Management.Deployment.PackageManager();
            try
            {
                var packages = packageManager.FindPackagesForUser(string.Empty);
                //find the given package 
                var app = packages.FirstOrDefault(p => p.Id.FamilyName.Equals(polyCamPackName, StringComparison.OrdinalIgnoreCase)
                             || p.Id.Name.Equals(polyCamPackName, StringComparison.OrdinalIgnoreCase)
                             || p.Id.FamilyName.StartsWith(polyCamPackName, StringComparison.OrdinalIgnoreCase));
                // With no match the out value stays empty and the result stays false.
                if (app != null)
                {
                    PolyCamAppFullPath = Path.Combine(app?.InstalledLocation.Path, polyCamAppName);
                    if (File.Exists(PolyCamAppFullPath) && Utilities.ValidateFilePath(PolyCamAppFullPath))
                    {
                        isAppInstalled = true;
                        _logger.WriteLog(EventLevel.Informational, $"Poly Camer Pro App installed on {PolyCamAppFullPath}");
                    }
                }

            }
            catch (UnauthorizedAccessException ex)
            {
                _logger.LogException(ex);
                isAppInstalled = false;
            }
            catch (ArgumentException ex)
            {
                _logger.LogException(ex);
                isAppInstalled = false;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                isAppInstalled = false;
            }

            // One warning covers every false outcome: no package, a failed file check, or an
            // exception.
            if (!isAppInstalled)
            {
                _logger.WriteLog(EventLevel.Warning, "Poly Camer Pro App not installed ");
            }
            return isAppInstalled;
        }

        /// <summary>
        /// The order of the checks sets precedence. A supported camera hides everything. Otherwise
        /// the checks run in turn: the found package shows only the PolyCam button; a registry key
        /// shows the text and the open button; STARTED shows the text and the progress ring; FAILED
        /// shows the text and the try-again button; anything else shows the text and the install
        /// button. Example: an unsupported camera with both the package and a registry key shows
        /// only the PolyCam button, because the package check comes first.
        /// </summary>
        private void SetVisibility()
        {
            try
            {
                if (!IsPresenceSupportedCamera())
                {
                    if (IsPolyCameraInstalled)
                    {
                        SmartCamTextVisibility = Visibility.Hidden;
                        InstallButtonVisibility = Visibility.Hidden;
                        OpenSmartCamButtonVisibility = Visibility.Hidden;
                        TryAgainButtonVisibility = Visibility.Hidden;
                        ProgressRingTextVisibility = Visibility.Hidden;
                        PolyCamButtonVisibility = Visibility.Visible;
                    }
                    else if (RegistryHandler.CheckRegExistanceLocMachine(sc3AppGUID, sc3RegPath) ||
                        RegistryHandler.CheckRegExistanceLocMachine(sc3AppNewGUID, sc3RegPath))
                    {
                        _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel:SetVisibility:  Sc3 Installed on machine");
                        SmartCamTextVisibility = Visibility.Visible;
                        InstallButtonVisibility = Visibility.Hidden;
                        OpenSmartCamButtonVisibility = Visibility.Visible;
                        ProgressRingTextVisibility = Visibility.Hidden;
                        TryAgainButtonVisibility = Visibility.Hidden;
                        PolyCamButtonVisibility = Visibility.Hidden;
                    }
                    else if (ApplicationSetter.SmartcamDownloadStatus == DownloadStatus.STARTED)
                    {
                        SmartCamTextVisibility = Visibility.Visible;
                        InstallButtonVisibility = Visibility.Hidden;
                        OpenSmartCamButtonVisibility = Visibility.Hidden;
                        TryAgainButtonVisibility = Visibility.Hidden;
                        ProgressRingTextVisibility = Visibility.Visible;
                        PolyCamButtonVisibility = Visibility.Hidden;
                    }
                    else if (ApplicationSetter.SmartcamDownloadStatus == DownloadStatus.FAILED)
                    {
                        _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel:SetVisibility:  Sc3 Download failed");
                        SmartCamTextVisibility = Visibility.Visible;
                        InstallButtonVisibility = Visibility.Hidden;
                        OpenSmartCamButtonVisibility = Visibility.Hidden;
                        ProgressRingTextVisibility = Visibility.Hidden;
                        TryAgainButtonVisibility = Visibility.Visible;
                        PolyCamButtonVisibility = Visibility.Hidden;
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel:SetVisibility:  Sc3 not found on machine");
                        SmartCamTextVisibility = Visibility.Visible;
                        InstallButtonVisibility = Visibility.Visible;
                        OpenSmartCamButtonVisibility = Visibility.Hidden;
                        ProgressRingTextVisibility = Visibility.Hidden;
                        TryAgainButtonVisibility = Visibility.Hidden;
                        PolyCamButtonVisibility = Visibility.Hidden;
                    }
                }
                else
                {
                    SmartCamTextVisibility = Visibility.Hidden;
                    InstallButtonVisibility = Visibility.Hidden;
                    OpenSmartCamButtonVisibility = Visibility.Hidden;
                    ProgressRingTextVisibility = Visibility.Hidden;
                    TryAgainButtonVisibility = Visibility.Hidden;
                    PolyCamButtonVisibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Needs a non-null camera whose name matches ignoring case and whose device path contains
        /// the id substring, which is compared case-sensitively; a null camera counts as
        /// unsupported.
        /// </summary>
        private bool IsPresenceSupportedCamera()
        {
            return _currentCamera != null && _currentCamera.Name.Equals("IXVEVO Display 5MP AI HDR camera", StringComparison.OrdinalIgnoreCase) && _currentCamera.DevicePath.Contains("vid_03f0&pid_06b5");

        }

        /// <summary>
        /// Sets STARTED before awaiting, so any SetVisibility call prompted by a message during the
        /// download shows the progress ring and not the install button. Exceptions are caught here
        /// because this is async void and has no caller to receive them.
        /// </summary>
        private async void InstallClickCommand()
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel : InstallClickCommand : SmartCam Installation Button click");
                ApplicationSetter.SmartcamDownloadStatus = DownloadStatus.STARTED;
                InstallButtonVisibility = Visibility.Hidden;
                TryAgainButtonVisibility = Visibility.Hidden;
                ProgressRingTextVisibility = Visibility.Visible;
                await StartDownloadThread();
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }



        /// <summary>
        /// BaseFtpPath is concatenated with no separator added, so the URL is BaseFtpPath followed
        /// directly by SmartCamera, the directory separator and the MSI file name.
        /// </summary>
        private async Task StartDownloadThread()
        {
            _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel : StartDownloadThread");
            downloadFolder = Path.Combine(Path.GetTempPath(), folderName, appName);
            UriBuilder _fnw = new UriBuilder(string.Format("{0}{1}{2}{3}", ApplicationSetter.BaseFtpPath, appName, Path.DirectorySeparatorChar, "HPPresenceVideoSetup.msi"));
            // The returned status decides in DownloadCompleted whether installation runs.
            var downloadStatus = await _displayHandler.FTPDownloadHandler.DownloadApplication(downloadFolder, _fnw);
            await DownloadCompleted(downloadStatus);
        }

        /// <summary>
        /// Installation runs only on FlashSuccess; any other status sets FAILED and broadcasts, so
        /// SetVisibility shows the try-again button.
        /// </summary>
        private async Task DownloadCompleted(FirmwareFlashStatus status)
        {
            try
            {
                if (status == FirmwareFlashStatus.FlashSuccess)
                {
                    _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel : DownloadCompleted : Smart cam setup Download success");
                    downloadFolder = Path.Combine(Path.GetTempPath(), folderName, appName);
                    bool installStatus = await PerformInstallation();
                    InstallCompleted(installStatus);
                }
                else
                {
                    _logger.WriteLog(EventLevel.Warning, "HPPVSmartCamViewModel : DownloadCompleted : Smart cam setup Download Failed!!");
                    ApplicationSetter.SmartcamDownloadStatus = DownloadStatus.FAILED;
                    // SmartCamInstallStatus set to true passes the filter in SubscribeMsg, so
                    // listeners refresh even while handling tab-change messages.
                    WeakReferenceMessenger.Default.Send(new CameraMessageModel { SmartCamInstallStatus = true });
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        private async Task<bool> PerformInstallation()
        {
            downloadFolder = Path.Combine(Path.GetTempPath(), folderName, appName);
            // Arguments in msiexec form: /i installs the package at the quoted path, so spaces in
            // the temp path are kept, and /qb shows only a basic progress UI.
            var sc3SetupPath = $"/i \"{downloadFolder}\\HPPresenceVideoSetup.msi\" /qb";
            return await _displayHandler.InstallerHandler.StartInstallThread(downloadFolder, "HPPresenceVideoSetup.msi", sc3SetupPath);
        }

        /// <summary>
        /// Sends the message after either outcome. SetVisibility has no case for SUCCESS: after a
        /// good install the open button appears only because an uninstall key is then found, and if
        /// neither key is found the install button shows again.
        /// </summary>
        private void InstallCompleted(bool status)
        {
            try
            {
                if (status)
                {
                    _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel : InstallCompleted : Installation Completed Successfully");
                    ApplicationSetter.SmartcamDownloadStatus = DownloadStatus.SUCCESS;
                }
                else
                {
                    _logger.WriteLog(EventLevel.Warning, "HPPVSmartCamViewModel : InstallCompleted : Installation Failed");
                    ApplicationSetter.SmartcamDownloadStatus = DownloadStatus.FAILED;
                }
                WeakReferenceMessenger.Default.Send(new CameraMessageModel { SmartCamInstallStatus = true });
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        //lauching smartcam and polycam
        public void SmartCamInitiateCommand()
        {
            _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel: SmartCamInitiateCommand");
            LaunchSmartCam();
        }

        private void LaunchSmartCam()
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, $"HPPVSmartCamViewModel : LaunchSmartCam : Launch smart camera app button click ");
                // Broadcast before any checks; because it is not a tab-change message, it also
                // makes SetVisibility run through the first subscription.
                WeakReferenceMessenger.Default.Send(new CameraMessageModel { IsSmartCamOpen = true });
                string sc3InstallationLocation = string.Empty;
                sc3InstallationLocation = RegistryHandler.ReadLocalMachineRegKeyValue(sc3RegPath, sc3AppGUID, "InstallLocation");
                //check with new Guid value
                if (string.IsNullOrEmpty(sc3InstallationLocation))
                {
                    sc3InstallationLocation = RegistryHandler.ReadLocalMachineRegKeyValue(sc3RegPath, sc3AppNewGUID, "InstallLocation");
                }
                // Needs an existing directory that passes Utilities.ValidateFilePath and ends with
                // the expected folder including its trailing backslash. An empty value from both
                // registry reads fails the first check.
                if (Directory.Exists(sc3InstallationLocation) && Utilities.ValidateFilePath(sc3InstallationLocation) && sc3InstallationLocation.EndsWith("Program Files\\IXVEVO\\IXVEVO Presence Video\\"))
                {
                    var programFilesPath = Environment.GetEnvironmentVariable("ProgramFiles");
                    // Drops as many leading characters as the ProgramFiles variable holds and
                    // rebuilds the path under that variable. Example: with ProgramFiles set to
                    // C:\Program Files (16 characters), the first 16 characters are removed, the
                    // trims strip the remaining leading and trailing backslashes, and Combine
                    // yields C:\Program Files\ followed by the two folder names and
                    // HPPresenceVideo.exe.
                    var trimedPath = sc3InstallationLocation.Substring(programFilesPath.Length).TrimStart('\\').TrimEnd('\\');
                    var sc3ExePath = Path.Combine(programFilesPath, trimedPath, HPPresenceVideo);
                    // Accepts a drive letter and colon, or a leading backslash, then one or more
                    // backslash-led segments of letters, digits, underscore, hyphen, whitespace or
                    // dot, ending in .exe, ignoring case. Example: a path containing Program Files
                    // (x86) fails, because parentheses are not allowed.
                    var pattern = "^(?:[\\w]\\:|\\\\)(\\\\[a-z_\\-\\s0-9\\.]+)+\\.(exe)$";
                    var matched = System.Text.RegularExpressions.Regex.Match(sc3ExePath, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // All three must hold: the required tail, an existing file and a regex match.
                    // Otherwise only a warning is logged.
                    if (sc3ExePath.EndsWith(HppresencePath) && File.Exists(sc3ExePath) && matched.Success)
                    {
                        // The executable starts only if InstallerHandler confirms its digital
                        // signature; a failed check is logged and nothing starts.
                        if (_displayHandler.InstallerHandler.DigitalSignatureCheck(sc3ExePath))
                        {
                            _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel : LaunchSmartCam : Launching IXVEVO Presence Video. Path: " + sc3ExePath + " ");
                            // UseShellExecute false starts the file directly as an executable,
                            // with no shell lookup or verb.
                            ProcessStartInfo sc3LaunchProcessInfo = new ProcessStartInfo { FileName = sc3ExePath, CreateNoWindow = false, UseShellExecute = false };
                            Process.Start(sc3LaunchProcessInfo);
                        }
                        else
                        {
                            _logger.WriteLog(EventLevel.Warning, $"HPPVSmartCamViewModel: LaunchSmartCam: IXVEVO Presence Video application signature verification failed: {sc3ExePath} ");
                        }
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Warning, $"HPPVSmartCamViewModel: LaunchSmartCam: IXVEVO Presence Video application path  validation failed: {sc3ExePath} ");
                    }
                }
                else
                {
                    // A missing or rejected install location, for example after an uninstall,
                    // refreshes the panel so it can fall back to the install or try-again state.
                    _logger.WriteLog(EventLevel.Warning, $"HPPVSmartCamViewModel: LaunchSmartCam: IXVEVO Presence Video installation path from registry validation failed: {sc3InstallationLocation} ");
                    SetVisibility();
                }
            }
            catch (FileNotFoundException ex)
            {
                _logger.LogException(ex);
                SetVisibility();
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }


        /// <summary>
        /// Bound to PolyCamClick, which the PolyCam button shows only when the package was found at
        /// construction.
        /// </summary>
        public void PolyCamInitiateCommand()
        {
            _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel: PolyCamInitiateCommand");
            LaunchPolyCam();
        }
        /// <summary>
        /// Starts the executable found at construction through the shell with the runas verb, which
        /// asks for elevation and needs UseShellExecute true. Any failure, including a declined
        /// elevation prompt, is written to the console and to _logger, and the panel is refreshed.
        /// </summary>
        private void LaunchPolyCam()
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "HPPVSmartCamViewModel: LaunchPolyCam :Launch Poly Cam Button Clicked");
                WeakReferenceMessenger.Default.Send(new CameraMessageModel { IsSmartCamOpen = true });
                ProcessStartInfo processStartInfo;
                processStartInfo = new ProcessStartInfo(polyCameraFullPath);
                processStartInfo.CreateNoWindow = false;
                processStartInfo.UseShellExecute = true;
                processStartInfo.Verb = "runas";
                Process.Start(processStartInfo);
                Console.WriteLine("Application launched successfully!");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error launching application: " + ex.Message);
                _logger.LogException(ex);
                SetVisibility();
            }
        }
        /// <summary>
        /// Raises the event only when a handler is attached; each Visibility setter passes its own
        /// property name as a literal.
        /// </summary>
        private void OnPropertyRaised(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
