/*
 * The app's device-change enums: what kind of device changed, whether it came or went, and the
 * kind of monitor.
 */
namespace IXVEVO.DisplayCenter.Common.Enums
{
    public static class DeviceEnums
    {
        public enum DeviceType
        {
            Monitor,
            USB
        }

        public enum ConnectionStatus
        {
            Connected,
            Disconnected
        }

        public enum MonitorType
        {
            Remote = 0,
            Integrated,
            Internal,
            Intel
        }
    }
}
