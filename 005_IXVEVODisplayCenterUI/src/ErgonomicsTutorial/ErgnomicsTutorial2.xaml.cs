/*
 * Runs the second page of four hint buttons, numbered 2_1 to 2_4. A button click styles and opens
 * its tooltip; the tooltip's Opened event switches the image to the visited style and publishes an
 * ErgonomicToolTipMessageModel, and losing focus closes the tooltip. At construction, visited
 * hints are read back only if the CURRENTPAGE key exists for the monitor's serial number, and the
 * shared ErgonomicsViewModel's reset event restores every image's unvisited style. Handlers find
 * elements by their XAML Name, so renaming an element there means changing the matching case
 * string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace IXVEVO.DisplayCenter.UI.ErgonomicsTutorial
{
    /// <summary>
    /// Interaction logic for ErgnomicsTutorial2.xaml
    /// </summary>
    public partial class ErgnomicsTutorial2 : UserControl
    {
        /// <summary>
        /// Target of every handler's catch block, so a failing hint is logged rather than raised
        /// into WPF's event dispatch.
        /// </summary>
        private readonly IXVEVO.Displays.Log.ILogger _logger;
        /// <summary>
        /// Read only for SerialNum in RestoreToolTipState; when null, the ?. operator hands a null
        /// serial number to the key check.
        /// </summary>
        private readonly MonitorDetail monitor;
        /// <summary>
        /// Source of the reset event; page 1 resolves it from the same provider, so one reset
        /// reaches both pages whenever the provider returns a shared instance.
        /// </summary>
        private readonly ErgonomicsViewModel ergonomicReset;
        public Action ErgonomicTutorialResetEvent;
        /// <summary>
        /// InitializeComponent comes first because every later line uses the fields it assigns;
        /// RestoreToolTipState comes last, after the reset subscription is in place.
        /// </summary>
        public ErgnomicsTutorial2()
        {
            InitializeComponent();
            _logger = App.ServiceProvider.GetService<IXVEVO.Displays.Log.ILogger>()!;
            monitor = App.ServiceProvider.GetService<MonitorDetail>()!;
            ergonomicReset = App.ServiceProvider.GetService<ErgonomicsViewModel>()!;
            // Used by WPF only when the tooltip's Placement is Custom; the four tooltips share one
            // positioning function.
            PDOBTooltip2_1.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip2_2.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip2_3.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip2_4.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);

            // Each tooltip is its button's Button.ToolTip, so Opened fires on hover as well as on
            // click, and either counts as visiting the hint.
            PDOBTooltip2_1.Opened += ToolTipOpenEvent;
            PDOBTooltip2_2.Opened += ToolTipOpenEvent;
            PDOBTooltip2_3.Opened += ToolTipOpenEvent;
            PDOBTooltip2_4.Opened += ToolTipOpenEvent;
            // Removal compares target and method, so unsubscribing first keeps at most one
            // ToolTipReset of this instance attached.
            ergonomicReset.ErgonomicTutorialResetEvent -= new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
            ergonomicReset.ErgonomicTutorialResetEvent += new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
            RestoreToolTipState();
        }

        private void RestoreToolTipState()
        {
            try
            {
                // The literal matches page 1's CURRENTPAGE constant, so both pages make the same
                // restore decision; changing one without the other splits them.
                var isExists =
                    Displays.Utilities.RegistryHandler.CheckKeyNameExistance(monitor?.SerialNum, "CURRENTPAGE");
                if (isExists)
                {
                    // The list spans both pages and only Tooltip2_x values match below: an entry
                    // like Tooltip1_3 is skipped, and a duplicate just reapplies the same style.
                    var visitedTooTipList = ErgonomicHelper.GetVistedToolTipList();
                    foreach (var tooTip in visitedTooTipList)
                    {
                        switch (tooTip)
                        {
                            case ErgonomicsToolTips.Tooltip2_1:
                                TutorialImage2_1.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip2_2:
                                TutorialImage2_2.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip2_3:
                                TutorialImage2_3.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip2_4:
                                TutorialImage2_4.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the lookup is logged; images already restyled before it stay
                // visited.
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Runs when ErgonomicsViewModel raises its reset event, putting the unvisited image style
        /// on all four hints regardless of their current state; stored state and open tooltips are
        /// left as they are.
        /// </summary>
        private void ToolTipReset()
        {
            try
            {
                TutorialImage2_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage2_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage2_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage2_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        /// <summary>
        /// Handles Opened for each tooltip; ToolTip is a ContentControl, so its Name identifies the
        /// hint. The image is restyled first, then the hint's enum value is sent to registered
        /// recipients of the message type; with none, the send does nothing.
        /// </summary>
        private void ToolTipOpenEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                switch ((sender as ContentControl).Name)
                {
                    case "PDOBTooltip2_1":
                        TutorialImage2_1.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip2_1 });
                        break;

                    case "PDOBTooltip2_2":
                        TutorialImage2_2.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip2_2 });
                        break;

                    case "PDOBTooltip2_3":
                        TutorialImage2_3.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip2_3 });
                        break;

                    case "PDOBTooltip2_4":
                        TutorialImage2_4.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip2_4 });
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        private void ToolTipClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set before the name check, so it becomes true even when the sender matches no
                // case.
                ApplicationSetter.IsToolTipClicked = true;
                switch ((sender as ContentControl).Name)
                {
                    case "TutorialButton2_1":
                        // Style and target are assigned before IsOpen, since opening raises Opened
                        // and ToolTipOpenEvent immediately.
                        PDOBTooltip2_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip2_1.PlacementTarget = TutorialButton2_1;
                        PDOBTooltip2_1.IsOpen = true;
                        break;
                    case "TutorialButton2_2":
                        PDOBTooltip2_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip2_2.PlacementTarget = TutorialButton2_2;
                        PDOBTooltip2_2.IsOpen = true;
                        break;
                    case "TutorialButton2_3":
                        PDOBTooltip2_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip2_3.PlacementTarget = TutorialButton2_3;
                        PDOBTooltip2_3.IsOpen = true;
                        break;
                    case "TutorialButton2_4":
                        PDOBTooltip2_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip2_4.PlacementTarget = TutorialButton2_4;
                        PDOBTooltip2_4.IsOpen = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Closes only the tooltip of the button losing focus, so moving focus to another hint
        /// button closes the previous hint.
        /// </summary>
        private void ButtonLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a ContentControl makes the as cast null; the Name access
                // then throws, and the catch logs it without closing anything.
                switch ((sender as ContentControl).Name)
                {
                    case "TutorialButton2_1":
                        PDOBTooltip2_1.IsOpen = false;
                        break;
                    case "TutorialButton2_2":
                        PDOBTooltip2_2.IsOpen = false;
                        break;
                    case "TutorialButton2_3":
                        PDOBTooltip2_3.IsOpen = false;
                        break;
                    case "TutorialButton2_4":
                        PDOBTooltip2_4.IsOpen = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Lets outside code close all four tooltips; with no try/catch here, exceptions go to the
        /// caller.
        /// </summary>
        public void CloseTutorialPage2ToolTip()
        {
            PDOBTooltip2_1.IsOpen = false;
            PDOBTooltip2_2.IsOpen = false;
            PDOBTooltip2_3.IsOpen = false;
            PDOBTooltip2_4.IsOpen = false;
        }
    }
}
