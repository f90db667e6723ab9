/*
 * Reports whether the microphone mode named by the parameter, "conference" or "personal", matches
 * the bound SubVcpFunction value (MicrophoneConferenceOn or MicrophonePersonalOn). It also turns a
 * checked state back into that value.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class MicrophoneModeEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            // The value is parsed from its string, so an enum value, its name or a numeric string
            // all work. A null value, an unknown name or a null parameter gives false.
            if (Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction inputMode) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    // Cases are case-sensitive. For example, a bound MicrophonePersonalOn gives
                    // true for "personal" and false for "conference" or "Personal".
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
            // An unchecked button fails this guard and gets the value cast from -1. A non-boolean
            // value or a null or unknown parameter gets the same.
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
