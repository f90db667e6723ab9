/*
 * Holds one pattern's category and name, a double value, sRGB ints, and EOTF and XYZ data typed as
 * the model classes, not the interfaces; HexRGB is get-only.
 */
using IXVEVO.DisplayCenter.Common.Models;

namespace IXVEVO.DisplayCenter.Common.Interfaces
{
    public interface IPatternData
    {
        string CategoryName { get; set; }
        string PatternName { get; set; }
        double PatternValue { get; set; }
        int[] SRGBPatternData { get; set; }
        EOTFPatternData EOTFPatternData { get; set; }
        XYZPatternData XYZPatternData { get; set; }
        string HexRGB { get; }
    }
}
