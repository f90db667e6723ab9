/*
 * Reads version texts and downloads packages from the download server. The addresses are
 * http(s) URLs under MonitorHelper.BaseFtpUrl, which callers build.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using System;
using System.Diagnostics.Tracing;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace IXVEVO.ExternalDisplayControl.Model.FTPDownload
{
    public class FTPDownloadHandler : IFTPDownloadHandler
    {
        private static readonly HttpClient httpClient = new HttpClient();
        private readonly ILogger _logger = CreatorFactory.loggerInstance;

        /// <summary>
        /// True when the server's version is newer than the current one.
        /// </summary>
        public bool CheckFTPVersion(string currentVersion, string ftpVersion)
        {
            return Version.TryParse(currentVersion?.Trim(), out Version current) && Version.TryParse(ftpVersion?.Trim(), out Version available) && available > current;
        }

        /// <summary>
        /// Saves the file at downloadPath into downloadFolder under its own name.
        /// </summary>
        public async Task<FirmwareFlashStatus> DownloadApplication(string downloadFolder, UriBuilder downloadPath)
        {
            try
            {
                Directory.CreateDirectory(downloadFolder);
                string filePath = Path.Combine(downloadFolder, Path.GetFileName(downloadPath.Uri.LocalPath));
                using (HttpResponseMessage response = await httpClient.GetAsync(downloadPath.Uri))
                {
                    response.EnsureSuccessStatusCode();
                    using (FileStream file = File.Create(filePath))
                    {
                        await response.Content.CopyToAsync(file);
                    }
                }
                _logger?.WriteLog(EventLevel.Informational, $"FTPDownloadHandler : downloaded {downloadPath.Uri} to {filePath}");
                return FirmwareFlashStatus.FlashSuccess;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return FirmwareFlashStatus.FAILED;
            }
        }

        /// <summary>
        /// The text at url; empty when it cannot be read.
        /// </summary>
        public async Task<string> ReadFromFTP(UriBuilder url)
        {
            try
            {
                return await httpClient.GetStringAsync(url.Uri);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return string.Empty;
            }
        }
    }
}
