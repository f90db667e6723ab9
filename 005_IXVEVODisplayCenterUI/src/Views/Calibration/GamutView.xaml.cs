/*
 * Shows the colour gamut panel and its help tooltip. There are two tooltip and button pairs in the
 * XAML. The monitor scaler type, read once in the constructor, picks which pair is wired up. All
 * three handlers then open or close only that chosen tooltip, so the other pair is never touched
 * after construction.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for GamutView.xaml
    /// </summary>
    public partial class GamutView : UserControl
    {
        /// <summary>
        /// Instance of ViewModel for custom color gamut.
        /// </summary>
        public GamutViewModel GamutViewModelObj { get; set; }
        /// <summary>
        /// Fixed at construction; the flag picks the R_ tooltip pair when the scaler is RealTek and
        /// the plain pair otherwise.
        /// </summary>
        private bool isRealtekScalr;

        /// <summary>
        /// Constructor
        /// </summary>
        public GamutView()
        {
            InitializeComponent();
            GamutViewModelObj = new GamutViewModel();
            DataContext = GamutViewModelObj;
            // Read only here, so changing CalibrationOptions.Scalar after the view is built does
            // not switch tooltips.
            isRealtekScalr = CalibrationOptions.Scalar == Common.Enums.CalibrationEnums.MonitorScalarTypes.RealTek;
            if (isRealtekScalr)
            {
                // The custom callback computes where the popup sits, and PlacementTarget anchors
                // it to the button that opens it.
                R_GamutToolTip.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
                R_GamutToolTip.PlacementTarget = R_GamutToolTipButton;
            }
            else
            {
                GamutToolTip.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
                GamutToolTip.PlacementTarget = GamutToolTipButton;
            }
        }
        /// <summary>
        /// Opens whichever tooltip the constructor wired up; HideToolTip and Grid_MouseDown close
        /// the same one.
        /// </summary>
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            var targetTootTip = isRealtekScalr ? R_GamutToolTip : GamutToolTip;
            targetTootTip.IsOpen = true;
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            var targetTootTip = isRealtekScalr ? R_GamutToolTip : GamutToolTip;
            targetTootTip.IsOpen = false;
        }
        /// <summary>
        /// Click outside tooltip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A mouse press anywhere on the grid closes the tooltip, so it is dismissed by
            // clicking outside it.
            var targetTootTip = isRealtekScalr ? R_GamutToolTip : GamutToolTip;
            targetTootTip.IsOpen = false;
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            GamutViewModelObj.GamutLoadedCommand?.Execute(null);
        }
    }
}
