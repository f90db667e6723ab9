/*
 * Starts an HttpListener on a free loopback port that answers a fixed set of paths with version
 * text, package bytes and firmware manifests, and answers 404 for any other path. The tests run
 * the download handler, the download-and-install flow and the firmware update service against this
 * listener. The constructor picks the port, starts the listener and leaves Serve looping on the
 * thread pool; Dispose stops the listener, which ends that loop, and deletes the download folder.
 * xUnit builds a new instance for each test, so each test has its own port and folder. The class
 * shares the "Simulated monitor" collection with SimulatedMonitorTests, so those tests do not run
 * alongside the firmware test, which sets the process-wide device variable and the shared
 * MonitorHelper.Instance URL.
 */
using IXVEVO.DisplayCenter.SDKBridge.Mappers;
using IXVEVO.DisplayCenter.SDKBridge.Services;
using IXVEVO.ExternalDisplayControl.Model.DownloadAndInstall;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using IXVEVO.ExternalDisplayControl.Model.Installer;
using IXVEVO.ExternalDisplayControl.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.Stubs.SimulatedMonitor;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    /// <summary>
    /// Downloads from a download server of the test's own on this machine.
    /// </summary>
    [Collection("Simulated monitor")]
    public sealed class DownloadTests : IDisposable
    {
        private readonly HttpListener server = new HttpListener();
        private readonly string baseUrl;
        /// <summary>
        /// A new Guid per instance keeps each test's downloads apart from the others; Dispose
        /// removes the folder with everything in it.
        /// </summary>
        private readonly string downloadFolder = Path.Combine(Path.GetTempPath(), "ixvevo-download-" + Guid.NewGuid().ToString("N"));

        public DownloadTests()
        {
            // Binding to port 0 lets the OS choose a free port; the probe only reads that number
            // and is stopped so the HttpListener can take the port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end in a slash, and every path that Serve matches starts
            // with /displays/.
            baseUrl = $"http://localhost:{port}/displays/";
            server.Prefixes.Add(baseUrl);
            server.Start();
            // Not awaited: Serve keeps taking requests in the background until Dispose stops the
            // listener.
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                // After Stop, GetContextAsync throws, and returning here is how the loop ends.
                try { context = await server.GetContextAsync(); } catch (Exception) { return; }
                // String cases match exactly, so "DeviceBridge" and "devicebridge" are separate
                // paths. The "current" manifest lists 1.02, "broken" is cut-off JSON and "old" has
                // no Version or File. No "none" manifest is listed, so its request falls to null
                // and gets a 404.
                byte[] body = context.Request.Url.AbsolutePath switch
                {
                    "/displays/DeviceBridge/version.txt" => Encoding.UTF8.GetBytes("2.10.0"),
                    "/displays/DeviceBridge/setup.zip" => new byte[] { 0x50, 0x4B, 1, 2, 3 },
                    "/displays/devicebridge/windows/DB.zip" => InstallerPackage(),
                    "/displays/FirmwareManifest.json" => Encoding.UTF8.GetBytes("{\"Devices\":[{\"Model\":\"IXVEVO Simulated 27\",\"Version\":\"1.10\",\"File\":\"z27/fw110.zip\"}]}"),
                    "/displays/z27/fw110.zip" => InstallerPackage(),
                    "/displays/current/FirmwareManifest.json" => Encoding.UTF8.GetBytes("{\"Devices\":[{\"Model\":\"IXVEVO Simulated 27\",\"Version\":\"1.02\",\"File\":\"fw.zip\"}]}"),
                    "/displays/broken/FirmwareManifest.json" => Encoding.UTF8.GetBytes("{\"Devices\": ["),
                    "/displays/old/FirmwareManifest.json" => Encoding.UTF8.GetBytes("{\"Devices\":[{\"Model\":\"IXVEVO Simulated 27\"}]}"),
                    _ => null
                };
                context.Response.StatusCode = body == null ? 404 : 200;
                if (body != null)
                    await context.Response.OutputStream.WriteAsync(body);
                // Closing sends the response; without it the client would keep waiting for the
                // body.
                context.Response.Close();
            }
        }

        /// <summary>
        /// Builds a zip in memory holding one entry, DBSetup.exe, with a short ASCII body. Both
        /// DB.zip and fw110.zip are served from it.
        /// </summary>
        private static byte[] InstallerPackage()
        {
            using var package = new MemoryStream();
            // The archive is disposed before ToArray, because disposing it writes the zip's
            // closing records; ToArray still reads the MemoryStream after the archive has closed
            // it.
            using (var archive = new ZipArchive(package, ZipArchiveMode.Create))
            using (var installer = archive.CreateEntry("DBSetup.exe").Open())
                installer.Write(Encoding.ASCII.GetBytes("MZ unsigned"));
            return package.ToArray();
        }

        public void Dispose()
        {
            server.Stop();
            if (Directory.Exists(downloadFolder))
                Directory.Delete(downloadFolder, true);
        }

        [Fact]
        public async Task NewerVersion_IsFound_AndItsPackageDownloaded()
        {
            var handler = new FTPDownloadHandler();

            string available = await handler.ReadFromFTP(new UriBuilder(baseUrl + "DeviceBridge/version.txt"));
            // Parts compare as numbers: 9 < 10 makes 2.9.1 older than 2.10.0, although text order
            // would put it after. An equal version reports no update.
            Assert.True(handler.CheckFTPVersion("2.9.1", available));
            Assert.False(handler.CheckFTPVersion("2.10.0", available));

            Assert.Equal(FirmwareFlashStatus.FlashSuccess, await handler.DownloadApplication(downloadFolder, new UriBuilder(baseUrl + "DeviceBridge/setup.zip")));
            // The file is saved under the download folder with the last URL segment as its name,
            // and its bytes are compared exactly.
            Assert.Equal(new byte[] { 0x50, 0x4B, 1, 2, 3 }, File.ReadAllBytes(Path.Combine(downloadFolder, "setup.zip")));
        }

        [Fact]
        public async Task MissingPackage_FailsTheDownload_AndLeavesNoFile()
        {
            var handler = new FTPDownloadHandler();

            // A 404 makes the download FAILED and leaves no partial file, and ReadFromFTP returns
            // an empty string for a missing file.
            Assert.Equal(FirmwareFlashStatus.FAILED, await handler.DownloadApplication(downloadFolder, new UriBuilder(baseUrl + "DeviceBridge/missing.zip")));
            Assert.False(File.Exists(Path.Combine(downloadFolder, "missing.zip")));
            Assert.Equal(string.Empty, await handler.ReadFromFTP(new UriBuilder(baseUrl + "Firmware/version.txt")));
        }

        [Fact]
        public void DeviceBridgePackage_IsDownloadedAndUnpacked_ButItsUnsignedInstallerIsNotRun()
        {
            var handler = new FTPDownloadHandler();
            var deviceBridge = new DownloadAndInstall(handler, new InstallerHandler());

            // InstallBegin returns false even though the zip was downloaded and DBSetup.exe was
            // unpacked into the folder.
            Assert.False(deviceBridge.InstallBegin(baseUrl + "devicebridge/windows/DB.zip", downloadFolder));
            Assert.True(File.Exists(Path.Combine(downloadFolder, "DBSetup.exe")));

            Assert.False(deviceBridge.InstallBegin(baseUrl + "devicebridge/windows/missing.zip", Path.Combine(downloadFolder, "other")));
        }

        [Fact]
        public async Task FirmwareUpdate_IsFoundInTheManifest_ButItsUnsignedUpdaterIsNotRun()
        {
            // Must be set before the service enumerates displays so that it picks the simulated
            // device.
            Environment.SetEnvironmentVariable("IXVEVO_MONITOR_DEVICE", "simulated");
            var service = new DisplayService(new LogMapper(new NullLogger()));
            service.GetDisplays();
            service.InitializeFWUpdateService(SimulatedMonitorDevice.SerialNumber);
            // Order matters: the last case, with the root manifest at 1.10 against the device's
            // 1.02, is the Success that leaves z27/fw110.zip chosen for DownloadAndFlash. The
            // "current" manifest, also at 1.02, is already up to date.
            var expected = new (string Folder, FirmwareUpdateError Error)[]
            {
                ("none/", FirmwareUpdateError.NoManifestFile), ("broken/", FirmwareUpdateError.ManifestParsingFailure),
                ("old/", FirmwareUpdateError.ManifestSyntaxMismatch), ("current/", FirmwareUpdateError.DeviceFwAlreadyUptoDate), ("", FirmwareUpdateError.Success)
            };
            foreach (var (folder, error) in expected)
            {
                // MonitorHelper.Instance is shared by the whole process, so each case simply
                // repoints its base URL.
                MonitorHelper.Instance.BaseFtpUrl = new UriBuilder(baseUrl + folder);
                Assert.Equal(error, await service.CheckFirmwareUpdateAvailable());
            }

            // The flash fails, yet the updater has already been unpacked into the temp
            // IXVEVO/firmware folder.
            Assert.Equal(FirmwareFlashStatus.FAILED, service.DownloadAndFlash());
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "IXVEVO", "firmware", "DBSetup.exe")));
        }
    }
}
