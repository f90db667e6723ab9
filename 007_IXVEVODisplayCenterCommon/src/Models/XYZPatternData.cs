/*
 * A pattern's measured CIE XYZ tristimulus values; X and Y are its chromaticity coordinates
 * x = X / (X + Y + Z) and y = Y / (X + Y + Z).
 */
using IXVEVO.DisplayCenter.Common.Interfaces;

namespace IXVEVO.DisplayCenter.Common.Models
{
    public class XYZPatternData : IXYZPatternData
    {
        public float XValue { get; set; }
        public float YValue { get; set; }
        public float ZValue { get; set; }
        public float X => XValue / (XValue + YValue + ZValue);
        public float Y => YValue / (XValue + YValue + ZValue);
    }
}
