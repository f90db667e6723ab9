/*
 * Re-formats numeric text with FormatString for display and parses it back to a double, both with
 * the invariant culture so the decimal separator is a dot.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class StringToDoubleConverter : IValueConverter
    {
        public String FormatString { get; set; } = "F0";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string stringValue = value as string;

            if (stringValue != null && Double.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out double result))
            {
                // With the default "F0", "3.7" shows as "4". NumberStyles.Any also accepts grouped
                // text such as "1,234.5".
                return result.ToString(FormatString, CultureInfo.InvariantCulture);
            }

            return value; // 无法解析时，保持原始值
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string stringValue = value as string;

            if (stringValue != null && Double.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out double result))
            {
                return result;
            }

            return 0.0; // 无法解析时，返回 0.0 或适当的默认值
        }
    }
}
