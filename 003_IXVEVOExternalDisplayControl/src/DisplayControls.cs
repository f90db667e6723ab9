/*
 * The object a client drives the connected monitors through (IDisplayControls). It finds the
 * monitors on the device CreatorFactory chose, reads and parses their capability strings, keeps
 * them in MonitorHelper's list, and reads and sets their features by serial number.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Installer;
using IXVEVO.ExternalDisplayControl.ITAdministrationFunctions;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Model.Calibration;
using IXVEVO.ExternalDisplayControl.Model.Camera;
using IXVEVO.ExternalDisplayControl.Model.ColorPresets;
using IXVEVO.ExternalDisplayControl.Model.DownloadAndInstall;
using IXVEVO.ExternalDisplayControl.Model.EnhanceLight;
using IXVEVO.ExternalDisplayControl.Model.FTPDownload;
using IXVEVO.ExternalDisplayControl.Model.Installer;
using IXVEVO.ExternalDisplayControl.Model.Scheduler;
using IXVEVO.ExternalDisplayControl.MonitorDetails;
using IXVEVO.ExternalDisplayControl.Utilities;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl
{
    public partial class DisplayControls : IDisplayControls
    {
        /// <summary>
        /// The logger handed to the constructor; only Initialize writes to it directly here, while
        /// the handlers built in the constructor get their own reference to it.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// One enumerator shared by GetAllDisplays, FillVCPBasedDetails and the IT admin and colour
        /// preset handlers, which are given this same object at construction.
        /// </summary>
        private readonly DisplayEnumerator displayEnumerator;

        public DisplayControls(ILogger logger)
        {
            // CreatorFactory builds its EdidReader lazily from loggerInstance on the first read of
            // EdidReaderInstance, so setting it here first lets a reader created after this point
            // get this logger.
            CreatorFactory.loggerInstance = logger;
            _logger = logger;
            displayEnumerator = new DisplayEnumerator(logger);
            // The same helper object is passed to OSDAutoSyncHandler, PowerSchedulerHandler and
            // CameraHandler below, so they hold the helper whose monitor list GetAllDisplays
            // replaces.
            MonitorHelperInstance = MonitorHelper.Instance;
            ITAdminHandler = new ITAdminHandler(logger, displayEnumerator);
            Theft = new TheftHandler(logger);
            EnhanceLightHandler = new EnhanceLightHandler();
            ColorPreset = new ColorPresetHandlerV2(logger, displayEnumerator);
            ColorFilter = new ColorFilterHandler();
            FTPDownloadHandler = new FTPDownloadHandler();
            InstallerHandler = new InstallerHandler();
            // Built from the two handlers created just above, so it must come after them.
            DownloadAndInstall = new DownloadAndInstall(FTPDownloadHandler, InstallerHandler);
            OSDAutoSync = new OSDAutoSyncHandler(MonitorHelperInstance);
            AudioHandler = new RealtekHIDHandler(logger);
            // The first read of Instance creates the singleton, and on Windows that also creates
            // the hidden event window.
            WindowHandler = EventWindowHandler.Instance;
            Calibration = new CalibrationHandler();
            PowerSchedulerHandler = new PowerSchedulerHandler(MonitorHelperInstance, SavedSettingsFolder);
            CameraHandler = new CameraHandler(MonitorHelperInstance);
            // The desktop partition's windows, window hooks and registry are Windows calls.
            if (System.OperatingSystem.IsWindows())
            {
                CreateDesktopPartitionHandler(logger);
            }
        }

        /// <summary>
        /// The setter lets a caller swap the helper, but the handlers built in the constructor keep
        /// the instance they were given then.
        /// </summary>
        public IMonitorHelper MonitorHelperInstance { get; set; }

        public IITAdminHandler ITAdminHandler { get; set; }

        public ITheftHandler Theft { get; set; }

        public IEnhanceLightHandler EnhanceLightHandler { get; set; }

        public IColorPresetHandler ColorPreset { get; set; }

        public IColorFilterHandler ColorFilter { get; set; }

        public IFTPDownloadHandler FTPDownloadHandler { get; set; }

        public IInstallerHandler InstallerHandler { get; set; }

        public IDownloadAndInstall DownloadAndInstall { get; set; }

        public IOSDAutoSyncHandler OSDAutoSync { get; set; }

        public IAudioHandler AudioHandler { get; set; }

        public EventWindowHandler WindowHandler { get; set; }

        /// <summary>
        /// appLocalDataPath only goes into the log line; the step that matters is the reset of the
        /// cached monitor list to empty, which stays empty until GetAllDisplays fills it.
        /// </summary>
        public void Initialize(string appLocalDataPath = "")
        {
            _logger.WriteLog(EventLevel.Informational, $"DisplayControls : Initialize - {appLocalDataPath}");
            MonitorHelperInstance.MonitorListDetails = new List<MonitorInfo>();
            MonitorHelperInstance.SetBaseFtpUrlPath();
        }

        /// <summary>
        /// Stops OSD auto-sync before the monitor list is dropped; the ?. lets this run when
        /// DesktopPartitionHandler is null.
        /// </summary>
        public void DeInitialize()
        {
            OSDAutoSync.StopOSDAutoSync();
            DesktopPartitionHandler?.DeInitialize();
            // A new list is assigned rather than the old one cleared, so a list a caller got
            // earlier from GetAllDisplays keeps its entries.
            MonitorHelperInstance.MonitorListDetails = new List<MonitorInfo>();
        }

        /// <summary>
        /// Enumerates the monitors again on every call and replaces the helper's cached list with
        /// the result, which is also what the caller gets back.
        /// </summary>
        public List<MonitorInfo> GetAllDisplays()
        {
            List<MonitorInfo> monitors = displayEnumerator.GetMonitors();
            MonitorHelperInstance.MonitorListDetails = monitors;
            return monitors;
        }

        public List<MonitorInfo> GetDisplaysWithDetails()
        {
            // No extra step: it gives the same result as GetAllDisplays.
            return GetAllDisplays();
        }

        /// <summary>
        /// An unknown serial number fills nothing; either way the whole cached list comes back, not
        /// just the one monitor.
        /// </summary>
        public List<MonitorInfo> FillVCPBasedDetails(string serialNumber)
        {
            if (MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                displayEnumerator.FillVCPBasedDetails(ref monitorInfo);
            }
            return MonitorHelperInstance.MonitorListDetails;
        }

        public List<VCPMasterFeature> GetSupportedFeatures(string serialNumber)
        {
            // Both an unknown serial number and a monitor whose VCPMasterFeatures is null give a
            // new empty list, so callers never get null.
            return MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo) ? monitorInfo.VCPMasterFeatures ?? new List<VCPMasterFeature>() : new List<VCPMasterFeature>();
        }

        public bool IsFeatureSupported(string serialNumber, VCPMasterFunction masterFunction)
        {
            // Compares only MasterFeature, so an unknown serial or unfilled features gives false.
            return GetSupportedFeatures(serialNumber).Any(feature => feature.MasterFeature == masterFunction);
        }

        public bool GetBrightness(string serialNumber, out int value)
        {
            // Goes through the helper's continuous VCP read for the Brightness code; the bool
            // tells whether the read worked.
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.Brightness, out value);
        }

        public bool GetBrightness(string serialNumber, out int value, out int maxValue)
        {
            // Same read as the overload above, but it also hands back the monitor's maximum for
            // this feature.
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.Brightness, out value, out maxValue);
        }

        public bool SetBrightness(string serialNumber, int value)
        {
            // The helper's setters take the feature first and the serial number second, the
            // reverse of its getters.
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.Brightness, serialNumber, value);
        }

        public bool GetContrast(string serialNumber, out int value)
        {
            // Same continuous read as GetBrightness, for the Contrast code.
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.Contrast, out value);
        }

        public bool GetContrast(string serialNumber, out int value, out int maxValue)
        {
            return MonitorHelperInstance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.Contrast, out value, out maxValue);
        }

        public bool SetContrast(string serialNumber, int value)
        {
            // As in SetBrightness, the feature comes before the serial number.
            return MonitorHelperInstance.SetContinuousVCPFeatureValue(VCPMasterFunction.Contrast, serialNumber, value);
        }
    }
}
