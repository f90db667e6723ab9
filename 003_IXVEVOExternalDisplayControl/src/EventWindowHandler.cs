/*
 * Owns the hidden event window and turns the messages it receives into events: a monitor or USB
 * device that arrives or leaves (WM_DEVICECHANGE), a change of the display mode
 * (WM_DISPLAYCHANGE), and a calibration reminder message that another process sends to the
 * window as text (WM_COPYDATA).
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Utilities;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IXVEVO.ExternalDisplayControl
{
    public sealed class EventWindowHandler
    {
        private const int WmDeviceChange = 0x0219;
        private const int WmDisplayChange = 0x007E;
        private const int WmCopyData = 0x004A;
        private const int DbtDeviceArrival = 0x8000;
        private const int DbtDeviceRemoveComplete = 0x8004;
        private const int DbtDevtypDeviceinterface = 5;

        private static readonly Lazy<EventWindowHandler> instance = new Lazy<EventWindowHandler>(() => new EventWindowHandler());

        public delegate void DeviceChangedHandler(DeviceType deviceType, ConnectionStatus connectionStatus);
        public delegate void DisplayModeChangedHandler(ChangeEventType changeEventType);
        public delegate void CalibrationReminderHandler(string message);

        public event DeviceChangedHandler DeviceChanged;
        public event DisplayModeChangedHandler DisplayModeChangedWithChangeType;
        public event CalibrationReminderHandler CalibrationReminderEvent;

        private EventWindow eventWindow;

        public static EventWindowHandler Instance
        {
            get { return instance.Value; }
        }

        private EventWindowHandler()
        {
            // The window is a Windows Forms window: on another system there are no window messages.
            if (OperatingSystem.IsWindows())
            {
                CreateEventWindow();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateEventWindow()
        {
            eventWindow = new EventWindow();
            eventWindow.WndProcCalled += (sender, message) => ProcessMessage(message.Msg, message.WParam, message.LParam);
        }

        internal void ProcessMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            switch (msg)
            {
                case WmDeviceChange:
                    int change = wParam.ToInt32();
                    if ((change == DbtDeviceArrival || change == DbtDeviceRemoveComplete) && lParam != IntPtr.Zero
                        && Marshal.ReadInt32(lParam, 4) == DbtDevtypDeviceinterface)
                    {
                        Guid classGuid = Marshal.PtrToStructure<Guid>(lParam + 12);
                        DeviceType deviceType = classGuid == DeviceNotification.MonitorDeviceInterface ? DeviceType.Monitor : DeviceType.USB;
                        DeviceChanged?.Invoke(deviceType, change == DbtDeviceArrival ? ConnectionStatus.Connected : ConnectionStatus.Disconnected);
                    }
                    break;
                case WmDisplayChange:
                    DisplayModeChangedWithChangeType?.Invoke(ChangeEventType.DisplayChange);
                    break;
                case WmCopyData:
                    // COPYDATASTRUCT: dwData, cbData, lpData; the text is UTF-16.
                    int byteCount = Marshal.ReadInt32(lParam, IntPtr.Size);
                    IntPtr data = Marshal.ReadIntPtr(lParam, IntPtr.Size * 2);
                    string message = Marshal.PtrToStringUni(data, byteCount / 2).TrimEnd('\0');
                    CalibrationReminderEvent?.Invoke(message);
                    break;
            }
        }
    }
}
