/*
 * Finds the monitors on the device CreatorFactory chose, reads each one's capability string, and
 * fills each monitor's VCP features by parsing that string.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.CapabilityString;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Model;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.MonitorDetails
{
    /// <summary>
    /// GetMonitors takes the monitor list from CreatorFactory.DeviceInstance. For each monitor it
    /// sets the capability string through CapabilityParser and the detailed timings through
    /// EdidReader by UID, then calls FillVCPBasedDetails. The capability string must be set before
    /// that call, because FillVCPBasedDetails skips monitors without one.
    /// </summary>
    public class DisplayEnumerator
    {
        private readonly CapabilityParser capabilityParser;

        public DisplayEnumerator(ILogger logger)
        {
            capabilityParser = new CapabilityParser(logger);
        }

        public List<MonitorInfo> GetMonitors()
        {
            List<MonitorInfo> monitors = CreatorFactory.DeviceInstance.GetMonitors();
            for (int index = 0; index < monitors.Count; index++)
            {
                MonitorInfo monitor = monitors[index];
                monitor.CapabilityString = capabilityParser.GetMonitorCapabilities(monitor.MonitorHandle);
                monitor.DetailedTimeList = CreatorFactory.EdidReaderInstance.ReadDetailedTimeList(monitor.UID);
                // MonitorInfo is a class, so what the parser fills reaches the entry in the
                // returned list.
                FillVCPBasedDetails(ref monitor);
            }
            return monitors;
        }

        public void FillVCPBasedDetails(ref MonitorInfo monitorInfo)
        {
            // A null monitor or an empty capability string leaves the features unset. Parsing runs
            // before filling the features built on it.
            if (!string.IsNullOrEmpty(monitorInfo?.CapabilityString))
            {
                capabilityParser.ParseCapability(monitorInfo);
                capabilityParser.FillCapabilityBasedFeatures(monitorInfo);
            }
        }
    }
}
