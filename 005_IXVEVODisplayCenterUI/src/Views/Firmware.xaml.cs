/*
 * A firmware status view whose DataContext is the injected FirmwareViewModel. Its help tooltip is
 * placed by ToolTipPositioning.PositionTooltip and opened by ShowToolTip. It is closed by
 * HideToolTip, by a mouse wheel over its button, or from outside through CloseFirmwareToolTip.
 * Each open or close also sets ApplicationSetter.IsToolTipClicked, the shared flag that other
 * views check before closing tooltips.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for Firmware.xaml
    /// </summary>
    public partial class Firmware : UserControl
    {
        public FirmwareViewModel FirmwareViewModelObj { get;set; }
        public Firmware(FirmwareViewModel firmwareViewModelObj)
        {
            InitializeComponent();
            SetDataContext(firmwareViewModelObj);
            FirmwareToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // The style is set as a resource reference, so a later change to the ToolTipStyle
            // resource is picked up while the tooltip is shown.
            FirmwareToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            FirmwareToolTip.PlacementTarget = FirmwareToolTipButton;
            FirmwareToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            FirmwareToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;

        }
        public void CloseFirmwareToolTip()
        {
            // The shared flag is cleared only if this tooltip was open, so a call while it is
            // closed leaves a flag set by another view untouched.
            if (this.FirmwareToolTip.IsOpen)
            {
                this.FirmwareToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }
        /// <summary>
        /// Stores the view model in the public property and in DataContext, so both refer to the
        /// same object.
        /// </summary>
        internal void SetDataContext(FirmwareViewModel firmwareViewModelObj)
        {
            this.FirmwareViewModelObj = firmwareViewModelObj;
            DataContext = firmwareViewModelObj;
        }

        private void FirmwareToolTipButton_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseFirmwareToolTip();
        }
    }
}
