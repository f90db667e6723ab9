using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Models.Calibration;
using System;
using System.Collections.Generic;
using static IXVEVO.DisplayCenter.SDKBridge.Handlers.CalibrationHandler;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// Calibration handler interface.
    /// </summary>
    public interface ICalibrationHandler
    {
        /// <summary>
        /// Colorimeter mode check status
        /// </summary>
        event CalibrationMeterMessageEventHandler Xritei1ProMeterCheckStatusChanged;

        /// <summary>
        /// Event will be used to know the status of GL Hub Driver Download.
        /// </summary>
        event EventStatusEventHandler GLHubDriverDownloadStatusChanged;

        /// <summary>
        /// Event will be used to know the status of GL Hub Driver Installation.
        /// </summary>
        event EventStatusEventHandler GLHubDriverInstallationStatusChanged;

        /// <summary>
        /// Event will be used to know the status of Simulated device Download.
        /// </summary>
        event SimDeviceDownloadStatusHandler SimDeviceDownloadHandlerStatusChanged;

        /// <summary>
        /// Calibration status.
        /// </summary>
        event CalibrationStatusEventHandler CalibrationStatusChanged;

        /// <summary>
        /// Indicates calibration failed.
        /// </summary>
        event EventHandler CalibrationFailed;

        /// <summary>
        /// Indicates initialization completed.
        /// </summary>
        event CalibrationPresetMessageEventHandler CalibrationInitializationCompleted;

        /// <summary>
        /// Indicates printing error occured during intialization.
        /// </summary>
        event CalibrationErrorMessageEventHandler CalibrationInitializationErrorOccurred;

        /// <summary>
        /// Indicates initialization started.
        /// </summary>
        event EventHandler CalibrationInitializationStarted;

        /// <summary>
        /// Indicates color preset read completed.
        /// </summary>
        event CalibrationMeterMessageEventHandler CalibrationPresetReadCompleted;

        /// <summary>
        /// Indictaes validation succeeded.
        /// </summary>
        event CalibrationValidationEventHandler CalibrationSucceeded;

        /// <summary>
        /// Indicates user calibration data fetched.
        /// </summary>
        event EventHandler UserCalibrationDataFetchingCompleted;

        /// <summary>
        /// Indicates calibration data fetching started.
        /// </summary>
        event EventHandler UserCalibrationDataFetchingStarted;

        /// <summary>
        /// Validation error event.
        /// </summary>
        event ValidationErrorEventHandler ValidationFailed;

        /// <summary>
        /// Indicates validation succeeded.
        /// </summary>
        event CalibrationValidationEventHandler ValidationSucceeded;

        /// <summary>
        /// Indicates meter detection failed.
        /// </summary>
        event CalibrationMeterMessageEventHandler MeterDetectionFailed;

        /// <summary>
        /// Indicates meter detection succeeded.
        /// </summary>
        event CalibrationMeterMessageEventHandler MeterDetectionSucceeded;

        /// <summary>
        /// Calibration reminder
        /// </summary>
        CalibrationReminder CalibrationReminder { get;  set; }

        /// <summary>
        /// C10 Device
        /// </summary>
        Device SelectedDevice { get; set; }

        /// <summary>
        /// Simulated device
        /// </summary>
        SimulatedDevice SimulatedDevice { get; set; }

        /// <summary>
        /// Check whether the calibration validation can be executed
        /// </summary>
        /// <param name="serialNumber">Serial Number of the product</param>
        /// <returns>True if validation can be executed, else False</returns>
        bool CanExecuteValidation(string serialNumber);

        /// <summary>
        /// Check the status of Pantone Service
        /// </summary>
        /// <param name="serialNumber">Serial Number of the product</param>
        /// <returns>True if Connected, False if not connected</returns>
        bool CheckWindowsServiceConnection(string serialNumber);

        /// <summary>
        /// Create ICC Profile
        /// </summary>
        /// <returns>True if ICC Profile Created Successfully</returns>
        bool CreateIccProfile();

        /// <summary>
        /// Method used to detect and Initialize the Colorimeter Usage type
        /// </summary>
        void DetectColoriMeter();

        /// <summary>
        /// Execute Pofile Read from Meter to get the inital values
        /// </summary>
        void ExecutePresetReadOnReCalibrate();

        /// <summary>
        /// Method to Execute X-Rite i1 Pro Miss Validation
        /// </summary>
        void ExecuteXritei1Pro();

        /// <summary>
        /// Get The Current Value of Gamut and White Point
        /// </summary>
        void FetchUserCalibrationPresets(string serialNumber);

        /// <summary>
        /// Get Count + Preset Name Information
        /// </summary>
        /// <param name="serialNumber">Serial number</param>
        /// <param name="result">Dictionary of result with Key: Count of the Preset and Value: Preset name</param>
        /// <returns>True if Successful else False</returns>
        bool GetColorPresetInformation(string serialNumber, out Dictionary<int, string> result);

        /// <summary>
        /// Get Count of the Maximum Preset count count
        /// </summary>
        /// <param name="serialNumber">Serial number</param>
        /// <returns>Count of the Maximum Preset</returns>
        int GetMaximumPresetCount(string serialNumber);

        /// <summary>
        /// Get Count of all the Preset count count
        /// </summary>
        /// <returns>Count of all the Preset</returns>
        int GetPresetCount();

        /// <summary>
        /// Get The Preset Names
        /// </summary>
        /// <returns>The List of Preset Names</returns>
        List<string> GetPresetNames();

        /// <summary>
        /// Get the Simulated Devices list
        /// </summary>
        /// <returns>Simulated Devices list</returns>
        List<string> GetSimulatedDevices();

        /// <summary>
        /// Get User Calibration Preset Names
        /// </summary>
        /// <param name="serialNumber">The Serial Number</param>
        /// <returns>True if Successful else False</returns>
        bool GetUserCalibrationPresetNames(string serialNumber);

        /// <summary>
        /// Install GL hub Driver
        /// </summary>
        /// <param name="serialNumber">Serial Number of the product</param>
        void InstallGLHubDriver(string serialNumber);

        /// <summary>
        /// Check if Calibration is supported or not
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <param name="isHDR">If its HDR mode</param>
        /// <returns>True if Supported, False if Not</returns>
        bool IsCalibrationSupported(string serialNumber, bool isHDR = false);

        /// <summary>
        /// To get HDR Status
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <returns>True if HDR is enabled, false otherwise</returns>
        bool IsHDREnabled(string serialNumber);

        /// <summary>
        /// Read Monitor data
        /// </summary>
        /// <param name="serialNumber">Serial Number of the product</param>
        /// <param name="calibrationMode">Calibration Mode type</param>
        void ReadMonitorData(string serialNumber, CalibrationEnums.CalibrationMode calibrationMode);

        /// <summary>
        /// Reset All the Calibration Values
        /// </summary>
        void ResetCalibrationValues();

        /// <summary>
        /// Set Brightness value
        /// </summary>
        /// <param name="brightnessValue">Brightness value</param>
        void SetBrightnessValue(int brightnessValue);

        /// <summary>
        /// Update the selected Preset
        /// </summary>
        /// <param name="modPresetName">Preset Name</param>
        /// <param name="presetNum">Preset Count</param>
        void SetCalibrationPreset(string modPresetName, int presetNum);

        /// <summary>
        /// Get Preset Name
        /// </summary>
        /// <param name="presetName">The preset Name</param>
        void GetCalibrationPresetName(out string presetName);

        /// <summary>
        /// Update Preset Name
        /// </summary>
        /// <param name="presetName">The Preset Name</param>
        void SetCalibrationPresetName(string presetName);

        /// <summary>
        /// Update Simulated Device Values
        /// </summary>
        void SetCalibrationSimDataFinalValues();

        /// <summary>
        /// Set Calibration Type in the calibration model
        /// </summary>
        /// <param name="calibrationType">Calibration Type</param>
        void SetCalibrationType(string calibrationType);

        /// <summary>
        /// Set Custom Gamut Values in the calibration model
        /// </summary>
        /// <param name="redX">Red Color x value</param>
        /// <param name="redY">Red Color y value</param>
        /// <param name="greenX">Green Color x value</param>
        /// <param name="greenY">Green Color y value</param>
        /// <param name="blueX">Blue Color x value</param>
        /// <param name="blueY">Blue Color y value</param>
        void SetCustomGamutValues(string redX, string redY, string greenX, string greenY, string blueX, string blueY);

        /// <summary>
        /// Set Custom White Point Values in the calibration model
        /// </summary>
        /// <param name="whiteX">white Color x value</param>
        /// <param name="whiteY">white Color y value</param>
        void SetCustomWhitePointValues(string whiteX, string whiteY);

        /// <summary>
        /// Update Gamma Value
        /// </summary>
        /// <param name="gammaType">Gamma Type</param>
        void SetGammaType(string gammaType);

        /// <summary>
        /// Update Gamma Value
        /// </summary>
        /// <param name="gammaValue">Gamma Value</param>
        void SetGammaValue(string gammaValue);

        /// <summary>
        /// Set Gamut Type to the calibration values
        /// </summary>
        /// <param name="gamutType">Gamut Type</param>
        void SetGamutType(string gamutType);

        /// <summary>
        /// Set LightBright Type value
        /// </summary>
        /// <param name="lightBrightType">LightBright Type</param>
        void SetLightBrightTypeValue(string lightBrightType);

        /// <summary>
        /// Set LightBright value
        /// </summary>
        /// <param name="lightBrightValue">LightBright Value</param>
        void SetLightBrightValue(string lightBrightValue);

        /// <summary>
        /// Update the selected Simulated Device
        /// </summary>
        /// <param name="deviceName">Simulated Device name to be selected</param>
        void SetSelectedSimulateDevice(string deviceName);

        /// <summary>
        /// Update the White Point Values
        /// </summary>
        /// <param name="whitePoint">White Point Value</param>
        void SetWhitePoint(string whitePoint);

        /// <summary>
        /// Set Work Type value
        /// </summary>
        /// <param name="workTypeValue">Work Type Value</param>
        void SetWorkTypeValue(string workTypeValue);

        /// <summary>
        /// Start Calibration process
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <returns>An ErrorCode Enum value representing the status of the call.</returns>
        ErrorCode StartCalibration(string serialNumber);

        /// <summary>
        /// This method starts the device Download
        /// </summary>
        void StartDownloadSimulatedDeviceFile();

        /// <summary>
        /// Stop reading the data
        /// </summary>
        void StopReadingData();

        /// <summary>
        /// Start Calibraton Validation process
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        void ValidateCalibration(string serialNumber);

        /// <summary>
        /// Get Supported Instrument List
        /// </summary>
        /// <returns>List of Supported Instrument</returns>
        List<string> GetSupportedInstrumentList();

        /// <summary>
        /// Set Initial Mode and its config
        /// </summary>
        /// <param name="meter">Meter Type</param>
        /// <param name="profileId">Profile Id</param>
        /// <returns>true if Success else false</returns>
        bool SetProfile(CalibrationEnums.ColoriMeterTypes meter, string profileId);

        /// <summary>
        /// Read profiles form selected meter
        /// </summary>
        /// <param name="meter">Meter Type</param>
        /// <returns>Available Profile Names in Dictionary</returns>
        Dictionary<string, string> GetProfiles(CalibrationEnums.ColoriMeterTypes meter);

        /// <summary>
        /// Read Channel form selected meter
        /// </summary>
        /// <param name="meter">Meter Type</param>
        /// <returns>Available Channle Names in Dictionary</returns>
        Dictionary<int, string> ReadChannels(CalibrationEnums.ColoriMeterTypes meter);

        /// <summary>
        /// Get Selected channel Id from selected meter
        /// </summary>
        /// <param name="meter">Meter Type</param>
        /// <returns>Selected Channel ID</returns>
        int GetCurrentChannel(CalibrationEnums.ColoriMeterTypes meter);

        /// <summary>
        /// Set Selected channel Id from selected meter
        /// </summary>
        /// <param name="meter">Meter Type</param>
        /// <param name="channelId">Channle Id</param>
        void SetChannel(CalibrationEnums.ColoriMeterTypes meter, int channelId);

        /// <summary>
        /// Set the Factory Calibration Status to False
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <returns>An ErrorCode Enum value representing the status of the call.</returns>
        ErrorCode StartInstrumentLessCalibration(string serialNumber);
    }
}
