/*
 * Shows the screen-layout options for a display and manages one help tooltip on its help button.
 * The constructor makes the injected view model the data context, then asks it to initialize and
 * start OSD syncing. Message subscription is requested separately through SetSubscribeMsg. A click
 * opens the tooltip and LostFocus closes it, while CloseScreenLayoutToolTip lets outside code
 * close it. These handlers share the ApplicationSetter.IsToolTipClicked flag.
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
    /// Interaction logic for ScreenLayout.xaml
    /// </summary>
    public partial class ScreenLayout : UserControl
    {
        private ScreenLayoutViewModel ScreenLayoutViewModelObj { get; set; }

        public ScreenLayout(ScreenLayoutViewModel screenLayoutViewModel)
        {
            // Must run first, because named elements such as ScreenLayoutToolTip are null until
            // the markup is loaded.
            this.InitializeComponent();
            // Assigns ScreenLayoutViewModelObj, which the two view-model calls below dereference,
            // so this call has to come before them.
            this.SetDataContext(screenLayoutViewModel);
            // Hands positioning to the shared helper callback, measured against the
            // PlacementTarget that ShowToolTip sets.
            this.ScreenLayoutToolTip.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            this.ScreenLayoutViewModelObj.InitializeViewModelAsync();
            this.ScreenLayoutViewModelObj.StartOSDSync();
        }

        /// <Summary>
        ///  Set subscribe message
        /// </Summary>
        internal void SetSubscribeMsg()
        {
            // Forwards to the view model assigned in the constructor.
            this.ScreenLayoutViewModelObj.SubscribeMsg();
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {

            // The cast requires a ContentControl sender, and the name check limits the tooltip
            // work to the help button.
            string controlName = ((ContentControl)sender).Name;
            if (controlName == "ScreenLayoutToolTipButton")
            {
                this.ScreenLayoutToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                this.ScreenLayoutToolTip.PlacementTarget = this.ScreenLayoutToolTipButton;
                this.ScreenLayoutToolTip.IsOpen = true;
            }
            // Set on every click, even when the name check fails; HideToolTip and
            // CloseScreenLayoutToolTip clear it in this class.
            ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            string controlName = ((ContentControl)sender).Name;

            // Closes the tooltip on focus loss and clears the shared flag.
            if (controlName == "ScreenLayoutToolTipButton")
            {
                this.ScreenLayoutToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        public void CloseScreenLayoutToolTip()
        {
            // Clears the shared flag only when this tooltip was open, so calling it while the
            // tooltip is closed changes nothing.
            if (this.ScreenLayoutToolTip.IsOpen)
            {
                this.ScreenLayoutToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        /// <Summary>
        /// Setting Data Content
        /// </Summary>
        internal void SetDataContext(ScreenLayoutViewModel screenLayoutViewModel)
        {
            this.ScreenLayoutViewModelObj = screenLayoutViewModel;
            this.DataContext = this.ScreenLayoutViewModelObj;
        }
    }
}
