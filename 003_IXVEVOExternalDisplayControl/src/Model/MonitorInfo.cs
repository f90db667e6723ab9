/*
 * One connected monitor as the device layer knows it: the physical monitor handle DDC/CI calls
 * go through, its identity, its MCCS capability string and the features parsed from it.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using System;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.Model
{
    public class MonitorInfo
    {
        public IntPtr MonitorHandle { get; set; }
        public string DeviceName { get; set; }
        public string UID { get; set; }
        public string SerialNumber { get; set; }
        public string ModelName { get; set; }
        public string CapabilityString { get; set; }
        public bool IsLegacy { get; set; }
        public bool IsVCPVersion2 { get; set; }
        public bool IsHPManufactured { get; set; }
        public List<VCPMasterFeature> VCPMasterFeatures { get; set; }
        public List<VCPSubFeature> VCPSubFeatures { get; set; }
        public List<DetailedTiming> DetailedTimeList { get; set; }
        public bool Isduplicatemode { get; set; }
        public bool Is4KAboveDisplay { get; set; }
        public string CurrentResolution { get; set; }
        public int CurrentFrequency { get; set; }
        public int MaximumFrequency { get; set; }
        public DisplayOrientation DisplayOrientation { get; set; }
        public List<int> SupportedFrequencies { get; set; }
        public Dictionary<int, List<string>> SupportedResolutions { get; set; }

        /// <summary>
        /// The monitor's work area on the desktop, in physical pixels.
        /// </summary>
        public System.Drawing.Rectangle Rectangle { get; set; }

        /// <summary>
        /// The name the monitor's EDID gives, which ModelName holds.
        /// </summary>
        public string UserFriendlyName => ModelName;

        /// <summary>
        /// The monitor's power draw in watts by brightness step; null when it is not known.
        /// </summary>
        public Dictionary<int, double> PowerConsumptionCollection { get; set; }

        /// <summary>
        /// Null when the monitor's scaler is not known.
        /// </summary>
        public FirmwareInfo FirmwareInfo { get; set; }
    }

    /// <summary>
    /// The monitor's firmware: the maker of its scaler.
    /// </summary>
    public class FirmwareInfo
    {
        public string ScalarManufacture { get; set; }
    }

    /// <summary>
    /// A detailed timing of the monitor's EDID: its addressable width and height in pixels.
    /// </summary>
    public class DetailedTiming
    {
        public int Haddr { get; set; }
        public int Vaddr { get; set; }
    }

    /// <summary>
    /// A feature named in the capability string, with the values it lists.
    /// </summary>
    public class VCPMasterFeature
    {
        public VCPMasterFunction MasterFeature { get; set; }
        public string FeatureName { get; set; }
        public string FeatureDescription { get; set; }
        public FeatureType FeatureType { get; set; }
        public string VCPCode { get; set; }
        public List<VCPSubFunction> SubFeatures { get; set; }
    }

    public class VCPSubFeature
    {
        public VCPSubFunction SubFeature { get; set; }
        public string SubFeatureName { get; set; }
    }
}
