using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using System;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// The channel to the monitor being calibrated.
    /// </summary>
    public interface ICalibrationHandler : IDisposable
    {
        Status Open(string serialNumber);

        Status GetColorPresetNames(out string[] presetNames);
    }
}
