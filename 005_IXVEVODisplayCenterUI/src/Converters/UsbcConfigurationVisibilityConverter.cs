/*
 * Decides which USB-C configuration radio buttons appear. The bound value is the list of supported
 * SubVcpFunction members, and a button is Visible only when the member its parameter names is in
 * that list, otherwise Collapsed. The fifteen parameter strings match
 * UsbcConfigurationValueConverter, so one parameter per button drives both its visibility and its
 * checked state. ConvertBack hands back the parameter itself rather than a member.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class UsbcConfigurationVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Collapsed by default, so an unsupported option, an unknown parameter or a missing
            // list hides the button.
            Visibility visibility = Visibility.Collapsed;
            // Only an ObservableCollection<SubVcpFunction> or a subclass passes the as-cast. Any
            // other list type, even one holding the same members, yields null and hides the
            // button.
            ObservableCollection<SubVcpFunction> collection = value as ObservableCollection<SubVcpFunction>;

            // Both checks guard the switch, because parameter.ToString and Contains cannot run on
            // null.
            if (collection != null && parameter != null)
            {
                // Ordinal, case-sensitive match on the whole parameter text.
                switch (parameter.ToString())
                {
                    // Trace: with the list { SVF_TypeC_AUTO, SVF_Hybrid_3840x2160_60Hz_USB20 },
                    // the "USB3840216060HzUSB20" and "USBCAUTO" buttons are Visible, and a button
                    // with "USBCVIDEOUSB30" is Collapsed.
                    case "USB3840216060HzUSB20":
                        {
                            // Contains uses enum equality, so duplicates in the list change
                            // nothing. The result is computed when the binding updates, and adding
                            // to or removing from the same collection instance does not by itself
                            // re-run it.
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_3840x2160_60Hz_USB20))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB2560144060HzUSB20":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_2560x1440_60Hz_USB20))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB34401440100HzUSB20":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_3440x1440_100Hz_USB20))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }

                    case "USB1920120060HzUSB20":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_1920x1200_60Hz_USB20))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USBCVIDEOUSB20":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_TypeC_VIDEO_USB20))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    // The parameter text and the member name differ in form here, as in the value
                    // converter, and both files must keep the same pairing.
                    case "USB5120216060HzUSB20":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_5K20_60Hz_USB20))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB3840216030HzUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_3840x2160_30Hz_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB2560144060HzUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_2560x1440_60Hz_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB3440144060HzUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_3440x1440_60Hz_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }

                    case "USB1920120060HzUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_1920x1200_60Hz_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USBCVIDEOUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_TypeC_VIDEO_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB5120216060HzUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_5K20_60Hz_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USB3840216060HzUSB30":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_Hybrid_3840x2160_60Hz_USB30))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    case "USBCVIDEOUSB32":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_TypeC_VIDEO_USB32))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                    // USBCAUTO is the last case, and a parameter with no case stays Collapsed.
                    case "USBCAUTO":
                        {
                            if (collection.Contains(SubVcpFunction.SVF_TypeC_AUTO))
                            {
                                visibility = Visibility.Visible;
                            }
                            break;
                        }
                }

            }

            // Returned as a Visibility value, and targetType is not consulted.
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Gives back the ConverterParameter unchanged, whatever the value;
            // PowerModeVisibilityConverter instead returns a SubVcpFunction member.
            return parameter;
        }
    }
}
