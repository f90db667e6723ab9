/*
 * Shows a help tip and a reset popup holding factory, colour, brightness, camera and audio reset
 * buttons, bound to a SaveSettingsViewModel. The constructor sets the DataContext, attaches
 * placement callbacks and starts the view model's initialization. The help tip opens on click and
 * closes on focus loss or a wheel scroll over its button, keeping
 * ApplicationSetter.IsToolTipClicked in step. The popup opens from the reset button and closes on
 * a wheel scroll inside it or through its close button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class SaveSettingsCard : UserControl
    {
        public SaveSettingsViewModel SaveSettingsViewModelObj { get; set; }

        public SaveSettingsCard(SaveSettingsViewModel saveSettingsViewModel, bool isReduced = false)
        {
            InitializeComponent();
            SetDataContext(saveSettingsViewModel);
            SaveSettingsToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            ResetPopup.CustomPopupPlacementCallback = ToolTipPositioning.PositionPopUp;
            (DataContext as ViewModelBase)?.InitializeViewModelAsync();
        }

        /// <summary>
        /// Clears the shared flag only when the tip was actually open, so calling it with the tip
        /// closed changes nothing.
        /// </summary>
        public void CloseTheftToolTip()
        {
            if (SaveSettingsToolTip.IsOpen)
            {
                SaveSettingsToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }

        private void Reset_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ResetPopup.IsOpen = false;
        }

        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            SaveSettingsToolTip.SetResourceReference(StyleProperty, "ToolTipStyle");
            SaveSettingsToolTip.PlacementTarget = SaveSettingsToolTipButton;
            SaveSettingsToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            SaveSettingsToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }

        /// <summary>
        /// A second click while the popup is open leaves it open; closing happens only through
        /// ResetCloseClick or the wheel handler.
        /// </summary>
        private void ResetPopUpClick(object sender, RoutedEventArgs e)
        {
            if(!ResetPopup.IsOpen)
            {
                ResetPopup.IsOpen = true;
            }

        }

        private void ResetCloseClick(object sender, RoutedEventArgs e)
        {
            ResetPopup.IsOpen = false;
        }

        internal void SetDataContext(SaveSettingsViewModel saveSettingsViewModel)
        {
            var saveSettingsViewModelInitializer = saveSettingsViewModel;

            DataContext = saveSettingsViewModelInitializer;
        }

        private void SaveSettingsToolTipButton_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            CloseTheftToolTip();
        }


    }
}
