/*
 * Decides whether each DisplayPort mode option appears. The parameter names the option ("DP11",
 * "DP12", "DP14", "DP20", "DP21" or "DPAuto"), and the element is visible only when the bound
 * ObservableCollection<SubVcpFunction> of supported modes contains the matching value. Any other
 * input collapses it.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    class DisplayPortModeEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility ret = Visibility.Collapsed;
            // The list is cast with `as`, so a null value or a collection of another type yields
            // null and the option stays collapsed.
            var conferenceModeList = value as ObservableCollection<SubVcpFunction>;
            if (conferenceModeList != null && parameter != null)
            {
                // Cases are compared case-sensitively. For example, parameter "DP14" with a list
                // holding DisplayPortModeDP14 gives Visible, while "dp14" gives Collapsed.
                switch (parameter.ToString())
                {
                    case "DP11":
                        if (conferenceModeList.Contains(SubVcpFunction.DisplayPortModeDP11))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "DP12":
                        if (conferenceModeList.Contains(SubVcpFunction.DisplayPortModeDP12))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "DP14":
                        if (conferenceModeList.Contains(SubVcpFunction.DisplayPortModeDP14))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "DP20":
                        if (conferenceModeList.Contains(SubVcpFunction.DisplayPortModeDP20))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "DP21":
                        if (conferenceModeList.Contains(SubVcpFunction.DisplayPortModeDP21))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "DPAuto":
                        if (conferenceModeList.Contains(SubVcpFunction.DisplayPortModeAuto))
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
            // Back-conversion ignores the incoming value and returns the parameter string as it
            // is, for example "DPAuto".
            return parameter;
        }
    }
}
