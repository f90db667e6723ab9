/*
 * Links a group of DisplayPort mode option buttons to the monitor's current mode. Convert checks
 * the button whose parameter ("DP11", "DP12", "DP14", "DP20", "DP21" or "DPAuto") names the bound
 * SubVcpFunction value. ConvertBack turns a checked button back into that value so the binding can
 * write it to the source. It uses the same parameter strings as DisplayPortModeEnableConverter, so
 * a new mode needs a case in both classes.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    class DisplayPortModeValueConverters : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // The value is turned into a string before parsing, so an enum value, its name or a
            // numeric string all work. A null value or an unknown name fails the parse and leaves
            // the button unchecked.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && (parameter != null))
            {
                // Each case compares against a different mode, so at most one button in a group
                // reports true. For example, a bound DisplayPortModeDP20 checks only the "DP20"
                // button.
                switch (parameter.ToString())
                {
                    case "DP11":
                        if (inputMode == SubVcpFunction.DisplayPortModeDP11)
                        {
                            ret = true;
                        }
                        break;
                    case "DP12":
                        if (inputMode == SubVcpFunction.DisplayPortModeDP12)
                        {
                            ret = true;
                        }
                        break;
                    case "DP14":
                        if (inputMode == SubVcpFunction.DisplayPortModeDP14)
                        {
                            ret = true;
                        }
                        break;
                    case "DP20":
                        if (inputMode == SubVcpFunction.DisplayPortModeDP20)
                        {
                            ret = true;
                        }
                        break;
                    case "DP21":
                        if (inputMode == SubVcpFunction.DisplayPortModeDP21)
                        {
                            ret = true;
                        }
                        break;
                    case "DPAuto":
                        if (inputMode == SubVcpFunction.DisplayPortModeAuto)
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
            // The result starts as the value cast from -1 and keeps it when the value is false or
            // not a boolean, or the parameter is null or unknown.
            SubVcpFunction ret = (SubVcpFunction)(-1);
            if (bool.TryParse(System.Convert.ToString(value), out bool isChecked) && parameter != null)
            {
                // Each case sets its mode only when isChecked is true, so an unchecked button
                // passes through the switch and still returns the -1 value.
                switch (parameter.ToString())
                {
                    case "DP11":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DisplayPortModeDP11;
                        }
                        break;
                    case "DP12":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DisplayPortModeDP12;
                        }
                        break;
                    case "DP14":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DisplayPortModeDP14;
                        }
                        break;
                    case "DP20":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DisplayPortModeDP20;
                        }
                        break;
                    case "DP21":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DisplayPortModeDP21;
                        }
                        break;
                    case "DPAuto":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DisplayPortModeAuto;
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
