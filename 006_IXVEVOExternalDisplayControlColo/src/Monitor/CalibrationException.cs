using System;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// The monitor did not carry out a calibration step.
    /// </summary>
    public class CalibrationException : Exception
    {
        public CalibrationException(string message) : base(message)
        {
        }
    }
}
