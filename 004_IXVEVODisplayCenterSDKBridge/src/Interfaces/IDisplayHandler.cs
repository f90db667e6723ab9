/*
 * Declares the operations the app calls to read and change settings on attached displays, plus
 * four events that report display-mode, device and on-screen value changes and dropped windows.
 * Most members pick a monitor by a serial number string. Most results come back as a bool for
 * success with the values in out parameters, or as a VCPErrorCode or ErrorCode status. Camera,
 * calibration, audio, download and install work is reached through get-only handler properties. A
 * few members take no serial number, such as the system volume, shift-key, partition theme and
 * firmware check calls, and so act without naming a monitor.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Common.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.SDKBridge.Services;
using static IXVEVO.DisplayCenter.SDKBridge.Utilities.EventHandlers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// C# requires out parameters to be assigned on every normal return, so an out value holds
    /// something even when a bool method returns false. Callers should test the return before
    /// trusting it.
    /// </summary>
    public interface IDisplayHandler
    {
        event DisplayModeChangedHandler DisplayModeChanged;
        event DeviceChangedHandler DeviceChanged;
        event OSDValueChangedHandler OSDValueChanged;
        event DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// The handler properties are get-only, so callers use whatever instance the implementation
        /// exposes and cannot replace it.
        /// </summary>
        ICameraHandler CameraHandler { get; }

        ICalibrationHandler CalibrationHandler { get; }

        IAudioHandler AudioHandler { get; }

        IFTPDownloadHandler FTPDownloadHandler { get; }

        IInstallerHandler InstallerHandler { get; }

        IDownloadAndInstall DownloadAndInstallHandler { get; }
       
        /// <summary>
        /// Unlike the other handler properties, this one exposes the concrete
        /// ColorFilterInstallerService class rather than an interface, so consumers depend on that
        /// class directly.
        /// </summary>
        ColorFilterInstallerService ColorFilterInstallerService { get; }

        List<MonitorDetail> GetDisplays();

        /// <summary>
        /// The MonitorDetail is passed by ref, so the implementation may assign a different object
        /// to the caller's variable. Callers should reread that variable after the call rather than
        /// keep an older alias.
        /// </summary>
        bool InitializeDisplay(ref MonitorDetail monitorDetail);

        /// <summary>
        /// Takes no serial number, so it acts on the handler as a whole rather than on one monitor.
        /// </summary>
        void DeInitialize();

        /// <summary>
        /// The current value and its maximum come back together, so a slider can be scaled. For
        /// example, brightness 30 with a maximum of 100 is 30 percent, while 30 with a maximum of
        /// 50 is 60 percent.
        /// </summary>
        bool GetBrightness(string serialNumber, out int brightness, out int maxBrightness);

        /// <summary>
        /// The reading comes back as text rather than a number, so callers parse or show it as
        /// given.
        /// </summary>
        bool GetPowerConsumption(string serialNumber, out string powerConsumptionValue);

        bool SetBrightness(string serialNumber, int brightness);

        bool GetContrast(string serialNumber, out int value);

        bool SetContrast(string serialNumber, int value);

        bool GetSharpness(string serialNumber, out int value);

        bool SetSharpness(string serialNumber, int value);

        /// <summary>
        /// The only per-monitor query that returns a Task, so callers await it rather than block.
        /// The other feature getters here are synchronous.
        /// </summary>
        Task<bool> IsFeatureSupportedAsync(string serialNumber, VcpFunction masterFunction);

        bool GetBlackStretch(string serialNumber, out SubVcpFunction vcpSubFunction);

        /// <summary>
        /// Fills a list of split-screen modes. SetSplitScreenMode takes a single SubVcpFunction of
        /// the same type.
        /// </summary>
        bool GetSupportedSplitScreenModes(string serialNumber, out List<SubVcpFunction> splitScreenModes);

        bool GetCurrentSplitScreenMode(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool GetDeviceBridgeFileTransfer(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetSplitScreenMode(string serialNumber, SubVcpFunction vcpSubFunction);

        bool SetDeviceBridgeFileTransfer(string serialNumber, SubVcpFunction vcpSubFunction);

        bool GetAmbientLightSensorStatus(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetAmbientLightSensorStatus(string serialNumber, SubVcpFunction vcpSubFunction);

        bool GetDynamicContrast(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetDynamicContrast(string serialNumber, SubVcpFunction vcpSubFunction);

        bool GetInputSelect(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetInputSelect(string serialNumber, SubVcpFunction vcpSubFunction);

        bool SetBlackStretch(string serialNumber, SubVcpFunction vcpSubFunction);

        /// <summary>
        /// The paired StopOSDAutoSync takes no serial number, so it cannot name which monitor's
        /// sync it ends.
        /// </summary>
        void StartOSDAutoSync(string serialNumber, List<VcpFunction> vCPFunctions);

        void StopOSDAutoSync();

        /// <summary>
        /// Returns an ObservableCollection rather than a List, so a bound UI gets change
        /// notifications if items are later added or removed.
        /// </summary>
        ObservableCollection<SubVcpFunction> GetSubFeatureValues(string serialNumber, VcpFunction vcpFunction);

        /// <summary>
        /// Results are keyed by int, with a list of strings per key. SetResolutionAndFrequency
        /// takes a resolution string and an int frequency, so callers convert between these shapes.
        /// </summary>
        bool GetSupportedResolutionFrequencyCollection(string serialNumber, out Dictionary<int, List<string>> supportedResolutionFrequencyValues);

        bool GetResolution(string serialNumber, out string resolutionValue);

        bool GetFrequency(string serialNumber, out string frequencyValue);

        /// <summary>
        /// Returns ErrorCode, not the VCPErrorCode used by the other status-returning members, so
        /// callers handle a different set of codes here.
        /// </summary>
        ErrorCode SetResolutionAndFrequency(string serialNumber, string resolution, int frequency);

        VCPErrorCode GetResponseTime(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetResponseTime(string serialNumber, SubVcpFunction subVcpFunction);

        bool GetOrientation(string serialNumber, out DisplayOrientation orientation);

        bool SetOrientation(string serialNumber, DisplayOrientation displayOrientation);

        /// <summary>
        /// endDateTime and days default to null, so callers may leave them out. scheduleTime is a
        /// string, so its format is left to the implementation.
        /// </summary>
        bool EnableScheduler(string serialNumber, SchedulerAction schedulerAction, string scheduleTime, SchedulerOccurrence occurrence, DateTime? endDateTime = null,
            List<SubVcpFunction> days = null);

        bool DisableScheduler(string serialNumber);

        /// <summary>
        /// Takes an untyped ArrayList by ref, so the implementation may replace the caller's list.
        /// The elements are objects that callers must cast.
        /// </summary>
        bool GetSchedulerDetails(string serialNumber, ref ArrayList data);

        VCPErrorCode GetAutoSleepModeStatus(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetAutoSleepModeStatus(string serialNumber, SubVcpFunction subVcpFunction);

        VCPErrorCode GetOSDMessageStatus(string serialNumber, VcpFunction vcpFunction, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetOSDMessageStatus(string serialNumber, VcpFunction vcpFunction, SubVcpFunction subVcpFunction);

        /// <summary>
        /// This overload and the one below differ only in the out type, int here and SubVcpFunction
        /// there. Callers must declare the out variable's type, because out var is ambiguous
        /// between them.
        /// </summary>
        bool GetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, out int value);

        bool SetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, int value);

        bool GetUSBCConfiguration(string serialNumber, out SubVcpFunction subVcpFunction);

        bool SetUSBCConfiguration(string serialNumber, SubVcpFunction vcpFunction);

        bool GetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, out SubVcpFunction value);

        bool SetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, SubVcpFunction value);

        bool GetSupportedColorPresetValues(string serialNumber, out List<SubVcpFunction> subVcpFunctions);

        bool GetColorPresetValue(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool ExecuteBrightnessContrastReset(string serialNumber);

        bool ExecuteColorReset(string serialNumber);

        bool SetColorPresetValue(string serialNumber, SubVcpFunction vcpSubFunction);

        bool GetInputAutoSwitch(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetInputAutoSwitch(string serialNumber, SubVcpFunction vcpSubFunction);

        bool GetHotPlugDetection(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetHotPlugDetection(string serialNumber, SubVcpFunction vcpSubFunction);

        /// <summary>
        /// Reports OnOffStatus rather than a SubVcpFunction, and returns a VCPErrorCode instead of
        /// a bool.
        /// </summary>
        VCPErrorCode GetPersistentUSBCInputState(string serialNumber, out OnOffStatus onOffStatus);

        VCPErrorCode SetPersistentUSBCInputState(string serialNumber, OnOffStatus onOffStatus);

        /// <summary>
        /// cameraDeviceID defaults to null, so callers with no camera to name may leave it out.
        /// </summary>
        bool ExecuteFactoryReset(string serialNumber, string cameraDeviceID = null);

        /// <summary>
        /// IsHdr defaults to false, so a call without it asks about the non-HDR case.
        /// </summary>
        bool IsCalibrationSupported(string serialNumber, bool IsHdr = false);

        bool IsHDREnabled(string serialNumber);

        bool CheckWindowsServiceConnection(string serialNumber);

        /// <summary>
        /// Markers are read as one OnOffStatus plus a list of settings. Each overlay kind below has
        /// its own setter taking one SubVcpFunction.
        /// </summary>
        VCPErrorCode GetMarkers(string serialNumber, out OnOffStatus markerStatus);
        VCPErrorCode GetMarkerSettings(string serialNumber, out List<SubVcpFunction> markerSettings);
        VCPErrorCode SetMarkers(string serialNumber, SubVcpFunction vCPSubFunction);
        VCPErrorCode SetEBUR95SafeArea(string serialNumber, SubVcpFunction vcpSubFunction);
        VCPErrorCode SetEBUR95CaptionSafeArea(string serialNumber, SubVcpFunction vcpSubFunction);
        VCPErrorCode SetCenterCrosshair(string serialNumber, SubVcpFunction vcpSubFunction);
        VCPErrorCode SetThirds(string serialNumber, SubVcpFunction vcpSubFunction);
        VCPErrorCode SetColorStatus(string serialNumber, SubVcpFunction vcpSubFunction);
        VCPErrorCode SetAspectRatio(string serialNumber, SubVcpFunction vcpSubFunction);

        VCPErrorCode GetWebCamStatus(string serialNumber, out WebCamStatus webCamStatus);

        VCPErrorCode GetVideoLevelControl(string serialNumber, out SubVcpFunction subVcpFunction);
        VCPErrorCode SetVideoLevelControl(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Takes no serial number, so the shift-key state is a single value for the whole handler.
        /// IsShiftKeyEnabled reads it back.
        /// </summary>
        void SetShiftKeyStatus(bool onOffStatus);

        /// <summary>
        /// Returns the partition rectangle for the window handle. The window title comes out as a
        /// StringBuilder and the partition id as a string.
        /// </summary>
        PartitionRectModel RemovePartitionWindows(IntPtr hwnd, out System.Text.StringBuilder windowtitle, out string partitionUniqueId);

        /// <summary>
        /// Maps a screen point to a monitor serial number string, which links desktop coordinates
        /// to the serial-keyed members here.
        /// </summary>
        string CheckandGetMonitorSerialNo(int x, int y);

        bool IsShiftKeyEnabled();

        /// <summary>
        /// This overload takes partitions together with an actual height and width. The other
        /// overload takes a ulong ID instead, the same kind of ID that GetCurrentDesktopPartition
        /// reports and DeleteCustomPartition takes.
        /// </summary>
        void SetCustomDesktopPartition(string serialNumber, List<IPartition> partitions, double actualHeight, double actualWidth);

        void SetCustomDesktopPartition(string serialNumber, ulong ID);

        bool SetStandardDesktopPartition(string serialNumber, int partitionId);

        bool SetStandardDesktopPartitionCommon(string serialNumber, int partitionId);

        void UpdateDesktopPartitionTheme(bool IsLight);

        void GetDesktopWindowHandlesAndTitles();

        bool MoveAppToPartition(string appName, PartitionRectModel rect);

        /// <summary>
        /// isCustom and ID let callers tell a standard layout from a custom one. For a custom
        /// layout, ID can be passed to the ID-taking members.
        /// </summary>
        List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom, out ulong ID);

        /// <summary>
        /// Each inner list is one standard layout made of partitions, and the outer list holds the
        /// layouts. The call takes no serial number.
        /// </summary>
        List<List<IPartition>> GetSupportedStandardDesktopPartitions();

        void InitializeDesktopPartition();

        void DisablePartition(string serialNumber);

        bool DeleteCustomPartition(string serialNumber, ulong ID);

        List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber);

        bool GetColorPresets(string serialNumber, out Dictionary<int, string> presetResult);
               
        bool GetCalibrationReport(string serialNumber, CalibrationEnums.Presets preset, out ICalibrationReportData reportData);
        
        bool GetPowerMode(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetPowerMode(string serialNumber, SubVcpFunction vcpSubFunction);

        /// <summary>
        /// Platform status is read separately from the on/off flag, the filter type and the
        /// strength. The strength is a plain int whose range the signature does not fix.
        /// </summary>
        bool GetColorBlindFilterPlatformStatus(string serialNumber, out ColorBlindFilterPlatformStatus platformStatus);

        bool GetColorBlindFilterStatus(string serialNumber, out bool isFilterEnabled);

        bool SetColorBlindFilterStatus(string serialNumber, bool isFilterEnabled);

        bool GetColorBlindFilterType(string serialNumber, out ColorBlindFilterType filterType);

        bool SetColorBlindFilterType(string serialNumber, ColorBlindFilterType filterType);

        bool GetColorBlindFilterStrength(string serialNumber, out int filterStrength);

        bool SetColorBlindFilterStrength(string serialNumber, int filterStrength);

        VCPErrorCode GetPresenceDetection(string serialNumber, out SubVcpFunction vcpSubfunction);

        VCPErrorCode SetPresenceDetection(string serialNumber, SubVcpFunction vcpSubfunction);

        VCPErrorCode GetConferencingMode(string serialNumber, out SubVcpFunction vcpSubFunction);

        VCPErrorCode SetConferencingMode(string serialNumber, SubVcpFunction subVcpFunction);

        bool GetMicrophoneMode(string serialNumber, out SubVcpFunction vcpSubFunction);

        bool SetMicrophoneMode(string serialNumber, SubVcpFunction subVcpFunction);

        VCPErrorCode GetAudioMenuStatus(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetAudioMenuStatus(string serialNumber, SubVcpFunction subVcpFunction);

        VCPErrorCode GetTTSStatus(string serialNumber, out SubVcpFunction vcpFunction);

        VCPErrorCode SetTTSSTatus(string serialNumber, SubVcpFunction vcpFunction);

        VCPErrorCode ToggleTTSStatus(string serialNumber);

        VCPErrorCode GetTTSVolumeLevelStatus(string serialNumber, out SubVcpFunction vcpFunction);

        VCPErrorCode SetTTSVolumeLevelStatus(string serialNumber, SubVcpFunction vcpFunction);

        VCPErrorCode GetTTSAdapterStatus(string serialNUmber, out SubVcpFunction vcpFunction);

        /// <summary>
        /// Mute is read as a bool but set through a SubVcpFunction, so the read and write sides use
        /// different types.
        /// </summary>
        bool GetSpeakerMuteStatus(string serialNumber, out bool subVcpFunction);

        bool SetSpeakerMute(string serialNumber, SubVcpFunction vcpSubFunction);

        /// <summary>
        /// System volume takes no serial number and is separate from the per-monitor speaker volume
        /// below.
        /// </summary>
        bool GetSystemVolume(out int speakerVolume);

        void SetSystemVolume(int volumeValue);

        bool GetDisplaySpeakerVolume(string serialNumber, out int subVcpFunction);

        bool SetDisplaySpeakerVolume(string serialNumber, int subVcpFunction);

        bool GetTheftDeterrence(string serialNumber, out SubVcpFunction vcpSubFunction);
        bool SetTheftDeterrence(string serialNumber, SubVcpFunction vcpSubFunction);

        bool GetTheftMode(string serialNumber, out SubVcpFunction vcpSubFunction);

        /// <summary>
        /// Both pins are set in one call as ints, so a leading zero in a PIN is not kept by the int
        /// value.
        /// </summary>
        bool SetTheftLowPinAndHighPin(string serialNumber, int lowPin, int highPin);

        bool GetTheftTimeOut(string serialNumber, out int value);

        bool SetTheftTimeOut(string serialNumber, int value);

        bool GetPrefferedResolution(string serialNumber, out string prefferedResolution);

        /// <summary>
        /// CheckFirmwareUpdateAvailable and DownloadAndFlash take no serial number, so their own
        /// arguments do not choose a monitor. This call is the one in the group that names a
        /// monitor.
        /// </summary>
        void InitializeFWUpdateService(string serialNumber);

        Task<FirmwareUpdateError> CheckFirmwareUpdateAvailable();

        FirmwareFlashStatus DownloadAndFlash();

        bool GetFirmwareVersion(string serialNumber, out string firmwareVersion);

        bool GetRGBGainControlStatus(string serialNumber, out SubVcpFunction vcpSubFunction);

        /// <summary>
        /// Returns the value with its maximum, as the brightness getter does. The VcpFunction
        /// argument chooses which value is read.
        /// </summary>
        bool GetRGBGainValue(string serialNumber, VcpFunction vcpMasterFunction, out int value, out int maxVal);

        bool SetRGBGainValue(string serialNumber, VcpFunction vcpMasterFunction, int value);

        VCPErrorCode GetCurrentDisplayPortMode(string serialNumber, out SubVcpFunction vcpSubFunction);

        VCPErrorCode SetDisplayPortMode(string serialNumber, SubVcpFunction vcpSubFunction);

        VCPErrorCode GetPixelRefreshRunningStatus(string serialNumber, out SubVcpFunction vcpSubfunction);

        VCPErrorCode IsPixelRefreshRunning(string serialNumber, bool status);

        VCPErrorCode StartPixelRefresh(string serialNumber);
        
        VCPErrorCode GetPIPPosition(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetPIPPosition(string serialNumber, SubVcpFunction subVcpFunction);

        VCPErrorCode GetHDRSettings(string serialNumber, out SubVcpFunction vcpSubFunction);

        VCPErrorCode SetHDRSettings(string serialNumber, SubVcpFunction vcpSubFunction);

        VCPErrorCode GetHDRClippingLevel(string serialNumber, out SubVcpFunction vcpSubFunction);

        VCPErrorCode SetHDRClippingLevel(string serialNumber, SubVcpFunction vcpSubFunction);

        /// <summary>
        /// Resets the downstream values in one call. GetRGBDownStreamValue then reports each value
        /// with its maximum.
        /// </summary>
        VCPErrorCode RGBDownStreamResetMenuToUnityValues(string serialNumber);

        bool GetRGBDownStreamValue(string serialNumber, VcpFunction vcpMasterFunction, out int value, out int maxVal);

        bool SetRGBDownStreamValue(string serialNumber, VcpFunction vcpMasterFunction, int value);

        VCPErrorCode GetmacOSColorSync(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetmacOSColorSync(string serialNumber, SubVcpFunction subVcpFunction);

        VCPErrorCode GetHotPlugInitiateSetting(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetHotPlugInitiateSetting(string serialNumber, SubVcpFunction subVcpFunction);

        VCPErrorCode GetCurrentBlueChannelSetting(string serialNumber, out SubVcpFunction subVcpFunction);

        VCPErrorCode SetCurrentBlueChannelSetting(string serialNumber, SubVcpFunction subVcpFunction);

        void ShowMonitor(string serialNumber);

        /// <summary>
        /// Takes no arguments, so it clears settings without naming a monitor.
        /// </summary>
        void ClearSettingsOnUnInstalling();
    }
}
