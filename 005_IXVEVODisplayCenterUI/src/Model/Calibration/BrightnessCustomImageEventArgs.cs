namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// Event Arguments for BrightnessTarget Custom Image Model
    /// </summary>
    internal class BrightnessCustomImageEventArgs
    {
    }
}
