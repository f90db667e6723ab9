/*
 * A card with a help tooltip and an auto-pivot slider, both bound to the injected view model. The
 * tooltip opens when its button is clicked. It closes when that button loses focus, or when
 * outside code calls the public close method. Each of these paths updates the shared static
 * ApplicationSetter.IsToolTipClicked flag to match.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Pivot Card View/UI
    /// </summary>
    public partial class Pivot : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// member for the PivotViewModel
        /// </summary>
        private readonly PivotViewModel pivotViewModel;

        /// <summary>
        /// The custom placement callback is needed because the XAML declares Placement="Custom" on
        /// the tooltip.
        /// </summary>
        public Pivot(PivotViewModel pivotViewModelInstance)
        {
            InitializeComponent();
            this.pivotViewModel = pivotViewModelInstance;
            this.DataContext = pivotViewModel;
            PivotToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
        }

        /// <summary>
        /// Event to show the tooltip on Pivot Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void ShowToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            // A resource reference looks up "ToolTipStyle" when the tooltip is shown and follows
            // later changes to that resource.
            PivotToolTip.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ToolTipStyle");

            PivotToolTip.PlacementTarget = this.PivotToolTipButton; // Required for positioning
            PivotToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Event to hide the tooltip on Pivot Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void HideToolTip(object sender, System.Windows.RoutedEventArgs e)
        {
            PivotToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Method to close the tooltip
        /// </summary>
        public void ClosePivotToolTip()
        {
           
            // Checks IsOpen first, so the shared flag is cleared only when this card's tooltip was
            // open; a flag set by another card's tooltip is left alone.
            if (this.PivotToolTip.IsOpen)
            {
                this.PivotToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

    }
}
