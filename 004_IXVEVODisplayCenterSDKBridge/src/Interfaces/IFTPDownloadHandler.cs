/*
 * Declares a public contract for FTP version handling. ReadFromFTP yields a version string that
 * fits the ftpVersion parameter of CheckFTPVersion. DownloadApplication saves into a folder and
 * reports a Common.Enums FirmwareFlashStatus.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// This is not the IFTPDownloadHandler that IDisplayService.FTPDownloadHandler returns. That
    /// one is in ExternalDisplayControl.Interfaces.Model.FTPDownload, and C# treats the two as
    /// unrelated.
    /// </summary>
    public interface IFTPDownloadHandler
    {
        /// <summary>
        /// This method reads the available version from the FTP server.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        Task<string> ReadFromFTP(UriBuilder url);

        /// <summary>
        /// This method checks if the version needs to be updated.
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <param name="ftpVersion"></param>
        /// <returns></returns>
        bool CheckFTPVersion(string currentVersion, string ftpVersion);

        /// <summary>
        /// This method interacts from the FTP server to download the new version of the application.
        /// </summary>
        /// <param name="downloadFolder"></param>
        /// <param name="downloadPath"></param>
        /// <returns></returns>
        Task<FirmwareFlashStatus> DownloadApplication(
            string downloadFolder, UriBuilder downloadPath);
    }
}
