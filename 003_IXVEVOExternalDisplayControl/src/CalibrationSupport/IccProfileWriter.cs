/*
 * Writes a calibrated display's ICC v2 profile (matrix/TRC): the colorants of its measured
 * primaries adapted to the D50 connection space (Bradford), its white point and one gamma curve
 * per channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace IXVEVO.ExternalDisplayControl.CalibrationSupport
{
    internal static class IccProfileWriter
    {
        /// <summary>
        /// D50 white in XYZ with Y = 1; it is both the target of the chromatic adaptation and the
        /// illuminant written into the header.
        /// </summary>
        private static readonly double[] D50 = { 0.9642, 1.0, 0.8249 };

        /// <summary>
        /// Rows map XYZ to the three cone responses of the Bradford transform.
        /// </summary>
        private static readonly double[,] Bradford = { { 0.8951, 0.2664, -0.1614 }, { -0.7502, 1.7135, 0.0367 }, { 0.0389, -0.0685, 1.0296 } };

        /// <summary>
        /// chromaticities holds the xy of red, green, blue and white.
        /// </summary>
        internal static bool Write(string path, string description, double[,] chromaticities, double gamma)
        {
            double[,] rgbToXyz = RgbToXyz(chromaticities);
            // Because RgbToXyz scales the primaries so that they add up to white, full RGB gives
            // the display's white with Y = 1.
            double[] white = Multiply(rgbToXyz, new[] { 1.0, 1.0, 1.0 });
            double[] coneWhite = Multiply(Bradford, white), coneD50 = Multiply(Bradford, D50);
            double[,] scale = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                // One ratio per cone; a white equal to D50 gives all 1s, and the colorants then
                // equal rgbToXyz.
                scale[i, i] = coneD50[i] / coneWhite[i];
            }
            // Each column is a primary's XYZ adapted to D50, and the three columns add up to D50
            // exactly, since the adaptation maps the display's white onto D50.
            double[,] colorants = Multiply(Multiply(Inverse(Bradford), Multiply(scale, Bradford)), rgbToXyz);
            var tags = new List<(string Signature, byte[] Data)>
            {
                ("desc", Description(description)),
                ("wtpt", Xyz(white)),
                ("rXYZ", Xyz(Column(colorants, 0))),
                ("gXYZ", Xyz(Column(colorants, 1))),
                ("bXYZ", Xyz(Column(colorants, 2))),
                ("rTRC", Curve(gamma)),
                ("gTRC", Curve(gamma)),
                ("bTRC", Curve(gamma)),
                ("cprt", Text("No copyright"))
            };
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // Tag data starts after the 128-byte header, the 4-byte tag count and 12 bytes per
                // table entry; with the nine tags that is 240.
                int offset = 128 + 4 + 12 * tags.Count;
                // The zeroed header is overwritten once the whole profile, and so its size, is
                // known.
                writer.Write(new byte[128]);
                WriteUInt(writer, (uint)tags.Count);
                foreach (var tag in tags)
                {
                    writer.Write(Encoding.ASCII.GetBytes(tag.Signature));
                    WriteUInt(writer, (uint)offset);
                    WriteUInt(writer, (uint)tag.Data.Length);
                    offset += (tag.Data.Length + 3) & ~3;
                }
                foreach (var tag in tags)
                {
                    writer.Write(tag.Data);
                    // Pads each tag with the same rounding, so the data lands at the offsets
                    // written in the table.
                    writer.Write(new byte[((tag.Data.Length + 3) & ~3) - tag.Data.Length]);
                }
                byte[] profile = stream.ToArray();
                byte[] header = Header(profile.Length);
                Array.Copy(header, profile, header.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, profile);
            }
            // Returns true whenever nothing throws; failures reach the caller as exceptions.
            return true;
        }

        /// <summary>
        /// The matrix from linear RGB to XYZ with white at Y = 1, of the xy chromaticities of red,
        /// green, blue and white.
        /// </summary>
        internal static double[,] RgbToXyz(double[,] xy)
        {
            double[,] primaries = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                // Each primary's XYZ with Y = 1: X = x / y and Z = (1 - x - y) / y.
                primaries[0, i] = xy[i, 0] / xy[i, 1];
                primaries[1, i] = 1;
                primaries[2, i] = (1 - xy[i, 0] - xy[i, 1]) / xy[i, 1];
            }
            double[] white = { xy[3, 0] / xy[3, 1], 1, (1 - xy[3, 0] - xy[3, 1]) / xy[3, 1] };
            // Solves for how much of each primary makes white; for sRGB primaries with a D65 white
            // that is about 0.2126, 0.7152 and 0.0722.
            double[] luminance = Multiply(Inverse(primaries), white);
            double[,] result = new double[3, 3];
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    result[row, col] = primaries[row, col] * luminance[col];
                }
            }
            return result;
        }

        private static byte[] Header(int size)
        {
            byte[] header = new byte[128];
            Put(header, 0, (uint)size);
            // Version 2.1.0, with the major version in the first byte and the minor and bugfix
            // versions in the two nibbles of the second.
            Put(header, 8, 0x02100000);
            // The 12 bytes fill three 4-byte fields: device class at 12, color space at 16 and
            // connection space at 20.
            Encoding.ASCII.GetBytes("mntrRGB XYZ ").CopyTo(header, 12);
            DateTime now = DateTime.UtcNow;
            ushort[] date = { (ushort)now.Year, (ushort)now.Month, (ushort)now.Day, (ushort)now.Hour, (ushort)now.Minute, (ushort)now.Second };
            for (int i = 0; i < date.Length; i++)
            {
                // Year, month, day, hour, minute and second go in from byte 24 as big-endian
                // 16-bit values.
                header[24 + 2 * i] = (byte)(date[i] >> 8);
                header[25 + 2 * i] = (byte)date[i];
            }
            Encoding.ASCII.GetBytes("acsp").CopyTo(header, 36);
            byte[] illuminant = Xyz(D50);
            // Skips the 8-byte type signature and reserved bytes and copies only the three XYZ
            // numbers into the illuminant field at 68.
            Array.Copy(illuminant, 8, header, 68, 12);
            return header;
        }

        private static byte[] Xyz(double[] xyz)
        {
            byte[] data = new byte[20];
            Encoding.ASCII.GetBytes("XYZ ").CopyTo(data, 0);
            for (int i = 0; i < 3; i++)
            {
                // s15Fixed16 value: 0.9642 × 65536 rounds to 63190; going through int keeps
                // negative values in two's complement.
                Put(data, 8 + 4 * i, (uint)(int)Math.Round(xyz[i] * 65536));
            }
            return data;
        }

        private static byte[] Curve(double gamma)
        {
            byte[] data = new byte[14];
            Encoding.ASCII.GetBytes("curv").CopyTo(data, 0);
            // A count of 1 marks the single entry as a gamma in u8Fixed8, so 2.2 × 256 = 563.2 is
            // stored as 563.
            Put(data, 8, 1);
            ushort value = (ushort)Math.Round(gamma * 256);
            data[12] = (byte)(value >> 8);
            data[13] = (byte)value;
            return data;
        }

        private static byte[] Description(string text)
        {
            byte[] ascii = Encoding.ASCII.GetBytes(text + "\0");
            // After the ASCII text come zeroed fields, leaving the description's Unicode and
            // ScriptCode parts empty.
            byte[] data = new byte[12 + ascii.Length + 12 + 67];
            Encoding.ASCII.GetBytes("desc").CopyTo(data, 0);
            // The count includes the terminating NUL.
            Put(data, 8, (uint)ascii.Length);
            ascii.CopyTo(data, 12);
            return data;
        }

        private static byte[] Text(string text)
        {
            // Signature, 4 reserved zero bytes, then the NUL-terminated ASCII text.
            return Encoding.ASCII.GetBytes("text").Concat(new byte[4]).Concat(Encoding.ASCII.GetBytes(text + "\0")).ToArray();
        }

        /// <summary>
        /// Writes big-endian, the byte order ICC profiles use throughout.
        /// </summary>
        private static void Put(byte[] data, int index, uint value)
        {
            data[index] = (byte)(value >> 24);
            data[index + 1] = (byte)(value >> 16);
            data[index + 2] = (byte)(value >> 8);
            data[index + 3] = (byte)value;
        }

        private static void WriteUInt(BinaryWriter writer, uint value)
        {
            byte[] data = new byte[4];
            Put(data, 0, value);
            writer.Write(data);
        }

        private static double[] Column(double[,] matrix, int column)
        {
            return new[] { matrix[0, column], matrix[1, column], matrix[2, column] };
        }

        internal static double[] Multiply(double[,] matrix, double[] vector)
        {
            return Enumerable.Range(0, 3).Select(row => matrix[row, 0] * vector[0] + matrix[row, 1] * vector[1] + matrix[row, 2] * vector[2]).ToArray();
        }

        internal static double[,] Multiply(double[,] left, double[,] right)
        {
            double[,] result = new double[3, 3];
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    result[row, col] = left[row, 0] * right[0, col] + left[row, 1] * right[1, col] + left[row, 2] * right[2, col];
                }
            }
            return result;
        }

        internal static double[,] Inverse(double[,] m)
        {
            // Cofactor expansion along the first row.
            double determinant = m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            double[,] result = new double[3, 3];
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    int r1 = (col + 1) % 3, r2 = (col + 2) % 3, c1 = (row + 1) % 3, c2 = (row + 2) % 3;
                    // The cyclic indices give each cofactor its sign without a separate sign term
                    // and swap row and column, so this builds the adjugate; a zero determinant
                    // gives infinite or NaN entries rather than an exception.
                    result[row, col] = (m[r1, c1] * m[r2, c2] - m[r1, c2] * m[r2, c1]) / determinant;
                }
            }
            return result;
        }
    }
}
