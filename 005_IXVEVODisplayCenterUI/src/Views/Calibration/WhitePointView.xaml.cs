/*
 * Lets the user pick a white point and shows a tooltip from a button. A shared custom callback
 * places the tooltip. A click on the button opens it anchored to that button, and it closes when
 * the button loses focus or the grid is clicked.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration;

public partial class WhitePointView : UserControl
{
    public WhitePointViewModel ViewModel { get; } = new WhitePointViewModel();

    public WhitePointView()
    {
        InitializeComponent();
        DataContext = ViewModel;
        WhitePointToolTip.CustomPopupPlacementCallback = new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
    }

    private void ShowToolTip(object sender, RoutedEventArgs e)
    {
        WhitePointToolTip.PlacementTarget = WhitePointToolTipButton;
        WhitePointToolTip.IsOpen = true;
    }

    private void HideToolTip(object sender, RoutedEventArgs e)
    {
        WhitePointToolTip.IsOpen = false;
    }

    private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
    {
        WhitePointToolTip.IsOpen = false;
    }

    private void ViewLoaded(object sender, RoutedEventArgs e)
    {
        ViewModel.WhitePointLoadedCommand?.Execute(null);
    }
}
