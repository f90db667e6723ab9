namespace IXVEVO.ExternalDisplayControl.ColorCalibration.ColorPrimary
{
    /// <summary>
    /// A chromaticity point (CIE 1931 x, y).
    /// </summary>
    public struct Primary
    {
        public double x;
        public double y;
    }
}
