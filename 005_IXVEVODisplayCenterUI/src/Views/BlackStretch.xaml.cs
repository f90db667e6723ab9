/*
 * Backs the black stretch settings card. The constructor binds the injected view model as
 * DataContext, attaches the shared tooltip placement callback, and then starts the view model's
 * initialization and OSD sync. The ReducedSize dependency property switches the card's minimum
 * height between two fixed values. The help tooltip opens through ShowToolTip and closes through
 * HideToolTip, CloseBlackStretchToolTip, or a mouse-wheel turn over its button. Each open or close
 * copies its state into the shared ApplicationSetter.IsToolTipClicked flag.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for BlackStretch.xaml
    /// </summary>
    public partial class BlackStretch : UserControl
    {
        /// <summary>
        /// ViewModel instance for Black Stretch.
        /// </summary>
        private BlackStretchViewModel BlackStretchViewModelObj
        {
            get;
            set;
        }

        /// <summary>
        /// DP for Black Stretch
        /// </summary>
        public static readonly DependencyProperty ReducedSizeProperty =
            DependencyProperty.Register("ReducedSize", typeof(bool), typeof(BlackStretch),
                new PropertyMetadata(false, ReducedSizeChanged)
            );

        /// <summary>
        /// Updates the card height when ReducedSize changes
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ReducedSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Maps ReducedSize to a card height: true gives MinHeight 212 and false gives 250. The
            // default is false and WPF raises this callback only on a change, so the height set in
            // XAML stays until ReducedSize is first changed. Any exception from the cast or the
            // Card access is swallowed.
            try
            {
                BlackStretch user = (BlackStretch)d;
                user.Card.MinHeight = (bool)e.NewValue ? 212 : 250;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reduced size of the Black Stretch card
        /// </summary>
        public bool ReducedSize
        {
            get { return (bool)GetValue(ReducedSizeProperty); }
            set { SetValue(ReducedSizeProperty, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BlackStretch(BlackStretchViewModel blackStretchViewModel)
        {
            InitializeComponent();
            // SetDataContext is what assigns BlackStretchViewModelObj, so it must run before the
            // two view model calls at the end of the constructor.
            SetDataContext(blackStretchViewModel);

            BlackStretchToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);

            BlackStretchViewModelObj.InitializeViewModelAsync();
            BlackStretchViewModelObj.StartOSDSync();
        }

        /// <summary>
        /// Event listener for Black Stretch tooltip button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // The style is looked up by resource key each time the tooltip opens, so it uses
            // whatever ToolTipStyle resource is in scope at that moment. Setting the button as
            // PlacementTarget gives the shared placement callback its anchor.
            BlackStretchToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            BlackStretchToolTip.PlacementTarget = BlackStretchToolTipButton;
            BlackStretchToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Event listener for Black Stretch tooltip button LostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            BlackStretchToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Set data context
        /// </summary>
        /// <param name="blackStretchViewModel"></param>
        internal void SetDataContext(BlackStretchViewModel blackStretchViewModel)
        {
            BlackStretchViewModelObj = blackStretchViewModel;
            DataContext = BlackStretchViewModelObj;
        }

        /// <summary>
        /// Close tooltip
        /// </summary>
        public void CloseBlackStretchToolTip()
        {
            // The flag is only touched when the tooltip was actually open. Calling this with the
            // tooltip closed leaves IsToolTipClicked as other code set it.
            if (BlackStretchToolTip.IsOpen)
            {
                BlackStretchToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void BlackStretchToolTipButton_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (BlackStretchToolTip.IsOpen)
            {
                CloseBlackStretchToolTip();
            }
        }
    }
}
