/*
 * Shows a small always-on-top window for screen-edge lighting that shares the settings view model
 * with the main app. On construction it checks the on/off toggle, subscribes to display-change
 * notifications, and builds one lighting-preset entry per LightType value, with indexes 0 to 3 for
 * TV, Office, Nature and EyeComfort. It then shows the entry matching the view model's current
 * selection. Forward and back buttons cycle through these indexes with wraparound, updating both
 * the displayed style and the view model. The toggle handler reports the overlay's visibility
 * through the messenger; when the toggle is off, it restores the main window and closes the
 * widget, as any display change also does.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Utilities;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Common.Interop;
using IXVEVO.Displays.Common.Interop.Structures;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace IXVEVO.DisplayCenter.UI.Views.EnhanceLight
{
    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Interaction logic for EnhancedLightMiniWindow.xaml
    /// </summary>
    public partial class EnhancedLightMiniWindow : Window
    {
        /// <summary>
        /// Sending a left-button-down on the caption hit-test area makes Windows run its own drag
        /// loop, so the borderless window moves as if its title bar were being dragged.
        /// </summary>
        private const uint WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;

        private readonly ILogger _logger;

        /// <summary>
        /// The preset currently shown. Its Index drives forward and back cycling, and its StyleKey
        /// names the resource applied to LightMode.
        /// </summary>
        private EnhancedLightWidgetLightModel currentLightType;
        private readonly EnhanceLightSettingsViewModel _enhanceLightSettingsViewModel;
        private readonly OverlayLighting _overlayLighting;
        private readonly IDisplayHandler _displayHandler;
        public EnhancedLightMiniWindow(EnhanceLightSettingsViewModel enhanceLightSettingsViewModel, IDisplayHandler displayHandle, OverlayLighting overlayLighting, ILogger logger)
        {
            _logger = logger;
            InitializeComponent();
            _enhanceLightSettingsViewModel = enhanceLightSettingsViewModel;
            _overlayLighting = overlayLighting;
            _displayHandler = displayHandle;
            DataContext = enhanceLightSettingsViewModel;
            logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "EnhancedLightMiniWindow");
            EnhancedToggle.IsChecked = true;
            // Removed again in Window_Closing; without that, the display handler would keep a
            // reference to this window after it closes.
            _displayHandler.DeviceChanged += MonitorEnumeration;
            // Reads the view model's IsLightingTypeSelected, so it must run after
            // _enhanceLightSettingsViewModel is assigned.
            FillLightType();
        }
        /// <summary>
        /// Window handle for the Enhance light mini window
        /// </summary>
        public IntPtr WindowHandle { get; private set; }

        /// <summary>
        /// LightType List for the Enhance light mini window
        /// </summary>

        private List<EnhancedLightWidgetLightModel> LightTypeList = new();

        /// <summary>
        /// method to fill the light type list
        /// </summary>
        private void FillLightType()
        {
            try
            {
                // Each case sets Index and StyleKey explicitly, so the cycling order follows
                // Index, not the numeric order of the enum.
                foreach (LightType lightType in Enum.GetValues(typeof(LightType)))
                {
                    EnhancedLightWidgetLightModel enhancedLightWidgetLightModel = null;
                    switch (lightType)
                    {
                        case LightType.LeftRight:
                            enhancedLightWidgetLightModel = new()
                            {
                                Index = 0,
                                LightMode = LightType.LeftRight,
                                StyleKey = "LightingType1"
                            };
                            break;
                        case LightType.TopBottam:
                            enhancedLightWidgetLightModel = new()
                            {
                                Index = 1,
                                LightMode = LightType.TopBottam,
                                StyleKey = "LightingType2"
                            };
                            break;
                        case LightType.Border:
                            enhancedLightWidgetLightModel = new()
                            {
                                Index = 2,
                                LightMode = LightType.Border,
                                StyleKey = "LightingType3"
                            };
                            break;
                        case LightType.Ring:
                            enhancedLightWidgetLightModel = new()
                            {
                                Index = 3,
                                LightMode = LightType.Ring,
                                StyleKey = "LightingType4"
                            };
                            break;
                    }
                    LightTypeList.Add(enhancedLightWidgetLightModel);
                }
                // Find returns the first entry whose mode equals the view model's selection, or
                // null if there is none. A null makes the next line throw; the exception is logged
                // and LightMode keeps its current style.
                currentLightType = LightTypeList.Find(x => x.LightMode == _enhanceLightSettingsViewModel.IsLightingTypeSelected);
                // FindResource throws if the key is missing, and "as Style" yields null if the
                // resource is not a Style.
                LightMode.Style = FindResource(currentLightType.StyleKey) as Style;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        private void MonitorEnumeration(IXVEVO.DisplayCenter.Common.Enums.DeviceEnums.DeviceType deviceType, IXVEVO.DisplayCenter.Common.Enums.DeviceEnums.ConnectionStatus connectionStatus)
        {
            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Monitor enumeration Event Received: EnhancedLightMiniWindow closing");
            // Any device change closes the widget, whatever the device type or connection status;
            // neither parameter is used.
            this.Close();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle exists only once the window is loaded, so topmost placement and
            // positioning happen here rather than in the constructor.
            WindowHandle = new WindowInteropHelper(this).Handle;
            WinApi.SetWindowTopmost(WindowHandle, true);
            MoveToDefaultLocation();
        }

        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private void MoveToDefaultLocation()
        {
            // Screen.FromHandle picks the monitor holding the largest part of the window, so the
            // widget is placed on the display where it first appears.
            var monitor = System.Windows.Forms.Screen.FromHandle(WindowHandle);
            WinApi.GetWindowRect(WindowHandle, out Displays.Common.Interop.Structures.Rect windowRect);
            var initialWindowWidth = windowRect.right - windowRect.left;
            var initialWindowHeight = windowRect.bottom - windowRect.top;
            // Example: a working area at X 0 that is 1920 wide, with a 400-pixel-wide window,
            // gives tempLeft 1520, then 1220 after the 300-pixel shift. Likewise, a working area
            // at Y 0 that is 1040 high, with a 200-pixel-tall window, gives tempTop 840, then 790.
            int tempLeft = (monitor.WorkingArea.X + monitor.WorkingArea.Width) - initialWindowWidth;
            int tempTop = (monitor.WorkingArea.Y + monitor.WorkingArea.Height) - initialWindowHeight;
            tempLeft -= 300;
            tempTop -= 50;
            WinApi.MoveWindow(WindowHandle, tempLeft, tempTop, initialWindowWidth, initialWindowHeight, true);
            WinApi.MoveWindow(WindowHandle, tempLeft, tempTop, initialWindowWidth, initialWindowHeight, true);
        }

        private void WidgetCloseClick(object sender, RoutedEventArgs e)
        {
            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "EnhancedLightMiniWindow closed");
            this.Close();
        }

        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private void MoveEnhanceLightingWindow(object sender, MouseButtonEventArgs e)
        {
            // Capture is released first so the WPF element no longer holds the mouse; the caption
            // message then hands the drag to Windows, which moves the window until the button is
            // released.
            WinApi.ReleaseCapture();
            WinApi.SendMessage(new WindowInteropHelper(this).Handle, WM_NCLBUTTONDOWN, HTCAPTION, IntPtr.Zero);
        }
        private void WidgetForwardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Index 3 wraps back to 0; for indexes 0 to 2, the next index is looked up.
                // Example: Border (2) goes to Ring (3), and Ring goes to LeftRight (0).
                if (currentLightType.Index == 3)
                {
                    currentLightType = LightTypeList.Find(x => x.Index == 0);
                    LightMode.Style = FindResource(currentLightType.StyleKey) as Style;
                }
                else
                {
                    var tempIndex = currentLightType.Index + 1;
                    currentLightType = LightTypeList.Find(x => x.Index == tempIndex);
                    // If no entry has that index, the displayed style is left unchanged.
                    if (currentLightType != null)
                    {
                        LightMode.Style = FindResource(currentLightType.StyleKey) as Style;
                    }
                }
                // Writes the selection back to the shared view model, so the main app's lighting
                // setting follows the widget.
                _enhanceLightSettingsViewModel.IsLightingTypeSelected = currentLightType.LightMode;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        private void WidgetBackWardClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mirrors the forward handler: index 0 wraps to 3, and any other index steps back
                // by one. Example: TopBottam (1) goes to LeftRight (0), and LeftRight to Ring (3).
                if (currentLightType.Index == 0)
                {
                    currentLightType = LightTypeList.Find(x => x.Index == 3);
                    LightMode.Style = FindResource(currentLightType.StyleKey) as Style;
                }
                else
                {
                    var tempIndex = currentLightType.Index - 1;
                    currentLightType = LightTypeList.Find(x => x.Index == tempIndex);
                    if (currentLightType != null)
                    {
                        LightMode.Style = FindResource(currentLightType.StyleKey) as Style;
                    }
                }
                
                _enhanceLightSettingsViewModel.IsLightingTypeSelected = currentLightType.LightMode;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        private void EnhancedToggle_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "EnhancedLightMiniWindow toggle button click");
                // Sent on every call, before the IsChecked test, carrying the overlay's current
                // Visibility and marked FromWidget.
                WeakReferenceMessenger.Default.Send(new EnhanceLightMessageModel
                {
                    EnhanceLightVisibility = _overlayLighting.Visibility,
                    FromWidget = true
                });
                // IsChecked is a nullable bool, so comparing it with false skips both true and the
                // indeterminate null.
                if (EnhancedToggle.IsChecked == false)
                {
                    _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "EnhancedLightMiniWindow toggle button off click showing main app, Closing widget");
                    // The main window is fetched from the app's service provider; if none is
                    // registered, GetService returns null, nothing is shown, and the widget still
                    // closes.
                    MainWindow mainWindow = (MainWindow)App.ServiceProvider.GetService(typeof(MainWindow));
                    mainWindow?.ShowMainWindow();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Unsubscribing here covers every close path: the close button, the toggle, and a
            // display change itself.
            _displayHandler.DeviceChanged -= MonitorEnumeration;
        }
    }
}
