/*
 * Presents the dual-input layout choices and a PiP-size help tooltip on its help button. The
 * code-behind handles only that tooltip. A click opens it, styled and placed against the button.
 * Losing focus closes it and clears the shared ApplicationSetter.IsToolTipClicked flag.
 * CloseScreenLayoutDualInputToolTip lets outside code close it.
 */
namespace IXVEVO.DisplayCenter.UI.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using IXVEVO.DisplayCenter.Common;
    using IXVEVO.DisplayCenter.UI.Helpers;
    using IXVEVO.DisplayCenter.UI.ViewModels;
    using Microsoft.Extensions.DependencyInjection;

    /// <summary>
    /// Interaction logic for ScreenLayoutDualInput.xaml
    /// </summary>
    public partial class ScreenLayoutDualInput : UserControl
    {
        public ScreenLayoutDualInput()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because PIPSizeTool is null before the markup loads;
            // positioning goes to the shared helper.
            this.PIPSizeTool.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            string controlName = ((ContentControl)sender).Name;
            // Only the help button opens the tooltip, and the click does not set IsToolTipClicked
            // here.
            if (controlName == "PIPSizeToolTipButton")
            {
                // The style is resolved dynamically by key, so it follows later changes to the
                // ToolTipStyle resource.
                this.PIPSizeTool.SetResourceReference(StyleProperty, "ToolTipStyle");
                this.PIPSizeTool.PlacementTarget = this.PIPSizeToolTipButton;
                this.PIPSizeTool.IsOpen = true;
            }
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            string controlName = ((ContentControl)sender).Name;

            if (controlName == "PIPSizeToolTipButton")
            {
                this.PIPSizeTool.IsOpen = false;
            }
            // Cleared on every focus loss, whatever the sender's name.
            ApplicationSetter.IsToolTipClicked = false;
        }

        public void CloseScreenLayoutDualInputToolTip()
        {
            // Does nothing when the tooltip is already closed, leaving the shared flag untouched.
            if (this.PIPSizeTool.IsOpen)
            {
                this.PIPSizeTool.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void LayoutMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as ScreenLayoutViewModel)?.MouseEnterCommand?.Execute(((FrameworkElement)sender).Name);
        }

        private void LayoutMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as ScreenLayoutViewModel)?.MouseLeaveCommand?.Execute(((FrameworkElement)sender).Name);
        }
    }

}
