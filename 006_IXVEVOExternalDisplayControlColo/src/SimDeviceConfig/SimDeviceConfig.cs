/*
 * The simulated colorimeters: devices.cat lists a sim.xml file per device, and each sim.xml
 * describes one device (its name, its linear section and its simulation data). Both are read with
 * XmlSerializer by SimDeviceDownloadHandler.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

        [XmlElement("TargetPrimaries")]
        public TargetPrimaries TargetPrimaries { get; set; }

        [XmlElement("Gamma")]
        public Gamma Gamma { get; set; }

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
    /// The chromaticities (x, y) of the primaries and the white point the device simulates, and
    /// the white luminance Wv; UseUv says whether they are given as u'v'.
    /// </summary>
    public class TargetPrimaries
    {
        [XmlAttribute] public string Rx { get; set; }
        [XmlAttribute] public string Ry { get; set; }
        [XmlAttribute] public string Gx { get; set; }
        [XmlAttribute] public string Gy { get; set; }
        [XmlAttribute] public string Bx { get; set; }
        [XmlAttribute] public string By { get; set; }
        [XmlAttribute] public string Wx { get; set; }
        [XmlAttribute] public string Wy { get; set; }
        [XmlAttribute] public string Wv { get; set; }
        [XmlAttribute] public string UseUv { get; set; }

        public bool IsValid()
        {
            return new[] { Rx, Ry, Gx, Gy, Bx, By, Wx, Wy }.All(value => double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
        }
    }

    /// <summary>
    /// The simulated tone curve: a power-law exponent such as "2.2", or the named curve "sRGB" or
    /// "BT1886".
    /// </summary>
    public class Gamma
    {
        private static readonly string[] NamedCurves = { "sRGB", "BT1886" };

        [XmlAttribute]
        public string Value { get; set; }

        public bool IsValid()
        {
            return IsPowerLaw() || NamedCurves.Contains(Value);
        }

        public string GetGammaType()
        {
            return IsPowerLaw() ? "Power" : Value;
        }

        public string GetGammaValue()
        {
            return Value;
        }

        private bool IsPowerLaw()
        {
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double exponent) && exponent > 0;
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
