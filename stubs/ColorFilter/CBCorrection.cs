/*
 * STAND-IN for the colour-blind correction of the separately installed colour-filter service
 * (namespace IXVEVO.Mime), which is not here. It keeps the filter state the service would keep:
 * whether the filter is on, its type and its strength (0 to 255), and reports the platform as
 * ready. Nothing is drawn on a screen.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;

namespace IXVEVO.Mime
{
    public static class CBCorrection
    {
        private static readonly object stateLock = new object();
        private static bool enabled;
        private static ColorFilterType filterType = ColorFilterType.None;
        private static uint strength;

        public static ColorFilterPlatformStatus GetCBCPlatformStatus()
        {
            return ColorFilterPlatformStatus.OK;
        }

        public static bool GetCBCEnableStatus()
        {
            lock (stateLock) { return enabled; }
        }

        public static void SetCBCEnableStatus(bool enable)
        {
            lock (stateLock) { enabled = enable; }
        }

        public static ColorFilterType GetCBType()
        {
            lock (stateLock) { return filterType; }
        }

        public static void SetCBType(ColorFilterType type)
        {
            lock (stateLock) { filterType = type; }
        }

        public static uint GetFilterStrength()
        {
            lock (stateLock) { return strength; }
        }

        public static void SetFilterStrength(uint value)
        {
            lock (stateLock) { strength = value; }
        }
    }
}
