/*
 * The Device Bridge application: whether the download server has a newer version than the one
 * installed, and its installation from the package (a zip holding the installer) that the Device
 * Bridge view downloads into %TEMP%\HPDC\devicebridge.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using Microsoft.Win32;
using System;
using System.Diagnostics.Tracing;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl.Model.DownloadAndInstall
{
    public class DownloadAndInstall : IDownloadAndInstall
    {
        private readonly ILogger _logger = CreatorFactory.loggerInstance;
        private readonly IFTPDownloadHandler ftpDownloadHandler;
        private readonly IInstallerHandler installerHandler;

        public DownloadAndInstall(IFTPDownloadHandler ftpDownloadHandler, IInstallerHandler installerHandler)
        {
            this.ftpDownloadHandler = ftpDownloadHandler;
            this.installerHandler = installerHandler;
        }

        /// <summary>
        /// True when the version text at url is newer than the installed version, the value keyName
        /// of the machine's registry key registryPath.
        /// </summary>
        public bool UpdateDBCheck(string url = null, string registryPath = null, string keyName = null)
        {
            if (url == null || registryPath == null || keyName == null)
            {
                return false;
            }
            try
            {
                string installedVersion = Registry.GetValue($@"HKEY_LOCAL_MACHINE\{registryPath}", keyName, null)?.ToString();
                return ftpDownloadHandler.CheckFTPVersion(installedVersion, ftpDownloadHandler.ReadFromFTP(new UriBuilder(url)).Result);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Downloads the package at url into tempFolder when url is given, then runs the installer
        /// of the package found there.
        /// </summary>
        public bool InstallBegin(string url = null, string tempFolder = null)
        {
            string folder = tempFolder ?? Path.Combine(Path.GetTempPath(), "HPDC", "devicebridge");
            try
            {
                if (url != null && ftpDownloadHandler.DownloadApplication(folder, new UriBuilder(url)).Result != FirmwareFlashStatus.FlashSuccess)
                {
                    return false;
                }
                string package = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.zip").FirstOrDefault() : null;
                string installer = null;
                if (package != null)
                {
                    using (ZipArchive archive = ZipFile.OpenRead(package))
                    {
                        installer = archive.Entries.Select(entry => entry.FullName).FirstOrDefault(name => name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
                    }
                }
                if (installer == null)
                {
                    _logger?.WriteLog(EventLevel.Error, $"DownloadAndInstall : no installer package in {folder}");
                    return false;
                }
                return installerHandler.StartInstallThread(folder, installer, Path.GetFileName(package), string.Empty).Result;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }
    }
}
