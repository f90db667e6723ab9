/*
 * Code-behind for an audio settings card with eight info buttons, each paired with its own
 * ToolTip. A tooltip opens when its button is clicked, not on hover, and closes when that button
 * loses focus. Each open or close also writes the shared ApplicationSetter.IsToolTipClicked flag,
 * and the public CloseAudioToolTip lets other code close whatever is open. The constructor binds
 * the view model, gives every tooltip the same placement callback, then calls the view model's
 * initialize and sync methods.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for AudioControl.xaml
    /// </summary>
    public partial class AudioControl : UserControl
    {
        #region Private Variables

        private readonly AudioControlViewModel _audioViewModel;

        #endregion Private Variables

        #region Constructor

        public AudioControl(AudioControlViewModel audioViewModel)
        {
            // DataContext is set before the view model calls, so bindings attach to the same
            // instance those calls act on.
            InitializeComponent();
            _audioViewModel = audioViewModel;
            this.DataContext = _audioViewModel;
            SetCustomPopupPlacementCallBack();
            _audioViewModel.InitializeViewModelAsync();
            _audioViewModel.StartOSDSync();
        }

        #endregion Constructor

        #region Private Methos

        /// <summary>
        /// Set popup directional method
        /// </summary>
        private void SetCustomPopupPlacementCallBack()
        {
            // All eight tooltips share one positioning callback; WPF consults it when a tooltip's
            // Placement is Custom.
            AudioToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            MediaPresetToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            CustomAudioToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            BasicAudioToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            NoiseToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            AINoiseToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            DTSToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            MicrophoneToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
        }

        /// <summary>
        /// Show Tooltip
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Argument</param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // Wired in XAML only to the eight info buttons. The button's Name picks which tooltip
            // to open.
            string? currentView = ((ContentControl)sender).Name;

            switch (currentView)
            {
                case "AudioToolTipButton":
                    // SetResourceReference resolves "ToolTipStyle" dynamically, so a later change
                    // to that resource restyles the tooltip.
                    AudioToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    // Anchors the popup to its own button, which the placement callback then uses
                    // as the target.
                    AudioToolTip.PlacementTarget = AudioToolTipButton;
                    // Setting IsOpen shows the tooltip at once on click, with no hover delay.
                    AudioToolTip.IsOpen = true;
                    break;

                case "MediaPresetToolTipButton":
                    MediaPresetToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    MediaPresetToolTip.PlacementTarget = MediaPresetToolTipButton;
                    MediaPresetToolTip.IsOpen = true;
                    break;

                case "BasicAudioToolTipButton":
                    BasicAudioToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    BasicAudioToolTip.PlacementTarget = BasicAudioToolTipButton;
                    BasicAudioToolTip.IsOpen = true;
                    break;

                case "CustomAudioToolTipButton":
                    CustomAudioToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    CustomAudioToolTip.PlacementTarget = CustomAudioToolTipButton;
                    CustomAudioToolTip.IsOpen = true;
                    break;

                case "NoiseToolTipButton":
                    NoiseToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    NoiseToolTip.PlacementTarget = NoiseToolTipButton;
                    NoiseToolTip.IsOpen = true;
                    break;

                case "AINoiseToolTipButton":
                    AINoiseToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    AINoiseToolTip.PlacementTarget = AINoiseToolTipButton;
                    AINoiseToolTip.IsOpen = true;
                    break;

                case "DTSToolTipButton":
                    DTSToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    DTSToolTip.PlacementTarget = DTSToolTipButton;
                    DTSToolTip.IsOpen = true;
                    break;

                // This button's name does not follow the same pattern as its tooltip's name, so
                // the two must be kept paired by hand.
                case "MicrophonemodeToolTipButton":
                    MicrophoneToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    MicrophoneToolTip.PlacementTarget = MicrophonemodeToolTipButton;
                    MicrophoneToolTip.IsOpen = true;
                    break;
            }
            // Set after the switch, even when no case matched.
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Hide Tooltip
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            // Runs on LostFocus. Example: clicking button B while A's tooltip is open moves focus
            // first, so A closes and clears the flag, then B's Click opens B and sets the flag
            // again.
            string? currentView = ((ContentControl)sender).Name;

            switch (currentView)
            {
                case "AudioToolTipButton":
                AudioToolTip.IsOpen = false;
                    break;

                case "MediaPresetToolTipButton":
                    MediaPresetToolTip.IsOpen = false;
                    break;

                case "BasicAudioToolTipButton":
                    BasicAudioToolTip.IsOpen = false;
                    break;

                case "CustomAudioToolTipButton":
                    CustomAudioToolTip.IsOpen = false;
                    break;

                case "NoiseToolTipButton":
                    NoiseToolTip.IsOpen = false;
                    break;

                case "AINoiseToolTipButton":
                    AINoiseToolTip.IsOpen = false;
                    break;

                case "DTSToolTipButton":
                    DTSToolTip.IsOpen = false;
                    break;

                case "MicrophonemodeToolTipButton":
                    MicrophoneToolTip.IsOpen = false;
                    break;
            }
            // Cleared every time, whichever tooltip was closed.
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// To close each tooltip
        /// </summary>
        public void CloseAudioToolTip()
        {
            // Each check is independent, so every open tooltip closes. The flag is cleared only if
            // at least one tooltip was open; if none were, it is left unchanged.
            if (AudioToolTip.IsOpen)
            {
                AudioToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (MediaPresetToolTip.IsOpen)
            {
                MediaPresetToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (BasicAudioToolTip.IsOpen)
            {
                BasicAudioToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (CustomAudioToolTip.IsOpen)
            {
                CustomAudioToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (NoiseToolTip.IsOpen)
            {
                NoiseToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (AINoiseToolTip.IsOpen)
            {
                AINoiseToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (DTSToolTip.IsOpen)
            {
                DTSToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (MicrophoneToolTip.IsOpen)
            {
                MicrophoneToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        #endregion Private Methos
    }
}
