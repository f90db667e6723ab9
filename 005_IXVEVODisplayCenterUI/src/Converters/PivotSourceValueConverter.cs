/*
 * Maps a rotation index to and from the checked state of four radio buttons whose parameters are
 * pivot0, pivot90, pivot180 and pivot270. The index runs 0 to 3 in that order, so the binding
 * deals in positions, not degrees. ConvertBack gives -1 when the call selects no rotation.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class PivotSourceValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bResult = false;
            int sourceValue;

            // Int32.TryParse reads the value's text with the current culture. A null value, a
            // non-integer such as "1.5", or a null parameter leaves the button unchecked.
            if (Int32.TryParse(System.Convert.ToString(value), out sourceValue) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "pivot0":
                        {
                            if (sourceValue == 0)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pivot90":
                        {
                            // Trace: value 1 with parameter "pivot90" returns true, while value 1
                            // with "pivot0" or "pivot180" returns false. Values outside 0 to 3
                            // check no button.
                            if (sourceValue == 1)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pivot180":
                        {
                            if (sourceValue == 2)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pivot270":
                        {
                            if (sourceValue == 3)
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
        /// Convert from radio button index to corresponding SDK value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // -1 lies outside the 0 to 3 range and marks an unchecked button, an unparsable value
            // or an unknown parameter.
            var pivot = -1;
            bool buttonSelected;

            // Works on the IsChecked text, where "True" or "False" in any case parse and a null
            // state does not.
            if (Boolean.TryParse(System.Convert.ToString(value), out buttonSelected) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "pivot0":
                        {
                            if (buttonSelected)
                            {
                                pivot = 0;
                            }

                            break;
                        }
                    case "pivot90":
                        {
                            if (buttonSelected)
                            {
                                pivot = 1;
                            }

                            break;
                        }
                    case "pivot180":
                        {
                            if (buttonSelected)
                            {
                                pivot = 2;
                            }

                            break;
                        }
                    case "pivot270":
                        {
                            if (buttonSelected)
                            {
                                // pivot270 gives 3, the last index; adding a rotation means a new
                                // case here and in Convert with the next index.
                                pivot = 3;
                            }

                            break;
                        }
                }
            }

            return pivot;
        }
    }
}
