/*
 * Backs a card of red, green and blue gain sliders and, on monitors that report G7777, a second
 * row of red, green and blue downstream (bias) sliders, all for one monitor. The constructor
 * starts a read of the red slider range without awaiting it. InitializeViewModelAsync then decides
 * whether the card is shown, enabled or greyed, loads the current values and, if red gain or red
 * bias exists, subscribes to colour preset messages. Slider setters write to the monitor through
 * IDisplayHandler and keep only values the handler accepts. StartOSDSync registers callbacks that
 * read values changed on the monitor and pass them to UpdateUi. UpdateUi and the refresh helpers
 * assign backing fields directly, so those values are not written back, and a flag set by the
 * slider mouse commands stops monitor updates from moving a slider during a drag.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Utilities;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ILogger = IXVEVO.Displays.Log.ILogger;
using Res = IXVEVO.DisplayCenter.UI.Resources.Resources;
namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// One instance serves one monitor, given by the MonitorDetail passed to the constructor; every
    /// display handler call in the class uses its SerialNum.
    /// </summary>
    public class RgbGainViewModel : ViewModelBase
    {
        #region Variable
        private readonly ILogger logger;
        private int selectedRedGain;
        private int selectedGreenGain;
        private int selectedBlueGain;
        private int selectedRedSetup;
        private int selectedGreenSetup;
        private int selectedBlueSetup;
        /// <summary>
        /// Visibility's zero value is Visible, so the card and the bias row start visible until
        /// CheckVisibilityAsync collapses them.
        /// </summary>
        private Visibility cardVisibility;
        private Visibility rgbSetupVisibility;
        private string cardHeader;
        /// <summary>
        /// Gate for the six slider setters: while false, slider changes from the view are dropped
        /// without any write to the monitor. It starts true, so the setters work before
        /// CheckVisibilityAsync decides otherwise.
        /// </summary>
        private bool enableRGBCard = true;
        /// <summary>
        /// Paired with EnableRGBCard: wherever the code sets them, opacity is 1 for an enabled card
        /// and 0.3 for a greyed one.
        /// </summary>
        private double rgbCardOpacity = 1;
        /// <summary>
        /// True between the slider mouse-down and mouse-up commands; UpdateUi ignores every monitor
        /// reading while it is set.
        /// </summary>
        private bool valueChanging;
        /// <summary>
        /// Source of the monitor-menu change callbacks; StartOSDSync is the only code that uses it.
        /// </summary>
        private OSDNotificationHelper notificationHelper;
        private readonly IDisplayHandler _displayHandler;
        /// <summary>
        /// Supplies the serial number for every handler call and the legacy flag copied into
        /// isLegacy.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;
        private bool enableRedGain;
        private bool enableGreenGain;
        private bool enableBlueGain;
        private bool enableRedSetup;
        private bool enableGreenSetup;
        private bool enableBlueSetup;
        /// <summary>
        /// One range shared by all sliders. It is set from the red gain read and then, if red bias
        /// exists, overwritten by the red bias range, so the last read wins.
        /// </summary>
        private double maxValue;
        /// <summary>
        /// 250 without the bias row and 392 with it.
        /// </summary>
        private double cardHeight = 250;
        /// <summary>
        /// Copied from MonitorDetail.IsLegacy only in CheckVisibilityAsync, and only when red gain
        /// is supported. IsCustomColorExist, IsCustomColorActive and the preset handler therefore
        /// see false until then.
        /// </summary>
        private bool isLegacy;
        /// <summary>
        /// Cached result of the RGB gain control support check; the preset message handler reads it
        /// instead of querying support again.
        /// </summary>
        private bool rgbGainAdjustExist;
        public RelayCommand ResetRGBClick { get; set; }

        /// <summary>
        /// Left null unless red gain or red bias is supported. In that case the view has no command
        /// to raise, and valueChanging stays false.
        /// </summary>
        public RelayCommand? SliderMouseButtonDown { get; set; }

        public RelayCommand? SliderMouseButtonUP { get; set; }
        private Visibility rgbRestVisibility;
        /// <summary>
        /// Sub-features of the RGB reset control, read in CheckVisibilityAsync to decide whether
        /// the reset button is shown.
        /// </summary>
        private ObservableCollection<SubVcpFunction>? SupportedValues { get; set; }
        #endregion
        #region Properties
        /// <summary>
        /// Raises a change notification only when the value actually changes.
        /// </summary>
        public bool EnableRGBCard
        {
            get { return enableRGBCard; }
            set
            {
                if (value != enableRGBCard)
                {
                    enableRGBCard = value;
                    OnPropertyRaised("EnableRGBCard");
                }
            }
        }
        public double RGBCardOpacity
        {
            get { return rgbCardOpacity; }
            set
            {
                // When AlmostEqualTo reports that the new value matches the stored one, nothing is
                // stored and no notification is raised.
                if (value.AlmostEqualTo(rgbCardOpacity)) return;
                rgbCardOpacity = value;
                OnPropertyRaised("RGBCardOpacity");
            }
        }

        /// <summary>
        /// Bound to the red gain slider. A new value is dropped when it equals the current one or
        /// when the card is disabled. Otherwise it goes to the monitor, and only if SetRGBGainValue
        /// returns true is the same write issued again, the field updated and the view notified.
        /// Example: a drag from 50 to 60 on an enabled card that accepts 60 leaves selectedRedGain
        /// at 60.
        /// </summary>
        public int SelectedRedGain
        {
            get { return selectedRedGain; }
            set
            {
                if (value != selectedRedGain)
                {
                    if (EnableRGBCard)
                    {
                        // The handler's boolean result decides everything after it; a false return
                        // leaves the field and the view untouched.
                        if (_displayHandler.SetRGBGainValue(_monitorDetail.SerialNum,
                            (VcpFunction)VcpFunction.VCP_FEATURE_RED_GAIN, value))
                        {
                            _displayHandler.SetRGBGainValue(_monitorDetail.SerialNum,
                                (VcpFunction)VcpFunction.VCP_FEATURE_RED_GAIN, value);
                            // Storing after the write keeps selectedRedGain equal to the last
                            // value the monitor accepted through this setter.
                            selectedRedGain = value;
                            OnPropertyRaised("SelectedRedGain");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as SelectedRedGain, applied to the green gain VCP feature.
        /// </summary>
        public int SelectedGreenGain
        {
            get { return selectedGreenGain; }
            set
            {
                if (value != selectedGreenGain)
                {
                    if (EnableRGBCard)
                    {
                        if (_displayHandler.SetRGBGainValue(_monitorDetail.SerialNum,
                            (VcpFunction)VcpFunction.VCP_FEATURE_GREEN_GAIN, value))
                        {
                            _displayHandler.SetRGBGainValue(_monitorDetail.SerialNum,
                                (VcpFunction)VcpFunction.VCP_FEATURE_GREEN_GAIN, value);
                            selectedGreenGain = value;
                            OnPropertyRaised("SelectedGreenGain");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as SelectedRedGain, applied to the blue gain VCP feature.
        /// </summary>
        public int SelectedBlueGain
        {
            get { return selectedBlueGain; }
            set
            {
                if (value != selectedBlueGain)
                {
                    if (EnableRGBCard)
                    {
                        if (_displayHandler.SetRGBGainValue(_monitorDetail.SerialNum,
                            (VcpFunction)VcpFunction.VCP_FEATURE_BLUE_GAIN, value))
                        {
                            _displayHandler.SetRGBGainValue(_monitorDetail.SerialNum,
                                (VcpFunction)VcpFunction.VCP_FEATURE_BLUE_GAIN, value);
                            selectedBlueGain = value;
                            OnPropertyRaised("SelectedBlueGain");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Bound to the red bias slider. It follows the gain setters' rules but writes through
        /// SetRGBDownStreamValue with the downstream red feature.
        /// </summary>
        public int SelectedRedSetup
        {
            get { return selectedRedSetup; }
            set
            {
                if (value != selectedRedSetup)
                {
                    if (EnableRGBCard)
                    {
                        if (_displayHandler.SetRGBDownStreamValue(_monitorDetail.SerialNum,
                            (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                            value))
                        {
                            _displayHandler.SetRGBDownStreamValue(_monitorDetail.SerialNum,
                                (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                                value);
                            selectedRedSetup = value;
                            OnPropertyRaised("SelectedRedSetup");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as SelectedRedSetup, applied to the downstream green feature.
        /// </summary>
        public int SelectedGreenSetup
        {
            get { return selectedGreenSetup; }
            set
            {
                if (value != selectedGreenSetup)
                {
                    if (EnableRGBCard)
                    {
                        if (_displayHandler.SetRGBDownStreamValue(_monitorDetail.SerialNum,
                            (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
                            value))
                        {
                            _displayHandler.SetRGBDownStreamValue(_monitorDetail.SerialNum,
                                (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
                                value);
                            selectedGreenSetup = value;
                            OnPropertyRaised("SelectedGreenSetup");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as SelectedRedSetup, applied to the downstream blue feature.
        /// </summary>
        public int SelectedBlueSetup
        {
            get { return selectedBlueSetup; }
            set
            {
                if (value != selectedBlueSetup)
                {
                    if (EnableRGBCard)
                    {
                        if (_displayHandler.SetRGBDownStreamValue(_monitorDetail.SerialNum,
                            (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
                            value))
                        {
                            _displayHandler.SetRGBDownStreamValue(_monitorDetail.SerialNum,
                                (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
                                    value);
                            selectedBlueSetup = value;
                            OnPropertyRaised("SelectedBlueSetup");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set from feature support checks and raises a notification on every assignment, even an
        /// unchanged one. InitializeViewModelAsync tests the backing field to decide whether to
        /// subscribe.
        /// </summary>
        public bool EnableRedGain
        {
            get { return enableRedGain; }
            set
            {
                enableRedGain = value;
                OnPropertyRaised("EnableRedGain");
            }
        }
        public bool EnableGreenGain
        {
            get { return enableGreenGain; }
            set
            {
                enableGreenGain = value;
                OnPropertyRaised("EnableGreenGain");
            }
        }
        public bool EnableBlueGain
        {
            get { return enableBlueGain; }
            set
            {
                enableBlueGain = value;
                OnPropertyRaised("EnableBlueGain");
            }
        }

        /// <summary>
        /// Like enableRedGain, its backing field decides in InitializeViewModelAsync whether preset
        /// messages are subscribed.
        /// </summary>
        public bool EnableRedSetup
        {
            get { return enableRedSetup; }
            set
            {
                enableRedSetup = value;
                OnPropertyRaised("EnableRedSetup");
            }
        }

        public bool EnableGreenSetup
        {
            get { return enableGreenSetup; }
            set
            {
                enableGreenSetup = value;
                OnPropertyRaised("EnableGreenSetup");
            }
        }

        public bool EnableBlueSetup
        {
            get { return enableBlueSetup; }
            set
            {
                enableBlueSetup = value;
                OnPropertyRaised("EnableBlueSetup");
            }
        }
        /// <summary>
        /// Notifies on every set; the maxValue field notes which read sets it last.
        /// </summary>
        public double MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                OnPropertyRaised("MaxValue");
            }
        }
        public Visibility CardVisibility
        {
            get { return cardVisibility; }
            set
            {
                cardVisibility = value;
                OnPropertyRaised("CardVisibility");
            }
        }
        public Visibility RGBSetupVisibility
        {
            get { return rgbSetupVisibility; }
            set
            {
                rgbSetupVisibility = value;
                OnPropertyRaised("RGBSetupVisibility");
            }
        }
        /// <summary>
        /// Shows the reset button only when the monitor lists the always-on RGB reset sub-feature.
        /// </summary>
        public Visibility RGBRestVisibility
        {
            get { return rgbRestVisibility; }
            set
            {
                rgbRestVisibility = value;
                OnPropertyRaised("RGBRestVisibility");
            }
        }
        /// <summary>
        /// Holds Res.CustomRGB when a custom colour preset exists at startup, otherwise Res.Gain.
        /// The preset message handler changes it only in its legacy branch.
        /// </summary>
        public string CardHeader
        {
            get { return cardHeader; }
            set
            {
                cardHeader = value;
                OnPropertyRaised("CardHeader");
            }
        }

        /// <summary>
        /// Code that assigns cardHeight directly, as the no-bias branch of CheckVisibilityAsync
        /// does, changes the value without notifying the view.
        /// </summary>
        public double CardHeight
        {
            get
            {
                return cardHeight;
            }
            set
            {
                cardHeight = value;
                OnPropertyRaised("CardHeight");
            }
        }

        #endregion
        /// <summary>
        /// Constructing a RGB gain view model class 
        /// </summary> 
        public RgbGainViewModel(ILogger loggerInst, MonitorDetail monitorModel, IDisplayHandler handler, OSDNotificationHelper oSDNotification)
        {
            // All four dependencies are stored before SliderMaxValue starts, since that method
            // uses the display handler and serial number at once.
            logger = loggerInst;
            _monitorDetail = monitorModel;
            _displayHandler = handler;
            notificationHelper = oSDNotification;
            // The reset command is always created; the slider mouse commands are created later,
            // and only for supported features.
            ResetRGBClick = new RelayCommand(PerformRGBReset);
            // Called without await: it runs until its first await and the rest continues later.
            // The constructor therefore returns before the red range and values are known, and
            // failures in that method are only logged.
            SliderMaxValue();
        }

        /// <summary>
        /// Reads red gain and, if G7777 and downstream red are supported, red bias, setting
        /// MaxValue, the enable flags, the red values and the slider mouse commands. Exceptions are
        /// caught and logged because an async void method has no caller to receive them.
        /// </summary>
        private async void SliderMaxValue()
        {
            try
            {
                bool isSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.VCP_FEATURE_RED_GAIN);
                if (isSupported)
                {
                    // The handler returns the current value and the feature's maximum through out
                    // parameters; the maximum becomes the slider range.
                    _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                               (VcpFunction)VcpFunction.VCP_FEATURE_RED_GAIN,
                                                               out int value, out int maxValue);
                    MaxValue = maxValue;
                    EnableRedGain = true;
                    // Assigned to the field, not the property, so the value read from the monitor
                    // is not written back through the setter.
                    selectedRedGain = value;
                    OnPropertyRaised("SelectedRedGain");
                    SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                    SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
                }

                // This check runs even when red gain is unsupported, so a monitor with bias but no
                // gain still gets its red bias slider enabled.
                bool isG7777Supported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.G7777);
                if (isG7777Supported)
                {
                    bool isDownStrmRedSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.VCP_FEATURE_DOWNSTREAM_RED);
                    if (isDownStrmRedSupported)
                    {
                        _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                             (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                                                             out int value, out int maxValue);
                        // Overwrites the range taken from red gain. Example: a red gain maximum of
                        // 100 and a red bias maximum of 255 leave MaxValue at 255.
                        MaxValue = maxValue;
                        EnableRedSetup = true;
                        // Unlike the red gain branch, no notification is raised here;
                        // CheckVisibilityAsync later reads the same value and notifies the view
                        // when red bias is supported.
                        selectedRedSetup = value;
                        SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                        SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Decides the reset button, card visibility, header and enabled state, then loads the
        /// green and blue gain values and the bias row. The enable flags it sets decide whether
        /// InitializeViewModelAsync subscribes. It also stores isLegacy and rgbGainAdjustExist for
        /// the preset handler.
        /// </summary>
        private async Task CheckVisibilityAsync()
        {
            // The reset button depends only on this sub-feature list, not on whether the card is
            // shown.
            SupportedValues = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum,
                               VcpFunction.VCP_FEATURE_RGB_RESET_CTRL);
            RGBRestVisibility = SupportedValues.Contains(SubVcpFunction.VCP_SUBFEATURE_RGB_RESET_ALWAYS)
                                                     ? Visibility.Visible : Visibility.Collapsed;
            logger.WriteLog(EventLevel.Informational,
                      $"RgbGainViewModel : RGB reset button {(SupportedValues.Contains(SubVcpFunction.VCP_SUBFEATURE_RGB_RESET_ALWAYS) ? "" : "not ")}" +
                      $"present in the monitor");
            // Red gain support switches the whole card: without it the card is collapsed whatever
            // the presets are.
            bool showCard = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.VCP_FEATURE_RED_GAIN);
            if (showCard)
            {
                logger.WriteLog(EventLevel.Informational, "RGB card View model");
                if (_monitorDetail == null)
                {
                    return;
                }
                // Must be set before IsCustomColorExist runs, because that method branches on it.
                isLegacy = _monitorDetail.IsLegacy;
                // When a custom preset exists, the card gets the custom RGB header and is shown
                // only while that preset is active; this branch never greys it.
                if (IsCustomColorExist())
                {
                    logger.WriteLog(EventLevel.Informational, "RGB card: Custom color exist");
                    CardHeader = Res.CustomRGB;
                    logger.WriteLog(EventLevel.Informational, $"RGB card : Custom color {(IsCustomColorActive() ? "" : "not ")}selected");
                    CardVisibility = IsCustomColorActive() ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    // Checked only when no custom preset exists; the result is kept in
                    // rgbGainAdjustExist for the preset message handler.
                    bool rgbGainAdjust = await _displayHandler.IsFeatureSupportedAsync(
                        _monitorDetail.SerialNum, VcpFunction.VCP_FEATURE_RGB_GAIN_CTRL);
                    rgbGainAdjustExist = rgbGainAdjust;
                    logger.WriteLog(EventLevel.Informational, $"RGB card:  Custom color not available, rgbGainAdjustExist:{rgbGainAdjustExist}");
                    // Legacy monitors always show the gain card. It is greyed only when
                    // IsCaliberatedColorActive returns true, which here means the XML commands
                    // interface feature is supported.
                    if (isLegacy)
                    {
                        CardVisibility = Visibility.Visible;
                        CardHeader = Res.Gain;
                        if (await IsCaliberatedColorActive())
                        {
                            logger.WriteLog(EventLevel.Informational, "RGB card: disabling RGB Gain card calibrated color selected");
                            RGBCardOpacity = 0.3;
                            EnableRGBCard = false;
                        }
                        else
                        {
                            logger.WriteLog(EventLevel.Informational, "RGB card: RGB gain color card visibility enabled");
                            RGBCardOpacity = 1;
                            EnableRGBCard = true;
                        }
                    }
                    else
                    {
                        if (rgbGainAdjustExist)
                        {
                            CardHeader = Res.Gain;
                            // The status is read once for each test, so each test has its own
                            // variable. If a read fails or reports neither enabled nor disabled,
                            // this branch changes none of the card's properties and they keep
                            // their earlier values.
                            SubVcpFunction status = default;
                            SubVcpFunction status1 = default;
                            if (_displayHandler.GetRGBGainControlStatus(_monitorDetail.SerialNum, out status) &&
                                status == SubVcpFunction.VCP_SUBFEATURE_RGB_GAIN_ADJ_EN)
                            {
                                logger.WriteLog(EventLevel.Informational, "RGB card:custom color not available , RGBGainAdjustEnabled");
                                EnableRGBCard = true;
                                RGBCardOpacity = 1;
                                CardVisibility = Visibility.Visible;
                            }
                            else if (_displayHandler.GetRGBGainControlStatus(_monitorDetail.SerialNum, out status1) &&
                                  status1 == SubVcpFunction.VCP_SUBFEATURE_RGB_GAIN_ADJ_DIS)
                            {
                                logger.WriteLog(EventLevel.Informational, "RGB card:custom color not available , RGBGainAdjustDisabled");
                                EnableRGBCard = false;
                                RGBCardOpacity = 0.3;
                                CardVisibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            CardVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            else
            {
                // EnableRedGain is forced false so red gain alone cannot cause a subscription in
                // InitializeViewModelAsync; red bias still can.
                CardVisibility = Visibility.Collapsed;
                EnableRedGain = false;
            }

            // Green and blue gain are read whatever the card state. Each value is read even when
            // its feature is unsupported but is used only when support is reported. Otherwise the
            // field keeps its current value, which is 0 on the first run, and the view is notified
            // either way.
            EnableBlueGain = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                             VcpFunction.VCP_FEATURE_BLUE_GAIN);
            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                           VcpFunction.VCP_FEATURE_BLUE_GAIN,
                                                           out int blueGain, out int maxBlueValue);
            selectedBlueGain = EnableBlueGain ? blueGain : selectedBlueGain;
            OnPropertyRaised("SelectedBlueGain");
            EnableGreenGain = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                             VcpFunction.VCP_FEATURE_GREEN_GAIN);
            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                           VcpFunction.VCP_FEATURE_GREEN_GAIN,
                                                           out int greenGain, out int maxGreenValue);
            selectedGreenGain = EnableGreenGain ? greenGain : selectedGreenGain;
            OnPropertyRaised("SelectedGreenGain");

            // G7777 support switches on the bias row and the taller card.
            bool rgbBiasPresent = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                             VcpFunction.G7777);
            if (rgbBiasPresent)
            {
                CardHeight = 392;
                logger.WriteLog(EventLevel.Informational, "RgbGainViewModel : Downstream RGB Bias present");
                bool isDownStrRedSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                             VcpFunction.VCP_FEATURE_DOWNSTREAM_RED);
            
                // Only a missing red bias collapses the bias row; a missing blue or green bias
                // just disables that one slider.
                if (isDownStrRedSupported)
                {                                
                    _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                     VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                                     out int value, out int maxValue);
                    EnableRedSetup = true;
                    selectedRedSetup = value;
                    OnPropertyRaised("SelectedRedSetup");

                    SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                    SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
                }                       
                else
                {
                    // Collapsing the row does not clear EnableBlueSetup or EnableGreenSetup; the
                    // checks below still set them.
                    RGBSetupVisibility = Visibility.Collapsed;
                    EnableRedSetup = false;
                }

                bool isDownStBlueSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                                 VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE);              
                if (isDownStBlueSupported)
                {
                    EnableBlueSetup = true;
                    _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum, 
                                     VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
                                     out int value,
                                     out int maxValue);
                    selectedBlueSetup = value;
                    OnPropertyRaised("SelectedBlueSetup");
                }               
                else
                {
                    EnableBlueSetup = false;
                }
                
                bool isDownStGreenSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                                 VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN);
              
                if (isDownStGreenSupported)
                {
                    EnableGreenSetup = true;
                    _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                     VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
                                     out int value,
                                     out int maxValue);
                    selectedGreenSetup = value;
                    OnPropertyRaised("SelectedGreenSetup");
                }
                else
                {
                    EnableGreenSetup = false;
                }
            }
            else
            {
                // Without G7777 the height returns to the 250 default and the bias row is
                // collapsed.
                cardHeight = 250;
                RGBSetupVisibility = Visibility.Collapsed;
                logger.WriteLog(EventLevel.Informational, "RgbGainViewModel : Downstream RGB Bias not present");
            }
        }

        /// <summary>
        /// Reports whether the monitor lists the custom colour preset. Legacy monitors are checked
        /// for USER_2 in the colour preset list, and others for the extended colour-adjust entry in
        /// the extended preset list.
        /// </summary>
        private bool IsCustomColorExist()
        {
            if (isLegacy)
            {
                var customcolor = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum,
                                                               VcpFunction.VCP_FEATURE_COLOR_PRESET);

                return customcolor.Contains(SubVcpFunction.VCP_SUBFEATURE_USER_2);
            }
            else
            {
                var customcolor = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum,
                                                              VcpFunction.VCP_FEATURE_COLOR_PRESET_EXTENDED);

                return customcolor.Contains(SubVcpFunction.VCP_SUBFEATURE_USER_2_EXT_COLOR_ADJUST);
            }
        }

        /// <summary>
        /// Reads the current preset and compares it with a fixed code for each monitor type. Legacy
        /// monitors must report 0x0209 from GetColorPresetValue. Other monitors must report 0x0BDA
        /// for the extended preset, read through GetVCPFeatureValue.
        /// </summary>
        private bool IsCustomColorActive()
        {
            bool active = false;
            SubVcpFunction customcolor = default;
            _displayHandler.GetColorPresetValue(_monitorDetail.SerialNum, out customcolor);
            if (isLegacy)
            {
                if (_monitorDetail.IsLegacy)
                {
                    if ((int)customcolor == 0x0209)
                    {
                        active = true;
                    }
                }
            }
            else
            {
                SubVcpFunction value = default;
                // The read must succeed and the code must match; a failed read leaves active
                // false.
                if (_displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum,
                                                                  VcpFunction.VCP_FEATURE_COLOR_PRESET_EXTENDED,
                                                                  out value) && (int)value == 0x0BDA)
                {
                    active = true;
                }
            }
            return active;
        }

        /// <summary>
        /// Support for the XML commands interface feature is the only test; no preset value is
        /// read.
        /// </summary>
        private async Task<bool> IsCaliberatedColorActive()
        {
            var IsCalibratedActive = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum,
                                                           VcpFunction.VCP_XML_COMMANDS_INTERFACE);
            return IsCalibratedActive;
        }

        /// <summary>
        /// Asks the monitor to reset gain and bias to unity values, then reads all six back so the
        /// sliders show what the monitor now holds. Nothing is refreshed when the reset returns any
        /// code other than Success. Exceptions are logged and not passed to the command.
        /// </summary>
        private void PerformRGBReset()
        {
            try
            {
                if (_displayHandler.RGBDownStreamResetMenuToUnityValues(
                            _monitorDetail.SerialNum) == VCPErrorCode.Success)
                {
                    _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                             VcpFunction.VCP_FEATURE_RED_GAIN,
                                                             out int redVal,
                                                             out int maxRedVal);
                    // Fields are assigned directly so the read-back values are not sent to the
                    // monitor again.
                    selectedRedGain = redVal;
                    OnPropertyRaised("SelectedRedGain");

                    _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                            VcpFunction.VCP_FEATURE_BLUE_GAIN,
                            out int blueVal,
                            out int maxBlueVal);
                    selectedBlueGain = blueVal;
                    OnPropertyRaised("SelectedBlueGain");

                    _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                       VcpFunction.VCP_FEATURE_GREEN_GAIN,
                       out int greenVal,
                       out int maxGreenVal);
                    selectedGreenGain = greenVal;
                    OnPropertyRaised("SelectedGreenGain");

                    _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                             VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                                                             out int setupval,
                                                             out int maxsetupVal);
                    selectedRedSetup = setupval;
                    OnPropertyRaised("SelectedRedSetup");

                    _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                         VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
                                                         out int blueSetup,
                                                         out int maxblueSetup);
                    // Blue bias is stored in its field like the others, so the read-back value
                    // is kept whether or not the card is enabled.
                    selectedBlueSetup = blueSetup;
                    OnPropertyRaised("SelectedBlueSetup");

                    _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                       VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
                                                       out int greenSetup,
                                                       out int maxgreenSetup);
                    selectedGreenSetup = greenSetup;
                    OnPropertyRaised("SelectedGreenSetup");

                    
                    logger.WriteLog(EventLevel.Warning, "Luminance Reset set VCP Success!!");
                }
                else
                {
                    logger.WriteLog(EventLevel.Warning, "Luminance Reset set VCP Failed!!");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Initializing view model
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            // The visibility check must finish first because it sets the flags tested below. If
            // neither red gain nor red bias is supported, the instance never subscribes and
            // ignores preset changes.
            await CheckVisibilityAsync();
            if (enableRedGain || enableRedSetup)
            {
                SubscribeMsg();
            }
        }
        /// <summary>
        /// Registers for ColorPresetMessageModel with the weak-reference messenger, which does not
        /// keep this instance alive. The messenger throws if the same instance is registered twice
        /// for the same message type, so this must run only once per instance.
        /// </summary>
        internal void SubscribeMsg()
        {
            WeakReferenceMessenger.Default.Register<ColorPresetMessageModel>(this,
                                                      CustomColorEnabled);
        }

        /// <summary>
        /// Handles a colour preset change sent through the messenger. If a custom preset exists,
        /// the card is shown and enabled only when the message carries one of the two custom preset
        /// codes, and is collapsed otherwise. If not, it repeats the legacy, gain-control and
        /// collapsed decisions of CheckVisibilityAsync, using the isLegacy and rgbGainAdjustExist
        /// values stored there.
        /// </summary>
        private async void CustomColorEnabled(object recipient, ColorPresetMessageModel message)
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "RGB card:color changed message received");
                if (IsCustomColorExist())
                {
                    // Both the legacy and the extended custom codes are accepted for either
                    // monitor type.
                    if (message.ColorValue == (int)SubVcpFunction.VCP_SUBFEATURE_USER_2 ||
                    message.ColorValue == (int)SubVcpFunction.VCP_SUBFEATURE_USER_2_EXT_COLOR_ADJUST)
                    {
                        CardVisibility = Visibility.Visible;
                        EnableRGBCard = true;
                        RGBCardOpacity = 1;
                        // Refreshes the sliders from the monitor now that the preset exposes them;
                        // the collapsed branch below leaves them as they were.
                        UpdateCurrentRGBSliderValue();
                        logger.WriteLog(EventLevel.Informational, "RGB card CustomColorEnabled :custom color card activated ");
                    }
                    else
                    {
                        logger.WriteLog(EventLevel.Informational, "RGB card CustomColorEnabled :custom color card collapsed ");

                        CardVisibility = Visibility.Collapsed;
                    }
                    
                }
                else
                {
                    if (isLegacy)
                    {
                        CardHeader = Res.Gain;
                        CardVisibility = Visibility.Visible;
                        if (await IsCaliberatedColorActive())
                        {
                            logger.WriteLog(EventLevel.Informational, "RGB card: disabling RGB Gain card calibrated color selected");
                            RGBCardOpacity = 0.3;
                            EnableRGBCard = false;
                        }
                        else
                        {
                            RGBCardOpacity = 1;
                            EnableRGBCard = true;
                            logger.WriteLog(EventLevel.Informational, "RGB card CustomColorEnabled: Legacy RGB Gain card Custom color not available");
                        }
                        // In the legacy branch the refresh runs whether the card ended up enabled
                        // or greyed.
                        UpdateCurrentRGBSliderValue();
                    }
                    else
                    {
                        if (rgbGainAdjustExist)
                        {
                            SubVcpFunction status = default;
                            SubVcpFunction status1 = default;
                            // As in CheckVisibilityAsync, a failed read or any other status leaves
                            // the card as it was. Only the enabled case refreshes the slider
                            // values.
                            if (_displayHandler.GetRGBGainControlStatus(_monitorDetail.SerialNum, out status) &&
                                status == SubVcpFunction.VCP_SUBFEATURE_RGB_GAIN_ADJ_EN)
                            {
                                logger.WriteLog(EventLevel.Informational, "RGB card:custom color not available , RGBGainAdjustEnabled");
                                EnableRGBCard = true;
                                RGBCardOpacity = 1;
                                CardVisibility = Visibility.Visible;
                                UpdateCurrentRGBSliderValue();
                            }
                            else if (_displayHandler.GetRGBGainControlStatus(_monitorDetail.SerialNum, out status1) &&
                                  status1 == SubVcpFunction.VCP_SUBFEATURE_RGB_GAIN_ADJ_DIS)
                            {
                                RGBCardOpacity = 0.3;
                                EnableRGBCard = false;
                                CardVisibility = Visibility.Visible;
                                logger.WriteLog(EventLevel.Informational, "RGB card:custom color not available , RGBGainAdjustDisabled");

                            }
                        }
                        else
                        {
                            CardVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Registers one callback per gain and bias feature, awaiting each before the next. Each
        /// callback ignores the VcpFunction it receives and rereads its own feature.
        /// </summary>
        public async override Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(
                (VcpFunction)VcpFunction.VCP_FEATURE_RED_GAIN,
                GainRedUpdated);
            await notificationHelper.RegisterOSDNotification(
                (VcpFunction)VcpFunction.VCP_FEATURE_GREEN_GAIN,
                GainGreenUpdated);
            await notificationHelper.RegisterOSDNotification(
                (VcpFunction)VcpFunction.VCP_FEATURE_BLUE_GAIN,
                GainBlueUpdated);
            await notificationHelper.RegisterOSDNotification(
               (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
               DownstreamRedUpdated);
            await notificationHelper.RegisterOSDNotification(
               (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
               DownstreamBlueUpdated);
            await notificationHelper.RegisterOSDNotification(
               (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
               DownstreamGreenUpdated);

        }
        /// <summary>
        /// Runs when the monitor reports a red gain change. It reads the new value, then passes it
        /// to UpdateUi, which drops it while the user is dragging any slider.
        /// </summary>
        void GainRedUpdated(VcpFunction function)
        {
            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                VcpFunction.VCP_FEATURE_RED_GAIN,
                out int redValue,
                out int maxRedValue);
            // The value is read before this call, so only the UpdateUi step runs inside the
            // dispatcher invocation.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi(VcpFunction.VCP_FEATURE_RED_GAIN, redValue);
            });
        }
        /// <summary>
        /// Same as GainRedUpdated, for green gain.
        /// </summary>
        void GainGreenUpdated(VcpFunction function)
        {
            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                      VcpFunction.VCP_FEATURE_GREEN_GAIN,
                      out int greenValue,
                      out int maxGreenValue);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi(VcpFunction.VCP_FEATURE_GREEN_GAIN, greenValue);
            });
        }
        /// <summary>
        /// Same as GainRedUpdated, for blue gain.
        /// </summary>
        void GainBlueUpdated(VcpFunction function)
        {
            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                     VcpFunction.VCP_FEATURE_BLUE_GAIN,
                     out int blueValue,
                     out int maxBlueValue);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi(VcpFunction.VCP_FEATURE_BLUE_GAIN, blueValue);
            });
        }

        /// <summary>
        /// Same pattern as the gain callbacks, reading the red bias through GetRGBDownStreamValue.
        /// </summary>
        void DownstreamRedUpdated(VcpFunction function)
        {
            _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                     (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                                                     out int redVal, out int maxRedVal);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi((VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_RED, redVal);
            });
        }

        /// <summary>
        /// Same as DownstreamRedUpdated, for blue bias.
        /// </summary>
        void DownstreamBlueUpdated(VcpFunction function)
        {
            _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                 (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
                                                 out int blueVal, out int maxBlueVal);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi((VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE, blueVal);
            });
        }

        /// <summary>
        /// Same as DownstreamRedUpdated, for green bias.
        /// </summary>
        void DownstreamGreenUpdated(VcpFunction function)
        {
            _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                (VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
                                                out int greenVal, out int maxgreenVal);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi((VcpFunction)VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN, greenVal);
            });
        }

        /// <summary>
        /// Blocks the calling thread for 50 ms, then rereads all six values and updates each slider
        /// through UpdateUi. A reading of -1 or 0xAAAA is skipped and leaves that slider unchanged.
        /// For example, if green gain reads 0xAAAA and red gain reads 80, only red gain is updated.
        /// Gain is read before bias, in the order blue, green, red.
        /// </summary>
        private void UpdateCurrentRGBSliderValue()
        {           
            System.Threading.Thread.Sleep(50);
            int val;
            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                       VcpFunction.VCP_FEATURE_BLUE_GAIN,
                                                      out int blueGain,
                                                      out int maxBlueValue);
            val = blueGain; 
            // The same two excluded readings are tested for each of the six values.
            if (val != -1 && val != 0xAAAA)
            { 
                UpdateUi(VcpFunction.VCP_FEATURE_BLUE_GAIN, val);
            }

            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                         VcpFunction.VCP_FEATURE_GREEN_GAIN,
                                                         out int greenGain,
                                                         out int maxGreenVal);
            val = greenGain;
            if (val != -1 && val != 0xAAAA)
            {
                UpdateUi(VcpFunction.VCP_FEATURE_GREEN_GAIN, val);
            }

            _displayHandler.GetRGBGainValue(_monitorDetail.SerialNum,
                                                      VcpFunction.VCP_FEATURE_RED_GAIN,
                                                      out int redGain,
                                                      out int maxRedValue);
            val = redGain;
            if (val != -1 && val != 0xAAAA)
            {
                UpdateUi(VcpFunction.VCP_FEATURE_RED_GAIN, val);
            }            

            _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                           VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE,
                                                           out int blueDownVal,
                                                           out int maxBlueDownValue);
            val = blueDownVal;
            if (val != -1 && val != 0xAAAA)
            {
                UpdateUi(VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE, val);
            }


            _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                          VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN,
                                                          out int greenDownVal,
                                                          out int maxGreenDownVal);
            val = greenDownVal;
            if (val != -1 && val != 0xAAAA)
            {
                UpdateUi(VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN, val);
            }

            _displayHandler.GetRGBDownStreamValue(_monitorDetail.SerialNum,
                                                         VcpFunction.VCP_FEATURE_DOWNSTREAM_RED,
                                                         out int redDownVal,
                                                         out int maxRedDownValue);
            val = redDownVal;
            if (val != -1 && val != 0xAAAA)
            {
                UpdateUi(VcpFunction.VCP_FEATURE_DOWNSTREAM_RED, val);
            }
        }

        /// <summary>
        /// Bound to the slider's mouse-down. Until SliderMouseUp runs, UpdateUi drops every monitor
        /// reading for all six sliders, not just the one being dragged.
        /// </summary>
        private void SliderMouseDown()
        {
            valueChanging = true;
        }
        /// <summary>
        /// Clears the flag, so later monitor callbacks and refreshes update the sliders again.
        /// </summary>
        private void SliderMouseUp()
        {
            valueChanging = false;
        }

        /// <summary>
        /// Stores a value read from the monitor in the backing field for the matching feature and
        /// notifies the view, bypassing the setter so nothing is written back. Example:
        /// UpdateUi(VCP_FEATURE_GREEN_GAIN, 70) sets selectedGreenGain to 70, unless a drag is
        /// under way, in which case the call does nothing. A feature that matches none of the six
        /// tests is ignored.
        /// </summary>
        public void UpdateUi(VcpFunction feature, int value)
        {
            // Every test repeats the valueChanging check, so a drag blocks all features alike.
            if (feature == VcpFunction.VCP_FEATURE_RED_GAIN && !valueChanging)
            {
                selectedRedGain = value;
                OnPropertyRaised("SelectedRedGain");
            }
            if (feature == VcpFunction.VCP_FEATURE_GREEN_GAIN && !valueChanging)
            {
                selectedGreenGain = value;
                OnPropertyRaised("SelectedGreenGain");
            }
            if (feature == VcpFunction.VCP_FEATURE_BLUE_GAIN && !valueChanging)
            {
                selectedBlueGain = value;
                OnPropertyRaised("SelectedBlueGain");
            }
            if ((VcpFunction)feature == VcpFunction.VCP_FEATURE_DOWNSTREAM_RED && !valueChanging)
            {
                selectedRedSetup = value;
                OnPropertyRaised("SelectedRedSetup");
            }
            if ((VcpFunction)feature == VcpFunction.VCP_FEATURE_DOWNSTREAM_GREEN && !valueChanging)
            {
                selectedGreenSetup = value;
                OnPropertyRaised("SelectedGreenSetup");
            }
            if ((VcpFunction)feature == VcpFunction.VCP_FEATURE_DOWNSTREAM_BLUE && !valueChanging)
            {
                selectedBlueSetup = value;
                OnPropertyRaised("SelectedBlueSetup");
            }
        }
    }
}
