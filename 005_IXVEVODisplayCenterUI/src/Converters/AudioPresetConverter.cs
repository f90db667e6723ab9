/*
 * Converts between the monitor's current audio mode, a SubVcpFunction, and a per-button bool, with
 * the ConverterParameter string choosing which mode that button stands for. Convert yields true
 * only when the value parses to the mode named by the parameter; ConvertBack yields that mode when
 * the incoming value is true and AudioModeNotSupported otherwise. The parameter "basic" stands for
 * AudioModeOff.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class AudioPresetConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isValueSelected = false;
            // The value is turned into a string and parsed by name; a null value becomes an empty
            // string, the parse fails and the result stays false. A numeric string also parses,
            // even when no member has that number.
            var checkSubVcp = Enum.TryParse(System.Convert.ToString(value), out SubVcpFunction selectedSubVcpFunction);
            if (checkSubVcp && parameter != null)
            {
                // Matching is case-sensitive and exact; a parameter not listed here leaves the
                // result false.
                switch (parameter.ToString())
                {
                    case "music":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeMusic)
                        {
                            isValueSelected = true;
                        }
                        break;

                    case "movie":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeMovie)
                        {
                            isValueSelected = true;
                        }
                        break;

                    case "voice":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeVoice)
                        {
                            isValueSelected = true;
                        }
                        break;

                    case "media":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeMedia)
                        {
                            isValueSelected = true;
                        }
                        break;

                    case "hyperXGaming":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeHyperXGaming)
                        {
                            isValueSelected = true;
                        }
                        break;

                    case "custom":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeCustom)
                        {
                            isValueSelected = true;
                        }
                        break;

                    case "dtsMusic":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeDtsMusic)
                        {
                            isValueSelected = true;
                        }
                        break;
                    case "dtsVideo":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeDtsVideo)
                        {
                            isValueSelected = true;
                        }
                        break;
                    case "basic":
                        if (selectedSubVcpFunction == SubVcpFunction.AudioModeOff)
                        {
                            isValueSelected = true;
                        }
                        break;
                }
            }
            return isValueSelected;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returned whenever the value is not true, cannot be read as a bool, or the parameter
            // is null or unknown.
            var selectedSubVcpFunction = SubVcpFunction.AudioModeNotSupported;
            // bool.TryParse accepts "True" or "False" in any case; for example value true with
            // parameter "dtsVideo" gives AudioModeDtsVideo, while value false with the same
            // parameter gives AudioModeNotSupported.
            var checkSelectPreset = bool.TryParse(System.Convert.ToString(value), out bool isValueSelected);
            if (checkSelectPreset && parameter != null && isValueSelected)
            {
                switch (parameter.ToString())
                {
                    case "music":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeMusic;
                        break;

                    case "movie":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeMovie;
                        break;

                    case "voice":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeVoice;
                        break;

                    case "media":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeMedia;
                        break;

                    case "hyperXGaming":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeHyperXGaming;
                        break;

                    case "custom":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeCustom;
                        break;

                    case "dtsMusic":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeDtsMusic;
                        break;
                    case "dtsVideo":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeDtsVideo;
                        break;
                    // "basic" is the only parameter whose name differs from its mode: it maps to
                    // AudioModeOff, matching Convert.
                    case "basic":
                        selectedSubVcpFunction = SubVcpFunction.AudioModeOff;
                        break;
                }
            }
            return selectedSubVcpFunction;
        }
    }
}
