/*
 * Shows a borderless, transparent window over one screen's working area and draws one of four
 * light shapes on it: side bars, top and bottom bars, a border or a ring. The constructor
 * subscribes ChangeEnhanceLightSettings to the handler's OverlayLightSettingAction event. On load,
 * the window takes its native handle, applies OSD and bottommost styling, and hides itself with
 * opacity 0. ShowOnDisplay then sizes the border and ring, moves the window onto the screen and
 * makes it visible. Each settings event is queued to the dispatcher, shows only the chosen shape's
 * container, and then applies colour and size to that shape.
 */
using System;
using System.Windows;
using System.Diagnostics.Tracing;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Factory;
using forms = System.Windows.Forms;
using IXVEVO.ExternalDisplayControl.Helpers;

namespace IXVEVO.ExternalDisplayControl.Model.EnhanceLight
{
    public partial class OverLayLighting : Window
    {
        #region Private Members
        /// <summary>
        /// Target screen whose WorkingArea sets both the window bounds and the shape sizes; while
        /// it is null, ShowOnDisplay does nothing and the window stays at opacity 0.
        /// </summary>
        public forms.Screen Screen;
        /// <summary>
        /// Stays IntPtr.Zero until Window_Loaded sets it, so ShowOnDisplay's MoveWindow call
        /// depends on the window having loaded first.
        /// </summary>
        public IntPtr WindowHandle
    {
        get;
        private set;
    } = IntPtr.Zero;

        public ILogger _logger = null;

        #endregion
        #region Constructor
        /// <summary>
        /// The logger is fetched before the try block so that the catch can use it; any exception
        /// from InitializeComponent or the subscription is logged and swallowed, which can leave an
        /// instance with no event subscription.
        /// </summary>
        public OverLayLighting(forms.Screen screen, DisplayControls displayControls)
        {
            _logger = CreatorFactory.loggerInstance;
            try
            {
                _logger.WriteLog(EventLevel.Informational, "Inside OverlayLighting : Constructor");
                InitializeComponent();
                this.DataContext = this;

                Screen = screen;
                // From here on, every settings change raised by the handler reaches this window,
                // and the delegate keeps this window reachable from the handler.
                displayControls.EnhanceLightHandler.OverlayLightSettingAction += new EnhanceLightHandler.OverlayLightSettingsHandler(ChangeEnhanceLightSettings);
            } catch (Exception e)
            {
                _logger.LogException(e);
            }
        }
        #endregion
        #region Window Events
        /// <summary>
        /// The native handle exists by the time Loaded fires, so it is read here before anything
        /// uses it; opacity 0 keeps the window invisible at its default position until
        /// ShowOnDisplay moves it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _logger.WriteLog(EventLevel.Informational, "Inside OverlayLighting : Window_Loaded");
            WindowHandle = new WindowInteropHelper(this).Handle;
            WindowHelper.SetAsOSDStyle(WindowHandle);
            WindowHelper.SetWindowBottommost(WindowHandle);
            this.Opacity = 0;
            ShowOnDisplay();
        }
        #endregion
        #region Private Functions
        internal void ShowOnDisplay()
        {
            _logger.WriteLog(EventLevel.Informational, "Inside OverlayLighting : ShowOnDisplay");
            // Invoke runs synchronously, and when it is called on the UI thread, as from
            // Window_Loaded, the body runs inline.
            this.Dispatcher.Invoke(() =>
            {
                if (Screen != null)
                {

                    // Holds the larger of the working-area width and height, whatever the
                    // orientation.
                    int BorderHeight = 0;
                    // Set border Size
                    gBorder.Width = Screen.WorkingArea.Width;
                    gBorder.Height = Screen.WorkingArea.Height;

                    //Height and width should not be same otherwise it will go around circular and not look proper
                    gRing.Width = Screen.WorkingArea.Width;
                    gRing.Height = Screen.WorkingArea.Height;

                    //incase horizontall monitor
                    if (Screen.WorkingArea.Width > Screen.WorkingArea.Height)
                    {
                        BorderHeight = Screen.WorkingArea.Width;
                    }
                    else
                    {
                        BorderHeight = Screen.WorkingArea.Height;
                    }
                    // Integer arithmetic: a 1920x1080 working area gives 1920 * 3 / 4 = 1440 for
                    // both the ring's width and height.
                    eRing.Width = eRing.Height = BorderHeight * 3 / 4;

                    // Uses working-area coordinates, so the overlay covers the screen minus its
                    // taskbar area.
                    Interops.WinApi.MoveWindow(WindowHandle, Screen.WorkingArea.Left, Screen.WorkingArea.Top, Screen.WorkingArea.Width, Screen.WorkingArea.Height, true);
                    // Becomes visible only after the window is in place on the target screen.
                    this.Opacity = 1;
                }
            });
        }

