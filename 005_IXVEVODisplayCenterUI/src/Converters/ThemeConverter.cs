/*
 * Maps an integer theme value to two radio buttons, Dark for 1 and Light for 2, and back again. A
 * checked button returns its number, and every other case returns -1.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class ThemeConverter : IValueConverter
    {
        /// <summary>
        /// Convert from theme value to the checked state of the corresponding radio button.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bResult = false;
            int SelectedItem;

            // The value's text must parse as an integer in the current culture; a null value or a
            // null parameter leaves both buttons unchecked.
            if (Int32.TryParse(System.Convert.ToString(value), out SelectedItem) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    // Trace: value 1 checks the "Dark" button and value 2 checks "Light", while 0,
                    // 3 or any other number checks neither. Parameters are case-sensitive.
                    case "Dark":
                        {
                            if (SelectedItem == 1)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "Light":
                        {
                            if (SelectedItem == 2)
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
        /// Convert from the checked state of a radio button to the corresponding theme value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // -1 is the result for an unchecked button, text that is not a Boolean, or a null or
            // unknown parameter, and it lies outside the 1 and 2 used for the themes.
            var Theme = -1;
            bool ButtonSelected;

            if (Boolean.TryParse(System.Convert.ToString(value), out ButtonSelected) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "Dark":
                        {
                            if (ButtonSelected)
                            {
                                Theme = 1;
                            }

                            break;
                        }
                    case "Light":
                        {
                            if (ButtonSelected)
                            {
                                // These numbers must stay equal to those in Convert; otherwise the
                                // value written back would not check the same button when
                                // converted again.
                                Theme = 2;
                            }

                            break;
                        }
                }
            }

            return Theme;
        }
    }
}
