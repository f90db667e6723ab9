/*
 * One point pairing a normalized gray value with a normalized luminance float.
 */
namespace IXVEVO.DisplayCenter.Common.Interfaces
{
    public interface IEOTFPatternData
    {
        float NormalizedGrayValue { get; set; }
        float NormalizedLuminanceValue { get; set; }
    }
}
