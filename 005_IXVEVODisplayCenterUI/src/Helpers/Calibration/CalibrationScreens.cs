namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    /// <summary>
    /// The steps of the use-case calibration, by their screen ID.
    /// </summary>
    public enum CalibrationScreenIndex : uint
    {
        TypeOfWork = 0,
        LightBright = 1,
        UseCaseSummary = 2
    }

    /// <summary>
    /// The status alert screen that ShowAlertWindow opens for a message.
    /// </summary>
    public static class MessageType
    {
        public const int AlertCommon_Error = 0;
    }
}
