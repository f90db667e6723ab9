/*
 * Gives the rest of the bridge control of attached displays by wrapping one DisplayControls
 * instance, which the constructor builds and initializes and every later call shares. Almost all
 * public members pass their arguments straight to that instance, to one of its handler objects, or
 * to MonitorHelper.Instance, and return the library's result unchanged. InitializeDisplay and the
 * color-blind filter methods instead return a fixed true. Four library events are re-raised
 * through this class's own events, so subscribers depend only on the bridge's delegate types. Most
 * calls name the target display by serial number, but the firmware check and flash, OSD auto-sync
 * stop, system volume and several partition calls take none.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Utilities;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Model.Calibration;
using IXVEVO.ExternalDisplayControl.Model.Camera;
using IXVEVO.ExternalDisplayControl.Model.DesktopPartition;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using IXVEVO.ExternalDisplayControl.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ICameraHandler = IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera.ICameraHandler;
using IDownloadAndInstall = IXVEVO.ExternalDisplayControl.Interfaces.IDownloadAndInstall;
using IFTPDownloadHandler = IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload.IFTPDownloadHandler;
using IInstallerHandler = IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer.IInstallerHandler;

namespace IXVEVO.DisplayCenter.SDKBridge.Services
{
	/// <summary>
	/// Implements IDisplayService as a thin adapter with no display state of its own, so anything
	/// cached about a monitor lives inside displayControls or MonitorHelper. Getters report their
	/// outcome as bool or VCPErrorCode (ErrorCode for SetResolutionAndFrequency) and deliver the
	/// reading through an out parameter. The returned status is what tells a caller whether that
	/// value came from the display.
	/// </summary>
	internal class DisplayService : IDisplayService
	{
		/// <summary>
		/// Assigned once in the constructor and never replaced, so the handler properties and
		/// events below all go through the same DisplayControls instance for the service's
		/// lifetime.
		/// </summary>
		private DisplayControls displayControls { get; set; }

		/// <summary>
		/// Raised with the ChangeEventType that the window handler reports through
		/// DisplayModeChangedWithChangeType. The forwarding handler is attached at the end of the
		/// constructor, so nothing reaches this event before construction completes.
		/// </summary>
		public event Utilities.EventHandlers.DisplayModeChangedHandlerService DisplayModeChanged;

		/// <summary>
		/// Re-raises the window handler's DeviceChanged with the same device type and connection
		/// status, unchanged.
		/// </summary>
		public event Utilities.EventHandlers.DeviceChangedHandlerService DeviceChanged;

		/// <summary>
		/// Fed by displayControls.OSDAutoSync, the same member that StartOSDAutoSync and
		/// StopOSDAutoSync call into.
		/// </summary>
		public event Utilities.EventHandlers.OSDValueChangedHandlerService OSDValueChanged;

		/// <summary>
		/// Returns the library's own camera handler rather than a wrapper, so calls made through it
		/// go directly to the library object and not through this class.
		/// </summary>
		public ICameraHandler CameraHandler
		{
			get { return displayControls.CameraHandler; }
		}

		/// <summary>
		/// Read from displayControls.Calibration, the member that IsCalibrationSupported,
		/// IsHDREnabled and CheckWindowsServiceConnection also call into.
		/// </summary>
		public CalibrationHandler CalibrationHandler
		{
			get { return displayControls.Calibration; }
		}

		public IFTPDownloadHandler FTPDownloadHandler
		{
			get { return displayControls.FTPDownloadHandler; }
		}

		public IInstallerHandler InstallerHandler
		{
			get { return displayControls.InstallerHandler; }
		}

		/// <summary>
		/// Like the download and installer handlers above, this is exposed as the library's
		/// interface type, so callers drive download and install steps on it directly.
		/// </summary>
		public IDownloadAndInstall DownloadAndInstallHandler
		{
			get { return displayControls.DownloadAndInstall; }
		}

		/// <summary>
		/// Builds the library object, initializes it and its desktop-partition settings, then
		/// attaches the forwarding handlers. extensionLogger may be null and is handed to
		/// DisplayControls as is. If any of these steps throws, the exception leaves the
		/// constructor and no service instance is produced.
		/// </summary>
		public DisplayService(ILogger extensionLogger = null)
		{
			displayControls = new DisplayControls(extensionLogger);
			// Runs before the partition settings and before any handler is attached, so any event
			// the library raises during this call has no forwarding handler yet.
			displayControls.Initialize("");
			displayControls.InitializeDesktopPartitionSettings();
			// Handlers are attached last. If this class's events have no subscribers, the
			// forwarders still run, but the null-conditional invoke drops the notification.
			displayControls.WindowHandler.DisplayModeChangedWithChangeType += DisplayControl_DisplayModeChanged;
			displayControls.WindowHandler.DeviceChanged += DisplayControl_DeviceChanged;
			displayControls.OSDAutoSync.OSDValueChanged += OSDAutoSync_OSDValueChanged;
			// OnWindowDropped lives on displayControls itself, not on WindowHandler like the two
			// window events above.
			displayControls.OnWindowDropped += DisplayControls_OnWindowDropped;
		}

		/// <summary>
		/// Reports a dropped window with its X and Y values using the bridge's DragDropEventArgs,
		/// so subscribers never see the library's interop type.
		/// </summary>
		public event Utilities.EventHandlers.DragDropEventDelegate OnWindowDropped;

		/// <summary>
		/// Passes the library's list reference through as is, so subscribers receive the same list
		/// instance the library raised.
		/// </summary>
		private void OSDAutoSync_OSDValueChanged(List<VCPMasterFunction> functions)
		{
			OSDValueChanged?.Invoke(functions);
		}

		private void DisplayControl_DeviceChanged(DeviceType deviceType, ConnectionStatus connectionStatus)
		{
			DeviceChanged?.Invoke(deviceType, connectionStatus);
		}

		private void DisplayControl_DisplayModeChanged(ChangeEventType changeEventType)
		{
			DisplayModeChanged?.Invoke(changeEventType);
		}

		/// <summary>
		/// Copies only HWND, X and Y into a new bridge DragDropEventArgs for each drop.
		/// </summary>
		private void DisplayControls_OnWindowDropped(ExternalDisplayControl.Interops.DragDropEventArgs e)
		{
			OnWindowDropped?.Invoke(new Utilities.DragDropEventArgs(e.HWND, e.X, e.Y));
		}

		/// <summary>
		/// Brightness, contrast and sharpness use plain int out values filled by the library. No
		/// range check happens in this class, so SetBrightness and the other int setters pass any
		/// int straight on.
		/// </summary>
		public bool GetBrightness(string serialNumber, out int brightness)
		{
			return displayControls.GetBrightness(serialNumber, out brightness);
		}

		public bool GetContrast(string serialNumber, out int value)
		{
			return displayControls.GetContrast(serialNumber, out value);
		}

		public List<MonitorInfo> GetDisplays()
		{
			return displayControls.GetAllDisplays();
		}

		public bool GetSharpness(string serialNumber, out int value)
		{
			return displayControls.GetSharpness(serialNumber, out value);
		}

		/// <summary>
		/// Loads VCP-based details for the display and then returns true whatever that call did. A
		/// false result therefore never comes from here; trouble shows up only if
		/// FillVCPBasedDetails throws.
		/// </summary>
		public bool InitializeDisplay(string serialNumber)
		{
			displayControls.FillVCPBasedDetails(serialNumber);
			return true;
		}

		public bool SetBrightness(string serialNumber, int brightness)
		{
			return displayControls.SetBrightness(serialNumber, brightness);
		}

		public bool SetContrast(string serialNumber, int value)
		{
			return displayControls.SetContrast(serialNumber, value);
		}

		public bool SetSharpness(string serialNumber, int value)
		{
			return displayControls.SetSharpness(serialNumber, value);
		}

		public bool GetBackLightHours(string serialNumber, out int value)
		{
			return displayControls.GetBackLightHours(serialNumber, out value);
		}

		public List<VCPMasterFeature> GetSupportedFeatures(string serialNumber)
		{
			return displayControls.GetSupportedFeatures(serialNumber);
		}

		public bool IsFeatureSupported(string serialNumber, VCPMasterFunction masterFunction)
		{
			return displayControls.IsFeatureSupported(serialNumber, masterFunction);
		}

		/// <summary>
		/// Getters that return a VCPSubFunction set the out value to its default first; the
		/// library's out parameter then sets the value the caller receives.
		/// </summary>
		public bool GetBlackStretch(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetBlackStretch(serialNumber, out vcpSubFunction);
		}

		public bool SetBlackStretch(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetBlackStretch(serialNumber, vcpSubFunction);
		}

		public bool GetInputSelect(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetInputSelect(serialNumber, out vcpSubFunction);
		}

		/// <summary>
		/// The supported list arrives through the library's own out parameter, so what the caller
		/// holds on failure is whatever the library assigned.
		/// </summary>
		public bool GetSupportedInputSourceValues(string serialNumber, out List<VCPSubFunction> vcpSubFunction)
		{
			return displayControls.GetSupportedInputSourceValues(serialNumber, out vcpSubFunction);
		}

		public bool SetInputSelect(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetInputSelect(serialNumber, vcpSubFunction);
		}

		public bool GetInputAutoSwitch(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetInputAutoSwitch(serialNumber, out vcpSubFunction);
		}

		public bool SetInputAutoSwitch(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetInputAutoSwitch(serialNumber, vcpSubFunction);
		}

		public bool GetHotPlugDetection(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetHotPlugDetection(serialNumber, out vcpSubFunction);
		}

		public bool SetHotPlugDetection(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetHotPlugDetection(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Supported modes and the current mode are separate calls. SetSplitScreenMode passes any
		/// VCPSubFunction on, and this class does not check it against
		/// GetSupportedSplitScreenModes.
		/// </summary>
		public bool GetSupportedSplitScreenModes(string serialNumber, out List<VCPSubFunction> splitScreenModes)
		{
			return displayControls.GetSupportedSplitScreenModes(serialNumber, out splitScreenModes);
		}

		public bool GetCurrentSplitScreenMode(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetCurrentSplitScreenMode(serialNumber, out vcpSubFunction);
		}

		public bool SetSplitScreenMode(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetSplitScreenMode(serialNumber, vcpSubFunction);
		}

		public bool GetDeviceBridgeFileTransfer(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetDeviceBridgeFileTransfer(serialNumber, out vcpSubFunction);
		}

		public bool SetDeviceBridgeFileTransfer(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetDeviceBridgeFileTransfer(serialNumber, vcpSubFunction);
		}

		public bool GetAmbientLightSensorStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetAmbientLightSensorStatus(serialNumber, out vcpSubFunction);
		}

		public bool SetAmbientLightSensorStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetAmbientLightSensorStatus(serialNumber, vcpSubFunction);
		}

		public bool GetDynamicContrast(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetDynamicContrast(serialNumber, out vcpSubFunction);
		}

		public bool SetDynamicContrast(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetDynamicContrast(serialNumber, vcpSubFunction);
		}

		public bool GetUSBCConfiguration(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetUSBCConfiguration(serialNumber, out vcpSubFunction);
		}

		public bool SetUSBCConfiguration(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetUSBCConfiguration(serialNumber, vcpSubFunction);
		}

		public bool SetMicrophoneNoiseCancellation(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetMicrophoneNoiseCancellation(serialNumber, vcpSubFunction);
		}

		public bool GetMicrophoneNoiseCancellation(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetMicrophoneNoiseCancellation(serialNumber, out vcpSubFunction);
		}

		public bool GetAINoiseCancellation(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetAINoiseCancellation(serialNumber, out vcpSubFunction);
		}

		public bool SetAINoiseCancellation(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetAINoiseCancellation(serialNumber, vcpSubFunction);
		}

		public bool GetAudioPresetStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetAudioPresetStatus(serialNumber, out vcpSubFunction);
		}

		public bool SetAudioPresetStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetAudioPresetStatus(serialNumber, vcpSubFunction);
		}

		public bool ExecuteAudioReset(string serialNumber)
		{
			return displayControls.ExecuteAudioReset(serialNumber);
		}

		/// <summary>
		/// The maximum comes from the library for this display. This class does not clamp the value
		/// handed to SetDisplaySpeakerVolume against it.
		/// </summary>
		public bool GetMaximumSpeakerVolumeValue(string serialNumber, out int maximumVolumeValue)
		{
			return displayControls.GetMaximumSpeakerVolumeValue(serialNumber, out maximumVolumeValue);
		}

		public bool GetDisplaySpeakerVolume(string serialNumber, out int speakerVolume)
		{
			return displayControls.GetDisplaySpeakerVolume(serialNumber, out speakerVolume);
		}

		public bool SetDisplaySpeakerVolume(string serialNumber, int value)
		{
			return displayControls.SetDisplaySpeakerVolume(serialNumber, value);
		}

		/// <summary>
		/// System volume takes no serial number, so it is not tied to one display. SetSystemVolume
		/// returns void, so a failed set is not reported through a return value.
		/// </summary>
		public bool GetSystemVolume(out int speakerVolume)
		{
			return displayControls.GetSystemVolume(out speakerVolume);
		}

		public void SetSystemVolume(int volumeValue)
		{
			displayControls.SetSystemVolume(volumeValue);
		}

		/// <summary>
		/// Mute status is read as a bool but set with a VCPSubFunction, so callers must map between
		/// the two types themselves.
		/// </summary>
		public bool GetSpeakerMuteStatus(string serialNumber, out bool speakerMuteStatus)
		{
			return displayControls.GetSpeakerMuteStatus(serialNumber, out speakerMuteStatus);
		}

		public bool SetSpeakerMute(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetSpeakerMute(serialNumber, vcpSubFunction);
		}

		public bool ExecuteBrightnessContrastReset(string serialNumber)
		{
			return displayControls.ExecuteBrightnessContrastReset(serialNumber);
		}

		public bool ExecuteColorReset(string serialNumber)
		{
			return displayControls.ExecuteColorReset(serialNumber);
		}

		public bool ExecuteCameraReset(string serialNumber, string cameraDeviceID)
		{
			return displayControls.ExecuteCameraReset(serialNumber, cameraDeviceID);
		}

		/// <summary>
		/// cameraDeviceID defaults to null and is passed on as is, so a caller can reset without
		/// naming a camera. ExecuteCameraReset above gives that parameter no default.
		/// </summary>
		public bool ExecuteFactoryReset(string serialNumber, string cameraDeviceID = null)
		{
			return displayControls.ExecuteFactoryReset(serialNumber, cameraDeviceID);
		}

		/// <summary>
		/// Power consumption and firmware version come back as strings exactly as the library
		/// produces them; nothing is parsed here.
		/// </summary>
		public bool GetPowerConsumption(string serialNumber, out string powerConsumptionValue)
		{
			return displayControls.GetPowerConsumption(serialNumber, out powerConsumptionValue);
		}

		public bool GetFirmwareVersion(string serialNumber, out string firmwareVersion)
		{
			return displayControls.GetFirmwareVersion(serialNumber, out firmwareVersion);
		}

		/// <summary>
		/// Orientation uses the same default-then-out step, with DisplayOrientation in place of
		/// VCPSubFunction.
		/// </summary>
		public bool GetOrientation(string serialNumber, out DisplayOrientation orientation)
		{
			orientation = default(DisplayOrientation);
			return displayControls.GetOrientation(serialNumber, out orientation);
		}

		public bool SetOrientation(string serialNumber, DisplayOrientation displayOrientation)
		{
			return displayControls.SetOrientation(serialNumber, displayOrientation);
		}

		/// <summary>
		/// Maps int keys to lists of strings as built by the library. GetResolution and
		/// GetFrequency also return strings, while SetResolutionAndFrequency takes the frequency as
		/// an int.
		/// </summary>
		public bool GetSupportedResolutionFrequencyCollection(string serialNumber, out Dictionary<int, List<string>> supportedResolutionFrequencyValues)
		{
			return displayControls.GetSupportedResolutionFrequencyCollection(serialNumber, out supportedResolutionFrequencyValues);
		}

		public bool GetResolution(string serialNumber, out string resolutionValue)
		{
			return displayControls.GetResolution(serialNumber, out resolutionValue);
		}

		public bool GetFrequency(string serialNumber, out string frequencyValue)
		{
			return displayControls.GetFrequency(serialNumber, out frequencyValue);
		}

		/// <summary>
		/// The only method in this class that reports through ErrorCode rather than bool or
		/// VCPErrorCode, so callers compare its result against that enum.
		/// </summary>
		public ErrorCode SetResolutionAndFrequency(string serialNumber, string resolution, int frequency)
		{
			return displayControls.SetResolutionAndFrequency(serialNumber, resolution, frequency);
		}

		public bool ExecuteAutoPivot(string serialNumber, bool IsEnabled, int interval)
		{
			return displayControls.ExecuteAutoPivot(serialNumber, IsEnabled, interval);
		}

		public bool GetSupportedPowerModes(string serialNumber, out List<VCPSubFunction> vcpSubFunction)
		{
			return displayControls.GetSupportedPowerModes(serialNumber, out vcpSubFunction);
		}

		public bool GetPowerMode(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetPowerMode(serialNumber, out vcpSubFunction);
		}

		public bool SetPowerMode(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetPowerMode(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Takes only the serial number. SaveSettings further down is a separate library call that
		/// takes the list of VCPMasterFunction values.
		/// </summary>
		public bool RestoreSettings(string serialNumber)
		{
			return displayControls.RestoreSettings(serialNumber);
		}

		/// <summary>
		/// Takes no display and returns nothing. The partition settings it builds on were prepared
		/// in the constructor through InitializeDesktopPartitionSettings.
		/// </summary>
		public void InitializeDesktopPartition()
		{
			displayControls.InitializeDesktopPartition();
		}

		public bool SetStandardDesktopPartition(string serialNumber, int partitionId)
		{
			return displayControls.SetStandardDesktopPartition(serialNumber, partitionId);
		}

		/// <summary>
		/// Takes the same serial number and partitionId as SetStandardDesktopPartition; the two
		/// differ only in which library method they call.
		/// </summary>
		public bool SetStandardDesktopPartitionCommon(string serialNumber, int partitionId)
		{
			return displayControls.SetStandardDesktopPartitionCommon(serialNumber, partitionId);
		}

		/// <summary>
		/// Returns the partition list and also fills isCustom and ID. That ulong ID is the same
		/// type that SetCustomDesktopPartition(serialNumber, ID) and DeleteCustomPartition accept.
		/// </summary>
		public List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom, out ulong ID)
		{
			return displayControls.GetCurrentDesktopPartition(serialNumber, out isCustom, out ID);
		}

		/// <summary>
		/// This overload sends an explicit partition list with actualHeight and actualWidth; the
		/// other overload selects by ulong ID. Both return void, so neither reports success to the
		/// caller.
		/// </summary>
		public void SetCustomDesktopPartition(string serialNumber, List<IPartition> partitions, double actualHeight, double actualWidth)
		{
			displayControls.SetCustomDesktopPartition(serialNumber, partitions, actualHeight, actualWidth);
		}

		public void SetCustomDesktopPartition(string serialNumber, ulong ID)
		{
			displayControls.SetCustomDesktopPartition(serialNumber, ID);
		}

		public void UpdateDesktopPartitionTheme(bool IsLight)
		{
			displayControls.UpdateDesktopPartitionTheme(IsLight);
		}

		/// <summary>
		/// Each inner list is one standard layout made of IPartition entries.
		/// </summary>
		public List<List<IPartition>> GetSupportedStandardDesktopPartitions()
		{
			return displayControls.GetSupportedStandardDesktopPartitions();
		}

		public void DisablePartition(string serialNumber)
		{
			displayControls.DisablePartition(serialNumber);
		}

		public bool DeleteCustomPartition(string serialNumber, ulong ID)
		{
			return displayControls.DeleteCustomPartition(serialNumber, ID);
		}

		public List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber)
		{
			return displayControls.GetCustomDesktopPartitions(serialNumber);
		}

		/// <summary>
		/// Given a window handle, fills a StringBuilder with the title and a string with the
		/// partition unique id through out parameters. It returns the PartitionRectModel the
		/// library reports.
		/// </summary>
		public PartitionRectModel RemovePartitionWindows(IntPtr hwnd, out System.Text.StringBuilder windowtitle, out string partitionUniqueId)
		{
			return displayControls.RemovePartitionWindows(hwnd, out windowtitle, out partitionUniqueId);
		}

		/// <summary>
		/// Takes x and y coordinates and returns the serial number string the library resolves for
		/// them.
		/// </summary>
		public string CheckandGetMonitorSerialNo(int x, int y)
		{
			return displayControls.CheckandGetMonitorSerialNo(x, y);
		}

		/// <summary>
		/// Shift-key status is a single flag on displayControls and is not tied to any display.
		/// </summary>
		public bool IsShiftKeyEnabled()
		{
			return displayControls.IsShiftKeyEnabled();
		}

		public void SetShiftKeyStatus(bool onOffStatus)
		{
			displayControls.SetShiftKeyStatus(onOffStatus);
		}

		public void GetDesktopWindowHandlesAndTitles()
		{
			displayControls.GetDesktopWindowHandlesAndTitles();
		}

		/// <summary>
		/// Identifies the application by name rather than by window handle and returns the
		/// library's bool for moving it into the given PartitionRectModel.
		/// </summary>
		public bool MoveAppToPartition(string appName, PartitionRectModel rect)
		{
			return displayControls.MoveAppToPartition(appName, rect);
		}

		public bool IsDBSupported(string serialNumber)
		{
			return displayControls.IsDBSupported(serialNumber);
		}

		/// <summary>
		/// This is the only firmware-update call here that names a display.
		/// CheckFirmwareUpdateAvailable and DownloadAndFlash take no serial number, so the display
		/// they act on is whatever displayControls currently holds.
		/// </summary>
		public void InitializeFWUpdateService(string serialNumber)
		{
			displayControls.InitializeFWUpdateService(serialNumber);
		}

		/// <summary>
		/// Returns the library's Task without awaiting it. Faults stored in that task appear where
		/// the caller awaits it.
		/// </summary>
		public Task<FirmwareUpdateError> CheckFirmwareUpdateAvailable()
		{
			return displayControls.CheckFirmwareUpdateAvailableWithStatus();
		}

		/// <summary>
		/// Synchronous, unlike the availability check: the call does not return until the library
		/// hands back a FirmwareFlashStatus.
		/// </summary>
		public FirmwareFlashStatus DownloadAndFlash()
		{
			return displayControls.DownloadAndFlash();
		}

		/// <summary>
		/// Tears down the library object. displayControls is not replaced afterwards, and the
		/// handlers attached in the constructor are not detached here.
		/// </summary>
		public void DeInitialize()
		{
			displayControls.DeInitialize();
		}

		public bool SaveSettings(string serialNumber, List<VCPMasterFunction> vCPMasterFunctions)
		{
			return displayControls.SaveSettings(serialNumber, vCPMasterFunctions);
		}

		public void ClearSettingsOnUnInstalling()
		{
			displayControls.ClearSettingsOnUnInstalling();
		}

		public bool IsLightSensorPresent(string serialNumber)
		{
			return displayControls.IsLightSensorPresent(serialNumber);
		}

		/// <summary>
		/// Generic over any enum type T. The where T : Enum constraint needs C# 7.3 or later, and T
		/// is passed explicitly to the library's generic method.
		/// </summary>
		public bool CheckForVCPFeatureSupport<T>(string serialNumber, T feature) where T : Enum
		{
			return displayControls.CheckForVCPFeatureSupport<T>(serialNumber, feature);
		}

		public bool IsMicrophoneDNNPresent(string serialNumber)
		{
			return displayControls.IsMicrophoneDNNPresent(serialNumber);
		}

		/// <summary>
		/// From here on, many settings report VCPErrorCode instead of bool, so failures carry a
		/// code. Their out value still starts at its default before the out call.
		/// </summary>
		public VCPErrorCode GetAutoSleepModeStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetAutoSleepModeStatus(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetAutoSleepModeStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetAutoSleepModeStatus(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetOSDLanguage(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetOSDLanguage(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetOSDLanguage(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetOSDLanguage(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetKVMControlStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetKVMControlStatus(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetKVMControlStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetKVMControlStatus(serialNumber, vcpSubFunction);
		}

		public bool IsKVMPresent(string serialNumber)
		{
			return displayControls.IsKVMPresent(serialNumber);
		}

		public bool IsAINoiseCancellationPresent(string serialNumber)
		{
			return displayControls.IsAINoiseCancellationPresent(serialNumber);
		}

		public bool IsSpeakerPresent(string serialNumber)
		{
			return displayControls.IsSpeakerPresent(serialNumber);
		}

		public VCPErrorCode GetResponseTime(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetResponseTime(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetResponseTime(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetResponseTime(serialNumber, vcpSubFunction);
		}

		public bool GetSupportedOSDMessages(string serialNumber, out List<VCPMasterFunction> vcpMasterFunctions)
		{
			return displayControls.GetSupportedOSDMessages(serialNumber, out vcpMasterFunctions);
		}

		/// <summary>
		/// Takes the VCPMasterFunction as input and returns the sub-function as output.
		/// SetOSDMessageStatus takes both as inputs.
		/// </summary>
		public VCPErrorCode GetOSDMessageStatus(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetOSDMessageStatus(serialNumber, vcpMasterFunction, out vcpSubFunction);
		}

		public VCPErrorCode SetOSDMessageStatus(string serialNumber, VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetOSDMessageStatus(serialNumber, vcpMasterFunction, vcpSubFunction);
		}

		/// <summary>
		/// Uses OnOffStatus rather than VCPSubFunction for both the read and the write, so the same
		/// type passes through in each direction.
		/// </summary>
		public VCPErrorCode GetPersistentUSBCInputState(string serialNumber, out OnOffStatus status)
		{
			status = default(OnOffStatus);
			return displayControls.GetPersistentUSBCInputState(serialNumber, out status);
		}

		public VCPErrorCode SetPersistentUSBCInputState(string serialNumber, OnOffStatus status)
		{
			return displayControls.SetPersistentUSBCInputState(serialNumber, status);
		}

		public bool GetMACAddress(string serialNumber, out string macAddress)
		{
			return displayControls.GetMACAddress(serialNumber, out macAddress);
		}

		/// <summary>
		/// Returns the library's CameraDetails list without needing a serial number.
		/// </summary>
		public List<CameraDetails> GetSupportedCamerasVidPid()
		{
			return displayControls.GetSupportedCamerasVidPid();
		}

		public bool GetDisconnectedFirmwareUpdateStatus(string serialNumber, out int status)
		{
			return displayControls.GetDisconnectedFirmwareUpdateStatus(serialNumber, out status);
		}

		public bool GetColorPresets(string serialNumber, out Dictionary<int, string> presetResult)
		{
			return displayControls.GetColorPresets(serialNumber, out presetResult);
		}

		/// <summary>
		/// The out string is whatever the library's GetCalibrationReportJson builds for the given
		/// preset.
		/// </summary>
		public bool GetCalibrationReport(string serialNumber, Presets preset, out string report)
		{
			return displayControls.GetCalibrationReportJson(serialNumber, preset, out report);
		}

		/// <summary>
		/// t_detect and t_start are forwarded untouched; this class does not validate them.
		/// </summary>
		public bool UpdateDisconnectedFirmware(string serialNumber, int t_detect, int t_start)
		{
			return displayControls.UpdateDisconnectedFirmware(serialNumber, t_detect, t_start);
		}

		/// <summary>
		/// Reads into a WebCamStatus, but SetWebCamStatus takes a VCPSubFunction, so the read and
		/// write types differ.
		/// </summary>
		public VCPErrorCode GetWebCamStatus(string serialNumber, out WebCamStatus webCamStatus)
		{
			webCamStatus = default(WebCamStatus);
			return displayControls.GetWebCamStatus(serialNumber, out webCamStatus);
		}

		public VCPErrorCode SetWebCamStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetWebCamStatus(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Start and stop go to displayControls.OSDAutoSync, whose OSDValueChanged the constructor
		/// subscribed to. Changes reported there therefore surface through this class's
		/// OSDValueChanged.
		/// </summary>
		public void StartOSDAutoSync(string serialNumber, List<VCPMasterFunction> vCPMasterFunctions)
		{
			displayControls.OSDAutoSync.StartOSDAutoSync(serialNumber, vCPMasterFunctions);
		}

		/// <summary>
		/// Takes no serial number, so the stop request is not tied to one display.
		/// </summary>
		public void StopOSDAutoSync()
		{
			displayControls.OSDAutoSync.StopOSDAutoSync();
		}

		/// <summary>
		/// Bypasses displayControls and queries MonitorHelper.Instance directly, as the four VCP
		/// value methods further down also do.
		/// </summary>
		public bool GetSupportedVCPSubFunction(string serialNumber, VCPMasterFunction vcpMasterFunction, out List<VCPSubFunction> vcpSubFunction)
		{
			return MonitorHelper.Instance.GetSupportedVCPSubFunction(serialNumber, vcpMasterFunction, out vcpSubFunction);
		}

		/// <summary>
		/// endDateTime and days default to null and are passed on as null when the caller omits
		/// them.
		/// </summary>
		public bool EnableScheduler(string serialNumber, SchedulerAction schedulerAction, string scheduleTime, SchedulerOccurrence occurrence, DateTime? endDateTime = null, List<VCPSubFunction> days = null)
		{
			return displayControls.PowerSchedulerHandler.EnableScheduler(serialNumber, schedulerAction, scheduleTime, occurrence, endDateTime, days);
		}

		public bool DisableScheduler(string serialNumber)
		{
			return displayControls.PowerSchedulerHandler.DisableScheduler(serialNumber);
		}

		/// <summary>
		/// data is passed by ref, so PowerSchedulerHandler can fill the caller's ArrayList or
		/// replace it with a different one.
		/// </summary>
		public bool GetSchedulerDetails(string serialNumber, ref System.Collections.ArrayList data)
		{
			return displayControls.PowerSchedulerHandler.GetSchedulerDetails(serialNumber, ref data);
		}

		/// <summary>
		/// Continuous features carry an int value with a bool result; non-continuous ones carry a
		/// VCPSubFunction with a VCPErrorCode result.
		/// </summary>
		public bool GetContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction masterFunction, out int value)
		{
			return MonitorHelper.Instance.GetContinuousVCPFeatureValue(serialNumber, masterFunction, out value);
		}

		public bool SetContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction masterFunction, int value)
		{
			// MonitorHelper's setter takes masterFunction before serialNumber, the reverse of this
			// method's parameter order. The setter at 729 is the same.
			return MonitorHelper.Instance.SetContinuousVCPFeatureValue(masterFunction, serialNumber, value);
		}

		public VCPErrorCode GetNonContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction masterFunction, out VCPSubFunction subFunction)
		{
			subFunction = default(VCPSubFunction);
			// Calls the WithErrorCode variant so that a VCPErrorCode comes back rather than a
			// bool.
			return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, masterFunction, out subFunction);
		}

		public VCPErrorCode SetNonContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction masterFunction, VCPSubFunction subFunction)
		{
			return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(masterFunction, serialNumber, subFunction);
		}

		/// <summary>
		/// Color presets go through displayControls.ColorPreset, as do the RGB gain methods further
		/// down.
		/// </summary>
		public bool GetSupportedColorPresetValues(string serialNumber, out List<VCPSubFunction> vCPSubFunctions)
		{
			return displayControls.ColorPreset.GetSupportedColorPresetValues(serialNumber, out vCPSubFunctions);
		}

		public bool GetColorPresetValue(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.ColorPreset.GetColorPresetValue(serialNumber, ref vcpSubFunction);
		}

		public bool SetColorPresetValue(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.ColorPreset.SetColorPresetValue(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// isHdr is passed through unchanged to the library's support check.
		/// </summary>
		public bool IsCalibrationSupported(string serialNumber, bool isHdr)
		{
			return displayControls.Calibration.IsCalibrationSupported(serialNumber, isHdr);
		}

		public bool IsHDREnabled(string serialNumber)
		{
			return displayControls.Calibration.IsHDREnabled(serialNumber);
		}

		public bool CheckWindowsServiceConnection(string serialNumber)
		{
			return displayControls.Calibration.CheckWindowsServiceConnection(serialNumber);
		}

		/// <summary>
		/// Marker on/off is read as OnOffStatus and the individual marker items are read as a list.
		/// Each overlay, such as the safe areas, crosshair, thirds, color status and aspect ratio,
		/// is set by its own method.
		/// </summary>
		public VCPErrorCode GetMarkers(string serialNumber, out OnOffStatus markerStatus)
		{
			markerStatus = default(OnOffStatus);
			return displayControls.GetMarkers(serialNumber, out markerStatus);
		}

		public VCPErrorCode GetMarkerSettings(string serialNumber, out List<VCPSubFunction> markerSettings)
		{
			return displayControls.GetMarkerSettings(serialNumber, out markerSettings);
		}

		public VCPErrorCode SetMarkers(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetMarkers(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode SetEBUR95SafeArea(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetEBUR95SafeArea(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode SetEBUR95CaptionSafeArea(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetEBUR95CaptionSafeArea(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode SetCenterCrosshair(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetCenterCrosshair(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode SetThirds(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetThirds(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode SetColorStatus(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetColorStatus(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode SetAspectRatio(string serialNumber, VCPSubFunction vCPSubFunction)
		{
			return displayControls.SetAspectRatio(serialNumber, vCPSubFunction);
		}

		public VCPErrorCode GetVideoLevelControl(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetVideoLevelControl(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetVideoLevelControl(string serialNumber, VCPSubFunction currentVideoLevelControl)
		{
			return displayControls.SetVideoLevelControl(serialNumber, currentVideoLevelControl);
		}

		public VCPErrorCode GetConferencingMode(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetConferencingMode(serialNumber, out vcpSubFunction);
		}		

		public VCPErrorCode SetDTSVirtual(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetDTSVirtual(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// The color-blind filter methods do not pass serialNumber on and call
		/// displayControls.ColorFilter without it, so the filter is not chosen per display. Each
		/// returns true whatever the library does, and errors surface only as exceptions.
		/// </summary>
		public bool GetColorBlindFilterStatus(string serialNumber, out bool isFilterEnabled)
		{
			isFilterEnabled = displayControls.ColorFilter.GetColorFilterStatus();
			return true;
		}

		public bool SetColorBlindFilterStatus(string serialNumber, bool isFilterEnabled)
		{
			displayControls.ColorFilter.SetColorFilterEnableStatus(isFilterEnabled);
			return true;
		}

		public bool GetColorBlindFilterPlatformStatus(string serialNumber, out ColorFilterPlatformStatus platformStatus)
		{
			platformStatus = displayControls.ColorFilter.GetColorFilterPlatformStatus();
			return true;
		}

		public bool GetColorBlindFilterType(string serialNumber, out ColorFilterType filterType)
		{
			filterType = displayControls.ColorFilter.GetColorFilterType();
			return true;
		}

		public bool SetColorBlindFilterType(string serialNumber, ColorFilterType filterType)
		{
			displayControls.ColorFilter.SetColorFilterType(filterType);
			return true;
		}

		public bool GetColorBlindFilterStrength(string serialNumber, out int filterStrength)
		{
			filterStrength = displayControls.ColorFilter.GetColorFilterStrength();
			return true;
		}

		/// <summary>
		/// filterStrength is passed on without a range check.
		/// </summary>
		public bool SetColorBlindFilterStrength(string serialNumber, int filterStrength)
		{
			displayControls.ColorFilter.SetColorFilterStrength(filterStrength);
			return true;
		}

		public VCPErrorCode GetPresenceDetection(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetPresenceDetectionStatus(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetPresenceDetection(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetPresenceDetectionStatus(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode SetConferencingMode(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetConferencingMode(serialNumber, vcpSubFunction);
		}

        public VCPErrorCode GetAudioMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            vcpSubFunction = default(VCPSubFunction);
            return displayControls.GetAudioMenuStatus(serialNumber, out vcpSubFunction);
        }

        public VCPErrorCode SetAudioMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return displayControls.SetAudioMenuStatus(serialNumber, vcpSubFunction);
        }

        public VCPErrorCode GetPixelRefreshRunningStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetPixelRefreshRunningStatus(serialNumber, out vcpSubFunction);
		}

		/// <summary>
		/// Takes a bool status and returns a VCPErrorCode, forwarding both straight to the library
		/// method of the same name.
		/// </summary>
		public VCPErrorCode IsPixelRefreshRunning(string serialNumber, bool status)
		{
			return displayControls.IsPixelRefreshRunning(serialNumber, status);
		}

		public VCPErrorCode StartPixelRefresh(string serialNumber)
		{
			return displayControls.StartPixelRefresh(serialNumber);
		}

		public VCPErrorCode GetTTSStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetTTSStatus(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetTTSStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetTTSStatus(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Toggle takes no target value; SetTTSStatus is the way to request a specific one.
		/// </summary>
		public VCPErrorCode ToggleTTSStatus(string serialNumber)
		{
			return displayControls.ToggleTTSStatus(serialNumber);
		}

		public VCPErrorCode GetTTSVolumeLevelStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetTTSVolumeLevelStatus(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetTTSVolumeLevelStatus(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetTTSVolumeLevelStatus(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// TTS adapter status has a getter here but no setter.
		/// </summary>
		public VCPErrorCode GetTTSAdapterStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetTTSAdapterStatus(serialNumber, out vcpSubFunction);
		}

		/// <summary>
		/// Theft settings go through displayControls.Theft and report bool, not VCPErrorCode.
		/// </summary>
		public bool GetTheftDeterrence(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.Theft.GetTheftDeterrence(serialNumber, out vcpSubFunction);
		}

		public bool SetTheftDeterrence(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.Theft.SetTheftDeterrence(serialNumber, vcpSubFunction);
		}

		public bool GetTheftMode(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.Theft.GetTheftMode(serialNumber, out vcpSubFunction);
		}

		/// <summary>
		/// lowPin and highPin are sent together in one call; this class does not check them against
		/// each other.
		/// </summary>
		public bool SetTheftLowPinAndHighPin(string serialNumber, int lowPin, int highPin)
		{
			return displayControls.Theft.SetTheftLowPinAndHighPin(serialNumber, lowPin, highPin);
		}

		public bool GetTheftTimeOut(string serialNumber, out int value)
		{
			return displayControls.Theft.GetTheftTimeOut(serialNumber, out value);
		}

		public bool SetTheftTimeOut(string serialNumber, int value)
		{
			return displayControls.Theft.SetTheftTimeOut(serialNumber, value);
		}

		public bool GetRGBGainControlStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.ColorPreset.GetRGBGainControlStatus(serialNumber, ref vcpSubFunction);
		}

		/// <summary>
		/// A single call returns both the current value and MaxValue for the given
		/// VCPMasterFunction, so the upper bound arrives with every reading.
		/// </summary>
		public bool GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int MaxValue)
		{
			return displayControls.ColorPreset.GetRGBGainValue(serialNumber, vcpMasterFunction, out value, out MaxValue);
		}

		public bool SetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int value)
		{
			return displayControls.ColorPreset.SetRGBGainValue(serialNumber, vcpMasterFunction, value);
		}

		/// <summary>
		/// Forwards to GetPreferredResolution; the string comes back as the library formats it.
		/// </summary>
		public bool GetPrefferedResolution(string serialNumber, out string prefferedResolution)
		{
			return displayControls.GetPreferredResolution(serialNumber, out prefferedResolution);
		}

		public VCPErrorCode GetCurrentDisplayPortMode(string serialNumber, out VCPSubFunction curValue)
		{
			curValue = default(VCPSubFunction);
			return displayControls.GetCurrentDisplayPortMode(serialNumber, out curValue);
		}

		public VCPErrorCode SetDisplayPortMode(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetDisplayPortMode(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetPIPPosition(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls. GetPIPPosition(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetPIPPosition(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetPIPPosition(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetHDRSettings(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetHDRSettings(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetHDRSettings(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetHDRSettings(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetHDRClippingLevel(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetHDRClippingLevel(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetHDRClippingLevel(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetHDRClippingLevel(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Returns VCPErrorCode, while the RGB down-stream get and set below return bool.
		/// </summary>
		public VCPErrorCode RGBDownStreamResetMenuToUnityValues(string serialNumber)
		{
			return displayControls.RGBDownStreamResetMenuToUnityValues(serialNumber);
		}

		/// <summary>
		/// Like GetRGBGainValue, this returns the value and maxVal together from one library call.
		/// </summary>
		public bool GetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxVal)
		{
			return displayControls.GetRGBDownStreamValue(serialNumber, vcpMasterFunction, out value, out maxVal);
		}

		public bool SetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int value)
		{
			return displayControls.SetRGBDownStreamValue(serialNumber, vcpMasterFunction, value);
		}

		public VCPErrorCode GetmacOSColorSync(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetmacOSColorSync(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetmacOSColorSync(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetmacOSColorSync(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetCurrentBlueChannelSetting(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetCurrentBlueChannelSetting(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetCurrentBlueChannelSetting(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetCurrentBlueChannelSetting(serialNumber, vcpSubFunction);
		}

		public VCPErrorCode GetHotPlugInitiateSetting(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetHotPlugInitiateSetting(serialNumber, out vcpSubFunction);
		}

		public VCPErrorCode SetHotPlugInitiateSetting(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetHotPlugInitiateSetting(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Forwards to ShowMonitorPreview with the serial number and returns nothing.
		/// </summary>
		public void ShowMonitor(string serialNumber)
		{
			displayControls.ShowMonitorPreview(serialNumber);
		}

		/// <summary>
		/// Microphone mode reports bool, unlike the VCPErrorCode getters around it, and uses the
		/// same default-then-out step.
		/// </summary>
		public bool GetMicrophoneMode(string serialNumber, out VCPSubFunction vcpSubFunction)
		{
			vcpSubFunction = default(VCPSubFunction);
			return displayControls.GetMicrophoneMode(serialNumber, out vcpSubFunction);
		}

		public bool SetMicrophoneMode(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayControls.SetMicrophoneMode(serialNumber, vcpSubFunction);
		}
	}
}
