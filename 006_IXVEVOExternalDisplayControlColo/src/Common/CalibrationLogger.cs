using IXVEVO.ExternalControl.Log;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common
{
    /// <summary>
    /// Holds the logger the colour calibration writes to; the program hands it in.
    /// </summary>
    public sealed class CalibrationLogger
    {
        public static CalibrationLogger Instance { get; } = new CalibrationLogger();

        private CalibrationLogger()
        {
        }

        public ILogger Logger { get; set; }
    }
}
