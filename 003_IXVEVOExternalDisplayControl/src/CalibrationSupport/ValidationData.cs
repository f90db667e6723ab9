/*
 * One measured patch of a calibration or its validation, under the device layer's name: the app's
 * ValidationData (part 007) with its colour, target and measured chromaticity and colour difference.
 */
namespace IXVEVO.ExternalDisplayControl.CalibrationSupport
{
    public class ValidationData : DisplayCenter.Common.Struct.ValidationData
    {
    }
}
