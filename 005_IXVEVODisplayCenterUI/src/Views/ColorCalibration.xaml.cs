/*
 * Binds the calibration panel to the view model passed in and manages two click-opened help
 * bubbles, reminder and report. Shared show and hide handlers choose the bubble by the sender's
 * Name, setting ApplicationSetter.IsToolTipClicked on open and clearing it on lost focus. A mouse
 * wheel over the reminder button closes only the reminder bubble through CloseToolTips.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ToolTip = System.Windows.Controls.ToolTip;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for ColorCalibration.xaml
    /// </summary>
    public partial class ColorCalibration : UserControl
    {
        public ColorCalibration(ColorCalibrationViewModel calibViewModel)
        {
            InitializeComponent();
            // DataContext is set right after InitializeComponent so the XAML bindings resolve
            // against the given view model.
            DataContext = calibViewModel;
            // Bind tooltips positioning
            CalibrationTooltip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            ColorCalibrationReminderToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            CalibrationReportToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // The Name must match a case exactly; any other sender opens nothing, yet the flag
            // below is still set to true.
            switch (((ContentControl)sender).Name)
            {
                case "ColorCalibReminderToolTipButton":
                    ColorCalibrationReminderToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    ColorCalibrationReminderToolTip.PlacementTarget = (UIElement)ColorCalibReminderToolTipButton;
                    ColorCalibrationReminderToolTip.IsOpen = true;
                    break;
                case "CalibrationReportToolTipButton":
                    CalibrationReportToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
                    CalibrationReportToolTip.PlacementTarget = (UIElement)CalibrationReportToolTipButton;
                    CalibrationReportToolTip.IsOpen = true;
                    break;
            }
            ApplicationSetter.IsToolTipClicked = true;
        }

        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            // The flag below is cleared even when the sender matches no case.
            switch (((ContentControl)sender).Name)
            {
                case "ColorCalibReminderToolTipButton":
                    ColorCalibrationReminderToolTip.IsOpen = false;
                    break;
                case "CalibrationReportToolTipButton":
                    CalibrationReportToolTip.IsOpen = false;
                    break;
            }

            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// Close the calibration reminder tool tip
        /// </summary>
        public void CloseToolTips()
        {
            // Only the reminder bubble closes and ApplicationSetter.IsToolTipClicked keeps its
            // value, so after a wheel-close the flag stays true until the button's LostFocus runs
            // HideToolTip.
            ColorCalibrationReminderToolTip.IsOpen = false;
        }

        private void ColorCalibReminderToolTipButton_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseToolTips();
        }
    }
}
