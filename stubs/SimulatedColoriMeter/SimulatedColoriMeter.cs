/*
 * Stand-in for a colorimeter (hardware): it "measures" the colour that the simulated monitor's
 * calibration channel (stubs/SimulatedCalibration) shows, as a panel with wide primaries, a D65
 * white, a 2.2 gamma and the channel's panel luminance (250 cd/m² until one is set) would show it.
 * Once the channel holds a gamma table for each channel and panel information, and no colour
 * bypass, the colour goes through them first, as the scaler would take it to the panel.
 * The calibration handler takes it when the setting IXVEVO_MONITOR_DEVICE is "simulated".
 */
using IXVEVO.ExternalDisplayControl.CalibrationSupport;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Calibration;
using IXVEVO.Stubs.SimulatedCalibration;
using System;
using System.Collections.Generic;
using System.Linq;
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
            double[] levels = PanelLevels(channel, rgbToXyz);
            for (int i = 0; i < 3; i++)
            {
                double level = levels[i] * white;
                x += rgbToXyz[0, i] * level;
                y += rgbToXyz[1, i] * level;
                z += rgbToXyz[2, i] * level;
            }
            return true;
        }

        /// <summary>
        /// The linear level of each of the panel's primaries: the shown colour through the panel's
        /// gamma, or each channel through its gamma table to the linear light of the panel
        /// information's colour space, taken to the panel's primaries (scaled so that its white
        /// fits the panel, and clipped to what the panel shows).
        /// </summary>
        private static double[] PanelLevels(SimulatedCalibrationChannel channel, double[,] rgbToXyz)
        {
            double[] signal = channel.ShownColor.Select(value => Math.Min(value, (ushort)255) / 255.0).ToArray();
            double[,] space = channel.PanelInformation;
            if (channel.ColorBypass || space == null || !Enumerable.Range(0, 3).All(index => channel.PanelGamma.ContainsKey((byte)index)))
            {
                return signal.Select(level => Math.Pow(level, 2.2)).ToArray();
            }
            double[,] toPanel = IccProfileWriter.Multiply(IccProfileWriter.Inverse(rgbToXyz), IccProfileWriter.RgbToXyz(space));
            double scale = Math.Max(1, IccProfileWriter.Multiply(toPanel, new[] { 1.0, 1.0, 1.0 }).Max());
            double[] linear = Enumerable.Range(0, 3).Select(index => Lookup(channel.PanelGamma[(byte)index], signal[index])).ToArray();
            return IccProfileWriter.Multiply(toPanel, linear).Select(level => Math.Min(Math.Max(level / scale, 0), 1)).ToArray();
        }

        /// <summary>
        /// A gamma table's value (full scale 65535) for a signal from 0 to 1, between the two
        /// nearest entries.
        /// </summary>
        private static double Lookup(ushort[] table, double signal)
        {
            double position = signal * (table.Length - 1);
            int index = Math.Min((int)position, table.Length - 2);
            return (table[index] + (table[index + 1] - table[index]) * (position - index)) / 65535;
        }
    }
}
