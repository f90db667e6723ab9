/*
 * Runs one tutorial page of three hotspot buttons, each with a tooltip placed by a custom callback
 * and an image whose style shows whether that hotspot was visited. A click sets a global flag and
 * opens the matching tooltip. The tooltip's Opened event then switches the image to the visited
 * style and sends a message naming the hotspot, and losing focus closes the tooltip. The
 * constructor restores visited styles from a stored list when a saved entry exists, and a reset
 * event from the shared view model returns all three images to the default style. Every handler
 * finds its element by XAML name, so the names and the switch cases must stay in step.
 */
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.Messaging;


namespace IXVEVO.DisplayCenter.UI.ErgonomicsTutorial
{
    /// <summary>
    /// Interaction logic for ErgnomicsTutorial3.xaml
    /// </summary>
    public partial class ErgnomicsTutorial3 : UserControl
    {
        #region Private Members
        /// <summary>
        /// Receives every exception caught by the handlers below, which log instead of rethrowing.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the serial number that keys the saved-session check in RestoreToolTipState;
        /// GetService leaves it null when no MonitorDetail is registered, and the null-conditional
        /// access then passes null on.
        /// </summary>
        private MonitorDetail? monitor;
        /// <summary>
        /// Shared view model whose reset event clears this page's visited styles.
        /// </summary>
        private readonly ErgonomicsViewModel ergonomicReset;
        public Action? ErgonomicTutorialResetEvent;
        #endregion
        #region Constructor
        public ErgnomicsTutorial3()
        {
            // Must run first, because it creates the named buttons, tooltips and images used
            // below.
            InitializeComponent();
            _logger = App.ServiceProvider.GetService<ILogger>();
            monitor = App.ServiceProvider.GetService<MonitorDetail>();
            // GetRequiredService throws when the view model is not registered, so construction
            // fails instead of leaving the reset hookup missing.
            ergonomicReset = App.ServiceProvider.GetRequiredService<ErgonomicsViewModel>();
            // The XAML sets Placement to Custom, so WPF positions each tip only through these
            // callbacks; hotspot 1 uses a different helper from hotspots 2 and 3.
            PDOBTooltip3_1.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltipTop);
            PDOBTooltip3_2.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            PDOBTooltip3_3.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            // Opened fires whenever a tip shows, whether ToolTipClicked set IsOpen or the tooltip
            // service opened it on hover, so both routes mark the hotspot visited.
            PDOBTooltip3_1.Opened += ToolTipOpenEvent;
            PDOBTooltip3_2.Opened += ToolTipOpenEvent;
            PDOBTooltip3_3.Opened += ToolTipOpenEvent;
            // Removing the handler before adding it keeps this instance from holding two
            // subscriptions, which would run ToolTipReset twice per reset.
            ergonomicReset.ErgonomicTutorialResetEvent -= ToolTipReset;
            ergonomicReset.ErgonomicTutorialResetEvent += ToolTipReset;
            RestoreToolTipState(); //To restore the visited Tool Tip
        }

        /// <summary>
        /// Applies the visited style to each hotspot of this page that appears in the stored list.
        /// For example, a list of Tooltip3_2 and Tooltip4_1 marks only image 3_2 here, because
        /// entries for other pages match no case, and an empty list leaves every image at its XAML
        /// default.
        /// </summary>
        private void RestoreToolTipState()
        {
            try
            {
                // The visited list is read only when the check for the CURRENTPAGE entry under
                // this monitor's serial number succeeds; otherwise the images keep their default
                // style.
                if (RegistryHandler.CheckKeyNameExistance(monitor?.SerialNum, @"CURRENTPAGE", @"SOFTWARE\IXVEVO\DisplayCenter"))
                {
                    List<ErgonomicsToolTips> tooltipList = ErgonomicHelper.GetVistedToolTipList();
                    foreach (var item in tooltipList)
                    {
                        switch (item)
                        {
                            case ErgonomicsToolTips.Tooltip3_1:
                                // SetResourceReference looks the style up as a dynamic resource,
                                // the same way the XAML sets the default style.
                                TutorialImage3_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip3_2:
                                TutorialImage3_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip3_3:
                                TutorialImage3_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here, such as a missing resource or a failed read, is logged, and the
                // page keeps whatever styles were already applied.
                _logger.LogException(ex);
            }
        }
        /// <summary>
        /// Handles the view model's reset event by putting all three images back to the default
        /// style from the XAML; open tips stay open and no message is sent.
        /// </summary>
        private void ToolTipReset()
        {
            try
            {
                TutorialImage3_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage3_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage3_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        #endregion

        #region Events

        private void ToolTipOpenEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender is the ToolTip that opened, and ToolTip derives from ContentControl,
                // so the cast succeeds and its Name picks the hotspot.
                switch (((ContentControl)sender).Name)
                {
                    case "PDOBTooltip3_1":
                        TutorialImage3_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        // Every opening sends the message again, so recipients registered on the
                        // default WeakReferenceMessenger receive repeat reports for a hotspot
                        // already visited.
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip3_1 });
                        break;
                    case "PDOBTooltip3_2":
                        TutorialImage3_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip3_2 });
                        break;
                    case "PDOBTooltip3_3":
                        TutorialImage3_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip3_3 });
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Click handler shared by the three buttons. The global flag is set before the switch, so
        /// a sender whose name matches no case only sets the flag.
        /// </summary>
        private void ToolTipClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ApplicationSetter.IsToolTipClicked = true;

                switch (((ContentControl)sender).Name)
                {
                    case "TutorialButton3_1":
                        // Style, target and IsOpen are set in this order so the tip is styled and
                        // anchored to its button before it opens and the placement callback runs.
                        PDOBTooltip3_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip3_1.PlacementTarget = TutorialButton3_1;
                        PDOBTooltip3_1.IsOpen = true;
                        break;
                    case "TutorialButton3_2":
                        PDOBTooltip3_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip3_2.PlacementTarget = TutorialButton3_2;
                        PDOBTooltip3_2.IsOpen = true;
                        break;
                    case "TutorialButton3_3":
                        PDOBTooltip3_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip3_3.PlacementTarget = TutorialButton3_3;
                        PDOBTooltip3_3.IsOpen = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Closes the tip of the button that lost focus, so moving focus elsewhere dismisses it; a
        /// tip that is already closed stays closed.
        /// </summary>
        private void ButtonLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                switch (((ContentControl)sender).Name)
                {
                    case "TutorialButton3_1":
                        PDOBTooltip3_1.IsOpen = false;
                        break;
                    case "TutorialButton3_2":
                        PDOBTooltip3_2.IsOpen = false;
                        break;
                    case "TutorialButton3_3":
                        PDOBTooltip3_3.IsOpen = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Lets callers outside the page close all three tips at once; unlike the handlers it has
        /// no try block, so an exception here reaches the caller.
        /// </summary>
        public void CloseTutorialPage3ToolTip()
        {
            PDOBTooltip3_1.IsOpen = false;
            PDOBTooltip3_2.IsOpen = false;
            PDOBTooltip3_3.IsOpen = false;
        }

        #endregion
    }
}
