/*
 * Types that the native calls in GLHubCommandsAPI and RealtekHidComandsAPI pass. Their native
 * layouts are not known here: they hold only the fields that a caller reads.
 */
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Interop
{
    /// <summary>
    /// Result code of the GL_SDK.dll calls.
    /// </summary>
    public enum GLHubAPICommandResult
    {
        Success = 0
    }

    /// <summary>
    /// A USB hub as GL_SDK.dll lists it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UsbDeviceInfo
    {
    }

    /// <summary>
    /// A HID device as RhHidAPI.dll lists it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Device_Info
    {
        /// <summary>
        /// The device instance that RH_OpenHid opens.
        /// </summary>
        public uint dwDevInst;
    }

    /// <summary>
    /// The eight-byte USB control-transfer setup packet sent to endpoint 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UsbSetupPacket
    {
        public byte RequestType;
        public byte Request;
        public ushort Value;
        public ushort Index;
        public ushort Length;
    }
}
