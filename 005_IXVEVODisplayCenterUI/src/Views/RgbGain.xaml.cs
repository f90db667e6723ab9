/*
 * Hosts red, green and blue gain sliders plus a second "downstream" set of three, and manages
 * three help tips around them. The constructor binds the given view model, attaches placement
 * callbacks, then starts the view model's loading and OSD sync. The two click tips open on their
 * button's Click and close on LostFocus. The reset tip follows mouse hover, and a wheel scroll
 * anywhere on the card closes both click tips. Every open and close also writes the shared
 * ApplicationSetter.IsToolTipClicked flag: true on open, false on close.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class RgbGain : UserControl
    {
        public RgbGainViewModel RgbGainViewModelObj { get; set; }

        public RgbGain(RgbGainViewModel ViewModel)
        {
            InitializeComponent();
            RgbGainViewModelObj = ViewModel;
            DataContext = RgbGainViewModelObj;
            RGBGainToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            DownstreamRGBToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            ResetToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionHoverToolTip;
            // Both calls run after DataContext is set; InitializeViewModelAsync is called without
            // awaiting, so the constructor can return before it completes.
            RgbGainViewModelObj.InitializeViewModelAsync();
            RgbGainViewModelObj.StartOSDSync();
        }

        /// <summary>
        /// Swaps only the view model reference and DataContext; it does not repeat the
        /// constructor's InitializeViewModelAsync or StartOSDSync calls.
        /// </summary>
        internal void SetDataContext(RgbGainViewModel rgbGainViewModel)
        {
            RgbGainViewModelObj = rgbGainViewModel;
            DataContext = RgbGainViewModelObj;
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // The style is attached as a dynamic resource reference on every open, so ToolTipStyle
            // is resolved from the element's resources each time the tip is shown.
            RGBGainToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            RGBGainToolTip.PlacementTarget = RGBGainToolTipButton;
            RGBGainToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            RGBGainToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        private void DRGBShowToolTip(object sender, RoutedEventArgs e)
        {
            DownstreamRGBToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            DownstreamRGBToolTip.PlacementTarget = DownstreamRGBToolTipButton;
            DownstreamRGBToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void DRGBHideToolTip(object sender, RoutedEventArgs e)
        {
            DownstreamRGBToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Closes whichever click tip is open and clears the flag; if neither is open the flag is
        /// left unchanged. The hover-driven reset tip is not touched here.
        /// </summary>
        public void CloseRGBGainToolTip()
        {
            if (RGBGainToolTip.IsOpen)
            {
                RGBGainToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (DownstreamRGBToolTip.IsOpen)
            {
                DownstreamRGBToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void RGBResetButton_MouseEnter(object sender, MouseEventArgs e)
        {
            ResetToolTip.PlacementTarget = RGBResetButton;
            ResetToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void RGBResetButton_MouseLeave(object sender, MouseEventArgs e)
        {
            ResetToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        private void RGBCard_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseRGBGainToolTip();
        }

        private void SliderDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            RgbGainViewModelObj.SliderMouseButtonDown?.Execute(null);
        }

        private void SliderDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            RgbGainViewModelObj.SliderMouseButtonUP?.Execute(null);
        }
    }
}
