/*
 * Binds the aspect-ratio marker option buttons ("ratioOff", "ratio1851", "ratio2391") to the
 * monitor's current SubVcpFunction setting. Convert checks the button whose parameter matches the
 * bound value. ConvertBack returns that value when the button is checked.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    class MarkersRatioConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // A null value, or one that does not parse as a SubVcpFunction, leaves the result
            // false, as does a null parameter.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                // Matching is exact and case-sensitive. For example, a bound
                // MarkersAspectRatio2391 checks only the "ratio2391" button, and every other
                // button reports false.
                switch (parameter.ToString())
                {
                    case "ratioOff":
                        if(inputMode == SubVcpFunction.MarkersAspectRatioOff)
                        {
                            ret = true;
                        }
                        break;
                    case "ratio1851":
                        if(inputMode == SubVcpFunction.MarkersAspectRatio1851)
                        {
                            ret = true;
                        }
                        break;
                    case "ratio2391":
                        if(inputMode == SubVcpFunction.MarkersAspectRatio2391)
                        {
                            ret = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result stays Binding.DoNothing for an unchecked button, a non-boolean
            // value, or a null or unknown parameter. For example, true with "ratioOff" gives
            // MarkersAspectRatioOff.
            object ret = Binding.DoNothing;
            if (bool.TryParse(System.Convert.ToString(value), out bool isChecked) && parameter != null)
            {
                // isChecked is tested inside each case, so a false value passes through the switch
                // without changing the result.
                switch (parameter.ToString())
                {
                    case "ratioOff":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersAspectRatioOff;
                        }
                        break;
                    case "ratio1851":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersAspectRatio1851;
                        }
                        break;
                    case "ratio2391":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersAspectRatio2391;
                        }
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }
    }
}
