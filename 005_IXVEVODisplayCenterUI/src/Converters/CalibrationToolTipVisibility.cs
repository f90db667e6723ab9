/*
 * Turns a bool into inverted visibility: true collapses the warning tooltip, and false or any
 * other value shows it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    class CalibrationToolTipVisibility : IValueConverter
    {
        /// <summary>
        /// Converter used to set the visibility of the Other Externel Display Warning ToolTip for Windows 11
        /// Based on the boolean value of the IsExternalDisplayConnected so display the ToolTip Otherwise dont
        /// </summary>
        /// <param name="value">boolean value</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true collapses; null, a string "True" or any non-bool value falls
            // through to Visible.
            if (value is bool && (bool)value)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
            // Invert boolean value before conversion as we need the vice-versa for this toolTip visibility
        }
        /// <summary>
        /// Throws on any call, so bindings using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)

        {
            throw new NotImplementedException();
        }
    }
}
