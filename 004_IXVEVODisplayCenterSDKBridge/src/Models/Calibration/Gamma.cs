/*
 * Wraps an SDK gamma entry for XML serialization; Value and the three query methods are all
 * answered by the wrapped SDK object, with no checks or state added here.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class Gamma
    {
        /// <summary>
        /// Readonly, so a Gamma stays bound to the SDK object it was built with.
        /// </summary>
        private readonly ExternalDisplayControl.ColorCalibration.SimDeviceConfig.Gamma proxy;
        [XmlAttribute]
        public string Value {
            get => proxy.Value; set => proxy.Value = value;
        }

        public bool IsValid()
        {
            return proxy.IsValid();
        }
        public string GetGammaType()
        {
            return proxy.GetGammaType();
        }
        public string GetGammaValue()
        {
            return proxy.GetGammaValue();
        }

        public Gamma( ExternalDisplayControl.ColorCalibration.SimDeviceConfig.Gamma gamma) 
        {
            proxy = gamma;
        }

    }
}
