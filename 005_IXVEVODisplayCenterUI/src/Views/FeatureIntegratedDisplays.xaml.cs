/*
 * Hosts the integrated-display feature page. On construction it loads a DesktopPartition page from
 * App.ServiceProvider into a frame, or collapses the whole feature card when
 * ApplicationSetter.IsHPSystemMissing is true, and then selects the view tab. Selecting a tab
 * shows its panel, restyles its header for the current theme and records the tab in the shared
 * ApplicationSetter.SelectedMenu. The grid handler and the scroll handler close the partition
 * page's tooltip, but only when ApplicationSetter says a tooltip was clicked open and the view tab
 * is the selected one. The hover handlers switch the foreground of the button under the mouse
 * between two theme brushes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for FeatureIntegratedDisplays.xaml
    /// </summary>
    public partial class FeatureIntegratedDisplays : UserControl
    {
        /// <summary>
        /// Set only when Navigate loads the partition page and null otherwise, which is why
        /// CloseAllOpenToolTip reaches it through ?.
        /// </summary>
        private DesktopPartition desktop;

        public FeatureIntegratedDisplays()
        {
            InitializeComponent();
            // Navigate runs first so that desktop is already set when the tooltip handlers need
            // it.
            Navigate();
            ShowPropertyGrid(SetSelectedMenuItem());
        }

        private void Feature_GridEvent(object sender, RoutedEventArgs e)
        {
            CloseAllOpenToolTip();
        }

        private void CloseAllOpenToolTip()
        {
            try
            {
                // Both flags are shared through ApplicationSetter. The Firmware and HDR views set
                // IsToolTipClicked when a tooltip opens, and ShowPropertyGrid writes SelectedMenu.
                if (ApplicationSetter.IsToolTipClicked)
                {
                    var selectedMenu = ApplicationSetter.SelectedMenu;
                    if(selectedMenu == MenuTab.View)
                    {
                        desktop?.ClosePartitionToolTip();
                    }
                }
            }
            catch (Exception) { }
        }
        internal MenuTab SetSelectedMenuItem()
        {            
            return MenuTab.View;
        }

        private void Navigate()
        {
            if (ApplicationSetter.IsHPSystemMissing == false)
            {
                desktop = (DesktopPartition)App.ServiceProvider.GetService(typeof(DesktopPartition));
                DesktopPartitionCard.Navigate(desktop, UriKind.Relative);
            }
            else
            {
                // Without the partition page, desktop stays null and the whole feature card is
                // hidden instead.
                IntegratedDisplayFeatureCard.Visibility = Visibility.Collapsed;
            }
        }


        private void DisplayPropertyClick(object sender, RoutedEventArgs e)
        {
            // The clicked control's Name is parsed as a MenuTab member name. If parsing fails,
            // filter is left at default(MenuTab) and is still passed on.
            var isMenuTabEnabled = Enum.TryParse(((Control)sender).Name, out MenuTab filter);
            ShowPropertyGrid(filter);
        }

        private void ShowSelectionRect(MenuTab selectRect)
        {
            if (selectRect == MenuTab.View)
            {
                viewRect.Visibility = Visibility.Visible;
            }
        }

        internal void ShowPropertyGrid(MenuTab property)
        {
            // Skips values that are not named MenuTab members, such as an integer cast to the
            // enum.
            if (Enum.IsDefined(typeof(MenuTab), property))
            {
                if (property == MenuTab.View)
                {
                    ViewPanel.Visibility = Visibility.Visible;
                    if (ApplicationSetter.IsLightTheme) VIEW.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                    else VIEW.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");

                    if (ApplicationSetter.IsLightTheme) VIEW.FontFamily = new FontFamily(new Uri("pack://application:,,,/"), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    else VIEW.FontFamily = new FontFamily(new Uri("pack://application:,,,/"), "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");

                    // Recorded so that CloseAllOpenToolTip can tell that the view tab is active.
                    ApplicationSetter.SelectedMenu = MenuTab.View;
                }
                ShowSelectionRect(property);
            }
        }
        private void DisplayButtonMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // On leave, the brushes go back to the same theme pair that ShowPropertyGrid gives
            // VIEW.
            if (ApplicationSetter.IsLightTheme) ((ContentControl)sender).Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#666666");
            else ((ContentControl)sender).Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#CCCCCC");
        }
        private void DisplayButtonMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (ApplicationSetter.IsLightTheme) ((ContentControl)sender).Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
            else ((ContentControl)sender).Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
        }
        private void OnScroll(object sender, ScrollChangedEventArgs e)
        {
            CloseAllOpenToolTip();
        }
    }
}
