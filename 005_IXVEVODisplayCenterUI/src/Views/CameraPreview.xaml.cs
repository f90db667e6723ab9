/*
 * Controls when the camera preview shows its pan/tilt/zoom panel and the camera control icon. The
 * PtzVisibility dependency property copies any new value straight onto both elements. The mouse
 * enter and leave handlers decide visibility themselves, based on three things: the selected menu
 * tab, whether prevError or camStrmError is visible, and state read from ApplicationSetter and
 * from the CameraViewModel in the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for CameraPreview.xaml
    /// </summary>
    public partial class CameraPreview
    {

        /// <summary>
        /// DependencyProperty for PtzVisibility.
        /// </summary>
        public static readonly DependencyProperty PtzVisibilityProp = DependencyProperty.Register(
          "PtzVisibility",
          typeof(Visibility),
          typeof(CameraPreview),
          new PropertyMetadata(HidePtzControls));

        /// <summary>
        /// PtzVisibility.
        /// </summary>
        public Visibility PtzVisibility
        {
            get => (Visibility)GetValue(PtzVisibilityProp);
            set => SetValue(PtzVisibilityProp, value);
        }

        /// <summary>
        /// Constructor for Camera preview class.
        /// </summary>
        public CameraPreview()
        {
            InitializeComponent();
            ZoomToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
        }

        /// <summary>
        /// Shows or hides Ptz controlls.
        /// </summary>
        private static void HidePtzControls(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The property is registered without a default value, so PtzVisibility starts at
            // Visibility.Visible and this callback runs only when a different value is set. It
            // copies the new value to both PTZControls and cameracontrlIcn.
            CameraPreview userControl = (CameraPreview)obj;
            userControl.PTZControls.Visibility = (Visibility)args.NewValue;
            userControl.cameracontrlIcn.Visibility = (Visibility)args.NewValue;
        }

        private void PTZOnMouseEnter(object sender, MouseEventArgs e)
        {
            // Nothing changes unless the camera tab is selected. If neither error element is
            // shown, the panel appears, and the icon is hidden once maximum zoom is reached. If
            // either error element is visible, the panel is collapsed instead.
            if (ApplicationSetter.SelectedMenu == MenuTab.Camera)
            {
                if (prevError.Visibility != Visibility.Visible && camStrmError.Visibility != Visibility.Visible)
                {
                    PTZControls.Visibility = Visibility.Visible;
                    if (ApplicationSetter.MaximumZoomReached == true)
                    {
                        cameracontrlIcn.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    PTZControls.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void PTZOnMouseLeave(object sender, MouseEventArgs e)
        {
            if (ApplicationSetter.SelectedMenu == MenuTab.Camera)
            {
                if (prevError.Visibility != Visibility.Visible && camStrmError.Visibility != Visibility.Visible)
                {
                    // When the mouse leaves and no error is shown, auto framing collapses the
                    // icon. Otherwise, a selected device whose zoom range is 0 to 0 hides the
                    // icon, and a DataContext that is not a CameraViewModel makes it visible. A
                    // CameraViewModel with a nonzero zoom range leaves the icon as it was. Hidden
                    // keeps the icon's layout space, while Collapsed removes it.
                    if (ApplicationSetter.IsAutoframingOn == true)
                    {
                        cameracontrlIcn.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        if (this.DataContext is CameraViewModel cameraViewModel)
                        {
                            if (cameraViewModel.SelectedDevice != null && cameraViewModel.MinZoomValue == 0 && cameraViewModel.MaxZoomValue == 0)
                            {
                                cameracontrlIcn.Visibility = Visibility.Hidden;
                            }   
                        }
                        else
                        {
                            cameracontrlIcn.Visibility = Visibility.Visible;
                        }
                    }
                    PTZControls.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // When an error element is visible, the icon is hidden and the panel's
                    // visibility is left unchanged.
                    cameracontrlIcn.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
