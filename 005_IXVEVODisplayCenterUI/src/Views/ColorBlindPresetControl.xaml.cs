/*
 * Opens one help bubble beside its button on click and closes it when that button loses focus. It
 * sets and clears the shared ApplicationSetter.IsToolTipClicked flag at the same time.
 */
using System.Windows;
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.ViewModels;
using Microsoft.Win32;
using IXVEVO.DisplayCenter.UI.Helpers;
using ToolTip = System.Windows.Controls.ToolTip;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for ColorBlindPresetControl.xaml
    /// </summary>
    public partial class ColorBlindPresetControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ColorBlindPresetControl()
        {
            InitializeComponent();
            // Placement of the bubble is handed to the shared ToolTipPositioning.PositionTooltip
            // callback. It can only be set after InitializeComponent has created the named
            // ToolTip.
            ColorPresetToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
        }

        /// <summary>
        /// Show the tooltip
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // Target and style are set before IsOpen, so the popup opens already tied to the
            // button and styled from the ToolTipStyle resource.
            ColorPresetToolTip.PlacementTarget = (UIElement)ColorPresetToolTipButton;
            ColorPresetToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            ColorPresetToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Hide the tooltip
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            ColorPresetToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }
    }
}
