/*
 * Turns a normalized signal level into relative light output for calibration reports, choosing the
 * curve by a GammaGamutIndex value passed as an int. An index with no case gives 0.0.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;

namespace IXVEVO.DisplayCenter.UI.Converters.Calibration.Report
{
    static class LuminanceToEOTFConverter
    {
        internal static double Convert(int gamutIndex, double luminance)
        {
            double eotf = 0.0;

            switch (gamutIndex)
            {
                case (int)GammaGamutIndex.Power22:
                    // A pure power law: a level of 0.5 gives 0.5 to the power 2.2, about 0.218.
                    eotf = Math.Pow(luminance, 2.2);
                    break;
                case (int)GammaGamutIndex.Power24:
                    eotf = Math.Pow(luminance, 2.4);
                    break;
                case (int)GammaGamutIndex.Power26:
                    eotf = Math.Pow(luminance, 2.6);
                    break;
                case (int)GammaGamutIndex.Srgb:
                    // Standard sRGB decoding, with a linear segment below 0.04045 (0.02 gives
                    // about 0.00155) and an offset power curve above it (0.5 gives about 0.214).
                    if (luminance < 0.04045)
                    {
                        eotf = luminance / 12.92;
                    }
                    else
                    {
                        eotf = Math.Pow((luminance + 0.055) / 1.055, 2.4);
                    }
                    break;
                case (int)GammaGamutIndex.ITUBT1886:
                    // With white level 1 and black level 0, a is 1 and b is 0, so this case equals
                    // luminance to the power 2.4.
                    double Lw = Math.Pow(1, (1 / 2.4));
                    double Lb = Math.Pow(0, (1 / 2.4));
                    double a = Math.Pow((Lw - Lb), 2.4);
                    double b = Lb / (Lw - Lb);
                    eotf = a * Math.Pow(luminance + b, 2.4);
                    break;
                default:
                    break;
            }

            return eotf;
        }
    }
}
