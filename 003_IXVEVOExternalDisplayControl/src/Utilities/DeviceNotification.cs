/*
 * Registers a window for the WM_DEVICECHANGE messages of two device interface classes: USB devices
 * and monitors (user32 RegisterDeviceNotification).
 */
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.Utilities
{
    /// <summary>
    /// Both public methods end in Register, which builds a DEV_BROADCAST_DEVICEINTERFACE filter for
    /// one class GUID, copies it into unmanaged memory and passes it to RegisterDeviceNotification.
    /// The result is the notification handle, which is IntPtr.Zero when registration fails.
    /// </summary>
    internal static class DeviceNotification
    {
        internal static readonly Guid UsbDeviceInterface = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");
        internal static readonly Guid MonitorDeviceInterface = new Guid("E6F07B5F-EE97-4A90-B076-33F57BF4EAA7");

        /// <summary>
        /// The device-interface type, which makes the system match on ClassGuid.
        /// </summary>
        private const int DbtDevtypDeviceinterface = 5;
        /// <summary>
        /// Flag value meaning the recipient is a window handle.
        /// </summary>
        private const int DeviceNotifyWindowHandle = 0;

        [StructLayout(LayoutKind.Sequential)]
        private struct DevBroadcastDeviceinterface
        {
            /// <summary>
            /// Set in Register from the marshalled size of the struct, as Windows requires.
            /// </summary>
            public int Size;
            public int DeviceType;
            public int Reserved;
            public Guid ClassGuid;
            /// <summary>
            /// The first character of the device name, which a filter leaves empty.
            /// </summary>
            public short Name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

        internal static IntPtr RegisterUSBDeviceNotification(IntPtr windowHandle)
        {
            return Register(windowHandle, UsbDeviceInterface);
        }

        internal static IntPtr RegisterMonitorDeviceNotification(IntPtr windowHandle)
        {
            return Register(windowHandle, MonitorDeviceInterface);
        }

        private static IntPtr Register(IntPtr windowHandle, Guid classGuid)
        {
            var filter = new DevBroadcastDeviceinterface { DeviceType = DbtDevtypDeviceinterface, ClassGuid = classGuid };
            filter.Size = Marshal.SizeOf(filter);
            IntPtr buffer = Marshal.AllocHGlobal(filter.Size);
            try
            {
                Marshal.StructureToPtr(filter, buffer, false);
                // On failure the Win32 error can be read with Marshal.GetLastWin32Error, because
                // SetLastError is true.
                return RegisterDeviceNotification(windowHandle, buffer, DeviceNotifyWindowHandle);
            }
            finally
            {
                // Freed in finally, so the buffer is released whether the call returns or throws.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
