/*
 * The device members of IDisplayControls beside its settings: the firmware update of the display
 * InitializeFWUpdateService names, checked against the download server's firmware manifest
 * (FirmwareManifest.json under MonitorHelper.BaseFtpUrl, one entry per model with its version and
 * package) and flashed by the updater in that package through the installer handler; the firmware
 * update on reconnection; resets; cameras; the calibration report and presets; the monitor's
 * network address, USB link and OSD sync.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Scheduler;
using IXVEVO.ExternalDisplayControl.MediaFoundation;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Model.Calibration;
using IXVEVO.ExternalDisplayControl.Model.Camera;
using IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate;
using MediaFoundation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace IXVEVO.ExternalDisplayControl
{
    public partial class DisplayControls
    {
        private const string FirmwareManifestFile = "FirmwareManifest.json";
        private string firmwareSerialNumber;
        private JObject firmwareEntry;

        public CalibrationHandler Calibration { get; set; }

        public ICameraHandler CameraHandler { get; set; }

        public IPowerSchedulerHandler PowerSchedulerHandler { get; set; }

        private static string FirmwareFolder => Path.Combine(Path.GetTempPath(), "IXVEVO", "firmware");

        public void InitializeFWUpdateService(string serialNumber)
        {
            firmwareSerialNumber = serialNumber;
            firmwareEntry = null;
        }

        public bool CheckFirmwareUpdateAvailable()
        {
            return CheckFirmwareUpdateAvailableWithStatus().Result == FirmwareUpdateError.Success;
        }

        /// <summary>
        /// Finds the display's model in the manifest and compares the version there with the
        /// display's firmware level.
        /// </summary>
        public async Task<FirmwareUpdateError> CheckFirmwareUpdateAvailableWithStatus()
        {
            firmwareEntry = null;
            string manifest = await FTPDownloadHandler.ReadFromFTP(new UriBuilder(MonitorHelperInstance.BaseFtpUrl.Uri.ToString().TrimEnd('/') + "/" + FirmwareManifestFile));
            if (string.IsNullOrEmpty(manifest))
            {
                return FirmwareUpdateError.NoManifestFile;
            }
            JToken devices;
            try
            {
                devices = JToken.Parse(manifest)["Devices"];
            }
            catch (JsonException ex)
            {
                _logger?.LogException(ex);
                return FirmwareUpdateError.ManifestParsingFailure;
            }
            if (!(devices is JArray) || devices.Any(device => !(device is JObject) || device["Model"] == null || device["Version"] == null || device["File"] == null))
            {
                return FirmwareUpdateError.ManifestSyntaxMismatch;
            }
            if (firmwareSerialNumber == null || !MonitorHelperInstance.GetMonitorInfo(firmwareSerialNumber, out MonitorInfo monitor)
                || !(devices.FirstOrDefault(device => (string)device["Model"] == monitor.ModelName) is JObject entry))
            {
                return FirmwareUpdateError.NoUpdateForDevice;
            }
            if (!GetFirmwareVersion(firmwareSerialNumber, out string currentVersion) || !FTPDownloadHandler.CheckFTPVersion(currentVersion, (string)entry["Version"]))
            {
                return FirmwareUpdateError.DeviceFwAlreadyUptoDate;
            }
            firmwareEntry = entry;
            return FirmwareUpdateError.Success;
        }

        public FirmwareFlashStatus DownloadAndFlash()
        {
            return Flash(string.Empty);
        }

        public FirmwareFlashStatus DownloadAndSilentFlash()
        {
            return Flash("/silent");
        }

        /// <summary>
        /// The firmware version the manifest offers for the display InitializeFWUpdateService named.
        /// </summary>
        public async Task<string> GetRecipieFirmwareVersion()
        {
            return firmwareEntry == null && await CheckFirmwareUpdateAvailableWithStatus() != FirmwareUpdateError.Success ? string.Empty : (string)firmwareEntry["Version"];
        }

        /// <summary>
        /// Remembers the firmware update to run when the display is connected again, after
        /// t_detect seconds of detection and t_start seconds of start; without both it is dropped.
        /// </summary>
        public bool UpdateDisconnectedFirmware(string serialNumber, int? t_detect = null, int? t_start = null)
        {
            string file = SavedSettingsFile(serialNumber) + ".firmware";
            if (t_detect == null || t_start == null)
            {
                File.Delete(file);
                return true;
            }
            Directory.CreateDirectory(SavedSettingsFolder);
            File.WriteAllText(file, JsonConvert.SerializeObject(new[] { t_detect.Value, t_start.Value }));
            return true;
        }

        /// <summary>
        /// status is 1 when an update on reconnection is pending for the display, 0 otherwise.
        /// </summary>
        public bool GetDisconnectedFirmwareUpdateStatus(string serialNumber, out int status)
        {
            status = File.Exists(SavedSettingsFile(serialNumber) + ".firmware") ? 1 : 0;
            return true;
        }

        public bool GetFlashingModes(out List<FlashingModes> supportingFlashingModes)
        {
            supportingFlashingModes = new List<FlashingModes>();
            return true;
        }

        /// <summary>
        /// Resets the monitor to its factory values, and the camera too when its id is given.
        /// </summary>
        public bool ExecuteFactoryReset(string serialNumber, string cameraDeviceID = null)
        {
            bool result = MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.RestoreFactoryDefault, serialNumber, 1);
            return cameraDeviceID == null ? result : ExecuteCameraReset(serialNumber, cameraDeviceID) && result;
        }

        public bool ExecuteCameraReset(string serialNumber, string cameraDeviceID)
        {
            return CameraHandler != null && CameraHandler.ExecuteCameraReset(cameraDeviceID);
        }

        public List<CameraDetails> GetSupportedCamerasVidPid()
        {
            MFDevice[] cameras = MFDevice.GetDevicesOfCat(MFExtern.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID) ?? new MFDevice[0];
            return cameras.Where(camera => camera.DevicePath != null).Select(camera => new CameraDetails(camera.DevicePath)).ToList();
        }

        public bool GetCalibrationReportJson(string serialNumber, Presets preset, out string report)
        {
            return Calibration.GetCalibrationReportJson(serialNumber, preset, out report);
        }

        /// <summary>
        /// The report as text: the preset's name, then each pattern's name and colour difference.
        /// </summary>
        public bool GetCalibrationReport(string serialNumber, Presets preset, out string report)
        {
            report = string.Empty;
            if (!GetCalibrationReportJson(serialNumber, preset, out string json))
            {
                return false;
            }
            var data = JsonConvert.DeserializeObject<DisplayCenter.Common.Models.CalibrationReportData>(json);
            report = string.Join(Environment.NewLine, new[] { data.PresetName }.Concat(data.PatternData.Select(pattern => $"{pattern.PatternName}: {pattern.PatternValue:F2}")));
            return true;
        }

        public void GetElectronicCalibrationPresets(string serialNumber, out List<string> presetNames)
        {
            presetNames = Calibration.GetUserCalibrationPresetNames(serialNumber) ? Calibration.GetPresetNames() : new List<string>();
        }

        public VCPErrorCode GetElectronicCalibrationSupportStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            return GetChoiceWithErrorCode(serialNumber, VCPMasterFunction.CalibrationReportSupportStatus, out vcpSubFunction);
        }

        /// <summary>
        /// The name of a user-defined colour preset: the feature's name in the monitor's
        /// capabilities.
        /// </summary>
        public bool GetUserDefinedColorPresetName(string serialNumber, VCPMasterFunction userDefinedPresetEnum, out string userDefinedPresetName)
        {
            userDefinedPresetName = MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor)
                ? monitor.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == userDefinedPresetEnum)?.FeatureName ?? string.Empty : string.Empty;
            return userDefinedPresetName.Length > 0;
        }

        /// <summary>
        /// The address of the monitor's built-in network adapter, known by the model name in its
        /// description.
        /// </summary>
        public bool GetMACAddress(string serialNumber, out string macAddress)
        {
            NetworkInterface adapter = MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitor) && !string.IsNullOrEmpty(monitor.ModelName)
                ? NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(item => item.Description.Contains(monitor.ModelName)) : null;
            macAddress = adapter == null ? string.Empty : string.Join(":", adapter.GetPhysicalAddress().GetAddressBytes().Select(part => part.ToString("X2")));
            return adapter != null;
        }

        /// <summary>
        /// The monitor's USB upstream link: its USB hub answers.
        /// </summary>
        public bool GetUSBConnectionStatus(string serialNumber)
        {
            return Calibration.CheckWindowsServiceConnection(serialNumber);
        }

        /// <summary>
        /// Whether the OSD auto sync follows this monitor.
        /// </summary>
        public VCPErrorCode GetSyncingStatus(string serialNumber, out OnOffStatus status, out string syncType)
        {
            bool following = (OSDAutoSync as OSDAutoSyncHandler)?.FollowedSerialNumber == serialNumber;
            status = following ? OnOffStatus.ON : OnOffStatus.OFF;
            syncType = following ? "OSD" : string.Empty;
            return VCPErrorCode.Success;
        }

        /// <summary>
        /// Turns the monitor's own rotation sensing on or off; the interval goes to the log.
        /// </summary>
        public bool ExecuteAutoPivot(string serialNumber, bool IsEnabled, int interval)
        {
            _logger.WriteLog(EventLevel.Informational, $"DisplayControls : ExecuteAutoPivot {serialNumber} {IsEnabled} every {interval}");
            return SetChoice(serialNumber, VCPMasterFunction.AutoPivotCapability, IsEnabled ? VCPSubFunction.On : VCPSubFunction.Off);
        }

        private FirmwareFlashStatus Flash(string arguments)
        {
            if (firmwareEntry == null && !CheckFirmwareUpdateAvailable())
            {
                return FirmwareFlashStatus.FAILED;
            }
            UriBuilder package = new UriBuilder(MonitorHelperInstance.BaseFtpUrl.Uri.ToString().TrimEnd('/') + "/" + (string)firmwareEntry["File"]);
            if (FTPDownloadHandler.DownloadApplication(FirmwareFolder, package).Result != FirmwareFlashStatus.FlashSuccess)
            {
                return FirmwareFlashStatus.FAILED;
            }
            string fileName = Path.GetFileName(package.Uri.LocalPath);
            string updater;
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(FirmwareFolder, fileName)))
            {
                updater = archive.Entries.Select(entry => entry.FullName).FirstOrDefault(name => name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
            }
            return updater != null && InstallerHandler.StartInstallThread(FirmwareFolder, updater, fileName, $"{firmwareSerialNumber} {arguments}".Trim()).Result
                ? FirmwareFlashStatus.FlashSuccess : FirmwareFlashStatus.FAILED;
        }
    }
}
