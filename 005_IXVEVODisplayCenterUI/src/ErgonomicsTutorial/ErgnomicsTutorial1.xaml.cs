/*
 * Runs one page of four hint buttons. Clicking a button opens its tooltip; the tooltip's Opened
 * event swaps the button image to the visited style and sends an ErgonomicToolTipMessageModel
 * through WeakReferenceMessenger, and the button losing focus closes the tooltip. At construction,
 * hints already seen are restyled, but only when the CURRENTPAGE key exists for the monitor's
 * serial number. The shared ErgonomicsViewModel's reset event returns all four images to the
 * unvisited style. Every handler picks its element by the Name set in the XAML.
 */
#region

using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Extensions.DependencyInjection;

#endregion

namespace IXVEVO.DisplayCenter.UI.ErgonomicsTutorial
{
    /// <summary>
    /// Interaction logic for ErgnomicsTutorial1.xaml
    /// </summary>
    public partial class ErgnomicsTutorial1 : UserControl
    {
        /// <summary>
        /// Receives the exceptions caught by every handler, so a failing hint is logged instead of
        /// escaping into WPF event dispatch.
        /// </summary>
        private readonly IXVEVO.Displays.Log.ILogger _logger;
        /// <summary>
        /// Only SerialNum is read, to scope the key check in RestoreToolTipState; a null monitor
        /// passes a null serial number through the ?. operator.
        /// </summary>
        private readonly MonitorDetail monitor;
        /// <summary>
        /// Key name whose presence under the monitor's serial number decides whether visited hints
        /// are restored; page 2 checks the same literal.
        /// </summary>
        private const string currentPageVisited = "CURRENTPAGE";
        private readonly ErgonomicsViewModel ergonomicReset;
        /// <summary>
        /// InitializeComponent must run first because it creates the named tooltips and images used
        /// below, and RestoreToolTipState runs last so restored styles land on elements that
        /// already exist.
        /// </summary>
        public ErgnomicsTutorial1()
        {
            InitializeComponent();
            _logger = App.ServiceProvider.GetService<IXVEVO.Displays.Log.ILogger>()!;
            monitor = App.ServiceProvider.GetService<MonitorDetail>()!;
            ergonomicReset = App.ServiceProvider.GetService<ErgonomicsViewModel>()!;
            // WPF calls this placement callback only when a tooltip's Placement is Custom.
            PDOBTooltip1_1.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip1_2.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip1_3.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);
            PDOBTooltip1_4.CustomPopupPlacementCallback =
                new CustomPopupPlacementCallback(ToolTipPositioning.PositionTooltip);

            // Opened fires whether the tooltip shows from hovering the button or from
            // ToolTipClicked setting IsOpen, so both paths mark the hint visited.
            PDOBTooltip1_1.Opened += ToolTipOpenEvent;
            PDOBTooltip1_2.Opened += ToolTipOpenEvent;
            PDOBTooltip1_3.Opened += ToolTipOpenEvent;
            PDOBTooltip1_4.Opened += ToolTipOpenEvent;
            // Delegate removal matches target and method, so removing first leaves this instance's
            // ToolTipReset subscribed at most once.
            ergonomicReset.ErgonomicTutorialResetEvent -= new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
            ergonomicReset.ErgonomicTutorialResetEvent += new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
            Loaded += (s, e) =>
            {
                ergonomicReset.ErgonomicTutorialResetEvent -= new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
                ergonomicReset.ErgonomicTutorialResetEvent += new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
            };
            Unloaded += (s, e) =>
                ergonomicReset.ErgonomicTutorialResetEvent -= new ErgonomicsViewModel.ErgonomicTutorialReset(ToolTipReset);
            RestoreToolTipState();
        }

