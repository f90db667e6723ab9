using System.Linq;
using System.Text;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    /// <summary>
    /// Byte arithmetic of the scaler's command frames.
    /// </summary>
    public static class CalibrationHelper
    {
        public static byte HighByteOfWord(ushort word)
        {
            return (byte)(word >> 8);
        }

        public static byte LowByteOfWord(ushort word)
        {
            return (byte)(word & 0xFF);
        }

        /// <summary>
        /// A frame of <paramref name="length"/> bytes: the frame type, then the length (high byte
        /// first) and a reserved byte; the command starts at byte 4.
        /// </summary>
        public static byte[] CreateFrame(int length, byte frameType)
        {
            byte[] frame = new byte[length];
            frame[0] = frameType;
            frame[1] = HighByteOfWord((ushort)length);
            frame[2] = LowByteOfWord((ushort)length);
            return frame;
        }

        /// <summary>
        /// The preset names of a reply, each ended by a zero byte.
        /// </summary>
        public static string[] PresetNames(byte[] reply, int index, int count)
        {
            return Encoding.ASCII.GetString(reply, index, count).Split('\0').Where(name => name.Length > 0).ToArray();
        }

        /// <summary>
        /// The XOR of every byte of the frame but the last, which carries it.
        /// </summary>
        public static byte Checksum(byte[] frame)
        {
            byte checksum = 0;
            for (int i = 0; i < frame.Length - 1; i++)
            {
                checksum ^= frame[i];
            }
            return checksum;
        }
    }
}
