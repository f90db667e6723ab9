/*
 * Binds the guide marker color option buttons to the monitor's current marker color. Convert is
 * true only for the button whose parameter ("white", "red", "green", "blue", "cyan", "magenta" or
 * "yellow") names the bound SubVcpFunction value. ConvertBack turns a checked button back into the
 * matching MarkersColor value. Both directions use the same parameter strings, so a new color
 * needs a case in each switch.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class MarkersColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // The bound value is parsed from its string form, so an enum value, its name or a
            // numeric string all work. A null value or an unknown name leaves every button
            // unchecked.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                // Parameters are compared case-sensitively. For example, a bound MarkersColorCyan
                // checks only the "cyan" button, while "Cyan" falls to the default branch.
                switch (parameter.ToString())
                {
                    case "white":
                        if (inputMode == SubVcpFunction.MarkersColorWhite)
                        {
                            ret = true;
                        }
                        break;
                    case "red":
                        if (inputMode == SubVcpFunction.MarkersColorRed)
                        {
                            ret = true;
                        }
                        break;
                    case "green":
                        if (inputMode == SubVcpFunction.MarkersColorGreen)
                        {
                            ret = true;
                        }
                        break;
                    case "blue":
                        if (inputMode == SubVcpFunction.MarkersColorBlue)
                        {
                            ret = true;
                        }
                        break;
                    case "cyan":
                        if (inputMode == SubVcpFunction.MarkersColorCyan)
                        {
                            ret = true;
                        }
                        break;
                    case "magenta":
                        if (inputMode == SubVcpFunction.MarkersColorMagenta)
                        {
                            ret = true;
                        }
                        break;
                    case "yellow":
                        if (inputMode == SubVcpFunction.MarkersColorYellow)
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
            // Binding.DoNothing is returned when nothing below matches: a value that is not a
            // boolean, a null or unknown parameter, or an unchecked button.
            object ret = Binding.DoNothing;
            if (bool.TryParse(System.Convert.ToString(value), out bool isChecked) && parameter != null)
            {
                // Each case tests isChecked itself, so a false value passes through the switch but
                // keeps the Binding.DoNothing result. For example, true with "magenta" gives
                // MarkersColorMagenta, and false with "magenta" gives Binding.DoNothing.
                switch (parameter.ToString())
                {
                    case "white":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorWhite;
                        }
                        break;
                    case "red":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorRed;
                        }
                        break;
                    case "green":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorGreen;
                        }
                        break;
                    case "blue":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorBlue;
                        }
                        break;
                    case "cyan":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorCyan;
                        }
                        break;
                    case "magenta":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorMagenta;
                        }
                        break;
                    case "yellow":
                        if (isChecked)
                        {
                            ret = SubVcpFunction.MarkersColorYellow;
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
