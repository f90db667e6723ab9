/*
 * Lets the app drive hardware colour calibration through the SDK calibration handler reached via
 * IDisplayService, so app code never touches SDK types. The constructor wraps the SDK reminder
 * object and subscribes once to each SDK calibration event. Each private relay then raises the
 * matching public event, converting SDK enums through VCPFunctionMapper and copying SDK validation
 * records into app-side ValidationData. Commands go the other way: the public methods pass their
 * arguments to service.CalibrationHandler and map app enums to SDK enums where the SDK signature
 * needs it. The two device wrappers are built on first read and then cached.
 */
namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    using IXVEVO.DisplayCenter.Common.Enums;
    using IXVEVO.DisplayCenter.Common.Struct;
    using Interfaces;
    using Mappers.EnumMappers;
    using Models.Calibration;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The constructor is internal, so only code in this assembly can create an instance. Callers
    /// subscribe to the same event names as on the SDK handler, but receive app-side types and this
    /// bridge as sender.
    /// </summary>
    public class CalibrationHandler : ICalibrationHandler
    {
        #region Private Members

        /// <summary>
        /// Every call and every subscription goes through this service's CalibrationHandler member.
        /// It is read again on each use rather than cached in a field, so the bridge always talks
        /// to whatever handler the service exposes at that moment.
        /// </summary>
        private readonly IDisplayService service;

        #endregion

        #region Delegates

        /// <summary>
        /// These delegates mirror the SDK event signatures but carry app-side enum and model types,
        /// so subscribers need no SDK references. Integer meter and error codes pass through
        /// unchanged, and their meaning is defined by the SDK.
        /// </summary>
        public delegate void CalibrationErrorMessageEventHandler(int errorCode);

        public delegate void CalibrationMeterMessageEventHandler(int meterCode);

        /// <summary>
        /// Both arguments are forwarded exactly as the SDK raised them; nothing in this class
        /// checks that presetCount matches the array length.
        /// </summary>
        public delegate void CalibrationPresetMessageEventHandler(string[] monitorPresetNames, int presetCount);

        public delegate void CalibrationStatusEventHandler(CalibrationEnums.CalibrationStatus calibrationStatus);

        public delegate void CalibrationValidationEventHandler(List<ValidationData> validationDatas);

        public delegate void EventStatusEventHandler(CalibrationEnums.ExecutionStatus status);

        public delegate void SimDeviceDownloadStatusHandler(CalibrationEnums.DownloadStatus status);

        public delegate void ValidationErrorEventHandler(CalibrationEnums.Status status);

        #endregion

        #region Events

        /// <summary>
        /// Each public event is raised only from its matching private relay below. With no
        /// subscribers, the null-conditional invoke drops the notification without error.
        /// </summary>
        public event EventStatusEventHandler GLHubDriverDownloadStatusChanged;

        public event EventStatusEventHandler GLHubDriverInstallationStatusChanged;

        public event EventHandler UserCalibrationDataFetchingStarted;

        public event EventHandler UserCalibrationDataFetchingCompleted;

        public event EventHandler CalibrationInitializationStarted;

        /// <summary>
        /// This event reuses the meter delegate, so its single int argument is forwarded as
        /// received.
        /// </summary>
        public event CalibrationMeterMessageEventHandler CalibrationPresetReadCompleted;

        public event CalibrationPresetMessageEventHandler CalibrationInitializationCompleted;

        public event CalibrationErrorMessageEventHandler CalibrationInitializationErrorOccurred;

        public event CalibrationStatusEventHandler CalibrationStatusChanged;

        public event CalibrationMeterMessageEventHandler MeterDetectionFailed;

        public event CalibrationMeterMessageEventHandler MeterDetectionSucceeded;

        public event CalibrationMeterMessageEventHandler Xritei1ProMeterCheckStatusChanged;

        public event CalibrationValidationEventHandler CalibrationSucceeded;

        public event EventHandler CalibrationFailed;

        public event CalibrationValidationEventHandler ValidationSucceeded;

        public event ValidationErrorEventHandler ValidationFailed;

        public event SimDeviceDownloadStatusHandler SimDeviceDownloadHandlerStatusChanged;

        #endregion

        #region Private Property

        /// <summary>
        /// A null value means the wrapper has not been built yet, and the public getter builds it
        /// on the next read.
        /// </summary>
        private SimulatedDevice simulatedDevice { get; set; }

        /// <summary>
        /// A null value means the wrapper has not been built yet, and the public getter builds it
        /// on the next read.
        /// </summary>
        private Device selectedDevice { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SimulatedDevice.
        /// </summary>
        /// <value>
        /// The SimulatedDevice.
        /// </value>
        public SimulatedDevice SimulatedDevice
        {
            get
            {
                // The first read wraps the SDK's current SimulatedDevice and caches the wrapper.
                // Later reads return that same instance and do not ask the SDK again, even if the
                // SDK property would now return another object.
                if (this.simulatedDevice == null)
                {
                    this.simulatedDevice = new SimulatedDevice(this.service.CalibrationHandler.SimulatedDevice);
                }

                return simulatedDevice;
            }

            set
            {
                // Assigning null clears the cache, so the next read builds a fresh wrapper from
                // the SDK object.
                simulatedDevice = value;
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDevice.
        /// </summary>
        /// <value>
        /// The SelectedDevice.
        /// </value>
        public Device SelectedDevice
        {
            get
            {
                // The first read wraps the SDK's current SelectedDevice and caches the wrapper.
                // Later reads skip the SDK until the cache is cleared.
                if (this.selectedDevice == null)
                {
                    this.selectedDevice = new Device(this.service.CalibrationHandler.SelectedDevice);
                }

                return selectedDevice;
            }

            set
            {
                // Assigning null forces the next read to wrap the SDK's SelectedDevice again.
                selectedDevice = value;
            }
        }

        /// <summary>
        /// Gets or sets the CalibrationReminder.
        /// </summary>
        /// <value>
        /// The CalibrationReminder.
        /// </value>
        public CalibrationReminder CalibrationReminder{ get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationHandler"/> class.
        /// </summary>
        /// <param name="displayService"></param>
        internal CalibrationHandler(IDisplayService displayService)
        {
            // This assignment must come before the next two lines, because both read
            // service.CalibrationHandler. A null displayService makes the next line throw
            // NullReferenceException.
            this.service = displayService;
            // Unlike the two device wrappers, the reminder is wrapped eagerly, so
            // CalibrationReminder is non-null as soon as construction finishes, unless a caller
            // later sets it to null.
            this.CalibrationReminder = new CalibrationReminder(this.service.CalibrationHandler.CalibrationReminder);
            // Subscriptions start at the end of construction, so only SDK events raised after this
            // point reach the bridge. Each subscription gives the SDK handler a reference to this
            // instance's methods, which keeps the bridge alive as long as that handler is
            // reachable.
            RegisterEvents();
        }

        /// <summary>
        /// Register Events
        /// </summary>
        private void RegisterEvents()
        {
            // RegisterEvents is called only from the constructor, so each SDK event is relayed
            // once per bridge instance. A second bridge built over the same service adds its own
            // subscriptions, and each of its public events fires independently of this one's.
            this.service.CalibrationHandler.CalibrationFailed += CalibrationHandler_CalibrationFailed;
            this.service.CalibrationHandler.CalibrationInitializationCompleted += CalibrationHandler_CalibrationInitializationCompleted;
            this.service.CalibrationHandler.CalibrationInitializationErrorOccurred += CalibrationHandler_CalibrationInitializationErrorOccurred;
            this.service.CalibrationHandler.CalibrationInitializationStarted += CalibrationHandler_CalibrationInitializationStarted;
            this.service.CalibrationHandler.CalibrationPresetReadCompleted += CalibrationHandler_CalibrationPresetReadCompleted;
            this.service.CalibrationHandler.CalibrationStatusChanged += CalibrationHandler_CalibrationStatusChanged;
            this.service.CalibrationHandler.CalibrationSucceeded += CalibrationHandler_CalibrationSucceeded;
            this.service.CalibrationHandler.GLHubDriverDownloadStatusChanged += CalibrationHandler_GLHubDriverDownloadStatusChanged;
            this.service.CalibrationHandler.GLHubDriverInstallationStatusChanged += CalibrationHandler_GLHubDriverInstallationStatusChanged;
            this.service.CalibrationHandler.MeterDetectionFailed += CalibrationHandler_MeterDetectionFailed;
            this.service.CalibrationHandler.MeterDetectionSucceeded += CalibrationHandler_MeterDetectionSucceeded;
            this.service.CalibrationHandler.SimDeviceDownloadHandlerStatusChanged += CalibrationHandler_SimDeviceDownloadHandlerStatusChanged;
            this.service.CalibrationHandler.UserCalibrationDataFetchingCompleted += CalibrationHandler_UserCalibrationDataFetchingCompleted;
            this.service.CalibrationHandler.UserCalibrationDataFetchingStarted += CalibrationHandler_UserCalibrationDataFetchingStarted;
            this.service.CalibrationHandler.ValidationSucceeded += CalibrationHandler_ValidationSucceeded;
            this.service.CalibrationHandler.ValidationFailed += CalibrationHandler_ValidationFailed;
            this.service.CalibrationHandler.Xritei1ProMeterCheckStatusChanged += CalibrationHandler_Xritei1ProMeterCheckStatusChanged;
        }

        private void CalibrationHandler_Xritei1ProMeterCheckStatusChanged(int meterCode)
        {
            // The meter code is forwarded unchanged and raised with no sender.
            Xritei1ProMeterCheckStatusChanged?.Invoke(meterCode);
        }

        private void CalibrationHandler_ValidationSucceeded(List<IXVEVO.ExternalDisplayControl.CalibrationSupport.ValidationData> validationDatas)
        {
            // A new app-side list is built so subscribers never hold SDK records. The count and
            // order match the input, so an empty input raises an empty list. A null input throws
            // in the foreach before any subscriber is called.
            var validationDataList = new List<ValidationData>();
            foreach (var data in validationDatas)
            {
                // Every nested value (HDR colour, colour, actual and target x/y) is copied
                // component by component into new app structs. Later changes to the SDK record
                // therefore do not show through.
                validationDataList.Add(new ValidationData
                {
                    DeltaE = data.DeltaE,
                    DeltaEItp = data.DeltaEItp,
                    IsHDR = data.IsHDR,
                    HDRColor = new RGBHDR { R = data.HDRColor.R, G = data.HDRColor.G, B = data.HDRColor.B },
                    Name = data.Name,
                    Color = new RGB { R = data.Color.R, G = data.Color.G, B = data.Color.B },
                    Actual = new Primary { x = data.Actual.x, y = data.Actual.y },
                    Target = new Primary { x = data.Target.x, y = data.Target.y }
                });
            }

            // Subscribers receive the converted list; the SDK list itself is not passed on.
            ValidationSucceeded?.Invoke(validationDataList);
        }

        private void CalibrationHandler_ValidationFailed(IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Status status)
        {
            // The first generic argument is always the type of the value passed in and the second
            // the type returned. Here that is SDK Status to app CalibrationEnums.Status.
            ValidationFailed?.Invoke(VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Status, CalibrationEnums.Status>(status));
        }

        private void CalibrationHandler_UserCalibrationDataFetchingStarted(object sender, EventArgs e)
        {
            // The sender becomes this bridge, and the SDK's arguments are replaced with
            // EventArgs.Empty. The other EventHandler relays pass the incoming e through instead.
            UserCalibrationDataFetchingStarted?.Invoke(this, EventArgs.Empty);
        }

        private void CalibrationHandler_UserCalibrationDataFetchingCompleted(object sender, EventArgs e)
        {
            // The sender is rewritten to this bridge, while the SDK's EventArgs instance is passed
            // on as is.
            UserCalibrationDataFetchingCompleted?.Invoke(this, e);
        }

        private void CalibrationHandler_SimDeviceDownloadHandlerStatusChanged(IXVEVO.ExternalDisplayControl.Enumerations.DownloadStatus status)
        {
            // The SDK download status is mapped to the app DownloadStatus before subscribers see
            // it.
            SimDeviceDownloadHandlerStatusChanged?.Invoke(VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Enumerations.DownloadStatus, CalibrationEnums.DownloadStatus>(status));
        }

        private void CalibrationHandler_MeterDetectionSucceeded(int meterCode)
        {
            MeterDetectionSucceeded?.Invoke(meterCode);
        }

        private void CalibrationHandler_MeterDetectionFailed(int meterCode)
        {
            MeterDetectionFailed?.Invoke(meterCode);
        }

        private void CalibrationHandler_GLHubDriverInstallationStatusChanged(IXVEVO.ExternalDisplayControl.Enumerations.ExecutionStatus status)
        {
            // Installation and download relays use the same ExecutionStatus mapping, so both
            // events report through one app enum and any change to that mapping affects both.
            GLHubDriverInstallationStatusChanged?.Invoke(VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Enumerations.ExecutionStatus, CalibrationEnums.ExecutionStatus>(status));
        }

        private void CalibrationHandler_GLHubDriverDownloadStatusChanged(IXVEVO.ExternalDisplayControl.Enumerations.ExecutionStatus status)
        {
            // The mapping is identical to the installation relay above; only the event raised
            // differs.
            GLHubDriverDownloadStatusChanged?.Invoke(VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Enumerations.ExecutionStatus, CalibrationEnums.ExecutionStatus>(status));
        }

        private void CalibrationHandler_CalibrationSucceeded(List<IXVEVO.ExternalDisplayControl.CalibrationSupport.ValidationData> validationDatas)
        {
            // This conversion duplicates the validation relay above field for field. A property
            // added to ValidationData has to be copied in both loops, or one of the two events
            // will leave it at its default.
            var validationDataList = new List<ValidationData>();
            foreach (var data in validationDatas)
            {
                validationDataList.Add(new ValidationData
                {
                    DeltaE = data.DeltaE,
                    DeltaEItp = data.DeltaEItp,
                    IsHDR = data.IsHDR,
                    HDRColor = new RGBHDR { R = data.HDRColor.R, G = data.HDRColor.G, B = data.HDRColor.B },
                    Name = data.Name,
                    Color = new RGB { R = data.Color.R, G = data.Color.G, B = data.Color.B },
                    Actual = new Primary { x = data.Actual.x, y = data.Actual.y },
                    Target = new Primary { x = data.Target.x, y = data.Target.y }
                });
            }

            // Here the same null and empty input rules hold as in the validation relay.
            CalibrationSucceeded?.Invoke(validationDataList);
        }

        private void CalibrationHandler_CalibrationStatusChanged(IXVEVO.ExternalDisplayControl.Enumerations.CalibrationStatus calibrationStatus)
        {
            // The SDK status is mapped into a local before the subscriber check, so the conversion
            // runs even when no one is subscribed.
            CalibrationEnums.CalibrationStatus status = VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Enumerations.CalibrationStatus, CalibrationEnums.CalibrationStatus>(calibrationStatus);
            CalibrationStatusChanged?.Invoke(status);
        }

        private void CalibrationHandler_CalibrationFailed(object sender, EventArgs e)
        {
            // The sender is rewritten to this bridge, and the original EventArgs are passed on.
            CalibrationFailed?.Invoke(this, e);
        }

        private void CalibrationHandler_CalibrationPresetReadCompleted(int meterCode)
        {
            // The int argument is forwarded unchanged through the meter-message delegate.
            CalibrationPresetReadCompleted?.Invoke(meterCode);
        }

        private void CalibrationHandler_CalibrationInitializationStarted(object sender, EventArgs e)
        {
            CalibrationInitializationStarted?.Invoke(this, e);
        }

        private void CalibrationHandler_CalibrationInitializationErrorOccurred(int errorCode)
        {
            // The SDK error code is forwarded as a raw int; it is not mapped to the app ErrorCode
            // enum.
            CalibrationInitializationErrorOccurred?.Invoke(errorCode);
        }

        private void CalibrationHandler_CalibrationInitializationCompleted(string[] monitorPresetNames, int presetCount)
        {
            // The preset names array is passed by reference, not copied, so subscribers see the
            // SDK's array instance.
            CalibrationInitializationCompleted?.Invoke(monitorPresetNames, presetCount);
        }

        /// <summary>
        /// Checks if calibration is supported.
        /// </summary>
        /// <returns></returns>
        public bool IsCalibrationSupported(string serialNumber, bool isHDR = false)
        {
            return this.service.CalibrationHandler.IsCalibrationSupported(serialNumber, false);
        }

        /// <summary>
        /// Install GL Hub
        /// </summary>
        /// <returns></returns>
        public void InstallGLHubDriver(string serialNumber)
        {
            // The call returns nothing. The public GLHubDriver download and installation events
            // are the only status this bridge exposes for the driver.
            this.service.CalibrationHandler.InstallGLHubDriver(serialNumber);
        }

        public bool CheckWindowsServiceConnection(string serialNumber)
        {
            // This method returns the SDK's bool result directly.
            return this.service.CalibrationHandler.CheckWindowsServiceConnection(serialNumber);
        }

        /// <summary>
        /// Checks whether HDR is enabled 
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public bool IsHDREnabled(string serialNumber)
        {
            return this.service.CalibrationHandler.IsHDREnabled(serialNumber);
        }

        /// <summary>
        /// Gets the preset count.
        /// </summary>
        /// <returns></returns>
        public int GetPresetCount()
        {
            // No serial number is taken, so which monitor the count refers to is decided inside
            // the SDK.
            return this.service.CalibrationHandler.GetPresetCount();
        }

        /// <summary>
        /// Get the monitor preset name if preset exist
        /// </summary>
        /// <returns></returns>
        public List<string> GetPresetNames()
        {
            // No copy is made here; callers get the list object the SDK returns.
            return this.service.CalibrationHandler.GetPresetNames();
        }

        /// <summary>
        /// Gets the maximum number of presets supported on the monitor model
        /// </summary>
        /// <param name="serialNumber"></param>
        public int GetMaximumPresetCount(string serialNumber)
        {
            // The serial number is passed through unchanged, and the SDK's int is returned as is.
            return this.service.CalibrationHandler.GetMaximumPresetCount(serialNumber);
        }

        /// <summary>
        /// Gets the user defined calibration preset names in the monitor 
        /// </summary>
        /// <param name="serialNumber"></param>
        public bool GetUserCalibrationPresetNames(string serialNumber)
        {
            // Only the SDK's bool is returned; no names come back through this method.
            return this.service.CalibrationHandler.GetUserCalibrationPresetNames(serialNumber);
        }

        public void ResetCalibrationValues()
        {
            this.service.CalibrationHandler.ResetCalibrationValues();
        }

        /// <summary>
        /// Sets the calibration type.
        /// </summary>
        /// <param name="calibrationType">The preset name.</param>
        public void SetCalibrationType(string calibrationType)
        {
            // The string goes to the SDK unchanged. The bridge does no parsing or checking, so
            // which values are accepted is up to the SDK. The same holds for all string setters
            // below.
            this.service.CalibrationHandler.SetCalibrationType(calibrationType);
        }

        /// <summary>
        /// Sets the calibration preset name.
        /// </summary>
        /// <param name="presetName">Name of the preset.</param>
        public void SetCalibrationPresetName(string presetName)
        {
            this.service.CalibrationHandler.SetCalibrationPresetName(presetName);
        }

        /// <summary>
        /// Gets the calibration preset name.
        /// </summary>
        /// <param name="presetName">Name of the preset.</param>
        public void GetCalibrationPresetName(out string presetName)
        {
            // The out value is whatever the SDK call assigns; this method sets no default of its
            // own.
            this.service.CalibrationHandler.GetCalibrationPresetName(out presetName);
        }

        /// <summary>
        /// Sets the calibration preset.
        /// </summary>
        /// <param name="modPresetName">Name of the used preset</param>
        public void SetCalibrationPreset(string modPresetName, int presetNum)
        {
            // The name and the number are forwarded as a pair with no check that they agree.
            this.service.CalibrationHandler.SetCalibrationPreset(modPresetName, presetNum);
        }

        /// <summary>
        /// Sets the gamut type.
        /// </summary>
        /// <param name="gamutType">Type of the gamut.</param>
        public void SetGamutType(string gamutType)
        {
            this.service.CalibrationHandler.SetGamutType(gamutType);
        }

        /// <summary>
        /// Sets the custom gamut values.
        /// </summary>
        /// <param name="redX">The red x value.</param>
        /// <param name="redY">The red y value.</param>
        /// <param name="greenX">The green x value.</param>
        /// <param name="greenY">The green y value.</param>
        /// <param name="blueX">The blue x value.</param>
        /// <param name="blueY">The blue y value.</param>
        public void SetCustomGamutValues(string redX, string redY, string greenX, string greenY, string blueX, string blueY)
        {
            // All six coordinates stay strings all the way to the SDK, so any number parsing
            // happens there, not here.
            this.service.CalibrationHandler.SetCustomGamutValues(redX, redY, greenX, greenY, blueX, blueY);
        }

        /// <summary>
        /// Sets the white point.
        /// </summary>
        /// <param name="whitePoint">The white point.</param>
        public void SetWhitePoint(string whitePoint)
        {
            this.service.CalibrationHandler.SetWhitePoint(whitePoint);
        }

        /// <summary>
        /// Sets the custom white point values.
        /// </summary>
        /// <param name="whiteX">The white x value.</param>
        /// <param name="whiteY">The white y value.</param>
        public void SetCustomWhitePointValues(string whiteX, string whiteY)
        {
            // Like the gamut coordinates, both white point values are forwarded as strings.
            this.service.CalibrationHandler.SetCustomWhitePointValues(whiteX, whiteY);
        }

        /// <summary>
        /// Sets the gamma value.
        /// </summary>
        /// <param name="gammaValue">The gamma value.</param>
        public void SetGammaValue(string gammaValue)
        {
            this.service.CalibrationHandler.SetGammaValue(gammaValue);
        }

        /// <summary>
        /// Sets the gamma type.
        /// </summary>
        /// <param name="gammaType">The gamma type.</param>
        public void SetGammaType(string gammaType)
        {
            this.service.CalibrationHandler.SetGammaType(gammaType);
        }

        /// <summary>
        /// Sets the brightness value.
        /// </summary>
        /// <param name="brightnessValue">The brightness value.</param>
        public void SetBrightnessValue(int brightnessValue)
        {
            // Brightness is an int and is forwarded without any range check in this class.
            this.service.CalibrationHandler.SetBrightnessValue(brightnessValue);
        }

        /// <summary>
        /// Sets the work type value.
        /// </summary>
        /// <param name="workTypeValue">The work type value.</param>
        public void SetWorkTypeValue(string workTypeValue)
        {
            this.service.CalibrationHandler.SetWorkTypeValue(workTypeValue);
        }

        /// <summary>
        /// Sets the type of the light bright type.
        /// </summary>
        /// <param name="lightBrightType">Type of the light bright.</param>
        public void SetLightBrightTypeValue(string lightBrightType)
        {
            this.service.CalibrationHandler.SetLightBrightTypeValue(lightBrightType);
        }

        /// <summary>
        /// Sets the light bright value.
        /// </summary>
        /// <param name="lightBrightValue">The light bright value.</param>
        public void SetLightBrightValue(string lightBrightValue)
        {
            this.service.CalibrationHandler.SetLightBrightValue(lightBrightValue);
        }

        /// <summary>
        /// Detects the Colori Meter
        /// </summary>
        public void DetectColoriMeter()
        {
            // Nothing is returned. The meter events relayed above are the only detection signals
            // this class exposes.
            this.service.CalibrationHandler.DetectColoriMeter();
        }

        /// <summary>
        /// Starts the Hardware calibration.
        /// </summary>
        /// <param name="serialNumber">The serial number of monitor.</param>
        /// <returns></returns>
        public ErrorCode StartCalibration(string serialNumber)
        {
            // The second argument is fixed at true for every call made through this method. The
            // SDK ErrorCode result is converted to the app ErrorCode by the shared enum mapper.
            var response = this.service.CalibrationHandler.StartCalibration(serialNumber, true);
            return VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Enumerations.ErrorCode, ErrorCode>(response);
        }

        /// <summary>
        /// Starts the calibration without a measuring instrument.
        /// </summary>
        /// <param name="serialNumber">The serial number of monitor.</param>
        /// <returns></returns>
        public ErrorCode StartInstrumentLessCalibration(string serialNumber)
        {
            // Unlike StartCalibration, no extra flag is passed; the result is mapped the same way.
            var response = this.service.CalibrationHandler.StartInstrumentLessCalibration(serialNumber);
            return VCPFunctionMapper.MapEnumByName<IXVEVO.ExternalDisplayControl.Enumerations.ErrorCode, ErrorCode>(response);
        }

        /// <summary>
        /// Stops reading the data.
        /// </summary>
        public void StopReadingData()
        {
            this.service.CalibrationHandler.StopReadingData();
        }

        /// <summary>
        /// Executes the preset read on re calibrate.
        /// </summary>
        public void ExecutePresetReadOnReCalibrate()
        {
            // This call takes no arguments and returns nothing; any outcome arrives only through
            // the events relayed above.
            this.service.CalibrationHandler.ExecutePresetReadOnReCalibrate();
        }

        /// <summary>
        /// Executes the Xrite methods
        /// </summary>
        public void ExecuteXritei1Pro()
        {
            this.service.CalibrationHandler.ExecuteXritei1Pro();
        }
        /// <summary>
        /// Get user defined presets of Monitor
        /// </summary>
        /// <param name="serialNumber"></param>
        public void FetchUserCalibrationPresets(string serialNumber)
        {
            // This call returns nothing, unlike GetUserCalibrationPresetNames, which reports a
            // bool for the same serial number.
            this.service.CalibrationHandler.FetchUserCalibrationPresets(serialNumber);
        }

        /// <summary>
        /// Sends the command to read the monitor data for the selected calibration mode.
        /// </summary>
        /// <param name="serialNumber">The serial number of the monitor.</param>
        /// <param name="calibrationMode">The calibration mode selected</param>
        public void ReadMonitorData(string serialNumber, CalibrationEnums.CalibrationMode calibrationMode)
        {
            // The mapping direction is the reverse of the event relays: the app CalibrationMode is
            // converted to the SDK mode before the call.
            var mode = VCPFunctionMapper.MapEnumByName<CalibrationEnums.CalibrationMode, IXVEVO.ExternalDisplayControl.Enumerations.CalibrationMode>(calibrationMode);
            this.service.CalibrationHandler.ReadMonitorData(serialNumber, mode);
        }

        public bool CreateIccProfile()
        {
            // The SDK's bool is returned as is.
            return this.service.CalibrationHandler.CreateIccProfile();
        }

        /// <summary>
        /// Method to get the list of simulated devices
        /// </summary>
        /// <returns></returns>
        public List<string> GetSimulatedDevices()
        {
            // No copy is made here; callers get the list the SDK returns.
            return this.service.CalibrationHandler.GetSimulatedDevices();
        }

        /// <summary>
        /// Method to set the simulated device
        /// </summary>
        /// <param name="deviceName"></param>
        public void SetSelectedSimulateDevice(string deviceName)
        {
            // This call does not touch the cached SimulatedDevice wrapper. Set that property to
            // null if it must be rebuilt from the SDK after this change.
            this.service.CalibrationHandler.SetSelectedSimulateDevice(deviceName);
        }

        /// <summary>
        /// Method to execute  SetCalibrationSimDataFinalValues
        /// </summary>
        public void SetCalibrationSimDataFinalValues()
        {
            // This call takes no arguments and returns nothing.
            this.service.CalibrationHandler.SetCalibrationSimDataFinalValues();
        }

        /// <summary>
        /// Method to start downloading the simulated device file
        /// </summary>
        public void StartDownloadSimulatedDeviceFile()
        {
            // No status is returned. The bridge reports download progress only through the
            // SimDeviceDownloadHandlerStatusChanged relay.
            this.service.CalibrationHandler.StartDownloadSimulatedDeviceFile();
        }
        /// <summary>
        /// Validate Calibration
        /// </summary>
        public void ValidateCalibration(string serialNumber)
        {
            // The call returns nothing. The ValidationSucceeded and ValidationFailed relays are
            // the only ways this class reports a result.
            this.service.CalibrationHandler.ValidateCalibration(serialNumber);
        }

        /// <summary>
        /// Checks whether the validation can be executed
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public bool CanExecuteValidation(string serialNumber)
        {
            // The SDK's bool is returned unchanged.
            return this.service.CalibrationHandler.CanExecuteValidation(serialNumber);
        }

        /// <summary>
        /// Gets the color preset information of the monitor
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool GetColorPresetInformation(string serialNumber, out Dictionary<int, string> result)
        {
            // Both the bool and the dictionary come straight from the SDK, and result is whatever
            // the SDK assigns.
            return this.service.CalibrationHandler.GetColorPresetInformation(serialNumber, out result);
        }

        /// <summary>
        /// Gets the list of supported instruments
        /// </summary>
        /// <returns></returns>
        public List<string> GetSupportedInstrumentList()
        {
            return this.service.CalibrationHandler.GetSupportedInstrumentList();
        }

        /// <summary>
        /// Gets the profiles of the meter
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetProfiles(CalibrationEnums.ColoriMeterTypes meter)
        {
            // Every meter method first maps the app ColoriMeterTypes to the SDK type, in the same
            // direction as ReadMonitorData.
            var meterType = VCPFunctionMapper.MapEnumByName<CalibrationEnums.ColoriMeterTypes, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums.ColoriMeterTypes>(meter);
            // The SDK's dictionary is returned without copying.
            return this.service.CalibrationHandler.GetProfiles(meterType);
        }

        /// <summary>
        /// Sets the profile of the meter
        /// </summary>
        /// <param name="meter"></param>
        /// <param name="profileId"></param>
        /// <returns></returns>
        public bool SetProfile(CalibrationEnums.ColoriMeterTypes meter, string profileId)
        {
            var meterType = VCPFunctionMapper.MapEnumByName<CalibrationEnums.ColoriMeterTypes, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums.ColoriMeterTypes>(meter);
            // The profile id string is passed unchanged, and the SDK's bool is returned.
            return this.service.CalibrationHandler.SetProfile(meterType, profileId);
        }

        /// <summary>
        /// Reads the channels of the meter
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public Dictionary<int, string> ReadChannels(CalibrationEnums.ColoriMeterTypes meter)
        {
            var meterType = VCPFunctionMapper.MapEnumByName<CalibrationEnums.ColoriMeterTypes, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums.ColoriMeterTypes>(meter);
            // The meter type is mapped as above, and the SDK's channel dictionary is returned
            // directly.
            return this.service.CalibrationHandler.ReadChannels(meterType);
        }

        /// <summary>
        /// Gets the current channel of the meter
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public int GetCurrentChannel(CalibrationEnums.ColoriMeterTypes meter)
        {
            var meterType = VCPFunctionMapper.MapEnumByName<CalibrationEnums.ColoriMeterTypes, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums.ColoriMeterTypes>(meter);
            // The SDK's int is returned unchanged.
            return this.service.CalibrationHandler.GetCurrentChannel(meterType);
        }

        /// <summary>
        /// Sets the channel of the meter
        /// </summary>
        /// <param name="meter"></param>
        /// <param name="channelId"></param>
        public void SetChannel(CalibrationEnums.ColoriMeterTypes meter, int channelId)
        {
            var meterType = VCPFunctionMapper.MapEnumByName<CalibrationEnums.ColoriMeterTypes, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums.ColoriMeterTypes>(meter);
            // The channel id is forwarded without any range check here.
            this.service.CalibrationHandler.SetChannel(meterType, channelId);
        }
    }
}
