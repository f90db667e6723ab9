/*
 * Wraps an SDK linear-section entry for XML serialization; Value and IsValid forward to the
 * wrapped object.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class SetLinearSection
    {
        /// <summary>
        /// Internal and writable so that Device can attach an SDK object to a wrapper assigned
        /// without one.
        /// </summary>
        internal ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SetLinearSection proxy;

        [XmlAttribute]
        public string Value
        {
            get => proxy.Value; set => proxy.Value = value;
        }

        public bool IsValid()
        {
            return proxy.IsValid();
        }

        public SetLinearSection(ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SetLinearSection setLinearSection)
        {
            proxy = setLinearSection;
        }
    }
}
