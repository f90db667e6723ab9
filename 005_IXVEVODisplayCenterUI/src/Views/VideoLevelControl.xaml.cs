/*
 * Hosts the video-level panel. The constructor sets the injected view model as the data context,
 * gives the tooltip a custom placement callback, and then starts the view model's initialization
 * and its on-screen-display sync. The tooltip opens from a button and closes through HideToolTip,
 * a mouse wheel over the button, or CloseVideoLevelToolTip, and each path keeps
 * ApplicationSetter.IsToolTipClicked in step with IsOpen. A ReducedSize dependency property
 * switches the card's minimum height between a compact value and a normal one.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views
{
    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Interaction logic for VideoLevelControl.xaml
    /// </summary>
    public partial class VideoLevelControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoLevelControl"/> class.
        /// </summary>
        public VideoLevelControl(VideoLevelControlViewModel videoLevelControlViewModel)
        {
            InitializeComponent();
            SetDataContext(videoLevelControlViewModel);
            VideoLevelToolTip.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            // SetDataContext must run first, because both of these calls go through
            // VideoLevelControlViewModelObj, which it assigns.
            VideoLevelControlViewModelObj.InitializeViewModelAsync();

            VideoLevelControlViewModelObj.StartOSDSync();
        }
        #endregion

        /// <summary>
        /// ViewModelObject for VideoLevelControlViewModel
        /// </summary>
        public VideoLevelControlViewModel VideoLevelControlViewModelObj { get; set; }
        /// <summary>
        /// Show toolTip on clicking toolTipButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            VideoLevelToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            VideoLevelToolTip.PlacementTarget = VideoLevelToolTipButton;
            VideoLevelToolTip.IsOpen = true;
            Helpers.ApplicationSetter.IsToolTipClicked = true;
        }
        /// <summary>
        /// Hide toolTip on focus lost
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            VideoLevelToolTip.IsOpen = false;
            Helpers.ApplicationSetter.IsToolTipClicked = false;
        }
        /// <summary>
        /// Close Video Level Tooltip
        /// </summary>
        public void CloseVideoLevelToolTip()
        {
            // Guarded by IsOpen, so the shared flag is cleared only when this tooltip was actually
            // showing; calling this while it is closed leaves a flag set by another panel's
            // tooltip untouched.
            if (VideoLevelToolTip.IsOpen)
            {
                VideoLevelToolTip.IsOpen = false;
                Helpers.ApplicationSetter.IsToolTipClicked = false;
            }
        }
        private void VideoLevelToolTipButton_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Turning the wheel over the button closes an open tooltip. e.Handled is not set, so
            // the wheel event still continues down the element tree.
            if (VideoLevelToolTip.IsOpen)
            {
                // close the tooTip
                CloseVideoLevelToolTip();
            }
        }
        /// <summary>
        /// Set DataContext
        /// </summary>
        /// <param name="videoLevelControlViewModel"></param>
        internal void SetDataContext(VideoLevelControlViewModel videoLevelControlViewModel)
        {
            // Setting the property and DataContext together keeps them pointing at the same view
            // model.
            VideoLevelControlViewModelObj = videoLevelControlViewModel;
            DataContext = VideoLevelControlViewModelObj;
        }

        /// <summary>
        /// ReducedsizeDependency Property for Resolving Dynamic Size
        /// </summary>
        public static readonly DependencyProperty ReducedSizeProperty
            = DependencyProperty.Register("ReducedSize", typeof(bool), typeof(VideoLevelControl),
            new PropertyMetadata(false, new PropertyChangedCallback(ReducedSizeChanged)));
        /// <summary>
        /// Runs only when ReducedSize actually changes value. True gives Card a minimum height of
        /// 212 and false restores 250. Because the default is false, a control that never sets
        /// ReducedSize keeps whatever MinHeight the XAML gives Card.
        /// </summary>
        private static void ReducedSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                VideoLevelControl control = ((VideoLevelControl)d);
                // Example: setting ReducedSize to true sets MinHeight to 212; setting it back to
                // false sets it to 250.
                control.Card.MinHeight = ((bool)e.NewValue) ? 212 : 250;

            }
            catch
            {

            }
        }
        /// <summary>
        /// if console is in reduced Size then card size will be 212
        /// </summary>
        public bool ReducedSize
        {
            get
            {
                // The CLR wrapper only forwards to the dependency property; bindings and styles
                // bypass it and still trigger ReducedSizeChanged.
                return (bool)GetValue(ReducedSizeProperty);
            }
            set
            {
                SetValue(ReducedSizeProperty, value);
            }
        }
    }
}
