/*
 * Forwards update-database checks and install starts to the display service's download-and-install
 * handler and returns its boolean result unchanged; every argument, including the null defaults,
 * is passed straight through.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    internal class DownloadAndInstall : IDownloadAndInstall
    {
        /// <summary>
        /// Set in the constructor; each call reads DownloadAndInstallHandler from it at call time
        /// instead of keeping its own copy.
        /// </summary>
        private readonly IDisplayService _displayService;
        public DownloadAndInstall(IDisplayService displayService)
        {
            _displayService = displayService;
        }
        public bool UpdateDBCheck(string url = null, string registryPath = null, string keyName = null)
        {
            return _displayService.DownloadAndInstallHandler.UpdateDBCheck(url, registryPath, keyName);
        }
        public bool InstallBegin(string url = null, string tempFolder = null)
        {
            return _displayService.DownloadAndInstallHandler.InstallBegin(url, tempFolder);
        }
    }
}
