/*
 * Adapts the command helper held by GLCommandHelperInstance to the calibration channel: Open finds
 * the monitor by serial number and maps the helper's outcome to a Status, and GetColorPresetNames
 * forwards the read. The handler keeps no connection of its own, and Open needs
 * CalibrationLogger.Instance.Logger to be set.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Helper;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interfaces;
using System.Diagnostics.Tracing;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// Reaches the monitor through the command helper that GLCommandHelperInstance holds.
    /// </summary>
    public class GLHubHandler : ICalibrationHandler
    {
        private readonly MonitorScalarTypes scalar;

        public GLHubHandler(MonitorScalarTypes scalar)
        {
            this.scalar = scalar;
        }

        protected static IGLCommandHelper CommandHelper => GLCommandHelperInstance.GLCommandHelper;

        public virtual Status Open(string serialNumber)
        {
            CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, $"GLHubHandler:Open: {scalar} scaler");
            if (CommandHelper == null)
            {
                return Status.Failure;
            }
            if (CommandHelper.Initialize(serialNumber, out bool serialNumberMatch))
            {
                return Status.Success;
            }
            // With GLCommandHelper, a failed Initialize always leaves serialNumberMatch false, so
            // a failed search, even with no hub found, reports ErrorSerialNoMismatch.
            return serialNumberMatch ? Status.Failure : Status.ErrorSerialNoMismatch;
        }

        public Status GetColorPresetNames(out string[] presetNames)
        {
            presetNames = null;
            // A missing helper short-circuits, leaving presetNames null and giving Failure.
            return CommandHelper != null && CommandHelper.GetColorPresetNames(out presetNames) ? Status.Success : Status.Failure;
        }

        /// <summary>
        /// The command helper stays with GLCommandHelperInstance.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
