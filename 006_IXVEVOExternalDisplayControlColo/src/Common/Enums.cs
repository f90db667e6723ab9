namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common
{
    /// <summary>
    /// Enumerations the colour calibration shares.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// The monitor's scaler, which picks the command helper (GLCommandHelperInstance).
        /// </summary>
        public enum MonitorScalarTypes
        {
            Realtek,
            MediaTek
        }

        /// <summary>
        /// The colorimeters a calibration can measure with.
        /// </summary>
        public enum ColoriMeterTypes
        {
            Unknown = 0,
            X_Rite_i1Pro,
            Datacolor_Spyder,
            Klein,
            CRMeter,
            UDP_Enabled_Sensor
        }
    }
}
