/*
 * Builds HDR command frames for the monitor scaler on top of the base GLCommandHelper and sends
 * them through its SendCommand. Each method asks CreateTxBuffer for a frame of fixed length with
 * 0xF0 and writes its opcode and arguments from index 4 onward. It then turns SendCommand's bool
 * into Status.Success or Status.Failure. Byte 0xE0 at index 4 leads the HDR on/off, demo mode and
 * maximum backlight switches, while the GLC byte leads data uploads, saving and recall. Mode
 * switches pass the long HDRDelay, test colours HDRColorDelay, and luminance and data frames 500.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    public class GLHDRCommandHelper : GLCommandHelper
    {
        /// <summary>
        /// Delay argument handed to SendCommand for mode changes, saves and recall; test colour
        /// frames use the shorter HDRColorDelay instead.
        /// </summary>
        private const int HDRDelay = 5000;
        private const int HDRColorDelay = 1000;

        public GLHDRCommandHelper() : base(CalibrationLogger.Instance.Logger)
        { }

        internal Status EnableDisableHDRRun(bool isEnable)
        {
            logger.WriteLog(EventLevel.Informational, $"GLHDRCommandHelper:EnableDisableHDRRun:  {(isEnable ? "Enable" : "Disbale")}");
            // The payload starts at index 4, and the bytes before it stay as CreateTxBuffer set
            // them. Here indices 4 to 6 are filled and index 7 of the 8-byte frame is left
            // untouched.
            int commandSubSetStartIndex = 4;
            int dataLength = 8;
            byte[] txdata = CreateTxBuffer(dataLength, 0xF0);
            txdata[commandSubSetStartIndex++] = 0xE0;
            txdata[commandSubSetStartIndex++] = (byte)HDRCommands.SetHDREnable;  //0x22
            // The flag is sent as 0x01 or 0x00, the same encoding the demo mode, pattern and
            // backlight commands use.
            byte isEnableHDR = (byte)(isEnable ? 0x01 : 0x00);
            txdata[commandSubSetStartIndex] = isEnableHDR;
            if (!SendCommand(txdata, HDRDelay))
            {
                logger.WriteLog(EventLevel.Warning, $"GLHDRCommandHelper:EnableDisableHDRRun: Failed! ");
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status EnableDisableHDRDemoMode(bool isEnable)
        {
            logger.WriteLog(EventLevel.Informational, $"GLHDRCommandHelper:EnableDisableHDRDemoMode: {(isEnable ? "EnableHDRDemoMode" : "DisableDemomMode")} ");
            int commandSubSetStartIndex = 4;
            int dataLength = 8;
            byte[] txdata = CreateTxBuffer(dataLength, 0xF0);
            txdata[commandSubSetStartIndex++] = 0xE0;
            txdata[commandSubSetStartIndex++] = (byte)HDRCommands.EnableHDRDemoMode;
            byte isHDRDemoMode = (byte)(isEnable ? 0x01 : 0x00);
            txdata[commandSubSetStartIndex] = isHDRDemoMode;
            if (!SendCommand(txdata, HDRDelay))
            {
                logger.WriteLog(EventLevel.Warning, $"GLHDRCommandHelper:EnableDisableHDRDemoMode: Failed! ");
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status SetColorBypass()
        {
            logger.WriteLog(EventLevel.Informational, $"GLHDRCommandHelper:SetColorBypass: start ");
            int commandSubSetStartIndex = 4;
            int dataLength = 6;
            byte[] txdata = CreateTxBuffer(dataLength, 0xF0);
            // A single opcode byte at index 4; index 5 of the 6-byte frame stays as created.
            txdata[commandSubSetStartIndex] = 0x08;
            if (!SendCommand(txdata, HDRDelay))
            {
                logger.WriteLog(EventLevel.Warning, $"GLHDRCommandHelper:SetColorBypass: Failed! ");
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status EnableDisablePattern(byte pattern, bool isEnable)
        {
            // The log text names a three-percent pattern whatever value pattern holds.
            logger.WriteLog(EventLevel.Informational, $"GLHDRCommandHelper:EnableDisableThreePercentagePattern: {(isEnable ? "Enable" : "Disable")} ");
            int commandSubSetStartIndex = 4;
            int dataLength = 8;
            byte[] txdata = CreateTxBuffer(dataLength, 0xF0);
            txdata[commandSubSetStartIndex++] = 0xB6;
            // The flag comes before the pattern byte, so index 5 holds on/off and index 6 the
            // pattern.
            txdata[commandSubSetStartIndex++] = (byte)(isEnable ? 0x01 : 0x00);
            txdata[commandSubSetStartIndex] = pattern;
            if (!SendCommand(txdata, HDRDelay))
            {
                logger.WriteLog(EventLevel.Warning, $"GLHDRCommandHelper:EnableDisableThreePercentagePattern: Failed! ");
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status ShowHDRColor(ushort red, ushort green, ushort blue)
        {
            int commandSubSetStartIndex = 4;
            // 12 bytes: the opcode at index 4, then three words for red, green and blue at indices
            // 5 to 10, each high byte before low byte, with index 11 left as created.
            byte[] txdata = CreateTxBuffer(12, 0xF0);
            txdata[commandSubSetStartIndex++] = 0xB7;
            txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(red);
            txdata[commandSubSetStartIndex++] = CalibrationHelper.LowByteOfWord(red);
            txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(green);
            txdata[commandSubSetStartIndex++] = CalibrationHelper.LowByteOfWord(green);
            txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(blue);
            txdata[commandSubSetStartIndex] = CalibrationHelper.LowByteOfWord(blue);
            if (!SendCommand(txdata, HDRColorDelay))
            {
                return Status.Failure;
            }
            return Status.Success;
        }

        /// <summary>
        /// Overrides the base luminance command with an 8-byte frame: 0x10 at index 4 and the word,
        /// high byte first, at indices 5 and 6.
        /// </summary>
        public override Status SetPanelLuminance(ushort luminance)
        {
            int commandSubSetStartIndex = 4;
            byte[] txdata = CreateTxBuffer(8, 0xF0);
            txdata[commandSubSetStartIndex++] = 0x10;
            txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(luminance);
            txdata[commandSubSetStartIndex] = CalibrationHelper.LowByteOfWord(luminance);
            if (!SendCommand(txdata, 500))
            {
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status UploadHDRPanelGamma(ushort[] panelGamma, byte channel)
        {
            // 2048 bytes go out in chunks of at most 0x28 (40) bytes, which is 20 ushort values
            // per frame. That makes 51 full frames covering 2040 bytes plus a last frame of 8
            // bytes, 52 frames and 1024 values in all, so panelGamma needs at least 1024 entries.
            ushort lengthGap = 2048;
            int index = 0;
            int dataIndex = 0;
            byte GLC = (byte)HDRCommands.GLC;
            byte DataSetIndex = (byte)HDRCommands.UploadHDRPanelGamma;
            while (lengthGap > 0)
            {
                ushort lengthStep = Math.Min(lengthGap, (ushort)0x28);
                int commandSubSetStartIndex = 4;
                // Frame length is the chunk plus 11. A 40-byte chunk gives 51 bytes: 6 header
                // bytes at indices 4 to 9, the data at 10 to 49, and index 50 left as created.
                int dataLength = lengthStep + 11;
                byte[] txdata = CreateTxBuffer(dataLength, 0xF0);
                // A byte offset that grows by 40 per frame: 0, 40, and so on up to 2040 for the
                // last chunk.
                ushort destination = (ushort)(index * 0x28);
                txdata[commandSubSetStartIndex++] = GLC;
                txdata[commandSubSetStartIndex++] = DataSetIndex;
                txdata[commandSubSetStartIndex++] = channel;
                txdata[commandSubSetStartIndex++] = (byte)lengthStep;
                txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(destination);
                txdata[commandSubSetStartIndex++] = CalibrationHelper.LowByteOfWord(destination);
                // lengthStep counts bytes, so half as many words are written, each high byte
                // first. dataIndex carries across frames, so each value is sent once.
                for (int i = 0; i < lengthStep / 2; i++)
                {
                    txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(panelGamma[dataIndex]);
                    txdata[commandSubSetStartIndex++] = CalibrationHelper.LowByteOfWord(panelGamma[dataIndex++]);
                }
                // A failed frame stops the upload at once; chunks already sent are not undone.
                if (!SendCommand(txdata, 500))
                {
                    return Status.Failure;
                }
                lengthGap -= lengthStep;
                index++;
            }
            return Status.Success;
        }

        internal Status SaveHDRAdjustment()
        {
            int commandSubSetStartIndex = 4;
            byte GLC = (byte)HDRCommands.GLC;
            byte DataSetIndex = (byte)HDRCommands.SaveHDRConfig;
            // A 7-byte frame holding only GLC at index 4 and the dataset index at index 5.
            byte[] txdata = CreateTxBuffer(7, 0xF0);
            txdata[commandSubSetStartIndex++] = GLC;
            txdata[commandSubSetStartIndex] = DataSetIndex;
            if (!SendCommand(txdata, HDRDelay))
            {
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status UploadHDRPanelInfo(ColorPrimary.Primary[] hDRcolorPrimaries, double maxLuminance, double minLuminance)
        {
            int commandSubSetStartIndex = 4;
            byte GLC = (byte)HDRCommands.GLC;
            byte DataSetIndex = (byte)HDRCommands.UploadHDRInformation;
            // 47 bytes: GLC and the dataset index at indices 4 and 5, ten 4-byte values at 6 to
            // 45, and index 46 left as created.
            byte[] txdata = CreateTxBuffer(47, 0xF0);
            txdata[commandSubSetStartIndex++] = GLC;
            txdata[commandSubSetStartIndex++] = DataSetIndex;

            List<byte> data = new List<byte>();
            // Each double is cast to uint, so fractions are dropped: 400.7 becomes 400, and a
            // chromaticity of 0.64 becomes 0. BitConverter writes bytes in machine order, which is
            // little-endian on Windows, unlike the high-byte-first words of the other commands.
            data.AddRange(BitConverter.GetBytes((uint)minLuminance));
            data.AddRange(BitConverter.GetBytes((uint)maxLuminance));
            // Needs at least four primaries. Min luminance goes first, then max, then x and y for
            // each primary in array order.
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[0].x));//red point data.
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[0].y));
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[1].x));
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[1].y));
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[2].x));
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[2].y));
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[3].x));
            data.AddRange(BitConverter.GetBytes((uint)hDRcolorPrimaries[3].y));
            foreach (byte value in data)
            {
                txdata[commandSubSetStartIndex++] = value;
            }

            if (!SendCommand(txdata, 500))
            {
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status EnableDisableMaxHDRBackLight(bool isEnable)
        {
            logger.WriteLog(EventLevel.Informational, $"GLHDRCommandHelper:EnableDisableMaxHDRBackLight: ");
            int commandSubSetStartIndex = 4;
            int dataLength = 8;
            byte[] txdata = CreateTxBuffer(dataLength, 0xF0);
            txdata[commandSubSetStartIndex++] = 0xE0;
            // Same 0xE0 layout as the HDR switch, with 0x28 as the sub-command.
            txdata[commandSubSetStartIndex++] = 0x28;
            txdata[commandSubSetStartIndex] = (byte)(isEnable ? 0x01 : 0x00);
            if (!SendCommand(txdata, HDRDelay))
            {
                logger.WriteLog(EventLevel.Warning, $"GLHDRCommandHelper:EnableDisableMaxHDRBackLight: Failed! ");
                return Status.Failure;
            }
            return Status.Success;
        }

        internal Status RecallColorSettings()
        {
            int commandSubSetStartIndex = 4;
            byte GLC = (byte)HDRCommands.GLC;
            byte DataSetIndex = (byte)HDRCommands.RecallColorSettings;
            // Same 7-byte layout as SaveHDRAdjustment; only the dataset index differs.
            byte[] txdata = CreateTxBuffer(7, 0xF0);
            txdata[commandSubSetStartIndex++] = GLC;
            txdata[commandSubSetStartIndex] = DataSetIndex;
            if (!SendCommand(txdata, HDRDelay))
            {
                logger.WriteLog(EventLevel.Warning, $"GLHDRCommandHelper:RecallColorSettings: Failed! ");
                return Status.Failure;
            }
            return Status.Success;
        }
    }
}
