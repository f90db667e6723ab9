/*
 * Wraps an SDK target-primaries entry, exposing ten string attributes for XML serialization, each
 * of which reads and writes the wrapped object directly. Values stay as text here, with no
 * parsing, range check or conversion, so whatever string is written reaches the SDK object
 * unchanged.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.Xml.Serialization;

namespace IXVEVO.DisplayCenter.SDKBridge.Models.Calibration
{
    public class TargetPrimaries
    {
        /// <summary>
        /// Readonly and not checked for null; a null SDK object makes every property and IsValid
        /// throw.
        /// </summary>
        private readonly ExternalDisplayControl.ColorCalibration.SimDeviceConfig.TargetPrimaries proxy;

        [XmlAttribute]
        public string Rx
        {
            get => proxy.Rx; set => proxy.Rx = value;
        }

        [XmlAttribute]
        public string Ry
        {
            get => proxy.Ry; set => proxy.Ry = value;
        }

        [XmlAttribute]
        public string Gx
        {
            get => proxy.Gx; set => proxy.Gx = value;
        }

        [XmlAttribute]
        public string Gy
        {
            get => proxy.Gy; set => proxy.Gy = value;
        }

        [XmlAttribute]
        public string Bx
        {
            get => proxy.Bx; set => proxy.Bx = value;
        }

        [XmlAttribute]
        public string By
        {
            get => proxy.By; set => proxy.By = value;
        }

        [XmlAttribute]
        public string Wx
        {
            get => proxy.Wx; set => proxy.Wx = value;
        }

        [XmlAttribute]
        public string Wy
        {
            get => proxy.Wy; set => proxy.Wy = value;
        }

        [XmlAttribute]
        public string Wv
        {
            get => proxy.Wv; set => proxy.Wv = value;
        }

        [XmlAttribute]
        public string UseUv
        {
            get => proxy.UseUv; set => proxy.UseUv = value;
        }

        /// <summary>
        /// This is the only check on the values, and it is delegated entirely to the SDK object;
        /// nothing in this wrapper calls it before accepting a write.
        /// </summary>
        public bool IsValid()
        {
            return proxy.IsValid();

        }

        public TargetPrimaries(ExternalDisplayControl.ColorCalibration.SimDeviceConfig.TargetPrimaries targetPrimaries)
        {
            proxy = targetPrimaries;
        }
    }
}
