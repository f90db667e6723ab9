/*
 * The app's copy of one measured calibration patch: the colour shown (8-bit, or in nits for HDR),
 * the chromaticity aimed at and the one measured, and the colour difference between them.
 */
namespace IXVEVO.DisplayCenter.Common.Struct
{
    public class ValidationData
    {
        public string Name { get; set; }
        public bool IsHDR { get; set; }
        public RGB Color { get; set; }
        public RGBHDR HDRColor { get; set; }
        public Primary Target { get; set; }
        public Primary Actual { get; set; }
        public double DeltaE { get; set; }
        public double DeltaEItp { get; set; }
    }

    public struct RGB
    {
        public int R;
        public int G;
        public int B;
    }

    public struct RGBHDR
    {
        public double R;
        public double G;
        public double B;
    }
}
