/*
 * Runs a tutorial page of four image buttons, each owning a tooltip with custom placement, and
 * tracks which tooltips have been seen. The constructor pulls a logger, the monitor details and
 * the ergonomics view model from App.ServiceProvider, wires placement callbacks and Opened
 * handlers, subscribes ToolTipReset to the view model's reset event, then applies the visited
 * styles. Clicking a button opens its tooltip, the Opened handler restyles the image as visited
 * and sends a message, and losing focus closes the tooltip again. Visited entries come from the
 * static ErgonomicHelper cache, which ReadVisitedPageState fills from the registry, so restoring
 * highlights nothing until that has run.
 */
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Controls.Primitives;
using Microsoft.Extensions.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;

namespace IXVEVO.DisplayCenter.UI.ErgonomicsTutorial
{
    public partial class ErgnomicsTutorial5 : UserControl
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the serial number that keys the registry entry; when the container has no
        /// MonitorDetail this stays null and a null serial is passed on.
        /// </summary>
        private MonitorDetail monitor = null;
        /// <summary>
        /// Resolved with GetRequiredService, so construction throws if the view model is not
        /// registered, unlike the logger and monitor, which may come back null.
        /// </summary>
        private readonly ErgonomicsViewModel ergonomicReset;

        /// <summary>
        /// For resetting tooltip states in Ergonomic page while coming back from each Tutorial pages.
        /// </summary>
        public Action ErgonomicTutorialResetEvent;

