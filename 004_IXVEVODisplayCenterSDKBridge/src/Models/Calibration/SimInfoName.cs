/*
 * Wraps an SDK simulation name entry with two XML attributes, UI and Osd, and a validity check,
 * all forwarded to the wrapped object.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class SimInfoName
    {
        /// <summary>
        /// Readonly, so the wrapper stays bound to its SDK object; a null one makes every member
        /// throw.
        /// </summary>
        internal readonly ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SimInfoName proxy;

        [XmlAttribute]
        public string UI
        {
            get  => proxy.UI; set => proxy.UI = value;
        }

        [XmlAttribute]
        public string Osd
        {
            get => proxy.Osd; set => proxy.Osd = value;
        }

        public bool IsValid()
        {
            return proxy.IsValid();
        }

        public SimInfoName(ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SimInfoName simInfoName)
        {
            proxy = simInfoName;
        }
    }
}
