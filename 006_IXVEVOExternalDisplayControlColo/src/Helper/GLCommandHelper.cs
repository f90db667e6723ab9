/*
 * Sends the scaler's command frames to the monitor over the USB hub in the monitor (endpoint 0, see
 * Interop/GLHubDevice). A frame is built by CreateTxBuffer: byte 0 is the frame type (0xF0 for a
 * command), bytes 1 and 2 the frame length (high byte first), byte 3 is reserved, the command
 * starts at byte 4 and the last byte is the checksum that SendCommand writes. After each frame the
 * monitor's reply is read: byte 0 the status (ReplyOk, ReplyBusy, ReplyError), byte 1 the count of
 * data bytes that follow from byte 2.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interfaces;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop.Common;
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Text;
using System.Threading;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    public class GLCommandHelper : IGLCommandHelper
    {
        public const byte ReplyOk = 0x00;
        public const byte ReplyBusy = 0x01;
        public const byte ReplyError = 0x02;
        public const int ReplyLength = 256;

        /// <summary>
        /// Vendor request of the control transfers; the request type says the direction.
        /// </summary>
        private const byte VendorRequest = 0x01;
        private const byte HostToDevice = 0x40;
        private const byte DeviceToHost = 0xC0;

        protected readonly ILogger logger;
        private readonly IGLHubDevice device = GLHubDevice.Instance;
        private int hub = -1;
        private byte[] lastReply = new byte[0];

        public GLCommandHelper(ILogger logger)
        {
            this.logger = logger;
        }

        public bool Initialize(string serialNumber, out bool serialNumberMatch)
        {
            serialNumberMatch = false;
            int count = device.DetectHubs();
            for (int i = 0; i < count; i++)
            {
                hub = i;
                if (Query(HDRCommands.ReadSerialNumber, out byte[] reply))
                {
                    string monitorSerialNumber = Encoding.ASCII.GetString(reply).Trim();
                    if (serialNumber == null || string.Equals(monitorSerialNumber, serialNumber.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        serialNumberMatch = serialNumber != null;
                        logger.WriteLog(EventLevel.Informational, $"GLCommandHelper:Initialize: monitor {monitorSerialNumber} on hub {i}");
                        return true;
                    }
                }
                device.CloseControlPipe(i);
            }
            hub = -1;
            logger.WriteLog(EventLevel.Warning, $"GLCommandHelper:Initialize: no monitor with serial number {serialNumber} among {count} hubs");
            return false;
        }

        public bool GetColorPresetNames(out string[] presetNames)
        {
            presetNames = null;
            if (!Query(HDRCommands.ReadColorPresetNames, out byte[] reply))
            {
                return false;
            }
            presetNames = CalibrationHelper.PresetNames(reply, 0, reply.Length);
            return true;
        }

        public virtual Status SetPanelLuminance(ushort luminance)
        {
            int commandSubSetStartIndex = 4;
            byte[] txdata = CreateTxBuffer(7, 0xF0);
            txdata[commandSubSetStartIndex++] = 0x10;
            txdata[commandSubSetStartIndex++] = CalibrationHelper.HighByteOfWord(luminance);
            txdata[commandSubSetStartIndex] = CalibrationHelper.LowByteOfWord(luminance);
            return SendCommand(txdata, 500) ? Status.Success : Status.Failure;
        }

        protected byte[] CreateTxBuffer(int length, byte frameType)
        {
            return CalibrationHelper.CreateFrame(length, frameType);
        }

        /// <summary>
        /// Sends the frame and waits up to <paramref name="delay"/> milliseconds while the monitor
        /// answers busy; true when it answers ok.
        /// </summary>
        protected bool SendCommand(byte[] txdata, int delay)
        {
            if (hub < 0)
            {
                logger.WriteLog(EventLevel.Error, "GLCommandHelper:SendCommand: no monitor initialized");
                return false;
            }
            txdata[txdata.Length - 1] = CalibrationHelper.Checksum(txdata);
            if (!device.SendControlPipe(hub, Packet(HostToDevice, txdata.Length), txdata))
            {
                logger.WriteLog(EventLevel.Warning, $"GLCommandHelper:SendCommand: command 0x{txdata[4]:X2} not sent");
                return false;
            }
            Stopwatch waited = Stopwatch.StartNew();
            byte[] rxdata = new byte[ReplyLength];
            while (device.SendControlPipe(hub, Packet(DeviceToHost, ReplyLength), rxdata))
            {
                if (rxdata[0] == ReplyBusy && waited.ElapsedMilliseconds < delay)
                {
                    Thread.Sleep(10);
                    continue;
                }
                lastReply = rxdata.Skip(2).Take(rxdata[1]).ToArray();
                return rxdata[0] == ReplyOk;
            }
            logger.WriteLog(EventLevel.Warning, $"GLCommandHelper:SendCommand: no reply to command 0x{txdata[4]:X2}");
            return false;
        }

        private bool Query(HDRCommands dataSetIndex, out byte[] reply)
        {
            byte[] txdata = CreateTxBuffer(7, 0xF0);
            txdata[4] = (byte)HDRCommands.GLC;
            txdata[5] = (byte)dataSetIndex;
            bool sent = SendCommand(txdata, 500);
            reply = lastReply;
            return sent;
        }

        private static UsbSetupPacket Packet(byte requestType, int length)
        {
            return new UsbSetupPacket { RequestType = requestType, Request = VendorRequest, Length = (ushort)length };
        }
    }
}
