/*
 * Turns the monitor's conference-mode setting into the checked state of one option button, and
 * back again. Convert reports whether the bound SubVcpFunction equals the option named by the
 * parameter ("zoom" or "teams"). ConvertBack yields that option's value when the button is
 * checked.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class ConferenceModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // The value is parsed from its string form, so an enum value, its name or a numeric
            // string all parse. A null or unparsable value, or a null parameter, leaves the result
            // false.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "zoom":
                        if (inputMode == SubVcpFunction.Zoom)
                        {
                            ret = true;
                        }
                        break;
                    case "teams":
                        if (inputMode == SubVcpFunction.Teams)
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
            // A false value, a non-boolean value, a null parameter or an unknown parameter all
            // return the value cast from -1 instead of an option.
            SubVcpFunction ret = (SubVcpFunction)(-1);
            if(bool.TryParse(System.Convert.ToString(value), out bool isChecked) && (parameter != null) && isChecked)
            {
                switch (parameter.ToString())
                {
                    case "zoom":
                        ret = SubVcpFunction.Zoom;
                        break;
                    case "teams":
                        ret = SubVcpFunction.Teams;
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }
    }
}
