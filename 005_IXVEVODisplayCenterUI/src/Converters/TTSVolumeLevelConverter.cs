/*
 * Binds a speech-volume SubVcpFunction value to five radio buttons named by the parameters off,
 * low, medium, high and max. Convert checks the button whose member equals the parsed value.
 * ConvertBack returns the member of a checked button and SubVcpFunction.Undefined in every other
 * case.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class TTSVolumeLevelConverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // False unless the value parses and the parameter names its member.
            bool bResult = false;
            SubVcpFunction SelectedItem;

            // The value's text is parsed as a SubVcpFunction name or number. A null value, other
            // text or a null parameter leaves each button unchecked.
            if (Enum.TryParse(System.Convert.ToString(value), out SelectedItem) && parameter != null)
            {
                // The labels are lowercase and matched case-sensitively, so "Off" or "MAX" match
                // nothing.
                switch (parameter.ToString())
                {
                    case "off":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TTSVolume_OFF)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    // Trace: value SVF_TTSVolume_Low gives true for the "low" button and false for
                    // "off", "medium", "high" and "max".
                    case "low":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TTSVolume_Low)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "medium":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TTSVolume_Medium)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "high":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TTSVolume_High)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    // The five cases use the same strings in both methods, so adding a level needs
                    // a case in each.
                    case "max":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TTSVolume_Max)
                            {
                                bResult = true;
                            }

                            break;
                        }
                }
            }

            return bResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Undefined marks an unchecked button, a value that is not Boolean text, or a null or
            // unknown parameter.
            var TTSVolumeLevel = SubVcpFunction.Undefined;
            bool ButtonSelected;

            // IsChecked arrives as a boxed bool whose text parses case-insensitively. A null,
            // indeterminate state fails to parse and gives Undefined.
            if (Boolean.TryParse(System.Convert.ToString(value), out ButtonSelected) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "off":
                        {
                            if (ButtonSelected)
                            {
                                TTSVolumeLevel = SubVcpFunction.SVF_TTSVolume_OFF;
                            }

                            break;
                        }
                    case "low":
                        {
                            if (ButtonSelected)
                            {
                                // Only the checked button's call supplies a level, so unchecking
                                // the "low" button returns Undefined, not SVF_TTSVolume_Low.
                                TTSVolumeLevel = SubVcpFunction.SVF_TTSVolume_Low;
                            }

                            break;
                        }
                    case "medium":
                        {
                            if (ButtonSelected)
                            {
                                TTSVolumeLevel = SubVcpFunction.SVF_TTSVolume_Medium;
                            }

                            break;
                        }
                    case "high":
                        {
                            if (ButtonSelected)
                            {
                                TTSVolumeLevel = SubVcpFunction.SVF_TTSVolume_High;
                            }

                            break;
                        }
                    case "max":
                        {
                            if (ButtonSelected)
                            {
                                TTSVolumeLevel = SubVcpFunction.SVF_TTSVolume_Max;
                            }

                            break;
                        }
                }
            }

            // The result is a boxed SubVcpFunction, whatever targetType requests.
            return TTSVolumeLevel;
        }

        #endregion
    }
}
