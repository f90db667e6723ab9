namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common
{
    /// <summary>
    /// What a calibration reminder counts: backlight hours or days since the last calibration.
    /// </summary>
    public enum ReminderType
    {
        BackLightHours = 0,
        DaysSinceLastCalibration = 1
    }

    /// <summary>
    /// When a due reminder is shown: at once, or on the chosen day of the week.
    /// </summary>
    public enum NotificationType
    {
        ImmediatelyNotified = 0,
        SpecificDay = 1
    }
}
