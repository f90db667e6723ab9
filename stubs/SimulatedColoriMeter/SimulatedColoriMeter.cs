/*
 * Stand-in for a colorimeter (hardware): it "measures" the colour that the simulated monitor's
 * calibration channel (stubs/SimulatedCalibration) shows, as a panel with wide primaries, a D65
 * white, a 2.2 gamma and the channel's panel luminance (250 cd/m² until one is set) would show it.
 * The calibration handler takes it when the setting IXVEVO_MONITOR_DEVICE is "simulated".
 */
using IXVEVO.ExternalDisplayControl.CalibrationSupport;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Calibration;
using IXVEVO.Stubs.SimulatedCalibration;
using System;
using System.Collections.Generic;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.Stubs.SimulatedColoriMeter
{
    public class SimulatedColoriMeter : IColoriMeter
    {
        /// <summary>
        /// The panel's primaries and white as xy chromaticities: red, green, blue, white.
        /// </summary>
        public static readonly double[,] PanelChromaticities = { { 0.680, 0.320 }, { 0.265, 0.690 }, { 0.150, 0.060 }, { 0.3127, 0.3290 } };

        public ColoriMeterTypes MeterType => ColoriMeterTypes.X_Rite_i1Pro;

        public Dictionary<string, string> Profiles { get; } = new Dictionary<string, string> { { "LCD", "LCD (CCFL)" }, { "WLED", "White LED" } };

        public string Profile { get; set; } = "WLED";

        public Dictionary<int, string> Channels { get; } = new Dictionary<int, string> { { 0, "Default" }, { 1, "Channel 1" } };

        public int Channel { get; set; }

        public bool Measure(out double x, out double y, out double z)
        {
            x = y = z = 0;
            if (!(GLHubDevice.Instance is SimulatedCalibrationChannel channel) || !channel.Connected)
            {
                return false;
            }
            double white = channel.PanelLuminance > 0 ? channel.PanelLuminance : 250;
            double[,] rgbToXyz = IccProfileWriter.RgbToXyz(PanelChromaticities);
            for (int i = 0; i < 3; i++)
            {
                double level = Math.Pow(Math.Min(channel.ShownColor[i], (ushort)255) / 255.0, 2.2) * white;
                x += rgbToXyz[0, i] * level;
                y += rgbToXyz[1, i] * level;
                z += rgbToXyz[2, i] * level;
            }
            return true;
        }
    }
}
