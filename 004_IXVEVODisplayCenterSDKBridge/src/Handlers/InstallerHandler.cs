/*
 * Hands signature checks and installer launches to the display service's installer handler. The
 * two StartInstallThread overloads differ only in the extra file name they pass along; both await
 * the SDK task and return its boolean unchanged, and both default arguments to an empty string.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    internal class InstallerHandler : IInstallerHandler
    {
        private readonly IDisplayService _displayService;
        public InstallerHandler(IDisplayService displayService)
        {
            _displayService = displayService;
        }
        public bool DigitalSignatureCheck(string filePath)
        {
            return _displayService.InstallerHandler.DigitalSignatureCheck(filePath);
        }
        public async Task<bool> StartInstallThread(string downloadFolder, string exeName, string arguments = "")
        {
            var result = await _displayService.InstallerHandler.StartInstallThread(downloadFolder, exeName, arguments);
            return result;
        }
        /// <summary>
        /// A call with exactly three strings binds to the other overload, because C# prefers the
        /// candidate that needs no default filled in; the file name is used only with four
        /// arguments or a named fileName argument.
        /// </summary>
        public async Task<bool> StartInstallThread(string downloadFolder, string exeName, string fileName, string arguments = "")
        {
            var result = await _displayService.InstallerHandler.StartInstallThread(downloadFolder, exeName, fileName, arguments);
            return result;
        }
    }
}
