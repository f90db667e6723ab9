/*
 * Hosts the USB-C configuration panel. The constructor binds the injected view model as the data
 * context, gives the tooltip popup a custom placement callback, and then starts the view model's
 * on-screen-display sync. Two handlers open and close the tooltip and keep the shared
 * ApplicationSetter.IsToolTipClicked flag equal to its open state.
 */
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace IXVEVO.DisplayCenter.UI.Views
{
    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Interaction logic for UsbcConfiguration.xaml
    /// </summary>
    public partial class UsbcConfiguration : UserControl
    {
        private UsbcConfigurationViewModel UsbcConfigurationViewModel;

        public UsbcConfiguration(UsbcConfigurationViewModel usbcConfigurationViewModel)
        {
            InitializeComponent();
            UsbcConfigurationViewModel = usbcConfigurationViewModel;
            DataContext = UsbcConfigurationViewModel;
            USBCConfigTooltip.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(Helpers.ToolTipPositioning.PositionTooltip);
            UsbcConfigurationViewModel.StartOSDSync();
        }

        private void ShowTooltip(object sender, RoutedEventArgs e)
        {
            // The style is attached as a dynamic resource reference each time the tooltip opens,
            // so a later change to ToolTipStyle in the resources is picked up.
            USBCConfigTooltip.SetResourceReference(StyleProperty, "ToolTipStyle");
            USBCConfigTooltip.PlacementTarget = TooltipButton;
            USBCConfigTooltip.IsOpen = true;
            Helpers.ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideTooltip(object sender, RoutedEventArgs e)
        {
            USBCConfigTooltip.IsOpen = false;
            Helpers.ApplicationSetter.IsToolTipClicked = false;
        }
    }
}
