/*
 * The monitor settings of IDisplayControls: each is a VCP feature of the monitor chosen by serial
 * number, read and set through MonitorHelper (a choice feature as a VCPSubFunction, a continuous
 * one as a number), or a Windows display mode read and set through ResolutionOrientationHelper.
 * Saved settings are kept per monitor in the user's local application data
 * (IXVEVO\IXVEVO External Control\Settings).
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Structures;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.ExternalDisplayControl.VCPManager;
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl
{
    public partial class DisplayControls
    {
        /// <summary>
        /// One helper serves every Windows display-mode read and write below: orientation,
        /// resolution, frequency, and supported and preferred modes.
        /// </summary>
        private readonly ResolutionOrientationHelper resolutionOrientationHelper = new ResolutionOrientationHelper();

        /// <summary>
        /// The sharpness level: the raw value of the monitor's SHARPNESS_ choice.
        /// </summary>
        public bool GetSharpness(string serialNumber, out int value)
        {
            // Stays -1 when either the read or the conversion fails.
            value = -1;
            // The level is read as a choice and then turned into its raw number by VCPCodeHandler,
            // while SetSharpness writes a plain number; both steps must succeed for true.
            return GetChoice(serialNumber, VCPMasterFunction.Sharpness, out VCPSubFunction level) && VCPCodeHandler.Instance.GetHexValueOfVCPSubFunction(VCPMasterFunction.Sharpness, level, out value);
        }

        public bool SetSharpness(string serialNumber, int value)
        {
            // Written as a continuous value, with no check against GetSharpnessRange.
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.Sharpness, serialNumber, value);
        }

        public VCPErrorCode GetSharpnessRange(string serialNumber, out int min, out int max)
        {
            // The lower bound is fixed at zero; only the maximum comes from the monitor.
            min = 0;
            // The current value is discarded, and the returned code is that of the single read
            // that supplies max.
            return MonitorHelperInstance.GetContinuousVCPFeatureValueWithErrorCode(serialNumber, VCPMasterFunction.Sharpness, out _, out max);
        }

        public bool GetBlackStretch(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.BlackStretch, out vcpSubFunction);
        }

        public bool SetBlackStretch(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.BlackStretch, vcpSubFunction);
        }

        public bool GetInputSelect(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.InputSelect, out vcpSubFunction);
        }

        public bool GetSupportedInputSourceValues(string serialNumber, out List<VCPSubFunction> vcpSubFunction)
        {
            // The input values the monitor reports as supported for input select.
            return MonitorHelperInstance.GetSupportedVCPSubFunction(serialNumber, VCPMasterFunction.InputSelect, out vcpSubFunction);
        }

        /// <summary>
        /// The inputs of a split-screen window: the main window (0) takes the monitor's inputs, the
        /// second window those of the PIP secondary input.
        /// </summary>
        public bool GetSupportedInputSourceValues(string serialNumber, int selectedWindows, out List<VCPSubFunction> vcpSubFunction)
        {
            // Any window index other than 0, such as 1, selects the secondary input's list.
            VCPMasterFunction function = selectedWindows == 0 ? VCPMasterFunction.InputSelect : VCPMasterFunction.CurrentPIPSecondaryInputSetting;
            return MonitorHelperInstance.GetSupportedVCPSubFunction(serialNumber, function, out vcpSubFunction);
        }

        public bool SetInputSelect(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            // Switches the monitor's active input to the given choice.
            return SetChoice(serialNumber, VCPMasterFunction.InputSelect, vcpSubFunction);
        }

        public bool GetInputAutoSwitch(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.InputAutoSwitch, out vcpSubFunction);
        }

        public bool SetInputAutoSwitch(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.InputAutoSwitch, vcpSubFunction);
        }

        public bool GetHotPlugDetection(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.HotPlugDetection, out vcpSubFunction);
        }

        public bool SetHotPlugDetection(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.HotPlugDetection, vcpSubFunction);
        }

        public bool GetSupportedSplitScreenModes(string serialNumber, out List<VCPSubFunction> splitScreenModes)
        {
            return MonitorHelperInstance.GetSupportedVCPSubFunction(serialNumber, VCPMasterFunction.SplitScreen, out splitScreenModes);
        }

        public bool GetCurrentSplitScreenMode(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.SplitScreen, out vcpSubFunction);
        }

        public bool SetSplitScreenMode(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.SplitScreen, vcpSubFunction);
        }

        public bool GetDeviceBridgeFileTransfer(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.DeviceBridgeFileTransfer, out vcpSubFunction);
        }

        public bool SetDeviceBridgeFileTransfer(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.DeviceBridgeFileTransfer, vcpSubFunction);
        }

        public bool IsDBSupported(string serialNumber)
        {
            // Present means IsFeatureSupported finds the device bridge feature for that monitor;
            // the same test is used for the light sensor, microphone, speaker and KVM.
            return IsFeatureSupported(serialNumber, VCPMasterFunction.DeviceBridgeFileTransfer);
        }

        public bool GetAmbientLightSensorStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.AmbientLightSensor, out vcpSubFunction);
        }

        public bool SetAmbientLightSensorStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.AmbientLightSensor, vcpSubFunction);
        }

        public bool IsLightSensorPresent(string serialNumber)
        {
            return IsFeatureSupported(serialNumber, VCPMasterFunction.AmbientLightSensor);
        }

        public bool GetDynamicContrast(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.DynamicContrast, out vcpSubFunction);
        }

        public bool SetDynamicContrast(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.DynamicContrast, vcpSubFunction);
        }

        public bool GetUSBCConfiguration(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.USBCConfiguration, out vcpSubFunction);
        }

        public bool SetUSBCConfiguration(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.USBCConfiguration, vcpSubFunction);
        }

        public bool GetMicrophoneNoiseCancellation(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.MicrophoneNoiseCancellation, out vcpSubFunction);
        }

        public bool SetMicrophoneNoiseCancellation(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.MicrophoneNoiseCancellation, vcpSubFunction);
        }

        public bool IsMicrophoneDNNPresent(string serialNumber)
        {
            return IsFeatureSupported(serialNumber, VCPMasterFunction.MicrophoneNoiseCancellation);
        }

        public bool GetAINoiseCancellation(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.AINoiseCancellation, out vcpSubFunction);
        }

        public bool SetAINoiseCancellation(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.AINoiseCancellation, vcpSubFunction);
        }

        public bool IsAINoiseCancellationPresent(string serialNumber)
        {
            return IsFeatureSupported(serialNumber, VCPMasterFunction.AINoiseCancellation);
        }

        public bool GetMicrophoneMode(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.MicrophoneMode, out vcpSubFunction);
        }

        public bool SetMicrophoneMode(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.MicrophoneMode, vcpSubFunction);
        }

        public bool GetAudioPresetStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.AudioPreset, out vcpSubFunction);
        }

        public bool SetAudioPresetStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.AudioPreset, vcpSubFunction);
        }

        public bool ExecuteAudioReset(string serialNumber)
        {
            // The reset is not a separate command: it is sent as the AudioVolumeReset choice of
            // the audio preset feature.
            return SetChoice(serialNumber, VCPMasterFunction.AudioPreset, VCPSubFunction.AudioVolumeReset);
        }

        public bool GetMaximumSpeakerVolumeValue(string serialNumber, out int maximumVolumeValue)
        {
            // The maximum the monitor reports for its speaker volume; this is the upper bound for
            // the values read and written by the next two methods.
            return MonitorHelperInstance.GetVCPFeatureMaximumValue(serialNumber, VCPMasterFunction.AudioSpeakerVolume, out maximumVolumeValue);
        }

        public bool GetDisplaySpeakerVolume(string serialNumber, out int speakerVolume)
        {
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.AudioSpeakerVolume, out speakerVolume);
        }

        public bool SetDisplaySpeakerVolume(string serialNumber, int value)
        {
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.AudioSpeakerVolume, serialNumber, value);
        }

        public bool IsSpeakerPresent(string serialNumber)
        {
            return IsFeatureSupported(serialNumber, VCPMasterFunction.AudioSpeakerVolume);
        }

        public bool GetSpeakerMuteStatus(string serialNumber, out bool speakerMuteStatus)
        {
            bool result = GetChoice(serialNumber, VCPMasterFunction.AudioMuteOrScreenBlank, out VCPSubFunction muteStatus);
            // Muted only when the read succeeds and returns SPEAKER_MUTE; any other value of this
            // shared mute or screen-blank feature counts as not muted.
            speakerMuteStatus = result && muteStatus == VCPSubFunction.SPEAKER_MUTE;
            // The read's own success is returned, so true with a false status means the read
            // worked and the speaker is not muted.
            return result;
        }

        public bool SetSpeakerMute(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            // The same feature carries both audio mute and screen blank, so the caller's choice
            // decides which one is set.
            return SetChoice(serialNumber, VCPMasterFunction.AudioMuteOrScreenBlank, vcpSubFunction);
        }

        /// <summary>
        /// The MCCS restore commands take any non-zero value.
        /// </summary>
        public bool ExecuteBrightnessContrastReset(string serialNumber)
        {
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.RestoreLuminanceContrastDefaults, serialNumber, 1);
        }

        public bool ExecuteColorReset(string serialNumber)
        {
            // Restores the colour defaults using the same non-zero value as the brightness and
            // contrast reset.
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.RestoreFactoryColorDefaults, serialNumber, 1);
        }

        public bool GetPowerConsumption(string serialNumber, out string powerConsumptionValue)
        {
            bool result = MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.PowerConception, out int value);
            // The raw number is given as a decimal string with no unit added, or as an empty
            // string when the read fails.
            powerConsumptionValue = result ? value.ToString() : string.Empty;
            return result;
        }

        /// <summary>
        /// MCCS gives the firmware level as two bytes, the version and the revision.
        /// </summary>
        public bool GetFirmwareVersion(string serialNumber, out string firmwareVersion)
        {
            bool result = MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.DisplayFirmwareLevel, out int value);
            // The high byte is the version and the low byte is the revision, padded to two digits:
            // 0x0103 gives 1.03 and 0x020A gives 2.10. The firmware update check compares this
            // text with the manifest's version.
            firmwareVersion = result ? $"{value >> 8}.{value & 0xFF:D2}" : string.Empty;
            return result;
        }

        public bool GetBackLightHours(string serialNumber, out int value)
        {
            // Backlight hours are read from the monitor's display usage time counter.
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.DisplayUsageTime, out value);
        }

        public bool GetOrientation(string serialNumber, out DisplayOrientation orientation)
        {
            // Landscape is only a placeholder. Enum.TryParse overwrites it, setting the enum's
            // zero value and returning false when the text cannot be parsed.
            orientation = DisplayOrientation.Landscape;
            // The orientation comes from the Windows display mode of the monitor's device name,
            // not from a VCP feature.
            return MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo)
                && Enum.TryParse(resolutionOrientationHelper.GetDisplayPropertyValue(monitorInfo.DeviceName, DisplayProperties.Orientation), out orientation);
        }

        public bool SetOrientation(string serialNumber, DisplayOrientation displayOrientation)
        {
            return MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo)
                && resolutionOrientationHelper.SetDisplayPropertyValue(monitorInfo.DeviceName, DisplayProperties.Orientation, (int)displayOrientation);
        }

        public bool GetResolution(string serialNumber, out string resolutionValue)
        {
            // An unknown monitor and an empty answer from the helper both give an empty string and
            // false.
            resolutionValue = MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo)
                ? resolutionOrientationHelper.GetDisplayPropertyValue(monitorInfo.DeviceName, DisplayProperties.Resolution) : string.Empty;
            return !string.IsNullOrEmpty(resolutionValue);
        }

        public bool GetFrequency(string serialNumber, out string frequencyValue)
        {
            // Follows the same pattern as GetResolution, but for the refresh rate.
            frequencyValue = MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo)
                ? resolutionOrientationHelper.GetDisplayPropertyValue(monitorInfo.DeviceName, DisplayProperties.Frequency) : string.Empty;
            return !string.IsNullOrEmpty(frequencyValue);
        }

        /// <summary>
        /// The resolution is "width x height", as GetResolution gives it.
        /// </summary>
        public ErrorCode SetResolutionAndFrequency(string serialNumber, string resolution, int frequency)
        {
            // A null resolution is split as empty text, which yields a single part and fails the
            // two-part check.
            string[] size = (resolution ?? string.Empty).Split('x');
            // For "1920 x 1080", the parts "1920 " and " 1080" are trimmed and parsed to width
            // 1920 and height 1080; "1920x1080x60" has three parts and fails. The frequency is not
            // checked here.
            bool result = size.Length == 2 && int.TryParse(size[0].Trim(), out int width) && int.TryParse(size[1].Trim(), out int height)
                && MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo)
                && resolutionOrientationHelper.SetDisplayPropertyValue(monitorInfo.DeviceName, DisplayProperties.Resolution, width, height, frequency);
            // Every failure, whether bad text, an unknown monitor or a refused mode change, is
            // reported as UnknownError.
            return result ? ErrorCode.Success : ErrorCode.UnknownError;
        }

        public bool GetSupportedResolutionFrequencyCollection(string serialNumber, out Dictionary<int, List<string>> supportedResolutionFrequencyValues)
        {
            supportedResolutionFrequencyValues = null;
            if (!MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                return false;
            }
            // The helper works on a list passed by reference, so the one monitor is wrapped in a
            // list for it.
            List<MonitorInfo> monitors = new List<MonitorInfo> { monitorInfo };
            resolutionOrientationHelper.FillResolutionOrientationData(ref monitors);
            // The supported modes are read back from the monitor info; the result is false when
            // the helper left them null.
            supportedResolutionFrequencyValues = monitorInfo.SupportedResolutions;
            return supportedResolutionFrequencyValues != null;
        }

        public bool GetPreferredResolution(string serialNumber, out string preferredResolution)
        {
            // Looked up by serial number directly, without checking that the monitor is listed;
            // empty text means no preferred resolution was found.
            preferredResolution = resolutionOrientationHelper.GetPreferredResolution(serialNumber);
            return !string.IsNullOrEmpty(preferredResolution);
        }

        public VCPErrorCode GetSupportedFeatureValues(string serialNumber, VCPMasterFunction vCPMasterFunction, out List<VCPSubFunction> supportedList)
        {
            // Returns the list of choices the monitor reports for any choice feature, along with
            // the lookup's error code.
            return MonitorHelperInstance.GetNonContinuousVCPFeatureListWithErrorCode(serialNumber, vCPMasterFunction, out supportedList);
        }

        /// <summary>
        /// The power mode card's modes (power saver or performance); the power scheduler sets the
        /// MCCS power state, PowerMode.
        /// </summary>
        public bool GetSupportedPowerModes(string serialNumber, out List<VCPSubFunction> vcpSubFunction)
        {
            // The modes come from the monitor's list for POWER_MODE, the same feature that
            // GetPowerMode and SetPowerMode use.
            return MonitorHelperInstance.GetSupportedVCPSubFunction(serialNumber, VCPMasterFunction.POWER_MODE, out vcpSubFunction);
        }

        public bool GetPowerMode(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoice(serialNumber, VCPMasterFunction.POWER_MODE, out vcpSubFunction);
        }

        public bool SetPowerMode(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoice(serialNumber, VCPMasterFunction.POWER_MODE, vcpSubFunction);
        }

        /// <summary>
        /// T is a feature enum whose member names are VCPMasterFunction names.
        /// </summary>
        public bool CheckForVCPFeatureSupport<T>(string serialNumber, T feature) where T : Enum
        {
            // The feature's member name is parsed as a VCPMasterFunction, so a member named
            // KVMSwitch checks VCPMasterFunction.KVMSwitch; a name with no match returns false
            // without asking the monitor.
            return Enum.TryParse(feature.ToString(), out VCPMasterFunction masterFunction) && IsFeatureSupported(serialNumber, masterFunction);
        }

        public VCPErrorCode GetAutoSleepModeStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.AutoSleepMode, out vcpSubFunction);
        }

        public VCPErrorCode SetAutoSleepModeStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.AutoSleepMode, vcpSubFunction);
        }

        public VCPErrorCode GetOSDLanguage(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.OSDLanguage, out vcpSubFunction);
        }

        public VCPErrorCode SetOSDLanguage(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.OSDLanguage, vcpSubFunction);
        }

        public VCPErrorCode GetKVMControlStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.KVMSwitch, out vcpSubFunction);
        }

        public VCPErrorCode SetKVMControlStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.KVMSwitch, vcpSubFunction);
        }

        public bool IsKVMPresent(string serialNumber)
        {
            return IsFeatureSupported(serialNumber, VCPMasterFunction.KVMSwitch);
        }

        public VCPErrorCode GetResponseTime(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.ResponseTime, out vcpSubFunction);
        }

        public VCPErrorCode SetResponseTime(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.ResponseTime, vcpSubFunction);
        }

        /// <summary>
        /// The OSD message features are the monitor's features named OSDMessages....
        /// </summary>
        public bool GetSupportedOSDMessages(string serialNumber, out List<VCPMasterFunction> vcpMasterFunctions)
        {
            // The prefix test is ordinal and therefore case-sensitive; every feature the monitor
            // lists whose enum name starts with OSDMessages is kept.
            vcpMasterFunctions = GetSupportedFeatures(serialNumber).Select(feature => feature.MasterFeature)
                .Where(function => function.ToString().StartsWith("OSDMessages", StringComparison.Ordinal)).ToList();
            // False, with an empty list, when the monitor lists no such feature.
            return vcpMasterFunctions.Count > 0;
        }

        public VCPErrorCode GetOSDMessageStatus(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction)
        {
            // The function is passed through unchecked, so any choice feature can be read by this
            // method.
            return GetChoiceWithErrorCode(serialNumber, vcpMasterFunction, out vcpSubFunction);
        }

        public VCPErrorCode SetOSDMessageStatus(string serialNumber, VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, vcpMasterFunction, vcpSubFunction);
        }

        public VCPErrorCode GetPersistentUSBCInputState(string serialNumber, out OnOffStatus status)
        {
            VCPErrorCode result = GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PersistentUSBCInputState, out VCPSubFunction value);
            // A failed read gives None rather than OFF, so an unreadable state stays distinct from
            // a switched-off one.
            status = ToOnOffStatus(result, value);
            return result;
        }

        public VCPErrorCode SetPersistentUSBCInputState(string serialNumber, OnOffStatus status)
        {
            // ON sends On; OFF and None both send Off.
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PersistentUSBCInputState, status == OnOffStatus.ON ? VCPSubFunction.On : VCPSubFunction.Off);
        }

        public VCPErrorCode GetWebCamStatus(string serialNumber, out WebCamStatus webCamStatus)
        {
            VCPErrorCode result = GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.WebCam, out VCPSubFunction value);
            // A failed read counts as Unsupported, On or Enable as Enabled, Off or Disable as
            // Disabled, and any other value as Default.
            webCamStatus = result != VCPErrorCode.Success ? WebCamStatus.Unsupported
                : value == VCPSubFunction.Enable || value == VCPSubFunction.On ? WebCamStatus.Enabled
                : value == VCPSubFunction.Disable || value == VCPSubFunction.Off ? WebCamStatus.Disabled : WebCamStatus.Default;
            return result;
        }

        public VCPErrorCode SetWebCamStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.WebCam, vcpSubFunction);
        }

        public VCPErrorCode GetMarkers(string serialNumber, out OnOffStatus markerStatus)
        {
            VCPErrorCode result = GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.Markers, out VCPSubFunction value);
            markerStatus = ToOnOffStatus(result, value);
            return result;
        }

        public VCPErrorCode SetMarkers(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.Markers, vcpSubFunction);
        }

        /// <summary>
        /// The current value of each marker setting the monitor has, in the order the markers card
        /// reads them: marker, caption safe area, safe area, crosshair, thirds, aspect ratio and
        /// colour.
        /// </summary>
        public VCPErrorCode GetMarkerSettings(string serialNumber, out List<VCPSubFunction> markerSettings)
        {
            markerSettings = new List<VCPSubFunction>();
            // Starts as FeatureNotExist, so the call fails with that code when no marker feature
            // can be read, whatever the individual errors were.
            VCPErrorCode result = VCPErrorCode.FeatureNotExist;
            foreach (VCPMasterFunction function in new[] { VCPMasterFunction.Markers, VCPMasterFunction.EBUR95CaptionSafeArea, VCPMasterFunction.EBUR95SafeArea, VCPMasterFunction.CenterCrosshair, VCPMasterFunction.Thirds, VCPMasterFunction.MarkerAspectRatio, VCPMasterFunction.MarkerColorStatus })
            {
                // A feature that fails to read is skipped rather than stored as a placeholder, so
                // later entries move up. For example, if Thirds fails, the aspect ratio sits at
                // index 4 instead of 5 and the colour at 5 instead of 6.
                if (GetChoiceWithErrorCode(serialNumber, function, out VCPSubFunction value) == VCPErrorCode.Success)
                {
                    markerSettings.Add(value);
                    // One successful read is enough for Success, even when all the others fail.
                    result = VCPErrorCode.Success;
                }
            }
            return result;
        }

        public VCPErrorCode SetEBUR95SafeArea(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.EBUR95SafeArea, vcpSubFunction);
        }

        public VCPErrorCode SetEBUR95CaptionSafeArea(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.EBUR95CaptionSafeArea, vcpSubFunction);
        }

        public VCPErrorCode SetCenterCrosshair(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CenterCrosshair, vcpSubFunction);
        }

        public VCPErrorCode SetThirds(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.Thirds, vcpSubFunction);
        }

        public VCPErrorCode SetAspectRatio(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            // MarkerAspectRatio is the feature behind the aspect ratio entry that
            // GetMarkerSettings reads.
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.MarkerAspectRatio, vcpSubFunction);
        }

        public VCPErrorCode SetColorStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.MarkerColorStatus, vcpSubFunction);
        }

        public VCPErrorCode GetDSCSwitchStatus(string serialNumber, out SupportStatus status)
        {
            VCPErrorCode result = GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.DSCSwitch, out VCPSubFunction value);
            // Supported here means the switch currently reads On or Enable; a failed read or any
            // other value gives NotSupported.
            status = result == VCPErrorCode.Success && (value == VCPSubFunction.On || value == VCPSubFunction.Enable) ? SupportStatus.Supported : SupportStatus.NotSupported;
            return result;
        }

        public VCPErrorCode SetDSCSwitchStatus(string serialNumber, VCPSubFunction mode)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.DSCSwitch, mode);
        }

        public VCPErrorCode GetConferencingMode(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.ConferenceMode, out vcpSubFunction);
        }

        public VCPErrorCode SetConferencingMode(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.ConferenceMode, vcpSubFunction);
        }

        public VCPErrorCode GetDTSVirtual(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            // The DTS virtual setting is read from the DTXVirtualX feature, the one SetDTSVirtual
            // writes.
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.DTXVirtualX, out vcpSubFunction);
        }

        public VCPErrorCode SetDTSVirtual(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.DTXVirtualX, vcpSubFunction);
        }

        public VCPErrorCode GetmacOSColorSync(string serialNumber, out VCPSubFunction CurrentmacOSColorSync)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.MacOSColorSyncCompatibilityStatus, out CurrentmacOSColorSync);
        }

        public VCPErrorCode SetmacOSColorSync(string serialNumber, VCPSubFunction macOSColorSync)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.MacOSColorSyncCompatibilityStatus, macOSColorSync);
        }

        public VCPErrorCode GetVideoLevelControl(string serialNumber, out VCPSubFunction currentVideoLevelControl)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.VideoLevelsCurrentSettingStatus, out currentVideoLevelControl);
        }

        public VCPErrorCode SetVideoLevelControl(string serialNumber, VCPSubFunction videoLevelControl)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.VideoLevelsCurrentSettingStatus, videoLevelControl);
        }

        public bool GetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int downStreamValue)
        {
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, vcpMasterFunction, out downStreamValue);
        }

        public bool GetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int downStreamValue, out int downStreamMaxValue)
        {
            // This overload also returns the feature's maximum, so a caller gets the value and its
            // range in one read.
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, vcpMasterFunction, out downStreamValue, out downStreamMaxValue);
        }

        public bool SetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int downStreamValue)
        {
            // The caller picks which downstream channel feature is written, and the value is sent
            // as a plain number.
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(vcpMasterFunction, serialNumber, downStreamValue);
        }

        public VCPErrorCode RGBDownStreamResetMenuToUnityValues(string serialNumber)
        {
            // The reset is a continuous write of 1 to ResetMenuToUnityValues, and that write's
            // error code is returned.
            return MonitorHelperInstance.SetContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ResetMenuToUnityValues, serialNumber, 1);
        }

        public VCPErrorCode GetTTSStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.TTSStatus, out vcpSubFunction);
        }

        public VCPErrorCode SetTTSStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.TTSStatus, vcpSubFunction);
        }

        public VCPErrorCode ToggleTTSStatus(string serialNumber)
        {
            // A failed read is returned as it is, without any write.
            VCPErrorCode result = GetTTSStatus(serialNumber, out VCPSubFunction status);
            // Only On flips to Off; Off or any other value is set to On.
            return result != VCPErrorCode.Success ? result : SetTTSStatus(serialNumber, status == VCPSubFunction.On ? VCPSubFunction.Off : VCPSubFunction.On);
        }

        public VCPErrorCode GetTTSVolumeLevelStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.TTSVolumeStatus, out vcpSubFunction);
        }

        public VCPErrorCode SetTTSVolumeLevelStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.TTSVolumeStatus, vcpSubFunction);
        }

        public VCPErrorCode GetTTSAdapterStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.TTSAdapterStatus, out vcpSubFunction);
        }

        public VCPErrorCode GetSinglePowerOnSettings(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.SinglePowerOnSettings, out vcpSubFunction);
        }

        public VCPErrorCode SetSinglePowerOnSettings(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.SinglePowerOnSettings, vcpSubFunction);
        }

        public VCPErrorCode GetHotPlugInitiateSetting(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.HotPlugInitiateStatus, out vcpSubFunction);
        }

        public VCPErrorCode SetHotPlugInitiateSetting(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.HotPlugInitiateStatus, vcpSubFunction);
        }

        public VCPErrorCode GetCurrentBlueChannelSetting(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CurrentBlueChannel, out vcpSubFunction);
        }

        public VCPErrorCode SetCurrentBlueChannelSetting(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CurrentBlueChannel, vcpSubFunction);
        }

        /// <summary>
        /// The primary and the secondary input of the PBP or PIP layout, in that order.
        /// </summary>
        public VCPErrorCode GetPbPOrPIPInputSourceSettings(string serialNumber, out List<VCPSubFunction> inputSourceSettings)
        {
            inputSourceSettings = new List<VCPSubFunction>();
            // The list stays empty unless the primary input reads successfully.
            VCPErrorCode result = GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CurrentPIPPrimaryInputSetting, out VCPSubFunction primary);
            if (result == VCPErrorCode.Success)
            {
                // The secondary is read only after the primary succeeds, and its error code
                // becomes the result.
                result = GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CurrentPIPSecondaryInputSetting, out VCPSubFunction secondary);
                // Both entries are added even when the secondary read failed, so a successful
                // primary read always leaves two entries, with the primary first.
                inputSourceSettings.Add(primary);
                inputSourceSettings.Add(secondary);
            }
            return result;
        }

        public VCPErrorCode SetPbPOrPIPInputSourceSettings(string serialNumber, List<VCPSubFunction> inputSourceSettings)
        {
            // Fewer than two entries is refused before anything is written; entries after the
            // second are ignored.
            if (inputSourceSettings == null || inputSourceSettings.Count < 2)
            {
                return VCPErrorCode.InvalidParameter;
            }
            // The primary is written first. If it fails, the secondary is not written; if the
            // secondary fails, the primary has already changed.
            VCPErrorCode result = SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CurrentPIPPrimaryInputSetting, inputSourceSettings[0]);
            return result != VCPErrorCode.Success ? result : SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CurrentPIPSecondaryInputSetting, inputSourceSettings[1]);
        }

        /// <summary>
        /// Swaps the primary and the secondary input.
        /// </summary>
        public VCPErrorCode TogglePbPOrPIPSettings(string serialNumber)
        {
            // On a failed read the settings are not touched.
            VCPErrorCode result = GetPbPOrPIPInputSourceSettings(serialNumber, out List<VCPSubFunction> inputs);
            // Swaps the pair: inputs A and B are written back as B primary and A secondary,
            // through the same two ordered writes.
            return result != VCPErrorCode.Success ? result : SetPbPOrPIPInputSourceSettings(serialNumber, new List<VCPSubFunction> { inputs[1], inputs[0] });
        }

        public VCPErrorCode GetPIPPosition(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PIPPosition, out vcpSubFunction);
        }

        public VCPErrorCode SetPIPPosition(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PIPPosition, vcpSubFunction);
        }

        public VCPErrorCode GetPIPSize(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PIPSize, out vcpSubFunction);
        }

        public VCPErrorCode SetPIPSize(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PIPSize, vcpSubFunction);
        }

        /// <summary>
        /// The monitor answers DDC/CI: it is listed and its brightness can be read.
        /// </summary>
        public bool IsDisplayReady(string serialNumber)
        {
            // Readiness is judged by a brightness read alone, and the value read is discarded.
            return GetBrightness(serialNumber, out _);
        }

        public VCPErrorCode GetCurrentDisplayPortMode(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.DisplayPortModeStatus, out vcpSubFunction);
        }

        public VCPErrorCode SetDisplayPortMode(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.DisplayPortModeStatus, vcpSubFunction);
        }

        public bool IsHDRCalibrationSupported(string serialNumber)
        {
            // HDR calibration is judged supported by the presence of its status feature alone.
            return IsFeatureSupported(serialNumber, VCPMasterFunction.HdrCalibrationStatus);
        }

        public VCPErrorCode GetHDRSettings(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.HDR, out vcpSubFunction);
        }

        public VCPErrorCode SetHDRSettings(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.HDR, vcpSubFunction);
        }

        public VCPErrorCode GetHDRClippingLevel(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.HDRClippingLevel, out vcpSubFunction);
        }

        public VCPErrorCode SetHDRClippingLevel(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.HDRClippingLevel, vcpSubFunction);
        }

        public VCPErrorCode GetPresenceDetectionStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PresenceDetection, out vcpSubFunction);
        }

        public VCPErrorCode SetPresenceDetectionStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PresenceDetection, vcpSubFunction);
        }

        public VCPErrorCode GetAudioMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.AudioMenuStatus, out vcpSubFunction);
        }

        public VCPErrorCode SetAudioMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.AudioMenuStatus, vcpSubFunction);
        }

        public VCPErrorCode GetPixelRefreshRunningStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PixelRefresh, out vcpSubFunction);
        }

        public VCPErrorCode StartPixelRefresh(string serialNumber)
        {
            // Starting is the On choice of the pixel refresh feature, the same feature
            // GetPixelRefreshRunningStatus reads.
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PixelRefresh, VCPSubFunction.On);
        }

        /// <summary>
        /// Marks the monitor's pixel refresh as running (true) or not.
        /// </summary>
        public VCPErrorCode IsPixelRefreshRunning(string serialNumber, Boolean status)
        {
            // Writes rather than reads: true sends On and false sends Off, and the write's error
            // code is returned.
            return SetChoiceWithErrorCode(serialNumber, VCPMasterFunction.PixelRefresh, status ? VCPSubFunction.On : VCPSubFunction.Off);
        }

        public VCPErrorCode GetRGBBias(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.RGBBiasControl, out vcpSubFunction);
        }

        /// <summary>
        /// The calibration presets of the monitor that hold a calibration report, keyed by their
        /// Presets value and named as GetCalibrationReportJson and the report screens take them.
        /// </summary>
        public bool GetColorPresets(string serialNumber, out Dictionary<int, string> presetResult)
        {
            // Each Presets value except None is tried in turn. A value counts when a calibration
            // report can be fetched for it, and the report text itself is dropped.
            presetResult = Enum.GetValues(typeof(Presets)).Cast<Presets>().Where(preset => preset != Presets.None && GetCalibrationReportJson(serialNumber, preset, out _))
                .ToDictionary(preset => (int)preset, preset => preset.ToString());
            // False, with an empty dictionary, when no preset has a report.
            return presetResult.Count > 0;
        }

        /// <summary>
        /// Saves the monitor's current value of each function (a number, or the VCPSubFunction of a
        /// choice) to its settings file, for RestoreSettings.
        /// </summary>
        public bool SaveSettings(string serialNumber, List<VCPMasterFunction> vCPMasterFunctions)
        {
            // An unknown monitor saves nothing and leaves any earlier file in place.
            if (!MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                return false;
            }
            Dictionary<VCPMasterFunction, int> settings = new Dictionary<VCPMasterFunction, int>();
            // A null list is treated as empty, which still writes an empty settings file below.
            foreach (VCPMasterFunction function in vCPMasterFunctions ?? new List<VCPMasterFunction>())
            {
                // Values are read through the monitor handle; a function whose read fails is left
                // out of the file rather than failing the save.
                if (MonitorHelperInstance.GetVCPFeatureValue(function, monitorInfo.MonitorHandle, out int value))
                {
                    // The indexer keeps one entry per function, so a function listed twice is read
                    // twice but stored once.
                    settings[function] = value;
                }
            }
            try
            {
                // The path lookup creates only the special folder itself, so the IXVEVO subfolders
                // are created here before writing.
                Directory.CreateDirectory(SavedSettingsFolder);
                // Each save replaces the whole file, so functions not in this call's list are
                // dropped from it.
                File.WriteAllText(SavedSettingsFile(serialNumber), JsonConvert.SerializeObject(settings));
                // False when no value could be read, even though the empty set has just been
                // written.
                return settings.Count > 0;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                // A failed directory creation or file write is logged and reported as false.
                return false;
            }
        }

        /// <summary>
        /// Writes the saved values back to the monitor; false when none are saved or a write fails.
        /// </summary>
        public bool RestoreSettings(string serialNumber)
        {
            string file = SavedSettingsFile(serialNumber);
            // No saved file, or an unknown monitor, gives false without touching the monitor.
            if (!File.Exists(file) || !MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                return false;
            }
            // The file maps each function to the number saved for it by SaveSettings.
            Dictionary<VCPMasterFunction, int> settings = JsonConvert.DeserializeObject<Dictionary<VCPMasterFunction, int>>(File.ReadAllText(file));
            // An empty saved set gives false. After that, &= makes any failed write turn the
            // result false, while the remaining writes still run.
            bool result = settings.Count > 0;
            foreach (KeyValuePair<VCPMasterFunction, int> setting in settings)
            {
                // Only the feature type from the VCP code table is used, to pick how each value is
                // written back.
                VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(setting.Key, out _, out FeatureType featureType, out _, out _);
                // A non-continuous value is cast back to its VCPSubFunction, the value
                // SaveSettings stored for a choice; any other type is written as a plain number.
                // Both writes go through the monitor handle.
                result &= featureType == FeatureType.NonContinuous
                    ? MonitorHelperInstance.SetNonContinuousVCPFeatureValue(setting.Key, (VCPSubFunction)setting.Value, monitorInfo.MonitorHandle)
                    : MonitorHelperInstance.SetContinuousVCPFeatureValue(setting.Key, setting.Value, monitorInfo.MonitorHandle);
            }
            return result;
        }

        public bool GetSystemVolume(out int speakerVolume)
        {
            // These three methods control the Windows system volume, not the monitor's speaker
            // feature.
            return SystemVolume.GetVolume(out speakerVolume);
        }

        public void SetSystemVolume(int volumeValue)
        {
            SystemVolume.SetVolume(volumeValue);
        }

        public void SetMasterVolumeMute(bool value)
        {
            SystemVolume.SetMute(value);
        }

        public void ClearSettingsOnUnInstalling()
        {
            if (Directory.Exists(SavedSettingsFolder))
            {
                // Deletes the folder with everything in it: every monitor's saved settings and the
                // .firmware files that mark a pending update on reconnection.
                Directory.Delete(SavedSettingsFolder, true);
            }
        }

        private static string SavedSettingsFolder
        {
            // SpecialFolderOption.Create makes sure the local application data folder exists, but
            // not the subfolders under it.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IXVEVO", "IXVEVO External Control", "Settings"); }
        }

        private static string SavedSettingsFile(string serialNumber)
        {
            // Characters not allowed in file names are removed from the serial number: splitting
            // on them and joining the pieces turns "AB/1234" into "AB1234.json".
            return Path.Combine(SavedSettingsFolder, string.Concat(serialNumber.Split(Path.GetInvalidFileNameChars())) + ".json");
        }

        private bool GetChoice(string serialNumber, VCPMasterFunction function, out VCPSubFunction value)
        {
            // The four helpers below wrap MonitorHelper's choice calls by serial number; its
            // setters take the function before the serial number, and its getters take it after.
            return MonitorHelperInstance.GetNonContinuousVCPFeatureValue(serialNumber, function, out value);
        }

        private bool SetChoice(string serialNumber, VCPMasterFunction function, VCPSubFunction value)
        {
            return MonitorHelperInstance.SetNonContinuousVCPFeatureValue(function, serialNumber, value);
        }

        private VCPErrorCode GetChoiceWithErrorCode(string serialNumber, VCPMasterFunction function, out VCPSubFunction value)
        {
            // Returns the lookup's VCPErrorCode in place of a bool, so callers can report why a
            // read failed.
            return MonitorHelperInstance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, function, out value);
        }

        private VCPErrorCode SetChoiceWithErrorCode(string serialNumber, VCPMasterFunction function, VCPSubFunction value)
        {
            return MonitorHelperInstance.SetNonContinuousVCPFeatureValueWithErrorCode(function, serialNumber, value);
        }

        private static OnOffStatus ToOnOffStatus(VCPErrorCode result, VCPSubFunction value)
        {
            // A failed read gives None; On or Enable gives ON, and any other value gives OFF.
            return result != VCPErrorCode.Success ? OnOffStatus.None
                : value == VCPSubFunction.On || value == VCPSubFunction.Enable ? OnOffStatus.ON : OnOffStatus.OFF;
        }
    }
}
