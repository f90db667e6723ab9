namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// The IDs of a calibration screen's buttons, as its button click arguments carry them.
    /// </summary>
    public static class Buttons
    {
        public const uint Back = 1;
        public const uint Next = 2;
    }
}
