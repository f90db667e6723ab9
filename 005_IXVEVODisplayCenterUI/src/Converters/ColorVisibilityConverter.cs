/*
 * Shows an element only when the bound collection of Color values contains the Color named by the
 * converter parameter, and collapses it otherwise. Conversion works in one direction only.
 */
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class ColorVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;
            // The `as` cast yields null for a null value or a collection of another type, so the
            // element stays collapsed.
            var colorCollection = value as ObservableCollection<Color>;
            if (null != colorCollection
                && null != parameter
                && Enum.TryParse(parameter.ToString(), out Color color)
                && colorCollection.Contains(color))
            {
                visibility = Visibility.Visible;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
