/*
 * Converts between the monitor's black stretch level, a SubVcpFunction, and a bool for each of
 * four toggles, with the ConverterParameter ("off", "low", "medium", "high") naming the level a
 * toggle stands for.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class BlackStretchConverter : IValueConverter
    {
        /// <summary>
        /// Check which blackStretch is active and convert to bool value
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isToggleChecked = false;
            // The value is parsed by name from its string form, so a null value yields an empty
            // string, a failed parse and false; numeric strings parse too.
            var checkSubVcp = Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction selectedSubVcpFunction);
            if (checkSubVcp && parameter != null)
            {
                // Parameter names are matched exactly and case-sensitively; an unknown name leaves
                // the toggle unchecked.
                switch (parameter.ToString())
                {
                    case "off":
                        if (selectedSubVcpFunction == SubVcpFunction.BlackStretchOff)
                        {
                            isToggleChecked = true;
                        }
                        break;

                    case "low":
                        if (selectedSubVcpFunction == SubVcpFunction.BlackStretchLow)
                        {
                            isToggleChecked = true;
                        }
                        break;

                    case "medium":
                        if (selectedSubVcpFunction == SubVcpFunction.BlackStretchMedium)
                        {
                            isToggleChecked = true;
                        }
                        break;

                    case "high":
                        if (selectedSubVcpFunction == SubVcpFunction.BlackStretchHigh)
                        {
                            isToggleChecked = true;
                        }
                        break;
                }
            }
            return isToggleChecked;
        }

        /// <summary>
        /// Convert selected value(bool) and return actual SubVcpFunction to perform DDCCI action
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returned whenever the toggle value is not true or cannot be read, or the parameter
            // is null or unknown; for example value false with parameter "low" gives
            // BlackStretchNotSupported.
            var selectedSubVcpFunction = SubVcpFunction.BlackStretchNotSupported;
            var checkToggle = bool.TryParse(System.Convert.ToString(value), out bool isToggleChecked);
            // Only a checked toggle selects a level; for example value "True" with parameter
            // "medium" gives BlackStretchMedium.
            if (checkToggle && parameter != null && isToggleChecked)
            {
                switch (parameter.ToString())
                {
                    case "off":
                        if (isToggleChecked)
                        {
                            selectedSubVcpFunction = SubVcpFunction.BlackStretchOff;
                        }
                        break;
                    case "low":
                        if (isToggleChecked)
                        {
                            selectedSubVcpFunction = SubVcpFunction.BlackStretchLow;
                        }
                        break;
                    case "medium":
                        if (isToggleChecked)
                        {
                            selectedSubVcpFunction = SubVcpFunction.BlackStretchMedium;
                        }
                        break;
                    case "high":
                        if (isToggleChecked)
                        {
                            selectedSubVcpFunction = SubVcpFunction.BlackStretchHigh;
                        }
                        break;
                }
            }
            return selectedSubVcpFunction;
        }
    }
}
