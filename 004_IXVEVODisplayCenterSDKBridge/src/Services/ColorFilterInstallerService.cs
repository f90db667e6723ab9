/*
 * Compares the installed color-filter service's file version with a version text fetched from a
 * folder under the monitor helper's base FTP URL, and can download a zip package from that folder
 * and install it. The installed version comes from the executable named by the service's registry
 * image path. Installation runs in a fixed order: extract the zip in place, verify the signature
 * of every .exe and .dll under the folder, run the installer elevated and wait for it, then delete
 * the folder. Each step logs exceptions and turns them into a false result, so callers see only a
 * boolean.
 */
using IXVEVO.DesktopPartition.Helper;
using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Utilities;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl;
using IXVEVO.ExternalDisplayControl.DigitalSignature;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using IXVEVO.ExternalDisplayControl.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Model.Installer;
using IXVEVO.ExternalDisplayControl.Utilities;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.SDKBridge.Services
{
    public class ColorFilterInstallerService
    {
        private readonly ILogger _logger = null;
        IFTPDownloadHandler _ftpDownloadHandler;
        InstallerHandler _installerHandler;
        private string _appBaseURL;
        const string _parentName = "HPDC";
        const string _filterName = "ColorFilter";
        const string _versionText = "version.txt";
        const string cbZipName = "HPCBCService.zip";
        private IRegistryWatcher _registryWatcher = new RegistryWatcher();
        const string serviceRegPath = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\HPColorFilterService";
        const string servicePathKey = "ImagePath";
        const string serviceInstallerName = "SrvInstaller.exe";

        public ColorFilterInstallerService(ILogger loggerInstance)
        {
            this._logger = loggerInstance;
            _ftpDownloadHandler = new FTPDownloadHandler();
            _installerHandler = new InstallerHandler();
            // Trim('/') removes a trailing slash from the base URL, so appending "/ColorFilter",
            // and later "/version.txt" or the zip name, gives single slashes between segments.
            _appBaseURL = MonitorHelper.Instance.BaseFtpUrl.Uri.ToString().Trim('/') + "/ColorFilter";
        }

        /// <summary>
        /// Extracts into the same folder that holds the zip. Returns false when extraction throws,
        /// for example when a file being extracted already exists there, because ExtractToDirectory
        /// does not overwrite in .NET Framework.
        /// </summary>
        internal bool FolderExtractor(string zipFilePath, string downloadFolder)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, $"ColorfilterInstallService : FolderExtractor");
                ZipFile.ExtractToDirectory(zipFilePath, downloadFolder);
                return true;
            }
            catch (Exception e)
            {
                _logger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Expects the zip to be already downloaded into downloadFolder under the package name, and
        /// resolves exeName relative to that folder after extraction. Returns true only when the
        /// installer exits with code 0.
        /// </summary>
        public async Task<bool> StartInstallThread(string downloadFolder, string exeName, string arguments = "")
        {
            bool _installationStatus = false;
            try
            {
                var zipFilePath = Path.Combine(downloadFolder, cbZipName);

                if (MonitorHelper.Instance.ValidateFilePath(zipFilePath))
                {
                    if (!FolderExtractor(zipFilePath, downloadFolder))
                    {
                        DeleteTempDirectory(downloadFolder);
                        return false;
                    }
                    _installationStatus = false;
                    _logger.WriteLog(EventLevel.Informational, $"InstallHandler : StartInstallThread : Application installation started");
                    // Signatures are checked over the whole folder after extraction, so the
                    // installer and every file unpacked beside it must pass before anything runs.
                    if (!CheckSign(downloadFolder))
                    {
                        _logger?.WriteLog(EventLevel.Error, $"InstallHandler : StartInstallThread : Application signature validation failed!");
                        return false;
                    }
                    string path = Path.Combine(downloadFolder, exeName);
                    if (File.Exists(path))
                    {
                        _logger?.WriteLog(EventLevel.Informational, $"InstallHandler : StartInstallThread : Installation Args " + arguments);
                        // ExecuteCommand blocks until the installer process exits, so it runs on a
                        // pool thread and is awaited.
                        _installationStatus = await Task.Run(() => ExecuteCommand(downloadFolder, exeName, arguments));
                        // The folder, zip included, is removed after the installer has run,
                        // whether the install succeeded or failed. After a signature failure or a
                        // missing installer, the folder stays on disk.
                        DeleteTempDirectory(downloadFolder);
                    }
                    else
                    {
                        _logger?.WriteLog(EventLevel.Error, $"InstallHandler : StartInstallThread : Installer not found in Path");
                    }
                }
                else
                {
                    _logger.WriteLog(EventLevel.Informational, "InstallHandler : StartInstallThread : Invalid File - " + cbZipName);
                }

                return _installationStatus;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return _installationStatus;
            }
        }

        /// <summary>
        /// Returns false at the first .exe, then the first .dll, in any subfolder whose signature
        /// check fails, or if enumeration or checking throws. A folder with neither file type
        /// passes.
        /// </summary>
        private bool CheckSign(string path)
        {
            _logger?.WriteLog(EventLevel.Informational, "InstallHandler : CheckSign : Checking FW signature.");
            try
            {
                DigitalSignatureChecker vdsc = new DigitalSignatureChecker(_logger);

                foreach (var file in Directory.EnumerateFiles(path, "*.exe", SearchOption.AllDirectories))
                {
                    bool _singatureStatus = vdsc.CheckSignature(file);
                    if (!_singatureStatus)
                    {
                        return false;
                    }
                }
                foreach (var file in Directory.EnumerateFiles(path, "*.dll", SearchOption.AllDirectories))
                {
                    bool _singatureStatus = vdsc.CheckSignature(file);
                    if (!_singatureStatus)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Reports success only for exit code 0. exitCode starts at -1, so a null process from
        /// Process.Start also counts as failure.
        /// </summary>
        private bool ExecuteCommand(string directoryPath, string exeName, string arguments)
        {
            bool installationStatus = false;
            try
            {
                int exitCode = -1;
                var path = StringOperator.CreatePath(directoryPath, exeName as string);
                if (string.IsNullOrEmpty(path))
                {
                    _logger?.WriteLog(EventLevel.Error, "InstallHandler : ExecuteCommand : Error in path");
                    return false;
                }
                ProcessStartInfo vProcessInfo = new ProcessStartInfo(path, arguments);
                vProcessInfo.CreateNoWindow = false;
                // The "runas" verb requests elevation and works only with shell execution. If the
                // user declines the prompt, Process.Start throws and the catch returns false.
                vProcessInfo.UseShellExecute = true;
                vProcessInfo.Verb = "runas";
                Process process = Process.Start(vProcessInfo);
                if (process != null)
                {
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                    process.Close();
                }
                if (exitCode != 0)
                {
                    installationStatus = false;
                    _logger?.WriteLog(EventLevel.Error, $"InstallHandler : ExecuteCommand : Application installation failed! ExitCode: {exitCode}");
                }
                else
                {
                    installationStatus = true;
                    _logger?.WriteLog(EventLevel.Informational, $"InstallHandler : ExecuteCommand : Application installation Success!");
                }
            }
            catch (Exception ex)
            {
                installationStatus = false;
                _logger?.LogException(ex);
            }
            return installationStatus;
        }

        /// <summary>
        /// Deletes the folder and all its contents. A missing folder only logs a warning, and
        /// failures are logged rather than thrown.
        /// </summary>
        internal void DeleteTempDirectory(string downloadFolderName)
        {
            try
            {
                if (Directory.Exists(downloadFolderName))
                {
                    _logger.WriteLog(EventLevel.Informational, "InstallerHandler : DeleteTempDirectory : ClearTempFolder");
                    Directory.Delete(downloadFolderName, true);
                }
                else
                {
                    _logger.WriteLog(EventLevel.Warning, "InstallerHandler : DeleteTempDirectory : Download folder path not found");
                }
            }
            catch (Exception e)
            {
                _logger.LogException(e);
            }
        }

        private string GetServiceVersion()
        {
            // Registry.GetValue returns null when the key does not exist, which marks the service
            // as not installed; the string.Empty default is returned only when the key exists
            // without the value.
            var serviceFilePath = Registry.GetValue(serviceRegPath, servicePathKey, string.Empty)?.ToString();
            if (serviceFilePath == null)
            {
                _logger.WriteLog(EventLevel.Informational, "Colorfilter Service is not installed");
                return null;
            }
            var serviceInfo = FileVersionInfo.GetVersionInfo(GetExecutablePath(serviceFilePath));
            return $"{serviceInfo.ProductMajorPart}.{serviceInfo.ProductMinorPart}.{serviceInfo.ProductBuildPart}.{serviceInfo.ProductPrivatePart}";
        }

        private static string GetExecutablePath(string imagePath)
        {
            var path = imagePath.Trim();
            if (path.StartsWith("\""))
            {
                var end = path.IndexOf('"', 1);
                return end > 0 ? path.Substring(1, end - 1) : path.Trim('"');
            }
            var exeEnd = path.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            return exeEnd >= 0 ? path.Substring(0, exeEnd + 4) : path;
        }

        /// <summary>
        /// Returns true only when the service is installed and the version comparison reports an
        /// update. A missing service, a false comparison or any exception gives false.
        /// </summary>
        public bool IsUpdateAvailable()
        {
            try
            {
                var currentVersion = GetServiceVersion();
                if (currentVersion == null)
                {
                    _logger.WriteLog(EventLevel.Informational, "Colorfilter Service is not installed");
                    return false;
                }

                var versionURLpath = new UriBuilder(_appBaseURL + "/" + _versionText);
                var _newVersion = Task.Run(() => _ftpDownloadHandler.ReadFromFTP(versionURLpath)).Result;
                var updateStatus = _ftpDownloadHandler.CheckFTPVersion(currentVersion, _newVersion);
                if (updateStatus)
                {
                    _logger.WriteLog(EventLevel.Informational, "Color Filter update is available");
                    return updateStatus;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            return false;
        }

        /// <summary>
        /// Blocks on the download and returns its status. With no folder given, it uses a folder
        /// under the user's temp path built from the parent and filter constants.
        /// </summary>
        private FirmwareFlashStatus DownloadService(string downloadFolder = null)
        {
            _logger.WriteLog(EventLevel.Informational, $"Colorfilter : StartDownloadThread");
            var _downloadFolder = downloadFolder ?? Path.Combine(Path.GetTempPath(), _parentName, _filterName);
            var servicezipUri = new UriBuilder(_appBaseURL + "/" + cbZipName);
            return Task.Run(() => _ftpDownloadHandler.DownloadApplication(_downloadFolder, servicezipUri)).Result;
        }

        /// <summary>
        /// Computes the same default folder as DownloadService and passes it on, so the download
        /// lands where StartInstallThread looks for the zip. Installs only when the status is
        /// FlashSuccess, and blocks until installation ends.
        /// </summary>
        public bool DownloadAndInstall(string downloadFolder = null)
        {
            var _downloadFolder = downloadFolder ?? Path.Combine(Path.GetTempPath(), _parentName, _filterName);
            var downloadStatus = DownloadService(_downloadFolder);
            if (downloadStatus == FirmwareFlashStatus.FlashSuccess)
            {
                _logger.WriteLog(EventLevel.Informational, "Color filter service is downloaded sucessfully");
                return Task.Run(() => StartInstallThread(_downloadFolder, serviceInstallerName)).Result;
            }
            return false;
        }
    }
}
