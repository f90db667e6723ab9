/*
 * Converts a SubVcpFunction video-range value to and from the checked state of four radio buttons:
 * FullRange, LimitedRange, AutoLevel and ContentControlled. Three of these texts differ from those
 * in VideoLevelVisibilityConverter (ForceFullRange, ForceLimitedRange, VideoLevelAuto), so a
 * button needs a separate parameter for each binding. Only ContentControlled is shared.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class VideoLevelControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // False unless the parsed value equals the member named by the parameter.
            bool bResult = false;
            SubVcpFunction SelectedItem;

            // The value's text parses by member name or number; a null value, other text or a null
            // parameter leaves each button unchecked.
            if (Enum.TryParse(System.Convert.ToString(value), out SelectedItem) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    // Trace: value SVF_FULL_RANGE gives true for "FullRange" and false for
                    // "LimitedRange". Parameter matching is case-sensitive.
                    case "FullRange":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_FULL_RANGE)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "LimitedRange":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_LIMITED_RANGE)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    // "AutoLevel" here corresponds to "VideoLevelAuto" in the visibility
                    // converter, and both refer to SVF_Video_Level_Auto.
                    case "AutoLevel":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Video_Level_Auto)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "ContentControlled":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Content_Controlled)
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
            // Binding.DoNothing is returned for an unchecked button, text that is not a Boolean, or
            // a null or unknown parameter.
            object videoLevel = Binding.DoNothing;
            bool ButtonSelected;

            // A null IsChecked fails to parse, so an indeterminate button also yields DoNothing.
            if (Boolean.TryParse(System.Convert.ToString(value), out ButtonSelected) && parameter != null)
            {
                switch (parameter.ToString())
                {
                    case "FullRange":
                        {
                            // Only a checked button supplies its member: "FullRange" checked
                            // returns SVF_FULL_RANGE, and unchecked it returns DoNothing.
                            if (ButtonSelected)
                            {
                                videoLevel = SubVcpFunction.SVF_FULL_RANGE;
                            }

                            break;
                        }
                    case "LimitedRange":
                        {
                            if (ButtonSelected)
                            {
                                videoLevel = SubVcpFunction.SVF_LIMITED_RANGE;
                            }

                            break;
                        }
                    case "AutoLevel":
                        {
                            if (ButtonSelected)
                            {
                                videoLevel = SubVcpFunction.SVF_Video_Level_Auto;
                            }

                            break;
                        }
                    case "ContentControlled":
                        {
                            if (ButtonSelected)
                            {
                                videoLevel = SubVcpFunction.SVF_Content_Controlled;
                            }

                            break;
                        }
                }
            }

            // A level is returned as a boxed SubVcpFunction, and targetType is ignored.
            return videoLevel;
        }
    }
}
