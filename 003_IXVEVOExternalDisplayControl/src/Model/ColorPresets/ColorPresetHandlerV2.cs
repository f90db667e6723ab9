/*
 * Reads and writes a monitor's colour preset and RGB gain settings through MonitorHelper.Instance,
 * identifying the monitor by serial number and returning a VCPErrorCode. Preset reads and writes
 * depend on whether the monitor is legacy. Legacy monitors spread presets over the ColorGamut,
 * ViewingModes and SelectColorPreset master functions, while non-legacy monitors use
 * NonLegacyViewingModes. The gain methods pass straight through to continuous or non-continuous
 * feature calls. Logger and FillMonitorVcpDetails come from the base ColorPresetHandler.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.MonitorDetails;
using IXVEVO.ExternalDisplayControl.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl.Model.ColorPresets
{
    public class ColorPresetHandlerV2 : ColorPresetHandler, IColorPresetHandlerV2
    {
        public ColorPresetHandlerV2(ILogger logger, DisplayEnumerator displayEnumerator) : base(logger, displayEnumerator)
        {
        }

        /// <summary>
        /// Returns Failure with Default when no monitor info is found for the serial number. For
        /// legacy monitors, the three masters are probed in order and the first that yields a
        /// non-Default sub-function wins, and the error codes of earlier probes are discarded. For
        /// example, if ColorGamut yields Default and ViewingModes yields a mode, that mode and its
        /// code are returned. If all three yield Default, the SelectColorPreset result is returned.
        /// </summary>
        public VCPErrorCode GetColorPresetValue(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : GetColorPresetValue");
            VCPErrorCode vcpErrorCode = VCPErrorCode.Failure;
            // Pre-set so that every path that finds nothing reports Default.
            vcpSubFunction = VCPSubFunction.Default;
            if (MonitorHelper.Instance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                if (monitorInfo.IsLegacy)
                {
                    Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : GetColorPresetValue : " + monitorInfo.SerialNumber + " is a legacy monitor");
                    vcpErrorCode = MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ColorGamut, out vcpSubFunction);
                    if (vcpSubFunction != VCPSubFunction.Default)
                    {
                        return vcpErrorCode;
                    }
                    vcpErrorCode = MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.ViewingModes, out vcpSubFunction);
                    if (vcpSubFunction != VCPSubFunction.Default)
                    {
                        return vcpErrorCode;
                    }
                    vcpErrorCode = MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.SelectColorPreset, out vcpSubFunction);
                    return vcpErrorCode;
                }
                else
                {
                    Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : GetColorPresetValue : " + monitorInfo.SerialNumber + " is a Non-legacy monitor");
                    vcpErrorCode = MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.NonLegacyViewingModes, out vcpSubFunction);
                }

            }
            return vcpErrorCode;
        }

        /// <summary>
        /// The bool read that DisplayService calls takes the legacy-aware read above.
        /// </summary>
        bool IColorPresetHandler.GetColorPresetValue(string serialNumber, ref VCPSubFunction vcpSubFunction)
        {
            return GetColorPresetValue(serialNumber, out vcpSubFunction) == VCPErrorCode.Success;
        }

        /// <summary>
        /// Reads the gain-control state directly by serial number, without the monitor-info lookup
        /// that the preset methods do.
        /// </summary>
        public VCPErrorCode GetRGBGainControlStatus(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : GetRGBGainControlStatus");
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureWithErrorCode(serialNumber, VCPMasterFunction.RGBGainControl, out vcpSubFunction);
        }

        /// <summary>
        /// The caller chooses which gain channel to read through vcpMasterFunction.
        /// </summary>
        public VCPErrorCode GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value)
        {
            Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : GetRGBGainValue");
            return MonitorHelper.Instance.GetContinuousVCPFeatureWithErrorCode(serialNumber, vcpMasterFunction, out value);
        }

        /// <summary>
        /// Same read as the overload above, but it also returns the feature's maximum so that
        /// callers can scale the value.
        /// </summary>
        public VCPErrorCode GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue)
        {
            Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : GetRGBGainValue");
            return MonitorHelper.Instance.GetContinuousVCPFeatureValueWithErrorCode(serialNumber, vcpMasterFunction, out value, out maxValue);
        }

        /// <summary>
        /// Writes nothing and returns Failure unless the monitor info is found, the sub-function
        /// appears in VCPSubFeatures, and VCPMasterFeatures is non-null; FillMonitorVcpDetails runs
        /// before that check.
        /// </summary>
        public VCPErrorCode SetColorPresetValue(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : SetColorPresetValue");
            VCPErrorCode vcpErrorCode = VCPErrorCode.Failure;
            if (MonitorHelper.Instance.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                FillMonitorVcpDetails(monitorInfo);
                if (monitorInfo.VCPSubFeatures?.FirstOrDefault(feature => feature.SubFeature == vcpSubFunction) != null && monitorInfo.VCPMasterFeatures != null)
                {
                    if (monitorInfo.IsLegacy)
                    {
                        Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : SetColorPresetValue : " + monitorInfo.SerialNumber + " is a legacy monitor");
                        // ViewingModes is the fallback for a sub-function listed under none of the
                        // three masters. Later checks override earlier ones, so SelectColorPreset
                        // beats ViewingModes, which beats ColorGamut. For example, a sub-function
                        // listed under both ColorGamut and SelectColorPreset is written to
                        // SelectColorPreset.
                        VCPMasterFunction vcpMasterFunction = VCPMasterFunction.ViewingModes;
                        if (monitorInfo.VCPMasterFeatures.FirstOrDefault(x => x.MasterFeature.Equals(VCPMasterFunction.ColorGamut))?.SubFeatures?.Contains(vcpSubFunction) ?? false)
                        {
                            vcpMasterFunction = VCPMasterFunction.ColorGamut;
                        }
                        if (monitorInfo.VCPMasterFeatures.FirstOrDefault(x => x.MasterFeature.Equals(VCPMasterFunction.ViewingModes))?.SubFeatures?.Contains(vcpSubFunction) ?? false)
                        {
                            vcpMasterFunction = VCPMasterFunction.ViewingModes;
                        }
                        if (monitorInfo.VCPMasterFeatures.FirstOrDefault(x => x.MasterFeature.Equals(VCPMasterFunction.SelectColorPreset))?.SubFeatures?.Contains(vcpSubFunction) ?? false)
                        {
                            vcpMasterFunction = VCPMasterFunction.SelectColorPreset;
                        }
                        // The write targets the monitor handle rather than the serial number.
                        vcpErrorCode = MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(vcpMasterFunction, vcpSubFunction, monitorInfo.MonitorHandle);
                    }
                    else
                    {
                        Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : SetColorPresetValue : " + monitorInfo.SerialNumber + " is a Non-legacy monitor");
                        vcpErrorCode = MonitorHelper.Instance.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.NonLegacyViewingModes, vcpSubFunction, monitorInfo.MonitorHandle);
                    }
                }
            }
            return vcpErrorCode;
        }

        /// <summary>
        /// The bool write that DisplayService calls takes the legacy-aware write above.
        /// </summary>
        bool IColorPresetHandler.SetColorPresetValue(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            return SetColorPresetValue(serialNumber, vcpSubFunction) == VCPErrorCode.Success;
        }

        /// <summary>
        /// The master function comes before the serial number here, unlike in the getters, and the
        /// value is passed on without a range check in this method.
        /// </summary>
        public VCPErrorCode SetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int value)
        {
            Logger.WriteLog(EventLevel.Informational, "Inside ColorPresetHandlerV2 : SetRGBGainValue");
            return MonitorHelper.Instance.SetContinuousVCPFeatureValueWithErrorCode(vcpMasterFunction, serialNumber, value);
        }
    }
}