        /// <summary>
        /// BeginInvoke queues the work and returns at once, so the event can be raised from any
        /// thread without waiting for the UI. A lightType that matches no case leaves the
        /// visibilities unchanged, and the colour and size helpers then do nothing either.
        /// </summary>
        internal void ChangeEnhanceLightSettings(LightType lightType, Color color, int size)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside OverlayLighting : ChangeEnhanceLightSettings : Details - {lightType}, {color}, {size}");
            Dispatcher.BeginInvoke(new Action(() =>
            {
                switch (lightType)
                {
                    case LightType.LeftRight:
                        gLeftRight.Visibility = Visibility.Visible;
                        gTopButtom.Visibility = Visibility.Collapsed;
                        vbBorder.Visibility = Visibility.Collapsed;
                        vbRing.Visibility = Visibility.Collapsed;
                        break;
                    case LightType.TopBottom:
                        gLeftRight.Visibility = Visibility.Collapsed;
                        gTopButtom.Visibility = Visibility.Visible;
                        vbBorder.Visibility = Visibility.Collapsed;
                        vbRing.Visibility = Visibility.Collapsed;
                        break;
                    case LightType.Border:
                        gLeftRight.Visibility = Visibility.Collapsed;
                        gTopButtom.Visibility = Visibility.Collapsed;
                        vbBorder.Visibility = Visibility.Visible;
                        vbRing.Visibility = Visibility.Collapsed;
                        break;
                    case LightType.Ring:
                        gLeftRight.Visibility = Visibility.Collapsed;
                        gTopButtom.Visibility = Visibility.Collapsed;
                        vbBorder.Visibility = Visibility.Collapsed;
                        vbRing.Visibility = Visibility.Visible;
                        break;
                }
                // Colour and size go to the same shape that was just made visible; the hidden
                // shapes keep their previous values.
                UpdateShapeColor(lightType, color);
                UpdateShapeSize(lightType, size);
            }));
        }

        /// <summary>
        /// The bars use star sizing over 100 shares. For example, size 10 gives 10* for each bar
        /// and 80* for the centre, so each bar is 10% of the span. A size up to 50 keeps the centre
        /// weight non-negative. Border and Ring use size directly, in units of the
        /// working-area-sized element that the Viewbox then scales.
        /// </summary>
        internal void UpdateShapeSize(LightType lightType, int size)
        {
            _logger.WriteLog(EventLevel.Informational, "Inside OverlayLighting : UpdateShapeSize");
            switch (lightType)
            {
                case LightType.LeftRight:
                    colLeft.Width = colRight.Width = new GridLength(size, GridUnitType.Star);
                    // The centre takes whatever is left of the 100 shares after both bars.
                    colCenterOfLeftAndRight.Width = new GridLength(100 - (2 * size), GridUnitType.Star);
                    break;
                case LightType.TopBottom:
                    colTop.Height = colBottom.Height = new GridLength(size, GridUnitType.Star);
                    colCenterOfTopAndBottom.Height = new GridLength(100 - (2 * size), GridUnitType.Star);
                    break;
                case LightType.Border:
                    gBorder.BorderThickness = new System.Windows.Thickness(size);
                    break;
                case LightType.Ring:
                    eRing.StrokeThickness = size;
                    break;
            }
        }

        /// <summary>
        /// Each rectangle or outline gets its own new SolidColorBrush built from the same colour.
        /// </summary>
        internal void UpdateShapeColor(LightType lightType, Color color)
        {
            _logger.WriteLog(EventLevel.Informational, "Inside OverlayLighting : UpdateShapeColor");
            switch (lightType)
            {
                case LightType.LeftRight:
                    rLeft.Fill = new SolidColorBrush(color);
                    rRight.Fill = new SolidColorBrush(color);
                    break;
                case LightType.TopBottom:
                    rTop.Fill = new SolidColorBrush(color);
                    rBottom.Fill = new SolidColorBrush(color);
                    break;
                case LightType.Border:
                    gBorder.BorderBrush = new SolidColorBrush(color);
                    break;
                case LightType.Ring:
                    eRing.Stroke = new SolidColorBrush(color);
                    break;
            }
        }
        #endregion
    }
}
