namespace IXVEVO.DisplayCenter.Common.Enums
{
    /// <summary>
    /// The USB hub in the monitor that carries its calibration channel.
    /// </summary>
    public enum MonitorHubTypes
    {
        DEFAULT = 0,
        GL_HUB,
        REALTEK_HID
    }
}
