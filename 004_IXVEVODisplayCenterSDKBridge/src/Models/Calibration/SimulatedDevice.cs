/*
 * Root wrapper, serialized as a Devices element, around the SDK's list of simulated devices.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{

    [XmlRoot(ElementName = "Devices")]
    public class SimulatedDevice
    {
        public ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SimulatedDevice proxy;

        public SimulatedDevice(ExternalDisplayControl.ColorCalibration.SimDeviceConfig.SimulatedDevice simulatedDevice) 
        {
            this.proxy = simulatedDevice;
        }

        List<Device> devices { get; set; }

        [XmlElement("Device", Type = typeof(Device))]
        public List<Device> Devices { get {
                // Built once, on first read, with one Device wrapper per SDK entry. Later changes
                // to the SDK list are not seen, and entries added here do not reach the SDK list.
                if (devices == null)
                {
                    devices = new List<Device>();
                    proxy.Devices.ForEach(x => devices.Add(new Device(x)));
                }
                return devices; }
            }
    }

}
