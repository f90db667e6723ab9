/*
 * Shows the settings cards a monitor supports, grouped into tab panels. InitializeAsync runs in a
 * fixed order: UpdateFeatureExistFlagAsync and LoadFeatureCardsAsync ask the display handler about
 * each VCP feature, point frames at cards resolved from App.ServiceProvider, and raise
 * extraPanelCount for each optional tab. SetSelectedMenuItem then uses that count to move some
 * tabs into the overflow combo box and picks the start tab from ApplicationSetter.SelectedMenu.
 * Tab buttons, the combo box and PanelSwitchMessageModel all lead to ShowFeaturePanelAsync, which
 * shows one panel, marks its button, prepares the camera view model and stores the tab back in
 * ApplicationSetter.SelectedMenu.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for Feature.xaml
    /// </summary>
    public partial class Feature : UserControl, IDisposable
    {
        /// <summary>
        /// Last tab picked with a tab button. Only FeaturePanelChanged writes it; the tab that is
        /// actually shown is kept in ApplicationSetter.SelectedMenu.
        /// </summary>
        private MenuTab selectedMenuItem;
        private readonly ICalibrationHandler calibrationHandler;
        private MonitorDetail selectedMonitor;
        /// <summary>
        /// True when the audio tab is shown. CheckAudioCardExistanceAsync sets it, and
        /// SetSelectedMenuItem reads it to decide whether audio may be the start tab.
        /// </summary>
        private bool audioCardVisibillity = false;
        /// <summary>
        /// Result of the last ColorManagementCardExistence call, which decides whether the color
        /// management card is loaded.
        /// </summary>
        private bool colorCardVisibility = false;
        /// <summary>
        /// Tab counter that drives the overflow. It starts at 5 and is never reset in this class.
        /// The multi-screen, audio and accessibility tabs each add 1 and camera support adds 2, so
        /// it ends between 5 and 10. SetSelectedMenuItem opens the overflow combo box once the
        /// count exceeds 8.
        /// </summary>
        private int extraPanelCount = 5;
        private readonly IDisplayHandler displayHandler;
        private readonly ILogger logger;

        /// <summary>
        /// Items of the overflow combo box, which binds to this property through its UserControl
        /// ancestor. Because the collection is an ObservableCollection, each Add or Remove shows in
        /// the drop-down at once.
        /// </summary>
        public ObservableCollection<string> ExtraMenuItems
        {
            get { return extraMenuItems; }
            set { extraMenuItems = value; }
        }
        /// <summary>
        /// Guard for ExtraMenuItemChanged. While it is true, SelectionChanged events raised by that
        /// handler's own edits of ExtraMenuItems are ignored.
        /// </summary>
        private bool codeTriggered = false;
        private bool fwCardVisibility = false;
        internal bool calibCardVisibility = false;
        /// <summary>
        /// Set in UpdateFeatureExistFlagAsync from the hub information code. Together with
        /// screenLayoutVisibility and kvmVisibility it decides whether the multi-screen tab exists.
        /// </summary>
        private bool deviceBridgeCardVisibility = false;
        /// <summary>
        /// True when the PIP or PIP swap code is supported. It is only ever set to true, never back
        /// to false.
        /// </summary>
        private bool screenLayoutVisibility = false;
        /// <summary>
        /// First set from the KVM switch and swap control codes, before the multi-screen tab and
        /// the count are decided. LoadFeatureCardsAsync later sets it to true again when either
        /// code is supported.
        /// </summary>
        private bool kvmVisibility = false;
        private bool colorManagementCardVisibility = false;
        private bool colorAdjustmentCardVisibility = false;
        /// <summary>
        /// Set by CheckColorShiftExistance when the color-blind filter platform status is neither
        /// Deactivated nor Unknown. It gates the accessibility tab in SetSelectedMenuItem.
        /// </summary>
        private bool colorShiftVisibility = false;
        /// <summary>
        /// Set by NavigateCameraCardAsync when either camera digital zoom code is supported. It
        /// stands for both the camera tab and the enhanced light tab.
        /// </summary>
        private bool cameraCardVisibillity = false;
        private bool markersCardVisibility = false;
        private List<VcpFunction> panelFeatures;
        /// <summary>
        /// Preview card that shares the camera card's DataContext; it stays null unless the camera
        /// is supported. ShowFeaturePanelAsync reads its CameraViewModel, and ShowPropertyGridAsync
        /// toggles its cameracontrlIcn, which needs this field to be set for the camera and
        /// enhanced light tabs.
        /// </summary>
        private CameraPreview cameraPreviewCard = null;
        /// <summary>
        /// Set when the markers code is supported. It decides which of the two video level frames
        /// gets the card, so the markers check must run before the video level check.
        /// </summary>
        private bool markerCardEnabled=false;
        private MenuTab selectedPanel;

        /// <summary>
        /// Only stores the monitor and the handlers; no monitor queries run until InitializeAsync
        /// is awaited. Because CalibrationHandler is read here, a null display handler throws
        /// during construction.
        /// </summary>
        public Feature(MonitorDetail _monitor, IDisplayHandler _displayHandler, ILogger _logger)
        {
            InitializeComponent();
            selectedMonitor = _monitor;
            displayHandler = _displayHandler;
            logger = _logger;
            calibrationHandler = _displayHandler.CalibrationHandler;
        }

        /// <summary>
        /// Must be awaited once after construction, and the order of its steps matters. The
        /// multi-screen flag and count come first, card loading adds the remaining counts, and only
        /// then can SetSelectedMenuItem decide the overflow and the start tab. Message handlers are
        /// registered last, so panel switch requests sent before that point are not received. Any
        /// exception is logged and the remaining steps are skipped.
        /// </summary>
        public async Task InitializeAsync()
        {
            try
            {
                await UpdateFeatureExistFlagAsync();
                // Awaiting an empty operation at Background priority lets the dispatcher first
                // finish higher-priority work such as input, layout and rendering, so the window
                // stays responsive between steps. The same idiom recurs after most steps below.
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                await LoadFeatureCardsAsync();
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);
                // The tooltip's Placement is Custom in the markup, so WPF positions it through
                // this callback. Without the callback the custom placement has no position to use.
                ExtraMenuToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltipTop;

                // The start tab comes from SetSelectedMenuItem, which falls back to display when
                // the remembered tab's feature is absent.
                await ShowFeaturePanelAsync(SetSelectedMenuItem());
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Registration is keyed on this recipient and the message type.
                // WeakReferenceMessenger holds the recipient weakly, so these registrations do not
                // keep the page alive.
                WeakReferenceMessenger.Default.Register<AppStateMessageModel>(this, OnAppStateMessage);
                WeakReferenceMessenger.Default.Register<PanelSwitchMessageModel>(this, DisplaySwitchMessage);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Switches to the tab named in a PanelSwitchMessageModel. The handler is async void
        /// because messenger handlers return void; ShowFeaturePanelAsync catches and logs its own
        /// exceptions.
        /// </summary>
        private async void DisplaySwitchMessage(object recipient, PanelSwitchMessageModel message)
        {
            await ShowFeaturePanelAsync(message.Targettab);
        }

        /// <summary>
        /// Checks each feature in a fixed order. For each supported feature it resolves the
        /// matching card from App.ServiceProvider and navigates the feature's frame to it;
        /// unsupported features leave their frame empty. Several helper checks called from here
        /// also set tab visibility and raise extraPanelCount. An exception stops loading at that
        /// point and is logged, so cards later in the list are not loaded.
        /// </summary>
        private async Task LoadFeatureCardsAsync()
        {
            try
            {
                // These stay null unless their feature is supported; they are kept so ReducedSize
                // can be set after all display cards are counted.
                Brightness brightness = null;
                Contrast contrast = null;
                BlackStretch blackStretch = null;
                Sharpness sharpness = null;
                VideoLevelControl videoLevelControl = null;
                // Counts only the display cards that can shrink: brightness, contrast, black
                // stretch, sharpness and video level. The markers card is not counted.
                int displayCardCount = 0;

                // Each check asks the display handler whether the monitor with this serial number
                // supports the given VCP code. Cards in this first group go into the display
                // panel.
                if (await displayHandler.IsFeatureSupportedAsync(selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_BACKLIGHT_LEVEL_WHITE))
                {
                    brightness =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Brightness)) as
                            IXVEVO.DisplayCenter.UI.Views.Brightness;
                    brightnesCard.Navigate(brightness, UriKind.Relative);
                    displayCardCount++;
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_CONTRAST))
                {
                    contrast = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Contrast)) as
                        IXVEVO.DisplayCenter.UI.Views.Contrast;
                    contrastsCard.Navigate(contrast, UriKind.Relative);
                    displayCardCount++;
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_BLACK_LEVEL))
                {
                    blackStretch =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.BlackStretch)) as BlackStretch;
                    BlackStretchCard.Navigate(blackStretch, UriKind.Relative);
                    displayCardCount++;
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_SHARPNESS))
                {
                    sharpness =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Sharpness)) as Sharpness;
                    SharpnessCard.Navigate(sharpness, UriKind.Relative);
                    displayCardCount++;
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Support for the markers code fills MarkersCard at the bottom of the display
                // panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_MARKERS))
                {
                    // Recorded before the video level check, which reads it to choose a frame.
                    markerCardEnabled = true;
                    var MarkerCard = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Markers));
                    MarkersCard.Navigate(MarkerCard , UriKind.Relative);
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Video level also counts toward displayCardCount, but its frame depends on
                // whether markers are supported.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_VIDEO_LEVEL))
                {
                    videoLevelControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.VideoLevelControl)) as
                            VideoLevelControl;
                    // With markers supported, the card goes into VideoLevelControlCard, which sits
                    // lower in the display panel after the pixel refresh panel. Otherwise it goes
                    // into VideoLevelControlCardNormal, which follows the black stretch frame.
                    if (!markerCardEnabled)
                    {
                        VideoLevelControlCardNormal.Navigate(videoLevelControl, UriKind.Relative);
                    }
                    else
                    {
                        VideoLevelControlCard.Navigate(videoLevelControl, UriKind.Relative);
                    }

                    displayCardCount++;
                    // The normal frame is collapsed whenever the card was placed in the lower
                    // frame.
                    VideoLevelControlCardNormal.Visibility = markerCardEnabled ? Visibility.Collapsed : Visibility.Visible;
                }

                // Only five checks add to the count, so a count above 4 means all five passed and
                // all five locals were assigned. With four or fewer supported features, the cards
                // keep their normal size.
                if (displayCardCount > 4)
                {
                    brightness.ReducedSize = true;
                    contrast.ReducedSize = true;
                    sharpness.ReducedSize = true;
                    blackStretch.ReducedSize = true;
                    videoLevelControl.ReducedSize = true;

                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The pivot, scheduler, resolution, desktop partition, color preset and save
                // settings cards load for every monitor, with no feature check.
                var pivotControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Pivot));
                PivotCard.Navigate(pivotControl, UriKind.Relative);
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                var schedulerControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Scheduler));
                SchedulerCard.Navigate(schedulerControl, UriKind.Relative);
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                var resolutionControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Resolution));
                ResolutionCard.Navigate(resolutionControl, UriKind.Relative);
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                var DesktopPartitionControl =
                    App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.DesktopPartition));
                DesktopPartitionCard.Navigate(DesktopPartitionControl, UriKind.Relative);
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                var ColorPresetControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.ColorPreset));
                ColorPresetCard.Navigate(ColorPresetControl, UriKind.Relative);
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                var saveSettingsControl =
                    App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.SaveSettingsCard));
                SaveSettingsCards.Navigate(saveSettingsControl, UriKind.Relative);
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The USB-C configuration card goes into the input panel when the USB-C alt mode
                // code is supported.
                if (await displayHandler.IsFeatureSupportedAsync(selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_USBC_ALT_MODE))
                {
                    var usbcConfigurationControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.UsbcConfiguration));
                    USBCConfigurationCardFrame.Navigate(usbcConfigurationControl, UriKind.Relative);
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Calibration support is asked of the display handler synchronously, unlike the
                // awaited VCP checks.
                if (displayHandler.IsCalibrationSupported(selectedMonitor.SerialNum))
                {
                    var colorCalibrationControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.ColorCalibration));
                    CalibrationCard.Navigate(colorCalibrationControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The input source card leads the input panel when input select is supported.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_INPUT_SELECT))
                {
                    var InputSourceControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.InputSource));
                    InputSourceCard.Navigate(InputSourceControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The power mode card goes into the advanced panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_POWER_MODE_SELECTIONS))
                {
                    var PowerModeControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.PowerModeControl));
                    PowerModeCard.Navigate(PowerModeControl, UriKind.Relative);
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Support for the VCP version code decides whether the firmware card appears in
                // the advanced panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_VCP_VERSION))
                {
                    var FirmwareControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Firmware));
                    FirmwareCard.Navigate(FirmwareControl, UriKind.Relative);
                }


                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The DisplayPort mode card goes into the input panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_DP_V14_CONFIGURATION_SELECT))
                {
                    var DisplayPortModeControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.DisplayPortMode));
                    DisplayPortModeCard.Navigate(DisplayPortModeControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The text-to-speech card goes into the audio panel, below the audio card.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum, VcpFunction.DP_V1_4_HP_CODE_TTS))
                {
                    var TextToSpeechControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.TextToSpeech));
                    TTSCard.Navigate(TextToSpeechControl, UriKind.Relative);
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Besides returning the result, CheckColorShiftExistance shows or hides the
                // accessibility tab and may raise extraPanelCount.
                if (CheckColorShiftExistance())
                {
                    var ColorBlindPresetControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.ColorBlindPreset));
                    ColorBlindPresetCard.Navigate(ColorBlindPresetControl, UriKind.Relative);
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // Either code loads the KVM card. Because || short-circuits, the swap control code
                // is queried only when the KVM switch code is not supported.
                if (
                    await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V14_HP_CODE_KVM_SWITCH)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_SWAP_CONTROL))
                {
                    kvmVisibility = true;
                    var KVMSwitchControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.KVMSwitch));
                    KvmSwitchCard.Navigate(KVMSwitchControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The pixel refresh card sits in MegaDrivePanel inside the display panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_PIXEL_REFRESH))
                {
                    var PixelRefreshControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.PixelRefreshCard));
                    PixelRefreshFrame.Navigate(PixelRefreshControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The HDR card goes into the color panel after the color preset.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_HDR_MODE))
                {
                    var HdrControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.HDR));
                    HDRCard.Navigate(HdrControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The hub information code loads the device bridge card into the multi-screen
                // panel. It is the same code that set deviceBridgeCardVisibility earlier.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_HUB_INFORMATION))
                {
                    var DeviceBridgeControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.DeviceBridgeCard));
                    DeviceBridgeFrame.Navigate(DeviceBridgeControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The RGB gain card loads if any of the red video gain, HCRGB video gain or red
                // black level codes is supported. The checks stop at the first one that passes.
                if (
                    await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_RED_VIDEO_GAIN_DRIVE)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.HCRGB_VIDEO_GAIN_DB)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_RED_BLACK_LEVEL_DRIVE))
                {

                    var rgbGainControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.RgbGain));
                    RGB_GainCard.Navigate(rgbGainControl, UriKind.Relative);
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // When the camera is supported, this sets the camera flag and cameraPreviewCard
                // and raises extraPanelCount by 2.
                await NavigateCameraCardAsync();
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                await NavigatePresenceDetectionAsync();
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The audio card and the speaker card exclude each other. When
                // CheckAudioCardExistanceAsync succeeds, AudioCard gets the audio control;
                // otherwise the speaker card goes into SpeakerVolumeCard on the input panel if
                // either speaker volume code is supported. A monitor with both audio mute and
                // speaker volume gets only the audio card.
                if (await CheckAudioCardExistanceAsync())
                {
                    var audioControl = App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.AudioControl));
                    AudioCard.Navigate(audioControl);
                }
                else if (
                    await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_AUDIO_SPEAKER_VOLUME)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.HCRGB_AUDIO_SPKR_VOL))
                {
                    var speakerControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Speaker)) as Speaker;
                    // The null check follows the as-cast, so a missing registration or one that is
                    // not a Speaker leaves the frame empty.
                    if (speakerControl != null)
                    {
                        SpeakerVolumeCard.Navigate(speakerControl, UriKind.Relative);
                    }
                }
                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // ColorManagementCardExistence logs its outcome and returns false on an exception,
                // in which case the card is skipped.
                if (await ColorManagementCardExistence())
                {
                    var colorManagementControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.ColorManagement));
                    ColorManagementCard.Navigate(colorManagementControl);
                }

                // The theft deterrence card goes into the advanced panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_THEFT_DETERRENCE))
                {
                    var theftDeterrenceControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.TheftDeterrence));
                    TheftCard.Navigate(theftDeterrenceControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);

                // The screen layout card loads on the same PIP or PIP swap codes that set
                // screenLayoutVisibility earlier, and leads the multi-screen panel.
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_PIP)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_PIP_SWAP))
                {
                    var screenlayoutControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.ScreenLayout));
                    ScreenLayoutFrame.Navigate(screenlayoutControl, UriKind.Relative);
                }

                await Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Background);
            }
            catch(Exception ex)
            {
                logger.LogException(ex);
            }
            
        }

        /// <summary>
        /// Decides before any card loads whether the multi-screen tab exists. If PIP, PIP swap, hub
        /// information or the KVM switch code is supported, the tab is shown and extraPanelCount
        /// rises by 1; otherwise the tab is collapsed. markersCardVisibility is also recorded here.
        /// </summary>
        private async Task UpdateFeatureExistFlagAsync()
        {
            try
            {
                // || short-circuits, so PIP swap is queried only when PIP itself is not supported.
                if (
                    await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum, VcpFunction.DP_V1_4_HP_CODE_PIP)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_PIP_SWAP))
                {
                    screenLayoutVisibility = true;
                } 
                
                deviceBridgeCardVisibility = await displayHandler.IsFeatureSupportedAsync(
                    this.selectedMonitor.SerialNum,
                    VcpFunction.DP_V1_4_HP_CODE_HUB_INFORMATION);

                // kvmVisibility reflects the KVM switch and swap control codes, the same codes
                // that load the KVM card in LoadFeatureCardsAsync.
                kvmVisibility= await displayHandler.IsFeatureSupportedAsync(
                    this.selectedMonitor.SerialNum,
                    VcpFunction.DP_V14_HP_CODE_KVM_SWITCH)
                    || await displayHandler.IsFeatureSupportedAsync(
                    this.selectedMonitor.SerialNum,
                    VcpFunction.DP_V1_4_VESA_CODE_SWAP_CONTROL);

                markersCardVisibility = await displayHandler.IsFeatureSupportedAsync(
                this.selectedMonitor.SerialNum,
                VcpFunction.DP_V1_4_HP_CODE_MARKERS);


                // Example: a monitor with only hub information sets deviceBridgeCardVisibility to
                // true, so the tab shows and the count goes from 5 to 6.
                if (screenLayoutVisibility || deviceBridgeCardVisibility || kvmVisibility)
                {
                    extraPanelCount++;
                    this.MultiScreenTab.Visibility = Visibility.Visible;
                }
                else
                {
                    this.MultiScreenTab.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Loads the presence detection card into the advanced panel when its code is supported.
        /// Its own catch keeps a failure here from stopping LoadFeatureCardsAsync.
        /// </summary>
        private async Task NavigatePresenceDetectionAsync()
        {
            try
            {
                if (
                await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                    VcpFunction.DP_V1_4_HP_CODE_PRESENCE_DETECTION))
                {
                    var presenceDetectionControl =
                    App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.PresenceDetection));
                    PresenceDetectionCard.Navigate(presenceDetectionControl, UriKind.Relative);
                }

            }catch (Exception ex)
            {
                logger.LogException(ex);
            }


        }

        /// <summary>
        /// Handles the camera and enhanced light tabs together. When either digital zoom code is
        /// supported, it marks the camera present, raises extraPanelCount by 2 and loads the camera
        /// card, a preview card sharing its DataContext, and the enhance light settings card, then
        /// returns early. Otherwise it collapses both tab buttons.
        /// </summary>
        private async Task NavigateCameraCardAsync()
        {
            try
            {
                if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                    VcpFunction.DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_SETTING) ||
                await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                    VcpFunction.DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_CONTROL))
                {
                    cameraCardVisibillity = true;
                    extraPanelCount += 2;
                    this.WebcamControl.Visibility = Visibility.Visible;
                    if (App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.Camera)) is
                        IXVEVO.DisplayCenter.UI.Views.Camera cameraControl)
                    {
                        CameraCard.Navigate(cameraControl, UriKind.Relative);

                        if (App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.CameraPreview)) is
                            IXVEVO.DisplayCenter.UI.Views.CameraPreview cameraPreviewControl)
                        {
                            // Sharing the DataContext gives the preview and the camera card one
                            // CameraViewModel, which ShowFeaturePanelAsync later reads through
                            // cameraPreviewCard.
                            cameraPreviewControl.DataContext = cameraControl.DataContext;
                            CameraPreviewFrame.Navigate(cameraPreviewControl, UriKind.Relative);
                            // Stored only when both cards resolved; if either one is missing,
                            // cameraPreviewCard stays null.
                            cameraPreviewCard = cameraPreviewControl;
                        }
                    }

                    // The enhance light card fills the enhanced light panel below the camera
                    // preview frame.
                    var EnhanceLightControl =
                        App.ServiceProvider.GetService(typeof(IXVEVO.DisplayCenter.UI.Views.EnhanceLightSettings)) as EnhanceLightSettings;
                    EnhancedLightFrame.Navigate(EnhanceLightControl, UriKind.Relative);
                    // These calls, on the SettingsCard and MainWindow resolved from the container,
                    // run only for monitors with a camera and only after the enhance light card is
                    // loaded.
                    App.ServiceProvider.GetService<SettingsCard>().ReadShortCutValues();
                    App.ServiceProvider.GetService<MainWindow>().RegisterEnhanceLightEvent();
                    // Returning skips the collapse below, so the enhanced light button keeps the
                    // visibility set in the markup.
                    return;
                }

                this.WebcamControl.Visibility = Visibility.Collapsed;
                this.EnhancedLightControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Returns true when color space primaries, color preset or white point is supported, and
        /// logs which case applied. The flag is cleared first, so an exception before any check
        /// passes leaves the result false.
        /// </summary>
        private async Task<bool> ColorManagementCardExistence()
        {
            try
            {
                colorCardVisibility = false;
                if (
                    await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_HP_CODE_COLOR_SPACE_PRIMARIES_SELECT)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_SELECT_COLOR_PRESET)
                    || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_WHITE_POINT))
                {
                    colorCardVisibility = true;
                    logger.WriteLog(EventLevel.Informational, "Color Management Card support VCP present in the monitor.");
                }
                else
                {
                    colorCardVisibility = false;
                    logger.WriteLog(EventLevel.Informational, "Color Management Card support VCP code not present in the monitor.");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            return colorCardVisibility; 
        }
        /// <summary>
        /// Shows the audio tab and raises extraPanelCount by 1 when the monitor supports audio
        /// mute, or when its type-C input sub-features include the camera entry; otherwise it
        /// collapses the tab. On an exception the flag stays false, and the tab keeps whatever
        /// visibility it already had.
        /// </summary>
        private async Task<bool> CheckAudioCardExistanceAsync()
        {
            try
            {
                audioCardVisibillity = false;
                // Sub-feature values are read synchronously before the VCP check. The list is
                // consulted only when audio mute is not supported, because || stops at the first
                // true operand.
                var supportedUsbFeatures = this.displayHandler.GetSubFeatureValues(this.selectedMonitor.SerialNum, VcpFunction.DP_V1_RESERVED_CODE_TYPEC_INPUT);
                if (await displayHandler.IsFeatureSupportedAsync(selectedMonitor.SerialNum,
                        VcpFunction.DP_V1_4_VESA_CODE_AUDIO_MUTE)
                    || supportedUsbFeatures.Contains(SubVcpFunction.DP_V1_A2_RESERVED_CODE_READ_ONLY_TYPEC_CAMERA))
                {
                    extraPanelCount++;
                    audioCardVisibillity = true;
                    this.AudioControl.Visibility = Visibility.Visible;
                    logger.WriteLog(EventLevel.Informational, "Audio support present in the monitor ");
                }
                else
                {
                    audioCardVisibillity = false;
                    this.AudioControl.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            return audioCardVisibillity;
        }

        /// <summary>
        /// Must run after all feature checks, because it reads extraPanelCount and the visibility
        /// flags. When the count is above 8, the overflow combo box appears and the enhanced light,
        /// multi-screen and accessibility tabs that exist move into it. It then returns the tab
        /// stored in ApplicationSetter.SelectedMenu if that tab's feature exists, and display
        /// otherwise. If the returned tab sits in the overflow, its button is shown again and its
        /// entry removed.
        /// </summary>
        internal MenuTab SetSelectedMenuItem()
        {
            var menu = MenuTab.Display;
            try
            {
                // Example: camera, audio and multi-screen take the count from 5 to 9, so the combo
                // box appears. Camera and audio alone give 8, so every tab stays a button.
                if (extraPanelCount > 8)
                {
                    this.MenuTabComboBox.Visibility = Visibility.Visible;
                    // Cleared first so entries are not added twice.
                    ExtraMenuItems.Clear();

                    if (cameraCardVisibillity)
                    {
                        this.EnhancedLightControl.Visibility = Visibility.Collapsed;
                        ExtraMenuItems.Add(UI.Resources.Resources.EnhancedLight);
                    }
                    if (deviceBridgeCardVisibility || kvmVisibility || this.screenLayoutVisibility)
                    {
                        this.MultiScreenTab.Visibility = Visibility.Collapsed;
                        ExtraMenuItems.Add(UI.Resources.Resources.MultiScreen);
                    }
                    if (this.colorShiftVisibility)
                    {
                        this.ColorShiftControl.Visibility = Visibility.Collapsed;
                        ExtraMenuItems.Add(UI.Resources.Resources.ColorBlindPreset);
                    }
                }
                // Color, input, view and advanced are returned as stored, because their buttons
                // are always present. Any value outside the listed cases keeps display.
                switch (ApplicationSetter.SelectedMenu)
                {
                    case MenuTab.Display:
                        menu = MenuTab.Display;

                        break;
                    case MenuTab.Color:
                        menu = MenuTab.Color;
                        break;
                    case MenuTab.Input:
                        menu = MenuTab.Input;
                        break;
                    case MenuTab.View:
                        menu = MenuTab.View;
                        break;
                    case MenuTab.Camera:
                        if (cameraCardVisibillity)
                        {
                            menu = MenuTab.Camera;
                            // Choosing camera also brings the enhanced light button back out of
                            // the overflow, because both depend on cameraCardVisibillity.
                            if (this.MenuTabComboBox.Visibility == Visibility.Visible)
                            {
                                this.EnhancedLightControl.Visibility = Visibility.Visible;
                                // Remove returns false without error when the entry is absent.
                                ExtraMenuItems.Remove(UI.Resources.Resources.EnhancedLight);
                            }
                        }
                        else
                        {
                            menu = MenuTab.Display;
                        }

                        break;
                    case MenuTab.Audio:
                        if (audioCardVisibillity)
                        {
                            menu = MenuTab.Audio;
                        }
                        else
                        {
                            menu = MenuTab.Display;
                        }

                        break;
                    case MenuTab.Advanced:
                        menu = MenuTab.Advanced;
                        break;
                    case MenuTab.DeviceBridge:
                        if (deviceBridgeCardVisibility || kvmVisibility || this.screenLayoutVisibility)
                        {
                            menu = MenuTab.DeviceBridge;
                            if (this.MenuTabComboBox.Visibility == Visibility.Visible)
                            {
                                this.MultiScreenTab.Visibility = Visibility.Visible;
                                ExtraMenuItems.Remove(UI.Resources.Resources.MultiScreen);
                            }
                        }
                        else
                        {
                            menu = MenuTab.Display;
                        }

                        break;
                    case MenuTab.EnhancedLight:
                        if (cameraCardVisibillity)
                        {
                            menu = MenuTab.EnhancedLight;
                            if (this.MenuTabComboBox.Visibility == Visibility.Visible)
                            {
                                this.EnhancedLightControl.Visibility = Visibility.Visible;
                                ExtraMenuItems.Remove(UI.Resources.Resources.EnhancedLight);
                            }
                        }
                        else
                        {
                            menu = MenuTab.Display;
                        }
                        break;
                    case MenuTab.ColorShift:
                        if (this.colorShiftVisibility)
                        {
                            menu = MenuTab.ColorShift;
                            if (this.MenuTabComboBox.Visibility == Visibility.Visible)
                            {
                                this.ColorShiftControl.Visibility = Visibility.Visible;
                                ExtraMenuItems.Remove(UI.Resources.Resources.ColorBlindPreset);
                            }
                        }
                        else
                        {
                            menu = MenuTab.Display;
                        }

                        break;
                    default:
                        break;
                }
            }catch (Exception ex)
            {
                logger.LogException(ex);
            }
            return menu;
        }

        /// <summary>
        /// Main tab switch, used by the buttons, messages and ShowPropertyGridAsync. It collapses
        /// every mapped panel and hides every underline, then shows the chosen panel and underline.
        /// For the camera tabs it prepares the shared camera view model. It then updates the button
        /// fonts, sends a CameraMessageModel when moving into or out of the camera tabs, and
        /// finally stores the tab in ApplicationSetter.SelectedMenu. A tab missing from the map
        /// leaves every mapped panel hidden.
        /// </summary>
        public async Task ShowFeaturePanelAsync(MenuTab currentPanel)
        {
            try
            {
                // The map is rebuilt on each call from the named panels and underline rectangles.
                // SetUpPanel is not in it, so this method neither shows nor collapses that panel.
                Dictionary<MenuTab, (UIElement Panel, UIElement Rect)> panelMap =
                    new Dictionary<MenuTab, (UIElement, UIElement)>
                    {
                        { MenuTab.Display, (DisplyPanel, displayRect) },
                        { MenuTab.Color, (ColorPanel, colorRect) },
                        { MenuTab.Input, (InputPanel, inputRect) },
                        { MenuTab.View, (ViewPanel, viewRect) },
                        { MenuTab.Camera, (CameraPanel, cameraRect) },
                        { MenuTab.Audio, (AudioPanel, audioRect) },
                        { MenuTab.Advanced, (AdvacedPanel, advanceRect) },
                        { MenuTab.EnhancedLight, (EnhancedLightPanel, enhancedLightRect) },
                        { MenuTab.ColorShift, (AccessibilityPanel, accessibilityRect) },
                        { MenuTab.DeviceBridge, (DeviceBridgePanel, deviceBridgeRect) }
                    };
                // Hide all panels
                foreach (var entry in panelMap)
                {
                    entry.Value.Panel.Visibility = Visibility.Collapsed;
                    if (entry.Value.Rect != null)
                    {
                        entry.Value.Rect.Visibility =
                            Visibility.Hidden;
                    }
                }

                // Show the selected panel and highlight its rectangle
                if (panelMap.TryGetValue(currentPanel, out var selectedPanel))
                {
                    selectedPanel.Panel.Visibility = Visibility.Visible;
                    if (selectedPanel.Rect != null)
                    {
                        selectedPanel.Rect.Visibility = Visibility.Visible;

                        // The zoom codes are asked of the display handler again here, rather than
                        // read from cameraCardVisibillity.
                        if (currentPanel == MenuTab.Camera || currentPanel == MenuTab.EnhancedLight)
                        {
                            if (await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum, VcpFunction.DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_SETTING) || await displayHandler.IsFeatureSupportedAsync(this.selectedMonitor.SerialNum, VcpFunction.DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_CONTROL))
                            {
                                if (this.cameraPreviewCard != null)
                                {
                                    var camData = this.cameraPreviewCard.DataContext;
                                    if (camData is CameraViewModel camviewmodel)
                                    {
                                        // The enhanced light tab hides the zoom control. If no
                                        // devices are known yet, it first initializes the view
                                        // model; for example, an empty device list is filled and
                                        // then Devices[0] is selected if nothing is selected.
                                        if (currentPanel == MenuTab.EnhancedLight)
                                        {
                                            if (camviewmodel.Devices.Count == 0)
                                                await camviewmodel.InitializeViewModelAsync();
                                            camviewmodel.ZoomIn = Visibility.Collapsed;
                                            if (camviewmodel.Devices.Count > 0 && camviewmodel.SelectedDevice == null)
                                            {
                                                camviewmodel.SelectedDevice = camviewmodel.Devices[0];
                                            }
                                        }

                                        else
                                        {
                                            // The camera tab shows zoom and picks a device only
                                            // when devices are already listed; it does not
                                            // initialize the view model.
                                            if (camviewmodel.Devices.Count > 0)
                                            {
                                                camviewmodel.ZoomIn = Visibility.Visible;
                                                if (camviewmodel.SelectedDevice == null)
                                                    camviewmodel.SelectedDevice = camviewmodel.Devices[0];

                                            }
                                        }
                                        
                                        // Runs on every camera or enhanced light switch, even when
                                        // the device list is still empty.
                                        camviewmodel.RefreshCameraControls();
                                    }
                                    

                                }
                            }
                        }

                        // Font marking happens only inside this branch, so a map entry with a null
                        // rectangle would leave the fonts, messages and stored tab unchanged.
                        SetSelectedMenuBold(currentPanel);
                        if (currentPanel == MenuTab.Camera || currentPanel == MenuTab.EnhancedLight)
                        {
                            // Only ever set to true here; nothing in this class clears it.
                            ApplicationSetter.IsCameraTabSelected = true;
                        }

                        // ApplicationSetter.SelectedMenu still holds the previous tab at this
                        // point, so the test can tell entering the camera tabs from moving between
                        // them. For example, display to camera sends false, camera to enhanced
                        // light sends nothing, and camera to color sends true. Any non-camera tab
                        // sends true, even when coming from another non-camera tab.
                        if (currentPanel != MenuTab.Camera && currentPanel != MenuTab.EnhancedLight)
                        {
                            WeakReferenceMessenger.Default.Send(new CameraMessageModel() { IsCameraTabChanged = true });
                        }
                        else if (ApplicationSetter.SelectedMenu != MenuTab.Camera &&
                                 ApplicationSetter.SelectedMenu != MenuTab.EnhancedLight)
                        {
                            WeakReferenceMessenger.Default.Send(new CameraMessageModel() { IsCameraTabChanged = false });
                        }

                        // Stored last, after the camera messages have compared against the old
                        // value. SetSelectedMenuItem reads this value as the start tab.
                        ApplicationSetter.SelectedMenu = currentPanel;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Marks the chosen tab by font. Every tab button first gets the _Lt font file from the
        /// application's Fonts resources, then the chosen button gets the _Rg one. Each assignment
        /// builds a new FontFamily from the pack URI. A tab value outside the cases leaves every
        /// button on _Lt.
        /// </summary>
        private void SetSelectedMenuBold(MenuTab menuTab)
        {
            DISPLAY.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            COLOR.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            INPUT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            VIEW.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            CAMERA.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            ADVANCED.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            AUDIO.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            DEVICEBRIDGE.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            ENHANCEDLIGHT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            COLORSHIFT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
            switch (menuTab)
            {
                case MenuTab.Display:
                    DISPLAY.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.Color:
                    COLOR.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.Input:
                    INPUT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.View:
                    VIEW.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.Camera:
                    CAMERA.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.Audio:
                    AUDIO.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.Advanced:
                    ADVANCED.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.DeviceBridge:
                    DEVICEBRIDGE.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.EnhancedLight:
                    ENHANCEDLIGHT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                case MenuTab.ColorShift:
                    COLORSHIFT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Attached in the markup to every panel's ScrollViewer and does nothing. Removing it also
        /// requires removing those ScrollChanged attributes.
        /// </summary>
        private void OnScroll(object sender, ScrollChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles a pick in the overflow combo box; at most one overflow tab keeps a visible
        /// button at a time. The picked entry is removed from the list, its panel is shown and its
        /// button made visible. Then the first other overflow button found visible, checked in the
        /// order written, is collapsed and its entry returned to the list. Example: with
        /// multi-screen shown as a button, picking the enhanced light entry swaps the two.
        /// </summary>
        private async void ExtraMenuItemChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Removing the selected entry from the bound list changes the combo box selection
                // and raises this event again, and the flag makes such nested calls return at
                // once. The flag stays set across the await, so picks made during the switch are
                // also ignored.
                if (!this.codeTriggered)
                {
                    this.codeTriggered = true;
                    ComboBox comboBox = sender as ComboBox;
                    // A null selected item is treated as the enhanced light entry.
                    string selectedItem = comboBox.SelectedItem?.ToString() ?? UI.Resources.Resources.EnhancedLight;

                    if (selectedItem.Equals(UI.Resources.Resources.EnhancedLight))
                    {
                        ExtraMenuItems.Remove(UI.Resources.Resources.EnhancedLight);
                        await ShowPropertyGridAsync(MenuTab.EnhancedLight);
                        this.EnhancedLightControl.Visibility = Visibility.Visible;

                        // Checked in this order, so when the multi-screen and accessibility
                        // buttons are both visible, only multi-screen goes back to the list.
                        if (this.MultiScreenTab.Visibility == Visibility.Visible)
                        {
                            ExtraMenuItems.Add(UI.Resources.Resources.MultiScreen);
                            this.MultiScreenTab.Visibility = Visibility.Collapsed;
                        }
                        else if (this.ColorShiftControl.Visibility == Visibility.Visible)
                        {
                            extraMenuItems.Add(UI.Resources.Resources.ColorBlindPreset);
                            this.ColorShiftControl.Visibility = Visibility.Collapsed;
                        }
                    }
                    else if (selectedItem.Equals(UI.Resources.Resources.MultiScreen))
                    {
                        ExtraMenuItems.Remove(UI.Resources.Resources.MultiScreen);
                        await ShowPropertyGridAsync(MenuTab.DeviceBridge);
                        this.MultiScreenTab.Visibility = Visibility.Visible;

                        if (this.EnhancedLightControl.Visibility == Visibility.Visible)
                        {
                            ExtraMenuItems.Add(UI.Resources.Resources.EnhancedLight);
                            this.EnhancedLightControl.Visibility = Visibility.Collapsed;
                        }
                        else if (this.ColorShiftControl.Visibility == Visibility.Visible)
                        {
                            extraMenuItems.Add(UI.Resources.Resources.ColorBlindPreset);
                            this.ColorShiftControl.Visibility = Visibility.Collapsed;
                        }
                    }
                    else if (selectedItem.Equals(UI.Resources.Resources.ColorBlindPreset))
                    {
                        ExtraMenuItems.Remove(UI.Resources.Resources.ColorBlindPreset);
                        await ShowPropertyGridAsync(MenuTab.ColorShift);
                        this.ColorShiftControl.Visibility = Visibility.Visible;

                        if (this.EnhancedLightControl.Visibility == Visibility.Visible)
                        {
                            ExtraMenuItems.Add(UI.Resources.Resources.EnhancedLight);
                            this.EnhancedLightControl.Visibility = Visibility.Collapsed;
                        }
                        else if (this.MultiScreenTab.Visibility == Visibility.Visible)
                        {
                            ExtraMenuItems.Add(UI.Resources.Resources.MultiScreen);
                            this.MultiScreenTab.Visibility = Visibility.Collapsed;
                        }
                    }
                    // Cleared after the swap so the next pick is handled.
                    this.codeTriggered = false;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Tab switch used by the overflow combo box; undefined MenuTab values are ignored. It
        /// collapses every panel, including SetUpPanel, resets the button fonts and shows the
        /// chosen panel. It also toggles the camera preview's control icon: visible on the camera
        /// tab, hidden on enhanced light. It then hands over to ShowFeaturePanelAsync and
        /// ShowSelectionRect for the camera view model, messages, stored tab and underline.
        /// </summary>
        internal async Task ShowPropertyGridAsync(MenuTab property)
        {
            try
            {
                // Enum.IsDefined rejects integer casts that match no MenuTab member, leaving the
                // page unchanged.
                if (Enum.IsDefined(typeof(MenuTab), property))
                {
                    this.ColorPanel.Visibility = Visibility.Collapsed;
                    this.InputPanel.Visibility = Visibility.Collapsed;
                    this.ViewPanel.Visibility = Visibility.Collapsed;
                    this.CameraPanel.Visibility = Visibility.Collapsed;
                    this.AdvacedPanel.Visibility = Visibility.Collapsed;
                    this.AudioPanel.Visibility = Visibility.Collapsed;
                    this.DeviceBridgePanel.Visibility = Visibility.Collapsed;
                    this.EnhancedLightPanel.Visibility = Visibility.Collapsed;
                    this.DisplyPanel.Visibility = Visibility.Collapsed;
                    this.SetUpPanel.Visibility = Visibility.Collapsed;
                    this.AccessibilityPanel.Visibility = Visibility.Collapsed;

                    DISPLAY.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    COLOR.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    INPUT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    VIEW.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    CAMERA.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    ADVANCED.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    AUDIO.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    DEVICEBRIDGE.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    ENHANCEDLIGHT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    COLORSHIFT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                        "/Fonts/HPSimplified_Lt.ttf#IXVEVO Simplified");
                    switch (property)
                    {
                        case MenuTab.Display:
                            this.DisplyPanel.Visibility = Visibility.Visible;
                            DISPLAY.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.Color:
                            this.ColorPanel.Visibility = Visibility.Visible;
                            COLOR.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.Input:
                            this.InputPanel.Visibility = Visibility.Visible;
                            INPUT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.View:
                            this.ViewPanel.Visibility = Visibility.Visible;
                            VIEW.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.Camera:
                            this.CameraPanel.Visibility = Visibility.Visible;
                            // cameraPreviewCard must be set for this case. If it is null, the
                            // exception is logged by the catch below and ShowFeaturePanelAsync is
                            // not reached.
                            cameraPreviewCard.cameracontrlIcn.Visibility = Visibility.Visible;
                            CAMERA.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.Audio:
                            this.AudioPanel.Visibility = Visibility.Visible;
                            AUDIO.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.Advanced:
                            this.AdvacedPanel.Visibility = Visibility.Visible;
                            ADVANCED.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.DeviceBridge:
                            this.DeviceBridgePanel.Visibility = Visibility.Visible;
                            DEVICEBRIDGE.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.EnhancedLight:
                            this.EnhancedLightPanel.Visibility = Visibility.Visible;
                            cameraPreviewCard.cameracontrlIcn.Visibility = Visibility.Hidden;
                            ENHANCEDLIGHT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        case MenuTab.ColorShift:
                            this.AccessibilityPanel.Visibility = Visibility.Visible;
                            COLORSHIFT.FontFamily = new FontFamily(new Uri("pack://application:,,,/"),
                                "/Fonts/HPSimplified_Rg.ttf#IXVEVO Simplified");
                            break;
                        default:
                            break;
                    }

                    // ShowFeaturePanelAsync sets the same panel and fonts again, and adds the
                    // camera setup, the messages and the stored tab.
                    await this.ShowFeaturePanelAsync(property);
                    this.ShowSelectionRect(property);
                }
            }
            catch(Exception ex)
            {
                logger.LogException(ex);
            }
            
        }


        /// <summary>
        /// Hides all ten underline rectangles and shows the one for the given tab; an unknown tab
        /// leaves them all hidden. Hidden, unlike Collapsed, keeps each rectangle's space in the
        /// layout.
        /// </summary>
        private void ShowSelectionRect(MenuTab selectRect)
        {
            colorRect.Visibility = Visibility.Hidden;
            inputRect.Visibility = Visibility.Hidden;
            advanceRect.Visibility = Visibility.Hidden;
            viewRect.Visibility = Visibility.Hidden;
            audioRect.Visibility = Visibility.Hidden;
            cameraRect.Visibility = Visibility.Hidden;
            deviceBridgeRect.Visibility = Visibility.Hidden;
            enhancedLightRect.Visibility = Visibility.Hidden;
            displayRect.Visibility = Visibility.Hidden;
            accessibilityRect.Visibility = Visibility.Hidden;
            switch (selectRect)
            {
                case MenuTab.Display:
                    displayRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.Color:
                    colorRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.Input:
                    inputRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.View:
                    viewRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.Audio:
                    audioRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.Camera:
                    cameraRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.Advanced:
                    advanceRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.DeviceBridge:
                    deviceBridgeRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.EnhancedLight:
                    enhancedLightRect.Visibility = Visibility.Visible;
                    break;
                case MenuTab.ColorShift:
                    accessibilityRect.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Click handler for every tab button. Each button's Tag is a MenuTab member name, so
        /// Enum.TryParse maps it; for example, "DeviceBridge" becomes MenuTab.DeviceBridge. A Tag
        /// that does not parse does nothing, so renaming a MenuTab member means changing the
        /// matching Tag in the markup.
        /// </summary>
        private async void FeaturePanelChanged(object sender, RoutedEventArgs e)
        {
            if (sender is Button btn && Enum.TryParse(btn.Tag.ToString(), out MenuTab featurePanel))
            {
                this.selectedMenuItem = featurePanel;
                await ShowFeaturePanelAsync(selectedMenuItem);
            }
        }

        /// <summary>
        /// Decides the accessibility tab from the color-blind filter platform status. It hides the
        /// button and returns false when the handler is null, when the call does not return true,
        /// or when the status is Deactivated or Unknown. Otherwise it raises extraPanelCount, sets
        /// colorShiftVisibility and shows the button. Exceptions return false without logging.
        /// </summary>
        private bool CheckColorShiftExistance()
        {
            try
            {
                ColorBlindFilterPlatformStatus platformStatus = ColorBlindFilterPlatformStatus.Unknown;
                // With a null handler, ?. yields null and platformStatus stays Unknown, so the
                // test below returns false.
                var result = displayHandler?.GetColorBlindFilterPlatformStatus(selectedMonitor.SerialNum, out platformStatus);

                if (result != true || (platformStatus == ColorBlindFilterPlatformStatus.Deactivated || platformStatus == ColorBlindFilterPlatformStatus.Unknown))
                {
                    // Hidden rather than Collapsed, so the button keeps its space in the tab row.
                    this.ColorShiftControl.Visibility = Visibility.Hidden;
                    return false;
                }
                extraPanelCount++;
                colorShiftVisibility = true;
                this.ColorShiftControl.Visibility = Visibility.Visible;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Enhance light messages are handled only while the window is minimized: Minimized
        /// registers the handler and Normal removes it, while other states change nothing. A second
        /// Minimized message without a Normal one in between makes Register throw, and the catch
        /// logs it.
        /// </summary>
        private void OnAppStateMessage(object recipient, AppStateMessageModel message)
        {
            try
            {
                if (message.AppState == WindowState.Minimized)
                {
                    WeakReferenceMessenger.Default.Register<EnhanceLightMessageModel>(this, OnEnhanceLightOffWidgetAsync);
                }
                else if(message.AppState == WindowState.Normal)
                {
                    WeakReferenceMessenger.Default.Unregister<EnhanceLightMessageModel>(this);
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }           
        }


        /// <summary>
        /// Acts only on messages with FromWidget set. It sets ApplicationSetter.IsELWidgetClosed
        /// and switches to the enhanced light tab through ShowFeaturePanelAsync.
        /// </summary>
        private async void OnEnhanceLightOffWidgetAsync(object recipient, EnhanceLightMessageModel message)
        {
            if (message.FromWidget)
            {
                logger.WriteLog(EventLevel.Informational,
                    "EnhanceLight Turned off from widget, Showing camera tab on application");
                ApplicationSetter.IsELWidgetClosed = true;
                await this.ShowFeaturePanelAsync(MenuTab.EnhancedLight);
            }
        }

        #region dispose_pattern
        /// <summary>
        /// Backing list for ExtraMenuItems. It is created as a field initializer, before the
        /// constructor body runs, so the combo box binding has a collection from the start.
        /// </summary>
        private ObservableCollection<string> extraMenuItems = new ObservableCollection<string>();

        /// <summary>
        /// Disposes the control held by each listed frame when that control implements IDisposable.
        /// Frames that were never navigated have null content, and the ?. chain skips them.
        /// </summary>
        public void Dispose()
        {
            
            

            (this.brightnesCard?.Content as IDisposable)?.Dispose();
            (this.contrastsCard?.Content as IDisposable)?.Dispose();
            (this.SharpnessCard?.Content as IDisposable)?.Dispose();
            (this.BlackStretchCard?.Content as IDisposable)?.Dispose();
            (this.VideoLevelControlCard?.Content as IDisposable)?.Dispose();
            (this.PivotCard?.Content as IDisposable)?.Dispose();
            (this.PowerModeCard?.Content as IDisposable)?.Dispose();
            (this.AudioCard?.Content as IDisposable)?.Dispose();
            (this.CalibrationCard?.Content as IDisposable)?.Dispose();
            (this.CameraCard?.Content as IDisposable)?.Dispose();
            (this.ColorBlindPresetCard?.Content as IDisposable)?.Dispose();
            (this.ColorManagementCard?.Content as IDisposable)?.Dispose();
            (this.ColorPresetCard?.Content as IDisposable)?.Dispose();
            (this.DesktopPartitionCard?.Content as IDisposable)?.Dispose();
            (this.DisplayPortModeCard?.Content as IDisposable)?.Dispose();
            (this.FirmwareCard?.Content as IDisposable)?.Dispose();
            (this.HDRCard?.Content as IDisposable)?.Dispose();
            (this.ImageScalingCard?.Content as IDisposable)?.Dispose();
            (this.ImageScalingCardNormal?.Content as IDisposable)?.Dispose();
            (this.InputSourceCard?.Content as IDisposable)?.Dispose();
            (this.KvmSwitchCard?.Content as IDisposable)?.Dispose();
            (this.MarkersCard?.Content as IDisposable)?.Dispose();
            (this.PipCard?.Content as IDisposable)?.Dispose();
            (this.PresenceDetectionCard?.Content as IDisposable)?.Dispose();
            (this.ResolutionCard?.Content as IDisposable)?.Dispose();
            (this.RGB_GainCard?.Content as IDisposable)?.Dispose();
            (this.SaveSettingsCards?.Content as IDisposable)?.Dispose();
            (this.SchedulerCard?.Content as IDisposable)?.Dispose();
            (this.SpeakerVolumeCard?.Content as IDisposable)?.Dispose();
            (this.TheftCard?.Content as IDisposable)?.Dispose();
            (this.TTSCard?.Content as IDisposable)?.Dispose();
            (this.USBCConfigurationCardFrame?.Content as IDisposable)?.Dispose();
            (this.VideoLevelControlCardNormal?.Content as IDisposable)?.Dispose();

        }

        #endregion
    }
}
