/*
 * Divides by 2.55 to show a value as a percentage and multiplies by 2.55 to store it.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class TransparencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double percentage;

            if (Double.TryParse(System.Convert.ToString(value), out percentage))
            {
                // Convert.ToInt32 rounds, so 128 shows as 50 (128 / 2.55 = 50.2), while
                // ConvertBack of 50 gives 127.5. Unparsable text yields 0.
                percentage = System.Convert.ToInt32(percentage / 2.55);
            }

            return percentage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double value0;

            if (Double.TryParse(System.Convert.ToString(value), out value0))
            {
                value0 *= 2.55;
            }

            return value0;
        }
    }
}
