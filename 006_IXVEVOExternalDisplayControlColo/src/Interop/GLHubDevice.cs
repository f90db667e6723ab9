/*
 * The USB hub in the monitor that carries the scaler's command frames over endpoint 0. The setting
 * IXVEVO_MONITOR_DEVICE (an environment variable) chooses it: "simulated" takes the simulated
 * monitor's calibration channel of stubs/, anything else the hubs that GL_SDK.dll finds on this
 * Windows machine.
 */
using IXVEVO.Stubs.SimulatedCalibration;
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Interop
{
    public interface IGLHubDevice
    {
        /// <summary>
        /// Starts the SDK and returns the number of hubs found.
        /// </summary>
        int DetectHubs();

        /// <summary>
        /// One control transfer on hub number <paramref name="hub"/>: the setup packet's direction
        /// bit says whether <paramref name="data"/> is sent or filled.
        /// </summary>
        bool SendControlPipe(int hub, UsbSetupPacket setupPacket, byte[] data);

        void CloseControlPipe(int hub);
    }

    public static class GLHubDevice
    {
        private static readonly Lazy<IGLHubDevice> instance = new Lazy<IGLHubDevice>(() =>
            "simulated".Equals(Environment.GetEnvironmentVariable("IXVEVO_MONITOR_DEVICE"), StringComparison.OrdinalIgnoreCase)
                ? (IGLHubDevice)new SimulatedCalibrationChannel()
                : new NativeGLHubDevice());

        public static IGLHubDevice Instance => instance.Value;
    }

    /// <summary>
    /// The hubs of this machine through GL_SDK.dll.
    /// </summary>
    public class NativeGLHubDevice : IGLHubDevice
    {
        private UsbDeviceInfo[] hubs = new UsbDeviceInfo[0];

        public int DetectHubs()
        {
            if (GLHubCommandsAPI.InitialzeSDK() != GLHubAPICommandResult.Success
                || GLHubCommandsAPI.DetectUsbHub(out int count) != GLHubAPICommandResult.Success || count <= 0)
            {
                return 0;
            }
            int size = Marshal.SizeOf<UsbDeviceInfo>();
            IntPtr list = Marshal.AllocHGlobal(size * count);
            try
            {
                if (GLHubCommandsAPI.GetUsbHubList(list, count) != GLHubAPICommandResult.Success)
                {
                    return 0;
                }
                hubs = new UsbDeviceInfo[count];
                for (int i = 0; i < count; i++)
                {
                    hubs[i] = Marshal.PtrToStructure<UsbDeviceInfo>(list + i * size);
                }
                return count;
            }
            finally
            {
                Marshal.FreeHGlobal(list);
            }
        }

        public bool SendControlPipe(int hub, UsbSetupPacket setupPacket, byte[] data)
        {
            return GLHubCommandsAPI.SendControlPipe(ref hubs[hub], setupPacket, data) == GLHubAPICommandResult.Success;
        }

        public void CloseControlPipe(int hub)
        {
            GLHubCommandsAPI.CloseControlPipe(hubs[hub]);
        }
    }
}
