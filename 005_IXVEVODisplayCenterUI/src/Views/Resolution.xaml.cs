/*
 * A card for resolution and response time, each with a help tooltip, plus a preferred-resolution
 * slider declared in XAML. The constructor sets custom placement for both tooltips and binds the
 * injected view model. It then starts the model's initialization and its on-screen-menu sync
 * without awaiting either. The click handler picks a tooltip by the sender's XAML name. Hiding and
 * closing shut both tooltips at once and clear the shared ApplicationSetter.IsToolTipClicked flag.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls.Primitives;
namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for Resolution.xaml
    /// </summary>
    public partial class Resolution : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// The setter is public, but the DataContext is set once in the constructor, so assigning a
        /// new model later does not rebind the card.
        /// </summary>
        public ResolutionViewModel ResolutionViewModelObj { get; set; }

        public Resolution(ResolutionViewModel viewModel)
        {
            InitializeComponent();
            // Both callbacks are needed because the XAML declares Placement="Custom" on each
            // tooltip.
            this.ResolutionToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            this.ResponseTimeToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            ResolutionViewModelObj = viewModel;
            // Set before the model starts, so the bindings are attached before initialization and
            // sync begin.
            this.DataContext = ResolutionViewModelObj;
            ResolutionViewModelObj.InitializeViewModelAsync();    //to initialie local values for Resolution and Response time.
            ResolutionViewModelObj.StartOSDSync();              //to sync on screen OSD and Input Control for Resolution and Response time
        }

        /// <summary>
        /// Method to show tooltip on Resolution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            // Matches by Name; the response-time case string is "ResponseTimeButton", which must
            // match its XAML name exactly, or that tooltip never opens.
            if (sender is System.Windows.Controls.Button btn)
            {
                switch (btn.Name)
                {
                    case "ResolutionToolTipButton":
                        this.ResolutionToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                        this.ResolutionToolTip.PlacementTarget = ResolutionToolTipButton; // Required for positioning
                        this.ResolutionToolTip.IsOpen = true;
                        break;
                    case "ResponseTimeButton":
                        this.ResponseTimeToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
                        this.ResponseTimeToolTip.PlacementTarget = ResponseTimeButton; // Required for positioning
                        this.ResponseTimeToolTip.IsOpen = true;
                        break;
                }
            }
            // Set even when the sender matched no case, because it sits outside the switch.
            ApplicationSetter.IsToolTipClicked = true;  
        }

        /// <summary>
        /// Method to hide tooltip on Resolution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
           
            // Closes both tooltips whichever button lost focus; setting IsOpen to false on a
            // closed tooltip changes nothing.
            this.ResolutionToolTip.IsOpen = false;
            this.ResponseTimeToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Method to close the tooltip
        /// </summary>
        public void CloseResolutionToolTip()
        {

            if (this.ResolutionToolTip.IsOpen)
            {
                this.ResolutionToolTip.IsOpen = false;
            }

            if (this.ResponseTimeToolTip.IsOpen)
            {
                this.ResponseTimeToolTip.IsOpen = false;
            }
            // Cleared even when neither tooltip was open, unlike the guarded clearing in the other
            // cards.
            ApplicationSetter.IsToolTipClicked = false;
        }

        #region Event Handlers

        /// <summary>
        /// Event on mouse wheel over Resolution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">MouseWheelEventArgs</param>
        private void Grid_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // The wheel handler is on the card's root grid, so scrolling anywhere inside the card
            // closes both tooltips; the event is not marked handled, so the scroll still goes
            // through.
            CloseResolutionToolTip();
        }

        #endregion
    }
}
