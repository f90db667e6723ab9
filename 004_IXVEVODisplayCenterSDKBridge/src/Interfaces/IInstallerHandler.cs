/*
 * Declares a public contract that runs a file from a download folder as a Task<bool>, with
 * optional arguments, and checks a file's digital signature. The two StartInstallThread overloads
 * differ only by an extra fileName.
 */
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// The overloads overlap. StartInstallThread(a, b, c) binds c to arguments, because the
    /// overload needing no default wins. Reaching fileName with three strings requires naming it.
    /// </summary>
    public interface IInstallerHandler
    {
        /// <summary>
        /// This method starts executing the file in the path mentioned.
        /// </summary>
        /// <param name="downloadFolder"></param>
        /// <param name="exeName"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
       Task<bool> StartInstallThread(string downloadFolder, string exeName, string arguments = "");

        /// <summary>
        /// This method starts executing the file in the path mentioned.
        /// </summary>
        /// <param name="downloadFolder"></param>
        /// <param name="exeName"></param>
        /// <param name="fileName"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        Task<bool> StartInstallThread(string downloadFolder, string exeName, string fileName, string arguments = "");

        /// <summary>
        /// This method verifies the Digital Signature
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        bool DigitalSignatureCheck(string filePath);
    }
}
