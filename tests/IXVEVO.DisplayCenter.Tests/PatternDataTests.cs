/*
 * Checks PatternData's hex brush text and XYZPatternData's chromaticity coordinates against worked
 * values.
 */
using IXVEVO.DisplayCenter.Common.Models;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    public class PatternDataTests
    {
        [Fact]
        public void HexRGB_IsTheBrushTextOfTheSrgbValues()
        {
            var pattern = new PatternData { SRGBPatternData = new[] { 255, 128, 10 } };

            // 255, 128 and 10 become FF, 80 and 0A.
            Assert.Equal("#FF800A", pattern.HexRGB);
        }

        [Fact]
        public void XYZPatternData_GivesChromaticityCoordinates()
        {
            var whitePoint = new XYZPatternData { XValue = 95.047f, YValue = 100f, ZValue = 108.883f };

            // x = X/(X+Y+Z) = 95.047/303.93 ≈ 0.3127 and y = 100/303.93 ≈ 0.3290, compared to 4
            // decimal places.
            Assert.Equal(0.3127, whitePoint.X, 4);
            Assert.Equal(0.3290, whitePoint.Y, 4);
        }
    }
}
