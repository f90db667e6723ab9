/*
 * Wraps one SDK simulated-device entry for XML serialization, exposing its name and wrappers for
 * its linear-section and simulation-info children. Each child wrapper is built from the SDK child
 * on first read and then cached.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class Device
    {
        internal ExternalDisplayControl.ColorCalibration.SimDeviceConfig.Device proxy;

        [XmlAttribute]
        public string Name
        {
            get => proxy.Name; set => proxy.Name = value;
        }

        SetLinearSection setLinearSection { get; set; }
        [XmlElement("SetLinearSection", typeof(SetLinearSection))]
        public SetLinearSection SetLinearSection { get 
            {
                if( setLinearSection == null)
                {
                    setLinearSection = new SetLinearSection(proxy.SetLinearSection);
                }
                return setLinearSection; 
            } 
            // A wrapper assigned with no proxy is bound to this device's current SDK child, so
            // edits made through it reach the device. A wrapper that already has a proxy keeps it,
            // and the SDK device's child is not replaced. Assigning null throws.
            set {
                setLinearSection = value;
                if (setLinearSection.proxy == null)
                {
                    setLinearSection.proxy = proxy.SetLinearSection;
                }
            }

        }

        SimulationInfo simulationInfo { get; set; }

        [XmlElement("SimulationInfo", typeof(SimulationInfo))]
        public SimulationInfo SimulationInfo { get {
                if( simulationInfo == null)
                {
                    simulationInfo = new SimulationInfo(proxy.SimulationInfo);
                }
                return simulationInfo; 
            }
            // Follows the same binding rule as the SetLinearSection setter.
            set {
                simulationInfo = value;
                if( simulationInfo.proxy == null )
                {
                    simulationInfo.proxy = proxy.SimulationInfo;
                }
            } }

        public Device(ExternalDisplayControl.ColorCalibration.SimDeviceConfig.Device device)
        {
            proxy = device;
        }
    }
}
