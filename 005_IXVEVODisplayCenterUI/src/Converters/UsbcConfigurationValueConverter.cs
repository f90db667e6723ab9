/*
 * Ties the USB-C configuration setting, a SubVcpFunction value, to a group of radio buttons, one
 * per ConverterParameter. Convert parses the value and checks the button whose parameter maps to
 * it. ConvertBack gives the member for a checked button and SubVcpFunction.Undefined otherwise.
 * The fifteen parameter strings are the same ones UsbcConfigurationVisibilityConverter uses to
 * decide which buttons are shown, so a button can carry one parameter for both bindings. The
 * strings do not follow the enum names mechanically, so each pair has to be kept in step by hand
 * across the three switch statements.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class UsbcConfigurationValueConverter : IValueConverter
    {
        /// <summary>
        /// Convert from SDK value to the checked state of the corresponding radio button.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts false, so a parameter with no case, such as a misspelled one, leaves its
            // button unchecked rather than raising an error.
            bool bResult = false;
            SubVcpFunction SelectedItem;

            // Enum.TryParse reads the value's text as a member name or a number. A null value,
            // unrelated text or a null parameter skips the switch and returns false.
            if (Enum.TryParse(System.Convert.ToString(value), out SelectedItem) && parameter != null)
            {
                // Matching is ordinal and case-sensitive, and each label must equal the whole
                // parameter text.
                switch (parameter.ToString())
                {
                    // Trace: value SVF_Hybrid_3840x2160_60Hz_USB20 checks the button with
                    // parameter "USB3840216060HzUSB20" and returns false for the button with
                    // "USB3840216060HzUSB30".
                    case "USB3840216060HzUSB20":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_3840x2160_60Hz_USB20)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    case "USB2560144060HzUSB20":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_2560x1440_60Hz_USB20)
                            {
                                bResult = true;
                            }
                            break;
                        }
                        
                    // This option's text has no USB30 counterpart with the same digits. The USB30
                    // list holds USB3440144060HzUSB30 instead, so the two lists are not mirror
                    // images.
                    case "USB34401440100HzUSB20":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_3440x1440_100Hz_USB20)
                            {
                                bResult = true;
                            }
                            break;
                        }

                    case "USB1920120060HzUSB20":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_1920x1200_60Hz_USB20)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    case "USBCVIDEOUSB20":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TypeC_VIDEO_USB20)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    // Here the parameter text and the member name SVF_Hybrid_5K20_60Hz_USB20
                    // differ in form, as they do for the USB30 variant below, so the text cannot
                    // be derived from the member name.
                    case "USB5120216060HzUSB20":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_5K20_60Hz_USB20)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    // The USB30 parameters start here and compare against members ending in USB30;
                    // the USB20 parameters above compare against the USB20 members.
                    case "USB3840216030HzUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_3840x2160_30Hz_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    case "USB2560144060HzUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_2560x1440_60Hz_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    case "USB3440144060HzUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_3440x1440_60Hz_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }

                    case "USB1920120060HzUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_1920x1200_60Hz_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    // USBCVIDEOUSB30 maps to SVF_TypeC_VIDEO_USB30; the USB20 and USB32 forms are
                    // separate cases, each matched by its full text.
                    case "USBCVIDEOUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TypeC_VIDEO_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    case "USB5120216060HzUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_5K20_60Hz_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    case "USB3840216060HzUSB30":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_Hybrid_3840x2160_60Hz_USB30)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    // USBCVIDEOUSB32 and USBCAUTO map to members outside the Hybrid group, but
                    // they follow the same checked-state rule.
                    case "USBCVIDEOUSB32":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TypeC_VIDEO_USB32)
                            {
                                bResult = true;
                            }
                            break;
                        }
                    // USBCAUTO is the last case; a parameter added to the markup without a case
                    // here leaves that button unchecked.
                    case "USBCAUTO":
                        {
                            if (SelectedItem == SubVcpFunction.SVF_TypeC_AUTO)
                            {
                                bResult = true;
                            }
                            break;
                        }
                        
                        
                }
            }

            // Returned as a boxed bool for the button's IsChecked, and targetType is ignored.
            return bResult;
        }

        /// <summary>
        /// Convert from the checked state of a radio button to the corresponding SDK value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Undefined marks an unchecked button, text that is not Boolean, or a null or unknown
            // parameter.
            var subVcp = SubVcpFunction.Undefined;
            bool isShow;

            // isShow is tested in the guard, so a false state returns Undefined before the switch,
            // and each case below can assign its member unconditionally.
            if (Boolean.TryParse(System.Convert.ToString(value), out isShow) && parameter != null && isShow)
            {
                switch (parameter.ToString())
                {
                    // Trace: a checked "USB3840216060HzUSB20" button returns
                    // SVF_Hybrid_3840x2160_60Hz_USB20, and the same button unchecked returns
                    // Undefined.
                    case "USB3840216060HzUSB20":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_3840x2160_60Hz_USB20;
                            break;
                        }
                    case "USB2560144060HzUSB20":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_2560x1440_60Hz_USB20;
                            break;
                        }
                    case "USB34401440100HzUSB20":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_3440x1440_100Hz_USB20;
                            break;
                        }
                    case "USB1920120060HzUSB20":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_1920x1200_60Hz_USB20;
                            break;
                        }

                    case "USBCVIDEOUSB20":
                        {
                            subVcp = SubVcpFunction.SVF_TypeC_VIDEO_USB20;
                            break;
                        }
                    case "USB5120216060HzUSB20":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_5K20_60Hz_USB20;
                            break;
                        }
                    case "USB3840216030HzUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_3840x2160_30Hz_USB30;
                            break;
                        }
                    case "USB2560144060HzUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_2560x1440_60Hz_USB30;
                            break;
                        }
                    case "USB3440144060HzUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_3440x1440_60Hz_USB30;
                            break;
                        }
                    case "USB1920120060HzUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_1920x1200_60Hz_USB30;
                            break;
                        }
                    case "USBCVIDEOUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_TypeC_VIDEO_USB30;
                            break;
                        }
                    case "USB5120216060HzUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_5K20_60Hz_USB30;
                            break;
                        }
                    case "USB3840216060HzUSB30":
                        {
                            subVcp = SubVcpFunction.SVF_Hybrid_3840x2160_60Hz_USB30;
                            break;
                        }
                    case "USBCVIDEOUSB32":
                        {
                            subVcp = SubVcpFunction.SVF_TypeC_VIDEO_USB32;
                            break;
                        }
                    // Each parameter in Convert has a case here, so a round trip through a checked
                    // button keeps the member.
                    case "USBCAUTO":
                        {
                            subVcp = SubVcpFunction.SVF_TypeC_AUTO;
                            break;
                        }
                }
            }

            // targetType is not consulted, and the result is always a boxed SubVcpFunction.
            return subVcp;
        }
    }
}
