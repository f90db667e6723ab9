/*
 * Shows a video-range option only when its SubVcpFunction member is in the bound list of supported
 * members, and collapses it otherwise. The parameters VideoLevelAuto, ContentControlled,
 * ForceLimitedRange and ForceFullRange each name one member. ConvertBack hands back the parameter,
 * not a member.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class VideoLevelVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert if the video level option is contained in the supportedfeatures, 
        /// the corresponding video level option will be shown.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Collapsed by default, so a missing list, a null parameter or an unknown parameter
            // hides the option.
            Visibility visibility = Visibility.Collapsed;
            // The as-cast accepts only an ObservableCollection<SubVcpFunction> or a subclass;
            // other list types give null and hide the option.
            ObservableCollection<SubVcpFunction> collection = value as ObservableCollection<SubVcpFunction>;

            if (collection != null && parameter != null)
            {
                switch (parameter.ToString())
                {
                    // Trace: for the list { SVF_FULL_RANGE, SVF_LIMITED_RANGE }, the
                    // ForceFullRange and ForceLimitedRange options are Visible, and VideoLevelAuto
                    // is Visible only if SVF_Video_Level_Auto is also listed.
                    case "VideoLevelAuto":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Video_Level_Auto))
                            {
                                visibility = Visibility.Visible;
                            }

                            break;
                        }
                    case "ContentControlled":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Content_Controlled))
                            {
                                visibility = Visibility.Visible;
                            }

                            break;
                        }
                    // The Force prefix appears only in this converter's parameters;
                    // VideoLevelControlConverter names the same members LimitedRange and
                    // FullRange.
                    case "ForceLimitedRange":
                        {
                            // Contains runs when the binding updates, and changing the contents of
                            // the same collection instance does not re-run it by itself.
                            if (collection.Contains(SubVcpFunction.SVF_LIMITED_RANGE))
                            {
                                visibility = Visibility.Visible;
                            }

                            break;
                        }
                    case "ForceFullRange":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_FULL_RANGE))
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
        /// Returns the parameter unchanged.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter;
        }
    }
}
