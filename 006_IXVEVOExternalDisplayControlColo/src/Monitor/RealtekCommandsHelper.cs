/*
 * Reaches a monitor with a Realtek scaler through its HID-to-I2C bridge (RhHidAPI.dll). The monitor
 * is found by the serial number in its EDID (E-DDC address 0xA0, the display descriptor tagged
 * 0xFF); its scaler then takes the same command frames as over the GL hub (GLCommandHelper) on the
 * DDC/CI address 0x6E.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Helper;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop.Common;
using System;
using System.Diagnostics.Tracing;
using System.Runtime.InteropServices;
using System.Text;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// Keeps at most one open HID handle in the static field device, shared by all calls:
    /// InitializeRealtekHub opens it, GetColorPresetNames uses it and Close releases it.
    /// </summary>
    public static class RealtekCommandsHelper
    {
        private const byte EdidAddress = 0xA0;
        private const byte DdcCiAddress = 0x6E;
        private const int EdidLength = 128;
        private const int MaxDevices = 64;
        private static IntPtr device = IntPtr.Zero;

        public static bool InitializeRealtekHub(string serialNumber, out bool serialNumberMatch)
        {
            serialNumberMatch = false;
            // Any handle from an earlier call is released first, so a failed search leaves no
            // monitor open.
            Close();
            try
            {
                Device_Info[] devices = new Device_Info[MaxDevices];
                int count = MaxDevices;
                if (!RealtekHidComandsAPI.RH_ListAllHidDev(ref devices, ref count))
                {
                    return false;
                }
                // Bounding by both count and the array length keeps a count larger than the array
                // from indexing past it.
                for (int i = 0; i < Math.Min(count, devices.Length); i++)
                {
                    IntPtr handle = RealtekHidComandsAPI.RH_OpenHid(devices[i].dwDevInst);
                    if (handle == IntPtr.Zero)
                    {
                        continue;
                    }
                    // Points the I2C bridge at the EDID address, so the 128-byte read below comes
                    // from the EDID.
                    RealtekHidComandsAPI.RH_HidI2CConfig(handle, EdidAddress);
                    byte[] edid = Read(handle, EdidLength);
                    // A null serialNumber stays null after ?.Trim(), and string.Equals of two
                    // nulls is true, so it matches a monitor whose EDID has no serial descriptor.
                    if (edid != null && string.Equals(EdidSerialNumber(edid), serialNumber?.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        // The matching handle stays open as device; each non-matching handle is
                        // closed before the next is tried.
                        device = handle;
                        serialNumberMatch = true;
                        return true;
                    }
                    RealtekHidComandsAPI.RH_CloseDev(handle);
                }
            }
            catch (DllNotFoundException ex)
            {
                // Only a missing RhHidAPI.dll is caught, giving false; other exceptions reach the
                // caller.
                CalibrationLogger.Instance.Logger.LogException("RealtekCommandsHelper:InitializeRealtekHub", ex);
            }
            return false;
        }

        public static bool GetColorPresetNames(out string[] presetNames)
        {
            presetNames = null;
            if (device == IntPtr.Zero)
            {
                return false;
            }
            byte[] txdata = CalibrationHelper.CreateFrame(7, 0xF0);
            txdata[4] = (byte)HDRCommands.GLC;
            txdata[5] = (byte)HDRCommands.ReadColorPresetNames;
            // Checksum XORs bytes 0 to 5, skipping the still-zero last byte: F0^00^07^00^C0^41 =
            // 0x76.
            txdata[6] = CalibrationHelper.Checksum(txdata);
            // The bridge must be switched from the EDID address to the DDC/CI address before the
            // frame is written.
            RealtekHidComandsAPI.RH_HidI2CConfig(device, DdcCiAddress);
            IntPtr buffer = Marshal.AllocHGlobal(txdata.Length);
            try
            {
                Marshal.Copy(txdata, 0, buffer, txdata.Length);
                RealtekHidComandsAPI.RH_HidI2CWrite(device, 0, buffer, (uint)txdata.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            // Read once at full ReplyLength with no busy retry, unlike
            // GLCommandHelper.SendCommand.
            byte[] reply = Read(device, GLCommandHelper.ReplyLength);
            if (reply == null || reply[0] != GLCommandHelper.ReplyOk)
            {
                CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Warning, "RealtekCommandsHelper:GetColorPresetNames: no reply");
                return false;
            }
            // Byte 1 is the data length; for example, reply 00 05 'A' 00 'B' 'C' 00 gives ["A",
            // "BC"], because the empty piece after the last zero byte is dropped.
            presetNames = CalibrationHelper.PresetNames(reply, 2, reply[1]);
            return true;
        }

        public static void Close()
        {
            // Resetting device to IntPtr.Zero makes a second Close do nothing.
            if (device != IntPtr.Zero)
            {
                RealtekHidComandsAPI.RH_CloseDev(device);
                device = IntPtr.Zero;
            }
        }

        private static byte[] Read(IntPtr handle, int length)
        {
            IntPtr buffer = Marshal.AllocHGlobal(length);
            try
            {
                RealtekHidComandsAPI.RH_HidI2CRead(handle, 0, buffer, (uint)length);
                byte[] data = new byte[length];
                Marshal.Copy(buffer, data, 0, length);
                return data;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// The text of the EDID's display descriptor tagged 0xFF (serial number), up to its line feed.
        /// </summary>
        private static string EdidSerialNumber(byte[] edid)
        {
            // Visits the four 18-byte descriptors at 54, 72, 90 and 108; at 126 the loop stops
            // because 126 + 18 exceeds 128.
            for (int offset = 54; offset + 18 <= EdidLength; offset += 18)
            {
                if (edid[offset] == 0 && edid[offset + 1] == 0 && edid[offset + 3] == 0xFF)
                {
                    // The 13 text bytes start at offset + 5 and are cut at the first line feed, so
                    // "ABC123\n" followed by spaces gives "ABC123".
                    return Encoding.ASCII.GetString(edid, offset + 5, 13).Split('\n')[0].Trim();
                }
            }
            return null;
        }
    }
}
