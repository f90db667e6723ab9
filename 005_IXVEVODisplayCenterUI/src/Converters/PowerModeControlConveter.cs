/*
 * Converts between a SubVcpFunction power-mode value and the checked state of two radio buttons,
 * PowerSaverMode and PerformanceMode. Convert checks a button when the parsed value equals its
 * member. ConvertBack returns the member for a checked button and SubVcpFunction.Undefined
 * otherwise. The parameter strings match those in PowerModeVisibilityConverter, so one button can
 * use the same text for both bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class PowerModeControlConveter : IValueConverter
    {
        /// <summary>
        /// Convert from SDK value to the checked state of the corresponding radio button.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bResult = false;
            SubVcpFunction SelectedItem;

            // The value's text is parsed as a SubVcpFunction, by member name or by number. If
            // parsing fails or the parameter is null, both buttons stay unchecked.
            if (Enum.TryParse(System.Convert.ToString(value), out SelectedItem) && parameter != null)
            {
                // Matching is case-sensitive, so "powersavermode" is not recognized.
                switch (parameter.ToString())
                {
                    case "PowerSaverMode":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_PowerSaverMode)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "PerformanceMode":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_PerformanceMode)
                            {
                                bResult = true;
                            }

                            break;
                        }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Convert from the checked state of a radio button to the corresponding SDK value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Undefined covers an unchecked button, a value that is not Boolean text, and a null
            // or unknown parameter.
            var PIPSize = SubVcpFunction.Undefined;
            bool ButtonSelected;

            if (Boolean.TryParse(System.Convert.ToString(value), out ButtonSelected) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "PowerSaverMode":
                        {
                            // Trace: a checked PerformanceMode button returns SVF_PerformanceMode,
                            // and the same button unchecked returns Undefined.
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.SVF_PowerSaverMode;
                            }

                            break;
                        }
                    case "PerformanceMode":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.SVF_PerformanceMode;
                            }

                            break;
                        }
                }
            }

            // targetType is ignored, and the result is always a boxed SubVcpFunction.
            return PIPSize;
        }
    }
}
