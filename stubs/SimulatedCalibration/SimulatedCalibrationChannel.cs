/*
 * Stand-in for the calibration channel of a monitor: the USB hub in the monitor and the scaler
 * behind it (a device, not rebuilt here). It is chosen by the setting IXVEVO_MONITOR_DEVICE=simulated
 * (see Interop/GLHubDevice of part 006) and is the same simulated monitor as stubs/SimulatedMonitor.
 * It has one hub, checks each command frame as GLCommandHelper builds it (type, length, checksum),
 * keeps what the HDR commands set (HDR, demo mode, backlight, pattern, test colour, luminance, the
 * panel gamma tables and the HDR panel information), saves and recalls the HDR adjustment (the
 * recall ends the colour bypass), and answers the serial number and colour preset queries. A bad
 * or unknown frame gets ReplyError. The simulated colorimeter shows a colour through what it keeps.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.Helper;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IXVEVO.Stubs.SimulatedCalibration
{
    public class SimulatedCalibrationChannel : IGLHubDevice
    {
        public const string SerialNumber = "SIM0000001";
        private const int GammaEntries = 1024;

        public List<string> PresetNames { get; } = new List<string> { "Neutral", "sRGB", "BT.709", "DCI-P3", "Native" };

        /// <summary>
        /// False: the hub is unplugged and every transfer fails.
        /// </summary>
        public bool Connected { get; set; } = true;

        public bool HDREnabled { get; private set; }
        public bool HDRDemoMode { get; private set; }
        public bool MaxHDRBackLight { get; private set; }
        public bool ColorBypass { get; private set; }
        public bool PatternEnabled { get; private set; }
        public byte Pattern { get; private set; }
        public ushort[] ShownColor { get; private set; } = new ushort[3];
        public ushort PanelLuminance { get; private set; }
        public Dictionary<byte, ushort[]> PanelGamma { get; private set; } = new Dictionary<byte, ushort[]>();
        public byte[] HDRInformation { get; private set; } = new byte[40];

        /// <summary>
        /// The red, green, blue and white chromaticities of the panel information (four-byte
        /// values after the minimum and maximum luminance, in units of 0.00002): the colour space
        /// the scaler takes a shown colour from. Null while it holds no white.
        /// </summary>
        public double[,] PanelInformation
        {
            get
            {
                double[] xy = Enumerable.Range(2, 8).Select(index => BitConverter.ToUInt32(HDRInformation, 4 * index) * 0.00002).ToArray();
                return xy[7] > 0 ? new[,] { { xy[0], xy[1] }, { xy[2], xy[3] }, { xy[4], xy[5] }, { xy[6], xy[7] } } : null;
            }
        }

        private Dictionary<byte, ushort[]> savedPanelGamma = new Dictionary<byte, ushort[]>();
        private byte[] savedHDRInformation = new byte[40];
        private byte[] reply = { GLCommandHelper.ReplyError, 0 };

        public int DetectHubs()
        {
            return Connected ? 1 : 0;
        }

        public bool SendControlPipe(int hub, UsbSetupPacket setupPacket, byte[] data)
        {
            if (!Connected || hub != 0)
            {
                return false;
            }
            if ((setupPacket.RequestType & 0x80) != 0)
            {
                Array.Clear(data, 0, data.Length);
                Array.Copy(reply, data, Math.Min(reply.Length, data.Length));
                return true;
            }
            byte[] answer = null;
            bool done = IsValidFrame(data) && Execute(data, out answer);
            answer = done ? answer ?? new byte[0] : new byte[0];
            reply = new[] { done ? GLCommandHelper.ReplyOk : GLCommandHelper.ReplyError, (byte)answer.Length }.Concat(answer).ToArray();
            return true;
        }

        public void CloseControlPipe(int hub)
        {
        }

        private static bool IsValidFrame(byte[] frame)
        {
            return frame.Length >= 6 && frame[0] == 0xF0 && (frame[1] << 8 | frame[2]) == frame.Length
                && frame[frame.Length - 1] == CalibrationHelper.Checksum(frame);
        }

        private static ushort Word(byte[] frame, int index)
        {
            return (ushort)(frame[index] << 8 | frame[index + 1]);
        }

        private bool Execute(byte[] frame, out byte[] answer)
        {
            answer = null;
            switch (frame[4])
            {
                case 0xE0:
                    bool on = frame[6] == 0x01;
                    switch (frame[5])
                    {
                        case (byte)HDRCommands.SetHDREnable: HDREnabled = on; return true;
                        case (byte)HDRCommands.EnableHDRDemoMode: HDRDemoMode = on; return true;
                        case 0x28: MaxHDRBackLight = on; return true;
                        default: return false;
                    }
                case 0x08:
                    ColorBypass = true;
                    return true;
                case 0xB6:
                    PatternEnabled = frame[5] == 0x01;
                    Pattern = frame[6];
                    return true;
                case 0xB7:
                    ShownColor = new[] { Word(frame, 5), Word(frame, 7), Word(frame, 9) };
                    return true;
                case 0x10:
                    PanelLuminance = Word(frame, 5);
                    return true;
                case (byte)HDRCommands.GLC:
                    return ExecuteDataSet(frame, out answer);
                default:
                    return false;
            }
        }

        private bool ExecuteDataSet(byte[] frame, out byte[] answer)
        {
            answer = null;
            switch ((HDRCommands)frame[5])
            {
                case HDRCommands.UploadHDRPanelGamma:
                    int length = frame[7];
                    int destination = Word(frame, 8);
                    if (destination + length > GammaEntries * 2 || frame.Length < 11 + length)
                    {
                        return false;
                    }
                    if (!PanelGamma.TryGetValue(frame[6], out ushort[] table))
                    {
                        PanelGamma[frame[6]] = table = new ushort[GammaEntries];
                    }
                    for (int i = 0; i < length / 2; i++)
                    {
                        table[destination / 2 + i] = Word(frame, 10 + 2 * i);
                    }
                    return true;
                case HDRCommands.UploadHDRInformation:
                    HDRInformation = frame.Skip(6).Take(40).ToArray();
                    return true;
                case HDRCommands.SaveHDRConfig:
                    savedPanelGamma = PanelGamma.ToDictionary(entry => entry.Key, entry => (ushort[])entry.Value.Clone());
                    savedHDRInformation = (byte[])HDRInformation.Clone();
                    return true;
                case HDRCommands.RecallColorSettings:
                    ColorBypass = false;
                    PanelGamma = savedPanelGamma.ToDictionary(entry => entry.Key, entry => (ushort[])entry.Value.Clone());
                    HDRInformation = (byte[])savedHDRInformation.Clone();
                    return true;
                case HDRCommands.ReadSerialNumber:
                    answer = Encoding.ASCII.GetBytes(SerialNumber);
                    return true;
                case HDRCommands.ReadColorPresetNames:
                    answer = Encoding.ASCII.GetBytes(string.Join("\0", PresetNames));
                    return answer.Length <= byte.MaxValue;
                default:
                    return false;
            }
        }
    }
}
