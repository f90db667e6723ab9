namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    using IXVEVO.DisplayCenter.Common.Enums;
    using static IXVEVO.DisplayCenter.Common.Enums.DeviceEnums;
    using IXVEVO.DisplayCenter.Common.Interfaces;
    using IXVEVO.DisplayCenter.Common.Models;
    using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
    using IXVEVO.DisplayCenter.SDKBridge.Mappers;
    using EnumMappers = IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
    using IXVEVO.DisplayCenter.SDKBridge.Models;
    using IXVEVO.DisplayCenter.SDKBridge.Services;
    using static IXVEVO.DisplayCenter.SDKBridge.Utilities.EventHandlers;
    using IXVEVO.Displays.Log;
    using IXVEVO.ExternalDisplayControl.Enumerations;
    using IXVEVO.ExternalDisplayControl.Utilities;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using DisplayOrientation = Common.Enums.DisplayOrientation;
    using ErrorCode = Common.Enums.ErrorCode;
    using IPartition = Common.Interfaces.IPartition;
    using NSPartition = ExternalDisplayControl.Model.Partition;
    using OnOffStatus = Common.Enums.OnOffStatus;
    using SchedulerAction = Common.Enums.SchedulerAction;
    using SchedulerOccurrence = Common.Enums.SchedulerOccurrence;
    using VCPErrorCode = Common.Enums.VCPErrorCode;
    using WebCamStatus = Common.Enums.WebCamStatus;

    /// <summary>
    /// Display Handler.
    /// </summary>
    public class DisplayHandler : IDisplayHandler
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The one service object created in the constructor; every feature call here and the six
        /// helper handlers built next to it all go through this same instance, so they share
        /// whatever state the service keeps per monitor.
        /// </summary>
        private readonly IDisplayService displayService;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayHandler"/> class.
        /// </summary>
        /// <param name="loggerInstance">Logger instance.</param>
        public DisplayHandler(ILogger loggerInstance)
        {
            // One LogMapper wraps the injected logger and is handed both to DisplayService and to
            // ColorFilterInstallerService, so both report through the same logger the handler
            // itself uses.
            var mapper = new LogMapper(loggerInstance);
            this.displayService = new DisplayService(mapper);
            this.logger = loggerInstance;
            // Subscriptions are made once, before any helper is built, so every event the service
            // raises from this point on is translated and re-raised through this class's own
            // events.
            this.displayService.DisplayModeChanged += this.DisplayService_DisplayModeChanged;
            this.displayService.DeviceChanged += this.DisplayService_DeviceChanged;
            this.displayService.OSDValueChanged += this.DisplayService_OSDValueChanged;
            this.displayService.OnWindowDropped += this.DisplayService_OnWindowDropped;

            // Each helper receives this exact service reference rather than a new one, so this
            // class and all six helpers talk to a single service object.
            this.CameraHandler = new CameraHandler(this.displayService);
            this.CalibrationHandler = new CalibrationHandler(this.displayService);
            this.AudioHandler = new AudioHandler(this.displayService);
            this.FTPDownloadHandler = new FTPDownloadHandler(this.displayService);
            this.InstallerHandler = new InstallerHandler(this.displayService);
            this.DownloadAndInstallHandler = new DownloadAndInstall(this.displayService);
            // Unlike the other helpers, this installer is built from the log mapper only and does
            // not receive the display service.
            this.ColorFilterInstallerService = new ColorFilterInstallerService(mapper);
        }

        /// <summary>
        /// Occurs when display mode changed.
        /// </summary>
        public event DisplayModeChangedHandler DisplayModeChanged;

        /// <summary>
        /// Occurs when device changed.
        /// </summary>
        public event DeviceChangedHandler DeviceChanged;

        /// <summary>
        /// Occurs when osd value changed.
        /// </summary>
        public event OSDValueChangedHandler OSDValueChanged;

        /// <summary>
        /// Occurs when a drop event observed on any dragged window.
        /// </summary>
        public event DragDropEventDelegate OnWindowDropped;

        /// <summary>
        /// Gets the camera handler.
        /// </summary>
        public ICameraHandler CameraHandler { get; private set; }

        /// <summary>
        /// Gets the calibration handler.
        /// </summary>
        public ICalibrationHandler CalibrationHandler { get; private set; }

        /// <summary>
        /// Gets the audio handler.
        /// </summary>
        public IAudioHandler AudioHandler { get; private set; }

        /// <summary>
        /// Gets the FTP download handler.
        /// </summary>
        public IFTPDownloadHandler FTPDownloadHandler { get; private set; }

        /// <summary>
        /// Gets the installer handler.
        /// </summary>
        public IInstallerHandler InstallerHandler { get; private set; }

        /// <summary>
        /// Gets the Download and Install handler.
        /// </summary>
        public IDownloadAndInstall DownloadAndInstallHandler { get; private set; }

        /// <summary>
        /// Gets the Color Filter Installer service.
        /// </summary>
        public ColorFilterInstallerService ColorFilterInstallerService { get; private set; }

        /// <summary>
        /// Callback event when OSD Values Changed.
        /// </summary>
        /// <param name="functions">List of functions.</param>
        private void DisplayService_OSDValueChanged(List<VCPMasterFunction> functions)
        {
            // A fresh list is built so subscribers get the application's VcpFunction values in the
            // order and count the library reported; for example two changed functions arrive as a
            // two-element list.
            List<Common.Enums.VcpFunction> collection = new List<Common.Enums.VcpFunction>();
            foreach (var item in functions)
            {
                var oSDFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPMasterFunction, Common.Enums.VcpFunction>(item);
                collection.Add(oSDFunction);
            }

            // The null-conditional invoke makes the event a no-op when nobody has subscribed,
            // although the mapping loop above has already run.
            this.OSDValueChanged?.Invoke(collection);
        }

        /// <summary>
        /// Callback event when Monitor Connection Status Changed.
        /// </summary>
        /// <param name="deviceType">deviceType parameter.</param>
        /// <param name="connectionStatus">connectionStatus parameter.</param>
        private void DisplayService_DeviceChanged(ExternalDisplayControl.Enumerations.DeviceType deviceType, ExternalDisplayControl.Enumerations.ConnectionStatus connectionStatus)
        {
            // Device type and connection status are translated separately, each into the
            // application's DeviceEnums counterpart, and then raised together in one event call.
            var deviceTypeMapped = EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.DeviceType, Common.Enums.DeviceEnums.DeviceType>(deviceType);
            var connectionStatusMapped = EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.ConnectionStatus, Common.Enums.DeviceEnums.ConnectionStatus>(connectionStatus);
            this.DeviceChanged?.Invoke(deviceTypeMapped, connectionStatusMapped);
        }

        /// <summary>
        /// Callback event when Monitor Status Changed.
        /// </summary>
        /// <param name="changeEventType">changeEventType parameter.</param>
        private void DisplayService_DisplayModeChanged(ExternalDisplayControl.Enumerations.ChangeEventType changeEventType)
        {
            // The library's change kind is translated into the application's ChangeEventType and
            // re-raised; with no subscribers nothing happens.
            this.DisplayModeChanged?.Invoke(EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.ChangeEventType, Common.Enums.ChangeEventType>(changeEventType));
        }

        /// <summary>
        /// Window Drop Event from the mouse events of dll.
        /// </summary>
        /// <param name="e">The drag drop event arguments.</param>
        private void DisplayService_OnWindowDropped(Utilities.DragDropEventArgs e)
        {
            // The argument object is passed on as received, without any mapping, because the
            // service event and this event both carry Utilities.DragDropEventArgs.
            this.OnWindowDropped?.Invoke(e);
        }

        /// <summary>
        /// Get sensor selection.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="vcpSubFunction">sub feature function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetAmbientLightSensorStatus(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            VCPSubFunction statusValue;
            // The service's bool is returned unchanged, while the out value is mapped whether or
            // not the read succeeded, so callers should check the return before trusting the
            // sensor state.
            var isLightSensorStatus = this.displayService.GetAmbientLightSensorStatus(serialNumber, out statusValue);
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(statusValue);
            return isLightSensorStatus;
        }

        /// <summary>
        /// Get Black Stretch value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="vcpSubFunction">sub feature function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetBlackStretch(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            VCPSubFunction blackStretchValue;
            // Same read-then-map shape as the light sensor: the status comes straight from the
            // service and the mapped value is only meaningful when that status is true.
            var isBlackStretch = this.displayService.GetBlackStretch(serialNumber, out blackStretchValue);
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(blackStretchValue);
            return isBlackStretch;
        }

        /// <summary>
        /// Gets the brightness.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="brightness">The brightness.</param>
        /// <param name="maxBrightness">The maximum brightness.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetBrightness(string serialNumber, out int brightness, out int maxBrightness)
        {
            // Both outs are set to 0 first so a false return always comes with defined values;
            // maxBrightness stays 0 unless the read succeeds.
            brightness = 0;
            maxBrightness = 0;
            try
            {
                if (this.displayService.GetBrightness(serialNumber, out brightness))
                {
                    // The ceiling comes from the MonitorHelper singleton rather than from this
                    // monitor's read; for example a read of 40 with a ceiling of 100 lets a slider
                    // show 40 out of 100.
                    maxBrightness = MonitorHelper.Instance.BrightnessMaxValue;
                    return true;
                }
            }
            catch (Exception exc)
            {
                // An exception from the read or from MonitorHelper is logged and turned into a
                // false return instead of reaching the caller.
                this.logger.LogException(exc);
            }

            return false;
        }

        /// <summary>
        /// Get power consumption value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="powerConsumptionValue">The power consumption value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetPowerConsumption(string serialNumber, out string powerConsumptionValue)
        {
            // Power consumption arrives as text and is handed back exactly as the service produced
            // it, with no parsing or unit handling here.
            return this.displayService.GetPowerConsumption(serialNumber, out powerConsumptionValue);
        }

        /// <summary>
        /// Gets the contrast.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetContrast(string serialNumber, out int value)
        {
            // Contrast is an integer read returned straight from the service, with no scaling or
            // default applied in this layer.
            return this.displayService.GetContrast(serialNumber, out value);
        }

        /// <summary>
        /// Gets the current split screen mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The split screen mode.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetCurrentSplitScreenMode(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            VCPSubFunction splitScreenMode;
            // The library's split screen value is read first and then mapped to the application's
            // SubVcpFunction below.
            var isCurrentSplitScreenMode = this.displayService.GetCurrentSplitScreenMode(serialNumber, out splitScreenMode);
            // Mapping happens even when the read failed, so the out value can be a default
            // mapping; the bool returned next is the success signal.
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(splitScreenMode);
            return isCurrentSplitScreenMode;
        }

        /// <summary>
        /// Gets the device bridge file transfer status.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="vcpSubFunction">The file transfer status.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetDeviceBridgeFileTransfer(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            VCPSubFunction statusValue;
            // The file transfer state is read as a library sub-function and converted below; the
            // service's bool decides success.
            var isStatus = this.displayService.GetDeviceBridgeFileTransfer(serialNumber, out statusValue);
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(statusValue);
            return isStatus;
        }

        /// <summary>
        /// Gets the supported resolution frequency collection.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="supportedResolutionFrequencyValues">The supported resolution frequency values.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSupportedResolutionFrequencyCollection(string serialNumber, out Dictionary<int, List<string>> supportedResolutionFrequencyValues)
        {
            // The dictionary is passed through as the service builds it, an integer key to a list
            // of frequency strings, without filtering or reformatting in this method.
            return this.displayService.GetSupportedResolutionFrequencyCollection(serialNumber, out supportedResolutionFrequencyValues);
        }

        /// <summary>
        /// Gets the resolution.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="resolutionValue">The resolution value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetResolution(string serialNumber, out string resolutionValue)
        {
            // The raw resolution text from the service lands in the out parameter first and is
            // reformatted on the next line.
            bool isResolution =  this.displayService.GetResolution(serialNumber, out resolutionValue);
            // Each lowercase x is replaced by an uppercase X with a space on both sides, so
            // 1920x1080 becomes 1920 X 1080; a null string stays null through ?. and the success
            // flag is not affected.
            resolutionValue = resolutionValue?.Replace("x", " X ");

            return isResolution; 
        }

        /// <summary>
        /// Gets the frequency.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="frequencyValue">The frequency value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetFrequency(string serialNumber, out string frequencyValue)
        {
            // Unlike the resolution text, the frequency string is returned as the service produced
            // it, with no reformatting.
            return this.displayService.GetFrequency(serialNumber, out frequencyValue);
        }

        /// <summary>
        /// Gets the displays available.
        /// </summary>
        /// <returns>The displays available.</returns>
        public List<MonitorDetail> GetDisplays()
        {
            // The result list is created before the try so that, if something throws part way
            // through, the entries added so far are still returned.
            List<MonitorDetail> monitorDetails = new List<MonitorDetail>();
            try
            {
                var monitors = this.displayService.GetDisplays();
                // An empty list comes back when the service returns null or when no monitor
                // carries the manufacturer flag; once at least one does, every monitor is listed,
                // flagged or not. For example three monitors with one flagged give three entries,
                // with none flagged give zero.
                if (monitors == null || !monitors.Any(monitor => monitor.IsHPManufactured))
                {
                    return new List<MonitorDetail>();
                }

                // Only the serial number and friendly name are copied; capability, backlight,
                // geometry and the other MonitorDetail fields are filled later by
                // InitializeDisplay.
                monitors?.ForEach(monitor =>
                {
                    monitorDetails.Add(new MonitorDetail()
                    {
                        SerialNum = monitor.SerialNumber,
                        UserFriendlyName = monitor.UserFriendlyName,
                    });
                });
            }
            catch { }

            // After any exception the list holds whatever was added before it, which may be
            // nothing.
            return monitorDetails;
        }

        /// <summary>
        /// Gets the dynamic contrast.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The Dcr status vcp subfunction.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetDynamicContrast(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            // The dynamic contrast state is read as a library sub-function, converted to the
            // application's enum, and the service's bool is returned as the only success
            // indicator.
            VCPSubFunction statusValue;
            var isDcr = this.displayService.GetDynamicContrast(serialNumber, out statusValue);
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(statusValue);
            return isDcr;
        }

        /// <summary>
        /// Gets the sharpness.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSharpness(string serialNumber, out int value)
        {
            // Sharpness is read as a plain integer and handed back unchanged, with the service's
            // bool as the result.
            return this.displayService.GetSharpness(serialNumber, out value);
        }

        /// <summary>
        /// Gets the split screen modes.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="splitScreenModes">The split screen modes.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSupportedSplitScreenModes(string serialNumber, out List<SubVcpFunction> splitScreenModes)
        {
            List<VCPSubFunction> states;
            // The service fills a library list of supported modes; the out list is then rebuilt
            // below with one mapped entry per item, in the same order.
            var isModes = this.displayService.GetSupportedSplitScreenModes(serialNumber, out states);
            splitScreenModes = new List<SubVcpFunction>();
            foreach (var item in states)
            {
                // Every supported mode is kept, even ones that map to None, so the out list has
                // exactly as many entries as the service reported; three modes in give three out.
                splitScreenModes.Add(EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(item));
            }

            return isModes;
        }

        /// <summary>
        /// Gets the input select.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The input select.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetInputSelect(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            VCPSubFunction inputSelect;
            // The current input is read as a library sub-function and converted for the caller;
            // the bool from the service is the success signal.
            var isInputSelect = this.displayService.GetInputSelect(serialNumber, out inputSelect);
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(inputSelect);
            return isInputSelect;
        }

        /// <summary>
        /// Initializes the display.
        /// </summary>
        /// <param name="monitorDetail">The display.</param>
        /// <returns>true if executed without any error.</returns>
        public bool InitializeDisplay(ref MonitorDetail monitorDetail)
        {
            // A null detail returns false before any service call or logging happens.
            if (monitorDetail == null)
            {
                return false;
            }

            try
            {
                // Short-circuit order matters here: a detail already marked initialised skips the
                // service call entirely, and the method simply returns true at the end.
                if (!monitorDetail.IsInitialized &&  this.displayService.InitializeDisplay(monitorDetail.SerialNum))
                {
                    ExternalDisplayControl.Model.MonitorInfo monitor;
                    // Details are taken from the MonitorHelper singleton's MonitorInfo for this
                    // serial, not from the service call above; a null result leaves IsInitialized
                    // false even though the service initialised the display.
                    MonitorHelper.Instance.GetMonitorInfo(monitorDetail.SerialNum, out monitor);
                    if (monitor != null)
                    {
                        // fill the details by read from display or SDK Properties.
                        monitorDetail.CapabilityString = monitor.CapabilityString;
                        monitorDetail.PowerConsumptionCollection = monitor.PowerConsumptionCollection;
                        int backLightHours;
                        // The bool from the backlight read is not checked; BackLightHours receives
                        // whatever value the service wrote to the out parameter.
                        this.displayService.GetBackLightHours(monitorDetail.SerialNum, out backLightHours);
                        monitorDetail.BackLightHours = backLightHours;
                        monitorDetail.IsLegacy = monitor.IsLegacy;
                        // Marking the detail initialised here is what makes later calls with the
                        // same detail skip the service, and it is the value this method returns.
                        monitorDetail.IsInitialized = true;
                        // string.Equals compares ordinally and case-sensitively, so only the exact
                        // name Integrated gives MonitorType.Integrated; every other name,
                        // including a different casing, gives Remote.
                        monitorDetail.MonitorType = monitor.UserFriendlyName.Equals("Integrated") ? MonitorType.Integrated : MonitorType.Remote;
                        monitorDetail.DeviceName = monitor.DeviceName;
                        monitorDetail.Rect = monitor.Rectangle;
                        // The null-conditional leaves MonitorScalr null when the monitor has no
                        // firmware information instead of throwing.
                        monitorDetail.MonitorScalr = monitor.FirmwareInfo?.ScalarManufacture;
                        // Collapsed is the WPF visibility that hides an element and removes it
                        // from layout, so the progress ring for this monitor disappears once its
                        // details are filled.
                        monitorDetail.ProgressRingVisibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception exc)
            {
                // A logged exception does not decide the result on its own; the method still
                // returns whatever IsInitialized held when the exception occurred.
                this.logger.LogException(exc);
            }

            return monitorDetail.IsInitialized;
        }

        /// <summary>
        /// Checks a given Monitor support.
        /// </summary>
        /// <param name="serialNumber">Parameter As Serial Number.</param>
        /// <param name="masterFunction">Master Function.</param>
        /// <returns>Return Status.</returns>
        public async Task<bool> IsFeatureSupportedAsync(string serialNumber, VcpFunction masterFunction)
        {
            // Starts false so that an unmappable function, a failing query or a logged exception
            // all surface as not supported.
            bool result = false;
            try
            {
                // Task.Run moves the mapping and the blocking service query to the thread pool, so
                // an awaiting caller on the UI thread is not held up; exceptions thrown inside are
                // rethrown by await and caught below.
                result = await Task.Run(() =>
                {
                    var oSDFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(masterFunction);

                    // A function that maps to None answers false immediately, without querying the
                    // monitor.
                    if (oSDFunction == VCPMasterFunction.None)
                    {
                        return false;
                    }

                    return this.displayService.IsFeatureSupported(serialNumber, oSDFunction);
                });
            }
            catch (Exception exc)
            {
                // After a logged exception the result remains false, so the caller cannot tell a
                // thrown error from an unsupported feature by the return alone.
                this.logger.LogException(exc);
            }

            return result;
        }

        /// <summary>
        /// Sets the ambient light sensor status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The corresponding VCP Sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetAmbientLightSensorStatus(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An unmappable state is refused with false before the monitor is touched; most of the
            // sub-function setters below use this same guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunctionValue == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetAmbientLightSensorStatus(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Sets the brightness.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="brightness">The brightness.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetBrightness(string serialNumber, int brightness)
        {
            // The brightness value goes to the service unchanged; this method adds no clamping
            // against the maximum that GetBrightness reports.
            return this.displayService.SetBrightness(serialNumber, brightness);
        }

        /// <summary>
        /// Sets the contrast.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetContrast(string serialNumber, int value)
        {
            // Contrast is forwarded as given, and the service's bool is the result.
            return this.displayService.SetContrast(serialNumber, value);
        }

        /// <summary>
        /// Sets the dynamic contrast.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The dcr mode.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetDynamicContrast(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // Dynamic contrast uses the None guard: an unmapped mode returns false and never
            // reaches the service.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);

            if (subFunctionValue == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetDynamicContrast(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Sets the sharpness.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetSharpness(string serialNumber, int value)
        {
            // Sharpness is forwarded as an integer with no conversion, so the caller supplies the
            // value in the service's own range.
            return this.displayService.SetSharpness(serialNumber, value);
        }

        /// <summary>
        /// Sets the black stretch.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The corresponding VCP Sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetBlackStretch(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An unmapped black stretch setting returns false here; only a mapped value reaches
            // the service.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);

            if (subFunctionValue == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetBlackStretch(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Sets the split screen mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The corresponding VCP Sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetSplitScreenMode(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // The requested layout is mapped and refused with false when it maps to None;
            // otherwise the service's own result is returned.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunctionValue == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetSplitScreenMode(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Sets the device bridge file transfer.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The corresponding VCP Sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetDeviceBridgeFileTransfer(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // File transfer state follows the same guard: None means false and no service call.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunctionValue == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetDeviceBridgeFileTransfer(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Sets the input select.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The capability.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetInputSelect(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An input that maps to None is rejected with false; a mapped input is passed to the
            // service, whose bool becomes the result.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunctionValue == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetInputSelect(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Starts the OSD auto synchronize.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vCPFunctions">The v CP function.</param>
        public void StartOSDAutoSync(string serialNumber, List<VcpFunction> vCPFunctions)
        {
            // Every requested function is mapped and kept, including any that map to None, so the
            // service receives a list of the same length and order as the caller's.
            List<VCPMasterFunction> functions = new List<VCPMasterFunction>();
            foreach (var function in vCPFunctions)
            {
                var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(function);
                functions.Add(vcpFunction);
            }

            // The converted list and the serial number are handed to the service, which raises
            // OSDValueChanged later; that event is translated back by
            // DisplayService_OSDValueChanged.
            this.displayService.StartOSDAutoSync(serialNumber, functions);
        }

        /// <summary>
        /// Stops the os syncronization.
        /// </summary>
        public void StopOSDAutoSync()
        {
            // The stop call carries no serial number; whatever synchronisation the service is
            // running is ended through this single call.
            this.displayService.StopOSDAutoSync();
        }

        /// <summary>
        /// Gets the sub feature values.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpFunction">The vcp function.</param>
        /// <returns>The supported sub feature values.</returns>
        public ObservableCollection<SubVcpFunction> GetSubFeatureValues(string serialNumber, VcpFunction vcpFunction)
        {
            // An ObservableCollection raises change notifications that WPF bindings can observe;
            // it stays empty when the call fails, the feature has no sub-functions or an exception
            // occurs.
            ObservableCollection<SubVcpFunction> subVCPFunctions = new ObservableCollection<SubVcpFunction>();
            try
            {
                var vcpMasterFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(vcpFunction);
                List<VCPSubFunction> values;
                // Sub-functions are added only when the service reports success, each mapped in
                // the order the service listed them.
                if (this.displayService.GetSupportedVCPSubFunction(serialNumber, vcpMasterFunction, out values))
                {
                    foreach (var subFunction in values)
                    {
                        var subVcp = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
                        subVCPFunctions.Add(subVcp);
                    }
                }
            }
            catch(Exception exc)
            {
                // An exception is logged and the collection is returned as filled so far, possibly
                // empty.
                this.logger.LogException(exc);
            }

            return subVCPFunctions;
        }

        /// <summary>
        /// Sets the resolution And frequency.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="frequency">The frequency.</param>
        /// <returns>The error code.</returns>
        public ErrorCode SetResolutionAndFrequency(string serialNumber, string resolution, int frequency)
        {
            // Resolution text and frequency go to the service unchanged; text in the spaced X form
            // produced by GetResolution is not converted back here.
            var setResolutionAndFrequencyResult = this.displayService.SetResolutionAndFrequency(serialNumber, resolution, frequency);
            // The library's ErrorCode is translated into the application's ErrorCode so callers
            // never see the library enum.
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.ErrorCode, ErrorCode>(setResolutionAndFrequencyResult);
        }

        /// <summary>
        /// Gets the response time.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The sub vcp function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetResponseTime(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // The error code and the out setting are produced independently: the setting is mapped
            // whatever code the service returned.
            var status = this.displayService.GetResponseTime(serialNumber, out subFunctionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the response time.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp subfunction.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetResponseTime(string serialNumber, SubVcpFunction subVcpFunction)
        {
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);

            // Here an unmappable setting yields InvalidParameter rather than false, matching this
            // method's error-code return type.
            if (subFunctionValue == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            // The library's VCPErrorCode from the set call is mapped to the application's
            // VCPErrorCode on the next line.
            var status = this.displayService.SetResponseTime(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the orientation.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetOrientation(string serialNumber, out DisplayOrientation orientation)
        {
            // The saved orientation is read in the library's DisplayOrientation and converted to
            // the application's enum below; the bool from the service is returned.
            ExternalDisplayControl.Enumerations.DisplayOrientation savedOrientation;
            var status = this.displayService.GetOrientation(serialNumber, out savedOrientation);
            orientation = EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.DisplayOrientation, DisplayOrientation>(savedOrientation);
            return status;
        }

        /// <summary>
        /// Sets the orientation.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="displayOrientation">The display orientation.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetOrientation(string serialNumber, DisplayOrientation displayOrientation)
        {
            // The requested orientation is mapped and forwarded without a None guard.
            var currentOrientation = EnumMappers.VCPFunctionMapper.MapEnumByName<DisplayOrientation, ExternalDisplayControl.Enumerations.DisplayOrientation>(displayOrientation);
            return this.displayService.SetOrientation(serialNumber, currentOrientation);
        }

        /// <summary>
        /// Gets the VCP Feature value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="masterFunction">Master Function.</param>
        /// <param name="value">value.</param>
        /// <returns>True if successful.</returns>
        public bool GetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, out int value)
        {
            // Defaults of false and -1 are what a caller sees when the read throws; -1 marks that
            // no reading was taken.
            bool status = false;
            value = -1;
            try
            {
                var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(masterFunction);
                int vcpValue;
                // This overload reads an integer-valued feature through
                // GetContinuousVCPFeatureValue; the overload with a SubVcpFunction out reads
                // features with a fixed set of values.
                status = this.displayService.GetContinuousVCPFeatureValue(serialNumber, vcpFunction, out vcpValue);
                // value is copied only after the call returns, so an exception inside the call
                // leaves it at -1.
                value = vcpValue;
            }
            catch (Exception exc)
            {
                // The logged exception leaves status false, which is the result returned.
                this.logger.LogException(exc);
            }

            return status;
        }

        /// <summary>
        /// Sets the VCP Feature value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="masterFunction">Master Function.</param>
        /// <param name="value">value.</param>
        /// <returns>True if successful.</returns>
        public bool SetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, int value)
        {
            // Starts false so an exception during mapping or the service call is reported as
            // failure.
            bool status = false;
            try
            {
                var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(masterFunction);

                // The integer value is sent unchanged to the continuous setter for the mapped
                // function; the service's bool becomes the status.
                status = this.displayService.SetContinuousVCPFeatureValue(serialNumber, vcpFunction, value);
            }
            catch (Exception exc)
            {
                // Any exception is logged and the method returns false instead of throwing.
                this.logger.LogException(exc);
            }

            return status;
        }

        /// <summary>
        /// Gets the USBC Configuration.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="subVcpFunction">subVcpFunction.</param>
        /// <returns>True if successful.</returns>
        public bool GetUSBCConfiguration(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction usbcConfigurationState;
            // USB-C configuration is read as a library sub-function; its mapped form goes to the
            // caller and the service's bool is returned.
            var isUSBCConfigState = this.displayService.GetUSBCConfiguration(serialNumber, out usbcConfigurationState);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(usbcConfigurationState);
            return isUSBCConfigState;
        }

        /// <summary>
        /// Sets the USBC Configuration.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="subVcpFunction">subVcpFunction.</param>
        /// <returns>True if successful.</returns>
        public bool SetUSBCConfiguration(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The mapped value goes to the service without a None guard, unlike SetInputSelect, so
            // the service receives whatever the mapper produced.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            return this.displayService.SetUSBCConfiguration(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Gets the VCP Feature value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="masterFunction">Master Function.</param>
        /// <param name="value">value.</param>
        /// <returns>True if successful.</returns>
        public bool GetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, out SubVcpFunction value)
        {
            // false is the default result for both a non-Success code and a logged exception.
            bool status = false;
            // Casting -1 gives an enum value outside the normal members, used as a marker when an
            // exception prevents any read.
            value = (SubVcpFunction)(-1);

            try
            {
                var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(masterFunction);
                VCPSubFunction subVcpValue;
                var errorCode = this.displayService.GetNonContinuousVCPFeatureValue(serialNumber, vcpFunction, out subVcpValue);
                // Only the Success code counts as success; any other code gives false even though
                // the value is still mapped and assigned below.
                status = errorCode == ExternalDisplayControl.Enumerations.VCPErrorCode.Success;

                var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subVcpValue);
                value = subFunctionValue;
            }
            catch (Exception exc)
            {
                // An exception is logged and the out value keeps either the -1 marker or whatever
                // was assigned before the throw.
                this.logger.LogException(exc);
            }

            return status;
        }

        /// <summary>
        /// Sets the VCP Feature value..
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="masterFunction">Master Function.</param>
        /// <param name="value">value.</param>
        /// <returns>True if successful.</returns>
        public bool SetVCPFeatureValue(string serialNumber, VcpFunction masterFunction, SubVcpFunction value)
        {
            // Starts false, so a non-Success code and a logged exception both return false.
            bool status = false;
            try
            {
                var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(masterFunction);
                // The sub-function is mapped without a None guard and sent to the non-continuous
                // setter together with the mapped master function.
                var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(value);

                var errorCode = this.displayService.SetNonContinuousVCPFeatureValue(serialNumber, vcpFunction, subFunction);
                // The library error code is reduced to a bool: Success is true, every other code
                // is false.
                status = errorCode == ExternalDisplayControl.Enumerations.VCPErrorCode.Success;
            }
            catch (Exception exc)
            {
                // Exceptions from mapping or the service call are logged rather than passed on.
                this.logger.LogException(exc);
            }

            return status;
        }

        /// <summary>
        /// Enables the scheduler.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="schedulerAction">The scheduler action.</param>
        /// <param name="scheduleTime">The schedule time.</param>
        /// <param name="occurrence">The occurrence.</param>
        /// <param name="endDateTime">The end date time.</param>
        /// <param name="days">The days.</param>
        /// <returns>true if executed without any error.</returns>
        public bool EnableScheduler(string serialNumber, SchedulerAction schedulerAction, string scheduleTime, SchedulerOccurrence occurrence, DateTime? endDateTime = null, List<SubVcpFunction> days = null)
        {
            // Action and occurrence are mapped into the library's SchedulerAction and
            // SchedulerOccurrence before the service call.
            var schedulerActionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SchedulerAction, ExternalDisplayControl.Enumerations.SchedulerAction>(schedulerAction);
            var occurrenceValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SchedulerOccurrence, ExternalDisplayControl.Enumerations.SchedulerOccurrence>(occurrence);
            // Always a list, empty when days is null or empty, so the service is never handed null
            // for the days argument.
            List<VCPSubFunction> daysValues = new List<VCPSubFunction>();
            if (days != null && days.Count > 0)
            {
                foreach (var day in days)
                {
                    var dayValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(day);
                    // Days that map to None are dropped without an error; for example four
                    // requested days where one fails to map reach the service as three.
                    if(dayValue != VCPSubFunction.None)
                    {
                        daysValues.Add(dayValue);
                    }
                }
            }

            // scheduleTime and endDateTime are forwarded untouched, so a null endDateTime stays
            // null.
            return this.displayService.EnableScheduler(serialNumber, schedulerActionValue, scheduleTime, occurrenceValue, endDateTime, daysValues);
        }

        /// <summary>
        /// Disables the scheduler.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>true if executed without any error.</returns>
        public bool DisableScheduler(string serialNumber)
        {
            // Only the serial number is needed; the service's bool is returned as is.
            return this.displayService.DisableScheduler(serialNumber);
        }

        /// <summary>
        /// Gets the scheduler details.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="data">The data.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSchedulerDetails(string serialNumber, ref ArrayList data)
        {
           // The ArrayList is passed by ref, so the service can fill it or replace it with another
           // list, and the caller sees whichever list results.
           return this.displayService.GetSchedulerDetails(serialNumber, ref data);
        }

        /// <summary>
        /// Gets the Auto Sleep Mode Status.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The vcp error code.</returns>
        public VCPErrorCode GetAutoSleepModeStatus(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction functionValue;
            // The library error code and the sleep mode value come back together; both are
            // translated before returning.
            var statusValues = this.displayService.GetAutoSleepModeStatus(serialNumber, out functionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(functionValue);

            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(statusValues);
        }

        /// <summary>
        /// Sets the Auto Sleep Mode Status.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The vcp error code.</returns>
        public VCPErrorCode SetAutoSleepModeStatus(string serialNumber, SubVcpFunction subVcpFunction)
        {
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            // An unmappable sleep mode returns InvalidParameter and the monitor is not contacted.
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetAutoSleepModeStatus(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the os mess status.
        /// </summary>
        /// <param name="serialNumber">thge Serial Number.</param>
        /// <param name="vcpFunction">the VCP function.</param>
        /// <param name="subVcpFunction">The sub vcp function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetOSDMessageStatus(string serialNumber, VcpFunction vcpFunction, out SubVcpFunction subVcpFunction)
        {
            // The master function identifies which on-screen message is read; it is mapped without
            // a None check before the service call.
            VCPMasterFunction masterFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(vcpFunction);
            VCPSubFunction functionValue;       
            // The message state arrives as a library sub-function and is mapped on the next line,
            // independently of the returned code.
            var status = this.displayService.GetOSDMessageStatus(serialNumber, masterFunctionValue, out functionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(functionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the os mess status.
        /// </summary>
        /// <param name="serialNumber">thge Serial Number.</param>
        /// <param name="vcpFunction">the VCP function.</param>
        /// <param name="subVcpFunction">The sub vcp function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetOSDMessageStatus(string serialNumber, VcpFunction vcpFunction, SubVcpFunction subVcpFunction)
        {
            VCPMasterFunction masterFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(vcpFunction);
            VCPSubFunction subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);

            // Only the sub-function is checked for None; the master function is sent even if it
            // did not map.
            if (subFunctionValue == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetOSDMessageStatus(serialNumber, masterFunctionValue, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the get supported color preset values.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="subVcpFunctions">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSupportedColorPresetValues(string serialNumber, out List<SubVcpFunction> subVcpFunctions)
        {
            // The out list is created before the try so it is assigned on every path, including
            // after an exception, when it may be partly filled.
            subVcpFunctions = new List<SubVcpFunction>();
            try
            {
                List<VCPSubFunction> values;
                // Presets are mapped only when the service reports success; a failed call leaves
                // the list empty and returns false.
                if (this.displayService.GetSupportedColorPresetValues(serialNumber, out values))
                {
                    foreach (var subFunction in values)
                    {
                        var subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
                        subVcpFunctions.Add(subVcpFunction);
                    }

                    // true is returned only after every preset has been mapped and added.
                    return true;
                }
            }
            catch (Exception exc)
            {
                this.logger.LogException(exc);
            }

            // Reached when the service call fails or an exception was logged.
            return false;
        }

        /// <summary>
        /// Gets the color preset value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="SubVcpFunction">value.</param>
        /// <returns>True if successful.</returns>
        public bool GetColorPresetValue(string serialNumber, out SubVcpFunction SubVcpFunction)
        {
            VCPSubFunction vcpFunction;
            // The current preset is read as a library sub-function and mapped below; the bool from
            // the service is the success signal.
            bool status = this.displayService.GetColorPresetValue(serialNumber, out vcpFunction);
            SubVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vcpFunction);

            return status;
        }

        /// <summary>
        /// Sets the color preset value.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="SubVcpFunction">value.</param>
        /// <returns>True if successful.</returns>
        public bool SetColorPresetValue(string serialNumber, SubVcpFunction SubVcpFunction)
        {
            // An unmappable preset returns false before any service call, like the other guarded
            // setters.
            var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
            if (vcpFunction == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetColorPresetValue(serialNumber, vcpFunction);
        }

        /// <summary>
        /// Gets the input auto switch.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The sub vcp function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetInputAutoSwitch(string serialNumber, out SubVcpFunction SubVcpFunction)
        {
            VCPSubFunction vcpFunction;
          // The auto switch state is read and mapped for the caller; the returned bool comes from
          // the service unchanged.
          var status =  this.displayService.GetInputAutoSwitch(serialNumber, out vcpFunction);
            SubVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vcpFunction);

            return status;
        }

        /// <summary>
        /// Sets the input auto switch.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The sub vcp function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetInputAutoSwitch(string serialNumber, SubVcpFunction SubVcpFunction)
        {
            var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);

            // A None mapping rejects the request with false; otherwise the service decides.
            if (vcpFunction == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetInputAutoSwitch(serialNumber, vcpFunction);
        }

        /// <summary>
        /// Gets the Hot Plug Detection.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The sub vcp function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetHotPlugDetection(string serialNumber, out SubVcpFunction SubVcpFunction)
        {
            VCPSubFunction vcpFunction;
            // Hot plug detection is read as a library sub-function, converted, and returned with
            // the service's bool.
            var status = this.displayService.GetHotPlugDetection(serialNumber, out vcpFunction);
            SubVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vcpFunction);

            return status;
        }

        /// <summary>
        /// Sets the Hot Plug Detection.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The sub vcp function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetHotPlugDetection(string serialNumber, SubVcpFunction SubVcpFunction)
        {
            // An unmapped hot plug setting returns false without contacting the monitor.
            var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
            if (vcpFunction == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetHotPlugDetection(serialNumber, vcpFunction);
        }

        /// <summary>
        /// Gets the PersistentUSBCInputState.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="onOffStatus">The Onoff status.</param>
        /// <returns>The vcp error code.</returns>
        public VCPErrorCode GetPersistentUSBCInputState(string serialNumber, out OnOffStatus onOffStatus)
        {
            ExternalDisplayControl.Enumerations.OnOffStatus onOffStatusValue;
            // The on-off state uses the library's OnOffStatus and is mapped to the application's
            // OnOffStatus, separately from the returned error code.
            var vcperror = this.displayService.GetPersistentUSBCInputState(serialNumber, out onOffStatusValue);
            onOffStatus = EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.OnOffStatus, OnOffStatus>(onOffStatusValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vcperror);
        }

        /// <summary>
        /// Sets the PersistentUSBCInputState.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="onOffStatus">The Onoff status.</param>
        /// <returns>The vcp error code.</returns>
        public VCPErrorCode SetPersistentUSBCInputState(string serialNumber, OnOffStatus onOffStatus)
        {
            ExternalDisplayControl.Enumerations.OnOffStatus onOffStatusValue = EnumMappers.VCPFunctionMapper.MapEnumByName<OnOffStatus, ExternalDisplayControl.Enumerations.OnOffStatus>(onOffStatus);
            // An unmappable state returns Failure here, not InvalidParameter as the sub-function
            // setters do.
            if (onOffStatusValue == ExternalDisplayControl.Enumerations.OnOffStatus.None)
            {
                return VCPErrorCode.Failure;
            }

            var status = this.displayService.SetPersistentUSBCInputState(serialNumber, onOffStatusValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Executes the brightness contrast reset.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>true if executed without any error.</returns>
        public bool ExecuteBrightnessContrastReset(string serialNumber)
        {
            // Only the serial number is passed; the reset itself and its outcome are the
            // service's.
            return this.displayService.ExecuteBrightnessContrastReset(serialNumber);
        }

        /// <summary>
        /// Executes the color reset.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>true if executed without any error.</returns>
        public bool ExecuteColorReset(string serialNumber)
        {
            // Colour reset takes only the serial number, and the service's bool is returned as is.
            return this.displayService.ExecuteColorReset(serialNumber);
        }

        /// <summary>
        /// Executes the factory reset.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="cameraDeviceID">The camera device ID.</param>
        /// <returns>true if executed without any error.</returns>
        public bool ExecuteFactoryReset(string serialNumber, string cameraDeviceID = null)
        {
            return this.displayService.ExecuteFactoryReset(serialNumber, null);
        }

        /// <summary>
        /// Determines whether [is calibration supported] [the specified serial number].
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="isHDR">set to true to check is HDR calibration supported.</param>
        /// <returns>true if executed without any error.</returns>
        public bool IsCalibrationSupported(string serialNumber, bool isHDR = false)
        {
            // Omitting isHDR sends false, so the service is asked about non-HDR calibration unless
            // the caller opts in.
            return this.displayService.IsCalibrationSupported(serialNumber, isHDR);
        }

        /// <summary>
        /// Determines whether [is hDR enabled].
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>true if executed without any error.</returns>
        public bool IsHDREnabled(string serialNumber)
        {
            // HDR state is a direct bool query with no mapping.
            return this.displayService.IsHDREnabled(serialNumber);
        }

        /// <summary>
        /// Checks the window service connection.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>true if executed without any error.</returns>
        public bool CheckWindowsServiceConnection(string serialNumber)
        {
            // The connection check is forwarded with the serial number and its bool returned
            // unchanged.
            return this.displayService.CheckWindowsServiceConnection(serialNumber);
        }

        /// <summary>
        /// Gets the markers.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="markerStatus">The marker status.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetMarkers(string serialNumber, out OnOffStatus markerStatus)
        {
            ExternalDisplayControl.Enumerations.OnOffStatus onOffStatusValue;
            // Marker state and error code are both translated; the marker value is mapped whatever
            // the code.
            var vcperror = this.displayService.GetMarkers(serialNumber, out onOffStatusValue);
            markerStatus = EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.OnOffStatus, OnOffStatus>(onOffStatusValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vcperror);
        }

        /// <summary>
        /// Gets the marker settings.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="markerSettings">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetMarkerSettings(string serialNumber, out List<SubVcpFunction> markerSettings)
        {
            // The out list is created first so it is assigned even if the service returns a
            // failure code.
            markerSettings = new List<SubVcpFunction>();
            List<VCPSubFunction> markerSettingsList;
            var statusValues = this.displayService.GetMarkerSettings(serialNumber, out markerSettingsList);
            // Each marker setting is mapped in the service's order; the list reflects whatever the
            // service supplied, independently of the returned code.
            foreach (var item in markerSettingsList)
            {
                var status = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(item);
                markerSettings.Add(status);
            }

            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(statusValues);
        }

        /// <summary>
        /// Sets the  markers.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetMarkers(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An unmappable marker setting returns InvalidParameter before any service call.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetMarkers(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the EBU R 95 safe area.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetEBUR95SafeArea(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // The safe area choice is guarded against None; a mapped value is sent and the library
            // code is translated back.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetEBUR95SafeArea(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the EBU R 95 caption safe area.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetEBUR95CaptionSafeArea(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // Caption safe area follows the same pattern: None gives InvalidParameter, otherwise
            // the service's code is mapped.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetEBUR95CaptionSafeArea(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the center crosshair.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetCenterCrosshair(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An unmapped crosshair setting returns InvalidParameter; only mapped values reach the
            // service.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetCenterCrosshair(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the Thirds.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetThirds(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // Thirds overlay setting is guarded against None before the service call.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetThirds(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the color status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetColorStatus(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // Colour status uses the None guard and returns the mapped service code.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetColorStatus(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the aspect ratio.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetAspectRatio(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An aspect ratio that maps to None yields InvalidParameter and the monitor is left
            // unchanged.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetAspectRatio(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the web cam status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="webCamStatus">The web cam status.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetWebCamStatus(string serialNumber, out WebCamStatus webCamStatus)
        {
            ExternalDisplayControl.Enumerations.WebCamStatus webCamStatusValue;
            // Webcam state uses the library's WebCamStatus and is mapped to the application's
            // WebCamStatus alongside the error code.
            var vcperror = this.displayService.GetWebCamStatus(serialNumber, out webCamStatusValue);
            webCamStatus = EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.WebCamStatus, WebCamStatus>(webCamStatusValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vcperror);
        }

        /// <summary>
        /// Sets the shift key status.
        /// </summary>
        /// <param name="onOffStatus">if set to <c>true</c> [on off status].</param>
        public void SetShiftKeyStatus(bool onOffStatus)
        {
            // A global toggle: no serial number is involved, only the bool.
            this.displayService.SetShiftKeyStatus(onOffStatus);
        }

        /// <summary>
        /// Determines whether [is shift key enabled].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is shift key enabled]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsShiftKeyEnabled()
        {
            // Returns the service's current shift key setting directly.
            return this.displayService.IsShiftKeyEnabled();
        }

        /// <summary>
        /// Sets the custom desktop partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="partitions">The partitions.</param>
        /// <param name="actualHeight">The actual height.</param>
        /// <param name="actualWidth">The actual width.</param>
        public void SetCustomDesktopPartition(string serialNumber, List<IPartition> partitions, double actualHeight, double actualWidth)
        {
            // Only Index and Rect are carried into the library's Partition; any other data on the
            // incoming partitions is not passed on.
            List<ExternalDisplayControl.Interfaces.IPartition> desktopPartitions = new List<ExternalDisplayControl.Interfaces.IPartition>();
            foreach (var item in partitions)
            {
                desktopPartitions.Add(new NSPartition
                {
                    Index = item.Index,
                    Rectangle = item.Rect
                });
            }

            // actualHeight and actualWidth are forwarded unchanged together with the converted
            // partitions.
            this.displayService.SetCustomDesktopPartition(serialNumber, desktopPartitions, actualHeight, actualWidth);
        }

        /// <summary>
        /// Sets the custom desktop partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="ID">The identifier.</param>
        public void SetCustomDesktopPartition(string serialNumber, ulong ID)
        {
            // This overload selects a stored custom layout by its ID instead of sending geometry.
            this.displayService.SetCustomDesktopPartition(serialNumber, ID);
        }

        /// <summary>
        /// Updates the desktop partition theme.
        /// </summary>
        /// <param name="IsLight">if set to <c>true</c> [is light].</param>
        public void UpdateDesktopPartitionTheme(bool IsLight)
        {
            // The theme flag is global and carries no serial number.
            this.displayService.UpdateDesktopPartitionTheme(IsLight);
        }

        /// <summary>
        /// Sets the standard desktop partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="partitionId">The partition identifier.</param>
        /// <returns>
        /// true if executed without any error.
        /// </returns>
        public bool SetStandardDesktopPartition(string serialNumber, int partitionId)
        {
            // The partition ID is forwarded as an int and the service's bool is returned.
            return this.displayService.SetStandardDesktopPartition(serialNumber, partitionId);
        }

        /// <summary>
        /// Sets the standard desktop partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="partitionId">The partition identifier.</param>
        /// <returns>
        /// true if executed without any error.
        /// </returns>
        public bool SetStandardDesktopPartitionCommon(string serialNumber, int partitionId)
        {
            // Takes the same arguments as SetStandardDesktopPartition but calls the service's
            // Common variant.
            return this.displayService.SetStandardDesktopPartitionCommon(serialNumber, partitionId);
        }

        /// <summary>
        /// Gets the current desktop partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="isCustom">if set to <c>true</c> [is custom].</param>
        /// <param name="ID">The identifier.</param>
        /// <returns>The desktop partitions.</returns>
        public List<IPartition> GetCurrentDesktopPartition(string serialNumber, out bool isCustom, out ulong ID)
        {
            // isCustom and ID are set by the service and reach the caller unchanged.
            var desktopPartitions = this.displayService.GetCurrentDesktopPartition(serialNumber, out isCustom, out ID);
            List<IPartition> partitions = new List<IPartition>();
            // A null result from the service becomes an empty list, so callers can iterate without
            // a null check.
            if (desktopPartitions != null)
            {
                foreach (var item in desktopPartitions)
                {
                    // Each library partition becomes a Models.Partition with all nine values
                    // copied in constructor order: index, row, column, spans, category, tile,
                    // partition ID and rectangle.
                    partitions.Add(new Models.Partition(item.Index, item.Row, item.Column, item.RowSpan, item.ColSpan, item.CategoryID, item.TileID, item.PartitionID, item.Rectangle));
                }
            }

            return partitions;
        }

        /// <summary>
        /// Gets the supported standard desktop partitions.
        /// </summary>
        /// <returns>standard desktop partitions.</returns>
        public List<List<IPartition>> GetSupportedStandardDesktopPartitions()
        {
            // The nested shape is kept: each supported layout becomes one inner list, so three
            // layouts give an outer list of three.
            var desktopPartitions = this.displayService.GetSupportedStandardDesktopPartitions();
            List<List<IPartition>> partitions = new List<List<IPartition>>();
            foreach (var item in desktopPartitions)
            {
                List<IPartition> subPartition = new List<IPartition>();
                foreach (var subItem in item)
                {
                    // Every partition in a layout is copied field by field into a
                    // Models.Partition, as in GetCurrentDesktopPartition.
                    subPartition.Add(new Models.Partition(subItem.Index, subItem.Row, subItem.Column, subItem.RowSpan, subItem.ColSpan, subItem.CategoryID, subItem.TileID, subItem.PartitionID, subItem.Rectangle));
                }

                partitions.Add(subPartition);
            }

            return partitions;
        }

        /// <summary>
        /// Initializes the desktop partition.
        /// </summary>
        public void InitializeDesktopPartition()
        {
            // Takes no arguments; the service sets up partitioning for all monitors it manages.
            this.displayService.InitializeDesktopPartition();
        }

        /// <summary>
        /// Gets the video level control.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display error code.</returns>
        public VCPErrorCode GetVideoLevelControl(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // The video level setting and the error code are both mapped before returning.
            var status = this.displayService.GetVideoLevelControl(serialNumber, out subFunctionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the video level control.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>
        /// The VCP Display error code.
        /// </returns>
        public VCPErrorCode SetVideoLevelControl(string serialNumber, SubVcpFunction subVcpFunction)
        {
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, ExternalDisplayControl.Enumerations.VCPSubFunction>(subVcpFunction);
            // An unmappable video level returns InvalidParameter and the service is not called.
            if (subFunction == ExternalDisplayControl.Enumerations.VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetVideoLevelControl(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Disables the partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        public void DisablePartition(string serialNumber)
        {
            // Only the serial number is forwarded; there is no result to report.
            this.displayService.DisablePartition(serialNumber);
        }

        /// <summary>
        /// Deletes the custom partition.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="ID">The identifier.</param>
        /// <returns>
        /// true if executed without any error.
        /// </returns>
        public bool DeleteCustomPartition(string serialNumber, ulong ID)
        {
            // The custom layout is removed by its ID, and the service's bool is returned.
            return this.displayService.DeleteCustomPartition(serialNumber, ID);
        }

        /// <summary>
        /// Gets the custom desktop partitions.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>The custom desktop partitions.</returns>
        public List<ICustomPartition> GetCustomDesktopPartitions(string serialNumber)
        {
            var customPartitions = this.displayService.GetCustomDesktopPartitions(serialNumber);
            List<ICustomPartition> partitions = new List<ICustomPartition>();
            // A null result becomes an empty list, so the caller always gets a list back.
            if (customPartitions != null)
            {
                foreach (var item in customPartitions)
                {
                    // Only ID and Partitions are carried into the application's CustomPartition.
                    partitions.Add(new CustomPartition
                    {
                        ID = item.ID,
                        Partitions = item.Partitions
                    });
                }
            }

            return partitions;
        }

        /// <summary>
        /// Gets the conferencing mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display error code.</returns>
        public VCPErrorCode GetConferencingMode(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // Conferencing mode and the error code are both translated for the caller.
            var status = this.displayService.GetConferencingMode(serialNumber, out subFunctionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Removes the partition windows.
        /// </summary>
        /// <param name="hwnd">The HWND.</param>
        /// <param name="windowtitle">The windowtitle.</param>
        /// <param name="partitionUniqueId">The partition unique identifier.</param>
        /// <returns>partition window.</returns>
        public PartitionRectModel RemovePartitionWindows(IntPtr hwnd, out StringBuilder windowtitle, out string partitionUniqueId)
        {
            // windowtitle and partitionUniqueId come straight from the service; only the returned
            // rectangle is converted, edge by edge.
            var partition = this.displayService.RemovePartitionWindows(hwnd, out windowtitle, out partitionUniqueId);
            return new Models.PartitionRectModel
            {
                Top = partition.Top,
                Bottom = partition.Bottom,
                Left = partition.Left,
                Right = partition.Right
            };
        }

        /// <summary>
        /// Checks the and get monitor serial no.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>serial number.</returns>
        public string CheckandGetMonitorSerialNo(int x, int y)
        {
            // The screen point is passed as given; the returned serial number is whatever the
            // service finds for it.
            return this.displayService.CheckandGetMonitorSerialNo(x, y);
        }

        /// <summary>
        /// Gets the desktop window handles and titles.
        /// </summary>
        public void GetDesktopWindowHandlesAndTitles()
        {
            // Collects window handles and titles inside the service; nothing is returned here.
            this.displayService.GetDesktopWindowHandlesAndTitles();
        }

        /// <summary>
        /// Moves the application to partition.
        /// </summary>
        /// <param name="appName">Name of the application.</param>
        /// <param name="rect">The rectangle.</param>
        /// <returns>
        /// true if executed without any error.
        /// </returns>
        public bool MoveAppToPartition(string appName, PartitionRectModel rect)
        {
            // The application rectangle is rebuilt as the library's PartitionRectModel with the
            // same four edges, the reverse of the conversion in RemovePartitionWindows.
            return this.displayService.MoveAppToPartition(appName, new ExternalDisplayControl.Model.DesktopPartition.PartitionRectModel
            {
                Top = rect.Top,
                Bottom = rect.Bottom,
                Left = rect.Left,
                Right = rect.Right
            });
        }

        /// <summary>
        /// Gets the color presets.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="presetResult">The preset result.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetColorPresets(string serialNumber, out Dictionary<int, string> presetResult)
        {
            // The preset dictionary, keyed by int with a string per preset, comes straight from
            // the service.
            return this.displayService.GetColorPresets(serialNumber, out presetResult);
        }

        /// <summary>
        /// Gets the calibration report.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="preset">The preset.</param>
        /// <param name="reportData">The report data.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetCalibrationReport(string serialNumber, CalibrationEnums.Presets preset, out ICalibrationReportData reportData)
        {
            // The calibration preset is mapped into the library's Presets before the report is
            // requested.
            var presetValue = EnumMappers.VCPFunctionMapper.MapEnumByName<CalibrationEnums.Presets, ExternalDisplayControl.Enumerations.Presets>(preset);
            string report;
            var isReadingCompleted = this.displayService.GetCalibrationReport(serialNumber, presetValue, out report);
            // The report text is parsed even when the read did not complete, so the returned bool,
            // not reportData, is the success signal.
            reportData = this.SerializeReportData(report);
            return isReadingCompleted;
        }

        /// <summary>
        /// Serializes the report data.
        /// </summary>
        /// <param name="reportJson">The report json.</param>
        /// <returns>calibration report.</returns>
        private ICalibrationReportData SerializeReportData(string reportJson)
        {
            // A default report is the fallback returned whenever parsing throws.
            ICalibrationReportData data = new CalibrationReportData();
            try
            {
                // Json.NET throws on malformed text; the empty catch then leaves the default
                // report in place.
                data = JsonConvert.DeserializeObject<CalibrationReportData>(reportJson);
            }
            catch
            {
            }

            // Either the parsed report or the default instance is returned.
            return data;
        }

        /// <summary>
        /// Gets the power mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetPowerMode(string serialNumber, out SubVcpFunction SubVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // Power mode is read as a library sub-function and converted; the service's bool is
            // the success signal.
            var status = this.displayService.GetPowerMode(serialNumber, out subFunctionValue);
            SubVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return status;
        }

        /// <summary>
        /// Sets the power mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetPowerMode(string serialNumber, SubVcpFunction SubVcpFunction)
        {
            // The power mode is mapped and sent without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
            return this.displayService.SetPowerMode(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Gets the color blind filter platform status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="platformStatus">The platform status.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetColorBlindFilterPlatformStatus(string serialNumber, out ColorBlindFilterPlatformStatus platformStatus)
        {
            ExternalDisplayControl.Enumerations.ColorFilterPlatformStatus platformStatusValue;
            var isPlatformStatus = this.displayService.GetColorBlindFilterPlatformStatus(serialNumber, out platformStatusValue);
            // Colour-blind enums go through EnumMappers.ColorBlindMapper rather than the VCP
            // mapper used elsewhere.
            platformStatus = EnumMappers.ColorBlindMapper.MapEnumByName<ExternalDisplayControl.Enumerations.ColorFilterPlatformStatus, ColorBlindFilterPlatformStatus>(platformStatusValue);
            return isPlatformStatus;
        }

        /// <summary>
        /// Gets the color blind filter status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="isFilterEnabled">if set to <c>true</c> [is filter enabled].</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetColorBlindFilterStatus(string serialNumber, out bool isFilterEnabled)
        {
            // The filter enabled flag is a plain bool read, no mapping needed.
            return this.displayService.GetColorBlindFilterStatus(serialNumber, out isFilterEnabled);
        }

        /// <summary>
        /// Sets the color blind filter status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="isFilterEnabled">if set to <c>true</c> [is filter enabled].</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetColorBlindFilterStatus(string serialNumber, bool isFilterEnabled)
        {
            // The enable flag goes to the service unchanged.
            return this.displayService.SetColorBlindFilterStatus(serialNumber, isFilterEnabled);
        }

        /// <summary>
        /// Gets the color blind filter type.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="filterType">Type of the filter.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetColorBlindFilterType(string serialNumber, out ColorBlindFilterType filterType)
        {
            ExternalDisplayControl.Enumerations.ColorFilterType filterTypeValue;
            // The filter type is read in the library's ColorFilterType and translated with the
            // colour-blind mapper.
            var iscolorFilterType = this.displayService.GetColorBlindFilterType(serialNumber, out filterTypeValue);
            filterType = EnumMappers.ColorBlindMapper.MapEnumByName<ExternalDisplayControl.Enumerations.ColorFilterType, ColorBlindFilterType>(filterTypeValue);
            return iscolorFilterType;
        }

        /// <summary>
        /// Sets the color blind filter type.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="filterType">Type of the filter.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetColorBlindFilterType(string serialNumber, ColorBlindFilterType filterType)
        {
            // The requested type is mapped with the colour-blind mapper and sent without a None
            // guard.
            ExternalDisplayControl.Enumerations.ColorFilterType filterTypeValue = EnumMappers.ColorBlindMapper.MapEnumByName<ColorBlindFilterType, ExternalDisplayControl.Enumerations.ColorFilterType>(filterType);
            return this.displayService.SetColorBlindFilterType(serialNumber, filterTypeValue);
        }

        /// <summary>
        /// Gets the color blind filter strength.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="filterStrength">The filter strength.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetColorBlindFilterStrength(string serialNumber, out int filterStrength)
        {
            // Filter strength is an integer passed back as the service reports it.
            return this.displayService.GetColorBlindFilterStrength(serialNumber, out filterStrength);
        }

        /// <summary>
        /// Sets the color blind filter strength.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="filterStrength">The filter strength.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetColorBlindFilterStrength(string serialNumber, int filterStrength)
        {
            // Strength is forwarded unchanged; this layer adds no range check.
            return this.displayService.SetColorBlindFilterStrength(serialNumber, filterStrength);
        }

        /// <summary>
        /// Gets the presence detection.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpfunction">The vcp sub function.</param>
        /// <returns>The VCP error code.</returns>
        public VCPErrorCode GetPresenceDetection(string serialNumber, out SubVcpFunction subVcpfunction)
        {
            VCPSubFunction subFunctionValue;
            // Presence detection state and error code are each mapped before returning.
            var status = this.displayService.GetPresenceDetection(serialNumber, out subFunctionValue);
            subVcpfunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the presence detection.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpfunction">The vcp sub function.</param>
        /// <returns>The VCP error code.</returns>
        public VCPErrorCode SetPresenceDetection(string serialNumber, SubVcpFunction subVcpfunction)
        {
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpfunction);
            // An unmappable setting returns InvalidParameter, leaving the monitor untouched.
            if (subFunctionValue == VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetPresenceDetection(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the conferencing mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display error code.</returns>
        public VCPErrorCode SetConferencingMode(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // A None mapping rejects the conferencing mode with InvalidParameter; otherwise the
            // service's code is translated.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, ExternalDisplayControl.Enumerations.VCPSubFunction>(subVcpFunction);
            if (subFunction == ExternalDisplayControl.Enumerations.VCPSubFunction.None)
            {
                return VCPErrorCode.InvalidParameter;
            }

            var status = this.displayService.SetConferencingMode(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the audio menu status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetAudioMenuStatus(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunction;
            // Audio menu state is mapped for the caller, along with the service's error code.
            var status = this.displayService.GetAudioMenuStatus(serialNumber, out subFunction);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the audio menu status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetAudioMenuStatus(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The menu state is mapped and forwarded without a None guard; the service's code is
            // translated back.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var status = this.displayService.SetAudioMenuStatus(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the pixel refresh running status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpfunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetPixelRefreshRunningStatus(string serialNumber, out SubVcpFunction subVcpfunction)
        {
            VCPSubFunction subFunction;
            // The running state arrives as a sub-function and is mapped separately from the
            // returned code.
            var status = this.displayService.GetPixelRefreshRunningStatus(serialNumber, out subFunction);
            subVcpfunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Determines whether [is pixel refresh running] [the specified serial number].
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="status">if set to <c>true</c> [status].</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode IsPixelRefreshRunning(string serialNumber, bool status)
        {
            // The bool is forwarded to the service and the result is an error code, not the
            // running state.
            var vCPErrorCode = this.displayService.IsPixelRefreshRunning(serialNumber, status);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Starts the pixel refresh.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode StartPixelRefresh(string serialNumber)
        {
            // Starting a refresh returns only the translated error code.
            var vCPErrorCode = this.displayService.StartPixelRefresh(serialNumber);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Gets the tts status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetTTSStatus(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunction;
            // Text-to-speech state is mapped and returned with the translated error code.
            var status = this.displayService.GetTTSStatus(serialNumber, out subFunction);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Toggles the tts status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode ToggleTTSStatus(string serialNumber)
        {
            // The toggle carries only the serial number; the new state must be read back with
            // GetTTSStatus.
            var vCPErrorCode = this.displayService.ToggleTTSStatus(serialNumber);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Gets the tts volume level status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetTTSVolumeLevelStatus(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // The volume level is a sub-function value, mapped like the other settings, with the
            // error code translated.
            var status = this.displayService.GetTTSVolumeLevelStatus(serialNumber, out subFunctionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the tts volume level status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetTTSVolumeLevelStatus(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The level is mapped and forwarded without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var vCPErrorCode = this.displayService.SetTTSVolumeLevelStatus(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Gets the macOS color sync.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetmacOSColorSync(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunction;
            // The colour sync setting is read and mapped alongside the translated error code.
            var status = this.displayService.GetmacOSColorSync(serialNumber, out subFunction);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the macOS color sync.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetmacOSColorSync(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The colour sync value is mapped and sent without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var vCPErrorCode = this.displayService.SetmacOSColorSync(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Gets the TTS adapter status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetTTSAdapterStatus(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunction;
            // Adapter status is a read-only value here: there is no matching setter.
            var status = this.displayService.GetTTSAdapterStatus(serialNumber, out subFunction);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the hot plug initiate setting.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetHotPlugInitiateSetting(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunction;
            // The hot plug initiate setting and the error code are both translated.
            var status = this.displayService.GetHotPlugInitiateSetting(serialNumber, out subFunction);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the hot plug initiate setting.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetHotPlugInitiateSetting(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The setting is mapped and forwarded without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var vCPErrorCode = this.displayService.SetHotPlugInitiateSetting(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Gets the current blue channel setting.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode GetCurrentBlueChannelSetting(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunction;
            // The blue channel setting is read as a sub-function and mapped with the error code.
            var status = this.displayService.GetCurrentBlueChannelSetting(serialNumber, out subFunction);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the current blue channel setting.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetCurrentBlueChannelSetting(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The blue channel value is mapped and sent without a None guard.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var vCPErrorCode = this.displayService.SetCurrentBlueChannelSetting(serialNumber, subFunction);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Sets the TTS status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Error Code.</returns>
        public VCPErrorCode SetTTSSTatus(string serialNumber, SubVcpFunction vcpFunction)
        {
            // Sets the state directly, unlike ToggleTTSStatus which flips it; the mapped value is
            // forwarded without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpFunction);
            var vCPErrorCode = this.displayService.SetTTSStatus(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(vCPErrorCode);
        }

        /// <summary>
        /// Gets the speaker mute status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSpeakerMuteStatus(string serialNumber, out bool subVcpFunction)
        {
            // Mute state is a plain bool from the service, so no mapping is needed.
            return this.displayService.GetSpeakerMuteStatus(serialNumber, out subVcpFunction);
        }

        /// <summary>
        /// Sets the speaker mute.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetSpeakerMute(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // An unmappable mute setting returns false before the service is called.
            var subFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            if (subFunction == VCPSubFunction.None)
            {
                return false;
            }

            return this.displayService.SetSpeakerMute(serialNumber, subFunction);
        }

        /// <summary>
        /// Gets the system volume.
        /// </summary>
        /// <param name="speakerVolume">The speaker volume.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetSystemVolume(out int speakerVolume)
        {
            // System volume is read without a serial number, so it is not tied to a monitor.
            return this.displayService.GetSystemVolume(out speakerVolume);
        }

        /// <summary>
        /// Sets the system volume.
        /// </summary>
        /// <param name="volumeValue">The volume value.</param>
        public void SetSystemVolume(int volumeValue)
        {
            // Volume is forwarded unchanged and no result is reported.
            this.displayService.SetSystemVolume(volumeValue);
        }

        /// <summary>
        /// Gets the display speaker volume.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetDisplaySpeakerVolume(string serialNumber, out int subVcpFunction)
        {
            // The speaker volume is an integer despite the out parameter's name, returned as the
            // service reports it.
            return this.displayService.GetDisplaySpeakerVolume(serialNumber, out subVcpFunction);
        }

        /// <summary>
        /// Sets the display speaker volume.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetDisplaySpeakerVolume(string serialNumber, int subVcpFunction)
        {
            // The integer volume goes to the service unchanged.
            return this.displayService.SetDisplaySpeakerVolume(serialNumber, subVcpFunction);
        }

        /// <summary>
        /// Gets the theft deterrence.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetTheftDeterrence(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction functionValue;
            // Theft deterrence is read as a sub-function and mapped; the bool from the service is
            // returned.
            var isSuccess = this.displayService.GetTheftDeterrence(serialNumber, out functionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(functionValue);
            return isSuccess;
        }

        /// <summary>
        /// Sets the theft deterrence.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetTheftDeterrence(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The value is mapped and forwarded without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            return this.displayService.SetTheftDeterrence(serialNumber, subFunctionValue);
        }

        /// <summary>
        /// Gets the theft mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetTheftMode(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction value;
            // The theft mode arrives as a sub-function and is mapped for the caller; the service's
            // bool is the result.
            var isGetTheftMode = this.displayService.GetTheftMode(serialNumber, out value);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(value);
            return isGetTheftMode;
        }

        /// <summary>
        /// Sets the theft low pin and high pin.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="lowPin">The low pin.</param>
        /// <param name="highPin">The high pin.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetTheftLowPinAndHighPin(string serialNumber, int lowPin, int highPin)
        {
            // Both pins are forwarded unchanged in one call.
            return this.displayService.SetTheftLowPinAndHighPin(serialNumber, lowPin, highPin);
        }

        /// <summary>
        /// Gets the theft time out.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetTheftTimeOut(string serialNumber, out int value)
        {
            // The timeout is an integer passed back as the service reports it.
            return this.displayService.GetTheftTimeOut(serialNumber, out value);
        }

        /// <summary>
        /// Sets the theft time out.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetTheftTimeOut(string serialNumber, int value)
        {
            // The timeout value goes to the service unchanged.
            return this.displayService.SetTheftTimeOut(serialNumber, value);
        }

        /// <summary>
        /// Gets the preffered resolution.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="prefferedResolution">The preffered resolution.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetPrefferedResolution(string serialNumber, out string prefferedResolution)
        {
            bool isPrefferedResolution = this.displayService.GetPrefferedResolution(serialNumber, out prefferedResolution);
            // The same reformatting as GetResolution: 2560x1440 becomes 2560 X 1440, and null
            // stays null.
            prefferedResolution = prefferedResolution?.Replace("x", " X ");

            return isPrefferedResolution;
        }

        /// <summary>
        /// Initializes the firmware Service.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        public void InitializeFWUpdateService(string serialNumber)
        {
            // Prepares the service's firmware update handling for this monitor; nothing is
            // returned.
            this.displayService.InitializeFWUpdateService(serialNumber);
        }

        /// <summary>
        /// Gets the check firmware update available.
        /// </summary>
        /// <returns>The firmware update error.</returns>
        public async Task<Common.Enums.FirmwareUpdateError> CheckFirmwareUpdateAvailable()
        {
            // Awaited so the check does not block the caller; the library result is then mapped to
            // the application's FirmwareUpdateError.
            ExternalDisplayControl.Model.FirmwareUpdate.FirmwareUpdateError firmwareUpdateError = await this.displayService.CheckFirmwareUpdateAvailable();
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Model.FirmwareUpdate.FirmwareUpdateError, Common.Enums.FirmwareUpdateError>(firmwareUpdateError);
        }

        /// <summary>
        /// Downloads the and flash.
        /// </summary>
        /// <returns>The firmware flash status.</returns>
        public Common.Enums.FirmwareFlashStatus DownloadAndFlash()
        {
            // Runs synchronously and maps the library's flash status to the application's
            // FirmwareFlashStatus.
            IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate.FirmwareFlashStatus firmwareFlashStatus = this.displayService.DownloadAndFlash();
            return EnumMappers.VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate.FirmwareFlashStatus, Common.Enums.FirmwareFlashStatus>(firmwareFlashStatus);
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="firmwareVersion">The firmware version.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetFirmwareVersion(string serialNumber, out string firmwareVersion)
        {
            // The firmware version string comes back from the service unchanged.
            return this.displayService.GetFirmwareVersion(serialNumber, out firmwareVersion);
        }

        /// <summary>
        /// Gets the RGB gain control status.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetRGBGainControlStatus(string serialNumber, out SubVcpFunction vcpSubFunction)
        {
            VCPSubFunction statusValue;
            // Gain control status is read as a sub-function, mapped, and returned with the
            // service's bool.
            var isStatus = this.displayService.GetRGBGainControlStatus(serialNumber, out statusValue);
            vcpSubFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(statusValue);
            return isStatus;
        }

        /// <summary>
        /// Gets the RGB gain value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpFunction">The vcp function.</param>
        /// <param name="value">The value.</param>
        /// <param name="maxVal">The max value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetRGBGainValue(string serialNumber, Common.Enums.VcpFunction vcpFunction, out int value, out int maxVal)
        {
            // The channel is chosen by mapping the VcpFunction; value and maxVal come straight
            // from the service.
            var vcpFunctionValues = EnumMappers.VCPFunctionMapper.MapEnumByName<Common.Enums.VcpFunction, VCPMasterFunction>(vcpFunction);
            var status = this.displayService.GetRGBGainValue(serialNumber, vcpFunctionValues, out value, out maxVal);
            return status;
        }

        /// <summary>
        /// Sets the RGB gain value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpFunction">The vcp function.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetRGBGainValue(string serialNumber, Common.Enums.VcpFunction vcpFunction, int value)
        {
            // The channel is mapped and the value forwarded unchanged; the range is whatever
            // maxVal from GetRGBGainValue reports.
            var vcpFunctionValues = EnumMappers.VCPFunctionMapper.MapEnumByName<Common.Enums.VcpFunction, VCPMasterFunction>(vcpFunction);
            var status = this.displayService.SetRGBGainValue(serialNumber, vcpFunctionValues, value);
            return status;
        }

        /// <summary>
        /// Gets the current display port mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode GetCurrentDisplayPortMode(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValues;
            // DisplayPort mode and error code are both translated before returning.
            var status = this.displayService.GetCurrentDisplayPortMode(serialNumber, out subFunctionValues);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValues);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the display port mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode SetDisplayPortMode(string serialNumber, SubVcpFunction vcpSubFunction)
        {
            // The mode is mapped and sent without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(vcpSubFunction);
            var status = this.displayService.SetDisplayPortMode(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the pip position.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode GetPIPPosition(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValues;
            // The picture-in-picture position and the error code are mapped independently.
            var status = this.displayService.GetPIPPosition(serialNumber, out subFunctionValues);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValues);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the pip position.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode SetPIPPosition(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The position is mapped and forwarded without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var status = this.displayService.SetPIPPosition(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the HDR settings.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode GetHDRSettings(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // HDR setting and error code are each translated for the caller.
            var status = this.displayService.GetHDRSettings(serialNumber, out subFunctionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the HDR settings.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode SetHDRSettings(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The HDR setting is mapped and sent without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var status = this.displayService.SetHDRSettings(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the HDR Clipping level.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode GetHDRClippingLevel(string serialNumber, out SubVcpFunction subVcpFunction)
        {
            VCPSubFunction subFunctionValue;
            // Clipping level and error code are both mapped before returning.
            var status = this.displayService.GetHDRClippingLevel(serialNumber, out subFunctionValue);
            subVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Sets the HDR Clipping level.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">The vcp sub function.</param>
        /// <returns>
        /// The VCP Display Error code.
        /// </returns>
        public VCPErrorCode SetHDRClippingLevel(string serialNumber, SubVcpFunction subVcpFunction)
        {
            // The clipping level is mapped and forwarded without a None guard.
            var subFunctionValue = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
            var status = this.displayService.SetHDRClippingLevel(serialNumber, subFunctionValue);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Rgbs the down stream reset menu to unity values.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>The VCP Display Error code.</returns>
        public VCPErrorCode RGBDownStreamResetMenuToUnityValues(string serialNumber)
        {
            // The reset takes only the serial number and returns the translated error code.
            var status = this.displayService.RGBDownStreamResetMenuToUnityValues(serialNumber);
            return EnumMappers.VCPFunctionMapper.MapEnumByName<ExternalDisplayControl.Enumerations.VCPErrorCode, VCPErrorCode>(status);
        }

        /// <summary>
        /// Gets the RGB down stream value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpFunction">The vcp function.</param>
        /// <param name="value">The value.</param>
        /// <param name="maxVal">The max value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetRGBDownStreamValue(string serialNumber, Common.Enums.VcpFunction vcpFunction, out int value, out int maxVal)
        {
            // As with gain, the channel is mapped and value and maxVal are returned as the service
            // gives them.
            var vcpFunctionValues = EnumMappers.VCPFunctionMapper.MapEnumByName<Common.Enums.VcpFunction, VCPMasterFunction>(vcpFunction);
            var status = this.displayService.GetRGBDownStreamValue(serialNumber, vcpFunctionValues, out value, out maxVal);
            return status;
        }

        /// <summary>
        /// Sets the RGB down stream value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpFunction">The vcp function.</param>
        /// <param name="value">The value.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetRGBDownStreamValue(string serialNumber, Common.Enums.VcpFunction vcpFunction, int value)
        {
            // The channel is mapped and the value forwarded unchanged.
            var vcpFunctionValues = EnumMappers.VCPFunctionMapper.MapEnumByName<Common.Enums.VcpFunction, VCPMasterFunction>(vcpFunction);
            var status = this.displayService.SetRGBDownStreamValue(serialNumber, vcpFunctionValues, value);
            return status;
        }

        /// <summary>
        /// Shows the monitor.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        public void ShowMonitor(string serialNumber)
        {
            // Forwards the serial number only; nothing comes back.
            this.displayService.ShowMonitor(serialNumber);
        }

        /// <summary>
        /// Clears the settings on un installing.
        /// </summary>
        public void ClearSettingsOnUnInstalling()
        {
            // No arguments and no result; the clearing is done inside the service.
            this.displayService.ClearSettingsOnUnInstalling();
        }

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public void DeInitialize()
        {
            // Passes the shutdown request to the shared service, which the helper handlers also
            // use.
            this.displayService.DeInitialize();
        }

        /// <summary>
        /// Gets the microphone mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The sub vcp function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool GetMicrophoneMode(string serialNumber, out SubVcpFunction SubVcpFunction)
        {
            VCPSubFunction vcpFunction;
            // Microphone mode is read as a sub-function and mapped; the service's bool is the
            // success signal.
            bool status = this.displayService.GetMicrophoneMode(serialNumber, out vcpFunction);
            SubVcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vcpFunction);

            return status;
        }

        /// <summary>
        /// Sets the microphone mode.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="SubVcpFunction">The sub vcp function.</param>
        /// <returns>true if executed without any error.</returns>
        public bool SetMicrophoneMode(string serialNumber, SubVcpFunction SubVcpFunction)
        {
            // The mode is mapped and sent without a None guard, and the service's bool is
            // returned.
            var vcpFunction = EnumMappers.VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
            return this.displayService.SetMicrophoneMode(serialNumber, vcpFunction);
        }
    }
}
