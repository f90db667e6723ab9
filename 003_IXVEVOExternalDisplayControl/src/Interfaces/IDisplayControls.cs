/*
 * Defines the one contract a client uses to drive connected monitors. Most members pick a display
 * by its serial number string and report the outcome in one of two ways: a bool success flag with
 * the read value in out parameters, or a VCPErrorCode, ErrorCode, FirmwareFlashStatus or
 * FirmwareUpdateError that says what happened. Settings reads and writes, desktop partitioning,
 * window moves and firmware checks all go through the same object, between Initialize and
 * DeInitialize. Firmware work is split in two steps: InitializeFWUpdateService names the display,
 * and the later check and flash calls take no serial number. Larger areas such as calibration,
 * presets, audio, camera and scheduling are exposed as settable handler properties.
 */
using System;
using System.Collections.Generic;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Scheduler;
using IXVEVO.ExternalDisplayControl.Model.DesktopPartition;
using IXVEVO.ExternalDisplayControl.Model.Camera;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Model;
using static IXVEVO.ExternalDisplayControl.Interops.EventHooks;
using System.Threading.Tasks;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using IXVEVO.ExternalDisplayControl.Model.Calibration;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// Every implementer must supply all members below, including the generic
    /// CheckForVCPFeatureSupport and the OnWindowDropped event. Some members take no serial number,
    /// such as GetSystemVolume, SetMasterVolumeMute, IsShiftKeyEnabled,
    /// GetSupportedStandardDesktopPartitions and GetFlashingModes. Those act without choosing a
    /// display, so callers can use them whatever monitor is selected. The return style is not
    /// uniform: older getters return bool with out values, while many newer ones return
    /// VCPErrorCode. Callers must check the kind of result each member returns rather than assume
    /// true means success everywhere.
    /// </summary>
    public interface IDisplayControls
    {
        /// <summary>
        /// To initialize the display control libraries
        /// </summary>
        ///<param name="appLocalDataPath">indicate the app local data path to be written under APP_LOCAL_DATA_FOLDER\log and disk(optional)</param>
        // Method to initialize, should be called first from the client after the object is created.
        void Initialize(string appLocalDataPath = "");

        /// <summary>
        ///  Gets the displays with details.
        /// </summary>
        /// <returns>A list of MonitorInfo objects containing details about the displays.</returns>
        List<MonitorInfo> GetDisplaysWithDetails();


        /// <summary>
        ///  Gets the all displays with details.
        /// </summary>
        /// <returns>A list of MonitorInfo objects containing details about the displays.</returns>

        List<MonitorInfo> GetAllDisplays();

        /// <summary>
        /// fill the VCP and DDC based details of the display
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>A list of MonitorInfo objects containing details about the displays.</returns>
        List<MonitorInfo> FillVCPBasedDetails(string serialNumber);

        /// <summary>
        /// Get the supported master features of the display
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>List of Master features supported by the display</returns>
        List<VCPMasterFeature> GetSupportedFeatures(string serialNumber);

        /// <summary>
        /// Gets whether the feature is supported or not
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="masterFunction"></param>
        /// <returns></returns>
        bool IsFeatureSupported(string serialNumber, VCPMasterFunction masterFunction);

        /// <summary>
        /// Get the current brightness level
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns>true/false</returns>
        bool GetBrightness(string serialNumber, out int value);
        /// <summary>
        /// Get the current brightness level andMax value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        /// <returns>true/false</returns>
        bool GetBrightness(string serialNumber, out int value, out int maxValue);

        /// <summary>
        /// Set the current brightness value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns>true/false</returns>
        bool SetBrightness(string serialNumber, int value);

        /// <summary>
        /// Get the current contrast level
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns>true/false</returns>
        bool GetContrast(string serialNumber, out int value);
        /// <summary>
        /// Get the current contrast level And MaxValue
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        /// <returns>true/false</returns>
        bool GetContrast(string serialNumber, out int value, out int maxValue);

        /// <summary>
        /// Set the current contrast value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns>true/false</returns>
        bool SetContrast(string serialNumber, int value);

        /// <summary>
        /// Gets the current weightage of sharpness
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value">0-100</param>
        /// <returns>true/false</returns>
        bool GetSharpness(string serialNumber, out int value);

        /// <summary>
        /// Sets the weightage of sharpness
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value">0-100</param>
        /// <returns>true/false</returns>
        bool SetSharpness(string serialNumber, int value);

        /// <summary>
        /// Get the current BlackStretch
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetBlackStretch(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Sets the BlackStretch values
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool SetBlackStretch(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Get the current input source selected
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetInputSelect(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Get the supported input source list. To be called before setting the input source
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetSupportedInputSourceValues(string serialNumber, out List<VCPSubFunction> vcpSubFunction);
        /// <summary>
        /// This overload adds an int selectedWindows argument to the serial number. Otherwise it
        /// has the same shape as the overload above: a bool for success and the available sources
        /// in the out list. Per the summary above, read that list before calling SetInputSelect
        /// with one of its entries. The signature puts no range on selectedWindows, so the values
        /// an implementation accepts must be checked there.
        /// </summary>
        bool GetSupportedInputSourceValues(string serialNumber, int selectedWindows, out List<VCPSubFunction> vcpSubFunction);

        /// <summary>
        /// Set the input source selected value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool SetInputSelect(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Get Input Auto switch value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetInputAutoSwitch(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Sets  Input Auto switch value  
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool SetInputAutoSwitch(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Get Hot plug detection value  
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetHotPlugDetection(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Sets Hot plug detection value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool SetHotPlugDetection(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets supported multi screen layouts.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="splitScreenModes"></param>
        /// <returns></returns>
        bool GetSupportedSplitScreenModes(string serialNumber, out List<VCPSubFunction> splitScreenModes);

        /// <summary>
        /// Gets the current multi screen mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetCurrentSplitScreenMode(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To set the MultiScreen layouts.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetSplitScreenMode(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the device bridge file transfer status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetDeviceBridgeFileTransfer(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To enable/disable the Device Bridge File Transfer.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetDeviceBridgeFileTransfer(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the ambient light sensor functionality status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetAmbientLightSensorStatus(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To enable/disable the Ambient light sensor function.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetAmbientLightSensorStatus(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets Dynamic Contrast value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetDynamicContrast(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Sets Dynamic Contrast value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetDynamicContrast(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the maximum charging power.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetUSBCConfiguration(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To configure the maximum USBC power.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetUSBCConfiguration(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To enable/disable the Microphone noise cancellation support.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetMicrophoneNoiseCancellation(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the microphone noise cancellation functionality status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetMicrophoneNoiseCancellation(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the microphone AI noise cancellation status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetAINoiseCancellation(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To set the AI noise cancellation level.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetAINoiseCancellation(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the current microphone mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetMicrophoneMode(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To configure the microphone recording mode.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetMicrophoneMode(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets the Audio Preset applied to Display Speaker & Microphone.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool GetAudioPresetStatus(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To apply the audio presets for Display Speaker & Microphone..
        /// </summary>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        bool SetAudioPresetStatus(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To reset the audio settings to default values.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool ExecuteAudioReset(string serialNumber);

        /// <summary>
        /// Get the maximum speaker volume value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="maximumVolumeValue"></param>
        /// <returns></returns>
        bool GetMaximumSpeakerVolumeValue(string serialNumber, out int maximumVolumeValue);

        /// <summary>
        /// Gets the Display speaker volume value.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="speakerVolume"></param>
        /// <returns></returns>
        bool GetDisplaySpeakerVolume(string serialNumber, out int speakerVolume);
        /// <summary>
        /// Sets the Display speaker volume
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetDisplaySpeakerVolume(string serialNumber, int value);

        /// <summary>
        /// Gets the speaker volume level.
        /// </summary>
        /// <param name="speakerVolume"></param>
        /// <returns></returns>
        bool GetSystemVolume(out int speakerVolume);

        /// <summary>
        /// Sets the speaker volume level.
        /// </summary>
        /// <param name="volumeValue"></param>
        
        void SetSystemVolume(int volumeValue);

        /// <summary>
        /// Gets the speaker mute status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="speakerMuteStatus"></param>
        /// <returns></returns>
        bool GetSpeakerMuteStatus(string serialNumber, out bool speakerMuteStatus);

        /// <summary>
        /// Sets the speaker mute status and returns the success/failure.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool SetSpeakerMute(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To execute brightness, contrast & video gain reset. 
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>true/false</returns>
        bool ExecuteBrightnessContrastReset(string serialNumber);
                
        /// <summary>
        /// To execute color presets reset.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>true/false</returns>
        bool ExecuteColorReset(string serialNumber);

        /// <summary>
        /// To execute camera reset.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="cameraDeviceID"></param>
        /// <returns>true/false</returns>
        bool ExecuteCameraReset(string serialNumber, string cameraDeviceID);
        /// <summary>
        /// cameraDeviceID defaults to null, so a factory reset can be requested with only the
        /// serial number. ExecuteCameraReset, by contrast, requires the camera id. What an
        /// implementation does with a null id is not fixed by this contract. The bool result
        /// reports whether the reset call succeeded, not which parts were reset.
        /// </summary>
        bool ExecuteFactoryReset(string serialNumber, string cameraDeviceID = null);

        /// <summary>
        /// To get power consumption.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="powerConsumptionValue"></param>
        /// <returns></returns>
        bool GetPowerConsumption(string serialNumber, out string powerConsumptionValue);

        /// <summary>
        /// To get firmware version
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="firmwareVersion"></param>
        /// <returns></returns>
        bool GetFirmwareVersion(string serialNumber, out string firmwareVersion);
        
        /// <summary>
        /// To get Display Orientation Value    
        /// </summary>
        /// <param name="serialNumber"></param>        
        /// <param name="orientation"></param>
        /// <returns>true/false</returns>
        bool GetOrientation(string serialNumber, out DisplayOrientation orientation);

        /// <summary>
        /// Set Display Orientation Value    
        /// </summary>
        /// <param name="serialNumber"></param>        
        /// <param name="displayOrientation"></param>
        /// <returns>true/false</returns>
        bool SetOrientation(string serialNumber, DisplayOrientation displayOrientation);

        /// <summary>
        /// To get Display Supported Resolutions And Frequencies
        /// </summary>        
        /// <returns>true/false</returns>
        bool GetSupportedResolutionFrequencyCollection(string serialNumber, out Dictionary<int, List<string>> supportedResolutionFrequencyValues);

        /// <summary>
        /// To Get display supported feature values
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vCPMasterFunction"></param>
        /// <param name="supportedList"></param>
        /// <returns></returns>
        VCPErrorCode GetSupportedFeatureValues(string serialNumber, VCPMasterFunction vCPMasterFunction, out List<VCPSubFunction> supportedList);

        /// <summary>
        /// To GetSupportedSharpnessRange
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        VCPErrorCode GetSharpnessRange(string serialNumber, out int min, out int max);

        /// <summary>
        /// To get Resolution type of given serial number
        /// </summary>        
        /// <param name="resolutionValue"></param>
        /// <returns>true/false</returns>
        bool GetResolution(string serialNumber, out string resolutionValue);

        /// <summary>
        /// To get Frequency type of given serial number
        /// </summary>        
        /// <param name="frequencyValue"></param>
        /// <returns>true/false</returns>
        bool GetFrequency(string serialNumber, out string frequencyValue);

        /// <summary>
        /// To set resolution and frequency
        /// </summary>        
        /// <param name="resolution"></param>
        /// <param name="frequency"></param>
        /// <returns>true/false</returns>
        ErrorCode SetResolutionAndFrequency(string serialNumber, string resolution, int frequency);

        /// <summary>
        /// To Set AutoPivot (For BIOS Rotation)
        /// </summary>
        /// <param name="serialNumber"></param>        
        /// <param name="IsEnabled"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        bool ExecuteAutoPivot(string serialNumber, bool IsEnabled, int interval);
                
        /// <summary>
        /// to get supported power timeout modes
        /// </summary>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetSupportedPowerModes(string serialNumber, out List<VCPSubFunction> vcpSubFunction);

        /// <summary>
        /// To get Power Timeout status
        /// </summary>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool GetPowerMode(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To set Power Timeout status
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns>true/false</returns>
        bool SetPowerMode(string serialNumber, VCPSubFunction vcpSubFunction);
                
        /// <summary>
        /// To restore settings
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>true/false</returns>
        bool RestoreSettings(string serialNumber);

        /// <summary>
        /// To Initialize desktop partition
        /// </summary>
        void InitializeDesktopPartition();

        /// <summary>
        /// To set standard monitor desktop partition based on ID
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="partitionId"></param>
        /// <returns>true/false</returns>
        bool SetStandardDesktopPartition(string serialNumber, int partitionId);
        /// <summary>
        /// Takes the same serialNumber and int partitionId pair as SetStandardDesktopPartition and
        /// also returns bool. Nothing in the signature separates the two, so the difference lies
        /// only in the implementation. partitionId is presumably an index into the patterns
        /// returned by GetSupportedStandardDesktopPartitions, but the contract does not state this.
        /// </summary>
        bool SetStandardDesktopPartitionCommon(string serialNumber, int partitionId);

        /// <summary>
        /// Gets the current monitor Desktop Partition.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="isCustom"></param>
        /// <returns></returns>
        List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom);

        /// <summary>
        /// To set custom desktop partition based on actual height and width
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="partitions"></param>
        /// <param name="actualHeight"></param>
        /// <param name="actualWidth"></param>
        void SetCustomDesktopPartition(string serialNumber, List<IPartition> partitions, double actualHeight, double actualWidth);

        /// <summary>
        /// To set custom monitor Desktop Partition based on unique ID
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="ID"></param>
        void SetCustomDesktopPartition(string serialNumber, ulong ID);

        /// <summary>
        /// To Update desktop partition theme
        /// </summary>
        /// <param name="IsLight"></param>
        void UpdateDesktopPartitionTheme(bool IsLight);

        /// <summary>
        /// To disable only the partitions for the given serial number
        /// </summary>
        /// <param name="serialNumber"></param>
        void DisablePartition(string serialNumber);

        /// <summary>
        /// Gets supported standard desktop partition pattern.
        /// </summary>
        /// <returns>A collection of all the partition patterns supported</returns>
        List<List<IPartition>> GetSupportedStandardDesktopPartitions();



        /// <summary>
        /// Deletes the custom partition with supplied Id.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="ID"></param>
        /// <returns>Was the delete successful</returns>

        bool DeleteCustomPartition(string serialNumber, ulong ID);

        /// <summary>
        /// Gets the list of custom desktop partitions.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>A collection of ICustomPartition types</returns>
        List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber);

        /// <summary>
        /// To get the status of SHIFT Key(Special key) in keyboard
        /// </summary>
        /// <returns>If enabled returns true else false</returns>
        bool IsShiftKeyEnabled();

        /// <summary>
        /// To set SHIFT key(Special key) in keyboard
        /// </summary>
        /// <param name="onOffStatus">true to enable, false to disable</param>
        void SetShiftKeyStatus(bool onOffStatus);

        /// <summary>
        /// Called on drop event
        ///  Pass the source and track it
        ///  Add the handle to isTrackingDictionary
        /// </summary>
        event DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// To Remove Partition windows
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="windowtitle"></param>
        /// <param name="partitionUniqueId"></param>
        /// <returns></returns>
        PartitionRectModel RemovePartitionWindows(IntPtr hwnd, out System.Text.StringBuilder windowtitle, out string partitionUniqueId);

        /// <summary>
        /// To Check the point within display monitor area and get Serialnumber
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        string CheckandGetMonitorSerialNo(int x, int y);

        /// <summary>
        /// To Get Desktop window handles and titles
        /// </summary>
        void GetDesktopWindowHandlesAndTitles();

        /// <summary>
        /// To Move Application to partition area
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        bool MoveAppToPartition(string appName, PartitionRectModel rect);

        /// <summary>
        /// To Show current monitor area
        /// </summary>
        /// <param name="serialNumber"></param>
        void ShowMonitorPreview(string serialNumber);

        /// <summary>
        /// To check DB Supported or not
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsDBSupported(string serialNumber);





        /// <summary>
        /// initlize firware updaters with this api
        /// </summary>
        /// <param name="serialNumber"></param>
        void InitializeFWUpdateService(string serialNumber);
        /// <summary>
        /// Takes no serial number. The display it checks is whichever one InitializeFWUpdateService
        /// set up, so call that first. The bool only says whether an update was found, and gives no
        /// reason when the answer is false.
        /// </summary>
        bool CheckFirmwareUpdateAvailable();
        /// <summary>
        /// Asynchronous form of the check that returns a FirmwareUpdateError instead of a bool, so
        /// a caller can tell the kinds of failure apart. It must be awaited, or have its Task
        /// observed, for the result and any fault to be seen. Like the synchronous form, it depends
        /// on the state InitializeFWUpdateService set up.
        /// </summary>
        Task<FirmwareUpdateError> CheckFirmwareUpdateAvailableWithStatus();
        /// <summary>
        /// Runs download and flash as one synchronous call and reports the outcome as a
        /// FirmwareFlashStatus. It takes no serial number, so the target is again the display
        /// passed to InitializeFWUpdateService. Because it blocks until a status is returned,
        /// calling it on a UI thread will hold that thread for the whole download and flash.
        /// </summary>
        FirmwareFlashStatus DownloadAndFlash();
        /// <summary>
        /// Same shape as DownloadAndFlash: no arguments, a FirmwareFlashStatus result and the same
        /// set-up from InitializeFWUpdateService. Callers choose between the two by name alone,
        /// since the signatures are identical.
        /// </summary>
        FirmwareFlashStatus DownloadAndSilentFlash();

        /// <summary>
        /// To Deinitialize common interfaces
        /// </summary>
        void DeInitialize();

        /// <summary>
        /// To Save settings
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vCPMasterFunctions"></param>
        /// <returns></returns>
        bool SaveSettings(string serialNumber, List<VCPMasterFunction> vCPMasterFunctions);

        /// <summary>
        /// To Clear Settings on uninstalling
        /// </summary>
        void ClearSettingsOnUnInstalling();

        /// <summary>
        /// To Get if light sensor usage time present or not
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsLightSensorPresent(string serialNumber);

        /// <summary>
        /// Get Usage time
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns>FirmwareError/HardwareError</returns>
        bool GetBackLightHours(string serialNumber, out int value);

        /// <summary>
        /// To check enum present or not
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serialNumber"></param>
        /// <param name="feature"></param>
        /// <returns></returns>
        bool CheckForVCPFeatureSupport<T>(string serialNumber, T feature) where T : Enum;

        /// <summary>
        /// To Check DNN feature available or not
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsMicrophoneDNNPresent(string serialNumber);

        /// <summary>
        /// To Get AutoSleepMode
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode GetAutoSleepModeStatus(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To set AutoSleepMode
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode SetAutoSleepModeStatus(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To Get OSD Language
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode GetOSDLanguage(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To Set OSD Language
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode SetOSDLanguage(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To Get KVM Control status
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode GetKVMControlStatus(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To set KVM Control status
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode SetKVMControlStatus(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Check KVM feature
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        bool IsKVMPresent(string serialNumber);

        /// <summary>
        /// A yes/no capability query with no error channel. A false result cannot be told apart
        /// from a failed read. Callers typically use it to decide whether to offer
        /// GetAINoiseCancellation and SetAINoiseCancellation at all.
        /// </summary>
        bool IsAINoiseCancellationPresent(string serialNumber);

        /// <summary>
        /// Returns presence as a plain bool, like IsKVMPresent and IsMicrophoneDNNPresent. It can
        /// gate the speaker volume and mute members, which otherwise report failure only through
        /// their own bool results.
        /// </summary>
        bool IsSpeakerPresent(string serialNumber);

        /// <summary>
        /// Reads the current response-time setting into the out VCPSubFunction. The VCPErrorCode
        /// result, not the out value, tells whether the read worked, so check the code before using
        /// the value.
        /// </summary>
        VCPErrorCode GetResponseTime(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Writes a response-time VCPSubFunction and reports the outcome as a VCPErrorCode. A value
        /// read with GetResponseTime can be passed back unchanged to restore it.
        /// </summary>
        VCPErrorCode SetResponseTime(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To check the supporting OSD messages
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunctions"></param>
        /// <returns></returns>
        bool GetSupportedOSDMessages(string serialNumber, out List<VCPMasterFunction> vcpMasterFunctions);

        /// <summary>
        /// To Get the current State of OSD Messages
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode GetOSDMessageStatus(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// To set OSD Message Status
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode SetOSDMessageStatus(string serialNumber, VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Unlike most getters here, the state comes back as an OnOffStatus rather than a
        /// VCPSubFunction. The VCPErrorCode result says whether the read succeeded.
        /// </summary>
        VCPErrorCode GetPersistentUSBCInputState(string serialNumber, out OnOffStatus status);

        /// <summary>
        /// Takes an OnOffStatus directly, matching the getter above, so a value read there can be
        /// written back without mapping. The result is a VCPErrorCode.
        /// </summary>
        VCPErrorCode SetPersistentUSBCInputState(string serialNumber, OnOffStatus status);

        /// <summary>
        /// Returns bool for success, with the address as a string in the out parameter. The
        /// string's format is not fixed by this contract, so parse it only after checking what an
        /// implementation produces.
        /// </summary>
        bool GetMACAddress(string serialNumber, out string macAddress);

        /// <summary>
        /// To Get all connected web cameras vid pid info
        /// </summary>
        /// <returns></returns>
        List<CameraDetails> GetSupportedCamerasVidPid();

        /// <summary>
        /// To get the Update disconnected firmware status after  the display connected
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        bool GetDisconnectedFirmwareUpdateStatus(string serialNumber, out int status);
        /// <summary>
        /// Fills a dictionary keyed by int with string values and returns bool for success. Only
        /// trust the dictionary's contents when the result is true.
        /// </summary>
        bool GetColorPresets(string serialNumber, out Dictionary<int, string> presetResult);

        // This will be used for colorimeter calibration
        bool GetCalibrationReport(string serialNumber, Presets preset, out string report);
        /// <summary>
        /// Same inputs as GetCalibrationReport, the serial number and a Presets value. The report
        /// comes back as a JSON string in the out parameter, for callers that deserialize it, for
        /// example with Newtonsoft.Json, instead of showing plain text.
        /// </summary>
        bool GetCalibrationReportJson(string serialNumber, Presets preset, out string report);


        /// <summary>
        /// To enable or disable the firmware update on connection
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="t_detect"></param>
        /// <param name="t_start"></param>
        /// <returns></returns>
        bool UpdateDisconnectedFirmware(string serialNumber, int? t_detect = null, int? t_start = null);
        /// <summary>
        /// Reports the camera state as a WebCamStatus, while SetWebCamStatus below takes a
        /// VCPSubFunction. A caller toggling the camera must map between the two types. The
        /// VCPErrorCode says whether the read worked.
        /// </summary>
        VCPErrorCode GetWebCamStatus(string serialNumber, out WebCamStatus webCamStatus);
        /// <summary>
        /// Writes the camera state from a VCPSubFunction and returns a VCPErrorCode. Its input type
        /// differs from the WebCamStatus that GetWebCamStatus returns.
        /// </summary>
        VCPErrorCode SetWebCamStatus(string serialNumber, VCPSubFunction vcpSubFunction);


        /// <summary>
        /// Calibration is typed as the concrete CalibrationHandler class, not an interface.
        /// Anything assigned here must be that class or a subclass.
        /// </summary>
        CalibrationHandler Calibration { get; set; }
        /// <summary>
        /// Each handler property from here down has a public setter. Any holder of the interface
        /// can swap the handler for another implementation of the same interface, and later calls
        /// go to whichever object was assigned last.
        /// </summary>
        IColorFilterHandler ColorFilter { get; set; }
        /// <summary>
        /// Download and install are grouped in one handler here, while FTPDownloadHandler and
        /// InstallerHandler below expose the same two steps separately.
        /// </summary>
        IDownloadAndInstall DownloadAndInstall { get; set; }
        /// <summary>
        /// Typed by interface, so a different download implementation can be set without touching
        /// IDisplayControls.
        /// </summary>
        IFTPDownloadHandler FTPDownloadHandler { get; set; }
        /// <summary>
        /// Separate from DownloadAndInstall; callers that only need the install step can use this
        /// handler alone.
        /// </summary>
        IInstallerHandler InstallerHandler { get; set; }
        /// <summary>
        /// Settable like the other handlers, so replacing it changes the behaviour for every caller
        /// that shares this IDisplayControls instance.
        /// </summary>
        IITAdminHandler ITAdminHandler { get; set; }
        /// <summary>
        /// Exposes on-screen-display auto sync as its own handler instead of as methods on this
        /// interface.
        /// </summary>
        IOSDAutoSyncHandler OSDAutoSync { get; set; }
        /// <summary>
        /// Power scheduling is reached through this handler, not through the power-mode members
        /// above, which act on a single display setting.
        /// </summary>
        IPowerSchedulerHandler PowerSchedulerHandler { get; set; }
        /// <summary>
        /// Typed by interface; assigning null leaves callers that read Theft with a null reference,
        /// so check it before use.
        /// </summary>
        ITheftHandler Theft { get; set; }
        /// <summary>
        /// Another settable handler; whatever is assigned is what later callers of
        /// EnhanceLightHandler receive.
        /// </summary>
        IEnhanceLightHandler EnhanceLightHandler { get; set; }
        /// <summary>
        /// Colour preset work is delegated to this handler, alongside the GetColorPresets and
        /// GetUserDefinedColorPresetName methods on the interface itself.
        /// </summary>
        IColorPresetHandler ColorPreset { get; set; }
        /// <summary>
        /// EventWindowHandler is a concrete class type, like CalibrationHandler, so only that class
        /// or a subclass can be assigned.
        /// </summary>
        EventWindowHandler WindowHandler { get; set; }
        /// <summary>
        /// Gives callers direct access to an IMonitorHelper; what it offers is defined by that
        /// interface, not here.
        /// </summary>
        IMonitorHelper MonitorHelperInstance { get; set; }        
        /// <summary>
        /// Audio handling as a handler object, next to the speaker, microphone and system-volume
        /// methods on this interface.
        /// </summary>
        IAudioHandler AudioHandler { get; set; }
        /// <summary>
        /// Camera handling as a handler object, next to ExecuteCameraReset and the web camera
        /// status members.
        /// </summary>
        ICameraHandler CameraHandler { get; set; }
        /// <summary>
        /// Takes no serial number. The bool reports success and the out list carries the supported
        /// FlashingModes. An empty list with a true result is not ruled out by the signature.
        /// </summary>
        bool GetFlashingModes(out List<FlashingModes> supportingFlashingModes);
        /// <summary>
        /// Unlike most bool members here, the return value is the answer itself: there is no out
        /// parameter. A false result may mean not connected or a failed query, and callers cannot
        /// tell which.
        /// </summary>
        bool GetUSBConnectionStatus(string serialNumber);
        /// <summary>
        /// Returns void, so there is no success signal. Callers can only inspect presetNames, and
        /// must be ready for it to be null or empty if the implementation fails.
        /// </summary>
        void GetElectronicCalibrationPresets(string serialNumber, out List<string> presetNames);
        /// <summary>
        /// Reads whether electronic calibration is supported into a VCPSubFunction. Check the
        /// VCPErrorCode first, because the out value is only meaningful on success.
        /// </summary>
        VCPErrorCode GetElectronicCalibrationSupportStatus(string serialNumber,out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Gets current marker status(On/Off)
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="markerStatus"></param>
        /// <returns></returns>
        VCPErrorCode GetMarkers(string serialNumber, out OnOffStatus markerStatus);

        /// <summary>
        /// Enables/Disables marker status.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpSubFunction"></param>
        /// <returns></returns>
        VCPErrorCode SetMarkers(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Gets DSC Switch(enable/disable DSC status)
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        VCPErrorCode GetDSCSwitchStatus(string serialNumber, out SupportStatus status);
        /// <summary>
        /// Writes the DSC mode as a VCPSubFunction, while GetDSCSwitchStatus returns a
        /// SupportStatus. Reading and writing therefore use different types.
        /// </summary>
        VCPErrorCode SetDSCSwitchStatus(string serialNumber, VCPSubFunction mode);
        /// <summary>
        /// Reads the current conferencing mode; the VCPErrorCode result tells whether the out value
        /// can be used.
        /// </summary>
        VCPErrorCode GetConferencingMode(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Sets the conferencing mode. A value read with GetConferencingMode can be written back to
        /// restore the earlier mode.
        /// </summary>
        VCPErrorCode SetConferencingMode(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// One of several marker setters here, from SetEBUR95CaptionSafeArea to SetColorStatus,
        /// with no single-value getter of its own. The list from GetMarkerSettings is the only read
        /// path in this interface for these overlays.
        /// </summary>
        VCPErrorCode SetEBUR95CaptionSafeArea(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the current DTS Virtual setting; check the VCPErrorCode before trusting the out
        /// value.
        /// </summary>
        VCPErrorCode GetDTSVirtual(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the DTS Virtual setting, with its outcome reported as a VCPErrorCode.
        /// </summary>
        VCPErrorCode SetDTSVirtual(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// The out parameter name keeps its capitalisation as written. The setting comes back as a
        /// VCPSubFunction and the result code tells whether the read worked.
        /// </summary>
        VCPErrorCode GetmacOSColorSync(string serialNumber, out VCPSubFunction CurrentmacOSColorSync);
        /// <summary>
        /// Pairs with GetmacOSColorSync; a value read there can be passed back unchanged to restore
        /// it.
        /// </summary>
        VCPErrorCode SetmacOSColorSync(string serialNumber, VCPSubFunction macOSColorSync);
        /// <summary>
        /// Marker setter without a matching single-value getter; the current state is only visible
        /// through GetMarkerSettings.
        /// </summary>
        VCPErrorCode SetEBUR95SafeArea(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Marker setter; the current state is read back through GetMarkerSettings.
        /// </summary>
        VCPErrorCode SetCenterCrosshair(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Marker setter; the current state is read back through GetMarkerSettings.
        /// </summary>
        VCPErrorCode SetThirds(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Marker setter; the aspect-ratio choice is passed as a VCPSubFunction.
        /// </summary>
        VCPErrorCode SetAspectRatio(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Marker setter; the outcome is a VCPErrorCode like the other marker setters.
        /// </summary>
        VCPErrorCode SetColorStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Returns the marker settings as a list, not a single value, and the VCPErrorCode reports
        /// the outcome. Use the list only when the code signals success.
        /// </summary>
        VCPErrorCode GetMarkerSettings(string serialNumber, out List<VCPSubFunction> markerSettings);

        /// <summary>
        /// Reads the current video level control setting into a VCPSubFunction, checked through the
        /// VCPErrorCode result.
        /// </summary>
        VCPErrorCode GetVideoLevelControl(string serialNumber, out VCPSubFunction currentVideoLevelControl);
        /// <summary>
        /// Writes the video level control setting; pair it with the getter to restore an earlier
        /// value.
        /// </summary>
        VCPErrorCode SetVideoLevelControl(string serialNumber, VCPSubFunction videoLevelControl);
        
        /// <summary>
        ///  To Get RGB Down Stream Value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="downStreamValue"></param>
        /// <returns></returns>
        bool GetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int downStreamValue);
        
        /// <summary>
        /// To Get RGB Down Stream Value
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="vcpMasterFunction"></param>
        /// <param name="downStreamValue">min range</param>
        /// <param name="downStreamMaxValue">max range</param>
        /// <returns></returns>
        bool GetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int downStreamValue, out int downStreamMaxValue);
        
        /// <summary>
        /// To Set RGB Down Stream Value
        /// </summary>
        /// <param name="serialNumber"></param>        
        /// <param name="vcpMasterFunction"></param>
        /// <param name="downStreamValue"></param>
        /// <returns></returns>
        bool SetRGBDownStreamValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int downStreamValue);

        /// <summary>
        /// To Reset Menu To Unity Values
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        VCPErrorCode RGBDownStreamResetMenuToUnityValues(string serialNumber);
        /// <summary>
        /// Reads text-to-speech status. The on/off state arrives as a VCPSubFunction and the
        /// VCPErrorCode gives the outcome.
        /// </summary>
        VCPErrorCode GetTTSStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Sets the text-to-speech status explicitly, unlike ToggleTTSStatus, which needs no value.
        /// </summary>
        VCPErrorCode SetTTSStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Takes no value, so the result depends on the display's current state. Two calls in a row
        /// would normally return to the starting state. To reach a known state, use SetTTSStatus
        /// instead.
        /// </summary>
        VCPErrorCode ToggleTTSStatus(string serialNumber);
        /// <summary>
        /// Reads the text-to-speech volume level as a VCPSubFunction, not an int, unlike the
        /// speaker volume getters above.
        /// </summary>
        VCPErrorCode GetTTSVolumeLevelStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the text-to-speech volume level as a VCPSubFunction choice, not a number.
        /// </summary>
        VCPErrorCode SetTTSVolumeLevelStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Read-only: this interface has no matching setter for the adapter status.
        /// </summary>
        VCPErrorCode GetTTSAdapterStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the single power-on setting; the VCPErrorCode result says whether the out value is
        /// valid.
        /// </summary>
        VCPErrorCode GetSinglePowerOnSettings(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the single power-on setting as a VCPSubFunction.
        /// </summary>
        VCPErrorCode SetSinglePowerOnSettings(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the hot-plug initiate setting, which is separate from GetHotPlugDetection above.
        /// </summary>
        VCPErrorCode GetHotPlugInitiateSetting(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the hot-plug initiate setting; a value read with the getter can be passed back
        /// unchanged.
        /// </summary>
        VCPErrorCode SetHotPlugInitiateSetting(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the current blue channel setting into a VCPSubFunction.
        /// </summary>
        VCPErrorCode GetCurrentBlueChannelSetting(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the blue channel setting, reported through a VCPErrorCode.
        /// </summary>
        VCPErrorCode SetCurrentBlueChannelSetting(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Returns the PbP or PIP input sources as a list, presumably one entry per window,
        /// although the contract does not state this. The VCPErrorCode says whether the list can be
        /// used.
        /// </summary>
        VCPErrorCode GetPbPOrPIPInputSourceSettings(string serialNumber, out List<VCPSubFunction> inputSourceSettings);
        /// <summary>
        /// Takes the whole list of input sources in one call. A list read with the getter above can
        /// be changed and passed back.
        /// </summary>
        VCPErrorCode SetPbPOrPIPInputSourceSettings(string serialNumber, List<VCPSubFunction> inputSourceSettings);
        /// <summary>
        /// Takes only the serial number; like ToggleTTSStatus, the effect depends on the display's
        /// current state.
        /// </summary>
        VCPErrorCode TogglePbPOrPIPSettings(string serialNumber);
        /// <summary>
        /// Returns readiness as a plain bool, with no error code. Callers can poll it before
        /// sending settings to a display that has just been connected or switched.
        /// </summary>
        bool IsDisplayReady(string serialNumber);
        /// <summary>
        /// Reads the current DisplayPort mode; the out value is meaningful only when the code
        /// reports success.
        /// </summary>
        VCPErrorCode GetCurrentDisplayPortMode(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Named SetDisplayPortMode without "Current", unlike its getter, but it pairs with
        /// GetCurrentDisplayPortMode.
        /// </summary>
        VCPErrorCode SetDisplayPortMode(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Capability check as a plain bool; a false result is the same for "unsupported" and
        /// "could not ask".
        /// </summary>
        bool IsHDRCalibrationSupported(string serialNumber);
        /// <summary>
        /// Reads the HDR setting into a VCPSubFunction, checked through the VCPErrorCode.
        /// </summary>
        VCPErrorCode GetHDRSettings(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the HDR setting as a VCPSubFunction and reports a VCPErrorCode.
        /// </summary>
        VCPErrorCode SetHDRSettings(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads presence detection status; the value is a VCPSubFunction and the outcome a
        /// VCPErrorCode.
        /// </summary>
        VCPErrorCode GetPresenceDetectionStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes presence detection status; pair it with the getter to restore an earlier state.
        /// </summary>
        VCPErrorCode SetPresenceDetectionStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Returns two values from one call: an OnOffStatus and a string sync type. Both out values
        /// should be used only when the VCPErrorCode signals success.
        /// </summary>
        VCPErrorCode GetSyncingStatus(string serialNumber, out OnOffStatus status, out string syncType);
        /// <summary>
        /// Reads the PIP window position as a VCPSubFunction choice.
        /// </summary>
        VCPErrorCode GetPIPPosition(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the PIP window position; the same VCPSubFunction values as the getter are passed
        /// back in.
        /// </summary>
        VCPErrorCode SetPIPPosition(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the PIP window size as a VCPSubFunction choice.
        /// </summary>
        VCPErrorCode GetPIPSize(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the PIP window size as a VCPSubFunction choice.
        /// </summary>
        VCPErrorCode SetPIPSize(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the audio menu status as a VCPSubFunction, with a VCPErrorCode result.
        /// </summary>
        VCPErrorCode GetAudioMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the audio menu status; pair it with the getter to restore an earlier state.
        /// </summary>
        VCPErrorCode SetAudioMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Reads the HDR clipping level as a VCPSubFunction choice, not as a number.
        /// </summary>
        VCPErrorCode GetHDRClippingLevel(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Writes the HDR clipping level; the outcome is a VCPErrorCode.
        /// </summary>
        VCPErrorCode SetHDRClippingLevel(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Returns the preferred resolution as a string with a bool for success. The string can be
        /// compared with the value from GetResolution.
        /// </summary>
        bool GetPreferredResolution(string serialNumber, out string preferredResolution);
        /// <summary>
        /// Reads whether pixel refresh is running into a VCPSubFunction; check the VCPErrorCode
        /// first.
        /// </summary>
        VCPErrorCode GetPixelRefreshRunningStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Starts a pixel refresh and returns only a VCPErrorCode; progress is read with
        /// GetPixelRefreshRunningStatus.
        /// </summary>
        VCPErrorCode StartPixelRefresh(string serialNumber);
        /// <summary>
        /// Despite the query-like name, this takes a Boolean status as input and has no out
        /// parameter, so the only result is the VCPErrorCode.
        /// </summary>
        VCPErrorCode IsPixelRefreshRunning(string serialNumber, Boolean status);
        /// <summary>
        /// Takes a VCPMasterFunction to choose which user-defined preset to name. The name comes
        /// back in the out string, and the bool result reports success.
        /// </summary>
        bool GetUserDefinedColorPresetName(string serialNumber, VCPMasterFunction userDefinedPresetEnum, out string userDefinedPresetName);
        /// <summary>
        /// Read-only: this interface has no matching setter for the RGB bias value.
        /// </summary>
        VCPErrorCode GetRGBBias(string serialNumber, out VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Takes no serial number and returns void, so it acts at system level, like
        /// SetSystemVolume, with no success signal.
        /// </summary>
        void SetMasterVolumeMute(bool value);
        /// <summary>
        /// A separate member from InitializeDesktopPartition above. Callers using desktop
        /// partitions may need both, and the contract does not say in which order.
        /// </summary>
        void InitializeDesktopPartitionSettings();
        /// <summary>
        /// To fetch latest recipe firmware
        /// </summary>
        /// <returns></returns>
        Task<string> GetRecipieFirmwareVersion();
    }
}
