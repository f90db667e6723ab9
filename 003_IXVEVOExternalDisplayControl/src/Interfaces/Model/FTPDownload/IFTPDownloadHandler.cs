using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using System;
using System.Threading.Tasks;

namespace IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload
{
    /// <summary>
    /// Downloads from the vendor's download server (MonitorHelper.BaseFtpUrl and the paths below it).
    /// </summary>
    public interface IFTPDownloadHandler
    {
        bool CheckFTPVersion(string currentVersion, string ftpVersion);
        Task<FirmwareFlashStatus> DownloadApplication(string downloadFolder, UriBuilder downloadPath);
        Task<string> ReadFromFTP(UriBuilder url);
    }
}
