namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// The Device Bridge application: whether an update of it is available, and its installation.
    /// </summary>
    public interface IDownloadAndInstall
    {
        bool UpdateDBCheck(string url = null, string registryPath = null, string keyName = null);
        bool InstallBegin(string url = null, string tempFolder = null);
    }
}
