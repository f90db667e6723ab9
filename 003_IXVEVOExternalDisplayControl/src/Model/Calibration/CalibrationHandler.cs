/*
 * Colour calibration of a monitor. The client first sets the targets (gamut, white point, gamma,
 * brightness, preset name), then starts a calibration: the monitor's calibration channel (part
 * 006) takes the brightness and shows each patch with the scaler's colour processing bypassed, a
 * colorimeter measures it, and the gamma tables and panel information that take the target to the
 * panel are uploaded and saved on the monitor. The patches are measured again through them, and
 * their colour differences to the targets come back in CalibrationSucceeded. The result is saved
 * as the monitor's calibration report (GetCalibrationReportJson of DisplayControls) and restarts its
 * calibration reminder. A validation measures the same patches again. Progress and errors are
 * raised as events; the simulated devices of an instrument-less calibration come from the download
 * server's simulation folder.
 */
using GammaGamutIndex = IXVEVO.DisplayCenter.Common.Enums.GammaGamutIndex;
using IXVEVO.DisplayCenter.Common.Models;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.CalibrationSupport;
using ValidationData = IXVEVO.ExternalDisplayControl.CalibrationSupport.ValidationData;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Helper;
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Calibration;
using IXVEVO.ExternalDisplayControl.Model.Installer;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.Stubs.SimulatedColoriMeter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;
using DownloadStatus = IXVEVO.ExternalDisplayControl.Enumerations.DownloadStatus;
using Status = IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Status;

namespace IXVEVO.ExternalDisplayControl.Model.Calibration
{
    public class CalibrationHandler
    {
        private const MonitorScalarTypes Scalar = MonitorScalarTypes.MediaTek;

        /// <summary>
        /// The measured patches: name, 8-bit colour and category (the report's colour checker and
        /// grayscale charts read the categories by these names).
        /// </summary>
        private static readonly (string Name, int R, int G, int B, string Category)[] Patches =
        {
            ("Red 100", 255, 0, 0, "ColorChecker"), ("Green 100", 0, 255, 0, "ColorChecker"), ("Blue 100", 0, 0, 255, "ColorChecker"),
            ("Gray 25", 64, 64, 64, "Grayscale"), ("Gray 50", 128, 128, 128, "Grayscale"), ("Gray 75", 191, 191, 191, "Grayscale"),
            ("White 100", 255, 255, 255, "Grayscale")
        };

