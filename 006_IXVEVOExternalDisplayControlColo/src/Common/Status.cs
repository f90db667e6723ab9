namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common
{
    /// <summary>
    /// Result of a calibration command or of opening the calibration channel.
    /// </summary>
    public enum Status
    {
        Success = 0,
        Failure,
        ErrorSerialNoMismatch
    }
}
