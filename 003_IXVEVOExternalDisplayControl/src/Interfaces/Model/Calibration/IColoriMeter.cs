/*
 * A colorimeter the calibration measures the monitor with: its measurement profiles and channels
 * (GetProfiles/SetProfile, ReadChannels/SetChannel of the calibration handler) and one reading of
 * the colour the monitor shows.
 */
using System.Collections.Generic;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.ExternalDisplayControl.Interfaces.Model.Calibration
{
    public interface IColoriMeter
    {
        ColoriMeterTypes MeterType { get; }

        /// <summary>
        /// The measurement profiles by id, with their names.
        /// </summary>
        Dictionary<string, string> Profiles { get; }

        string Profile { get; set; }

        /// <summary>
        /// The calibration channels by number, with their names.
        /// </summary>
        Dictionary<int, string> Channels { get; }

        int Channel { get; set; }

        /// <summary>
        /// Reads the colour shown as CIE XYZ, Y in cd/m².
        /// </summary>
        bool Measure(out double x, out double y, out double z);
    }
}
