/*
 * Shows a preset's control only when the monitor's list of supported audio presets contains the
 * matching SubVcpFunction; the ConverterParameter names the preset and anything unmatched stays
 * collapsed.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IXVEVO.DisplayCenter.UI.Converters
{
    public class AudioPresetVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility isVisible = Visibility.Collapsed;
            // The as cast requires an ObservableCollection<SubVcpFunction>; any other collection
            // type, or null, leaves the control collapsed.
            ObservableCollection<SubVcpFunction> presetItems = value as ObservableCollection<SubVcpFunction>;
            if (presetItems != null && parameter != null)
            {
                // These parameter names differ from the ones AudioPresetConverter uses, and there
                // is no case for AudioModeOff, so a "basic" control cannot be shown through this
                // converter.
                switch (parameter.ToString())
                {
                    case "VoiceAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeVoice))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;

                    case "MusicAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeMusic))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;

                    case "MovieAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeMovie))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;

                    case "MediaAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeMedia))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;

                    case "HyperXGamingPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeHyperXGaming))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;

                    case "CustomAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeCustom))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;

                    case "DTSMusicAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeDtsMusic))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;
                    // This parameter name checks AudioModeDtsVideo; the XAML must use this exact
                    // spelling.
                    case "DTXMovieAudioPreset":
                        if (presetItems.Contains(SubVcpFunction.AudioModeDtsVideo))
                        {
                            isVisible = Visibility.Visible;
                        }
                        break;
                }
            }
            // Because the binding hands over the collection itself, items added later do not rerun
            // this conversion unless the bound property raises a change.
            return isVisible;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hands back the parameter string unchanged rather than a collection.
            return parameter;
        }
    }
}
