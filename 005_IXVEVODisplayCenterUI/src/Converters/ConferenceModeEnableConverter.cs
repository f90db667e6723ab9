/*
 * Shows the Zoom or Teams option only when the bound list of supported SubVcpFunction values
 * contains it, with the option chosen by the parameter "zoom" or "teams". Any other parameter, a
 * null parameter, or a value that is not an ObservableCollection<SubVcpFunction> leaves the option
 * collapsed.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class ConferenceModeEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility ret = Visibility.Collapsed;
            var conferenceModeList = value as ObservableCollection<SubVcpFunction>;
            if (conferenceModeList != null && parameter != null)
            {
                // The parameter text is matched case-sensitively, so "Zoom" falls to the default
                // branch and the option stays collapsed.
                switch (parameter.ToString())
                {
                    case "zoom":
                        if (conferenceModeList.Contains(SubVcpFunction.Zoom))
                        {
                            ret = Visibility.Visible;
                        }
                        break;
                    case "teams":
                        if (conferenceModeList.Contains(SubVcpFunction.Teams))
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
            // Conversion is one-way, and any attempt to convert a value back through this
            // converter ends here.
            throw new NotSupportedException();
        }
    }
}
