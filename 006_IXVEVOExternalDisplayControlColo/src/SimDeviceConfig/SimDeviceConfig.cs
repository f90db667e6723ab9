/*
 * The simulated colorimeters: devices.cat lists a sim.xml file per device, and each sim.xml
 * describes one device (its name, its linear section and its simulation data). Both are read with
 * XmlSerializer by SimDeviceDownloadHandler.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig
{
    /// <summary>
    /// devices.cat: one entry per simulated device file.
    /// </summary>
    [XmlRoot("Devices")]
    public class CatDevicesConfig
    {
        [XmlElement("Device")]
        public List<CatDevice> Devices { get; set; } = new List<CatDevice>();
    }

    public class CatDevice
    {
        /// <summary>
        /// The sim.xml file name, relative to the download path.
        /// </summary>
        [XmlAttribute]
        public string File { get; set; }
    }

    /// <summary>
    /// One sim.xml file.
    /// </summary>
    public class Simulation
    {
        [XmlElement("SetLinearSection")]
        public SetLinearSection SetLinearSection { get; set; }

        [XmlElement("SimulationInfo")]
        public SimulationInfo SimulationInfo { get; set; }

        public bool IsValid()
        {
            return SimulationInfo?.IsValid() == true && SetLinearSection?.IsValid() != false;
        }
    }

    public class SetLinearSection
    {
        [XmlAttribute]
        public string Value { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Value);
        }
    }

    public class SimulationInfo
    {
        [XmlElement("Name")]
        public SimInfoName Name { get; set; }

        public bool IsValid()
        {
            return Name?.IsValid() == true;
        }
    }

    public class SimInfoName
    {
        [XmlAttribute]
        public string UI { get; set; }

        [XmlAttribute]
        public string Osd { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(UI);
        }
    }

    /// <summary>
    /// The devices that can be simulated, built from the valid sim.xml files.
    /// </summary>
    public class SimulatedDevice
    {
        public List<Device> Devices { get; set; } = new List<Device>();
    }

    public class Device
    {
        [XmlAttribute]
        public string Name { get; set; }

        public SetLinearSection SetLinearSection { get; set; }

        public SimulationInfo SimulationInfo { get; set; }
    }
}
