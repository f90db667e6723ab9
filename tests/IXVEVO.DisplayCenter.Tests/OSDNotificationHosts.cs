/*
 * Stand-ins for part 004's IDisplayHandler and MonitorDetail, whose WPF types do not load on Linux,
 * with the members that OSDNotificationHelper calls.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Collections.Generic;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    public interface IDisplayHandler
    {
        event Action<List<VcpFunction>> OSDValueChanged;

        void StartOSDAutoSync(string serialNumber, List<VcpFunction> vCPFunctions);

        void StopOSDAutoSync();
    }
}

namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class MonitorDetail
    {
        public string SerialNum { get; set; }
    }
}
