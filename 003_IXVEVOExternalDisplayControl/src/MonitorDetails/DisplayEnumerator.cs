/*
 * Finds the monitors on the device CreatorFactory chose, reads each one's capability string, and
 * fills a monitor's VCP features by parsing that string.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.CapabilityString;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Model;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.MonitorDetails
{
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
            foreach (MonitorInfo monitor in monitors)
            {
                monitor.CapabilityString = capabilityParser.GetMonitorCapabilities(monitor.MonitorHandle);
                monitor.DetailedTimeList = CreatorFactory.EdidReaderInstance.ReadDetailedTimeList(monitor.UID);
            }
            return monitors;
        }

        public void FillVCPBasedDetails(ref MonitorInfo monitorInfo)
        {
            if (!string.IsNullOrEmpty(monitorInfo?.CapabilityString))
            {
                capabilityParser.ParseCapability(monitorInfo);
                capabilityParser.FillCapabilityBasedFeatures(monitorInfo);
            }
        }
    }
}
