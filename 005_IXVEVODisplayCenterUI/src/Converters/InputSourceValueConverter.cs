/*
 * Links the input source option buttons to the monitor's active input. Convert reports true for
 * the button whose parameter names the bound SubVcpFunction value. ConvertBack turns a checked
 * button back into the matching source value so the binding can write it. The twelve parameter
 * strings, from "vga1" to "usbc2T", are the same ones InputSourceEnableConverter uses to hide
 * sources. The switches here and there must be kept in step, because a parameter added to only one
 * of them is ignored by the other.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class InputSourceValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // Because the value is converted to a string first, an enum value, its name or a
            // numeric string all parse, and a null value fails the parse. A number that no member
            // uses still parses, but no case then matches, so the result stays false.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                // Switch matching is ordinal and case-sensitive. For example, a bound HDMI2 with
                // parameter "hdmi2" returns true, while the same value with "hdmi1" or "HDMI2"
                // returns false.
                switch (parameter.ToString())
                {
                    case "vga1":
                        if (inputMode == SubVcpFunction.VGA1)
                        {
                            ret = true;
                        }
                        break;
                    case "vga2":
                        if (inputMode == SubVcpFunction.VGA2)
                        {
                            ret = true;
                        }
                        break;
                    case "dvi1":
                        if (inputMode == SubVcpFunction.DVI1)
                        {
                            ret = true;
                        }
                        break;
                    case "dvi2":
                        if (inputMode == SubVcpFunction.DVI2)
                        {
                            ret = true;
                        }
                        break;
                    case "dp1":
                        if (inputMode == SubVcpFunction.DP1)
                        {
                            ret = true;
                        }
                        break;
                    case "dp2":
                        if (inputMode == SubVcpFunction.DP2)
                        {
                            ret = true;
                        }
                        break;
                    case "hdmi1":
                        if (inputMode == SubVcpFunction.HDMI1)
                        {
                            ret = true;
                        }
                        break;
                    case "hdmi2":
                        if (inputMode == SubVcpFunction.HDMI2)
                        {
                            ret = true;
                        }
                        break;
                    case "usbc1":
                        if (inputMode == SubVcpFunction.USBC1)
                        {
                            ret = true;
                        }
                        break;
                    case "usbc2":
                        if (inputMode == SubVcpFunction.USBC2)
                        {
                            ret = true;
                        }
                        break;
                    // "usbc1T" and "usbc2T" map to Thunderbolt1 and Thunderbolt2, which are
                    // separate enum members from USBC1 and USBC2. So a Thunderbolt1 input checks
                    // only the "usbc1T" button, not "usbc1".
                    case "usbc1T":
                        if (inputMode == SubVcpFunction.Thunderbolt1)
                        {
                            ret = true;
                        }
                        break;
                    case "usbc2T":
                        if (inputMode == SubVcpFunction.Thunderbolt2)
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
            // The result defaults to the value cast from -1. It keeps that value when the incoming
            // value is not a boolean, the parameter is null or unmatched, or the button is
            // unchecked.
            SubVcpFunction ret = (SubVcpFunction)(-1);
            if(bool.TryParse(System.Convert.ToString(value), out bool isChecked) && (parameter != null))
            {
                // A false value passes through the switch without setting a source and returns the
                // -1 value. Only a true value yields a source; for example, true with "dp2"
                // returns DP2.
                switch (parameter.ToString())
                {
                    case "vga1":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.VGA1;
                        }
                        break;
                    case "vga2":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.VGA2;
                        }
                        break;
                    case "dvi1":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DVI1;
                        }
                        break;
                    case "dvi2":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DVI2;
                        }
                        break;
                    case "dp1":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DP1;
                        }
                        break;
                    case "dp2":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.DP2;
                        }
                        break;
                    case "hdmi1":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.HDMI1;
                        }
                        break;
                    case "hdmi2":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.HDMI2;
                        }
                        break;
                    case "usbc1":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.USBC1;
                        }
                        break;
                    case "usbc2":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.USBC2;
                        }
                        break;
                    case "usbc1T":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.Thunderbolt1;
                        }
                        break;
                    case "usbc2T":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.Thunderbolt2;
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
