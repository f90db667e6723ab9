/*
 * Stand-in for a monitor on DDC/CI (a device, not rebuilt here). It is chosen by the setting
 * IXVEVO_MONITOR_DEVICE=simulated (see CreatorFactory). It reports one monitor, answers its MCCS
 * capability string, keeps a value per VCP code that a set changes and a get reads back, puts the
 * factory values back on the MCCS restore commands, and fails a get or set of a code the capability
 * string does not list, or of a value above the last it lists, as a monitor does. Beside the MCCS
 * codes it lists the vendor codes that part 003's VCP table chooses (a real monitor does not answer
 * them): choices on E0-FF, and sub codes of F8, where a set with bit 15 (0x8000 | sub << 8)
 * selects the sub code that the next get of F8 reads, and sub << 8 | value sets it. Setting the
 * audio preset to its reset value puts the speaker volume and mute back to their factory values.
 * It holds one colour preset at a time: a choice on the MCCS preset (0x14), E4 or E5 clears one on E4 or E5.
 */
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace IXVEVO.Stubs.SimulatedMonitor
{
    public class SimulatedMonitorDevice : IDdcCiDevice
    {
        public const string SerialNumber = "SIM0000001";
        public const string Capabilities = "(prot(monitor)type(LCD)model(IXVEVO Simulated 27)cmds(01 02 03 07 0C E3 F3)vcp(04 05 08 10 12 14(04 05 06 08) 16 18 1A 60(0F 11 12) 62 6B 6C 6E 70 87 8D(01 02) C0 C9 D6(01 04 05) DF " +
            "E0(00 01 02 03) E1(00 01 02 03) E2(00 01 02) E3(01 02 03) E4(01 02 03 04 05 06) E5(01 02 03 04 05 06 07 08 09) E6(00 01 02 03) E7(00 01 02 03) E8(01 02) " +
            "E9(00 01 02 03) EA(00 01 02 03 04 05 06 07) EB(00 01 02 03) EC(0F 11 12) ED(0F 11 12) EE(00 01 02 03 04) EF(00 01 02) F1(00 01 02 03 04 05 06) " +
            "F2(00 01 02 03 04 05 06 07 08 09 0A) F3(01 02) F4(01 02) F5(00 01 02 03) F6(00 01) F9(01) FA(01) FB(01 02 03) FC(01) FD(01) FE(01) FF(01) " +
            "F8(01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10 11 12 13 14 15 16 17 18 19 1A 1B 1C 1D 1E " +
            "1F 20 21 22 23 24 25 26 27 28 29 2A 2B 2C 2D 2E 2F 30 31 32 33 34 35 36 38 39 3A 3B 3C 3D 40))mccs_ver(2.2))";

        private static readonly IntPtr handle = new IntPtr(1);

        // Code => (current value, maximum value).
        private readonly Dictionary<byte, int[]> values = new Dictionary<byte, int[]>
        {
            { 0x04, new[] { 0, 1 } },
            { 0x05, new[] { 0, 1 } },
            { 0x08, new[] { 0, 1 } },
            { 0x10, new[] { 50, 100 } },
            { 0x12, new[] { 75, 100 } },
            { 0x14, new[] { 0x05, 0x0B } },
            { 0x16, new[] { 100, 100 } },
            { 0x18, new[] { 100, 100 } },
            { 0x1A, new[] { 100, 100 } },
            { 0x60, new[] { 0x0F, 0x12 } },
            { 0x62, new[] { 30, 100 } },
            { 0x6B, new[] { 50, 100 } },
            { 0x6C, new[] { 50, 100 } },
            { 0x6E, new[] { 50, 100 } },
            { 0x70, new[] { 50, 100 } },
            { 0x87, new[] { 5, 8 } },
            { 0x8D, new[] { 0x02, 0x02 } },
            { 0xC0, new[] { 1200, 0xFFFF } },
            { 0xC9, new[] { 0x0102, 0xFFFF } },
            { 0xD6, new[] { 0x01, 0x05 } },
            { 0xDF, new[] { 0x0202, 0xFFFF } },
            { 0xE0, new[] { 0, 3 } },
            { 0xE1, new[] { 0, 3 } },
            { 0xE2, new[] { 0, 2 } },
            { 0xE3, new[] { 1, 3 } },
            { 0xE4, new[] { 0, 6 } },
            { 0xE5, new[] { 0, 9 } },
            { 0xE6, new[] { 0, 3 } },
            { 0xE7, new[] { 0, 3 } },
            { 0xE8, new[] { 1, 2 } },
            { 0xE9, new[] { 0, 3 } },
            { 0xEA, new[] { 3, 7 } },
            { 0xEB, new[] { 1, 3 } },
            { 0xEC, new[] { 0x0F, 0x12 } },
            { 0xED, new[] { 0x11, 0x12 } },
            { 0xEE, new[] { 2, 4 } },
            { 0xEF, new[] { 0, 2 } },
            { 0xF1, new[] { 0, 6 } },
            { 0xF2, new[] { 0, 0x0A } },
            { 0xF3, new[] { 1, 2 } },
            { 0xF4, new[] { 1, 2 } },
            { 0xF5, new[] { 0, 3 } },
            { 0xF6, new[] { 0, 1 } },
            { 0xF9, new[] { 1, 1 } },
            { 0xFA, new[] { 1, 1 } },
            { 0xFB, new[] { 1, 3 } },
            { 0xFC, new[] { 1, 1 } },
            { 0xFD, new[] { 1, 1 } },
            { 0xFE, new[] { 1, 1 } },
            { 0xFF, new[] { 1, 1 } }
        };

        // Sub code of F8 => (current value, maximum value): off/on features, then the theft
        // time-out and PINs and the features that take a value (0 to FF).
        private readonly Dictionary<byte, int[]> subCodeValues = new Dictionary<byte, int[]>();

        private static readonly byte[] valueSubCodes = { 0x08, 0x09, 0x0A, 0x1C, 0x20, 0x26, 0x34, 0x38, 0x39, 0x3A, 0x3B, 0x3C, 0x3D };

        // Off/on features that start on: the IT admin's permissions, the calibration report and
        // the user defined colour temperature.
        private static readonly byte[] onSubCodes = { 0x1B, 0x2A, 0x2B, 0x2C, 0x2D, 0x2E, 0x2F, 0x30, 0x31, 0x33, 0x40 };

        private byte selectedSubCode;

        // The MCCS restore commands (0x04 all, 0x05 luminance and contrast, 0x08 colour) and the
        // codes each puts back to its factory value.
        private static readonly Dictionary<byte, byte[]> restoredCodes = new Dictionary<byte, byte[]>
        {
            { 0x04, new byte[] { 0x10, 0x12, 0x14, 0x16, 0x18, 0x1A, 0x62, 0x87, 0x8D, 0xE4, 0xE5 } },
            { 0x05, new byte[] { 0x10, 0x12 } },
            { 0x08, new byte[] { 0x14, 0x16, 0x18, 0x1A, 0xE4, 0xE5 } }
        };

        private readonly Dictionary<byte, int> factoryValues = new Dictionary<byte, int>();

        public SimulatedMonitorDevice()
        {
            foreach (KeyValuePair<byte, int[]> value in values)
                factoryValues[value.Key] = value.Value[0];
            // Not the split-screen status and split mode, nor the XML commands interface.
            for (byte subCode = 0x01; subCode <= 0x40; subCode++)
                if (subCode != 0x37 && subCode != 0x3E && subCode != 0x3F)
                    subCodeValues[subCode] = subCode == 0x08 ? new[] { 5, 0xFF } : Array.IndexOf(valueSubCodes, subCode) >= 0 ? new[] { 0, 0xFF } : new[] { Array.IndexOf(onSubCodes, subCode) >= 0 ? 1 : 0, 1 };
        }

        public List<MonitorInfo> GetMonitors()
        {
            return new List<MonitorInfo> { new MonitorInfo { MonitorHandle = handle, DeviceName = @"\\.\DISPLAY1\Monitor0", UID = "SIM1", SerialNumber = SerialNumber, ModelName = "IXVEVO Simulated 27", Rectangle = new System.Drawing.Rectangle(0, 0, 2560, 1400) } };
        }

        public bool GetCapabilitiesStringLength(IntPtr monitorHandle, ref uint length)
        {
            length = (uint)Capabilities.Length + 1;
            return monitorHandle == handle;
        }

        public bool CapabilitiesRequestAndCapabilitiesReply(IntPtr monitorHandle, StringBuilder capabilities, uint length)
        {
            if (monitorHandle != handle || length <= Capabilities.Length)
                return false;
            capabilities.Append(Capabilities);
            return true;
        }

        public bool GetVCPFeatureAndVCPFeatureReply(IntPtr monitorHandle, byte code, ref IntPtr codeType, out int currentValue, out int maximumValue)
        {
            currentValue = 0;
            maximumValue = 0;
            int[] value = null;
            if (monitorHandle != handle || !(code == 0xF8 ? subCodeValues.TryGetValue(selectedSubCode, out value) : values.TryGetValue(code, out value)))
                return false;
            currentValue = value[0];
            maximumValue = value[1];
            return true;
        }

        public bool SetVCPFeature(IntPtr monitorHandle, byte code, int value)
        {
            if (monitorHandle == handle && code == 0xF8)
                return SetSubCode((byte)(value >> 8 & 0x7F), (value & 0x8000) != 0, value & 0xFF);
            if (monitorHandle != handle || !values.TryGetValue(code, out int[] current) || value < 0 || value > current[1])
                return false;
            if (restoredCodes.TryGetValue(code, out byte[] restored))
            {
                if (value != 0)
                    foreach (byte restoredCode in restored)
                        values[restoredCode][0] = factoryValues[restoredCode];
                return true;
            }
            current[0] = value;
            // One colour preset at a time: a choice on 0x14, E4 or E5 clears the one on the others of E4 and E5.
            if (code == 0x14 || code == 0xE4 || code == 0xE5)
                foreach (byte presetCode in new byte[] { 0xE4, 0xE5 })
                    if (presetCode != code)
                        values[presetCode][0] = 0;
            // The audio preset's reset puts the speaker volume and mute back.
            if (code == 0xF2 && value == 0x0A)
                foreach (byte restoredCode in new byte[] { 0x62, 0x8D })
                    values[restoredCode][0] = factoryValues[restoredCode];
            return true;
        }

        // Selecting a sub code the monitor lacks fails the next get of F8 too.
        private bool SetSubCode(byte subCode, bool select, int value)
        {
            if (select)
                selectedSubCode = subCode;
            if (!subCodeValues.TryGetValue(subCode, out int[] current) || (!select && value > current[1]))
                return false;
            if (!select)
                current[0] = value;
            return true;
        }
    }
}
