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
