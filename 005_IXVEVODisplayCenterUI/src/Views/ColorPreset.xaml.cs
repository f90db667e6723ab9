/*
 * Binds the colour-preset panel to its view model, calls its InitializeViewModelAsync and
 * StartOSDSync, and wires four click-opened help bubbles. Each bubble has its own show and hide
 * handler pair, hooked to its button's Click and LostFocus. Only the ColorToolTip pair sets and
 * clears ApplicationSetter.IsToolTipClicked. CloseColorToolTip runs on any mouse wheel over the
 * outer panel, closes whichever of the four are open and clears the flag. ResetButtonTooltip
 * receives only the placement callback and is not opened here.
 */
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ToolTip = System.Windows.Controls.ToolTip;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for ColorPreset.xaml
    /// </summary>
    public partial class ColorPreset : UserControl
    {
        /// <summary>
        /// Holds the view model passed to the constructor; it is assigned once and also serves as
        /// the DataContext.
        /// </summary>
        private ColorPresetViewModel colorViewModel;

        public ColorPreset(ColorPresetViewModel colorPresetViewModel)
        {
            InitializeComponent();
            colorViewModel = colorPresetViewModel;
            // The view model becomes the DataContext before InitializeViewModelAsync and
            // StartOSDSync run, so bindings already point at it when those calls start.
            DataContext = colorViewModel;
            // Bind tooltips positioning
            ResetButtonTooltip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            ColorToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            TraditionalToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            CalibratedToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            BlueLightToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            colorViewModel.InitializeViewModelAsync();
            colorViewModel.StartOSDSync();
        }

        /// <summary>
        /// close of color preset all toll tips.
        /// </summary>
        public void CloseColorToolTip()
        {
            // Each check closes one open bubble and clears the flag, and with none open the flag
            // keeps its value. For example, a Traditional bubble opened by click never set the
            // flag, yet closing it here sets the flag to false.
            if (ColorToolTip.IsOpen)
            {
                ColorToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (TraditionalToolTip.IsOpen)
            {
                TraditionalToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (CalibratedToolTip.IsOpen)
            {
                CalibratedToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (BlueLightToolTip.IsOpen)
            {
                BlueLightToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        /// <summary>
        /// Show ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // Style and target are applied before IsOpen so the bubble opens styled from
            // ToolTipStyle and placed against its own button.
            ColorToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            ColorToolTip.PlacementTarget = (UIElement)ColorToolTipButton;
            ColorToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Hide ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            // Only ColorToolTip closes here, but the flag is cleared even if another bubble stays
            // open. For example, clicking Calibrated after Color moves focus, runs this, and
            // leaves Calibrated open with the flag false.
            ColorToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Show Traditional ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void ShowTraditionalToolTip(object sender, RoutedEventArgs e)
        {
            // Unlike ShowToolTip, this handler and the Calibrated and BlueLight ones leave
            // ApplicationSetter.IsToolTipClicked unchanged.
            TraditionalToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            TraditionalToolTip.PlacementTarget = (UIElement)TraditionalToolTipButton;
            TraditionalToolTip.IsOpen = true;
        }

        /// <summary>
        /// Hide Traditional ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void HideTraditionalTooltip(object sender, RoutedEventArgs e)
        {
            // Closing on lost focus likewise leaves the flag as it was.
            TraditionalToolTip.IsOpen = false;
        }

        /// <summary>
        /// Show Calibrated ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void ShowCalibratedTooltip(object sender, RoutedEventArgs e)
        {
            CalibratedToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            CalibratedToolTip.PlacementTarget = (UIElement)CalibratedToolTipButton;
            CalibratedToolTip.IsOpen = true;
        }

        /// <summary>
        /// Hide Calibrated ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void HideCalibratedToolTip(object sender, RoutedEventArgs e)
        {
            CalibratedToolTip.IsOpen = false;
        }

        /// <summary>
        /// Show BlueLight ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void ShowBlueLightToolTip(object sender, RoutedEventArgs e)
        {
            BlueLightToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            BlueLightToolTip.PlacementTarget = (UIElement)BlueLightToolTipButton;
            BlueLightToolTip.IsOpen = true;
        }

        /// <summary>
        /// Hide BlueLight ToolTip
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event ars</param>
        private void HideBlueLightToolTip(object sender, RoutedEventArgs e)
        {
            BlueLightToolTip.IsOpen = false;
        }

        private void StackPanel_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // PreviewMouseWheel tunnels, so the outer StackPanel sees the wheel before any child
            // does. The event is not marked handled, so scrolling continues after the bubbles
            // close.
            CloseColorToolTip();
        }
    }
}
