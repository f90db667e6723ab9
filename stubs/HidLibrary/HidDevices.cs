/*
 * Stand-in for the HidLibrary package, which the package source here does not serve. It holds only
 * the members that RealtekHIDHandler calls and hands the USB HID work on to the served HidSharp
 * package: enumeration by vendor and product IDs, open/close, output-report writes and input-report
 * reads. Report buffers keep the report ID at byte 0, as HidSharp reads and writes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace HidLibrary
{
    /// <summary>
    /// Lists the HID devices attached to this machine.
    /// </summary>
    public static class HidDevices
    {
        /// <summary>
        /// Devices with the given vendor ID and any of the given product IDs.
        /// </summary>
        public static IEnumerable<HidDevice> Enumerate(int vendorId, params int[] productIds)
        {
            return HidSharp.DeviceList.Local.GetHidDevices(vendorId)
                .Where(device => productIds.Contains(device.ProductID))
                .Select(device => new HidDevice(device))
                .ToList();
        }
    }

    /// <summary>
    /// One HID device, opened as a HidSharp stream.
    /// </summary>
    public class HidDevice : IDisposable
    {
        private readonly HidSharp.HidDevice _device;
        private HidSharp.HidStream _stream;

        internal HidDevice(HidSharp.HidDevice device)
        {
            _device = device;
            Capabilities = new HidDeviceCapabilities(device);
            Attributes = new HidDeviceAttributes(device.VendorID, device.ProductID);
        }

        public HidDeviceCapabilities Capabilities { get; }

        public HidDeviceAttributes Attributes { get; }

        public bool IsOpen => _stream != null;

        /// <summary>
        /// Kept for the callers; HidSharp needs no device-event monitoring to answer at once.
        /// </summary>
        public bool MonitorDeviceEvents { get; set; }

        public void OpenDevice()
        {
            if (_stream == null)
            {
                _stream = _device.Open();
                _stream.ReadTimeout = System.Threading.Timeout.Infinite;
            }
        }

        public void CloseDevice()
        {
            _stream?.Dispose();
            _stream = null;
        }

        /// <summary>
        /// Writes a raw report whose byte 0 is the report ID.
        /// </summary>
        public bool Write(byte[] data)
        {
            try
            {
                _stream.Write(data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the report in the background and tells the callback whether it went out.
        /// </summary>
        public void WriteReport(HidReport report, Action<bool> callback)
        {
            byte[] data = new byte[report.Data.Length + 1];
            data[0] = report.ReportId;
            Array.Copy(report.Data, 0, data, 1, report.Data.Length);
            Task.Run(() => callback?.Invoke(Write(data)));
        }

        /// <summary>
        /// Reads the next input report; Data is null when the read fails.
        /// </summary>
        public Task<HidDeviceData> ReadAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    return new HidDeviceData(_stream.Read());
                }
                catch (Exception)
                {
                    return new HidDeviceData(null);
                }
            });
        }

        public void Dispose()
        {
            CloseDevice();
        }
    }

    /// <summary>
    /// Report lengths (report ID included) and the usage of the device's top-level collection.
    /// </summary>
    public class HidDeviceCapabilities
    {
        internal HidDeviceCapabilities(HidSharp.HidDevice device)
        {
            InputReportByteLength = device.GetMaxInputReportLength();
            OutputReportByteLength = device.GetMaxOutputReportLength();
            try
            {
                uint usage = device.GetReportDescriptor().DeviceItems
                    .SelectMany(item => item.Usages.GetAllValues()).FirstOrDefault();
                Usage = unchecked((short)(usage & 0xFFFF));
            }
            catch (Exception)
            {
                Usage = 0;
            }
        }

        public int InputReportByteLength { get; }

        public int OutputReportByteLength { get; }

        public short Usage { get; }
    }

    /// <summary>
    /// Vendor and product IDs as hexadecimal text.
    /// </summary>
    public class HidDeviceAttributes
    {
        internal HidDeviceAttributes(int vendorId, int productId)
        {
            VendorHexId = $"0x{vendorId:X4}";
            ProductHexId = $"0x{productId:X4}";
        }

        public string VendorHexId { get; }

        public string ProductHexId { get; }
    }

    /// <summary>
    /// An output report: the report ID and the bytes after it.
    /// </summary>
    public class HidReport
    {
        public HidReport(int reportSize)
        {
            Data = new byte[Math.Max(reportSize - 1, 0)];
        }

        public byte ReportId { get; set; }

        public byte[] Data { get; set; }
    }

    /// <summary>
    /// The bytes of one input report, report ID at byte 0.
    /// </summary>
    public class HidDeviceData
    {
        public HidDeviceData(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
