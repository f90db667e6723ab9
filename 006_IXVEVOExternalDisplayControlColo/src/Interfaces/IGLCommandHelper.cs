namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Interfaces
{
    /// <summary>
    /// Sends the scaler's command frames to the monitor found by its serial number.
    /// </summary>
    public interface IGLCommandHelper
    {
        /// <summary>
        /// Finds the monitor whose serial number is <paramref name="serialNumber"/> and keeps it for
        /// the commands; a null serial number takes the first monitor that answers.
        /// </summary>
        bool Initialize(string serialNumber, out bool serialNumberMatch);

        /// <summary>
        /// Reads the names of the colour presets stored in the monitor.
        /// </summary>
        bool GetColorPresetNames(out string[] presetNames);
    }
}
