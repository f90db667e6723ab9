namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Messages
{
    /// <summary>
    /// Texts of the errors the calibration channel reports.
    /// </summary>
    public static class CalibrationMessages
    {
        public const string NoDisplayHandler = "No calibration display handler is open.";
        public const string ReadPresetNamesFailed = "The monitor did not return its colour preset names.";
    }
}
