/*
 * The DDC/CI calls of the device layer. Each one goes to the monitor device CreatorFactory chose:
 * the Windows monitor configuration API (dxva2) by default, or the simulated monitor of stubs/
 * when the setting asks for it.
 */
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Structures;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace IXVEVO.ExternalDisplayControl.Interops
{
    /// <summary>
    /// A monitor channel: the monitors it reaches and the DDC/CI exchanges with one of them.
    /// </summary>
    public interface IDdcCiDevice
    {
        List<MonitorInfo> GetMonitors();
        bool GetCapabilitiesStringLength(IntPtr monitorHandle, ref uint length);
        bool CapabilitiesRequestAndCapabilitiesReply(IntPtr monitorHandle, StringBuilder capabilities, uint length);
        bool GetVCPFeatureAndVCPFeatureReply(IntPtr monitorHandle, byte code, ref IntPtr codeType, out int currentValue, out int maximumValue);
        bool SetVCPFeature(IntPtr monitorHandle, byte code, int value);
    }

    public static class WinApi
    {
        public static bool GetCapabilitiesStringLength(IntPtr monitorHandle, ref uint length)
        {
            return CreatorFactory.DeviceInstance.GetCapabilitiesStringLength(monitorHandle, ref length);
        }

        public static bool CapabilitiesRequestAndCapabilitiesReply(IntPtr monitorHandle, StringBuilder capabilities, uint length)
        {
            return CreatorFactory.DeviceInstance.CapabilitiesRequestAndCapabilitiesReply(monitorHandle, capabilities, length);
        }

        public static bool GetVCPFeatureAndVCPFeatureReply(IntPtr monitorHandle, byte code, ref IntPtr codeType, out int currentValue, out int maximumValue)
        {
            return CreatorFactory.DeviceInstance.GetVCPFeatureAndVCPFeatureReply(monitorHandle, code, ref codeType, out currentValue, out maximumValue);
        }

        public static bool SetVCPFeature(IntPtr monitorHandle, byte code, int value)
        {
            return CreatorFactory.DeviceInstance.SetVCPFeature(monitorHandle, code, value);
        }

        [DllImport("user32.dll")]
        public static extern int GetDisplayConfigBufferSizes(QueryDeviceConfigFlags flags, out uint numPathArrayElements, out uint numModeInfoArrayElements);

        [DllImport("user32.dll")]
        public static extern int QueryDisplayConfig(QueryDeviceConfigFlags flags, ref uint numPathArrayElements, [Out] DisplayConfigPathInfo[] pathInfoArray,
            ref uint numModeInfoArrayElements, [Out] DisplayConfigModeInfo[] modeInfoArray, out DisplayConfigTopologyId currentTopologyId);

        [DllImport("shcore.dll")]
        public static extern int GetDpiForMonitor(IntPtr monitorHandle, MonitorDPIType dpiType, out uint dpiX, out uint dpiY);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowPos(IntPtr windowHandle, int insertAfter, int x, int y, int width, int height, int flags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool MoveWindow(IntPtr windowHandle, int x, int y, int width, int height, bool repaint);

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int ChangeDisplaySettingsExA(string deviceName, ref DevMode devMode, IntPtr windowHandle, int flags, IntPtr param);

        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }
    }
}