        public ErgnomicsTutorial5()
        {
            // Must run first: it creates the named tooltips and images that every later line in
            // the constructor touches.
            InitializeComponent();
            _logger = App.ServiceProvider.GetService<ILogger>();
            monitor = App.ServiceProvider.GetService<MonitorDetail>();
            ergonomicReset = App.ServiceProvider.GetRequiredService<ErgonomicsViewModel>();
            // The first tooltip uses the top-placement callback while the other three share the
            // default one, so a change to one layout does not affect the first button.
            PDOBTooltip5_1.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltipTop);
            PDOBTooltip5_2.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip5_3.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip5_4.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            // All four tooltips share one Opened handler, which tells them apart by their x:Name.
            PDOBTooltip5_1.Opened += ToolTipOpenEvent;
            PDOBTooltip5_2.Opened += ToolTipOpenEvent;
            PDOBTooltip5_3.Opened += ToolTipOpenEvent;
            PDOBTooltip5_4.Opened += ToolTipOpenEvent;
            // Removing before adding matches only a handler from this same instance, so this
            // instance's ToolTipReset is attached once and the view model can clear this page's
            // highlighting.
            ergonomicReset.ErgonomicTutorialResetEvent -= ToolTipReset;
            ergonomicReset.ErgonomicTutorialResetEvent += ToolTipReset;
            // Runs last, after the images exist and the handlers are wired, so stored visits
            // override the default style set in XAML.
            RestoreToolTipState();
        }


        /// <summary>
        /// Method to restore the visited tooltip and highlight them
        /// </summary>
        private void RestoreToolTipState()
        {
            try
            {
                // Highlights only when a stored entry exists under this monitor's serial number;
                // the list itself is not read here but taken from the helper's static cache.
                if (RegistryHandler.CheckKeyNameExistance(monitor?.SerialNum, "CURRENTPAGE", "SOFTWARE\\IXVEVO\\DisplayCenter"))
                {
                    // If ReadVisitedPageState has not filled the cache, this list is null, and the
                    // foreach throws into the catch below, leaving every image in its default
                    // style.
                    var visitedToolTipList = ErgonomicHelper.GetVistedToolTipList();
                    foreach (var toolTip in visitedToolTipList)
                    {
                        // The visited list can hold tooltips from other tutorial pages; values
                        // outside the four cases here match nothing and are skipped.
                        switch(toolTip)
                        {
                            case ErgonomicsToolTips.Tooltip5_1:
                                // SetResourceReference resolves the style dynamically, so a later
                                // resource swap, such as a theme change, restyles the image
                                // without rerunning this code.
                                TutorialImage5_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip5_2:
                                TutorialImage5_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip5_3:
                                TutorialImage5_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip5_4:
                                TutorialImage5_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Reset tool tip state while toggling between each tabs 
        /// </summary>
        private void ToolTipReset()
        {
            try
            {
                // Restores the unvisited style on all four images; it neither closes open tooltips
                // nor clears the helper's cached list.
                TutorialImage5_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage5_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage5_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage5_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Change the tooltip visited state when tooltip is opened
        /// </summary>
        private void ToolTipOpenEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender is the ToolTip itself, which derives from ContentControl, and its
                // Name is the x:Name given in XAML, so renaming a tooltip there silently drops it
                // from this switch.
                string toolTip = ((ContentControl)sender).Name;
                switch (toolTip)
                {
                    case "PDOBTooltip5_1":
                        // The image is restyled before the message is sent, so the page shows the
                        // visit even if no recipient is registered.
                        TutorialImage5_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        // Broadcasts on the default WeakReferenceMessenger which tooltip was seen;
                        // any recipient registered for ErgonomicToolTipMessageModel gets it.
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip5_1 });
                        break;
                    case "PDOBTooltip5_2":
                        TutorialImage5_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip5_2 });
                        break;
                    case "PDOBTooltip5_3":
                        TutorialImage5_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip5_3 });
                        break;
                    case "PDOBTooltip5_4":
                        TutorialImage5_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel() { ErgonomicToolTip = ErgonomicsToolTips.Tooltip5_4 });
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Method to trigger on button click.
        /// </summary>
        private void ToolTipClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag is set on every click, even when the button name matches no case below.
                ApplicationSetter.IsToolTipClicked = true;
                // Here the sender is the Button, another ContentControl, so this switch keys on
                // button names, not tooltip names.
                string name = ((ContentControl)sender).Name;
                switch (name)
                {
                    case "TutorialButton5_1":
                        // The style and placement target are set before IsOpen so the popup opens
                        // already styled and the custom callback positions it against this button.
                        PDOBTooltip5_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip5_1.PlacementTarget = TutorialButton5_1;
                        // Opening raises Opened, which runs ToolTipOpenEvent and marks this
                        // tooltip visited.
                        PDOBTooltip5_1.IsOpen = true;
                        break;
                    case "TutorialButton5_2":
                        PDOBTooltip5_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip5_2.PlacementTarget = TutorialButton5_2;
                        PDOBTooltip5_2.IsOpen = true;
                        break;
                    case "TutorialButton5_3":
                        PDOBTooltip5_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip5_3.PlacementTarget = TutorialButton5_3;
                        PDOBTooltip5_3.IsOpen = true;
                        break;
                    case "TutorialButton5_4":
                        PDOBTooltip5_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip5_4.PlacementTarget = TutorialButton5_4;
                        PDOBTooltip5_4.IsOpen = true;
                        break;
                }
            }
            catch (Exception ex) {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Method to trigger on button lost focus.
        /// </summary>
        private void ButtonLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the tooltip belonging to the button that lost focus is closed; the others
                // keep their state.
                switch (((ContentControl)sender).Name)
                {
                    case "TutorialButton5_1":
                        PDOBTooltip5_1.IsOpen = false;
                        break;
                    case "TutorialButton5_2":
                        PDOBTooltip5_2.IsOpen = false;
                        break;
                    case "TutorialButton5_3":
                        PDOBTooltip5_3.IsOpen = false;
                        break;
                    case "TutorialButton5_4":
                        PDOBTooltip5_4.IsOpen = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Close use the ToolTip
        /// </summary>
        public void CloseTutorialPage5ToolTip()
        {
            // Unlike the handlers, this has no try block, so an exception here reaches the caller;
            // it closes all four tooltips whether or not they are open.
            PDOBTooltip5_1.IsOpen = false;
            PDOBTooltip5_2.IsOpen = false;
            PDOBTooltip5_3.IsOpen = false;
            PDOBTooltip5_4.IsOpen = false;
        }
    }

    #region Helper
    /// <summary>
    /// Class to handle visited ToolTip state even after MainWindow relaunch
    /// </summary>
    internal static class ErgonomicHelper
    {
        /// <summary>
        /// Must be set through SetLogger before ReadVisitedPageState runs, since that method uses
        /// it both in the try body and in its catch.
        /// </summary>
        private static ILogger logger;
        /// <summary>
        /// Registry value name for the stored state; RestoreToolTipState checks the same name as a
        /// literal, so the two must change together.
        /// </summary>
        private const string currentPageVisited = "CURRENTPAGE";

        /// <summary>
        /// A model to store the visited tool tips
        /// </summary>
        internal static VisitedPageModel visitedPageModelObj;
        /// <summary>
        /// Method to Read the Visited Page and Set Visited State
        /// </summary>
        internal static VisitedPageModel ReadVisitedPageState(string serialNumber)
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "ErgonomicHelper: RegistryReadVisitedPage");
                // Reads the JSON text stored for this serial under the DisplayCenter key.
                string visitedPageState = RegistryHandler.Read(serialNumber, currentPageVisited, "SOFTWARE\\IXVEVO\\DisplayCenter");
                // The result is cached in the static field so GetVistedToolTipList can later
                // return it without another registry read.
                visitedPageModelObj = Newtonsoft.Json.JsonConvert.DeserializeObject<VisitedPageModel>(visitedPageState);
                return visitedPageModelObj;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            // Reached only after an exception; the static field then keeps its earlier value, null
            // if no read has succeeded, and that is returned.
            return visitedPageModelObj;
        }

        /// <summary>
        /// Initializing logger to enable log entry.
        /// </summary>
        internal static void SetLogger(ILogger loggerInst)
        {
            // The first logger passed in wins and later calls are ignored, so every caller shares
            // one logger.
            if (logger == null)
            {
                logger = loggerInst;
            }
        }

        /// <summary>
        /// Get the visited Tool Tip list
        /// </summary>
        internal static List<ErgonomicsToolTips> GetVistedToolTipList()
        {
            // Returns null when no model is cached or the cached model has no list; callers
            // iterating it must expect that.
            return visitedPageModelObj?.VisitedToolTipList;
        }
    }
    #endregion
}
