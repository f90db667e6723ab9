/*
 * Declares two bool calls: a check using a URL and registry key, and an install start.
 */
namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    public interface IDownloadAndInstall
    {
        bool UpdateDBCheck(string url = null, string registryPath = null, string keyName = null);
        bool InstallBegin(string url = null, string tempFolder = null);
    }
}