        private static readonly Dictionary<string, double[]> Gamuts = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "sRGB/BT.709", new[] { 0.64, 0.33, 0.30, 0.60, 0.15, 0.06 } },
            { "P3", new[] { 0.680, 0.320, 0.265, 0.690, 0.150, 0.060 } },
            { "AdobeRGB", new[] { 0.64, 0.33, 0.21, 0.71, 0.15, 0.06 } },
            { "BT.2020", new[] { 0.708, 0.292, 0.170, 0.797, 0.131, 0.046 } },
            { "BT2020", new[] { 0.708, 0.292, 0.170, 0.797, 0.131, 0.046 } },
            { "BT601", new[] { 0.630, 0.340, 0.310, 0.595, 0.155, 0.070 } }
        };

        private static readonly Dictionary<string, double[]> WhitePoints = new Dictionary<string, double[]>
        {
            { "D65", new[] { 0.3127, 0.3290 } }, { "D55", new[] { 0.3324, 0.3474 } }, { "D50", new[] { 0.3457, 0.3585 } }, { "DCI", new[] { 0.314, 0.351 } }
        };

        private readonly ILogger _logger = CreatorFactory.loggerInstance;
        private readonly SimDeviceDownloadHandler simDeviceDownloadHandler = new SimDeviceDownloadHandler();
        private CalibrationSummaryData summary;
        private string calibrationType, workType, lightBrightType, lightBrightValue, gammaType;
        private double[] customGamut, customWhitePoint;
        private int brightness, presetNumber;
        private volatile bool stopReading;
        private bool hdr;
        private double[,] lastMeasurement;

        public event Action<ExecutionStatus> GLHubDriverDownloadStatusChanged;
        public event Action<ExecutionStatus> GLHubDriverInstallationStatusChanged;
        public event EventHandler UserCalibrationDataFetchingStarted;
        public event EventHandler UserCalibrationDataFetchingCompleted;
        public event EventHandler CalibrationInitializationStarted;
        public event Action<int> CalibrationPresetReadCompleted;
        public event Action<string[], int> CalibrationInitializationCompleted;
        public event Action<int> CalibrationInitializationErrorOccurred;
        public event Action<CalibrationStatus> CalibrationStatusChanged;
        public event Action<int> MeterDetectionFailed;
        public event Action<int> MeterDetectionSucceeded;
        public event Action<int> Xritei1ProMeterCheckStatusChanged;
        public event Action<List<ValidationData>> CalibrationSucceeded;
        public event EventHandler CalibrationFailed;
        public event Action<List<ValidationData>> ValidationSucceeded;
        public event Action<Status> ValidationFailed;
        public event Action<DownloadStatus> SimDeviceDownloadHandlerStatusChanged;

        public CalibrationHandler()
        {
            CalibrationLogger.Instance.Logger = CalibrationLogger.Instance.Logger ?? _logger;
            CalibrationReminder = new CalibrationReminder();
            CalibrationStatusNotifier.Instance.SimDeviceDownloadStatusChanged += status => SimDeviceDownloadHandlerStatusChanged?.Invoke(
                status == ColorCalibration.Common.DownloadStatus.Started ? DownloadStatus.Downloading
                : status == ColorCalibration.Common.DownloadStatus.Successful ? DownloadStatus.DownloadSuccessful
                : status == ColorCalibration.Common.DownloadStatus.None ? DownloadStatus.CheckForDownload : DownloadStatus.ConnectionError);
            ResetCalibrationValues();
        }

        public CalibrationReminder CalibrationReminder { get; set; }

        public SimulatedDevice SimulatedDevice => simDeviceDownloadHandler.SimulatedDevice;

        public Device SelectedDevice { get; private set; }

        /// <summary>
        /// The colorimeter found on this machine: with IXVEVO_MONITOR_DEVICE=simulated the
        /// simulated monitor's; no instrument driver is built in otherwise.
        /// </summary>
        internal static IColoriMeter FindColoriMeter()
        {
            return "simulated".Equals(Environment.GetEnvironmentVariable("IXVEVO_MONITOR_DEVICE"), StringComparison.OrdinalIgnoreCase) ? new SimulatedColoriMeter() : null;
        }

        private static string ReportFile(string serialNumber, Presets preset)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IXVEVO", "IXVEVO External Control", "Calibration");
            return Path.Combine(folder, $"{string.Concat(serialNumber.Split(Path.GetInvalidFileNameChars()))}_{preset}.json");
        }

        public bool IsCalibrationSupported(string serialNumber, bool isHDR = false)
        {
            return OpenMonitor(serialNumber, isHDR) == Status.Success;
        }

        public bool CheckWindowsServiceConnection(string serialNumber)
        {
            return OpenMonitor(serialNumber) == Status.Success;
        }

        public bool IsHDREnabled(string serialNumber)
        {
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.HDR, out VCPSubFunction value) && value == VCPSubFunction.HDROn;
        }

        /// <summary>
        /// Downloads the GL hub driver package from the download server and runs its installer.
        /// </summary>
        public void InstallGLHubDriver(string serialNumber)
        {
            Task.Run(() =>
            {
                GLHubDriverDownloadStatusChanged?.Invoke(ExecutionStatus.Started);
                using (GLDriverDownLoader downLoader = new GLDriverDownLoader(_logger, MonitorHelper.Instance.BaseFtpUrl))
                {
                    UriBuilder driverUrl = new UriBuilder(MonitorHelper.Instance.BaseFtpUrl.Uri.ToString().TrimEnd('/') + "/" + CalibConstants.DriverZipFile);
                    FileStream package = downLoader.DownloadFile(driverUrl).Result;
                    package?.Dispose();
                    GLHubDriverDownloadStatusChanged?.Invoke(package != null ? ExecutionStatus.Completed : ExecutionStatus.Failed);
                    if (package == null)
                    {
                        return;
                    }
                }
                GLHubDriverInstallationStatusChanged?.Invoke(ExecutionStatus.Started);
                bool installed = new InstallerHandler().StartInstallThread(CalibCommon.GetServicePath(), CalibConstants.DriverEXEFile, CalibConstants.DriverZipFile).Result;
                GLHubDriverInstallationStatusChanged?.Invoke(installed ? ExecutionStatus.Completed : ExecutionStatus.Failed);
            });
        }

        public int GetPresetCount()
        {
            return UserColorPresetHandler.GetPresetNames()?.Length ?? 0;
        }

        public List<string> GetPresetNames()
        {
            return UserColorPresetHandler.GetPresetNames()?.ToList() ?? new List<string>();
        }

        public int GetMaximumPresetCount(string serialNumber)
        {
            return GetUserCalibrationPresetNames(serialNumber) ? UserColorPresetHandler.GetPresetMaxCount() : 0;
        }

        public bool GetUserCalibrationPresetNames(string serialNumber)
        {
            return SetModelName(serialNumber) && UserColorPresetHandler.GetUserCalibPresetNames(serialNumber, Scalar, out _);
        }

        public bool GetColorPresetInformation(string serialNumber, out Dictionary<int, string> result)
        {
            bool read = GetUserCalibrationPresetNames(serialNumber);
            List<string> names = GetPresetNames();
            result = Enumerable.Range(0, names.Count).ToDictionary(index => index + 1, index => names[index]);
            return read;
        }

        public void FetchUserCalibrationPresets(string serialNumber)
        {
            UserCalibrationDataFetchingStarted?.Invoke(this, EventArgs.Empty);
            GetUserCalibrationPresetNames(serialNumber);
            UserCalibrationDataFetchingCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the presets again before a recalibration and reports 1 when the read succeeded,
        /// the status the preset step goes on with, 0 otherwise.
        /// </summary>
        public void ExecutePresetReadOnReCalibrate()
        {
            CalibrationPresetReadCompleted?.Invoke(UserColorPresetHandler.GetPresetNamesAfterCalib() ? 1 : 0);
        }

        /// <summary>
        /// Opens the monitor's calibration channel and reads its presets; errors come back as the
        /// channel's Status.
        /// </summary>
        public void ReadMonitorData(string serialNumber, CalibrationMode calibrationMode)
        {
            CalibrationInitializationStarted?.Invoke(this, EventArgs.Empty);
            hdr = calibrationMode == CalibrationMode.CALIBRATION_2NDCHANNELMODE_FORHDR;
            Status status = OpenMonitor(serialNumber, hdr);
            if (status != Status.Success || !UserColorPresetHandler.GetUserCalibPresetNames(serialNumber, Scalar, out _))
            {
                CalibrationInitializationErrorOccurred?.Invoke((int)(status == Status.Success ? Status.Failure : status));
                return;
            }
            CalibrationInitializationCompleted?.Invoke(UserColorPresetHandler.GetPresetNames(), GetPresetCount());
        }

        public void ResetCalibrationValues()
        {
            summary = new CalibrationSummaryData { GamutType = "sRGB/BT.709", WhitePointType = "D65", GammaValue = "2.2" };
            calibrationType = workType = lightBrightType = lightBrightValue = gammaType = null;
            customGamut = customWhitePoint = null;
            brightness = presetNumber = 0;
        }

        public void SetCalibrationType(string calibrationType) => this.calibrationType = calibrationType;

        public void SetCalibrationPresetName(string presetName) => summary.PresetName = presetName;

        public void GetCalibrationPresetName(out string presetName) => presetName = summary.PresetName;

        public void SetCalibrationPreset(string modPresetName, int presetNum)
        {
            summary.PresetName = modPresetName;
            presetNumber = presetNum;
        }

        public void SetGamutType(string gamutType) => summary.GamutType = gamutType;

        public void SetCustomGamutValues(string redX, string redY, string greenX, string greenY, string blueX, string blueY)
        {
            customGamut = new[] { redX, redY, greenX, greenY, blueX, blueY }.Select(text => ParseNumber(text)).ToArray();
        }

        public void SetWhitePoint(string whitePoint) => summary.WhitePointType = whitePoint;

        public void SetCustomWhitePointValues(string whiteX, string whiteY) => customWhitePoint = new[] { ParseNumber(whiteX), ParseNumber(whiteY) };

        public void SetGammaValue(string gammaValue) => summary.GammaValue = gammaValue;

        public void SetGammaType(string gammaType) => this.gammaType = gammaType;

        public void SetBrightnessValue(int brightnessValue)
        {
            brightness = brightnessValue;
            summary.BrightnessValue = brightnessValue.ToString(CultureInfo.InvariantCulture);
        }

        public void SetWorkTypeValue(string workTypeValue) => workType = workTypeValue;

        public void SetLightBrightTypeValue(string lightBrightType) => this.lightBrightType = lightBrightType;

        public void SetLightBrightValue(string lightBrightValue) => this.lightBrightValue = lightBrightValue;

        public List<string> GetSupportedInstrumentList()
        {
            return Enum.GetNames(typeof(ColoriMeterTypes)).Where(name => name != nameof(ColoriMeterTypes.Unknown)).ToList();
        }

        public void DetectColoriMeter()
        {
            IColoriMeter meter = FindColoriMeter();
            if (meter != null)
            {
                MeterDetectionSucceeded?.Invoke((int)meter.MeterType);
            }
            else
            {
                MeterDetectionFailed?.Invoke((int)ColoriMeterTypes.Unknown);
            }
        }

        /// <summary>
        /// Reports the check of the X-Rite i1Pro as a status: 0 (Success) when one is connected, the
        /// value the instrument step waits for, 1 (Failure) otherwise.
        /// </summary>
        public void ExecuteXritei1Pro()
        {
            Xritei1ProMeterCheckStatusChanged?.Invoke((int)(FindColoriMeter()?.MeterType == ColoriMeterTypes.X_Rite_i1Pro ? Status.Success : Status.Failure));
        }

        public Dictionary<string, string> GetProfiles(ColoriMeterTypes meterType) => Meter(meterType)?.Profiles ?? new Dictionary<string, string>();

        public bool SetProfile(ColoriMeterTypes meterType, string profileId)
        {
            IColoriMeter meter = Meter(meterType);
            if (meter == null || !meter.Profiles.ContainsKey(profileId))
            {
                return false;
            }
            meter.Profile = profileId;
            return true;
        }

        public Dictionary<int, string> ReadChannels(ColoriMeterTypes meterType) => Meter(meterType)?.Channels ?? new Dictionary<int, string>();

        public int GetCurrentChannel(ColoriMeterTypes meterType) => Meter(meterType)?.Channel ?? 0;

        public void SetChannel(ColoriMeterTypes meterType, int channelId)
        {
            IColoriMeter meter = Meter(meterType);
            if (meter != null && meter.Channels.ContainsKey(channelId))
            {
                meter.Channel = channelId;
            }
        }

        /// <summary>
        /// Starts the measurement in the background; Success means it started, and its outcome
        /// comes in CalibrationSucceeded or CalibrationFailed, raised on the caller's
        /// synchronization context (the UI thread, whose handlers open windows).
        /// </summary>
        public ErrorCode StartCalibration(string serialNumber, bool isNewCalibration)
        {
            IColoriMeter meter = FindColoriMeter();
            CalibrationStatusChanged?.Invoke(CalibrationStatus.Initializing);
            if (meter == null || OpenMonitor(serialNumber, hdr) != Status.Success)
            {
                return ErrorCode.UnknownError;
            }
            _logger?.WriteLog(EventLevel.Informational, $"CalibrationHandler : {(isNewCalibration ? "new" : "re")}calibration of {serialNumber}, {calibrationType} {workType} preset {presetNumber} {summary.GamutType} {summary.WhitePointType} {gammaType ?? summary.GammaValue} {lightBrightType} {lightBrightValue}");
            stopReading = false;
            SynchronizationContext caller = SynchronizationContext.Current;
            Task.Run(() =>
            {
                List<ValidationData> results = Measure(serialNumber, meter, CalibrationStatus.ReadMeasurements, out CalibrationReportData report, bypass: true);
                if (results == null || !Calibrate(serialNumber, report)
                    || (results = Measure(serialNumber, meter, CalibrationStatus.ValidatingCalibData, out report)) == null)
                {
                    Raise(caller, () => CalibrationFailed?.Invoke(this, EventArgs.Empty));
                    return;
                }
                CalibrationStatusChanged?.Invoke(CalibrationStatus.SavingData);
                SaveCalibration(serialNumber, report);
                Raise(caller, () => CalibrationSucceeded?.Invoke(results));
            });
            return ErrorCode.Success;
        }

        /// <summary>
        /// Without an instrument the monitor only takes the target brightness, and the calibration
        /// is recorded without measurements.
        /// </summary>
        public ErrorCode StartInstrumentLessCalibration(string serialNumber)
        {
            CalibrationStatusChanged?.Invoke(CalibrationStatus.FetchFactoryMeasurements);
            if (OpenMonitor(serialNumber) != Status.Success || !SetBackLight())
            {
                return ErrorCode.UnknownError;
            }
            CalibrationStatusChanged?.Invoke(CalibrationStatus.SavingData);
            SaveCalibration(serialNumber, new CalibrationReportData { PresetName = summary.PresetName, PatternData = new List<PatternData>(), GamutIndex = (int)ReportPreset() });
            CalibrationSucceeded?.Invoke(new List<ValidationData>());
            return ErrorCode.Success;
        }

        public void StopReadingData()
        {
            stopReading = true;
        }

        public bool CanExecuteValidation(string serialNumber)
        {
            return FindColoriMeter() != null && File.Exists(ReportFile(serialNumber, ReportPreset()));
        }

        public void ValidateCalibration(string serialNumber)
        {
            IColoriMeter meter = FindColoriMeter();
            if (meter == null || OpenMonitor(serialNumber, hdr) != Status.Success)
            {
                ValidationFailed?.Invoke(Status.Failure);
                return;
            }
            stopReading = false;
            SynchronizationContext caller = SynchronizationContext.Current;
            Task.Run(() =>
            {
                CalibrationStatusChanged?.Invoke(CalibrationStatus.ValidationStarted);
                List<ValidationData> results = Measure(serialNumber, meter, CalibrationStatus.Validating, out _);
                if (results == null)
                {
                    Raise(caller, () => ValidationFailed?.Invoke(Status.Failure));
                    return;
                }
                Raise(caller, () => ValidationSucceeded?.Invoke(results));
            });
        }

        /// <summary>
        /// Writes an ICC v2 display profile of the last calibration's measured primaries, white and
        /// gamma into the user's colour folder.
        /// </summary>
        public bool CreateIccProfile()
        {
            CalibrationStatusChanged?.Invoke(CalibrationStatus.GeneratingIcc);
            ToneCurve(out double gamma);
            bool created = lastMeasurement != null && IccProfileWriter.Write(IccProfilePath, summary.PresetName ?? "Calibrated", lastMeasurement, gamma);
            if (created)
            {
                CalibrationStatusChanged?.Invoke(CalibrationStatus.IccProfileComplete);
            }
            return created;
        }

        public List<string> GetSimulatedDevices()
        {
            return SimulatedDevice?.Devices.Select(device => device.Name).ToList() ?? new List<string>();
        }

        public void SetSelectedSimulateDevice(string deviceName)
        {
            SelectedDevice = SimulatedDevice?.Devices.FirstOrDefault(device => device.Name == deviceName);
        }

        /// <summary>
        /// Takes the selected simulated device's primaries, white point and gamma as the targets.
        /// </summary>
        public void SetCalibrationSimDataFinalValues()
        {
            TargetPrimaries primaries = SelectedDevice?.SimulationInfo?.TargetPrimaries;
            if (primaries == null)
            {
                return;
            }
            summary.GamutType = CalibConstants.GamutCustom;
            customGamut = new[] { primaries.Rx, primaries.Ry, primaries.Gx, primaries.Gy, primaries.Bx, primaries.By }.Select(text => ParseNumber(text)).ToArray();
            summary.WhitePointType = CalibConstants.WhitePointCustom;
            customWhitePoint = new[] { ParseNumber(primaries.Wx), ParseNumber(primaries.Wy) };
            summary.GammaValue = SelectedDevice.SimulationInfo.Gamma?.GetGammaValue() ?? summary.GammaValue;
        }

        public void StartDownloadSimulatedDeviceFile()
        {
            simDeviceDownloadHandler.Path = MonitorHelper.Instance.BaseFtpUrl.Uri.ToString().TrimEnd('/') + CalibConstants.SimulationDir;
            simDeviceDownloadHandler.StartDownloadSimulatedDeviceFile();
        }

        /// <summary>
        /// The saved report of the monitor's calibration to the preset's gamut, as JSON.
        /// </summary>
        internal bool GetCalibrationReportJson(string serialNumber, Presets preset, out string report)
        {
            string file = ReportFile(serialNumber, preset);
            report = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            return report.Length > 0;
        }

        private static string IccProfilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IXVEVO", "IXVEVO External Control", "Calibration", "Calibrated.icc");

        private IColoriMeter Meter(ColoriMeterTypes meterType)
        {
            IColoriMeter meter = FindColoriMeter();
            return meter?.MeterType == meterType ? meter : null;
        }

        private static double ParseNumber(string text)
        {
            return ParseNumber(text, 0);
        }

        private static double ParseNumber(string text, double fallback)
        {
            return double.TryParse(text?.Split(' ')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : fallback;
        }

        private bool SetModelName(string serialNumber)
        {
            if (!MonitorHelper.Instance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                return false;
            }
            UserColorPresetHandler.SetModelName(monitorInfo.ModelName ?? string.Empty);
            return true;
        }

        private Status OpenMonitor(string serialNumber, bool isHDR = false)
        {
            return SetModelName(serialNumber) ? UserColorPresetHandler.InitializeDisplayHandler(serialNumber, Scalar, isHDR) : Status.Failure;
        }

        private bool SetBackLight()
        {
            CalibrationStatusChanged?.Invoke(CalibrationStatus.SetBackLight);
            return brightness <= 0 || (GLCommandHelperInstance.GLCommandHelper as GLCommandHelper)?.SetPanelLuminance((ushort)brightness) == Status.Success;
        }

        private Presets ReportPreset()
        {
            switch (summary.GamutType)
            {
                case "sRGB/BT.709": return Presets.sRGB;
                case "P3": return Presets.DisplayP3;
                case "AdobeRGB": return Presets.AdobeRGB;
                case "BT.2020":
                case "BT2020": return Presets.BT2020;
                default: return Presets.None;
            }
        }

        /// <summary>
        /// The target chromaticities: red, green, blue and white.
        /// </summary>
        private double[,] Targets()
        {
            double[] gamut = summary.GamutType == CalibConstants.GamutCustom && customGamut != null ? customGamut
                : Gamuts.TryGetValue(summary.GamutType ?? string.Empty, out double[] known) ? known : Gamuts["sRGB/BT.709"];
            double[] white = summary.WhitePointType == CalibConstants.WhitePointCustom && customWhitePoint != null ? customWhitePoint
                : WhitePoints.FirstOrDefault(entry => (summary.WhitePointType ?? string.Empty).Contains(entry.Key)).Value ?? WhitePoints["D65"];
            return new[,] { { gamut[0], gamut[1] }, { gamut[2], gamut[3] }, { gamut[4], gamut[5] }, { white[0], white[1] } };
        }

        /// <summary>
        /// Sets the backlight, shows and measures each patch (with bypass, the panel itself, past
        /// the scaler's colour processing), and compares it with its target: a primary with the
        /// target primary, a gray with the target white. The colour difference is
        /// CIEDE2000 in L*a*b* of the measured white, and ΔE ITP in cd/m² for an HDR run (one read
        /// in HDR mode); a gray's luminance is also compared with the target tone curve. Null when
        /// a step fails or the reading is stopped.
        /// </summary>
        private List<ValidationData> Measure(string serialNumber, IColoriMeter meter, CalibrationStatus status, out CalibrationReportData report, bool bypass = false)
        {
            report = null;
            if (!SetBackLight() || !GLCommandHelperInstance.SetHdrCommandHelper(serialNumber, out _) || !(GLCommandHelperInstance.GLCommandHelper is GLHDRCommandHelper helper)
                || (bypass && helper.SetColorBypass() != Status.Success))
            {
                return null;
            }
            CalibrationStatusChanged?.Invoke(status);
            double[,] targets = Targets();
            GammaGamutIndex toneCurve = ToneCurve(out double gamma);
            double[][] measured = new double[Patches.Length][];
            for (int i = 0; i < Patches.Length; i++)
            {
                var patch = Patches[i];
                if (stopReading || helper.ShowHDRColor((ushort)patch.R, (ushort)patch.G, (ushort)patch.B) != Status.Success
                    || !meter.Measure(out double x, out double y, out double z))
                {
                    GLCommandHelperInstance.ResetHandler();
                    return null;
                }
                measured[i] = new[] { x, y, z };
            }
            GLCommandHelperInstance.ResetHandler();
            double[] white = measured[Patches.Length - 1];
            List<ValidationData> results = new List<ValidationData>();
            Func<int, double> nits = level => white[1] * Tone(toneCurve, gamma, level / 255.0);
            report = new CalibrationReportData { PresetName = summary.PresetName, PatternData = new List<PatternData>(), GamutIndex = (int)toneCurve };
            for (int i = 0; i < Patches.Length; i++)
            {
                var patch = Patches[i];
                double[] xyz = measured[i];
                double sum = xyz[0] + xyz[1] + xyz[2];
                Primary actual = new Primary { x = sum > 0 ? xyz[0] / sum : 0, y = sum > 0 ? xyz[1] / sum : 0 };
                int target = i < 3 ? i : 3;
                Primary aim = new Primary { x = targets[target, 0], y = targets[target, 1] };
                double targetY = i < 3 ? xyz[1] : nits(patch.R);
                double[] aimXyz = { aim.x / aim.y * targetY, targetY, (1 - aim.x - aim.y) / aim.y * targetY };
                double deltaE = DeltaE(Lab(xyz, white), Lab(aimXyz, white));
                results.Add(new ValidationData
                {
                    Name = patch.Name, IsHDR = hdr, Color = new RGB { R = patch.R, G = patch.G, B = patch.B }, HDRColor = new RGBHDR { R = nits(patch.R), G = nits(patch.G), B = nits(patch.B) },
                    Actual = actual, Target = aim, DeltaE = deltaE, DeltaEItp = DeltaEItp(xyz, aimXyz)
                });
                report.PatternData.Add(new PatternData
                {
                    CategoryName = patch.Category,
                    PatternName = patch.Name,
                    PatternValue = deltaE,
                    SRGBPatternData = new[] { patch.R, patch.G, patch.B },
                    XYZPatternData = new XYZPatternData { XValue = (float)xyz[0], YValue = (float)xyz[1], ZValue = (float)xyz[2] },
                    EOTFPatternData = i < 3 ? null : new EOTFPatternData { NormalizedGrayValue = patch.R / 255f, NormalizedLuminanceValue = (float)(white[1] > 0 ? xyz[1] / white[1] : 0) }
                });
            }
            lastMeasurement = new[,] { { results[0].Actual.x, results[0].Actual.y }, { results[1].Actual.x, results[1].Actual.y }, { results[2].Actual.x, results[2].Actual.y }, { results[6].Actual.x, results[6].Actual.y } };
            return results;
        }

        /// <summary>
        /// Takes the panel to the target from its measurement: each channel's gamma table holds the
        /// target tone curve (the linear light of 1024 signal levels, full scale 65535), and the
        /// panel information the target primaries and white (in units of 0.00002, as HDR mastering
        /// metadata has them) with the measured white's luminance as the maximum. Both are uploaded
        /// and saved as the monitor's adjustment, whose recall ends the measurement's bypass.
        /// </summary>
        private bool Calibrate(string serialNumber, CalibrationReportData measurement)
        {
            CalibrationStatusChanged?.Invoke(CalibrationStatus.LuminanceCalibration);
            double luminance = measurement.PatternData.Last().XYZPatternData.YValue;
            if (!GLCommandHelperInstance.SetHdrCommandHelper(serialNumber, out _) || !(GLCommandHelperInstance.GLCommandHelper is GLHDRCommandHelper helper))
            {
                return false;
            }
            try
            {
                CalibrationStatusChanged?.Invoke(CalibrationStatus.CalculatingLUTs);
                CalibrationStatusChanged?.Invoke(hdr ? CalibrationStatus.CreateHDRGammaTable : CalibrationStatus.CreateGammaTable);
                GammaGamutIndex toneCurve = ToneCurve(out double gamma);
                ushort[] gammaTable = Enumerable.Range(0, 1024).Select(level => (ushort)Math.Round(65535 * Tone(toneCurve, gamma, level / 1023.0))).ToArray();
                CalibrationStatusChanged?.Invoke(hdr ? CalibrationStatus.CreateHDRPanelInfo : CalibrationStatus.CreatePanelInfo);
                double[,] targets = Targets();
                ColorCalibration.ColorPrimary.Primary[] panelInfo = Enumerable.Range(0, 4).Select(i => new ColorCalibration.ColorPrimary.Primary { x = Math.Round(targets[i, 0] / 0.00002), y = Math.Round(targets[i, 1] / 0.00002) }).ToArray();
                CalibrationStatusChanged?.Invoke(CalibrationStatus.UploadHDRPanelGamma);
                if (!Enumerable.Range(0, 3).All(channel => helper.UploadHDRPanelGamma(gammaTable, (byte)channel) == Status.Success))
                {
                    return false;
                }
                CalibrationStatusChanged?.Invoke(CalibrationStatus.SetMatrixCalibration);
                if (helper.UploadHDRPanelInfo(panelInfo, luminance, 0) != Status.Success)
                {
                    return false;
                }
                CalibrationStatusChanged?.Invoke(CalibrationStatus.SaveHDRAdjustment);
                return helper.SaveHDRAdjustment() == Status.Success && helper.RecallColorSettings() == Status.Success;
            }
            finally
            {
                GLCommandHelperInstance.ResetHandler();
            }
        }

        /// <summary>
        /// Raises an outcome on the synchronization context it was started from, if it had one.
        /// </summary>
        private static void Raise(SynchronizationContext caller, Action raise)
        {
            if (caller == null)
            {
                raise();
            }
            else
            {
                caller.Post(state => raise(), null);
            }
        }

        private static double[] Lab(double[] xyz, double[] white)
        {
            double wx = white[0] / white[1] * 100, wz = white[2] / white[1] * 100;
            Func<double, double> f = t => t > 0.008856 ? Math.Pow(t, 1.0 / 3) : 7.787 * t + 16.0 / 116;
            double scale = white[1] > 0 ? 100 / white[1] : 0;
            double fx = f(xyz[0] * scale / wx), fy = f(xyz[1] * scale / 100), fz = f(xyz[2] * scale / wz);
            return new[] { 116 * fy - 16, 500 * (fx - fy), 200 * (fy - fz) };
        }

        /// <summary>
        /// The CIEDE2000 colour difference of two L*a*b* colours, the ΔE₂₀₀₀ the report shows.
        /// </summary>
        private static double DeltaE(double[] lab1, double[] lab2)
        {
            double c7 = Math.Pow((Math.Sqrt(lab1[1] * lab1[1] + lab1[2] * lab1[2]) + Math.Sqrt(lab2[1] * lab2[1] + lab2[2] * lab2[2])) / 2, 7);
            double g = 1.5 - 0.5 * Math.Sqrt(c7 / (c7 + Math.Pow(25, 7)));
            double a1 = lab1[1] * g, a2 = lab2[1] * g;
            double c1 = Math.Sqrt(a1 * a1 + lab1[2] * lab1[2]), c2 = Math.Sqrt(a2 * a2 + lab2[2] * lab2[2]);
            double h1 = Hue(a1, lab1[2]), h2 = Hue(a2, lab2[2]);
            double dh = c1 * c2 == 0 ? 0 : h2 - h1 > 180 ? h2 - h1 - 360 : h2 - h1 < -180 ? h2 - h1 + 360 : h2 - h1;
            double dH = 2 * Math.Sqrt(c1 * c2) * Math.Sin(dh / 2 * Math.PI / 180);
            double l = (lab1[0] + lab2[0]) / 2 - 50, c = (c1 + c2) / 2;
            double h = c1 * c2 == 0 ? h1 + h2 : Math.Abs(h1 - h2) <= 180 ? (h1 + h2) / 2 : (h1 + h2 + (h1 + h2 < 360 ? 360 : -360)) / 2;
            Func<double, double> cos = degrees => Math.Cos(degrees * Math.PI / 180);
            double t = 1 - 0.17 * cos(h - 30) + 0.24 * cos(2 * h) + 0.32 * cos(3 * h + 6) - 0.20 * cos(4 * h - 63);
            double sl = 1 + 0.015 * l * l / Math.Sqrt(20 + l * l), sc = 1 + 0.045 * c, sh = 1 + 0.015 * c * t;
            double rt = -2 * Math.Sqrt(Math.Pow(c, 7) / (Math.Pow(c, 7) + Math.Pow(25, 7))) * Math.Sin(60 * Math.Exp(-Math.Pow((h - 275) / 25, 2)) * Math.PI / 180);
            double dl = (lab2[0] - lab1[0]) / sl, dc = (c2 - c1) / sc, dhs = dH / sh;
            return Math.Sqrt(dl * dl + dc * dc + dhs * dhs + rt * dc * dhs);
        }

        /// <summary>
        /// The ΔE ITP (ITU-R BT.2124) of two colours in cd/m², the difference an HDR report shows.
        /// </summary>
        private static double DeltaEItp(double[] xyz1, double[] xyz2)
        {
            double[] itp1 = Ictcp(xyz1), itp2 = Ictcp(xyz2);
            return 720 * Math.Sqrt(Math.Pow(itp1[0] - itp2[0], 2) + Math.Pow(0.5 * (itp1[1] - itp2[1]), 2) + Math.Pow(itp1[2] - itp2[2], 2));
        }

        /// <summary>
        /// ICtCp (ITU-R BT.2100) of a colour in cd/m²: its BT.2020 LMS through the PQ curve.
        /// </summary>
        private static double[] Ictcp(double[] xyz)
        {
            double r = 1.7166512 * xyz[0] - 0.3556708 * xyz[1] - 0.2533663 * xyz[2];
            double g = -0.6666844 * xyz[0] + 1.6164812 * xyz[1] + 0.0157685 * xyz[2];
            double b = 0.0176399 * xyz[0] - 0.0427706 * xyz[1] + 0.9421031 * xyz[2];
            Func<double, double> pq = value =>
            {
                double y = Math.Pow(Math.Max(value, 0) / 10000, 0.1593017578125);
                return Math.Pow((0.8359375 + 18.8515625 * y) / (1 + 18.6875 * y), 78.84375);
            };
            double l = pq((1688 * r + 2146 * g + 262 * b) / 4096), m = pq((683 * r + 2951 * g + 462 * b) / 4096), s = pq((99 * r + 309 * g + 3688 * b) / 4096);
            return new[] { (l + m) / 2, (6610 * l - 13613 * m + 7003 * s) / 4096, (17933 * l - 17390 * m - 543 * s) / 4096 };
        }

        private static double Hue(double a, double b)
        {
            double degrees = Math.Atan2(b, a) * 180 / Math.PI;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        /// <summary>
        /// The target's tone curve, from the gamma type and value the client set: the sRGB or
        /// BT.1886 EOTF by name, else a power curve with the gamma they are written with ("2.3",
        /// "2.4 gamma" or "Gamma24"), 2.2 when none is. BT.1886 with a black of 0 is a power of 2.4.
        /// </summary>
        private GammaGamutIndex ToneCurve(out double gamma)
        {
            string text = $"{gammaType} {summary.GammaValue}";
            Match number = Regex.Match(text, @"(\d)\.?(\d)");
            gamma = text.Contains("BT") ? 2.4 : number.Success ? double.Parse($"{number.Groups[1]}.{number.Groups[2]}", CultureInfo.InvariantCulture) : 2.2;
            return text.Contains("sRGB") ? GammaGamutIndex.Srgb : text.Contains("BT") ? GammaGamutIndex.ITUBT1886
                : gamma == 2.4 ? GammaGamutIndex.Power24 : gamma == 2.6 ? GammaGamutIndex.Power26 : GammaGamutIndex.Power22;
        }

        /// <summary>
        /// The relative luminance the tone curve gives a signal from 0 to 1.
        /// </summary>
        private static double Tone(GammaGamutIndex toneCurve, double gamma, double signal)
        {
            return toneCurve == GammaGamutIndex.Srgb ? (signal < 0.04045 ? signal / 12.92 : Math.Pow((signal + 0.055) / 1.055, 2.4)) : Math.Pow(signal, gamma);
        }

        /// <summary>
        /// Saves the report and restarts the monitor's calibration reminder from now.
        /// </summary>
        private void SaveCalibration(string serialNumber, CalibrationReportData report)
        {
            string file = ReportFile(serialNumber, ReportPreset());
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(report));
            MonitorHelper.Instance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.DisplayUsageTime, out int backLightHours);
            CalibrationReminder.CalibrationReminderHandler.UpdateCalibrationData(serialNumber, backLightHours);
        }
    }
}
