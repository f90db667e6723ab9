/*
 * A card with two help tooltips, one for performance mode and one for power-saver mode. The
 * constructor binds the injected view model and sets custom tooltip placement. It then starts the
 * model's initialization and its on-screen-menu sync without awaiting either. The show and hide
 * handlers tell the two buttons apart by their XAML names. Every show, hide or close path writes
 * the shared ApplicationSetter.IsToolTipClicked flag. Scrolling the mouse wheel anywhere over the
 * card's grid closes whichever tooltip is open.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for PowerModeControl.xaml
    /// </summary>
    public partial class PowerModeControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Kept so the constructor and the close method can reach the model; the data context is
        /// set from the constructor argument, not from this property.
        /// </summary>
        private PowerModeControlViewModel powerModeControlViewModel { get; set; }

        public PowerModeControl(PowerModeControlViewModel _powerModeControlViewModel)
        {
            InitializeComponent();
            // Takes the model as an argument, so it can run before the property below is assigned.
            SetDataContext(_powerModeControlViewModel);
            this.powerModeControlViewModel = _powerModeControlViewModel;
            this.PerformanceModeToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            this.PowerSaverModeToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            // Not awaited, so StartOSDSync on the next line can begin while initialization is
            // still running.
            this.powerModeControlViewModel.InitializeViewModelAsync();
            powerModeControlViewModel.StartOSDSync();
        }

        /// <summary>
        /// Method to show tooltip on Power mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            // Matches the sender by its Name, so renaming a button in the XAML without changing
            // these case strings leaves its tooltip closed. A sender that is not a button opens
            // nothing.
            if (sender is System.Windows.Controls.Button btn)
            {
                switch (btn.Name)
                {
                    case "PerformanceModeToolTipButton":

                        this.PerformanceModeToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");

                        this.PerformanceModeToolTip.PlacementTarget = PerformanceModeToolTipButton; // Required for positioning
                        this.PerformanceModeToolTip.IsOpen = true;
                        break;
                    case "PowerSaverModeToolTipButton":

                        this.PowerSaverModeToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");

                        this.PowerSaverModeToolTip.PlacementTarget = PowerSaverModeToolTipButton; // Required for positioning
                        this.PowerSaverModeToolTip.IsOpen = true;
                        break;

                }
            }
            // Set even when no case matched, because it sits outside the type check and the
            // switch.
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Method to hide tooltip on Power mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            // The same name matching as ShowToolTip; an unmatched sender still clears the flag
            // below.
            if (sender is System.Windows.Controls.Button btn)
            {
                switch (btn.Name)
                {
                    case "PerformanceModeToolTipButton":
                        this.PerformanceModeToolTip.IsOpen = false;
                        break;
                    case "PowerSaverModeToolTipButton":
                        this.PowerSaverModeToolTip.IsOpen = false;
                        break;

                }
            }
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Method to close the tooltip
        /// </summary>
        public void ClosePowerModeControlcToolTip()
        {
            // The two tooltips are checked separately, so both close if both are open. The flag is
            // cleared only if at least one of them was open.
            if (this.PerformanceModeToolTip.IsOpen)
            {
                this.PerformanceModeToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (this.PowerSaverModeToolTip.IsOpen)
            {
                this.PowerSaverModeToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }
        #region ViewModel Set Data Context

        /// <summary>
        /// Method to set data context for Power mode
        /// </summary>
        internal void SetDataContext(PowerModeControlViewModel powerModeControlViewModel)
        {
            this.DataContext = powerModeControlViewModel;

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event to close the tooltip on mouse wheel over Power mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">MouseWheelEventArgs</param>
        private void Grid_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // PreviewMouseWheel tunnels down before child controls handle the wheel, so scrolling
            // anywhere inside the grid closes the tooltips. The event is not marked handled, so
            // the scroll still goes through.
            ClosePowerModeControlcToolTip();
        }

        #endregion
    }
}
