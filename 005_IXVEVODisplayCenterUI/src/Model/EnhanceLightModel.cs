/*
 * Holds the state behind an on-screen light for one monitor and pushes color, size, transparency
 * and brightness changes to that monitor's overlay and brightness control. The constructor reads
 * the monitor's brightness, rescales it to a 0–100 slider value and sizes the slider limits from
 * the screen's working area. The color, size and transparency setters call UpdateColor or
 * UpdateLightSize, which pick the overlay edges to redraw from the light type given at
 * construction. Brightness changes go to the display handler and are broadcast through
 * WeakReferenceMessenger. ApplyToScreen resends the whole current state and makes the overlay
 * visible, and most overlay calls log exceptions instead of throwing them.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using IXVEVO.DisplayCenter.UI.Extensions;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Views.EnhanceLight;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using CommunityToolkit.Mvvm.Messaging;

namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// _lightType is assigned only in the constructor, so each instance drives one kind of light
    /// for its whole life.
    /// </summary>
    public class EnhanceLightModel : INotifyPropertyChanged
    {
        #region Private Variables
        /// <summary>
        /// displayHandler as a class level variable
        /// </summary>
        private readonly IDisplayHandler _displayHandler;

        /// <summary>
        /// Logger as a class level variable
        /// </summary>
        private readonly IXVEVO.Displays.Log.ILogger _logger;

        /// <summary>
        /// Gradient collection of Light's Color slider
        /// </summary>
        private GradientStopCollection gscColorSlider = new GradientStopCollection
        {
            new GradientStop((Color)ColorConverter.ConvertFromString("#35A8F7"), 0), //Blue
            new GradientStop((Color)ColorConverter.ConvertFromString("#FFFFFF"), 0.5), //White
            new GradientStop((Color)ColorConverter.ConvertFromString("#FFCE5D"), 1) //Orange
        };

        /// <summary>
        /// Sets the intial value of the slider to 50% at load
        /// </summary>
        private const double defaultColorSlider = 0.5;

        /// <summary>
        /// Sets the default width of the light
        /// </summary>
        private const int defaultWidth = 30;

        /// <summary>
        /// Sets the default transparency of the light
        /// </summary>
        private const int defaultTransparency = 255;

        /// <summary>
        /// a class level variable to store the Brightness Ratio 
        /// </summary>
        double brightnessRatio;

        /// <summary>
        /// Light type which is currently activated for a display
        /// </summary>
        private IXVEVO.DisplayCenter.Enums.LightType _lightType { get; set; }

       ///<summary>
       /// MonitorDetail as a class level variable
       ///</summary>
        private readonly MonitorDetail _monitorDetail;

        /// <summary>
        /// Stores diameter of ring light
        /// </summary>
        private int ringDiameter;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised through RaisePropertyChanged with the property name as a string literal, so
        /// renaming a property means changing its literal too.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// The services and light type must be stored before SelectedBrightness and
        /// UpdateSliderValues run, because both call into the display handler or the overlay.
        /// Assigning through the SelectedBrightness setter writes the reading back to the monitor
        /// and broadcasts it, unless it normalizes to 0, which the setter treats as no change.
        /// </summary>
        public EnhanceLightModel(MonitorDetail monitorDetail, IDisplayHandler displayHandler, IXVEVO.Displays.Log.ILogger logger, IXVEVO.DisplayCenter.Enums.LightType lightType)
        {
            _monitorDetail = monitorDetail;
            _displayHandler = displayHandler;
            _logger = logger;
            _lightType = lightType;

            //Get the current brightness from the monitor
            _displayHandler.GetBrightness(_monitorDetail.SerialNum, out int brightness, out int MonitorBrightnessMaxValue);

            // calculate the brightnessRatio to use it to normalize the brightness to 0 to 100
            brightnessRatio = MonitorBrightnessMaxValue / 100.0;
            // A maximum of 100 gives 1 and a maximum of 0 gives 0. 0 is replaced by 1 so the
            // division below and the multiplication in SetBrightness keep the monitor's raw scale.
            if (brightnessRatio == 0)
            {
                brightnessRatio = 1;
            }

            // normalize the brightness to 0 to 100
            SelectedBrightness = (int)(brightness / brightnessRatio); 

            // Runs after the brightness step. It does nothing when the monitor has no overlay,
            // which leaves MaxLightSize at 50 and MinLightSize at 1.
            UpdateSliderValues();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sets the Color radio Button
        /// </summary>
        private bool colorIsChecked = true;
        /// <summary>
        /// Checking re-applies the preset slider's current position, so Red, Green, Blue and the
        /// overlay switch back to the preset color; unchecking only notifies.
        /// </summary>
        public bool ColorIsChecked
        {
            set
            {
                if (colorIsChecked != value)
                {
                    // Stored before re-applying: the ColorSlider setter sets ColorIsChecked = true
                    // again, and because the field already holds true that inner call returns
                    // without re-entering.
                    colorIsChecked = value;
                    if (value)
                    {
                        ColorSlider = colorSlider;
                    }
                    RaisePropertyChanged("ColorIsChecked");
                }
            }
            get
            {
                return colorIsChecked;
            }
        }

        /// <summary>
        /// Sets the CustomColor radio Button
        /// </summary>
        bool customColorIsChecked;
        /// <summary>
        /// Checking re-applies the custom slider's position so the overlay shows the custom color
        /// again. The CustomColorSlider setter does not touch this flag, and neither radio property
        /// clears the other here.
        /// </summary>
        public bool CustomColorIsChecked
        {
            set
            {
                if (customColorIsChecked != value)
                {
                    customColorIsChecked = value;
                    if (value)
                    {
                        CustomColorSlider = customColorSlider;
                    }
                    RaisePropertyChanged("CustomColorIsChecked");
                }
            }
            get
            {
                return customColorIsChecked;
            }
        }

        /// <summary>
        /// Gets and sets the redvalue sent
        /// </summary>
        byte red = 255;
        /// <summary>
        /// Red, Green and Blue only store and notify. The overlay is updated when a slider setter
        /// calls UpdateColor after all three are assigned, so a slider move reaches the overlay as
        /// one complete color.
        /// </summary>
        public byte Red
        {
            set
            {
                if (red != value)
                {
                    red = value;
                    RaisePropertyChanged("Red");
                }
            }
            get
            {
                return red;
            }
        }

        /// <summary>
        /// Gets and sets the green value sent
        /// </summary>
        byte green = 255;
        public byte Green
        {
            set
            {
                if (green != value)
                {
                    green = value;
                    RaisePropertyChanged("Green");
                }
            }
            get
            {
                return green;
            }
        }

        /// <summary>
        /// Gets and sets the blue value sent
        /// </summary>
        byte blue = 255;
        public byte Blue
        {
            set
            {
                if (blue != value)
                {
                    blue = value;
                    RaisePropertyChanged("Blue");
                }
            }
            get
            {
                return blue;
            }
        }

        /// <summary>
        /// During index change of Color slider the Color of light will be changed based on color code
        /// </summary>
        double colorSlider = 0.5;
        /// <summary>
        /// No equality check: every assignment, even of the same value, recomputes the color and
        /// redraws the overlay, which is what ColorIsChecked relies on to re-apply it.
        /// </summary>
        public double ColorSlider
        {
            set
            {
                colorSlider = value;
                RaisePropertyChanged("ColorSlider");
                // The color comes from the GetRelativeColor extension over gscColorSlider, whose
                // stops sit at 0, 0.5 and 1; the default 0.5 lies exactly on the middle stop.
                var color = gscColorSlider.GetRelativeColor(colorSlider);
                ColorSliderThumbColor = new SolidColorBrush(color);
                Red = color.R; Green = color.G; Blue = color.B;
                UpdateColor();
                // Moving the preset slider marks the preset option as checked; when colorIsChecked
                // is already true this returns at once.
                ColorIsChecked = true;
            }
            get
            {
                return colorSlider;
            }
        }

        /// <summary>
        /// Sets the default lightSize
        /// </summary>
        int lightSize = defaultWidth;
        /// <summary>
        /// A change updates the thumb brush and the overlay's width, height, border or ring
        /// thickness through UpdateLightSize. The setter does not clamp to MinLightSize or
        /// MaxLightSize.
        /// </summary>
        public int LightSize
        {
            set
            {
                if (lightSize != value)
                {
                    lightSize = value;
                    RaisePropertyChanged("LightSize");
                    UpdateLightSize();
                }
            }
            get
            {
                return lightSize;
            }
        }

        /// <summary>
        /// Gets and sets the max pixel of a light
        /// </summary>
        int maxLightSize = 50;
        /// <summary>
        /// Upper slider limit. It starts at 50 and is replaced by UpdateSliderValues according to
        /// light type and screen size; setting it only notifies and does not move LightSize.
        /// </summary>
        public int MaxLightSize
        {
            set
            {
                if (maxLightSize != value)
                {
                    maxLightSize = value;
                    RaisePropertyChanged("MaxLightSize");
                }
            }
            get
            {
                return maxLightSize;
            }
        }

        /// <summary>
        /// Gets and sets the min pixel of a light
        /// </summary>
        int minLightSize = 1;
        /// <summary>
        /// Lower slider limit. UpdateSliderValues raises it to 10 for border lights and 50 for ring
        /// lights, without moving LightSize.
        /// </summary>
        public int MinLightSize
        {
            set
            {
                if (minLightSize != value)
                {
                    minLightSize = value;
                    RaisePropertyChanged("MinLightSize");
                }
            }
            get
            {
                return minLightSize;
            }
        }

        /// <summary>
        /// Transparency shall be disabled if user tries to set opacity to 0
        /// </summary>
        int transparency = 1;
        /// <summary>
        /// Overlay alpha is 255 minus this value, so 0 draws fully opaque and 255 fully
        /// transparent; the initial 1 gives alpha 254. Keep it within 0–255 so the byte cast of the
        /// alpha keeps that meaning.
        /// </summary>
        public int Transparency
        {
            set
            {
                if (transparency != value)
                {
                    transparency = value;
                    RaisePropertyChanged("Transparency");
                    // The thumb color follows transparency as a fraction of 255 on
                    // gscCommonSlider: for example 51 maps to position 0.2.
                    ColorSliderThumbColor = new SolidColorBrush(gscCommonSlider.GetRelativeColor(Convert.ToDouble(transparency) / 255));
                    UpdateColor();
                }
            }
            get
            {
                return transparency;
            }
        }

        /// <summary>
        /// Gets and sets thumb color
        /// </summary>
        SolidColorBrush colorSliderThumbColor = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Shared by the color, transparency and size sliders, so whichever setter ran last decides
        /// the brush. Changes are detected by color value, so a new brush of the same color raises
        /// nothing, and a null value throws on value.Color.
        /// </summary>
        public SolidColorBrush ColorSliderThumbColor
        {
            set
            {
                if (value.Color != colorSliderThumbColor.Color)
                {
                    colorSliderThumbColor = value;
                    RaisePropertyChanged("ColorSliderThumbColor");
                }
            }
            get
            {
                return colorSliderThumbColor;
            }
        }

        /// <summary>
        /// CustomColor Slider
        /// </summary>
        private double customColorSlider = 0.5;
        /// <summary>
        /// Like ColorSlider, every assignment recomputes the color and redraws the overlay. The
        /// first and last stops of gscCustomSlider share one color value, so both ends of the
        /// slider give the same light.
        /// </summary>
        public double CustomColorSlider
        {
            set
            {
                customColorSlider = value;
                RaisePropertyChanged("CustomColorSlider");
                var color = gscCustomSlider.GetRelativeColor(customColorSlider);
                CustomColorSliderThumbColor = new SolidColorBrush(color);
                Red = color.R; Green = color.G; Blue = color.B;
                UpdateColor();
            }
            get
            {
                return customColorSlider;
            }
        }

        /// <summary>
        /// Gradient collection of CustomColor Slider
        /// </summary>
        GradientStopCollection gscCustomSlider = new GradientStopCollection
            {
                new GradientStop((Color)ColorConverter.ConvertFromString("#FF0000"), 0), //Red
                new GradientStop((Color)ColorConverter.ConvertFromString("#FF9700"), 0.15), //Light OrangeYellow
                new GradientStop((Color)ColorConverter.ConvertFromString("#CEFF00"), 0.225), //LightGreenYellow
                new GradientStop((Color)ColorConverter.ConvertFromString("#32FF00"), 0.3), //LightGreen
                new GradientStop((Color)ColorConverter.ConvertFromString("#00FF67"), 0.375), //LightCyan
                new GradientStop((Color)ColorConverter.ConvertFromString("#00FFFF"), 0.45), //Cyan
                new GradientStop((Color)ColorConverter.ConvertFromString("#0068FF"), 0.525), //Blue
                new GradientStop((Color)ColorConverter.ConvertFromString("#2B00FF"), 0.6), //Blue Violet
                new GradientStop((Color)ColorConverter.ConvertFromString("#5600FF"), 0.675), //Dark Slate Blue
                new GradientStop((Color)ColorConverter.ConvertFromString("#CD00FF"), 0.75), //Blue Violet
                new GradientStop((Color)ColorConverter.ConvertFromString("#FF009E"), 0.825), //ledium Violet Red
                new GradientStop((Color)ColorConverter.ConvertFromString("#FF0000"), 1) //Red
            };

        /// <summary>
        /// Sets the ThumbColor of the customcolor slider thumb
        /// </summary>
        SolidColorBrush customColorSliderThumbColor = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        /// <summary>
        /// Compared by brush reference, unlike ColorSliderThumbColor, so each new brush from
        /// CustomColorSlider raises a notification even when the color is unchanged.
        /// </summary>
        public SolidColorBrush CustomColorSliderThumbColor
        {
            set
            {
                if (customColorSliderThumbColor != value)
                {
                    customColorSliderThumbColor = value;
                    RaisePropertyChanged("CustomColorSliderThumbColor");
                }
            }
            get
            {
                return customColorSliderThumbColor;
            }
        }

        /// <summary>
        /// Gradient collection of Light's slider
        /// </summary>
        GradientStopCollection gscCommonSlider = new GradientStopCollection
        {
            new GradientStop((Color)ColorConverter.ConvertFromString("#17486b"), 0),
            new GradientStop((Color)ColorConverter.ConvertFromString("#36a4f1"), 1)
        };

        /// <summary>
        /// Gets and sets brightness value
        /// </summary>
        int selectedBrightness = 0;
        /// <summary>
        /// Holds brightness on the 0–100 slider scale. The field and notification change only after
        /// the monitor accepts the scaled value; on failure the old value stays and a warning is
        /// logged. A successful change is also broadcast as a BrightnessMessageModel with a null
        /// first argument.
        /// </summary>
        public int SelectedBrightness
        {
            set
            {
                // An equal value skips the monitor write entirely, including a reading of 0 at
                // construction.
                if (value != selectedBrightness)
                { 
                    if (SetBrightness(value))
                    {
                        selectedBrightness = value;
                        RaisePropertyChanged("SelectedBrightness");
                        WeakReferenceMessenger.Default.Send(new BrightnessMessageModel(null, value));
                    }
                }
            }
            get
            {
                return selectedBrightness;
            }
        }

        /// <summary>
        /// To Set Brightness
        /// </summary>
        public bool SetBrightness()
        {
            // Re-sends the stored slider value, scaled back to the monitor's range by
            // brightnessRatio: with ratio 1, a value of 40 is sent as 40. Returns false and logs a
            // warning if the handler reports failure.
            if (_displayHandler.SetBrightness(_monitorDetail.SerialNum, (int)(selectedBrightness * brightnessRatio)))
            {
                return true;
            }
            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Warning, "EnhanceLightModel Brightness setvcp Failed:" + selectedBrightness.ToString());
            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Update Color Light
        /// </summary>
        private void UpdateColor()
        {
            // Inverts transparency into alpha: for example transparency 55 gives alpha 200.
            int alpha = defaultTransparency - transparency;
            try
            {
                // Only the edges that belong to this light type are recolored, and other LightType
                // values change nothing. A null overlay is skipped by ?., and a failed cast or
                // overlay error ends at the catch and is logged.
                switch (_lightType)
                {
                    case IXVEVO.DisplayCenter.Enums.LightType.LeftRight:
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateLeftColor((byte)alpha, red, green, blue);
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRightColor((byte)alpha, red, green, blue);
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.TopBottam:
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateBottomColor((byte)alpha, red, green, blue);
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateTopColor((byte)alpha, red, green, blue);
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.Border:
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateBorderColor((byte)alpha, red, green, blue);
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.Ring:
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRingColor((byte)alpha, red, green, blue);
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Update the length of the rectangle
        /// </summary>
        private void UpdateLightSize()
        {
            try
            {
                // Side and top/bottom lights place the thumb at size / 50, matching their fixed
                // maximum; border and ring lights divide by the screen-derived maxLightSize. For
                // example, size 30 with maximum 50 gives position 0.6.
                switch (_lightType)
                {
                    case IXVEVO.DisplayCenter.Enums.LightType.LeftRight:
                        ColorSliderThumbColor = new SolidColorBrush(gscCommonSlider.GetRelativeColor(Convert.ToDouble(lightSize) / 50));
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateLightWidth(lightSize, lightSize);
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.TopBottam:
                        ColorSliderThumbColor = new SolidColorBrush(gscCommonSlider.GetRelativeColor(Convert.ToDouble(lightSize) / 50));
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateLightHeight(lightSize, lightSize);
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.Border:
                        ColorSliderThumbColor = new SolidColorBrush(gscCommonSlider.GetRelativeColor(Convert.ToDouble(lightSize) / maxLightSize));
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateBorderThickness(lightSize);
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.Ring:
                        ColorSliderThumbColor = new SolidColorBrush(gscCommonSlider.GetRelativeColor(Convert.ToDouble(lightSize) / maxLightSize));
                        ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRingThickness(lightSize);
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// To rasie the Property Change
        /// </summary>
        /// <param name="propertyName"></param>
        private void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional invoke does nothing when no view has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// To Set Brightness
        /// </summary>
        private bool SetBrightness(int selectBrightness)
        {
            // Tests a proposed 0–100 value against the monitor before the SelectedBrightness
            // setter stores it. The value is multiplied by brightnessRatio, so with ratio 1 a
            // value of 75 is sent unchanged.
            if (_displayHandler.SetBrightness(_monitorDetail.SerialNum, (int)(selectBrightness * brightnessRatio)))
            {
                return true;
            }
            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Warning, "EnhanceLightModel Brightness setvcp Failed:" + selectBrightness.ToString());
            return false;
        }

        /// <summary>
        /// To Adjust the Ring light size based on the  monitor screen size
        /// </summary>
        /// <param name="screenWidth"></param>
        /// <param name="screenHeight"></param>
        private void AdjustRingValueBasedOnScreenSize(int? screenWidth, int? screenHeight)
        {
            try
            {
                // The old size and maximum are captured before MaxLightSize changes, because the
                // scaling below needs the old maximum.
                int currentLightSizeValue = LightSize;
                int currentMaxPixelValue = MaxLightSize;
                // The height is used only when both sizes are known and the height is larger;
                // otherwise the width is used, or 0 if it is null. This picks the larger
                // dimension, so a 1920×1080 working area gives 1920.
                int screenSize = (screenHeight > screenWidth && screenHeight != null && screenWidth != null) ? screenHeight.GetValueOrDefault() : screenWidth.GetValueOrDefault();

                // Integer arithmetic: 1920 gives a diameter of 1440. The diameter is kept in
                // ringDiameter for ApplyToScreen.
                ringDiameter = (screenSize * 3) / 4; // 75% of the screenHeight
                // Set before LightSize so that the LightSize setter's call to UpdateLightSize
                // divides by the new maximum; 1440 gives 720.
                MaxLightSize = (ringDiameter / 2);

                // Scales LightSize by the same factor as the maximum so the slider keeps its
                // relative position: from 50 to 720 the factor is 13.4, and size 30 becomes 30 +
                // 30 × 13.4 = 432, still 0.6 of the range.
                float perChange = (float)(MaxLightSize - currentMaxPixelValue) / (float)currentMaxPixelValue;
                LightSize = (int)(currentLightSizeValue + (currentLightSizeValue * perChange));

                if (LightSize > MaxLightSize)
                {
                    LightSize = MaxLightSize;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }

        }

        /// <summary>
        /// To Adjust Border Light Size Based on Monitor Resolution
        /// </summary>
        /// <param name="screenWidth"></param>
        /// <param name="screenHeight"></param>
        private void AdjustBorderValueBasedOnScreenSize(int? screenWidth, int? screenHeight)
        {
            try
            {
                // The old values are captured before the maximum is replaced, as in the ring path.
                int currentLightSizeValue = LightSize;
                int currentMaxPixelValue = MaxLightSize;

                // handle (W NULL or H NULL) or (W < H): screen size = width; else screen size = height
                MaxLightSize =
                    (screenHeight > screenWidth
                        && screenHeight != null
                        && screenWidth != null)
                            ? (screenWidth.GetValueOrDefault() / 2) + 1 : (screenHeight.GetValueOrDefault() / 2) + 1;

                // The new maximum is half the smaller dimension plus one: 1920×1080 gives 1080 / 2
                // + 1 = 541, and a missing height gives 1. The size then scales by (541 − 50) / 50
                // = 9.82, so 30 becomes 324 after truncation; unlike the ring path, no clamp
                // follows.
                float perChange = (float)(MaxLightSize - currentMaxPixelValue) / (float)currentMaxPixelValue;
                LightSize = (int)(currentLightSizeValue + (currentLightSizeValue * perChange));
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Applies to screen
        /// </summary>
        public void ApplyToScreen()
        {
            // Resends the whole state at once: brightness first, then for the light type its
            // color, size, a center opacity of 0 and, for rings, the stored diameter. Finally the
            // overlay is asked to show this light type. ringDiameter stays 0 until
            // AdjustRingValueBasedOnScreenSize has run.
            try
            {
                int alpha = defaultTransparency - transparency;
                
                // The result is not checked here; a failure has already been logged as a warning
                // inside SetBrightness.
                SetBrightness(SelectedBrightness);
                // Without an overlay, only the brightness is applied.
                if ((OverlayLighting)_monitorDetail.OverlayLighting != null)
                {
                    switch (_lightType)
                    {
                        case IXVEVO.DisplayCenter.Enums.LightType.LeftRight:
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateLeftColor((byte)alpha, red, green, blue);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRightColor((byte)alpha, red, green, blue);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateLightWidth(lightSize, lightSize);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateCenterOfLeftAndRightOpacity(0);
                            break;

                        case IXVEVO.DisplayCenter.Enums.LightType.TopBottam:
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateTopColor((byte)alpha, red, green, blue);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateBottomColor((byte)alpha, red, green, blue);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateLightHeight(lightSize, lightSize);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateCenterOfTopAndBottomOpacity(0);
                            break;

                        case IXVEVO.DisplayCenter.Enums.LightType.Border:
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateBorderColor((byte)alpha, red, green, blue);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateBorderThickness(lightSize);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateCenterOfBorderOpacity(0);
                            break;

                        case IXVEVO.DisplayCenter.Enums.LightType.Ring:
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRingColor((byte)alpha, red, green, blue);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRingThickness(lightSize);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateRingDiameter(ringDiameter);
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateCenterOfRingOpacity(0);
                            break;
                    }

                    ((OverlayLighting)_monitorDetail.OverlayLighting)?.UpdateOverLayVisibility(_lightType);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// To Update the slider value once the screen size available
        /// </summary>
        public void UpdateSliderValues()
        {
            // Needs an overlay to read the screen's working area; without one the limits keep
            // their current values. MinLightSize is set after the adjustment, and LightSize is not
            // raised to meet it.
            if ((OverlayLighting)_monitorDetail.OverlayLighting != null)
            {
                switch (_lightType)
                {
                    case IXVEVO.DisplayCenter.Enums.LightType.LeftRight:
                    case IXVEVO.DisplayCenter.Enums.LightType.TopBottam:
                        // A fixed maximum that matches the size / 50 thumb scaling in
                        // UpdateLightSize; LightSize is left as it is.
                        MaxLightSize = 50;
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.Border:
                        AdjustBorderValueBasedOnScreenSize(((OverlayLighting)_monitorDetail.OverlayLighting)?.Screen?.WorkingArea.Width,
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.Screen.WorkingArea.Height);
                        MinLightSize = 10;
                        break;

                    case IXVEVO.DisplayCenter.Enums.LightType.Ring:
                        AdjustRingValueBasedOnScreenSize(((OverlayLighting)_monitorDetail.OverlayLighting)?.Screen?.WorkingArea.Width,
                            ((OverlayLighting)_monitorDetail.OverlayLighting)?.Screen.WorkingArea.Height);
                        MinLightSize = 50;
                        break;
                }
            }
        }

        /// <summary>
        /// To Sync brightness slider value with monitor brightness
        /// </summary>
        public void SyncBrightnessSlider()
        {
            // Get the current brightness from the monitor
            _displayHandler.GetBrightness(_monitorDetail.SerialNum, out int brightness, out int MonitorBrightnessMaxValue);

            // calculate the brightnessRatio to use it to normalize the brightness to 0 to 100
            brightnessRatio = MonitorBrightnessMaxValue / 100.0;
            // Uses the same ratio and the same fallback to 1 as the constructor,
            // recomputed from the fresh reading.
            if (brightnessRatio == 0)
            {
                brightnessRatio = 1;
            }

            // normalize selectedBrightness value aligning brightness to 0 to 100
            selectedBrightness = (int)(brightness / brightnessRatio);

            // The field is written directly, bypassing the setter, so the reading is neither
            // written back to the monitor nor broadcast; only the view is notified.
            RaisePropertyChanged("SelectedBrightness");
        }

        /// <summary>
        /// To Update brightness slider value
        /// </summary>
        public void UpdateBrightess(int brightnssValue)
        {
            //Set the Value of selectedBrightness 
            selectedBrightness = brightnssValue;

            // Like SyncBrightnessSlider, this stores the value without calling the monitor or
            // sending a BrightnessMessageModel. The value is used as-is on the slider scale, with
            // no range check.
            RaisePropertyChanged("SelectedBrightness");
        }

        #endregion
    }
}
