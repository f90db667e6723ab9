/*
 * Ties the microphone mode option buttons "conference" and "personal" to the monitor's setting.
 * Convert is true when the bound SubVcpFunction is MicrophoneConferenceOn or MicrophonePersonalOn,
 * matching the parameter. ConvertBack returns that value for a checked button.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class MicrophoneModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // The value is parsed from its string form, so a null or unparsable value, or a null
            // parameter, leaves the result false.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "conference":
                        if (inputMode == SubVcpFunction.MicrophoneConferenceOn)
                        {
                            ret = true;
                        }
                        break;
                    case "personal":
                        if (inputMode == SubVcpFunction.MicrophonePersonalOn)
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
            SubVcpFunction ret = (SubVcpFunction)(-1);
            // isChecked is part of the guard, so an unchecked button skips the switch and returns
            // the value cast from -1. A non-boolean value or a null or unknown parameter does the
            // same.
            if(bool.TryParse(System.Convert.ToString(value), out bool isChecked) && (parameter != null) && isChecked)
            {
                switch (parameter.ToString())
                {
                    case "conference":
                        ret = SubVcpFunction.MicrophoneConferenceOn;
                        break;
                    case "personal":
                        ret = SubVcpFunction.MicrophonePersonalOn;
                        break;
                    default:
                        break;
                }
            }
            return ret;
        }
    }
}
