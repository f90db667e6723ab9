/*
 * Hands the target a copy of the multi-binding's values array, so all bound values arrive as one
 * object[].
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    class TheftPasswordConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A shallow copy: a new array that holds the same element references.
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
