namespace IXVEVO.DisplayCenter.Common.Enums
{
    /// <summary>
    /// The EOTF (tone curve) of a calibration target, as the report's EOTF graph draws it.
    /// </summary>
    public enum GammaGamutIndex
    {
        Srgb,
        Power22,
        Power24,
        Power26,
        ITUBT1886
    }
}
