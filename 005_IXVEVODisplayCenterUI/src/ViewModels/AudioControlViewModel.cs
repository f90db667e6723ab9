/*
 * Keeps a monitor's audio settings in step with bindable properties. InitializeViewModelAsync
 * checks which features the monitor supports and loads their current values. The property setters
 * send user changes to the monitor through IDisplayHandler, and StartOSDSync reuses the Load and
 * Sync methods as callbacks so that changes made on the monitor's own menu are read back. Most
 * loaders write backing fields and raise notifications directly, so refreshed values are not sent
 * back to the monitor. The valueChanging flag, set while the speaker slider is held, makes the
 * loaders stand still and holds volume writes until release. Turning the audio menu off can go through a modal
 * popup whose answer arrives later as a message.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Class for Audio Control View Model
    /// </summary>
    public class AudioControlViewModel : ViewModelBase
    {
        #region Local private variable declarations
        /// <summary>
        /// Supplies RegisterOSDNotification, which StartOSDSync uses to bind each VCP code to one
        /// of the Load or Sync callbacks below.
        /// </summary>
        private readonly OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Matched without regard to case against the friendly name: a standalone two-letter word,
        /// whitespace, one of the listed numbers, then pm or pu, ending on a word boundary.
        /// </summary>
        private const string polyStudioLBrandingFormat = @"\bhp\s(?:727|734|738|524|527|534|549)(?:pm|pu)\b";
        /// <summary>
        /// TRUE and FALSE are the int on and off values used by DTXChecked,
        /// SelectedMicrophonePreset and SelectedAINoisePreset; every setter mapping treats any int
        /// other than TRUE as off.
        /// </summary>
        public const int TRUE = 1;
        public const int minPreset = 1;
        public const int FALSE = 0;
        private readonly ILogger _logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// True between SliderMouseDown and SliderMouseUp. While it is set, the Load methods and
        /// SyncSpeakerVolume return early and SelectedSpeakerVolume stores new values without writing them, so
        /// readbacks cannot move the slider during a drag.
        /// </summary>
        private bool valueChanging;
        private double maxSpeakerVolumeValue;
        /// <summary>
        /// Cached speaker level. Loaders write here directly so that a refresh does not reach the
        /// SelectedSpeakerVolume setter and trigger a monitor write.
        /// </summary>
        private int selectedSpeakerVolume;
        /// <summary>
        /// Holds TRUE when DTX Virtual X is on. LoadAudioPreset reads it through DTXChecked to
        /// decide whether presets can be selected.
        /// </summary>
        private int dtxChecked;
        private Visibility microphonePresetVisibility;
        private Visibility aiNoisePresetVisibility;
        private Visibility ncRectVisibility;
        private Visibility microphoneRectVisibility;
        private Visibility polyStudioVisibility;
        private Visibility dtxVisibility;
        private Visibility audioPresetVisibility;
        private Visibility speakerVisibility;
        private bool basicEnabled;
        private bool audioPresetEnabled;
        private Visibility basicVisibility;
        /// <summary>
        /// Last preset known to be on the monitor. LoadAudioPreset and the SelectedAudioPreset
        /// setter compare new values against it.
        /// </summary>
        private SubVcpFunction selectedAudioPreset;
        /// <summary>
        /// Presets reported by the monitor; one or more entries make the preset selector visible.
        /// </summary>
        private ObservableCollection<SubVcpFunction> supportedValues;
        private int selectedMicrophonePreset;
        private int selectedAINoisePreset;
        /// <summary>
        /// Also read by LoadMicrophoneMode to derive MicrophoneRectVisibility, so it has to be set
        /// before the microphone mode loads.
        /// </summary>
        private Visibility conferenceModeVisibility;
        private Visibility microphoneModeVisibility;
        private SubVcpFunction selectedConferenceMode;
        private SubVcpFunction selectedMicrophoneConferenceMode;

        /// <summary>
        /// Off notification
        /// </summary>
        private bool isAudioDisabled { get; set; } = true;

        /// <summary>
        /// Sets the audio disable message visibility
        /// </summary>
        private Visibility audioDisableMessageVisibility = Visibility.Collapsed;

        /// <summary>
        /// Enables/disables the audio card
        /// </summary>
        private bool disableAudioCard = true;
        #endregion

        /// <summary>
        /// Only stores the dependencies. Nothing is read from the monitor until
        /// InitializeViewModelAsync runs, and on-screen menu changes are followed only after
        /// StartOSDSync.
        /// </summary>
        public AudioControlViewModel(ILogger logger, IDisplayHandler displayHandler, MonitorDetail monitorDetail, OSDNotificationHelper oSDNotification)
        {
            _logger = logger;
            _displayHandler = displayHandler;
            _monitorDetail = monitorDetail;
            notificationHelper = oSDNotification;
            _logger.WriteLog(EventLevel.Informational, "Inside Audio ViewModel");
        }

        public override async Task InitializeViewModelAsync()
        {
            try
            {
                // Every monitor call below is keyed by the serial number. Without one, nothing is
                // loaded, the reset message is never registered, and the view keeps its field
                // defaults.
                if (string.IsNullOrEmpty(_monitorDetail?.SerialNum))
                {
                    _logger.WriteLog(EventLevel.Warning, "Initialize: Monitor serial number not available.");
                    return;
                }

                // Order matters here. DTX is read before LoadAudioPreset because the preset state
                // depends on DTXChecked and DTXVisibility. Microphone noise cancellation loads
                // before AI noise cancellation because NCRectVisibility combines both
                // visibilities.
                await LoadSpeakerVolumeAsync(VcpFunction.SpeakerVolume);
                await LoadMicrophoneNoiseCancellationAsync(VcpFunction.MicrophoneNoiseCancellation);
                await LoadAINoiseCancellationAsync(VcpFunction.AINoiseCancellation);
                await LoadDTXVirtualStatusAsync(VcpFunction.DTXVirtualX);
                LoadAudioPreset(VcpFunction.AudioPreset);

                // ConferenceModeVisibility is settled before LoadMicrophoneMode runs, since that
                // method reads it to compute MicrophoneRectVisibility.
                bool isConferenceModeSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.ConferenceMode);
                if (isConferenceModeSupported)
                {
                    ConferenceModeVisibility = Visibility.Visible;
                    LoadConferenceMode(VcpFunction.None);
                }
                else
                {
                    ConferenceModeVisibility = Visibility.Collapsed;
                }

                // When microphone mode is unsupported, MicrophoneRectVisibility is not computed
                // and keeps the Visibility default, which is Visible.
                bool isMicrophoneModeSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.MicrophoneMode);
                if (isMicrophoneModeSupported)
                {
                    MicrophoneModeVisibility = Visibility.Visible;
                    LoadMicrophoneMode(VcpFunction.None);
                }
                else
                {
                    MicrophoneModeVisibility = Visibility.Collapsed;
                }

                // If any step above throws, the catch skips every step after it, including the
                // reset-message registration.
                ApplyPolyBrandingVisibility();
                SyncAudioMenuStatus(VcpFunction.AudioMenuStatus);
                // Registered only after all loads, so reset messages sent earlier are not received
                // by this view model.
                WeakReferenceMessenger.Default.Register<AudioMessageModel>(this, AudioMessage);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        private async void AudioMessage(object recipient, AudioMessageModel audioMessage)
        {
            try
            {
                // Messages without AudioReset set are ignored.
                if (audioMessage.AudioReset)
                {
                    _displayHandler.AudioHandler.ExecuteAudioReset(_monitorDetail.SerialNum);
                    // Blocks the calling thread, so the reads below start at least 500 ms after
                    // the reset request.
                    Thread.Sleep(500);
                    // The async loaders are awaited in turn, so the steps below see their
                    // refreshed values.
                    await LoadMicrophoneNoiseCancellationAsync(VcpFunction.MicrophoneNoiseCancellation);
                    await LoadAINoiseCancellationAsync(VcpFunction.AINoiseCancellation);
                    await LoadDTXVirtualStatusAsync(VcpFunction.DTXVirtualX);
                    LoadConferenceMode(VcpFunction.None);
                    LoadMicrophoneMode(VcpFunction.None);
                    LoadAudioPreset(VcpFunction.AudioPreset);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// The parameter lets this method serve as the OSD callback for AudioPreset. It does
        /// nothing while the volume slider is held.
        /// </summary>
        private void LoadAudioPreset(VcpFunction vcpFunction = VcpFunction.AudioPreset)
        {
            if (valueChanging)
            {
                return;
            }

            SubVcpFunction currentPreset = default;
            SupportedValues = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, vcpFunction);
            // Visibility is decided from the supported list before the current value is read, so a
            // failed read still updates it; a null or empty list collapses the selector.
            AudioPresetVisibility = SupportedValues != null && SupportedValues.Count >= 1 ? Visibility.Visible : Visibility.Collapsed;

            // On a failed read, the enable flags and the cached selection stay as they were.
            if (!_displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, vcpFunction, out currentPreset))
            {
                return;
            }

            // Presets can be selected when DTX is on or when the monitor has no DTX at all. For
            // example, with DTX unsupported and a device preset different from the cache, the
            // cache takes the device value, presets are enabled and Basic is disabled.
            if (DTXChecked == TRUE || DTXVisibility == Visibility.Collapsed)
            {
                // A changed preset goes into the backing field and is announced, rather than
                // assigned through SelectedAudioPreset, whose setter would send it back to the
                // monitor.
                if (currentPreset != selectedAudioPreset)
                {
                    AudioPresetEnabled = true;
                    BasicEnabled = false;
                    selectedAudioPreset = currentPreset;
                    OnPropertyRaised("SelectedAudioPreset");
                    return;
                }
                // When the preset is unchanged, only AudioPresetEnabled is set and BasicEnabled is
                // left alone.
                AudioPresetEnabled = true;
                return;
            }

            // DTX is supported but off. This goes through the setter, so if the cached preset is
            // not Basic, Basic is also written to the monitor.
            SelectedAudioPreset = SubVcpFunction.AudioPresetBasic;
            AudioPresetEnabled = false;
            BasicEnabled = true;
        }

        /// <summary>
        /// Reads the input source before the volume because that source decides whether the system
        /// volume or the display volume is shown.
        /// </summary>
        private async Task LoadSpeakerVolumeAsync(VcpFunction vcpFunction = VcpFunction.SpeakerVolume)
        {
            try
            {
                if (valueChanging)
                {
                    return;
                }

                SubVcpFunction inputSource = default;
                // A failed read is only logged; inputSource keeps its default and the volume is
                // read for that value.
                if (!_displayHandler.GetInputSelect(_monitorDetail.SerialNum, out inputSource))
                {
                    _logger.WriteLog(EventLevel.Warning, "LoadSpekerVolume: GetInputSelect failed.");
                }

                bool isSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, vcpFunction);
                // An unsupported speaker is collapsed, and the slider and step commands are not
                // created.
                if (!isSupported)
                {
                    SpeakerVisibility = Visibility.Collapsed;
                    return;
                }

                SpeakerVisibility = Visibility.Visible;
                UpdateSpeakerVolume(inputSource);

                // The max value and the three commands are set only when the maximum can be read.
                // Otherwise the commands stay null and MaxSpeakerVolumeValue keeps its previous
                // value, 0 at first.
                if (_displayHandler.AudioHandler.GetMaximumSpeakerVolumeValue(_monitorDetail.SerialNum, out int maxVolume))
                {
                    MaxSpeakerVolumeValue = maxVolume;
                    // Every successful load replaces the command instances with new ones.
                    SpeakerChanged = new RelayCommand<object>(OnSpeakerChanged);
                    SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                    SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// OSD callback for SpeakerVolume. Unlike LoadSpeakerVolumeAsync, it does not recheck
        /// support or touch visibility and commands.
        /// </summary>
        private void SyncSpeakerVolume(VcpFunction vcpFunction)
        {
            try
            {
                if (valueChanging)
                {
                    return;
                }

                SubVcpFunction inputSource = default;
                if (!_displayHandler.GetInputSelect(_monitorDetail.SerialNum, out inputSource))
                {
                    _logger.WriteLog(EventLevel.Warning, "LoadSpekerVolume: GetInputSelect failed.");
                }
                UpdateSpeakerVolume(inputSource);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Reads the current speaker volume for the given input and notifies the view
        /// </summary>
        private void UpdateSpeakerVolume(SubVcpFunction inputSource)
        {
            // The backing field is assigned, not SelectedSpeakerVolume, so a refreshed level is
            // not written back. The notification at the end is raised even when the reads fail,
            // which pushes the cached value to the view again.
            if (UsesSystemVolume(inputSource))
            {
                // A failed system volume read logs nothing and leaves the cache unchanged.
                if (_displayHandler.AudioHandler.GetSystemVolume(out int systemVolume))
                {
                    if (selectedSpeakerVolume != systemVolume)
                    {
                        selectedSpeakerVolume = systemVolume;
                    }
                    _logger.WriteLog(EventLevel.Informational, string.Format("LoadSpekerVolume: System volume is {0}", systemVolume));
                }
            }
            else if (_displayHandler.AudioHandler.GetDisplaySpeakerVolume(_monitorDetail.SerialNum, out int displayVolume))
            {
                if (selectedSpeakerVolume != displayVolume)
                {
                    selectedSpeakerVolume = displayVolume;
                }
                _logger.WriteLog(EventLevel.Informational, string.Format("LoadSpekerVolume: System volume is {0}", displayVolume));
            }
            else
            {
                _logger.WriteLog(EventLevel.Warning, "Failed to get Display Speaker Volume");
            }
            OnPropertyRaised("SelectedSpeakerVolume");
        }

        /// <summary>
        /// USB-C and Thunderbolt inputs carry the system volume instead of the display speaker volume
        /// </summary>
        private static bool UsesSystemVolume(SubVcpFunction inputSource)
        {
            // Any input other than these four reads and writes the display speaker volume instead.
            return inputSource == SubVcpFunction.UsbC1
                || inputSource == SubVcpFunction.UsbC2
                || inputSource == SubVcpFunction.Thunderbolt1
                || inputSource == SubVcpFunction.Thunderbolt2;
        }

        /// <summary>
        /// Skipped while the slider is held, so visibility and value stay as they are.
        /// </summary>
        private async Task LoadMicrophoneNoiseCancellationAsync(VcpFunction vcpFunction = VcpFunction.MicrophoneNoiseCancellation)
        {
            if (valueChanging)
            {
                return;
            }

            ObservableCollection<SubVcpFunction> supportOptions = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.MicrophoneNoiseCancellationSupport);
            bool isSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, vcpFunction);
            // Shown if the feature is supported or if the support list contains the Available
            // entry. For example, an unsupported feature whose list has that entry is still shown;
            // a null list counts as lacking it.
            bool isAvailable = isSupported || (supportOptions != null && supportOptions.Contains(SubVcpFunction.MicrophoneNoiseCancellationAvailable));

            MicrophonePresetVisibility = isAvailable ? Visibility.Visible : Visibility.Collapsed;
            if (isAvailable)
            {
                // The value is read only when the control is shown.
                SyncMicrophoneNoiseCancellation(vcpFunction);
            }
        }

        /// <summary>
        /// Also used directly as the OSD callback, without the valueChanging check. On maps to TRUE
        /// and every other value to FALSE; a failed read leaves the cache and raises nothing.
        /// </summary>
        private void SyncMicrophoneNoiseCancellation(VcpFunction vcpFunction = VcpFunction.MicrophoneNoiseCancellation)
        {
            SubVcpFunction currentValue = default;
            if (_displayHandler.AudioHandler.GetMicrophoneNoiseCancellation(_monitorDetail.SerialNum, out currentValue))
            {
                selectedMicrophonePreset = currentValue == SubVcpFunction.MicrophoneNoiseCancellationOn ? TRUE : FALSE;
                OnPropertyRaised("SelectedMicrophonePreset");
            }
        }

        private async Task LoadAINoiseCancellationAsync(VcpFunction vcpFunction = VcpFunction.AINoiseCancellation)
        {
            if (valueChanging)
            {
                return;
            }

            bool isSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, vcpFunction);
            AINoisePresetVisibility = isSupported ? Visibility.Visible : Visibility.Collapsed;
            // Depends on MicrophonePresetVisibility, so it is only right after
            // LoadMicrophoneNoiseCancellationAsync has run.
            NCRectVisibility = AINoisePresetVisibility == Visibility.Visible || MicrophonePresetVisibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;

            if (AINoisePresetVisibility == Visibility.Visible)
            {
                SyncAINoiseCancellation(vcpFunction);
            }
        }

        /// <summary>
        /// OSD callback for AI noise cancellation. On maps to TRUE and anything else to FALSE; a
        /// failed read changes nothing.
        /// </summary>
        private void SyncAINoiseCancellation(VcpFunction vcpFunction)
        {
            SubVcpFunction currentValue = default;
            if (_displayHandler.AudioHandler.GetAINoiseCancellation(_monitorDetail.SerialNum, out currentValue))
            {
                selectedAINoisePreset = currentValue == SubVcpFunction.AINoiseCancellationOn ? TRUE : FALSE;
                OnPropertyRaised("SelectedAINoisePreset");
            }
        }

        private async Task LoadDTXVirtualStatusAsync(VcpFunction vcpFunction = VcpFunction.DTXVirtualX)
        {
            if (valueChanging)
            {
                return;
            }

            bool isSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, vcpFunction);
            if (isSupported)
            {
                DTXVisibility = Visibility.Visible;
                // Written to the backing field so the DTXChecked setter, which would call
                // SetDTXVirtualXValue, does not run.
                dtxChecked = ReadDTXVirtualStatus();
                OnPropertyRaised("DTXChecked");
            }
            else
            {
                DTXVisibility = Visibility.Collapsed;
                // Without DTX, the Basic option is hidden as well, and LoadAudioPreset then treats
                // presets as selectable.
                BasicVisibility = Visibility.Collapsed;
                _logger.WriteLog(EventLevel.Informational, "Initialize: DTX Virtual X not available.");
            }
        }

        /// <summary>
        /// OSD callback for DTX. It rereads DTX, then reloads the preset state because preset
        /// enablement depends on DTX; the preset reload is skipped while the slider is held.
        /// </summary>
        private void SyncDTXVirtualStatus(VcpFunction vcpFunction)
        {
            dtxChecked = ReadDTXVirtualStatus();
            OnPropertyRaised("DTXChecked");
            LoadAudioPreset(VcpFunction.AudioPreset);
        }

        /// <summary>
        /// Reads whether DTX Virtual X is switched on
        /// </summary>
        private int ReadDTXVirtualStatus()
        {
            SubVcpFunction currentValue = default;
            // TRUE only when the read succeeds and reports On; a failed read counts as off.
            return _displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.DTXVirtualX, out currentValue)
                && currentValue == SubVcpFunction.DTXVirtualXOn ? TRUE : FALSE;
        }

        /// <summary>
        /// The parameter is unused and exists to fit the OSD callback signature. A drag or a failed
        /// read leaves the cached mode untouched.
        /// </summary>
        private void LoadConferenceMode(VcpFunction vcpFunction = VcpFunction.None)
        {
            SubVcpFunction currentMode = default;
            if (!valueChanging && _displayHandler.GetConferencingMode(_monitorDetail.SerialNum, out currentMode) == VCPErrorCode.Success)
            {
                selectedConferenceMode = currentMode;
                OnPropertyRaised("SelectedConferenceMode");
            }
        }

        private void LoadMicrophoneMode(VcpFunction vcpFunction = VcpFunction.None)
        {
            SubVcpFunction currentMode = default;
            if (!valueChanging && _displayHandler.GetMicrophoneMode(_monitorDetail.SerialNum, out currentMode))
            {
                // Derived from the conference mode field and MicrophonePresetVisibility, and
                // updated only when the mode read succeeds.
                MicrophoneRectVisibility = conferenceModeVisibility == Visibility.Visible || MicrophonePresetVisibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
                selectedMicrophoneConferenceMode = currentMode;
                OnPropertyRaised("SelectedMicrophoneConferenceMode");
            }
        }

        private void ApplyPolyBrandingVisibility()
        {
            // Hidden, unlike Collapsed, keeps the element's layout space when it is not shown.
            PolyStudioVisibility = IsPolyBrandingRequired() ? Visibility.Visible : Visibility.Hidden;
        }

        private void SyncAudioMenuStatus(VcpFunction vcpFunction = VcpFunction.AudioMenuStatus)
        {
            SubVcpFunction menuStatus = default;
            if (_displayHandler.GetAudioMenuStatus(_monitorDetail.SerialNum, out menuStatus) == VCPErrorCode.Success)
            {
                // Any status other than AudioMenuDisabled counts as enabled.
                bool isEnabled = menuStatus != SubVcpFunction.AudioMenuDisabled;
                // Both backing fields hold true when the menu is enabled. They are written
                // directly so the IsAudioDisabled setter, which may open the confirmation popup,
                // does not run.
                isAudioDisabled = disableAudioCard = isEnabled;
                AudioDisableMessageVisibility = !isEnabled ? Visibility.Visible : Visibility.Collapsed;
                OnPropertyRaised("IsAudioDisabled");
                OnPropertyRaised("DisableAudioCard");
            }
        }

        private bool IsPolyBrandingRequired()
        {
            _logger.WriteLog(EventLevel.Informational, "Checking whether poly branding is required in audio card");
            string friendlyName = _monitorDetail.UserFriendlyName;
            // Format has no arguments and the pattern has no braces, so the pattern comes back
            // unchanged.
            string pattern = string.Format(CultureInfo.CurrentCulture, polyStudioLBrandingFormat);
            Regex brandingRegex = new Regex(pattern, RegexOptions.IgnoreCase);
            // A null friendly name makes IsMatch throw ArgumentNullException.
            // InitializeViewModelAsync catches it and skips SyncAudioMenuStatus and the message
            // registration.
            return brandingRegex.IsMatch(friendlyName);
        }

        private bool SetSpeakerVolume(int value)
        {
            try
            {
                // Negative values clamp to 0, for example -5 becomes 0.
                if (value < 0)
                {
                    value = 0;
                }

                // The upper clamp applies only when the maximum is readable and positive. For
                // example, 120 with a maximum of 100 becomes 100; if the read fails, the value
                // passes unclamped.
                if (_displayHandler.AudioHandler.GetMaximumSpeakerVolumeValue(_monitorDetail.SerialNum, out int maxVolume) && maxVolume > 0 && value > maxVolume)
                {
                    value = maxVolume;
                }

                SubVcpFunction inputSource = default;
                // Unlike the loaders, a failed input read stops here with false, because the write
                // target cannot be chosen.
                if (!_displayHandler.GetInputSelect(_monitorDetail.SerialNum, out inputSource))
                {
                    _logger.WriteLog(EventLevel.Warning, "SetSpeakerVolume: GetInputSelect failed.");
                    return false;
                }

                // This path returns true without checking any result from SetSystemVolume.
                if (UsesSystemVolume(inputSource))
                {
                    _displayHandler.AudioHandler.SetSystemVolume(value);
                    _logger.WriteLog(EventLevel.Informational, string.Format("SetSpeakerVolume: System volume set to {0} for USB-C/TB input {1}.", value, inputSource));
                    return true;
                }

                bool isSet = _displayHandler.AudioHandler.SetDisplaySpeakerVolume(_monitorDetail.SerialNum, value);
                _logger.WriteLog(isSet ? EventLevel.Informational : EventLevel.Warning, string.Format("SetSpeakerVolume: Display speaker volume {0} to {1} for input {2}.", isSet ? "set" : "failed to set", value, inputSource));
                return isSet;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                return false;
            }
        }

        private bool SetDTXVirtualXValue(int dtxValue)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, string.Format("SetDTXVirtualXValue: Setting DTX Virtual X to {0}.", dtxValue));
                // Any value other than TRUE turns DTX Virtual X off.
                SubVcpFunction dtxSetting = dtxValue == TRUE ? SubVcpFunction.DTXVirtualXOn : SubVcpFunction.DTXVirtualXOff;
                // Only VCPErrorCode.Success counts as set.
                VCPErrorCode result = _displayHandler.AudioHandler.SetDTSVirtual(_monitorDetail.SerialNum, dtxSetting);
                bool isSet = result == VCPErrorCode.Success;
                _logger.WriteLog(isSet ? EventLevel.Informational : EventLevel.Warning, isSet ? "SetDTXVirtualXValue: DTX Virtual X set successfully." : "SetDTXVirtualXValue: Failed to set DTX Virtual X.");
                return isSet;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                return false;
            }
        }

        private bool SetAINoiseCancellationValue(int noiseValue)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, string.Format("SetAINoiseCancellationValue: Setting AI noise cancellation to {0}.", noiseValue));
                // Any value other than TRUE turns AI noise cancellation off.
                SubVcpFunction noiseSetting = noiseValue == TRUE ? SubVcpFunction.AINoiseCancellationOn : SubVcpFunction.AINoiseCancellationOff;
                bool isSet = _displayHandler.AudioHandler.SetAINoiseCancellation(_monitorDetail.SerialNum, noiseSetting);
                _logger.WriteLog(isSet ? EventLevel.Informational : EventLevel.Warning, isSet ? "SetAINoiseCancellationValue: AI noise cancellation set successfully." : "SetAINoiseCancellationValue: Failed to set AI noise cancellation.");
                return isSet;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Here true enables the monitor's audio menu. A failed write returns before the card state
        /// or the message visibility change.
        /// </summary>
        internal void SetAudioMenuStatus(bool value)
        {
            try
            {
                SubVcpFunction menuStatus = value ? SubVcpFunction.AudioMenuEnabled : SubVcpFunction.AudioMenuDisabled;
                if (_displayHandler.SetAudioMenuStatus(_monitorDetail.SerialNum, menuStatus) != VCPErrorCode.Success)
                {
                    _logger?.WriteLog(EventLevel.Warning, string.Format("SetAudioMenuStatus: Failed to set {0} for monitor {1}.", menuStatus, _monitorDetail.SerialNum));
                    return;
                }
                // DisableAudioCard holds true when the menu is enabled, matching what
                // SyncAudioMenuStatus stores.
                DisableAudioCard = value;
                AudioDisableMessageVisibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Here isChecked true means enable. Enabling always writes directly; disabling first asks
        /// for confirmation unless the stored setting for this monitor says the popup is not
        /// needed.
        /// </summary>
        private void ExecuteAudioEnableDisable(bool isChecked)
        {
            if (_monitorDetail != null && !isChecked)
            {
                // Per-monitor setting, read by serial number.
                string popupSetting = RegistryHandler.Read(_monitorDetail.SerialNum, "IsAudioPopupNeedToShow", "SOFTWARE\\IXVEVO\\DisplayCenter");
                // A missing, empty or "False" value shows the popup; "True" skips it and writes
                // the disabled state at once.
                if (string.IsNullOrEmpty(popupSetting) || !Convert.ToBoolean(popupSetting))
                {
                    // Registered before ShowDialog so that an answer sent while the modal is open
                    // reaches HandleAudioDisableMessage.
                    WeakReferenceMessenger.Default.Register<AudioDisableMessage>(this, HandleAudioDisableMessage);
                    AudioDisablePopup audioDisablePopup = App.ServiceProvider.GetService(typeof(AudioDisablePopup)) as AudioDisablePopup;
                    audioDisablePopup.Owner = Application.Current.MainWindow;
                    MainWindowViewModel mainWindowViewModel = App.ServiceProvider.GetService(typeof(MainWindowViewModel)) as MainWindowViewModel;
                    // The main window is told about the popup page before the modal opens.
                    mainWindowViewModel.InvokePageChangeEvent(PageType.audioPopup);
                    // ShowDialog blocks until the popup closes. The menu change happens only if
                    // HandleAudioDisableMessage receives a confirmation.
                    audioDisablePopup.ShowDialog();
                    return;
                }
            }
            SetAudioMenuStatus(isChecked);
        }

        /// <summary>
        /// A confirmation writes the disabled menu state. Otherwise only the backing
        /// isAudioDisabled is restored to true (enabled), without a change notification.
        /// </summary>
        private void HandleAudioDisableMessage(object recipient, AudioDisableMessage message)
        {
            if (message.IsDisabled)
            {
                SetAudioMenuStatus(false);
            }
            else
            {
                isAudioDisabled = true;
            }
            // Unregistering lets the next disable attempt register again, since the messenger
            // refuses a second registration for the same recipient and message type.
            WeakReferenceMessenger.Default.Unregister<AudioDisableMessage>(this);
        }

        /// <summary>
        /// Each VCP code gets a callback, awaited one after another. The callbacks are the Load and
        /// Sync methods, which is why they take a VcpFunction parameter they mostly ignore.
        /// </summary>
        public override async Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.AudioPreset, LoadAudioPreset);
            await notificationHelper.RegisterOSDNotification(VcpFunction.SpeakerVolume, SyncSpeakerVolume);
            await notificationHelper.RegisterOSDNotification(VcpFunction.ConferenceMode, LoadConferenceMode);
            await notificationHelper.RegisterOSDNotification(VcpFunction.AudioMenuStatus, SyncAudioMenuStatus);
            await notificationHelper.RegisterOSDNotification(VcpFunction.MicrophoneNoiseCancellation, SyncMicrophoneNoiseCancellation);
            await notificationHelper.RegisterOSDNotification(VcpFunction.AINoiseCancellation, SyncAINoiseCancellation);
            await notificationHelper.RegisterOSDNotification(VcpFunction.DTXVirtualX, SyncDTXVirtualStatus);
            await notificationHelper.RegisterOSDNotification(VcpFunction.MicrophoneMode, LoadMicrophoneMode);
        }

        public double MaxSpeakerVolumeValue
        {
            get { return maxSpeakerVolumeValue; }
            set
            {
                maxSpeakerVolumeValue = value;
                OnPropertyRaised("MaxSpeakerVolumeValue");
            }
        }

        public int SelectedSpeakerVolume
        {
            get { return selectedSpeakerVolume; }
            set
            {
                // While the slider is held, values are stored and shown but written only on
                // release.
                if (value != selectedSpeakerVolume)
                {
                    int newValue = value;
                    // Stored and announced before the write, so the view updates at once; the
                    // write result is not reflected back.
                    selectedSpeakerVolume = value;
                    OnPropertyRaised("SelectedSpeakerVolume");
                    if (valueChanging)
                    {
                        return;
                    }
                    // The monitor write runs off the caller's thread. It uses the captured local
                    // so later changes to the field do not affect this write.
                    Task.Run(() =>
                    {
                        try
                        {
                            SetSpeakerVolume(newValue);
                        }
                        catch (Exception ex)
                        {
                            _logger?.LogException(ex);
                        }
                    });
                }
            }
        }

        public int DTXChecked
        {
            get { return dtxChecked; }
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "DTX Virtual X set operation called");
                    // On a failed write the old value is kept, and the notification makes the view
                    // return to it.
                    if (dtxChecked != value)
                    {
                        _logger.WriteLog(EventLevel.Informational, string.Format("Value to set for DTX Virtual X is {0}", value));
                        if (SetDTXVirtualXValue(value))
                        {
                            dtxChecked = value;
                        }
                        OnPropertyRaised("DTXChecked");
                    }

                    // This runs even when the value is unchanged or the write failed, so the
                    // enable flags follow the requested value.
                    if (value == TRUE)
                    {
                        SubVcpFunction currentPreset = default;
                        // The read result is not checked. Assigning through the setter writes to
                        // the monitor only when the value differs from the cached preset.
                        _displayHandler.AudioHandler.GetAudioPresetStatus(_monitorDetail.SerialNum, out currentPreset);
                        SelectedAudioPreset = currentPreset;
                        BasicEnabled = false;
                        AudioPresetEnabled = true;
                    }
                    else
                    {
                        BasicEnabled = true;
                        AudioPresetEnabled = false;
                        // The backing field is used, so Basic is shown without being written to
                        // the monitor.
                        selectedAudioPreset = SubVcpFunction.AudioPresetBasic;
                        OnPropertyRaised("SelectedAudioPreset");
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        public Visibility MicrophonePresetVisibility
        {
            get { return microphonePresetVisibility; }
            set
            {
                microphonePresetVisibility = value;
                OnPropertyRaised("MicrophonePresetVisibility");
            }
        }

        public Visibility AINoisePresetVisibility
        {
            get { return aiNoisePresetVisibility; }
            set
            {
                aiNoisePresetVisibility = value;
                OnPropertyRaised("AINoisePresetVisibility");
            }
        }

        public Visibility NCRectVisibility
        {
            get { return ncRectVisibility; }
            set
            {
                ncRectVisibility = value;
                OnPropertyRaised("NCRectVisibility");
            }
        }

        public Visibility MicrophoneRectVisibility
        {
            get { return microphoneRectVisibility; }
            set
            {
                microphoneRectVisibility = value;
                OnPropertyRaised("MicrophoneRectVisibility");
            }
        }

        public Visibility PolyStudioVisibility
        {
            get { return polyStudioVisibility; }
            set
            {
                polyStudioVisibility = value;
                OnPropertyRaised("PolyStudioVisibility");
            }
        }

        public Visibility DTXVisibility
        {
            get { return dtxVisibility; }
            set
            {
                dtxVisibility = value;
                OnPropertyRaised("DTXVisibility");
            }
        }

        public Visibility AudioPresetVisibility
        {
            get { return audioPresetVisibility; }
            set
            {
                audioPresetVisibility = value;
                OnPropertyRaised("AudioPresetVisibility");
            }
        }

        public Visibility SpeakerVisibility
        {
            get { return speakerVisibility; }
            set
            {
                speakerVisibility = value;
                OnPropertyRaised("SpeakerVisibility");
            }
        }

        public bool BasicEnabled
        {
            get { return basicEnabled; }
            set
            {
                basicEnabled = value;
                OnPropertyRaised("BasicEnabled");
            }
        }

        public bool AudioPresetEnabled
        {
            get { return audioPresetEnabled; }
            set
            {
                audioPresetEnabled = value;
                OnPropertyRaised("AudioPresetEnabled");
            }
        }

        public Visibility BasicVisibility
        {
            get { return basicVisibility; }
            set
            {
                basicVisibility = value;
                OnPropertyRaised("BasicVisibility");
            }
        }

        public SubVcpFunction SelectedAudioPreset
        {
            get { return selectedAudioPreset; }
            set
            {
                _logger.WriteLog(EventLevel.Informational, "Audio preset set operation called");
                try
                {
                    // Unchanged values and -1 are skipped without logging a value or writing.
                    if (value != selectedAudioPreset && (int)value != -1)
                    {
                        _logger.WriteLog(EventLevel.Informational, string.Format("Value to set for Audio Preset is {0}", value));
                        bool isSet = _displayHandler.AudioHandler.SetAudioPresetStatus(_monitorDetail.SerialNum, value);
                        if (isSet)
                        {
                            selectedAudioPreset = value;
                        }
                        else
                        {
                            _logger.WriteLog(EventLevel.Warning, value.ToString() + " Audio Preset set operation failed ");
                        }
                        // Also raised on failure, so the view rereads the cached preset.
                        OnPropertyRaised("SelectedAudioPreset");
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }
            }
        }

        public ObservableCollection<SubVcpFunction> SupportedValues
        {
            get { return supportedValues; }
            set
            {
                supportedValues = value;
                OnPropertyRaised("SupportedValues");
            }
        }

        public int SelectedMicrophonePreset
        {
            get { return selectedMicrophonePreset; }
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "Microphone noise cancellation set operation called");
                    if (selectedMicrophonePreset != value)
                    {
                        _logger.WriteLog(EventLevel.Informational, string.Format("Value to set for Microphone noise cancellation is {0}", value));
                        // The write result is not checked; the new value is stored and announced
                        // whatever the monitor returns.
                        _displayHandler.AudioHandler.SetMicrophoneNoiseCancellation(_monitorDetail.SerialNum, value == TRUE ? SubVcpFunction.MicrophoneNoiseCancellationOn : SubVcpFunction.MicrophoneNoiseCancellationOff);
                        selectedMicrophonePreset = value;
                        OnPropertyRaised("SelectedMicrophonePreset");
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }
            }
        }

        public int SelectedAINoisePreset
        {
            get { return selectedAINoisePreset; }
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "AI noise cancellation set operation called");
                    if (selectedAINoisePreset != value)
                    {
                        _logger.WriteLog(EventLevel.Informational, string.Format("Value to set for AI noise cancellation is {0}", value));
                        // Stored only when the write succeeds; the notification is raised either
                        // way so the view matches the cache.
                        if (SetAINoiseCancellationValue(value))
                        {
                            selectedAINoisePreset = value;
                        }
                        OnPropertyRaised("SelectedAINoisePreset");
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        public Visibility ConferenceModeVisibility
        {
            get { return conferenceModeVisibility; }
            set
            {
                conferenceModeVisibility = value;
                OnPropertyRaised("ConferenceModeVisibility");
            }
        }

        public Visibility MicrophoneModeVisibility
        {
            get { return microphoneModeVisibility; }
            set
            {
                microphoneModeVisibility = value;
                OnPropertyRaised("MicrophoneModeVisibility");
            }
        }

        public Visibility AudioDisableMessageVisibility
        {
            get { return audioDisableMessageVisibility; }
            set
            {
                audioDisableMessageVisibility = value;
                OnPropertyRaised("AudioDisableMessageVisibility");
            }
        }

        public SubVcpFunction SelectedConferenceMode
        {
            get { return selectedConferenceMode; }
            set
            {
                // The write is attempted only for a changed value other than -1. On failure
                // nothing is stored or raised.
                if (value != selectedConferenceMode && (int)value != -1 && _displayHandler.SetConferencingMode(_monitorDetail.SerialNum, value) == VCPErrorCode.Success)
                {
                    selectedConferenceMode = value;
                    OnPropertyRaised("SelectedConferenceMode");
                }
            }
        }

        public SubVcpFunction SelectedMicrophoneConferenceMode
        {
            get { return selectedMicrophoneConferenceMode; }
            set
            {
                if (value != selectedMicrophoneConferenceMode && (int)value != -1)
                {
                    // A failed write is logged at Informational level and raises nothing, leaving
                    // the cache as it was.
                    if (_displayHandler.SetMicrophoneMode(_monitorDetail.SerialNum, value))
                    {
                        selectedMicrophoneConferenceMode = value;
                        OnPropertyRaised("SelectedMicrophoneConferenceMode");
                        return;
                    }
                    _logger.WriteLog(EventLevel.Informational, "Setting of microphone mode value failed ");
                }
            }
        }

        /// <summary>
        /// Holds true when the menu is enabled, matching the checked toggle as filled in by
        /// SyncAudioMenuStatus.
        /// </summary>
        public bool IsAudioDisabled
        {
            get { return isAudioDisabled; }
            set
            {
                if (isAudioDisabled != value)
                {
                    // The backing field changes before ExecuteAudioEnableDisable, so while the
                    // popup is open the view already shows the new state.
                    isAudioDisabled = value;
                    ExecuteAudioEnableDisable(value);
                    OnPropertyRaised("IsAudioDisabled");
                }
            }
        }

        public bool DisableAudioCard
        {
            get { return disableAudioCard; }
            set
            {
                // Raised on every set, without a change check.
                disableAudioCard = value;
                OnPropertyRaised("DisableAudioCard");
            }
        }

        public RelayCommand SliderMouseButtonDown { get; set; }

        public RelayCommand SliderMouseButtonUP { get; set; }

        public RelayCommand<object> SpeakerChanged { get; set; }

        /// <summary>
        /// Accepts the "SpeakerAdd" and "SpeakerSub" parameters and ignores other strings; a null
        /// parameter throws on ToString.
        /// </summary>
        private void OnSpeakerChanged(object obj)
        {
            switch (obj.ToString())
            {
                case "SpeakerAdd":
                    // Goes through the setter, so each step writes to the monitor. For example, 99
                    // with a maximum of 100 goes to 100; at 100 nothing happens.
                    if (SelectedSpeakerVolume < maxSpeakerVolumeValue)
                    {
                        SelectedSpeakerVolume++;
                    }
                    break;
                case "SpeakerSub":
                    if (SelectedSpeakerVolume > 0)
                    {
                        SelectedSpeakerVolume--;
                    }
                    break;
            }
        }

        /// <summary>
        /// Releasing the slider lets the loaders and the volume setter act again and writes the held volume.
        /// </summary>
        private void SliderMouseUp()
        {
            valueChanging = false;
            int newValue = selectedSpeakerVolume;
            Task.Run(() => SetSpeakerVolume(newValue));
        }

        /// <summary>
        /// Holding the slider stops readbacks and volume writes until SliderMouseUp runs.
        /// </summary>
        private void SliderMouseDown()
        {
            valueChanging = true;
        }
    }
}
