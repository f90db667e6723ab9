/*
 * Backs the camera settings card, which has four help tooltips: CameraToolTip, FaceAEToolTip,
 * AutoFrameToolTip and CameraHDRToolTip. The constructor binds the injected view model as
 * DataContext, gives every tooltip the shared placement callback, and then starts the view model's
 * initialization and OSD sync. Each tooltip has its own open handler, which applies the
 * ToolTipStyle resource, anchors the tooltip to its button and sets
 * ApplicationSetter.IsToolTipClicked. Each also has a close handler that clears the flag.
 * CloseCameraToolTip closes all of them at once and runs when the mouse wheel turns over the grid.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for Camera.xaml
    /// </summary>
    public partial class Camera : UserControl
    {
        private readonly CameraViewModel _cameraViewModel;

        /// <summary>
        /// Constructor for camera class
        /// </summary>
        /// <param name="cameraViewModel"></param>
        public Camera(CameraViewModel cameraViewModel)
        {
            InitializeComponent();

            _cameraViewModel = cameraViewModel;
            // The DataContext is set before InitializeViewModelAsync and StartOSDSync run. This
            // means the view's bindings are already attached when the view model's initialization
            // begins.
            this.DataContext = _cameraViewModel;
            SetCustomPooupPlacementCallBacks();
            _cameraViewModel.InitializeViewModelAsync();
            _cameraViewModel.StartOSDSync();
        }

        private void SetCustomPooupPlacementCallBacks()
        {
            // All four tooltips share ToolTipPositioning.PositionTooltip. It positions each
            // tooltip relative to the PlacementTarget that the tooltip's open handler assigns.
            CameraToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            FaceAEToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            AutoFrameToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            CameraHDRToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
        }

        /// <summary>
        /// Event listener for Camera Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // This handler opens only CameraToolTip; each of the other three tooltips has its own
            // pair of handlers below.
            CameraToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            CameraToolTip.PlacementTarget = CameraToolTipButton;
            CameraToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        /// <summary>
        /// Event listener for Camera Button LostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            CameraToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Close tooltip
        /// </summary>
        public void CloseCameraToolTip()
        {
            // Each tooltip is checked on its own, so any number of them close in one call. The
            // flag is cleared only if at least one tooltip was open; otherwise it is left as it
            // was.
            if (CameraToolTip.IsOpen)
            {
                CameraToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if (FaceAEToolTip.IsOpen)
            {
                FaceAEToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if(AutoFrameToolTip.IsOpen)
            {
                AutoFrameToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }

            if (CameraHDRToolTip.IsOpen)
            {
                CameraHDRToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void ShowFaceAEToolTip(object sender, RoutedEventArgs e)
        {
            FaceAEToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            FaceAEToolTip.PlacementTarget = FaceAEToolTipButton;
            FaceAEToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideFaceAEToolTip(object sender, RoutedEventArgs e)
        {
            // Closing any single tooltip clears the shared flag, even if another camera tooltip is
            // still open.
            FaceAEToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        private void AutoFrameToolTipButton_Click(object sender, RoutedEventArgs e)
        {
            AutoFrameToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            AutoFrameToolTip.PlacementTarget = AutoFrameToolTipButton;
            AutoFrameToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        private void AutoFrameToolTipButton_LostFocus(object sender, RoutedEventArgs e)
        {
            AutoFrameToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        private void CameraHDRToolTipButton_Click(object sender, RoutedEventArgs e)
        {
            CameraHDRToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            CameraHDRToolTip.PlacementTarget = CameraHDRToolTipButton;
            CameraHDRToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }

        private void CameraHDRToolTipButton_LostFocus(object sender, RoutedEventArgs e)
        {
            CameraHDRToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Turning the mouse wheel anywhere over the grid closes every open tooltip on this card
        /// through CloseCameraToolTip.
        /// </summary>
        private void Grid_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            CloseCameraToolTip();
        }
    }
}
