/*
 * Shows or collapses each power-mode option according to a list of supported SubVcpFunction
 * members. A button's parameter names a mode, and the button is Visible only when that mode's
 * member is in the list. The parameter strings match PowerModeControlConveter, so an option's
 * visibility and checked state can share one text.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class PowerModeVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert if the PowerMode and powerSaverMode is contained in the supportedfeatures, 
        /// the corresponding power mode option will be shown.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Collapsed is the default, so a missing list, a null parameter or an unknown
            // parameter hides the option instead of showing it.
            Visibility visibility = Visibility.Collapsed;
            // The as-cast accepts only an ObservableCollection<SubVcpFunction> or a subclass. A
            // List or array holding the same members gives null, and the option is hidden.
            ObservableCollection<SubVcpFunction> collection = value as ObservableCollection<SubVcpFunction>;

            if (collection != null && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "PerformanceMode":
                        {
                            // Contains compares by enum equality, so duplicate entries change
                            // nothing. Changing the contents of the same collection instance does
                            // not re-run this converter by itself; it runs again when the binding
                            // sees the property change.
                            if(collection.Contains(SubVcpFunction.SVF_PerformanceMode))
                            {
                                visibility = Visibility.Visible;
                            }

                            break;
                        }
                    case "PowerSaverMode":
                        {
                            if(collection.Contains(SubVcpFunction.SVF_PowerSaverMode))
                            {
                                visibility = Visibility.Visible;
                            }

                            break;
                        }
                        
                }
            }

            return visibility;
        }

        /// <summary>
        /// Convert from radio index to sdk value without use.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var subVcp = SubVcpFunction.Undefined;
            bool isShow;

            // isShow is part of the guard, so false, unparsable text or a null parameter all
            // return Undefined without reaching the switch.
            if (Boolean.TryParse(System.Convert.ToString(value), out isShow) && parameter != null && isShow)
            {
                switch (parameter.ToString())
                {
                    case "PerformanceMode":
                        {
                            subVcp = SubVcpFunction.SVF_PerformanceMode;
                            break;
                        }
                    case "PowerSaverMode":
                        {
                            subVcp = SubVcpFunction.SVF_PowerSaverMode;
                            break;
                        }
                        
                }
            }

            return subVcp;
        }
    }
}
