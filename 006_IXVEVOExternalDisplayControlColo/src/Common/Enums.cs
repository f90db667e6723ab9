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
    }
}
