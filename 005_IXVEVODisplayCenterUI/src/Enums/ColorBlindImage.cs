namespace IXVEVO.DisplayCenter.UI.Enums
{
    /// <summary>
    /// The sample picture that the colour-blind filter card shows.
    /// </summary>
    public enum ColorBlindImage
    {
        Image1,
        Image2
    }

    /// <summary>
    /// A colour-blind filter message: not due, showing, or closed by the user.
    /// </summary>
    public enum ColorBlindMessageState
    {
        Inactive,
        Active,
        Closed
    }

    /// <summary>
    /// Why the monitors could not be loaded.
    /// </summary>
    public enum MonitorErrorTypes
    {
        NoMonitor,
        ErrorInDisplayInfo
    }
}
