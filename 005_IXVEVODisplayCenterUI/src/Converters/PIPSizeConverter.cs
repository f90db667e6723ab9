/*
 * Drives a group of radio buttons for the layout setting. Each button binds the same
 * SubVcpFunction value and passes its own lowercase ConverterParameter, and Convert reports
 * whether that value is the member the parameter names. ConvertBack works the other way: it turns
 * a button's checked state into the member for its parameter, or SubVcpFunction.None, which the
 * layout setter ignores, when the button is not checked. Both methods share the thirteen
 * parameter strings in their switch statements, so a new option needs a matching case in each.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class PIPSizeConverter : IValueConverter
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
            // Starts false, so any value or parameter the switch does not handle leaves the button
            // unchecked.
            bool bResult = false;
            // Holds the parsed enum, which is compared only after TryParse has succeeded.
            SubVcpFunction SelectedItem;

            // The value is turned into text and parsed back. A boxed SubVcpFunction gives its
            // member name, so PBP parses to PBP, and a numeric string also parses because
            // Enum.TryParse accepts numbers. A null value, text that is neither a name nor a
            // number, or a null parameter all skip the switch and return false.
            if (Enum.TryParse(System.Convert.ToString(value), out SelectedItem) && parameter != null)
            {
                // The switch on the parameter text is ordinal and case-sensitive, so "Off" or
                // "PDB" match no case and the button stays unchecked.
                switch (parameter.ToString())
                {
                    // Trace: with value Enable and parameter "off" the result is true, while the
                    // same value bound to a button with parameter "pdb" returns false, which is
                    // how the other buttons of the group show as unchecked.
                    case "off":
                        {
                            if (SelectedItem == SubVcpFunction.Enable)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "virtualdualdisplay":
                        {
                            if (SelectedItem == SubVcpFunction.VDD)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    // vmd3_1 maps to VMD3_1 and vmd1_3 to VMD1_3, and pbp1_3 and pbp3_1 below
                    // (PBPPtoP and PBPPtoL) pair up the same way, so swapping the strings in markup swaps the
                    // options.
                    case "vmd3_1":
                        {
                            if (SelectedItem == SubVcpFunction.VMD3_1)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "vmd1_3":
                        {
                            if (SelectedItem == SubVcpFunction.VMD1_3)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pdb":
                        {
                            if (SelectedItem == SubVcpFunction.PBP)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pbp1_3":
                        {
                            if (SelectedItem == SubVcpFunction.PBPPtoP)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pbp3_1":
                        {
                            if (SelectedItem == SubVcpFunction.PBPPtoL)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pipbottomright":
                        {
                            if (SelectedItem == SubVcpFunction.PIP_BR)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "pipbottomleft":
                        {
                            if (SelectedItem == SubVcpFunction.PIP_BL)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "piptopleft":
                        {
                            if (SelectedItem == SubVcpFunction.PIP_TL)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "piptopright":
                        {
                            if (SelectedItem == SubVcpFunction.PIP_TR)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    // "vmd" and "vmd2" are separate cases with separate members, and neither
                    // matches "vmd3_1" or "vmd1_3", because a case label must equal the whole
                    // parameter text.
                    case "vmd":
                        {
                            if (SelectedItem == SubVcpFunction.VMD)
                            {
                                bResult = true;
                            }

                            break;
                        }
                    case "vmd2":
                        {
                            if (SelectedItem == SubVcpFunction.VMD2)
                            {
                                bResult = true;
                            }

                            break;
                        }
                }
            }

            // Returned as a boxed bool for IsChecked, so the binding gets a definite true or false
            // rather than null.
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
            // None is the result for an unchecked button, a value that does not parse as a
            // Boolean, a null parameter, or a parameter with no case.
            var PIPSize = SubVcpFunction.None;
            bool ButtonSelected;

            // Boolean.TryParse accepts "True" or "False" in any letter case, which is what
            // Convert.ToString gives for a boxed bool. A null IsChecked from a three-state button
            // fails to parse and yields None.
            if (Boolean.TryParse(System.Convert.ToString(value), out ButtonSelected) && parameter != null)
            {
                // Uses the same parameter strings as Convert, so one ConverterParameter serves
                // both directions of a two-way binding.
                switch (parameter.ToString())
                {
                    case "off":
                        {
                            // Only a checked button writes its member; an unchecked button falls
                            // through with None rather than its own member.
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.Enable;
                            }

                            break;
                        }
                    case "virtualdualdisplay":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.VDD;
                            }

                            break;
                        }
                    case "vmd3_1":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.VMD3_1;
                            }

                            break;
                        }
                    case "vmd1_3":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.VMD1_3;
                            }

                            break;
                        }
                    case "pdb":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PBP;
                            }

                            break;
                        }
                    case "pbp1_3":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PBPPtoP;
                            }

                            break;
                        }
                    case "pbp3_1":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PBPPtoL;
                            }

                            break;
                        }
                    case "pipbottomright":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PIP_BR;
                            }

                            break;
                        }
                    case "pipbottomleft":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PIP_BL;
                            }

                            break;
                        }
                    case "piptopleft":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PIP_TL;
                            }

                            break;
                        }
                    case "piptopright":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.PIP_TR;
                            }

                            break;
                        }
                    case "vmd":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.VMD;
                            }

                            break;
                        }
                    case "vmd2":
                        {
                            if (ButtonSelected)
                            {
                                PIPSize = SubVcpFunction.VMD2;
                            }

                            break;
                        }
                }
            }

            // targetType is not consulted, and the result is always a boxed SubVcpFunction.
            return PIPSize;
        }
    }
}
