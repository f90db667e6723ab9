/*
 * A card with a single help tooltip. The constructor binds the injected view model and sets custom
 * tooltip placement. It then starts the model's initialization and its on-screen-menu sync without
 * awaiting either. Clicking the help button opens the tooltip and sets the shared
 * ApplicationSetter.IsToolTipClicked flag. Losing focus only closes the tooltip. The public close
 * method and a mouse wheel over the button both close it and clear the flag.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Presence Detection Card View/UI
    /// </summary>
    public partial class PresenceDetection : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// get set for Presence Detection Card View Model
        /// </summary>
        private PresenceDetectionViewModel presenceDetectionViewModelObject { get; set; }

        public PresenceDetection(PresenceDetectionViewModel _presenceDetectionViewModel)
        {
            InitializeComponent();
            this.presenceDetectionViewModelObject = _presenceDetectionViewModel;
            this.PresenceDetectionToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            // Must follow the property assignment above, because SetDataContext reads the
            // property.
            SetDataContext();
            // Not awaited, so the sync on the next line can start before initialization finishes.
            presenceDetectionViewModelObject.InitializeViewModelAsync();
            presenceDetectionViewModelObject.StartOSDSync();
        }

        /// <summary>
        /// Method to show tooltip on Presence Detection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // A resource reference looks up "ToolTipStyle" at show time and tracks later changes
            // to that resource.
            this.PresenceDetectionToolTip.SetResourceReference(System.Windows.FrameworkElement.StyleProperty, "ToolTipStyle");

            this.PresenceDetectionToolTip.PlacementTarget = PresenceDetectionToolTipButton; // Required for positioning
            this.PresenceDetectionToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;  
        }

        /// <summary>
        /// Method to hide tooltip on Presence Detection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">RoutedEventArgs</param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            // Like the close method, this clears ApplicationSetter.IsToolTipClicked when this
            // tooltip was open.
            ClosePresenceDetectionToolTip();
        }

        /// <summary>
        /// Method to close the tooltip
        /// </summary>
        public void ClosePresenceDetectionToolTip()
        {
            // The flag is cleared only when this tooltip was open, so a flag set elsewhere stays
            // as it is.
            if (this.PresenceDetectionToolTip.IsOpen)
            {
                this.PresenceDetectionToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        #region ViewModel Set Data Context

        /// <summary>
        /// Method to set data context
        /// </summary>
        internal void SetDataContext()
        {
            this.DataContext = presenceDetectionViewModelObject;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event on mouse wheel over Presence Detection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">MouseWheelEventArgs</param>
        private void PresenceDetectionToolTipButton_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // This handler is attached to the button alone, not the whole card, so scrolling
            // elsewhere in the card leaves the tooltip open.
            ClosePresenceDetectionToolTip();
        }

        #endregion
    }
}
