/*
 * Controls which input source buttons appear. The parameter names a source ("vga1", "vga2",
 * "dvi1", "dvi2", "dp1", "dp2", "hdmi1", "hdmi2", "usbc1", "usbc2", "usbc1T" or "usbc2T"). The
 * element is Visible only when the bound ObservableCollection<SubVcpFunction> of the monitor's
 * sources contains the matching value. It uses the same parameter strings as
 * InputSourceValueConverter, so one parameter can drive both a button's visibility and its checked
 * state.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class InputSourceEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Collapsed is the default, so an element becomes visible only after a case finds its
            // source in the list.
            Visibility ret = Visibility.Collapsed;
            // The `as` cast gives null for a null value or a collection of another element type,
            // so the source stays collapsed.
            var inputSourcesList = value as ObservableCollection<SubVcpFunction>;
            if (inputSourcesList != null && parameter != null)
            {
                // Matching is exact and case-sensitive, so "HDMI1" or "hdmi 1" hits the default
                // branch and the button stays collapsed.
                switch (parameter.ToString())
                {
                    case "vga1":
                        if (inputSourcesList.Contains(SubVcpFunction.VGA1))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "vga2":
                        if (inputSourcesList.Contains(SubVcpFunction.VGA2))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "dvi1":
                        if (inputSourcesList.Contains(SubVcpFunction.DVI1))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "dvi2":
                        if (inputSourcesList.Contains(SubVcpFunction.DVI2))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "dp1":
                        if (inputSourcesList.Contains(SubVcpFunction.DP1))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "dp2":
                        if (inputSourcesList.Contains(SubVcpFunction.DP2))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "hdmi1":
                        if (inputSourcesList.Contains(SubVcpFunction.HDMI1))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "hdmi2":
                        if (inputSourcesList.Contains(SubVcpFunction.HDMI2))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "usbc1":
                        if (inputSourcesList.Contains(SubVcpFunction.USBC1))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "usbc2":
                        if (inputSourcesList.Contains(SubVcpFunction.USBC2))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    // The "T" suffix selects the Thunderbolt entries. "usbc1T" checks for
                    // Thunderbolt1 while plain "usbc1" checks for USBC1, so a list holding only
                    // Thunderbolt1 shows the "usbc1T" button but not the "usbc1" one.
                    case "usbc1T":
                        if (inputSourcesList.Contains(SubVcpFunction.Thunderbolt1))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "usbc2T":
                        if (inputSourcesList.Contains(SubVcpFunction.Thunderbolt2))
                        {
                            ret = Visibility.Visible;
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
            // Visibility is converted in one direction only, and any attempt to push a value back
            // through this converter fails.
            throw new NotSupportedException();
        }
    }
}
