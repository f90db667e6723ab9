/*
 * Runs the fourth tutorial page in the same way as the third: three buttons, each with a
 * custom-placed tooltip and an image styled as default or visited. A click sets a global flag and
 * opens the button's tooltip. The tooltip's Opened event marks the image visited and sends a
 * message naming the hotspot, and losing focus closes it again. Construction restores visited
 * styles from a stored list when a saved entry exists and subscribes to the shared view model's
 * reset, which restores the default styles. Handlers select elements by their XAML names, so
 * renaming an element requires changing its case label.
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
    /// Interaction logic for ErgnomicsTutorial4.xaml
    /// </summary>
    public partial class ErgnomicsTutorial4 : UserControl
    {
        #region Private Members
        /// <summary>
        /// Receives every exception caught below; the handlers log and carry on rather than
        /// rethrow.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Its serial number keys the saved-session check; GetService returns null when no
        /// MonitorDetail is registered, and monitor?.SerialNum then passes null.
        /// </summary>
        private MonitorDetail? monitor;
        /// <summary>
        /// Shared view model raising the reset that clears this page's visited marks.
        /// </summary>
        private readonly ErgonomicsViewModel ergonomicReset;
        public Action? ErgonomicTutorialResetEvent; 
        #endregion
        #region Constructor
        public ErgnomicsTutorial4()
        {
            // Creates the named elements, so it has to come before anything below touches them.
            InitializeComponent();
            _logger = App.ServiceProvider.GetService<ILogger>();
            monitor = App.ServiceProvider.GetService<MonitorDetail>();
            // Throws when the view model is not registered, so the control cannot be built without
            // its reset source.
            ergonomicReset = App.ServiceProvider.GetRequiredService<ErgonomicsViewModel>();
            // With Placement set to Custom in the XAML, these callbacks alone decide where each
            // tip appears; on this page hotspot 2 uses a different helper from hotspots 1 and 3.
            PDOBTooltip4_1.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            PDOBTooltip4_2.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltipTop);
            PDOBTooltip4_3.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(IXVEVO.DisplayCenter.UI.Helpers.ToolTipPositioning.PositionTooltip);
            // Opened is raised for clicks and for hover alike, so either route runs
            // ToolTipOpenEvent and marks the hotspot visited.
            PDOBTooltip4_1.Opened += ToolTipOpenEvent;
            PDOBTooltip4_2.Opened += ToolTipOpenEvent;
            PDOBTooltip4_3.Opened += ToolTipOpenEvent;
            // Unsubscribing first keeps this instance from holding two subscriptions, which would
            // run the handler twice on one reset.
            ergonomicReset.ErgonomicTutorialResetEvent -= ToolTipReset;
            ergonomicReset.ErgonomicTutorialResetEvent += ToolTipReset;
            RestoreToolTipState(); //To restore the visited Tool Tip
        }

        /// <summary>
        /// Marks as visited each hotspot of page 4 found in the stored list. A list holding
        /// Tooltip3_1 and Tooltip4_3 changes only image 4_3, and an empty list leaves all three at
        /// the default.
        /// </summary>
        private void RestoreToolTipState()
        {
            try
            {
                // The list is consulted only when the CURRENTPAGE entry exists for this monitor's
                // serial number; if the check fails, nothing is restored.
                if (RegistryHandler.CheckKeyNameExistance(monitor?.SerialNum, @"CURRENTPAGE", @"SOFTWARE\IXVEVO\DisplayCenter"))
                {
                    List<ErgonomicsToolTips> tooltipList = ErgonomicHelper.GetVistedToolTipList();
                    foreach (var item in tooltipList)
                    {
                        switch (item)
                        {
                            case ErgonomicsToolTips.Tooltip4_1:
                                // Set as a dynamic resource reference, matching the XAML, so a
                                // later reset can swap it back the same way.
                                TutorialImage4_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip4_2:
                                TutorialImage4_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip4_3:
                                TutorialImage4_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a failed restore leaves the page usable with the styles
                // set so far.
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Reset handler that returns all three images to the XAML default style; it neither closes
        /// tips nor sends messages.
        /// </summary>
        private void ToolTipReset()
        {
            try
            {
                TutorialImage4_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage4_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage4_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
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
                // Both the ToolTip and Button senders derive from ContentControl; here the
                // ToolTip's Name selects which image and enum value to use.
                switch (((ContentControl)sender).Name)
                {
                    case "PDOBTooltip4_1":
                        TutorialImage4_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        // The message is sent on every opening, so repeated opens report the same
                        // hotspot more than once.
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip4_1 });
                        break;
                    case "PDOBTooltip4_2":
                        TutorialImage4_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip4_2 });
                        break;
                    case "PDOBTooltip4_3":
                        TutorialImage4_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip4_3 });
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Shared click handler that sets the global flag first, so even an unmatched sender name
        /// still sets it.
        /// </summary>
        private void ToolTipClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ApplicationSetter.IsToolTipClicked = true;

                switch (((ContentControl)sender).Name)
                {
                    case "TutorialButton4_1":
                        // Styling and anchoring come before IsOpen, so the tip opens already
                        // styled and placed relative to its own button.
                        PDOBTooltip4_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip4_1.PlacementTarget = TutorialButton4_1;
                        PDOBTooltip4_1.IsOpen = true;
                        break;
                    case "TutorialButton4_2":
                        PDOBTooltip4_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip4_2.PlacementTarget = TutorialButton4_2;
                        PDOBTooltip4_2.IsOpen = true;
                        break;
                    case "TutorialButton4_3":
                        PDOBTooltip4_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip4_3.PlacementTarget = TutorialButton4_3;
                        PDOBTooltip4_3.IsOpen = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Dismisses the tip of whichever button lost focus; closing an already closed tip changes
        /// nothing.
        /// </summary>
        private void ButtonLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                switch (((ContentControl)sender).Name)
                {
                    case "TutorialButton4_1":
                        PDOBTooltip4_1.IsOpen = false;
                        break;
                    case "TutorialButton4_2":
                        PDOBTooltip4_2.IsOpen = false;
                        break;
                    case "TutorialButton4_3":
                        PDOBTooltip4_3.IsOpen = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Closes all three tips for outside callers; exceptions are not caught here and reach the
        /// caller.
        /// </summary>
        public void CloseTutorialPage4ToolTip()
        {
            PDOBTooltip4_1.IsOpen = false;
            PDOBTooltip4_2.IsOpen = false;
            PDOBTooltip4_3.IsOpen = false;
        }
        #endregion
    }
}
