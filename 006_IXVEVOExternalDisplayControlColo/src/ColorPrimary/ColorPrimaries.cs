using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Messages;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.ColorPrimary
{
    /// <summary>
    /// The monitor's current colour settings, read through the open display handler
    /// (CalibrationOptions.displayHandler).
    /// </summary>
    public static class ColorPrimaries
    {
        /// <summary>
        /// The colour preset names the monitor held when the settings were last read.
        /// </summary>
        public static string[] monitorPresetNames;

        /// <summary>
        /// The colour preset names including those a calibration has added.
        /// </summary>
        public static List<string> monitorPresetNamesUpdated;

        public static bool GetCurrentSettings(ILogger logger, MonitorScalarTypes scalar)
        {
            if (CalibrationOptions.displayHandler == null)
            {
                logger.WriteLog(EventLevel.Error, CalibrationMessages.NoDisplayHandler);
                return false;
            }
            if (CalibrationOptions.displayHandler.GetColorPresetNames(out string[] presetNames) != Status.Success)
            {
                logger.WriteLog(EventLevel.Error, $"ColorPrimaries:GetCurrentSettings: {scalar} scaler: {CalibrationMessages.ReadPresetNamesFailed}");
                return false;
            }
            monitorPresetNames = presetNames;
            return true;
        }

        /// <summary>
        /// Reads the preset names again after a calibration.
        /// </summary>
        /// <exception cref="InvalidOperationException">No display handler is open.</exception>
        /// <exception cref="CalibrationException">The monitor did not answer.</exception>
        public static void GetMonitorUpdatedPresetCountAndNames()
        {
            if (CalibrationOptions.displayHandler == null)
            {
                throw new InvalidOperationException(CalibrationMessages.NoDisplayHandler);
            }
            if (CalibrationOptions.displayHandler.GetColorPresetNames(out string[] presetNames) != Status.Success)
            {
                throw new CalibrationException(CalibrationMessages.ReadPresetNamesFailed);
            }
            monitorPresetNames = presetNames;
            monitorPresetNamesUpdated = presetNames.ToList();
        }
    }
}