        /// <summary>
        /// When the key check is false, the images keep their XAML style. The visited list may hold
        /// hints of both pages and the switch acts only on this page's four: for a list of
        /// Tooltip1_2 and Tooltip2_1, only TutorialImage1_2 changes here.
        /// </summary>
        private void RestoreToolTipState()
        {
            try
            {
                var isExists =
                    Displays.Utilities.RegistryHandler.CheckKeyNameExistance(monitor?.SerialNum, currentPageVisited);
                if (isExists)
                {
                    var visitedTooTipList = ErgonomicHelper.GetVistedToolTipList();
                    foreach (var tooTip in visitedTooTipList)
                    {
                        switch (tooTip)
                        {
                            case ErgonomicsToolTips.Tooltip1_1:
                                // SetResourceReference binds the style dynamically, so the image
                                // follows later changes to the resource, and a missing key leaves
                                // the default style without throwing.
                                TutorialImage1_1.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip1_2:
                                TutorialImage1_2.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip1_3:
                                TutorialImage1_3.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                            case ErgonomicsToolTips.Tooltip1_4:
                                TutorialImage1_4.SetResourceReference(FrameworkElement.StyleProperty,
                                    "PDOPToolTipVisitedImage");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the key check or list lookup is logged; images restyled before
                // it keep the visited style.
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Reset handler: sets the unvisited style on all four images whatever their state, leaving
        /// stored state and any open tooltip untouched.
        /// </summary>
        private void ToolTipReset()
        {
            try
            {
                TutorialImage1_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage1_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage1_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
                TutorialImage1_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOPToolTipImage");
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// The sender is the ToolTip itself, a ContentControl, whose Name selects the image and
        /// enum value. The image is restyled before the message is sent; WeakReferenceMessenger
        /// delivers to currently registered recipients of ErgonomicToolTipMessageModel and does
        /// nothing if there are none.
        /// </summary>
        private void ToolTipOpenEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                switch ((sender as ContentControl).Name)
                {
                    case "PDOBTooltip1_1":
                        TutorialImage1_1.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip1_1 });
                        break;

                    case "PDOBTooltip1_2":
                        TutorialImage1_2.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip1_2 });
                        break;
                    case "PDOBTooltip1_3":
                        TutorialImage1_3.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip1_3 });
                        break;

                    case "PDOBTooltip1_4":
                        TutorialImage1_4.SetResourceReference(FrameworkElement.StyleProperty,
                            "PDOPToolTipVisitedImage");
                        WeakReferenceMessenger.Default.Send(new ErgonomicToolTipMessageModel()
                            { ErgonomicToolTip = ErgonomicsToolTips.Tooltip1_4 });
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// ApplicationSetter.IsToolTipClicked is set before the name check, so it becomes true even
        /// for a sender matching no case.
        /// </summary>
        private void ToolTipClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                ApplicationSetter.IsToolTipClicked = true;
                switch ((sender as ContentControl).Name)
                {
                    case "TutorialButton1_1":
                        // Target and style are set before IsOpen because opening raises Opened,
                        // which runs ToolTipOpenEvent at once.
                        PDOBTooltip1_1.PlacementTarget = TutorialButton1_1;
                        PDOBTooltip1_1.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip1_1.IsOpen = true;
                        break;
                    case "TutorialButton1_2":
                        PDOBTooltip1_2.PlacementTarget = TutorialButton1_2;
                        PDOBTooltip1_2.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip1_2.IsOpen = true;
                        break;
                    case "TutorialButton1_3":
                        PDOBTooltip1_3.PlacementTarget = TutorialButton1_3;
                        PDOBTooltip1_3.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip1_3.IsOpen = true;
                        break;
                    case "TutorialButton1_4":
                        PDOBTooltip1_4.PlacementTarget = TutorialButton1_4;
                        PDOBTooltip1_4.SetResourceReference(FrameworkElement.StyleProperty, "PDOBTooltipStyle");
                        PDOBTooltip1_4.IsOpen = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Closes only the tooltip of the button that lost focus, so moving to another hint button
        /// closes the previous hint.
        /// </summary>
        private void ButtonLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                switch ((sender as ContentControl).Name)
                {
                    case "TutorialButton1_1":
                        PDOBTooltip1_1.IsOpen = false;
                        break;
                    case "TutorialButton1_2":
                        PDOBTooltip1_2.IsOpen = false;
                        break;
                    case "TutorialButton1_3":
                        PDOBTooltip1_3.IsOpen = false;
                        break;
                    case "TutorialButton1_4":
                        PDOBTooltip1_4.IsOpen = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        /// <summary>
        /// Lets code outside the control close all four tooltips; it has no try/catch, so
        /// exceptions reach the caller.
        /// </summary>
        public void CloseTutorialPage1ToolTip()
        {
            PDOBTooltip1_1.IsOpen = false;
            PDOBTooltip1_2.IsOpen = false;
            PDOBTooltip1_3.IsOpen = false;
            PDOBTooltip1_4.IsOpen = false;
        }
    }
}
