/*
 * Shows a borderless, transparent light overlay over one monitor's working area and lets callers
 * restyle it while it is open. When it loads, the window takes its native handle, is sent to the
 * bottom and is kept invisible until ShowOnDisplay has sized and moved it to the Screen field.
 * After that, the Update methods change colours, star proportions, thicknesses and the opacity of
 * the black centre areas through the dispatcher. UpdateOverLayVisibility picks which of the four
 * overlay layers (side, top, border or ring) is shown.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using System.Windows.Input;
using System.Windows.Media;
using IXVEVO.Displays.Log;
using System.Windows.Forms;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.ShortCut;
using IXVEVO.Displays.Common.Interop;

namespace IXVEVO.DisplayCenter.UI.Views.EnhanceLight;

/// <summary>
/// OverlayLighting.xaml 的交互逻辑
/// </summary>
public partial class OverlayLighting : Window, INotifyPropertyChanged
{
    public Screen Screen;

    #region IsToMost
    /// <summary>
    /// Starts false, so assigning false in the constructor is not a change and makes no WinApi
    /// call.
    /// </summary>
    private bool _IsTopMost;
    public bool IsToMost
    {
        get
        {
            return _IsTopMost;
        }
        set
        {
            // Only a real change raises the notification and calls WinApi. Before Window_Loaded,
            // WindowHandle is still IntPtr.Zero.
            if (_IsTopMost != value)
            {
                _IsTopMost = value;
                this.RaisePropertyChanged("IsToMost");
                if (_IsTopMost)
                {
                    WinApi.SetWindowTopmost(WindowHandle,true);
                    return;
                }
                WinApi.SetWindowBottommost(WindowHandle);
            }
        }
    }
    public event PropertyChangedEventHandler PropertyChanged;
    private void RaisePropertyChanged(string propertyName)
    {
        if (this.PropertyChanged != null)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    #endregion IsTopMost


    #region Visuals Attributes

    /// <summary>
    /// Bound to both the Width and Height of the ring canvas and its ellipse in the XAML, so the
    /// ring is always a circle of this many units.
    /// </summary>
    private int _RingDiameter = 255;

    public int RingDiameter
    {
        get { return _RingDiameter; }
        // Raises the notification on every set, even when the value is unchanged.
        set { _RingDiameter = value; RaisePropertyChanged("RingDiameter"); }
    }
    public string SoftLightText { get; set; }
    public IntPtr WindowHandle { get; private set; } = IntPtr.Zero;
    #endregion

    #region Constructor

    public OverlayLighting(Screen screen)
    {
        InitializeComponent();
        this.DataContext = this;
        Screen = screen;
        IsToMost = false;
    }

    internal void UpdateScreenParameters(Screen screen)
    {
        this.Screen = screen;
        ShowOnDisplay();
    }



    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // The native handle only exists once the window has been created, which is why it is read
        // here and not in the constructor.
        WindowHandle = new WindowInteropHelper(this).Handle;

        WinApi.SetAsOsdStyle(WindowHandle);
        WinApi.SetWindowBottommost(WindowHandle);

        // Keeps the window invisible until ShowOnDisplay has positioned it, and it stays invisible
        // if Screen is null.
        this.Opacity = 0;
        ShowOnDisplay();
    }

    internal void ShowOnDisplay()
    {
        // Dispatcher.Invoke is synchronous, so callers on other threads wait until the layout
        // change has been applied.
        Dispatcher.Invoke(() =>
        {

            if (Screen is null)
            {
                return;
            }
            // The border and ring grids are given the working-area size, so their Viewboxes
            // (Stretch Fill) map border thickness and ring diameter onto a surface of that size.
            gBorder.Width = Screen.WorkingArea.Width;
            gBorder.Height = Screen.WorkingArea.Height;
            gRing.Width = Screen.WorkingArea.Width;
            gRing.Height = Screen.WorkingArea.Height;
            // The working area leaves out the taskbar, so the overlay does not cover it.
            WinApi.MoveWindow(WindowHandle, Screen.WorkingArea.Left, Screen.WorkingArea.Top, Screen.WorkingArea.Width, Screen.WorkingArea.Height, true);

            Opacity = 1;
        });
    }

    internal void UpdateRingColor(byte a, byte r, byte g, byte b)
    {
        Dispatcher.Invoke(() =>
        {
            eRing.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
        });
    }

    internal void UpdateRingThickness(int thickness)
    {
        Dispatcher.Invoke(() =>
        {
            eRing.StrokeThickness = thickness;
        });
    }

    internal void UpdateRingDiameter(int? diameter)
    {
        // A null diameter becomes 0, which shrinks the ring to nothing.
        RingDiameter = diameter.GetValueOrDefault();
    }

    internal void UpdateLightWidth(int leftWidth, int rightWidth)
    {
        Dispatcher.Invoke(() =>
        {
            // The three columns share 100 star units. For example, left 20 and right 30 leave the
            // centre 50, giving a 20:30:50 split of the width. A sum above 100 makes the centre
            // value negative, which GridLength rejects with an exception.
            colLeft.Width = new GridLength(leftWidth, GridUnitType.Star);
            colRight.Width = new GridLength(rightWidth, GridUnitType.Star);
            colCenterOfLeftAndRight.Width = new GridLength(100 - leftWidth - rightWidth, GridUnitType.Star);
        });
    }

    internal void UpdateLightHeight(int topHeight, int bottomHeight)
    {
        Dispatcher.Invoke(() =>
        {
            // Same 100-unit rule as UpdateLightWidth, applied to rows. For example, top 10 and
            // bottom 10 leave the centre 80.
            colTop.Height = new GridLength(topHeight, GridUnitType.Star);
            colBottom.Height = new GridLength(bottomHeight, GridUnitType.Star);
            colCenterOfTopAndBottom.Height = new GridLength(100 - topHeight - bottomHeight, GridUnitType.Star);
        });
    }

    internal void UpdateBorderColor(byte a, byte r, byte g, byte b)
    {
        Dispatcher.Invoke(() =>
        {
            // A new brush is built on each call rather than changing the existing one.
            gBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
        });
    }

    internal void UpdateBorderThickness(double thickness)
    {
        Dispatcher.Invoke(() =>
        {
            gBorder.BorderThickness = new Thickness(thickness);
        });
    }

    internal void UpdateCenterOfRingOpacity(double centerOpacity)
    {
        Dispatcher.Invoke(() =>
        {
            // The centre rectangles are filled black, so this opacity sets how dark the unlit
            // middle is. At 0 the transparent window background shows through.
            rRingCenter.Opacity = centerOpacity;
        });
    }

    internal void UpdateLeftColor(byte a, byte r, byte g, byte b)
    {
        Dispatcher.Invoke(() =>
        {
            rLeft.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
        });
    }

    internal void UpdateCenterOfBorderOpacity(double centerOpacity)
    {
        Dispatcher.Invoke(() =>
        {
            rBorderCenter.Opacity = centerOpacity;
        });
    }
    internal void UpdateRightColor(byte a, byte r, byte g, byte b)
    {
        Dispatcher.Invoke(() =>
        {
            rRight.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
        });
    }

    internal void UpdateCenterOfTopAndBottomOpacity(double centerOpacity)
    {
        Dispatcher.Invoke(() =>
        {
            rCenterOfTopAndBottom.Opacity = centerOpacity;
        });
    }

    internal void UpdateCenterOfLeftAndRightOpacity(double centerOpacity)
    {
        Dispatcher.Invoke(() =>
        {
            this.rCenterOfLeftAndRight.Opacity = centerOpacity;
        });
    }

    internal void UpdateTopColor(byte a, byte r, byte g, byte b)
    {
        Dispatcher.Invoke(() =>
        {
            rTop.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
        });
    }
    internal void UpdateBottomColor(byte a, byte r, byte g, byte b)
    {
        Dispatcher.Invoke(() =>
        {
            rBottom.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(a, r, g, b));
        });
    }

    #endregion Constructor

    #region Overlay ReLocate
    internal void UpdateOverLayVisibility(LightType lightType)
    {
        Dispatcher.Invoke(() =>
        {
            // Exactly one layer is left Visible for each listed LightType. Any other value leaves
            // every layer as it was.
            switch (lightType)
            {
                case LightType.LeftRight:
                    {
                        gLeftRight.Visibility = Visibility.Visible;
                        gTopButtom.Visibility = Visibility.Hidden;
                        vbBorder.Visibility = Visibility.Hidden;
                        vbRing.Visibility = Visibility.Hidden;
                        break;
                    }
                case LightType.TopBottam:
                    {
                        gLeftRight.Visibility = Visibility.Hidden;
                        gTopButtom.Visibility = Visibility.Visible;
                        vbBorder.Visibility = Visibility.Hidden;
                        vbRing.Visibility = Visibility.Hidden;
                        break;
                    }
                case LightType.Border:
                    {
                        gLeftRight.Visibility = Visibility.Hidden;
                        gTopButtom.Visibility = Visibility.Hidden;
                        vbBorder.Visibility = Visibility.Visible;
                        vbRing.Visibility = Visibility.Hidden;
                        break;
                    }
                case LightType.Ring:
                    {
                        gLeftRight.Visibility = Visibility.Hidden;
                        gTopButtom.Visibility = Visibility.Hidden;
                        vbBorder.Visibility = Visibility.Hidden;
                        vbRing.Visibility = Visibility.Visible;
                        break;
                    }
            }
        });
    }
    #endregion Overlay ReLocate

    #region Overlay KeyCode
    private void OverLayPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        // The modifiers must match exactly, so extra held keys such as Shift stop the shortcut
        // from firing.
        if (e.Key == CommonShortCut.softLightShortCutkey && e.KeyboardDevice.Modifiers == CommonShortCut.softLightShortCutModifier)
        {
            // Passes the key event on to whichever recipients are registered for
            // EnhanceLightKeyDownMessage. If none are registered, nothing happens.
            WeakReferenceMessenger.Default.Send(new EnhanceLightKeyDownMessage
            {
                Sender = sender,
                PressedKey = e
            });
        }
    }
    #endregion
}
