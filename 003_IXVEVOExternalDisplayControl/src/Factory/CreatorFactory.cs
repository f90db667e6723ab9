/*
 * Holds what the device layer's classes share: the logger DisplayControls was built with, and the
 * monitor device the DDC/CI calls go to. The setting IXVEVO_MONITOR_DEVICE (an environment
 * variable) chooses the device: "simulated" takes the simulated monitor of stubs/, anything else
 * the monitors of this Windows machine.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.Stubs.SimulatedMonitor;
using System;

namespace IXVEVO.ExternalDisplayControl.Factory
{
    public static class CreatorFactory
    {
        public static ILogger loggerInstance;

        private static readonly Lazy<IDdcCiDevice> deviceInstance = new Lazy<IDdcCiDevice>(() =>
            "simulated".Equals(Environment.GetEnvironmentVariable("IXVEVO_MONITOR_DEVICE"), StringComparison.OrdinalIgnoreCase)
                ? new SimulatedMonitorDevice()
                : new NativeDdcCiDevice());

        private static readonly Lazy<EdidReader> edidReaderInstance = new Lazy<EdidReader>(() => new EdidReader(loggerInstance));

        public static EdidReader EdidReaderInstance
        {
            get { return edidReaderInstance.Value; }
        }

        public static IDdcCiDevice DeviceInstance
        {
            get { return deviceInstance.Value; }
        }
    }
}
