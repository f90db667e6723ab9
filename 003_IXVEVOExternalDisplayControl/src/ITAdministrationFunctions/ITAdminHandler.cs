/*
 * Reads, sets and checks support for IT-administration features of one external monitor,
 * identified by serial number, such as speaker, webcam, microphone, ports and menus. A support
 * check looks the monitor up and fills its VCP feature list through the DisplayEnumerator when
 * that list is empty. It then reports whether an entry for the matching master function exists.
 * Each Get and Set method reads or writes one non-continuous VCP feature through MonitorHelper and
 * returns the helper's VCPErrorCode unchanged. Apart from the logger, helper and enumerator
 * supplied at construction, no state is kept between calls.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.MonitorDetails;
using IXVEVO.ExternalDisplayControl.Utilities;
using System.Diagnostics.Tracing;
using System.Linq;
using MonitorInfo = IXVEVO.ExternalDisplayControl.Model.MonitorInfo;

namespace IXVEVO.ExternalDisplayControl.ITAdministrationFunctions
{
    /// <summary>
    /// The Get and Set methods do not consult the feature list that the support checks fill. They
    /// send the VCP request directly and return whatever VCPErrorCode MonitorHelper gives.
    /// </summary>
    public class ITAdminHandler : IITAdminHandler
    {
        /// <summary>
        /// Logger instance
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Custom Monitor Helper used for IT Admin communication across all external monitors
        /// Backed so that the instance could be overridden for Unit test cases
        /// </summary>
        public IMonitorHelper MonitorHelperInstance { get; set; }

        /// <summary>
        /// Display enumerator instance used to fill vcp based properties
        /// </summary>
        private readonly DisplayEnumerator _displayEnumerator;

        /// <summary>
        /// IT Admin handler constructor to instantiate IT Admin Handler object 
        /// </summary>        
        public ITAdminHandler(ILogger logger, DisplayEnumerator displayEnumerator)
        {
            _logger = logger;
            _displayEnumerator = displayEnumerator;
            // Defaults to the shared MonitorHelper singleton. Only IsITAdminSpeakerPresent reads
            // this property; every other method calls MonitorHelper.Instance directly, so
            // replacing it changes that one check only.
            MonitorHelperInstance = MonitorHelper.Instance;
        }

        /// <summary>
        /// Get IT admin speaker status Supported or not
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <returns>status of the speaker feature supported or not</returns>
        public bool IsITAdminSpeakerPresent(string serialNumber)
        {
            _logger.WriteLog(EventLevel.Informational, $"Start ITAdminHandler : Is IT admin speaker with serial number: {serialNumber}");
            // Stays false when no monitor matches the serial number, so an unknown monitor reads
            // as unsupported.
            bool itSpeakerFeatureSupportStatus = false;
            if (MonitorHelperInstance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                // The fill runs only when the feature list is null or empty, so a monitor whose
                // features are already listed is not queried again here.
                FillMonitorVcpDetails(monitorInfo);
                // True when at least one feature entry carries ITAdminSpeakerStatus. If the list
                // is still null after the fill, the ?. chain yields null and null != null gives
                // false.
                itSpeakerFeatureSupportStatus = monitorInfo.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == VCPMasterFunction.ITAdminSpeakerStatus) != null;
            }

            _logger.WriteLog(EventLevel.Informational, $"IT admin speaker feature support status = {itSpeakerFeatureSupportStatus}");
            return itSpeakerFeatureSupportStatus;
        }

        /// <summary>
        /// Get IT Admin Speaker status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin speaker status</param>
        /// <returns>returns VCP error code for get admin speaker feature supported or not</returns>
        public VCPErrorCode GetITAdminSpeakerStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminSpeakerEnableStatus");
            // The helper sets vcpSubFunction to the feature's current value, and its VCPErrorCode
            // is passed back as is.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminSpeakerStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Speaker status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">IT Admin speaker status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminSpeakerStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminSpeakerEnableStatus");
            // The Set helper takes the master function first and the serial number second, which
            // is the reverse of the Get helper's order.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminSpeakerStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT Admin Motion Sensor status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Motion Sensor status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminPresenceDetectionStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminPresenceDetectionStatus");
            // No support check exists in this class for presence detection, so this read goes
            // straight to the monitor.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminPresenceDetection, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Motion Sensor status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Motion Sensor status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminPresenceDetectionStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminPresenceDetectionStatus");
            // The requested state is forwarded unchanged; this method does not check it against
            // the sub-functions the feature allows.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminPresenceDetection, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT admin ethernet port support status
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <returns>status of the ethernet port</returns>
        public bool GetEthernetPortSupportStatus(string serialNumber)
        {
            _logger.WriteLog(EventLevel.Informational, $"Start ITAdminHandler : Is IT admin ethernet port with serial number: {serialNumber}");
            bool itEthernetPortFeatureSupportStatus = false;
            // This lookup calls MonitorHelper.Instance, not the MonitorHelperInstance property, so
            // a substituted helper does not affect the ethernet check.
            if (MonitorHelper.Instance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                FillMonitorVcpDetails(monitorInfo);
                // Same rule as the speaker check. A monitor whose list already held entries
                // without ITAdminEthernetPortStatus reports false, because no refill happens.
                itEthernetPortFeatureSupportStatus = monitorInfo.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == VCPMasterFunction.ITAdminEthernetPortStatus) != null;
            }

            _logger.WriteLog(EventLevel.Informational, $"IT admin ethernet port feature support status = {itEthernetPortFeatureSupportStatus}");
            return itEthernetPortFeatureSupportStatus;
        }

        /// <summary>
        /// Get IT Admin Ethernet Port status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Ethernet Port status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminEthernetPortStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminEthernetPortStatus");
            // Reads the ethernet port feature even if GetEthernetPortSupportStatus would report it
            // unsupported; no pre-check is made.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminEthernetPortStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Ethernet Port status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Ethernet Port status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminEthernetPortStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminEthernetPortStatus");
            // Writes the ethernet port state; the master function comes before the serial number,
            // as in every Set call here.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminEthernetPortStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT Admin USB Hub Menu status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin USB Hub Menu status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminUSBHubMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminUSBHubMenuStatus");
            // The USB hub menu feature has no support check in this class; the read is sent
            // directly.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminUSBHubMenuStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin USB Hub Menu status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin USB Hub Menu status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminUSBHubMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminUSBHubMenuStatus");
            // Forwards the requested USB hub menu state unchanged and returns the helper's error
            // code.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminUSBHubMenuStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT Admin Device Bridge File Transfer status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin File Transfer status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminDeviceBridgeFileTransferStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminDeviceBridgeFileTransferStatus");
            // Reads the device bridge file transfer feature directly, with no support check
            // beforehand.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminDeviceBridgeFileTransferStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Device Bridge File Transfer status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Device Bridge File Transfer status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminDeviceBridgeFileTransferStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminDeviceBridgeFileTransferStatus");
            // Writes the file transfer state; the value passes through without validation here.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminDeviceBridgeFileTransferStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT Admin DDCCI Menu status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin DDCCI Menu status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminDDCCIMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminDDCCIMenuStatus");
            // Reads the DDC/CI menu feature through the same non-continuous path as the other
            // reads.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminDDCCIMenuStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin DDCCI Menu status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin DDCCI Menu status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminDDCCIMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminDDCCIMenuStatus");
            // Writes the DDC/CI menu state and returns the helper's VCPErrorCode unchanged.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminDDCCIMenuStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT admin microphone support status
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <returns>status of the microphone</returns>
        public bool GetMicrophoneSupportStatus(string serialNumber)
        {
            _logger.WriteLog(EventLevel.Informational, $"Start ITAdminHandler : Is IT admin microphone with serial number: {serialNumber}");
            bool itMicrophoneFeatureSupportStatus = false;
            // Also uses MonitorHelper.Instance directly, so it bypasses the overridable property.
            if (MonitorHelper.Instance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                FillMonitorVcpDetails(monitorInfo);
                // True only when an ITAdminMicrophoneStatus entry exists. With no matching
                // monitor, or with a list that is null or lacks the entry, the result stays false.
                itMicrophoneFeatureSupportStatus = monitorInfo.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == VCPMasterFunction.ITAdminMicrophoneStatus) != null;
            }

            _logger.WriteLog(EventLevel.Informational, $"IT admin microphone feature support status = {itMicrophoneFeatureSupportStatus}");
            return itMicrophoneFeatureSupportStatus;
        }

        /// <summary>
        /// Get IT Admin Microphone status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Microphone status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminMicrophoneStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminMicrophoneStatus");
            // Reads the microphone feature directly; GetMicrophoneSupportStatus is not consulted.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminMicrophoneStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Microphone status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Microphone status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminMicrophoneStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminMicrophoneStatus");
            // Writes the microphone state, with the master function first and the serial number
            // second.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminMicrophoneStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT Admin Audio Menu status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Audio Menu status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminAudioMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetAdminAudioMenuStatus");
            // The audio menu has no support check in this class; this read goes straight to the
            // monitor.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminAudioMenuStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Audio Menu status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Audio Menu status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminAudioMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminAudioMenuStatus");
            // Forwards the requested audio menu state unchanged.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminAudioMenuStatus, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get IT admin webcam support status
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <returns>status of the webcam</returns>
        public bool GetWebcamSupportStatus(string serialNumber)
        {
            _logger.WriteLog(EventLevel.Informational, $"Start ITAdminHandler : Is IT admin webcam with serial number: {serialNumber}");
            bool itWebcamFeatureSupportStatus = false;
            // Like the ethernet and microphone checks, the lookup uses MonitorHelper.Instance.
            if (MonitorHelper.Instance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                FillMonitorVcpDetails(monitorInfo);
                // Support means an ITAdminWebCamStatus entry is present once the list has been
                // filled or was already populated.
                itWebcamFeatureSupportStatus = monitorInfo.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == VCPMasterFunction.ITAdminWebCamStatus) != null;
            }

            _logger.WriteLog(EventLevel.Informational, $"IT admin webcam feature support status = {itWebcamFeatureSupportStatus}");
            return itWebcamFeatureSupportStatus;
        }
        /// <summary>
        /// Get IT Admin Webcam status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Webcam status</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode GetITAdminWebCamStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : GetITAdminWebCamStatus");
            // Reads the webcam feature directly, regardless of what GetWebcamSupportStatus
            // reports.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ITAdminWebCamStatus, out vcpSubFunction);
        }

        /// <summary>
        /// Set IT Admin Webcam status from monitor
        /// </summary>
        /// <param name="serialNumber">Serial number of the monitor</param>
        /// <param name="vcpSubFunction">returns IT Admin Webcam status as VCPSubFunction</param>
        /// <returns>returns VCP error code</returns>
        public VCPErrorCode SetITAdminWebCamStatus(string serialNumber, VCPSubFunction vcpSubFunction)
        {            
            _logger.WriteLog(EventLevel.Informational, $"Inside ITAdminHandler : SetAdminWebCamStatus");
            // Writes the webcam state and returns the helper's error code unchanged.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.ITAdminWebCamStatus, serialNumber, vcpSubFunction);            
        }

        /// <summary>
        /// Shared by the four support checks. It asks the DisplayEnumerator to populate VCP-based
        /// details on the given MonitorInfo, which is passed on by ref, so the checks read the list
        /// that this call leaves behind.
        /// </summary>
        public void FillMonitorVcpDetails(MonitorInfo monitorInfo)
        {
            // A null list and an empty list both trigger the fill; a list that already has entries
            // is never refreshed here.
            if (monitorInfo?.VCPMasterFeatures == null || monitorInfo?.VCPMasterFeatures.Count == 0)
            {
                // When no DisplayEnumerator was supplied, the ?. call is skipped and the list
                // stays as it was.
                _displayEnumerator?.FillVCPBasedDetails(ref monitorInfo);
            }
        }
    }
}
