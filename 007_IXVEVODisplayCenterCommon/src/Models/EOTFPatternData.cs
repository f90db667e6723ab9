/*
 * One EOTF point of a pattern: its normalized gray input and the luminance measured for it.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;

namespace IXVEVO.DisplayCenter.Common.Models
{
    public class EOTFPatternData : IEOTFPatternData
    {
        public float NormalizedGrayValue { get; set; }
        public float NormalizedLuminanceValue { get; set; }
    }
}
