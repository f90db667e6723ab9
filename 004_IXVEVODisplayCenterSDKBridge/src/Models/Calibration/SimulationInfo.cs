/*
 * Wraps an SDK simulation-info entry, exposing its name, target primaries and gamma as wrappers
 * that are built from the SDK children on first read and then cached. Validity is always judged by
 * the SDK object, not by the wrappers held here.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class SimulationInfo 
    {
        internal ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SimulationInfo proxy;

        SimInfoName simInfoName;

        [XmlElement("Name", typeof(SimInfoName))]
        public SimInfoName Name { 
            get
            {
                if (simInfoName == null)
                {
                    simInfoName = new SimInfoName(proxy.Name);
                }
                return simInfoName;
            }
            // Unlike Device's setters, this one only stores the wrapper and leaves the SDK child
            // untouched, so IsValid may judge different data from what the getter returns.
            // Assigning null makes the next read rebuild a wrapper from the SDK child. The other
            // two setters behave the same way.
            set
            {
                simInfoName = value;

            }
        }

        TargetPrimaries targetPrimaries;

        [XmlElement("TargetPrimaries", typeof(TargetPrimaries))]
        public TargetPrimaries TargetPrimaries { 
            get 
            {
                if (targetPrimaries == null)
                {
                    targetPrimaries = new TargetPrimaries(proxy.TargetPrimaries);
                }
                return targetPrimaries;
            } 
            set
            {
                targetPrimaries = value;
            }
        }

        Gamma gamma;

        [XmlElement("Gamma", typeof(Gamma))]

        public Gamma Gamma 
        {
            get
            {
                if (gamma == null)
                {
                    gamma = new Gamma(proxy.Gamma);
                }
                return gamma;
            } 
            set
            {
                gamma = value;
            }
        }

        public bool IsValid()
        {
            return proxy.IsValid();
        }

        public SimulationInfo(ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SimulationInfo simulationInfo)
        {
            proxy = simulationInfo;
        }
    }
}
