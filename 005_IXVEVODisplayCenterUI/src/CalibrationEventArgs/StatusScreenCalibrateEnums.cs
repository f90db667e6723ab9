namespace IXVEVO.DisplayCenter.UI.CalibrationEventArgs
{
    /// <summary>
    /// The buttons of the calibration status alert.
    /// </summary>
    public enum StatusScreenCalibrateEnums : uint
    {
        Back = 1,
        Close = 2
    }
}
