/*
 * Hosts the brightness calibration page, with its own CalibBrightnessViewModel as the data context
 * and a help tooltip on its button. ToolTipPositioning.PositionTooltip places the tooltip. It
 * opens on a button click and closes when the button loses focus or anything in the grid is
 * pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for BrightnessView.xaml
    /// </summary>
    public partial class BrightnessView : UserControl
    {
        public CalibBrightnessViewModel ViewModel { get; } = new CalibBrightnessViewModel();

        public BrightnessView()
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            BrightnessToolTip.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // The button is set as the placement target before opening, so the custom placement is
            // computed against it.
            BrightnessToolTip.PlacementTarget = BrightnessToolTipButton;
            BrightnessToolTip.IsOpen = true;
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            BrightnessToolTip.IsOpen = false;
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            BrightnessToolTip.IsOpen = false;
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.BrightnessLoadedCommand?.Execute(null);
        }
    }
}
