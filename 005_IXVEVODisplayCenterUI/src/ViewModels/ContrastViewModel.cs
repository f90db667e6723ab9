/*
 * Keeps a monitor's contrast and dynamic contrast in step with a WPF view, reading both from the
 * display handler and writing user changes back through the property setters.
 * InitializeViewModelAsync runs CheckVisibilityAsync, which hides the card when contrast is
 * unsupported, creates the slider commands, and caches split-screen and sRGB support for the
 * ambient-light handler. Messenger subscriptions made in the constructor react to feature-value,
 * colour-preset and ambient-light messages. StartOSDSync registers callbacks that reread values
 * changed on the monitor and pass them to UpdateUi. While the slider is held, valueChanging stops
 * those reads from overwriting the drag.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{   
    public class ContrastViewModel : ViewModelBase
    {
        private OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Compared with the integer SelectedDynamicContrast value, which uses 1 for on and 0 for
        /// off.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        private readonly ILogger _logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// Set between slider mouse-down and mouse-up; while it is true, UpdateUi drops contrast
        /// readings that come from the monitor.
        /// </summary>
        private bool valueChanging = false;
        /// <summary>
        /// Written only by CheckVisibilityAsync, and only when dynamic contrast is supported;
        /// otherwise it stays false and ChangeDCVisibility never queries the split-screen mode.
        /// </summary>
        private bool splitScreenSupport = false;
        /// <summary>
        /// Taken from sRGB support in CheckVisibilityAsync; while false, ChangeDCVisibility skips
        /// the colour-preset query.
        /// </summary>
        private bool nonLegacyViewingModeSupport = false;
        /// <summary>
        /// The opacity fields below use 1 for full strength and 0.3 for dimmed.
        /// </summary>
        double contrastCardOpacity = 1;
        double enableContrastSlider = 1;
        double contrastOpacity = 1;
        /// <summary>
        /// Stays 0 until contrast is found supported, then becomes 100; OnContrastChanged uses it
        /// as the upper bound.
        /// </summary>
        double maxContrastValue = 0;
        Visibility cardVisibility = Visibility.Visible;
        bool dynCEnable = true;
        int selectedDynamicContrast = 0;
        Visibility dynamicContrastEnable = Visibility.Visible;
        int selectedContrast = 0;
        bool enableContrastCard = true;
        Visibility disableMessageVisibility = Visibility.Collapsed;

        /// <summary>
        /// A colour-preset message whose ColorValue is in this list disables the whole contrast
        /// card and shows the disable message.
        /// </summary>
        readonly List<SubVcpFunction> availableUserCalibColors = new List<SubVcpFunction>
            { 
            (SubVcpFunction)3208, (SubVcpFunction)3209, (SubVcpFunction)3210,
            (SubVcpFunction)3211, (SubVcpFunction)3212, (SubVcpFunction)3213,
            (SubVcpFunction)3214, (SubVcpFunction)3215, (SubVcpFunction)3216,
            (SubVcpFunction)3217, (SubVcpFunction)3218, (SubVcpFunction)3219,
            (SubVcpFunction)3220, (SubVcpFunction)3221, (SubVcpFunction)3222,
            (SubVcpFunction)3223, (SubVcpFunction)3224, (SubVcpFunction)3036,
            (SubVcpFunction)3035, (SubVcpFunction)3037, (SubVcpFunction)3038,
            (SubVcpFunction)3012, (SubVcpFunction)3230, (SubVcpFunction)3006,
            (SubVcpFunction)3008, (SubVcpFunction)3009, (SubVcpFunction)3013,
            (SubVcpFunction)3007, (SubVcpFunction)3010, (SubVcpFunction)3005,
            (SubVcpFunction)3011, (SubVcpFunction)3014
             };

        /// <summary>
        /// These presets force dynamic contrast off and lock its toggle; the contrast card stays
        /// enabled unless the preset is also in the list above.
        /// </summary>
        readonly List<SubVcpFunction> dynamicContrastDisablingColors = new List<SubVcpFunction>
            {
                SubVcpFunction.SDK_VIEWING_MODE_LEGACY_PICTURE, SubVcpFunction.SDK_VIEWING_MODE_LEGACY_VIDEO,
                SubVcpFunction.SDK_VIEWING_MODE_5400K, SubVcpFunction.SDK_VIEWING_MODE_6500K
            };

        #region Constructor
        /// <summary>
        /// Only subscribes to messages; no hardware values are read until InitializeViewModelAsync
        /// runs.
        /// </summary>
        public ContrastViewModel(IDisplayHandler displayHandler, ILogger logger,
            MonitorDetail monitorDetail, OSDNotificationHelper oSDNotification) : base()
        {
            _displayHandler = displayHandler;
            _logger = logger;
            _monitorDetail = monitorDetail;
            notificationHelper = oSDNotification;
            SubscribeMsg();
        }
        #endregion
        #region Methods

        private async Task CheckVisibilityAsync()
        {
            if (await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.SDK_VESA_PICTURE_CONTRAST))
            {
                _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Contrast View Model");
                CardVisibility = Visibility.Visible;
                // A fixed bound of 100; it is not read from the monitor. The field is set directly
                // and the change is raised by hand.
                maxContrastValue = 100;
                OnPropertyRaised(nameof(MaxContrastValue));
                // The fields are set directly rather than through SelectedContrast, because the
                // setter calls SetContrast and would write the value it just read back to the
                // monitor.
                _displayHandler.GetContrast(_monitorDetail.SerialNum, out var value);
                selectedContrast = value;
                OnPropertyRaised(nameof(SelectedContrast));
                // The commands exist only when contrast is supported; otherwise they stay null.
                SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
                ContrastChanged = new RelayCommand<object>(OnContrastChanged);
                if (await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE))
                {
                    DynamicContrastEnable = Visibility.Visible;
                    _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Dynamic Contrast feature available ");
                    SubVcpFunction vcpFunction = default;
                    _displayHandler.GetDynamicContrast(_monitorDetail.SerialNum, out vcpFunction);
                    // ON maps to 1, and every other reading, including the default, maps to 0.
                    selectedDynamicContrast = vcpFunction == SubVcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_ON ? 1 : 0;
                    if (selectedDynamicContrast == 1)
                    {
                        EnableContrastSlider = 0.3;
                        ContrastOpacity = 0.3;
                    }
                    else
                    {
                        EnableContrastSlider = 1;
                        ContrastOpacity = 1;
                    }
                    SubVcpFunction status = default;
                    SubVcpFunction mode = default;
                    _displayHandler.GetAmbientLightSensorStatus(_monitorDetail.SerialNum, out status);
                    _displayHandler.GetCurrentSplitScreenMode(_monitorDetail.SerialNum, out mode);
                    // With the ambient light sensor on, or split screen in image-only or partial
                    // mode, the toggle is shown off and locked. Only the field changes here, so no
                    // off command is sent to the monitor.
                    if (status ==  SubVcpFunction.AmbientLightSensor
                        || mode == SubVcpFunction.SDK_SPLIT_SCREEN_IMAGE_ONLY 
                        || mode == SubVcpFunction.SDK_SPLIT_SCREEN_PARTIAL)
                    {
                        selectedDynamicContrast = 0;
                        DynCEnable = false;
                    }
                    else
                    {
                        DynCEnable = true;
                    }
                    OnPropertyRaised(nameof(SelectedDynamicContrast));
                    // These two flags are cached for ChangeDCVisibility and are set only in this
                    // branch.
                    splitScreenSupport  = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.SDK_SPLIT_SCREEN_CIRCUMSTANCE);
                    nonLegacyViewingModeSupport = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.SDK_COLORSPACE_SRGB);
                }
                else
                {
                    // Hidden keeps the toggle's layout space, whereas Collapsed above removes the
                    // whole card.
                    DynamicContrastEnable = Visibility.Hidden;
                }
            }
            else
            {
                CardVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Turning the sensor on goes through the SelectedDynamicContrast setter, so an off command
        /// is sent when dynamic contrast is on, and then the toggle is locked. Turning the sensor
        /// off unlocks the toggle only when neither split screen nor a legacy preset is active.
        /// There is no else branch, so in that case the toggle stays locked. A support flag that is
        /// false counts as inactive. Exceptions are logged and not rethrown.
        /// </summary>
        private async void ChangeDCVisibility(object recipient, ALSMessageModel alsMessageModel)
        {
            try
            {
                if (alsMessageModel.ALSOnOff)
                {
                    SelectedDynamicContrast = 0;
                    DynCEnable = false;
                }
                else
                {
                    bool splitScreenStatus = false;
                    if (splitScreenSupport)
                    {
                        SubVcpFunction mode = default;
                        _displayHandler.GetCurrentSplitScreenMode(_monitorDetail.SerialNum, out mode);
                        if (mode != SubVcpFunction.SDK_FEATURENOTSUPPORTED && (mode == SubVcpFunction.SDK_SPLIT_SCREEN_IMAGE_ONLY || mode == SubVcpFunction.SDK_SPLIT_SCREEN_PARTIAL))
                        {
                            splitScreenStatus = true;
                        }
                    }
                    bool nonLegacyViewingMode = false;
                    if (nonLegacyViewingModeSupport)
                    {
                        SubVcpFunction colorPreset = default;
                        _displayHandler.GetColorPresetValue(_monitorDetail.SerialNum, out colorPreset);
                        // Only the legacy picture and video presets count here.
                        // HandleContrastVisibility also treats 5400K and 6500K as blocking.
                        if (colorPreset != SubVcpFunction.SDK_FEATURENOTSUPPORTED && (colorPreset == SubVcpFunction.SDK_VIEWING_MODE_LEGACY_PICTURE || colorPreset == SubVcpFunction.SDK_VIEWING_MODE_LEGACY_VIDEO))
                        {
                            nonLegacyViewingMode = true;
                        }
                    }
                    if (!splitScreenStatus && !nonLegacyViewingMode)
                    {
                        DynCEnable = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Does nothing while the card is not Visible. It makes two independent decisions: whether
        /// to lock the whole card, and whether to force dynamic contrast off.
        /// </summary>
        private async void HandleContrastVisibility(object recipient, ColorPresetMessageModel colorPresetMessageModel)
        {
            try
            {
                if (CardVisibility == Visibility.Visible)
                {
                    // The empty-feature marker in Color, or a ColorValue from the calibrated list,
                    // locks the card.
                    if ((int)colorPresetMessageModel.Color == (int)VcpFunction.HP_UNIQUE_FEATURE_EMPTY || availableUserCalibColors.Contains((SubVcpFunction)colorPresetMessageModel.ColorValue))
                    {
                        EnableContrastCard = false;
                        DisableMessageVisibility = Visibility.Visible;
                        // Gives 0.6 on the light theme and 0.3 otherwise.
                        ContrastCardOpacity = ApplicationSetter.IsLightTheme ? 0.3 * 2 : 0.3;
                        _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, $"Calibrated color {(SubVcpFunction)colorPresetMessageModel.ColorValue} selected hiding contrast card");
                    }
                    else
                    {
                        EnableContrastCard = true;
                        DisableMessageVisibility = Visibility.Collapsed;
                        ContrastCardOpacity = 1;
                    }
                    // This check is independent of the card check above. The empty marker or a
                    // dynamic-contrast-disabling preset turns the feature off through the setter,
                    // which writes to the monitor, and then locks the toggle.
                    if ((int)colorPresetMessageModel.Color == (int)VcpFunction.HP_UNIQUE_FEATURE_EMPTY || dynamicContrastDisablingColors.Contains((SubVcpFunction)colorPresetMessageModel.ColorValue))
                    {
                        SelectedDynamicContrast = 0;
                        DynCEnable = false;
                    }
                    else
                    {
                        bool splitScreenStatus = false;
                        // Support is queried again on every message here, unlike the cached flags
                        // that ChangeDCVisibility uses.
                        if (await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.SDK_SPLIT_SCREEN_CIRCUMSTANCE))
                        {
                            SubVcpFunction mode = default;
                            _displayHandler.GetCurrentSplitScreenMode(_monitorDetail.SerialNum, out mode);
                            if (mode != SubVcpFunction.SDK_FEATURENOTSUPPORTED && (mode == SubVcpFunction.SDK_SPLIT_SCREEN_IMAGE_ONLY || mode == SubVcpFunction.SDK_SPLIT_SCREEN_PARTIAL))
                            {
                                splitScreenStatus = true;
                            }
                        }
                        bool alsOnOffStatus = false;
                        if (await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.SDK_AMBIENT_LIGHT_SENSOR_STATUS))
                        {
                            SubVcpFunction status = default;
                            _displayHandler.GetAmbientLightSensorStatus(_monitorDetail.SerialNum, out status);
                            if (status != SubVcpFunction.SDK_FEATURENOTSUPPORTED && status == SubVcpFunction.AmbientLightSensor)
                            {
                                alsOnOffStatus = true;
                            }
                        }
                        // If either blocker is active, the toggle is forced off and locked;
                        // otherwise it is unlocked without changing its value.
                        if (splitScreenStatus || alsOnOffStatus)
                        {
                            SelectedDynamicContrast = 0;
                            DynCEnable = false;
                        }
                        else
                        {
                            DynCEnable = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        #endregion

        private void SliderMouseUp()
        {
            valueChanging = false;
        }
        private void SliderMouseDown()
        {
            valueChanging = true;
        }
        /// <summary>
        /// Returns the handler's result; the SelectedDynamicContrast setter commits its change only
        /// when this is true.
        /// </summary>
        private bool SetDynamicContrast(SubVcpFunction subVcpFunction)
        {
            return _displayHandler.SetDynamicContrast(_monitorDetail.SerialNum, subVcpFunction);
        }
        /// <summary>
        /// Returns the handler's result; SelectedContrast keeps its old value when this is false.
        /// </summary>
        private bool SetContrast(int contrast)
        {
            return _displayHandler.SetContrast(_monitorDetail.SerialNum, contrast);
        }
        /// <summary>
        /// Must finish before the slider commands exist, because they are created inside
        /// CheckVisibilityAsync.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            await CheckVisibilityAsync();
        }

        /// <summary>
        /// Applies values read from the monitor by writing the fields directly, so nothing is sent
        /// back. A contrast reading of -1, or any reading taken while the slider is held, is
        /// dropped. For dynamic contrast, an unchanged value is ignored. Example: with the stored
        /// value 0, a call with 1 dims the slider to 0.3 and stores 1, and a second call with 1
        /// does nothing.
        /// </summary>
        public void UpdateUi(VcpFunction feature, int value)
        {
            if (feature == VcpFunction.SDK_VESA_PICTURE_CONTRAST )
            {
                if (!valueChanging && value != -1)
                {
                    selectedContrast = value;
                    OnPropertyRaised(nameof(SelectedContrast));
                    _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, $"Contrast card OSD sync: UI updated with value {value}");
                }
            }
            else if (feature == VcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE && selectedDynamicContrast != value)
            {
                if (value == 1)
                {
                    EnableContrastSlider = 0.3;
                    ContrastOpacity = 0.3;
                }
                else
                {
                    EnableContrastSlider = 1;
                    ContrastOpacity = 1;
                }
                selectedDynamicContrast = value;
                OnPropertyRaised(nameof(SelectedDynamicContrast));
                _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Dynamic Contrast  OSD sync: UI updated with value: " + value.ToString());
            }
        }
        /// <summary>
        /// The messenger keeps only weak references to this instance, so these registrations do not
        /// keep it alive. Registering the same message type twice for one recipient throws, so this
        /// runs once, from the constructor.
        /// </summary>
        internal void SubscribeMsg()
        {
            WeakReferenceMessenger.Default.Register<FeatureValueChangedMessage>(this, ChangeFeatureVal);
            WeakReferenceMessenger.Default.Register<ColorPresetMessageModel>(this, HandleContrastVisibility);
            WeakReferenceMessenger.Default.Register<ALSMessageModel>(this, ChangeDCVisibility);
        }
        /// <summary>
        /// Goes through the setter, so the received value is also written to the monitor, unlike
        /// the monitor-read path in UpdateUi.
        /// </summary>
        private void ChangeFeatureVal(object recipient, FeatureValueChangedMessage message)
        {
            if (message.Feature == VcpFunction.SDK_VESA_PICTURE_CONTRAST)
            {
                SelectedContrast = message.Value;
            }
        }

        /// <summary>
        /// Each callback rereads its feature after the monitor reports a change.
        /// </summary>
        public override async Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.SDK_VESA_PICTURE_CONTRAST, ContrastUpdated);
            await notificationHelper.RegisterOSDNotification(VcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE, DynamicContrastUpdated);
        }

        /// <summary>
        /// Blocks the calling thread for two seconds before reading the contrast, then runs
        /// UpdateUi through a dispatcher.
        /// </summary>
        private void ContrastUpdated(VcpFunction function)
        {
            System.Threading.Thread.Sleep(2000);
            _displayHandler.GetContrast(_monitorDetail.SerialNum, out var value);
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi(VcpFunction.SDK_VESA_PICTURE_CONTRAST, value);
            });
        }
        private void DynamicContrastUpdated(VcpFunction function)
        {
            UpdateUIDynamicContrast();
        }
        private void UpdateUIDynamicContrast()
        {
            SubVcpFunction vcpFunction = default;
            _displayHandler.GetDynamicContrast(_monitorDetail.SerialNum, out vcpFunction);

            // Runs UpdateUi on the application's UI dispatcher with ON mapped to 1 and any other
            // reading to 0.
            Application.Current.Dispatcher.Invoke(() =>
            {
                UpdateUi(VcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE, vcpFunction == SubVcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_ON ? 1 : 0);
            });
        }

        #region EventProperties
        /// <summary>
        /// AlmostEqualTo skips the notification for values that differ only by floating-point
        /// noise; the setters below raise on every assignment.
        /// </summary>
        public double ContrastCardOpacity
        {
            get => contrastCardOpacity;
            set
            {
                if (!value.AlmostEqualTo(contrastCardOpacity))
                {
                    contrastCardOpacity = value;
                    OnPropertyRaised(nameof(ContrastCardOpacity));
                }
            }
        }
        

        /// <summary>
        /// Holds an opacity-style double rather than a bool; CheckVisibilityAsync, UpdateUi and
        /// SelectedDynamicContrast set it to 0.3 or 1.
        /// </summary>
        public double EnableContrastSlider
        {
            get => enableContrastSlider;
            set
            {
                enableContrastSlider = value;
                OnPropertyRaised(nameof(EnableContrastSlider));
            }
        }
        public double ContrastOpacity
        {
            get => contrastOpacity;
            set
            {
                contrastOpacity = value;
                OnPropertyRaised(nameof(ContrastOpacity));
            }
        }
        public double MaxContrastValue
        {
            get => maxContrastValue;
            set
            {
                maxContrastValue = value;
                OnPropertyRaised(nameof(MaxContrastValue));
            }
        }

        public Visibility CardVisibility
        {
            get => cardVisibility;
            set
            {
                cardVisibility = value;
                OnPropertyRaised(nameof(CardVisibility));
            }
        }

        /// <summary>
        /// Takes the command parameter "contAdd" or "contSub"; other strings are ignored, and a
        /// null parameter throws on ToString. Each step goes through the setter and writes to the
        /// monitor. Example: at 100 with a maximum of 100, "contAdd" does nothing, and at 0,
        /// "contSub" does nothing.
        /// </summary>
        void OnContrastChanged(object obj)
        {
            switch (obj.ToString())
            {
                case "contAdd":
                    if (SelectedContrast < maxContrastValue)
                    {
                        SelectedContrast++;
                    }
                    break;
                case "contSub":
                    if (SelectedContrast > 0)
                    {
                        SelectedContrast--;
                    }
                    break;
            }
        }
        /// <summary>
        /// Writes to the monitor first and commits only if the write succeeds. Any value other than
        /// 1 sends OFF. Example: setting 1 from 0 sends ON, and on success dims the slider to 0.3
        /// and stores 1. On failure nothing changes.
        /// </summary>
        public int SelectedDynamicContrast
        {
            get => selectedDynamicContrast;
            set
            {
                if (selectedDynamicContrast != value)
                {
                    if (value == TRUE)
                    {
                        if (SetDynamicContrast(SubVcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_ON))
                        {
                            EnableContrastSlider = 0.3;
                            ContrastOpacity = 0.3;
                            selectedDynamicContrast = value;
                            OnPropertyRaised(nameof(SelectedDynamicContrast));
                        }
                    }
                    else
                    {
                        if (SetDynamicContrast(SubVcpFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_OFF))
                        {
                            EnableContrastSlider = 1;
                            ContrastOpacity = 1;
                            selectedDynamicContrast = value;
                            OnPropertyRaised(nameof(SelectedDynamicContrast));
                        }
                    }
                }

            }
        }
        public Visibility DynamicContrastEnable
        {
            get => dynamicContrastEnable;
            set
            {
                dynamicContrastEnable = value;
                OnPropertyRaised(nameof(DynamicContrastEnable));
            }
        }
        /// <summary>
        /// An equal value is ignored. A different value is written to the monitor, and the field
        /// updates only if the write succeeds, so a failed write leaves the slider's bound value
        /// unchanged.
        /// </summary>
        public int SelectedContrast
        {
            get => selectedContrast;
            set
            {
                if (value != selectedContrast && SetContrast(value))
                {
                    selectedContrast = value;
                    OnPropertyRaised(nameof(SelectedContrast));
                }
            }
        }
        /// <summary>
        /// The remaining setters raise a notification only when the value actually changes.
        /// </summary>
        public bool DynCEnable
        {
            get => dynCEnable;
            set
            {
                if (value != dynCEnable)
                {
                    dynCEnable = value;
                    OnPropertyRaised(nameof(DynCEnable));
                }
            }
        }
        public bool EnableContrastCard
        {
            get => enableContrastCard;
            set
            {
                if (value != enableContrastCard)
                {
                    enableContrastCard = value;
                    OnPropertyRaised(nameof(EnableContrastCard));
                }
            }
        }
        public Visibility DisableMessageVisibility
        {
            get => disableMessageVisibility;
            set
            {
                if (value != disableMessageVisibility)
                {
                    disableMessageVisibility = value;
                    OnPropertyRaised(nameof(DisableMessageVisibility));
                }
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// These are assigned by CheckVisibilityAsync and stay null when contrast is unsupported.
        /// </summary>
        public RelayCommand<object> ContrastChanged { get; set; }
        public RelayCommand SliderMouseButtonDown { get; set; }
        public RelayCommand SliderMouseButtonUP { get; set; }
        #endregion

    }
}
