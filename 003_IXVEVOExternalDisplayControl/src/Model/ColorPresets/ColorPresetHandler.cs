/*
 * Reads and writes a monitor's colour preset (the MCCS colour preset, VCP 0x14) and RGB gain
 * settings through MonitorHelper.Instance by serial number, reporting success as a bool. It also
 * fills a monitor's VCP features from its capability string before they are read.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.MonitorDetails;
using IXVEVO.ExternalDisplayControl.Utilities;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.Model.ColorPresets
{
    /// <summary>
    /// Every read and write goes through the static MonitorHelper.Instance, not an injected helper.
    /// displayEnumerator is used only by FillMonitorVcpDetails.
    /// </summary>
    public class ColorPresetHandler : IColorPresetHandler
    {
        private readonly DisplayEnumerator displayEnumerator;

        protected ILogger Logger { get; }

        public ColorPresetHandler(ILogger logger, DisplayEnumerator displayEnumerator)
        {
            Logger = logger;
            this.displayEnumerator = displayEnumerator;
        }

        protected void FillMonitorVcpDetails(MonitorInfo monitorInfo)
        {
            // Filling happens only when VCPMasterFeatures is null, so a monitor already filled is
            // not queried again.
            if (monitorInfo.VCPMasterFeatures == null)
            {
                // The ref refers to this method's own parameter, so the caller sees only changes
                // made to the object itself.
                displayEnumerator.FillVCPBasedDetails(ref monitorInfo);
            }
        }

        public bool GetSupportedColorPresetValues(string serialNumber, out List<VCPSubFunction> vcpSubFunctions)
        {
            return MonitorHelper.Instance.GetSupportedVCPSubFunction(serialNumber, VCPMasterFunction.SelectColorPreset, out vcpSubFunctions);
        }

        /// <summary>
        /// The ref argument is passed on as out, so its incoming value is ignored and overwritten
        /// whenever the call returns.
        /// </summary>
        public bool GetColorPresetValue(string serialNumber, ref VCPSubFunction vcpSubFunction)
        {
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.SelectColorPreset, out vcpSubFunction);
        }

        public bool SetColorPresetValue(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValue(VCPMasterFunction.SelectColorPreset, serialNumber, vcpSubFunction);
        }

        public bool GetRGBGainControlStatus(string serialNumber, ref VCPSubFunction vcpSubFunction)
        {
            // Reports RGB gain control as a non-continuous VCP value, just as the colour preset is
            // read above.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.RGBGainControl, out vcpSubFunction);
        }

        /// <summary>
        /// The caller's master function chooses which gain is read; the value comes back with its
        /// maximum.
        /// </summary>
        public bool GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue)
        {
            return MonitorHelper.Instance.GetContinuousVCPFeatureValue(serialNumber, vcpMasterFunction, out value, out maxValue);
        }

        public bool SetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int value)
        {
            // The master function comes before the serial number here, unlike in the getters.
            return MonitorHelper.Instance.SetContinuousVCPFeatureValue(vcpMasterFunction, serialNumber, value);
        }
    }
}
