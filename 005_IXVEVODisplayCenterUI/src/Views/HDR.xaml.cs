/*
 * An HDR settings view. Its constructor binds the injected HDRViewModel as DataContext and gives
 * both help tooltips the shared placement callback. It then starts the view model's initialization
 * and OSD sync and returns without awaiting either. The tooltip buttons are told apart by control
 * Name: a click opens the matching tooltip, and losing focus closes it. A mouse wheel over the
 * settings card, or a call to CloseHDRToolTip, closes whichever tooltips are open, and each of
 * these paths updates ApplicationSetter.IsToolTipClicked.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for HDR.xaml
    /// </summary>
    public partial class HDR : UserControl
    {
        private readonly HDRViewModel HDRViewModelObj;

        public HDR(HDRViewModel hDRViewModel)
        {
            InitializeComponent();
            HDRViewModelObj = hDRViewModel;
            DataContext = HDRViewModelObj;
            HDRToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            HDRClippingToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            HDRViewModelObj.InitializeViewModelAsync();
            HDRViewModelObj.StartOSDSync();
        }



        private void ToolTipButton_Click(object sender, RoutedEventArgs e)
        {
            // The case labels must match the buttons' names in XAML. Any other name opens nothing
            // but still sets the shared flag below.
            switch (((Control)sender).Name)
            {
                case "HDRToolTipButton":
                    HDRToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    HDRToolTip.PlacementTarget = HDRToolTipButton;
                    HDRToolTip.IsOpen = true;
                    break;
                case "HDRClippingToolTipButton":
                    HDRClippingToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    HDRClippingToolTip.PlacementTarget = HDRClippingToolTipButton;
                    HDRClippingToolTip.IsOpen = true;
                    break;
            }
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void ToolTipButton_LostFocus(object sender, RoutedEventArgs e)
        {
            switch (((Control)sender).Name)
            {
                case "HDRToolTipButton":
                    HDRToolTip.IsOpen = false;
                    break;
                case "HDRClippingToolTipButton":
                    HDRClippingToolTip.IsOpen = false;
                    break;
            }
            HDRToolTip.IsOpen = false;
            // The flag is cleared whichever of the two buttons lost focus.
            ApplicationSetter.IsToolTipClicked = false;
        }
        public void CloseHDRToolTip()
        {
            // Each tooltip is checked on its own, so either one, both or neither can be open when
            // this is called.
            if (this.HDRToolTip.IsOpen)
            {
                this.HDRToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (this.HDRClippingToolTip.IsOpen)
            {
                this.HDRClippingToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }
        /// <summary>
        /// Points DataContext back at the view model given to the constructor, restoring it if it
        /// has been replaced.
        /// </summary>
        internal void SetDataContext()
        {
            DataContext = HDRViewModelObj;
        }

        private void HDRSettingsCard_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseHDRToolTip();
        }
    }
}
