/*
 * Drives the colour calibration's user preset and HDR commands against the simulated calibration
 * channel, which the environment variable selects before GLHubDevice.Instance is read and cast.
 * The tests share that one channel and the static command helper, so they sit in the shared
 * collection. Dispose reconnects the channel, drops the preset name a test adds and resets the
 * command helper. Each test asserts both the status a call returns and the state it leaves on the
 * channel, such as the shown colour, luminance, gamma tables and HDR information bytes. The last
 * test runs the simulated device download from file URIs.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.ColorPrimary;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Helper;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.Stubs.SimulatedCalibration;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.DisplayCenter.Tests
{
    /// <summary>
    /// The colour calibration's preset and HDR commands on the simulated monitor's calibration channel.
    /// </summary>
    [Collection("Simulated monitor")]
    public class ColorCalibrationTests : IDisposable
    {
        private const string Serial = SimulatedCalibrationChannel.SerialNumber;
        private readonly SimulatedCalibrationChannel channel;

        public ColorCalibrationTests()
        {
            // The cast below expects the simulated channel, so this variable is set before the
            // device instance is read.
            Environment.SetEnvironmentVariable("IXVEVO_MONITOR_DEVICE", "simulated");
            CalibrationLogger.Instance.Logger = new NullLogger();
            channel = (SimulatedCalibrationChannel)GLHubDevice.Instance;
            UserColorPresetHandler.SetModelName("IXVEVO Simulated 27");
        }

        public void Dispose()
        {
            // Tests unplug the channel and add a preset name on an instance shared across the
            // collection, so both are undone here for the next test.
            channel.Connected = true;
            channel.PresetNames.Remove("User 1");
            GLCommandHelperInstance.ResetHandler();
        }

        [Fact]
        public void PresetNames_ReadFromTheMonitor_AndAgainAfterCalibration()
        {
            Assert.True(UserColorPresetHandler.GetUserCalibPresetNames(Serial, MonitorScalarTypes.MediaTek, out bool serialNumberMatch));
            Assert.True(serialNumberMatch);
            Assert.Equal(channel.PresetNames, UserColorPresetHandler.GetPresetNames());
            // The maximum count follows the names read: after one name is added on the channel and
            // the names are read again, it rises from 5 to 6.
            Assert.Equal(5, UserColorPresetHandler.GetPresetMaxCount());

            channel.PresetNames.Add("User 1");
            Assert.True(UserColorPresetHandler.GetPresetNamesAfterCalib());
            Assert.Equal("User 1", UserColorPresetHandler.GetPresetNames().Last());
            Assert.Equal(6, UserColorPresetHandler.GetPresetMaxCount());
        }

        [Fact]
        public void DisplayHandler_OfZ27xsG3_SkipsTheSerialNumberComparison()
        {
            // With this model name, initializing with a serial number that is not the channel's
            // still succeeds.
            UserColorPresetHandler.SetModelName("IXVEVO Z27xs G3");
            Assert.Equal(Status.Success, UserColorPresetHandler.InitializeDisplayHandler("another monitor", MonitorScalarTypes.Realtek));
            Assert.True(ColorPrimaries.GetCurrentSettings(new NullLogger(), MonitorScalarTypes.Realtek));
            Assert.Contains("sRGB", ColorPrimaries.monitorPresetNames);
        }

        [Fact]
        public void DisplayHandler_ForAnotherSerialNumber_ReportsTheMismatch_AndFailsWhenUnplugged()
        {
            // A serial number other than the channel's gives the mismatch status, while the
            // channel's own serial number succeeds.
            Assert.Equal(Status.ErrorSerialNoMismatch, UserColorPresetHandler.InitializeDisplayHandler("SIM0000002", MonitorScalarTypes.MediaTek));
            Assert.Equal(Status.Success, UserColorPresetHandler.InitializeDisplayHandler(Serial, MonitorScalarTypes.MediaTek));

            // With the channel disconnected, reading preset names fails and reports no serial
            // number match.
            channel.Connected = false;
            Assert.False(UserColorPresetHandler.GetUserCalibPresetNames(Serial, MonitorScalarTypes.MediaTek, out bool serialNumberMatch));
            Assert.False(serialNumberMatch);
        }

        [Fact]
        public void HDRCommands_ReachTheMonitor_AndTheSavedAdjustmentIsRecalled()
        {
            Assert.Equal(Status.Success, UserColorPresetHandler.InitializeDisplayHandler(Serial, MonitorScalarTypes.MediaTek, IsHDR: true));
            var helper = Assert.IsType<GLHDRCommandHelper>(GLCommandHelperInstance.GLCommandHelper);

            Assert.Equal(Status.Success, helper.EnableDisableHDRRun(true));
            Assert.True(channel.HDREnabled);
            // The three 16-bit values must arrive on the channel unchanged and in the same order.
            Assert.Equal(Status.Success, helper.ShowHDRColor(0x0100, 0x0203, 0xFFFF));
            Assert.Equal(new ushort[] { 0x0100, 0x0203, 0xFFFF }, channel.ShownColor);
            Assert.Equal(Status.Success, helper.SetPanelLuminance(600));
            Assert.Equal(600, channel.PanelLuminance);

            // 1024 entries stepping by 64, from 0 up to 65472, so every entry fits in a ushort.
            ushort[] gamma = Enumerable.Range(0, 1024).Select(i => (ushort)(i * 64)).ToArray();
            Assert.Equal(Status.Success, helper.UploadHDRPanelGamma(gamma, 1));
            Assert.Equal(gamma, channel.PanelGamma[1]);
            // The luminance 400.7 lands as a 4-byte unsigned 400 after the first four bytes of the
            // HDR information, so the fraction is dropped rather than rounded up to 401.
            Assert.Equal(Status.Success, helper.UploadHDRPanelInfo(new[] { new Primary { x = 0.64, y = 0.33 }, new Primary(), new Primary(), new Primary() }, 400.7, 0.5));
            Assert.Equal(BitConverter.GetBytes(400u), channel.HDRInformation.Skip(4).Take(4));
            Assert.Equal(Status.Success, helper.SaveHDRAdjustment());

            // Table 1 is overwritten with zeros before the recall, so the restored table can only
            // come from the saved adjustment and not from the last upload.
            Assert.Equal(Status.Success, helper.UploadHDRPanelGamma(new ushort[1024], 1));
            Assert.Equal(Status.Success, helper.RecallColorSettings());
            Assert.Equal(gamma, channel.PanelGamma[1]);
        }

        [Fact]
        public void HDRCommands_FailWhenTheMonitorDoesNotTakeThem()
        {
            Assert.Equal(Status.Success, UserColorPresetHandler.InitializeDisplayHandler(Serial, MonitorScalarTypes.MediaTek, IsHDR: true));
            var helper = (GLHDRCommandHelper)GLCommandHelperInstance.GLCommandHelper;

            // While disconnected, the demo mode and gamma commands report failure and the demo
            // mode flag stays off on the channel.
            channel.Connected = false;
            Assert.Equal(Status.Failure, helper.EnableDisableHDRDemoMode(true));
            Assert.Equal(Status.Failure, helper.UploadHDRPanelGamma(new ushort[1024], 0));
            Assert.False(channel.HDRDemoMode);
        }

        [Fact]
        public void SimulatedDevices_DownloadedFromTheirPath_KeepTheValidFiles_AndAMissingPathIsANetworkError()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // The catalogue names two device files; the second has no name in its simulation info,
            // and only the first is expected in the downloaded devices.
            File.WriteAllText(Path.Combine(folder, "devices.cat"), "<Devices><Device File=\"tablet.xml\" /><Device File=\"unnamed.xml\" /></Devices>");
            File.WriteAllText(Path.Combine(folder, "tablet.xml"), "<Simulation><SetLinearSection Value=\"1\" /><SimulationInfo><Name UI=\"Tablet\" Osd=\"TAB\" /></SimulationInfo></Simulation>");
            File.WriteAllText(Path.Combine(folder, "unnamed.xml"), "<Simulation><SimulationInfo /></Simulation>");

            // The folder is given as a file URI ending in a slash.
            using (var handler = new SimDeviceDownloadHandler { Path = new Uri(folder).AbsoluteUri + "/" })
            {
                Assert.Equal(DownloadStatus.Successful, Download(handler));
                Assert.Equal("Tablet", handler.SimulatedDevice.Devices.Single().Name);
                Assert.Equal("TAB", handler.SimulatedDevice.Devices.Single().SimulationInfo.Name.Osd);
            }
            // A folder that does not exist ends in the network error status and leaves no
            // simulated device.
            using (var handler = new SimDeviceDownloadHandler { Path = new Uri(Path.Combine(folder, "missing")).AbsoluteUri + "/" })
            {
                Assert.Equal(DownloadStatus.NetworkError, Download(handler));
                Assert.Null(handler.SimulatedDevice);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Starts the download, which runs apart from the caller, and spins for up to 10 seconds
        /// until the status leaves Started; on timeout it returns whatever status is current, which
        /// may still be Started.
        /// </summary>
        private static DownloadStatus Download(SimDeviceDownloadHandler handler)
        {
            handler.StartDownloadSimulatedDeviceFile();
            SpinWait.SpinUntil(() => handler.DownloadStatus != DownloadStatus.Started, 10000);
            return handler.DownloadStatus;
        }
    }
}
