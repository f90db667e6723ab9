/*
 * Stand-in for a monitor on DDC/CI (a device, not rebuilt here). It is chosen by the setting
 * IXVEVO_MONITOR_DEVICE=simulated (see CreatorFactory). It reports one monitor, answers its MCCS
 * capability string, keeps a value per VCP code that a set changes and a get reads back, and fails
 * a get or set of a code the capability string does not list, as a monitor does.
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
        public const string Capabilities = "(prot(monitor)type(LCD)model(IXVEVO Simulated 27)cmds(01 02 03 07 0C E3 F3)vcp(10 12 14(04 05 06 08) C0)mccs_ver(2.2))";

        private static readonly IntPtr handle = new IntPtr(1);

        // Code => (current value, maximum value).
        private readonly Dictionary<byte, int[]> values = new Dictionary<byte, int[]>
        {
            { 0x10, new[] { 50, 100 } },
            { 0x12, new[] { 75, 100 } },
            { 0x14, new[] { 0x05, 0x0B } },
            { 0xC0, new[] { 1200, 0xFFFF } }
        };

        public List<MonitorInfo> GetMonitors()
        {
            return new List<MonitorInfo> { new MonitorInfo { MonitorHandle = handle, DeviceName = @"\\.\DISPLAY1\Monitor0", UID = "SIM1", SerialNumber = SerialNumber, ModelName = "IXVEVO Simulated 27" } };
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
            if (monitorHandle != handle || !values.TryGetValue(code, out int[] value))
                return false;
            currentValue = value[0];
            maximumValue = value[1];
            return true;
        }

        public bool SetVCPFeature(IntPtr monitorHandle, byte code, int value)
        {
            if (monitorHandle != handle || !values.TryGetValue(code, out int[] current) || value < 0 || value > current[1])
                return false;
            current[0] = value;
            return true;
        }
    }
}
