/*
 * Declares the internal contract that the bridge's callers use to reach connected monitors: list
 * them, read and change their settings, split the desktop into partitions, move windows, and run
 * firmware, camera, calibration, installer and download work. Most members take the monitor's
 * serial number string and return a bool, a VCPErrorCode or another status, with read values
 * passed back through out parameters. Settings are named by VCPMasterFunction and their values
 * given as VCPSubFunction. In this interface, notifications the caller did not ask for arrive only
 * through the four events. Firmware work differs in scope: InitializeFWUpdateService takes a
 * serial number, while CheckFirmwareUpdateAvailable and DownloadAndFlash take none.
 */
using static IXVEVO.DisplayCenter.SDKBridge.Utilities.EventHandlers;
using IXVEVO.ExternalDisplayControl.Model;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Text;
using System.Threading.Tasks;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// Because the interface is internal, only code in the same assembly can implement or call it.
    /// Result styles are mixed, so each signature needs reading on its own terms. Many getters
    /// return bool, others such as GetAutoSleepModeStatus return VCPErrorCode,
    /// SetResolutionAndFrequency returns ErrorCode, and several setters return void and so report
    /// nothing. The handler properties are typed with interfaces from the ExternalDisplayControl
    /// namespaces, not with the IFTPDownloadHandler, IInstallerHandler and IDownloadAndInstall of
    /// the same names declared in this namespace. C# treats those as unrelated types, so
    /// implementing one never satisfies the other.
    /// </summary>
    internal interface IDisplayService
    {
        /// <summary>
        /// The implementation raises this event, not the caller, and the
        /// DisplayModeChangedHandlerService delegate from Utilities.EventHandlers fixes the handler
        /// signature. As with any .NET event, the implementation's delegate keeps a reference to
        /// each subscriber. A subscriber that should be collected before the service must therefore
        /// remove its handler with -= first. Apart from the four events, every member here answers
        /// a request from the caller, so these events are the only paths shown by which the service
        /// can report a change without being polled.
        /// </summary>
        event DisplayModeChangedHandlerService DisplayModeChanged;

        /// <summary>
        /// The payload shape comes from DeviceChangedHandlerService. GetDisplays returns a
        /// List&lt;MonitorInfo&gt; only when called. A caller that keeps that list has nothing else
        /// in this interface, besides the events, to learn that something has changed since.
        /// </summary>
        event DeviceChangedHandlerService DeviceChanged;
        /// <summary>
        /// The handler signature comes from OSDValueChangedHandlerService. With default event
        /// accessors, a handler added twice is called twice per raise and must be removed twice, as
        /// with any multicast delegate. Check for that before wiring the same page to this event
        /// from more than one place.
        /// </summary>
        event OSDValueChangedHandlerService OSDValueChanged;
        /// <summary>
        /// Return back the camera handler object.
        /// </summary> 
        IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera.ICameraHandler CameraHandler { get; }

        /// <summary>
        /// Return back the calibration handler object.
        /// </summary>
        IXVEVO.ExternalDisplayControl.Model.Calibration.CalibrationHandler CalibrationHandler { get; }

        /// <summary>
        /// Return back the FTP download handler.
        /// </summary>
        IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload.IFTPDownloadHandler FTPDownloadHandler { get; }

        /// <summary>
        /// Return back the installer handler.
        /// </summary>
        IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer.IInstallerHandler InstallerHandler { get; }
        /// <summary>
        /// Handles firmware download and install
        /// </summary>
        IXVEVO.ExternalDisplayControl.Interfaces.IDownloadAndInstall DownloadAndInstallHandler { get; }

        /// <summary>
        /// Gets the displays connected to the system.
        /// </summary>
        /// <returns></returns>
        List<MonitorInfo> GetDisplays();

        /// <summary>
        /// Initializes the class library for the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool InitializeDisplay(string serialNumber);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Brightness) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool GetBrightness(string serialNumber, out int brightness);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Brightness) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="brightness"></param>
        /// <returns></returns>
        bool SetBrightness(string serialNumber, int brightness);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Contrast) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool GetContrast(string serialNumber, out int value);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Contrast) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetContrast(string serialNumber, int value);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Sharpness) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool GetSharpness(string serialNumber, out int value);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Sharpness) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetSharpness(string serialNumber, int value);

        /// <summary>
        /// This method returns all the supported features of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        List<VCPMasterFeature> GetSupportedFeatures(string serialNumber);

        /// <summary>
        /// This method returns the support status of the specified VCP feature.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="masterFunction"></param>
        /// <returns></returns>
        bool IsFeatureSupported(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction masterFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Black Stretch) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetBlackStretch(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);
        
        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Black Stretch) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetBlackStretch(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(InputSelect) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetInputSelect(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method will return all the input source supported by the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetSupportedInputSourceValues(string serialNumber, out List<ExternalDisplayControl.Enumerations.VCPSubFunction> vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(InputSelect) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetInputSelect(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(InputAutoSwitch) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetInputAutoSwitch(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(InputAutoSwitch) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetInputAutoSwitch(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(HotPlugDetection) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetHotPlugDetection(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(HotPlugDetection) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetHotPlugDetection(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the supported SplitScreen modes value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="splitScreenModes"></param>
        /// <returns></returns>
        bool GetSupportedSplitScreenModes(string serialNumber, out List<ExternalDisplayControl.Enumerations.VCPSubFunction> splitScreenModes);


        /// <summary>
        /// This method invokes the class library for getting the SplitScreen value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetCurrentSplitScreenMode(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the SplitScreen value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetSplitScreenMode(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(DeviceBridgeFileTransfer) value.
        /// </summary>
        bool GetDeviceBridgeFileTransfer(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(DeviceBridgeFileTransfer) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetDeviceBridgeFileTransfer(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(AmbientLightSensorStatus) value.
        /// </summary>
        bool GetAmbientLightSensorStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(AmbientLightSensorStatus) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetAmbientLightSensorStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(DynamicContrast) value.
        /// </summary>
        bool GetDynamicContrast(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(DynamicContrast) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetDynamicContrast(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(USBC Configuration) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetUSBCConfiguration(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(USBC Configuration) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool SetUSBCConfiguration(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Microphone noise cancellation) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetMicrophoneNoiseCancellation(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Microphone noise cancellation) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetMicrophoneNoiseCancellation(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);


        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(AI noise cancellation) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetAINoiseCancellation(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(AI noise cancellation) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetAINoiseCancellation(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(AI AudioPreset) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetAudioPresetStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(AI AudioPreset) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetAudioPresetStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for executing the VCP Feature(AudioReset).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool ExecuteAudioReset(string serialNumber);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Maximum speaker volume value) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="maximumVolumeValue"></param>
        /// <returns></returns>
        bool GetMaximumSpeakerVolumeValue(string serialNumber, out int maximumVolumeValue);

        /// <summary>
        /// Reads the monitor's speaker volume as a plain int, unlike most setting getters here,
        /// which yield a VCPSubFunction. The signature states no range.
        /// GetMaximumSpeakerVolumeValue reports a separate upper value that a caller can use to
        /// scale; for example, a level of 30 with a maximum of 60 is half. C# requires the out int
        /// to be assigned on every normal return, whatever the bool says.
        /// </summary>
        bool GetDisplaySpeakerVolume(string serialNumber, out int speakerVolume);
        /// <summary>
        /// Takes the volume as an int with no bounds stated in the signature, so any check against
        /// GetMaximumSpeakerVolumeValue happens before the call or inside the implementation.
        /// Muting is a separate pair of calls: SetSpeakerMute takes a VCPSubFunction and
        /// GetSpeakerMuteStatus yields a bool. Changing the level here and changing mute are
        /// therefore distinct requests.
        /// </summary>
        bool SetDisplaySpeakerVolume(string serialNumber, int value);
        /// <summary>
        /// Takes no serial number, so unlike GetDisplaySpeakerVolume just above it is not scoped to
        /// any monitor, although both yield an int through an out parameter.
        /// </summary>
        bool GetSystemVolume(out int speakerVolume);
        /// <summary>
        /// Returns void where its getter returns bool, so a failed change cannot be seen from the
        /// result. A caller that needs confirmation can only read the value back with
        /// GetSystemVolume afterwards.
        /// </summary>
        void SetSystemVolume(int volumeValue);


        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(SpeakerMuteEnable/Disable) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="speakerMuteStatus"></param>
        /// <returns></returns>
        bool GetSpeakerMuteStatus(string serialNumber, out bool speakerMuteStatus);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Speaker Mute) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetSpeakerMute(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for executing the VCP Feature(BrightnessContrastReset).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool ExecuteBrightnessContrastReset(string serialNumber);

        /// <summary>
        /// This method invokes the class library for executing the VCP Feature(ColorReset).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool ExecuteColorReset(string serialNumber);


        /// <summary>
        /// This method invokes the class library for executing the camera reset.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="cameraDeviceID"></param>
        /// <returns></returns>
        bool ExecuteCameraReset(string serialNumber, string cameraDeviceID);

        /// <summary>
        /// This method invokes the class library for executing the VCP Feature(FactoryReset).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="cameraDeviceID"></param>
        /// <returns></returns>
        bool ExecuteFactoryReset(string serialNumber, string cameraDeviceID = null);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(PowerConsumption) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="powerConsumptionValue"></param>
        /// <returns></returns>
        bool GetPowerConsumption(string serialNumber, out string powerConsumptionValue);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(FirmwareVersion) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="firmwareVersion"></param>
        /// <returns></returns>
        bool GetFirmwareVersion(string serialNumber, out string firmwareVersion);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(OrientationValue) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="orientation"></param>
        /// <returns></returns>
        bool GetOrientation(string serialNumber, out ExternalDisplayControl.Enumerations.DisplayOrientation orientation);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(OrientationValue) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="displayOrientation"></param>
        /// <returns></returns>
        bool SetOrientation(string serialNumber, ExternalDisplayControl.Enumerations.DisplayOrientation displayOrientation);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(SupportedResolutionFrequencyCollection) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="supportedResolutionFrequencyValues"></param>
        /// <returns></returns>
        bool GetSupportedResolutionFrequencyCollection(string serialNumber, out Dictionary<int, List<string>> supportedResolutionFrequencyValues);

        /// <summary>
        /// GetResolution
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="resolutionValue"></param>
        /// <returns></returns>
        bool GetResolution(string serialNumber, out string resolutionValue);

        /// <summary>
        /// GetFrequency
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="frequencyValue"></param>
        /// <returns></returns>
        bool GetFrequency(string serialNumber, out string frequencyValue);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(ResolutionAndFrequencyValue) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="resolution"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.ErrorCode SetResolutionAndFrequency(string serialNumber, string resolution, int frequency);

        /// <summary>
        /// This method invokes the class library for executing the VCP Feature(AutoPivot).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool ExecuteAutoPivot(string serialNumber, bool IsEnabled, int interval);

        /// <summary>
        /// This method invokes the class library for getting the supported VCP Feature(Power Mode) values.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetSupportedPowerModes(string serialNumber, out List<ExternalDisplayControl.Enumerations.VCPSubFunction> vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Power Mode) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetPowerMode(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Power Mode) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetPowerMode(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);


        /// <summary>
        /// This method invokes the class library for restoring the settings.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool RestoreSettings(string serialNumber);

        /// <summary>
        /// This method initializes the class library for Desktop Partition related features.
        /// </summary>
        void InitializeDesktopPartition();

        /// <summary>
        /// This method invokes the class library for setting the standard Desktop Partitions.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="partitionId"></param>
        bool SetStandardDesktopPartition(string serialNumber, int partitionId);

        /// <summary>
        /// This method invokes the class library for setting the standard Desktop Partitions.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="partitionId"></param>
        bool SetStandardDesktopPartitionCommon(string serialNumber, int partitionId);

        /// <summary>
        /// This method invokes the class library for getting the current desktop partition value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        List<ExternalDisplayControl.Interfaces.IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom, out ulong ID);

        /// <summary>
        /// This method invokes the class library for setting the custom desktop partition.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="partitions"></param>
        void SetCustomDesktopPartition(string serialNumber, List<ExternalDisplayControl.Interfaces.IPartition> partitions, double actualHeight, double actualWidth);

        /// <summary>
        /// This method invokes the class library for setting the custom desktop partition.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="ID"></param>
        void SetCustomDesktopPartition(string serialNumber, ulong ID);

        /// <summary>
        /// Takes no serial number, so one call covers the desktop partition feature as a whole
        /// rather than a single monitor. The single bool allows just two theme states.
        /// InitializeDesktopPartition likewise takes no serial number, while most of the other
        /// partition members take one.
        /// </summary>
        void UpdateDesktopPartitionTheme(bool IsLight);

        /// <summary>
        /// This method is to get the list of the supported partitions.
        /// </summary>
        /// <returns></returns>
        List<List<ExternalDisplayControl.Interfaces.IPartition>> GetSupportedStandardDesktopPartitions();


        /// <summary>
        /// To disable the desktop partition.
        /// </summary>
        /// <param name="serialNumber"></param>
        void DisablePartition(string serialNumber);

        /// <summary>
        /// This method invokes the class library for deleting the custom desktop partition.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="ID"></param>
        bool DeleteCustomPartition(string serialNumber, ulong ID);

        /// <summary>
        /// This method invokes the class library for getting the custom desktop partitions.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        List<ExternalDisplayControl.Interfaces.ICustomPartition> GetCustomDesktopPartitions(string serialNumber);

        /// <summary>
        /// This method invokes the class library for getting the Shiftkey.
        /// </summary>
        /// <returns></returns>
        bool IsShiftKeyEnabled();

        /// <summary>
        /// This method invokes the class library for setting the Shiftkey.
        /// </summary>
        /// <param name="onOffStatus"></param>
        void SetShiftKeyStatus(bool onOffStatus);

        /// <summary>
        /// The delegate type DragDropEventDelegate resolves from one of the imported namespaces. By
        /// signature, the members after it fit together. RemovePartitionWindows takes a window
        /// handle and returns a PartitionRectModel, with the window title and partition id as out
        /// values. CheckandGetMonitorSerialNo maps a screen point (x, y) to a serial number string.
        /// MoveAppToPartition takes an app name and a PartitionRectModel.
        /// GetDesktopWindowHandlesAndTitles returns void and has no out parameters, so anything it
        /// gathers stays inside the implementation for later calls.
        /// </summary>
        event DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// Removes partition of the current serialNumber and returns App rect and Window Title
        /// </summary> 
        ExternalDisplayControl.Model.DesktopPartition.PartitionRectModel RemovePartitionWindows(IntPtr hwnd, out StringBuilder windowtitle, out string partitionUniqueId);

        /// <summary>
        /// Check for collsion with other monitors and return serialnumber of the partition
        /// </summary> 
        string CheckandGetMonitorSerialNo(int x, int y);

        /// <summary>
        /// Gets all the desktop window handles and titles
        /// </summary> 
        void GetDesktopWindowHandlesAndTitles();

        /// <summary>
        /// Moves the App to the required partition
        /// </summary> 
        bool MoveAppToPartition(string appName, ExternalDisplayControl.Model.DesktopPartition.PartitionRectModel rect);

        /// <summary>
        /// Answers per serial number with a plain bool and no out value. A false result therefore
        /// cannot be told apart from a query that did not complete by looking at the result alone.
        /// The same holds for the other Is members, such as IsKVMPresent and IsSpeakerPresent.
        /// </summary>
        bool IsDBSupported(string serialNumber);
        /// <summary>
        /// Returns void, so it reports nothing about success. It is the only firmware-update member
        /// shown that takes a serial number, because CheckFirmwareUpdateAvailable and
        /// DownloadAndFlash take no arguments. Any per-monitor choice those two make therefore
        /// cannot come from their arguments and has to come from state the implementation holds.
        /// </summary>
        void InitializeFWUpdateService(string serialNumber);

        /// <summary>
        /// Returns a Task, so the result arrives only when the task completes and must be awaited
        /// or otherwise waited on. The result is a FirmwareUpdateError value rather than a bool, so
        /// whether an update is available is encoded in that type. As a general Task rule, blocking
        /// on .Result from a thread with a synchronization context can deadlock if the
        /// implementation resumes on that context.
        /// </summary>
        Task<ExternalDisplayControl.Model.FirmwareUpdate.FirmwareUpdateError> CheckFirmwareUpdateAvailable();

        /// <summary>
        /// Unlike the Task-based check before it, this returns FirmwareFlashStatus directly, so the
        /// calling thread stays inside the call for as long as the implementation works. Called
        /// from a UI thread, it holds that thread. This FirmwareFlashStatus is the
        /// ExternalDisplayControl.Model.FirmwareUpdate type, distinct from the Common.Enums
        /// FirmwareFlashStatus returned by IFTPDownloadHandler.DownloadApplication. Values of one
        /// cannot be assigned to the other without conversion.
        /// </summary>
        ExternalDisplayControl.Model.FirmwareUpdate.FirmwareFlashStatus DownloadAndFlash();

        /// <summary>
        /// Takes no arguments and returns nothing, so it is not scoped to a monitor and cannot
        /// report failure. The interface does not extend IDisposable, so a using block will not
        /// call it. Whoever owns the service instance has to call it explicitly for it to run.
        /// </summary>
        void DeInitialize();

        /// <summary>
        /// The list chooses which VCPMasterFunction settings to save for that monitor, so an empty
        /// list names none. The result is a single bool for the whole list and cannot say which
        /// function failed. RestoreSettings takes only a serial number, and StartOSDAutoSync takes
        /// the same serial-and-list shape, so a list built once fits both calls.
        /// </summary>
        bool SaveSettings(string serialNumber, List<ExternalDisplayControl.Enumerations.VCPMasterFunction> vCPMasterFunctions);
        /// <summary>
        /// Takes no serial number, so it is not per monitor, and returns void, so nothing signals
        /// whether any settings were cleared.
        /// </summary>
        void ClearSettingsOnUnInstalling();

        /// <summary>
        /// This method returns the light sensor support status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsLightSensorPresent(string serialNumber);

        /// <summary>
        /// This method returns the back light hours of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool GetBackLightHours(string serialNumber, out int value);

        /// <summary>
        /// This method returns the VCP feature support status of the connected monitor(Brightness,Contrast,Volume).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool CheckForVCPFeatureSupport<T>(string serialNumber, T feature) where T : Enum;
        /// <summary>
        /// This method returns the hardware DNN support status in Microphone noie cancellation of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsMicrophoneDNNPresent(string serialNumber);

        /// <summary>
        /// This method returns the auto sleep mode status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetAutoSleepModeStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method enables/disables the auto sleep mode of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetAutoSleepModeStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method returns the OSD language of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetOSDLanguage(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the OSD language of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetOSDLanguage(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method returns the KVM control status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetKVMControlStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the KVM control status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetKVMControlStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method returns whether KVM control supported or not for the given serial number
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsKVMPresent(string serialNumber);

        /// <summary>
        /// This method returns the VCP feature support status of the connected monitor(AINoise).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsAINoiseCancellationPresent(string serialNumber);

        /// <summary>
        /// This method returns the VCP feature support status of the connected monitor(Speaker).
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsSpeakerPresent(string serialNumber);

        /// <summary>
        /// This method returns the response time of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetResponseTime(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the response time of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetResponseTime(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method returns the supported OSD message of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunctions"></param>
        /// <returns></returns>
        bool GetSupportedOSDMessages(string serialNumber, out List<ExternalDisplayControl.Enumerations.VCPMasterFunction> vcpMasterFunctions);

        /// <summary>
        /// This method returns the OSD message status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetOSDMessageStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpMasterFunction, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the OSD message status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetOSDMessageStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpMasterFunction, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method returns the persistent USBC input state of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetPersistentUSBCInputState(string serialNumber, out ExternalDisplayControl.Enumerations.OnOffStatus status);

        /// <summary>
        /// This method sets the persistent USBC input state of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetPersistentUSBCInputState(string serialNumber, ExternalDisplayControl.Enumerations.OnOffStatus status);

        //Camera

        /// <summary>
        /// This method returns the MAC address for the given serial number
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="macAddress"></param>
        /// <returns></returns>
        bool GetMACAddress(string serialNumber, out string macAddress);

        /// <summary>
        /// This method returns the data of the camera supported by our bridge code
        /// </summary> 
        List<ExternalDisplayControl.Model.Camera.CameraDetails> GetSupportedCamerasVidPid();

        /// <summary>
        /// This method gets the disconnected firmware update status of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        bool GetDisconnectedFirmwareUpdateStatus(string serialNumber, out int status);


        /// <summary>
        /// This method gets the supported calibration presets.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="presetResult"></param>
        bool GetColorPresets(string serialNumber, out Dictionary<int, string> presetResult);

        /// <summary>
        /// This method gets the calibration report of the given preset.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="preset"></param>
        /// <param name="report"></param>
        bool GetCalibrationReport(string serialNumber, ExternalDisplayControl.Enumerations.Presets preset, out string report);

        /// <summary>
        /// This method updates the disconnected firmware of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="t_detect"></param>
        /// <param name="t_start"></param>
        /// <returns></returns>
        bool UpdateDisconnectedFirmware(string serialNumber, int t_detect, int t_start);

        /// <summary>
        /// This method Get Web Cam Status
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="webCamStatus"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetWebCamStatus(string serialNumber, out ExternalDisplayControl.Enumerations.WebCamStatus webCamStatus);

        /// <summary>
        /// This method Set Web Cam Status
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetWebCamStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Starts the automatic OSD synchronization.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vCPMasterFunctions">The v CP master functions.</param>
        void StartOSDAutoSync(string serialNumber, List<ExternalDisplayControl.Enumerations.VCPMasterFunction> vCPMasterFunctions);

        /// <summary>
        /// Stops the automatic OSD synchronization.
        /// </summary>
        void StopOSDAutoSync();

        /// <summary>
        /// Supported VCP Sub Function
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetSupportedVCPSubFunction(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpMasterFunction, out List<ExternalDisplayControl.Enumerations.VCPSubFunction> vcpSubFunction);

        /// <summary>
        /// Enable Scheduler
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="schedulerAction"></param>
        /// <param name="scheduleTime"></param>
        /// <param name="occurrence"></param>
        /// <param name="endDateTime"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        bool EnableScheduler(string serialNumber, ExternalDisplayControl.Enumerations.SchedulerAction schedulerAction, string scheduleTime, ExternalDisplayControl.Enumerations.SchedulerOccurrence occurrence, DateTime? endDateTime = null, List<ExternalDisplayControl.Enumerations.VCPSubFunction> days = null);

        /// <summary>
        /// Disable Scheduler
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool DisableScheduler(string serialNumber);

        /// <summary>
        /// Get Scheduler Details
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool GetSchedulerDetails(string serialNumber, ref ArrayList data);

        /// <summary>
        /// This method Get Continuous VCP Feature Value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="masterFunction"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool GetContinuousVCPFeatureValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction masterFunction, out int value);

        /// <summary>
        /// This method Set Continuous VCP Feature Value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="masterFunction"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetContinuousVCPFeatureValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction masterFunction, int value);

        /// <summary>
        /// This method Get NonContinuous VCP Feature Value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="masterFunction"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetNonContinuousVCPFeatureValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction masterFunction, out ExternalDisplayControl.Enumerations.VCPSubFunction value);

        /// <summary>
        /// This method Set NonContinuous VCP Feature Value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="masterFunction"></param>
        /// <param name="subFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetNonContinuousVCPFeatureValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction masterFunction, ExternalDisplayControl.Enumerations.VCPSubFunction subFunction);
        /// <summary>
        /// This method GetSupportedColorPresetValues
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunctions"></param>
        /// <returns></returns>
        bool GetSupportedColorPresetValues(string serialNumber, out List<ExternalDisplayControl.Enumerations.VCPSubFunction> vCPSubFunctions);

        /// <summary>
        /// This method GetColorPresetValue
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetColorPresetValue(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method SetColorPresetValue
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetColorPresetValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method IsCalibrationSupported
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="isHDR"></param>
        /// <returns></returns>
        bool IsCalibrationSupported(string serialNumber, bool isHDR = false);

        /// <summary>
        /// This method IsHDREnabled
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsHDREnabled(string serialNumber);
        
        /// <summary>
        /// This method CheckWindowsServiceConnection
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool CheckWindowsServiceConnection(string serialNumber);

        /// <summary>        
        /// This method GetMarkers        
        /// <param name="serialNumber"></param>        
        /// <param name="markerStatus"></param>        
        /// <returns></returns>        
        ExternalDisplayControl.Enumerations.VCPErrorCode GetMarkers(string serialNumber, out ExternalDisplayControl.Enumerations.OnOffStatus markerStatus);

        /// <summary>
        /// This method GetMarkerSettings
        /// <param name="serialNumber"></param>
        /// <param name="markerSettings"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetMarkerSettings(string serialNumber, out List<ExternalDisplayControl.Enumerations.VCPSubFunction> markerSettings);

        /// <summary>
        /// This method SetMarkers
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetMarkers(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        ///This method SetEBUR95SafeArea
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetEBUR95SafeArea(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        ///This method SetEBUR95CaptionSafeArea
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetEBUR95CaptionSafeArea(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        ///This method SetCenterCrosshair
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetCenterCrosshair(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);
        /// <summary>
        ///This method SetThirds
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetThirds(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        ///This method SetColorStatus
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetColorStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        ///This method SetAspectRatio
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetAspectRatio(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        /// This method is used to Get VideoLevelControl Mode for NONHDR,HDR10,DV,HLG  Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetVideoLevelControl(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method is used to Set VideoLevelControl Mode for NONHDR,HDR10,DV,HLG Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetVideoLevelControl(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method is used to Get Active Conferencing Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetConferencingMode(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method is used to Set Conferencing Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetConferencingMode(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method is used to Get Microphone Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetMicrophoneMode(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method is used to Set Microphone Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetMicrophoneMode(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method is used to Set DTSVirtualizer, Enable or Disable the virtualizer based on the value sent from UI.
        /// </summary>
        /// <param name="serialNumber">Monitor Serial Number.</param>
        /// <param name="vcpSubFunction">Virtualizer value.</param>
        /// <returns>VCP Error Code.</returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetDTSVirtual(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>        
        /// This method gets Color BlindFilter Platform Status        
        /// <param name="serialNumber"></param>        
        /// <param name="platformStatus"></param>        
        bool GetColorBlindFilterPlatformStatus(string serialNumber, out ExternalDisplayControl.Enumerations.ColorFilterPlatformStatus platformStatus);

        /// <summary>        
        /// This method gets Color BlindFilter  Status        
        /// <param name="serialNumber"></param>        
        /// <param name="isFilterEnabled"></param>        
        bool GetColorBlindFilterStatus(string serialNumber, out bool isFilterEnabled);

        /// <summary>        
        /// This method sets Color BlindFilter Status.        
        /// <param name="serialNumber"></param>        
        /// <param name="isFilterEnabled"></param>        
        bool SetColorBlindFilterStatus(string serialNumber, bool isFilterEnabled);

        /// <summary>        
        /// This method gets Color BlindFilter Type        
        /// <param name="serialNumber"></param>        
        /// <param name="filterType"></param>        
        bool GetColorBlindFilterType(string serialNumber, out ExternalDisplayControl.Enumerations.ColorFilterType filterType);

        /// <summary>        
        /// This method sets Color BlindFilter Type.       
        /// <param name="serialNumber"></param>        
        /// <param name="filterType"></param>        
        bool SetColorBlindFilterType(string serialNumber, ExternalDisplayControl.Enumerations.ColorFilterType filterType);

        /// <summary>        
        /// This method gets Color BlindFilter Strength        
        /// <param name="serialNumber"></param>        
        /// <param name="filterStrength"></param>        
        bool GetColorBlindFilterStrength(string serialNumber, out int filterStrength);

        /// <summary>        
        /// This method sets Color BlindFilter Strength        
        /// <param name="serialNumber"></param>        
        /// <param name="filterStrength"></param>        
        bool SetColorBlindFilterStrength(string serialNumber, int filterStrength);

        /// <summary>
        /// This method returns the Presence Detection of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetPresenceDetection(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets Presence Detection on the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetPresenceDetection(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method gets the current audiomenu status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetAudioMenuStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the current audiomenu status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetAudioMenuStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method gets the current Pixel Refresh status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubfunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetPixelRefreshRunningStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubfunction);

        /// <summary>
        /// This method is used to switch on Pixel refresh status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode IsPixelRefreshRunning(string serialNumber, bool status);

        /// <summary>
        /// This method starts the current Pixel Refresh.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode StartPixelRefresh(string serialNumber);

        /// <summary>
        /// This method gets the current TTS status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetTTSStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the current TTS status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetTTSStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method toggles the current TTS status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode ToggleTTSStatus(string serialNumber);

        /// <summary>
        /// This method gets the TTS Volume Level status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetTTSVolumeLevelStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        /// This method sets the TTS Volume Level status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vCPSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetTTSVolumeLevelStatus(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vCPSubFunction);

        /// <summary>
        /// This method gets the current TTS Adapter status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetTTSAdapterStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);


        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Theft Deterrence) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetTheftDeterrence(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Theft Deterrence) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetTheftDeterrence(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Theft Mode) value.
        /// </summary>
        bool GetTheftMode(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Both values go in one call, so a caller that changes one must supply the other as well.
        /// The interface has no member that reads them back for that purpose. GetTheftMode and
        /// GetTheftTimeOut cover only the mode and the timeout.
        /// </summary>
        bool SetTheftLowPinAndHighPin(string serialNumber, int lowPin, int highPin);

        /// <summary>
        /// This method invokes the class library for getting the VCP Feature(Timeout) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool GetTheftTimeOut(string serialNumber, out int value);

        /// <summary>
        /// This method invokes the class library for setting the VCP Feature(Timeout) value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetTheftTimeOut(string serialNumber, int value);

        /// <summary>
        /// This method gets the RGB Gain Control status value.
        /// </summary>
        bool GetRGBGainControlStatus(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);
        /// <summary>
        /// This method gets the RGB GainValue.
        /// </summary>
        bool GetRGBGainValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpSubFunction, out int value, out int maxVal);

        /// <summary>
        /// This method sets the RGB GainValue.
        /// </summary>
        bool SetRGBGainValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpSubFunction, int value);

        /// <summary>
        /// This method returns the PreferredResolution of the connected monitor.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="prefferedResolution"></param>
        /// <returns></returns>
        bool GetPrefferedResolution(string serialNumber, out string prefferedResolution);

        /// <summary>
        /// This method gets the Current DisplayPort Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetCurrentDisplayPortMode(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the Current DisplayPort Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetDisplayPortMode(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);
               

        /// <summary>
        /// This method gets the PIP Position Status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetPIPPosition(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the PIP Position.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetPIPPosition(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method gets the current HDR Settings status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetHDRSettings(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the HDR Settings.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetHDRSettings(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method gets the HDR Clipping Levelstatus.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetHDRClippingLevel(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the HDR Clipping Level.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetHDRClippingLevel(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method resets the RGB Down Stream values.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode RGBDownStreamResetMenuToUnityValues(string serialNumber);

        /// <summary>
        /// This method gets the RGB DownStream Values value.
        /// </summary>
        bool GetRGBDownStreamValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpSubFunction, out int value, out int maxVal);

        /// <summary>
        /// This method sets the RGB Down Stream Values.
        /// </summary>
        bool SetRGBDownStreamValue(string serialNumber, ExternalDisplayControl.Enumerations.VCPMasterFunction vcpSubFunction, int value);

        /// <summary>
        /// This method gets the Current macOS ColorSync Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetmacOSColorSync(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the Current macOS ColorSync Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetmacOSColorSync(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Returns a VCPErrorCode, whereas GetHotPlugDetection above returns bool, so code handling
        /// both must branch on two result types. C# requires the out VCPSubFunction to be assigned
        /// on every normal return, including returns carrying an error code. Read it together with
        /// the code.
        /// </summary>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetHotPlugInitiateSetting(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Pairs with the getter above and returns the same VCPErrorCode type. A caller can set a
        /// value and then read it back to compare, using one kind of check for both calls.
        /// </summary>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetHotPlugInitiateSetting(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method gets the Current Blue Channel Blocking Settings Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode GetCurrentBlueChannelSetting(string serialNumber, out ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method sets the Current Blue Channel Blocking Settings Mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        ExternalDisplayControl.Enumerations.VCPErrorCode SetCurrentBlueChannelSetting(string serialNumber, ExternalDisplayControl.Enumerations.VCPSubFunction vcpSubFunction);

        /// <summary>
        /// This method shows the Monitor Name
        /// </summary>
        /// <param name="serialNumber"></param>
        void ShowMonitor(string serialNumber);
    }
}
