/*
 * One measured pattern of a calibration report, as the report JSON carries it. HexRGB is the
 * "#RRGGBB" text of the first three SRGBPatternData values, for a brush converter.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;

namespace IXVEVO.DisplayCenter.Common.Models
{
    public class PatternData : IPatternData
    {
        public string CategoryName { get; set; }
        public string PatternName { get; set; }
        public double PatternValue { get; set; }
        public int[] SRGBPatternData { get; set; }
        public EOTFPatternData EOTFPatternData { get; set; }
        public XYZPatternData XYZPatternData { get; set; }
        public string HexRGB => $"#{SRGBPatternData[0]:X2}{SRGBPatternData[1]:X2}{SRGBPatternData[2]:X2}";
    }
}
