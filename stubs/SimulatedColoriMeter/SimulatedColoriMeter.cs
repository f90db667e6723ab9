/*
 * Stand-in for a colorimeter (hardware): it "measures" the colour that the simulated monitor's
 * calibration channel (stubs/SimulatedCalibration) shows, as a panel with wide primaries, a D65
 * white, a 2.2 gamma and the channel's panel luminance (250 cd/m² until one is set) would show it.
 * The calibration handler takes it when the setting IXVEVO_MONITOR_DEVICE is "simulated".
 */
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
            double[] luminance = PrimaryLuminances();
            for (int i = 0; i < 3; i++)
            {
                double level = Math.Pow(Math.Min(channel.ShownColor[i], (ushort)255) / 255.0, 2.2) * white * luminance[i];
                double px = PanelChromaticities[i, 0], py = PanelChromaticities[i, 1];
                x += level * px / py;
                y += level;
                z += level * (1 - px - py) / py;
            }
            return true;
        }

        /// <summary>
        /// The share of the white's luminance each primary gives: the solution of
        /// sum(Y_i * (x_i/y_i, 1, z_i/y_i)) = (x_w/y_w, 1, z_w/y_w).
        /// </summary>
        private static double[] PrimaryLuminances()
        {
            double[,] m = new double[3, 4];
            for (int i = 0; i < 3; i++)
            {
                double px = PanelChromaticities[i, 0], py = PanelChromaticities[i, 1];
                m[0, i] = px / py;
                m[1, i] = 1;
                m[2, i] = (1 - px - py) / py;
            }
            double wx = PanelChromaticities[3, 0], wy = PanelChromaticities[3, 1];
            m[0, 3] = wx / wy;
            m[1, 3] = 1;
            m[2, 3] = (1 - wx - wy) / wy;
            for (int col = 0; col < 3; col++)
            {
                for (int row = 0; row < 3; row++)
                {
                    if (row == col)
                    {
                        continue;
                    }
                    double factor = m[row, col] / m[col, col];
                    for (int k = 0; k < 4; k++)
                    {
                        m[row, k] -= factor * m[col, k];
                    }
                }
            }
            return new[] { m[0, 3] / m[0, 0], m[1, 3] / m[1, 1], m[2, 3] / m[2, 2] };
        }
    }
}
