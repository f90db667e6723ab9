using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// The calibration's current display handler and scaler type.
    /// </summary>
    public static class CalibrationOptions
    {
        public static ICalibrationHandler displayHandler;

        public static MonitorScalarTypes ScalerType { get; set; }
    }
}
