/*
 * Runs a downloaded installer: optionally extracts its package (a zip in the download folder)
 * first, refuses an installer whose signature is not trusted, and waits for it to exit.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.DigitalSignature;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer;
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace IXVEVO.ExternalDisplayControl.Model.Installer
{
    /// <summary>
    /// Both StartInstallThread overloads run their work on the thread pool and end in Install.
    /// Install checks the signature, starts the installer elevated, waits for it, and turns its
    /// exit code into the task's bool. The package overload first unpacks the zip into the download
    /// folder, so exeName is looked up among the extracted files. Extraction and process errors are
    /// logged and give false rather than a faulted task.
    /// </summary>
    public class InstallerHandler : IInstallerHandler
    {
        private readonly ILogger _logger = CreatorFactory.loggerInstance;

        public bool DigitalSignatureCheck(string filePath)
        {
            // File.Exists comes first and short-circuits, so no checker is built for a path that
            // is not there.
            return File.Exists(filePath) && new DigitalSignatureChecker(_logger).CheckSignature(filePath);
        }

        public Task<bool> StartInstallThread(string downloadFolder, string exeName, string arguments = "")
        {
            return Task.Run(() => Install(Path.Combine(downloadFolder, exeName), arguments));
        }

        /// <summary>
        /// fileName is the package in downloadFolder that holds the installer.
        /// </summary>
        public Task<bool> StartInstallThread(string downloadFolder, string exeName, string fileName, string arguments = "")
        {
            return Task.Run(() =>
            {
                try
                {
                    // The third argument lets extraction overwrite files left by an earlier
                    // unpacking of the same package. A broken or missing zip returns false before
                    // anything is run.
                    ZipFile.ExtractToDirectory(Path.Combine(downloadFolder, fileName), downloadFolder, true);
                }
                catch (Exception ex)
                {
                    _logger?.LogException(ex);
                    return false;
                }
                return Install(Path.Combine(downloadFolder, exeName), arguments);
            });
        }

        private bool Install(string installerPath, string arguments)
        {
            if (!DigitalSignatureCheck(installerPath))
            {
                _logger?.WriteLog(EventLevel.Error, $"InstallerHandler : {installerPath} is missing or its signature is not trusted");
                return false;
            }
            try
            {
                // Shell execution with the runas verb asks Windows to start the installer
                // elevated. A null argument string is passed as empty.
                ProcessStartInfo startInfo = new ProcessStartInfo(installerPath, arguments ?? string.Empty) { UseShellExecute = true, Verb = "runas" };
                using (Process process = Process.Start(startInfo))
                {
                    // Blocks this pool thread until the installer ends. Only exit code 0 counts as
                    // success, so an installer that exits with 3010 gives false.
                    process.WaitForExit();
                    _logger?.WriteLog(EventLevel.Informational, $"InstallerHandler : {installerPath} exited with {process.ExitCode}");
                    return process.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                // This also catches a refused elevation prompt, which the shell reports as an
                // exception, so it gives false like any other start failure.
                _logger?.LogException(ex);
                return false;
            }
        }
    }
}
