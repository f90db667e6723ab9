using System.Threading.Tasks;

namespace IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer
{
    /// <summary>
    /// Checks the signature of a downloaded installer and runs it.
    /// </summary>
    public interface IInstallerHandler
    {
        bool DigitalSignatureCheck(string filePath);
        Task<bool> StartInstallThread(string downloadFolder, string exeName, string arguments = "");
        Task<bool> StartInstallThread(string downloadFolder, string exeName, string fileName, string arguments = "");
    }
}
