/*
 * Binds the colour-management panel to its view model, calls its InitializeViewModelAsync and
 * StartOSDSync, and manages three click-opened help bubbles. Shared show and hide handlers pick
 * the bubble by the sender's Name and set or clear ApplicationSetter.IsToolTipClicked.
 * CloseColorManagementToolTip closes whichever bubbles are open on any mouse wheel over the root
 * grid.
 */
using System.Windows;
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using ToolTip = System.Windows.Controls.ToolTip;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for ColorManagement.xaml
    /// </summary>
    public partial class ColorManagement : UserControl
    {
        /// <summary>
        /// SetDataContext assigns this and the DataContext together; setting the property directly
        /// leaves the DataContext unchanged.
        /// </summary>
        public ColorManagementViewModel ColorManagementViewModelObj { get; set; }

        public ColorManagement(ColorManagementViewModel colorManagementViewModel)
        {
            InitializeComponent();
            MacOSToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            HotPlugToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            BlueChannelToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            // This must run before the next two calls: ColorManagementViewModelObj is null until
            // assigned there, and those calls would throw NullReferenceException.
            SetDataContext(colorManagementViewModel);
            ColorManagementViewModelObj.InitializeViewModelAsync();
            ColorManagementViewModelObj.StartOSDSync();
        }
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // Each case opens only the bubble named for the sender; an unlisted button opens
            // nothing, but the flag is still set to true below.
            switch (((ContentControl)sender).Name)
            {
                case "MacOSToolTipButton":
                    MacOSToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    MacOSToolTip.PlacementTarget = (UIElement)MacOSToolTipButton;
                    MacOSToolTip.IsOpen = true;
                    break;
                case "HotPlugToolTipButton":
                    HotPlugToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    HotPlugToolTip.PlacementTarget = (UIElement)HotPlugToolTipButton;
                    HotPlugToolTip.IsOpen = true;
                    break;
                case "BlueChannelToolTipButton":
                    BlueChannelToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    BlueChannelToolTip.PlacementTarget = (UIElement)BlueChannelToolTipButton;
                    BlueChannelToolTip.IsOpen = true;
                    break;
            }

            ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            switch (((ContentControl)sender).Name)
            {
                case "MacOSToolTipButton":
                    MacOSToolTip.IsOpen = false;
                    break;
                case "HotPlugToolTipButton":
                    HotPlugToolTip.IsOpen = false;
                    break;
                case "BlueChannelToolTipButton":
                    BlueChannelToolTip.IsOpen = false;
                    break;
            }
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// close of color management all toll tips.
        /// </summary>
        public void CloseColorManagementToolTip()
        {
            // Each open bubble is closed and clears the flag, and with none open the flag is not
            // touched. For example, if only HotPlugToolTip is open, only it closes and the flag
            // becomes false.
            if (MacOSToolTip.IsOpen)
            {
                MacOSToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (HotPlugToolTip.IsOpen)
            {
                HotPlugToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (BlueChannelToolTip.IsOpen)
            {
                BlueChannelToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }


        }

        /// <summary>
        /// Keeps the property and DataContext in step, so bindings and code-behind refer to the
        /// same view model.
        /// </summary>
        internal void SetDataContext(ColorManagementViewModel colorManagementViewModel)
        {
            ColorManagementViewModelObj = colorManagementViewModel;
            DataContext = ColorManagementViewModelObj;
        }

        private void ColorManagementCard_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The tunnelling preview event reaches the root grid first, so a wheel anywhere over
            // the panel closes open bubbles. The event is not marked handled, so scrolling
            // continues.
            CloseColorManagementToolTip();
        }
    }

}
