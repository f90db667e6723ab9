/*
 * user32 calls that read window and display state: a window's long value and the display modes
 * of a display device.
 */
using IXVEVO.ExternalDisplayControl.Structures;
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.Interops
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int GetWindowLong(IntPtr windowHandle, int index);

        [DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsA", CharSet = CharSet.Ansi)]
        internal static extern int EnumDisplaySettings(string deviceName, int modeNumber, ref DevMode devMode);
    }
}
