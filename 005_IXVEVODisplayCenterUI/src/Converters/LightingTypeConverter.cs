/*
 * Checks the option button whose parameter names the bound LightType. Value and parameter are both
 * parsed by name from their strings. Null or unparsable input gives false.
 */
using IXVEVO.DisplayCenter.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    class LightingTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool ret = false;
            if (null != value 
                && null != parameter
                && Enum.TryParse(value.ToString(), out LightType lightType)
                && Enum.TryParse(parameter.ToString(), out LightType lightTypeParam)
                && lightType == lightTypeParam)
            {
                ret = true;
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Back-conversion returns the parameter as it is when checked, and leaves the source alone otherwise.
            if (value is bool isChecked && isChecked)
            {
                return parameter;
            }

            return Binding.DoNothing;
        }
    }
}
