/*
 * Backs the brightness card, which has two help tooltips: one for brightness and one for the
 * ambient light sensor. The constructor binds the injected view model, gives both tooltips the
 * shared placement callback, and then starts the view model's initialization and OSD sync.
 * ReducedSize toggles the card's minimum height. Both tooltip buttons share the same open and
 * close handlers, which pick the tooltip from the sender's Name. Every open or close also updates
 * ApplicationSetter.IsToolTipClicked.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for Brightness.xaml
    /// </summary>
    public partial class Brightness : UserControl
    {
        /// <summary>
        /// ViewModel instance for Brightness.
        /// </summary>
        public BrightnessViewModel BrightnessViewModelObj { get; set; }

        /// <summary>
        /// DP for Brightness
        /// </summary>
        public static readonly DependencyProperty ReducedSizeProperty =
            DependencyProperty.Register("ReducedSize", typeof(bool), typeof(Brightness),
                new PropertyMetadata(false, ReducedSizeChanged)
            );

        /// <summary>
        /// Updates the card height when ReducedSize changes
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ReducedSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // True gives MinHeight 212 and false gives 250. The callback fires only on a change
            // away from the false default, and any exception raised here is swallowed.
            try
            {
                Brightness user = (Brightness)d;
                user.Card.MinHeight = (bool)e.NewValue ? 212 : 250;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reduced size of the Brightness card
        /// </summary>
        public bool ReducedSize
        {
            get { return (bool)GetValue(ReducedSizeProperty); }
            set { SetValue(ReducedSizeProperty, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Brightness(BrightnessViewModel brightnessViewModel)
        {
            InitializeComponent();
            // SetDataContext fills BrightnessViewModelObj, so it must run before the view model
            // calls at the end of the constructor.
            SetDataContext(brightnessViewModel);

            BrightnessToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            AmbientLightSensorToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);

            BrightnessViewModelObj.InitializeViewModelAsync();
            BrightnessViewModelObj.StartOSDSync();
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // One handler serves both tooltip buttons by matching the sender's Name. The cast
            // throws if the sender is not a ContentControl. An unmatched name opens nothing but
            // still sets the flag to true below.
            switch (((ContentControl)sender).Name)
            {
                case "BrightnessToolTipButton":
                    BrightnessToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    BrightnessToolTip.PlacementTarget = BrightnessToolTipButton;
                    BrightnessToolTip.IsOpen = true;
                    break;
                case "AmbientLightSensorToolTipButton":
                    AmbientLightSensorToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    AmbientLightSensorToolTip.PlacementTarget = AmbientLightSensorToolTipButton;
                    AmbientLightSensorToolTip.IsOpen = true;
                    break;
            }
            ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            // Works like ShowToolTip: only the tooltip matching the sender's name is closed. The
            // flag is cleared in every case, even when the other tooltip is still open.
            switch (((ContentControl)sender).Name)
            {
                case "BrightnessToolTipButton":
                    BrightnessToolTip.IsOpen = false;
                    break;
                case "AmbientLightSensorToolTipButton":
                    AmbientLightSensorToolTip.IsOpen = false;
                    break ;
            }
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Close tooltip
        /// </summary>
        public void CloseBrightnessToolTip()
        {
            // Each tooltip is checked separately, so both close if both are open. The flag is
            // cleared only when at least one of them was open.
            if (BrightnessToolTip.IsOpen)
            {
                BrightnessToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
            if (AmbientLightSensorToolTip.IsOpen)
            {
                AmbientLightSensorToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false ;
            }
        }

        /// <summary>
        /// Set data context
        /// </summary>
        /// <param name="brightnessViewModel"></param>
        internal void SetDataContext(BrightnessViewModel brightnessViewModel)
        {
            BrightnessViewModelObj = brightnessViewModel;
            DataContext = BrightnessViewModelObj;
        }

        private void BrightnessToolTipButton_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Scrolling over the button closes whichever tooltip is open. CloseBrightnessToolTip
            // checks IsOpen itself, so no check is needed here.
            CloseBrightnessToolTip();
        }

        private void SliderDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            BrightnessViewModelObj.SliderMouseButtonDown?.Execute(null);
        }

        private void SliderDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            BrightnessViewModelObj.SliderMouseButtonUp?.Execute(null);
        }
    }
}
