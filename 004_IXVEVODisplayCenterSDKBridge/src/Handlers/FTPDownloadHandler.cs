/*
 * Passes version comparisons, application downloads and remote text reads through to the display
 * service's FTP handler. Only the download result changes on the way back: the SDK's flash-status
 * enum is converted to the app's common enum before it is returned.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
using System;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    internal class FTPDownloadHandler : IFTPDownloadHandler
    {
        private readonly IDisplayService _displayService;
        public FTPDownloadHandler(IDisplayService displayService)
        {
            _displayService = displayService;
        }
        public bool CheckFTPVersion(string currentVersion, string ftpVersion)
        {
            return _displayService.FTPDownloadHandler.CheckFTPVersion(currentVersion, ftpVersion);
        }
        public async Task<Common.Enums.FirmwareFlashStatus> DownloadApplication(string downloadFolder, UriBuilder downloadPath)
        {
            // Awaited here so the conversion runs only after the download finishes; an exception
            // from the SDK call reaches the caller through this task.
            var result = await _displayService.FTPDownloadHandler.DownloadApplication(downloadFolder, downloadPath);
            return FirmwareFlashStatusMapper.MapEnumByName<ExternalDisplayControl.Model.FirmwareUpdate.FirmwareFlashStatus, Common.Enums.FirmwareFlashStatus>(result);
        }

        /// <summary>
        /// Returns the SDK task without awaiting it, so the caller awaits the read itself.
        /// </summary>
        public Task<string> ReadFromFTP(UriBuilder url)
        {
            return _displayService.FTPDownloadHandler.ReadFromFTP(url);
        }
    }
}
