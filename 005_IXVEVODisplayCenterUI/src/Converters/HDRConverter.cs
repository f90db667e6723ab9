/*
 * Maps the monitor's HDR setting to option buttons named "off", "on" and "auto". Convert is true
 * only for the button whose parameter matches the bound SubVcpFunction (HDROff, HDROn or HDRAuto).
 * ConvertBack yields that value when the button is checked.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class HDRConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // A null value, or a string that is not a SubVcpFunction name or number, fails the
            // parse. A null parameter skips the switch. Both leave the result false.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                // Parameters are matched case-sensitively, so "On" falls to the default branch.
                switch (parameter.ToString())
                {
                    case "off":
                        if (inputMode == SubVcpFunction.HDROff)
                        {
                            ret = true;
                        }
                        break;
                    case "on":
                        if (inputMode == SubVcpFunction.HDROn)
                        {
                            ret = true;
                        }
                        break;
                    case "auto":
                        if (inputMode == SubVcpFunction.HDRAuto)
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
            // Starts as the value cast from -1 and returns it for an unchecked button, a
            // non-boolean value, or a null or unknown parameter. For example, true with "auto"
            // gives HDRAuto, and false with "auto" gives the -1 value.
            SubVcpFunction ret = (SubVcpFunction)(-1);
            if(bool.TryParse(System.Convert.ToString(value), out bool isChecked) && (parameter != null))
            {
                switch (parameter.ToString())
                {
                    case "off":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.HDROff;
                        }
                        break;
                    case "on":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.HDROn;
                        }
                        break;
                    case "auto":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.HDRAuto;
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
