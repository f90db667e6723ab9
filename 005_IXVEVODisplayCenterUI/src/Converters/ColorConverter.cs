/*
 * Compares a Color enum value with the colour named in the ConverterParameter to drive a selection
 * bool, and maps a checked toggle back to that colour, falling back to Color.defaultColor.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    internal class ColorConverter : IValueConverter
    {
        /// <summary>
        /// Converter used to set the Color From Display
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isValueSelected = false;
            // Both sides are parsed from their string forms, so the parameter may be a member name
            // or a number; the result is true only when both parse and are equal.
            bool checkcolorvalue = Enum.TryParse(System.Convert.ToString(value), out Color color);
            if (checkcolorvalue && parameter != null)
            {
                bool checkparameter = Enum.TryParse(parameter.ToString(), out Color ParamColor);
                if (checkparameter && ParamColor == color)
                {
                    isValueSelected = true;
                }

            }
            return isValueSelected;
        }

        /// <summary>
        /// Converter used to set the selected color as parameters
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returned when the toggle is not true or the parameter is null or does not parse as a
            // Color.
            Color Vcp = Color.defaultColor;
            // A failed parse leaves istoggleChecked false, so an unreadable value is treated as
            // unchecked.
            _ = bool.TryParse(System.Convert.ToString(value), out bool istoggleChecked);

            if (istoggleChecked && parameter != null && System.Enum.TryParse(parameter.ToString(), out Color ResultantVcp))
            {
                Vcp = ResultantVcp;
            }

            return Vcp;
        }
    }
}
