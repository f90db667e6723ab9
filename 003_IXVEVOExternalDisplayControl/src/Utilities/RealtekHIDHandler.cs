/*
 * Talks to monitor audio hardware over USB HID. It finds devices that match a fixed vendor ID, a
 * list of product IDs and usage 0x404, then sends short requests built from the report ID, a
 * command byte, an optional value, CR and LF. Set operations write an output report to every
 * matching device, wait up to ten seconds for a shared event raised by the write callback, and
 * succeed if any device completed. Get operations query only the first matching device: a
 * background reader starts before the request is written, stores the first reply whose first two
 * bytes echo the report ID and command, and raises a second shared event. Each operation
 * enumerates devices afresh, and it closes and disposes the devices it used before returning.
 */
using HidLibrary;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading;
using static IXVEVO.ExternalDisplayControl.Factory.CreatorFactory;

namespace IXVEVO.ExternalDisplayControl.Utilities
{
    /// <summary>
    /// All calls on one instance share one pair of wait events and one reply buffer.
    /// </summary>
    internal class RealtekHIDHandler : IAudioHandler
    {
        #region [Private Members]
        /// <summary>
        /// Product IDs accepted by GetSupportedDevices: either the built-in list or the IDs given
        /// to the test constructor.
        /// </summary>
        private readonly int[] _productIds;
        private const int _vendorId = 0x3f8; //1008 in decimal
        private const byte _reportId = 0x33;//51 in decimal
        private const byte _cr = 0x0d; //13 in decimal
        private const byte _lf = 0x0a; //10 in decimal
        /// <summary>
        /// Expected value of reply byte 3 in the Get methods; any other value is logged as a failed
        /// read.
        /// </summary>
        private const byte _readSuccessByte = 0x01;
        /// <summary>
        /// Sent as the value byte to switch noise cancellation on, and the only reply value at byte
        /// 2 that the Get methods read as enabled.
        /// </summary>
        private const byte _enableByte = 0x01;
        /// <summary>
        /// Sent as the value byte to switch noise cancellation off.
        /// </summary>
        private const byte _disableByte = 0x02;
        /// <summary>
        /// Milliseconds each write or read wait lasts before the call gives up without throwing.
        /// </summary>
        private const int _defaultTimeOut = 10 * 1000;//10 seconds
        /// <summary>
        /// HID usage a device must report to be picked; devices with the right IDs but another
        /// usage are skipped.
        /// </summary>
        private const short _usageValue = 0x404; // 1028 in Decimal
        /// <summary>
        /// Auto-reset event raised by OnWriteCompleted; each Set releases one pending WaitOne in a
        /// Set method and then clears itself.
        /// </summary>
        private AutoResetEvent _writeComplete = new AutoResetEvent(false);
        /// <summary>
        /// Success status reported by the last OnWriteCompleted call.
        /// </summary>
        private bool _writeSucceeded = false;
        /// <summary>
        /// Auto-reset event raised by ReadData once a matching reply has been stored in
        /// _receivedDat.
        /// </summary>
        private AutoResetEvent _readComplete = new AutoResetEvent(false);
        /// <summary>
        /// Keeps the ReadData loop running; the Get methods raise it before starting the reader and
        /// lower it once their wait ends.
        /// </summary>
        private bool _isReading = false;
        /// <summary>
        /// Last matching reply: byte 0 is the report ID, byte 1 the command echo, byte 2 the value
        /// and byte 3 the status.
        /// </summary>
        private byte[] _receivedDat;
        private ILogger _logger;
        #endregion

        #region [Constructors]
        /// <summary>
        /// Realtek HID Handler constructor with Default PIDs.
        /// </summary>
        /// <param name="logger">Pass Logger as parameter for logging purpose</param>        
        public RealtekHIDHandler(ILogger logger)
        {
            _logger = logger;
            _productIds = new int[] { 0x385, 0xc84, 0xd87, 0x18a, 0x660, 0xa89, 0xb89, 0x189 };
        }

        /// <summary>
        /// Realtek HID Helper Constructor with passed PID values. Used for testing purpose. 
        /// </summary>
        /// <param name="logger">Pass Logger as parameter for logging purpose</param>             
        internal RealtekHIDHandler(ILogger logger, params int[] pid)
        {
            _logger = logger;
            _productIds = pid;
        }
        #endregion

        #region [External methods]
        /// <summary>
        /// Sets the audio preset
        /// </summary>
        /// <param name="audioPreset">Audio preset to be set</param>
        /// <returns>Returns true if successful.</returns>
        public bool SetAudioPreset(AudioPreset audioPreset)
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::SetAudioPreset- Start");
            // Stays false unless at least one device confirms the write within the timeout; one
            // success is enough even if other devices fail.
            bool writeSuccess = false;
            List<HidDevice> devices = GetSupportedDevices();
            if (devices.Count > 0)
            {
                // Each device gets its own request, so every attached matching monitor receives
                // the preset.
                foreach (var device in devices)
                {
                    // Disposes the device after the finally block below has closed it.
                    using (device)
                    {
                        bool writeResult = false;
                        try
                        {
                            if (!device.IsOpen)
                            {
                                //Open your device for I/O
                                device.OpenDevice();
                            }
                            //we want immediate response so enable device monitoring
                            device.MonitorDeviceEvents = true; // solves the write timeout issueif there is any

                            //Initialize a report object for Output
                            HidReport acReport = new HidReport(device.Capabilities.OutputReportByteLength);

                            //Set the report ID
                            acReport.ReportId = _reportId;

                            //set the report properties
                            acReport.Data[0] = 0x10;
                            // The enum's numeric value is sent directly as the value byte, so
                            // AudioPreset values must match the codes the device uses.
                            acReport.Data[1] = (byte)audioPreset;
                            // CR and LF end every request, both in the report-based writes here
                            // and in the raw buffers of the Get methods.
                            acReport.Data[2] = _cr;
                            acReport.Data[3] = _lf;

                            //Send the request to device
                            _writeComplete.Reset();
                            _writeSucceeded = false;
                            device.WriteReport(acReport, OnWriteCompleted);

                            //wait for the callback event.
                            if (_writeComplete.WaitOne(_defaultTimeOut) && _writeSucceeded)
                            {
                                // Reached only when OnWriteCompleted reported success within ten seconds; a
                                // timeout leaves writeResult false without throwing.
                                writeResult = true;
                                _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::SetAudioPreset-Writing success for the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId}");
                            }
                        }
                        catch (Exception ex)
                        {
                            // A HID failure on one device is logged, and the loop moves on to the
                            // next device.
                            writeResult = false;
                            _logger.LogException(ex);
                        }
                        finally
                        {
                            if (device?.IsOpen == true)
                            {
                                //Close the device
                                device.CloseDevice();
                            }
                        }
                        if (writeResult)
                        {
                            writeSuccess = true;
                        }
                    }
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::SetAudioPreset- End");
            return writeSuccess;
        }

        /// <summary>
        /// Gets current audio preset
        /// </summary>
        /// <param name="audioPreset">current Audio preset</param>
        /// <returns>Returns true if successful.</returns>
        public bool GetAudioPreset(out AudioPreset audioPreset)
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetAudioPreset- Start");
            // Returned whenever no device is found, the read times out or the status byte is not a
            // success, so check the return value before using it.
            audioPreset = AudioPreset.Voice;
            bool writeSuccess = false;
            HidDevice device = null;
            try
            {
                List<HidDevice> devices = GetSupportedDevices();
                if (devices.Count > 0)
                {
                    // Only the first matching device is queried, unlike the Set methods, which
                    // write to every device.
                    device = devices[0];
                    //Check for device is opened
                    if (!device.IsOpen)
                    {
                        //Open your device for I/O
                        device.OpenDevice();
                    }
                    //we want immediate response so enable device monitoring
                    device.MonitorDeviceEvents = true; // solves the read timeout issue

                    //Start reading
                    _readComplete.Reset();
                    _isReading = true;
                    //start reading in new thread
                    new Thread(() => ReadData(device, HidCommand.GetAudioPreset)).Start();

                    // Raw buffer sized by the input report length. Unlike HidReport, index 0 holds
                    // the report ID itself, so the command and framing bytes sit one position
                    // later than in the Set methods' Data array.
                    byte[] writeBytes = new byte[device.Capabilities.InputReportByteLength];

                    writeBytes[0] = _reportId;
                    writeBytes[1] = 0x20;
                    writeBytes[2] = _cr;
                    writeBytes[3] = _lf;

                    // Written after the reader thread has started, so a reply that arrives right
                    // after the write can still be matched.
                    device.Write(writeBytes);

                    // Blocks for up to ten seconds until ReadData stores a reply for this command.
                    if (_readComplete.WaitOne(_defaultTimeOut))
                    {
                        // Stops the reader loop; the loop checks the flag only before each read,
                        // so it ends after its current read returns.
                        _isReading = false;
                        // Reply byte 3 is the status; for example, {0x33, cmd, 0x02, 0x01} passes
                        // and yields preset value 2.
                        if (_receivedDat[3] == _readSuccessByte)
                        {
                            // Enum.ToObject does not validate, so a byte with no named AudioPreset
                            // member still yields a value instead of an error.
                            audioPreset = (AudioPreset)Enum.ToObject(typeof(AudioPreset), _receivedDat[2]);
                            writeSuccess = true;
                            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetAudioPreset-Reading success for the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId}");
                        }
                        else
                        {
                            // With a non-success status, audioPreset keeps its default and the
                            // method returns false.
                            _logger.WriteLog(EventLevel.Warning, $"RealtekHidHandler::GetAudioPreset- Read bit was not success");
                        }
                    }
                    else
                    {
                        _isReading = false;
                        _logger.WriteLog(EventLevel.Error, $"RealtekHidHandler::GetAudioPreset-Reading from the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId} timeout occurred");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            finally
            {
                // Runs whether or not a device was found or an exception occurred; device stays
                // null when nothing matched.
                if (device != null)
                {
                    if (device.IsOpen)
                    {
                        device.CloseDevice();
                    }
                    device.Dispose();
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetAudioPreset- End");
            return writeSuccess;
        }

        /// <summary>
        /// Toggles noise-cancellation feature.
        /// </summary>
        /// <param name="Enable">required state for cancellation feature</param>
        /// <returns>Returns true if successful.</returns>
        public bool SetNoiseCancellation(bool Enable)
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::SetNoiseCancellation- Start");
            bool writeSuccess = false;
            List<HidDevice> devices = GetSupportedDevices();
            if (devices.Count > 0)
            {
                foreach (var device in devices)
                {
                    // Per-device result; as in SetAudioPreset, one successful device makes the
                    // whole call succeed.
                    bool writeResult = false;
                    try
                    {
                        if (!device.IsOpen)
                        {
                            //Open your device for I/O
                            device.OpenDevice();
                        }
                        //we want immediate response so enable device monitoring
                        device.MonitorDeviceEvents = true; // solves the write timeout issue

                        //Initialize a report object for Output
                        HidReport acReport = new HidReport(device.Capabilities.OutputReportByteLength);

                        //Set the report ID
                        acReport.ReportId = _reportId;

                        //Create the buffer 
                        acReport.Data[0] = 0x30;
                        //Send Noise Cancellation Command
                        if (Enable)
                        {
                            //Enable Noise Cancellation
                            acReport.Data[1] = _enableByte;
                        }
                        else
                        {
                            //Disable Noise Cancellation
                            acReport.Data[1] = _disableByte;
                        }

                        acReport.Data[2] = _cr;
                        acReport.Data[3] = _lf;

                        //Send the request to device
                        _writeComplete.Reset();
                        _writeSucceeded = false;
                        device.WriteReport(acReport, OnWriteCompleted);

                        //wait for the callback event.
                        if (_writeComplete.WaitOne(_defaultTimeOut) && _writeSucceeded)
                        {
                            writeResult = true;
                            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::SetNoiseCancellation-Writing success for the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId}");
                        }
                    }
                    catch (Exception ex)
                    {
                        writeResult = false;
                        _logger.LogException(ex);
                    }
                    finally
                    {
                        if (device != null)
                        {
                            if (device.IsOpen)
                            {
                                //Close the device
                                device.CloseDevice();
                            }
                            device.Dispose();
                        }
                    }
                    if (writeResult)
                    {
                        writeSuccess = true;
                    }
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::SetNoiseCancellation- End");
            return writeSuccess;
        }

        /// <summary>
        /// checks the noise cancellation state.
        /// </summary>
        /// <param name="isEnabled"> 
        /// true: cancellation feature is enabled. 
        /// false: cancellation feature is disabled.
        /// </param>
        /// <returns>Returns true if successful.</returns>
        public bool GetNoiseCancellation(out bool isEnabled)
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetNoiseCancellation- Start");
            isEnabled = false;
            bool writeSuccess = false;
            HidDevice device = null;
            try
            {
                List<HidDevice> devices = GetSupportedDevices();
                if (devices.Count > 0)
                {
                    device = devices[0];
                    //Check for device is opened
                    if (!device.IsOpen)
                    {
                        //Open your device for I/O
                        device.OpenDevice();
                    }
                    //we want immediate response so enable device monitoring
                    device.MonitorDeviceEvents = true; // solves the read timeout issue

                    //Start reading
                    _readComplete.Reset();
                    _isReading = true;
                    //start reading in new thread
                    new Thread(() => ReadData(device, HidCommand.GetNoiseCancellation)).Start();

                    byte[] writeBytes = new byte[device.Capabilities.InputReportByteLength];

                    writeBytes[0] = _reportId;
                    // ReadData accepts a reply only if byte 1 echoes
                    // HidCommand.GetNoiseCancellation, the command the reader was started with.
                    writeBytes[1] = 0x40;
                    writeBytes[2] = _cr;
                    writeBytes[3] = _lf;

                    device.Write(writeBytes);

                    if (_readComplete.WaitOne(_defaultTimeOut))
                    {
                        _isReading = false;
                        if (_receivedDat[3] == _readSuccessByte)
                        {
                            // Only 0x01 at reply byte 2 counts as enabled; 0x02 or any other value
                            // gives false.
                            isEnabled = _enableByte == _receivedDat[2];
                            writeSuccess = true;
                            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetNoiseCancellation-Reading success for the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId}");
                        }
                        else
                        {
                            _logger.WriteLog(EventLevel.Warning, $"RealtekHidHandler::GetNoiseCancellation- Read bit was not success");
                        }
                    }
                    else
                    {
                        // On timeout isEnabled stays false and the method returns false, so a
                        // false flag alone does not mean the feature is disabled.
                        _isReading = false;
                        _logger.WriteLog(EventLevel.Error, $"RealtekHidHandler::GetNoiseCancellation-Reading from the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId} timeout occurred");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            finally
            {
                if (device != null)
                {
                    if (device.IsOpen)
                    {
                        device.CloseDevice();
                    }
                    device.Dispose();
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetNoiseCancellation- End");
            return writeSuccess;
        }

        /// <summary>
        /// checks DSP state.
        /// </summary>
        /// <param name="isEnabled"> 
        /// true: DSP is enabled. 
        /// false: DSP is disabled.
        /// </param>
        /// <returns>Returns true if successful.</returns>
        public bool GetDSPReady(out bool isEnabled)
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetDspReady- Start");
            isEnabled = false;
            bool writeSuccess = false;
            HidDevice device = null;
            try
            {
                List<HidDevice> devices = GetSupportedDevices();
                if (devices.Count > 0)
                {
                    device = devices[0];
                    //Check for device is opened
                    if (!device.IsOpen)
                    {
                        //Open your device for I/O
                        device.OpenDevice();
                    }
                    //we want immediate response so enable device monitoring
                    device.MonitorDeviceEvents = true; // solves the read timeout issue

                    //Start reading
                    _readComplete.Reset();
                    _isReading = true;
                    //start reading in new thread
                    new Thread(() => ReadData(device, HidCommand.GetDspReady)).Start();

                    byte[] writeBytes = new byte[device.Capabilities.InputReportByteLength];

                    writeBytes[0] = _reportId;
                    // Same request and reply layout as GetNoiseCancellation; only the command byte
                    // and the HidCommand the reader waits for differ.
                    writeBytes[1] = 0x50;
                    writeBytes[2] = _cr;
                    writeBytes[3] = _lf;

                    device.Write(writeBytes);

                    if (_readComplete.WaitOne(_defaultTimeOut))
                    {
                        _isReading = false;
                        if (_receivedDat[3] == _readSuccessByte)
                        {
                            // Reply byte 2 equal to 0x01 means ready; for example, {0x33, cmd,
                            // 0x01, 0x01} gives isEnabled true and a true return.
                            isEnabled = _enableByte == _receivedDat[2];
                            writeSuccess = true;
                            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetDspReady-Reading success for the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId}");
                        }
                        else
                        {
                            _logger.WriteLog(EventLevel.Warning, $"RealtekHidHandler::GetNoiseCancellation- Read bit was not success");
                        }
                    }
                    else
                    {
                        _isReading = false;
                        _logger.WriteLog(EventLevel.Error, $"RealtekHidHandler::GetDspReady-Reading from the device VID:{device.Attributes.VendorHexId}, PID:{device.Attributes.ProductHexId} timeout occurred");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            finally
            {
                if (device != null)
                {
                    if (device.IsOpen)
                    {
                        device.CloseDevice();
                    }
                    device.Dispose();
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetDspReady- End");
            return writeSuccess;
        }
        #endregion

        #region private methods
        /// <summary>
        /// To get the list of realtek HID supported devices
        /// </summary>
        /// <returns>list of supported realtek HID devices</returns>
        private List<HidDevice> GetSupportedDevices()
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetSupportedDevices- Start");
            List<HidDevice> devices = new List<HidDevice>();
            //Check the connected hid devices for Realtek supported PID and VID values along with usage=0x404
            var list = HidDevices.Enumerate(_vendorId, _productIds)?.Where(x => x.Capabilities.Usage == _usageValue);
            if (list.Any())
            {
                // Materialised into a list so callers can count and index it.
                devices = list.ToList();
            }
            else
            {
                _logger.WriteLog(EventLevel.Warning, $"RealtekHidHandler::GetSupportedDevices- No device found");
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::GetSupportedDevices- End");
            // An empty list, not null, comes back when nothing matched, and every caller tests
            // Count before use.
            return devices;
        }

        /// <summary>
        /// Event raised after completion of write operation
        /// </summary>
        /// <param name="success"></param>
        private void OnWriteCompleted(bool success)
        {
            // Any completion releases the waiting Set method, which counts the write as
            // successful only if the success argument was true.
            _writeSucceeded = success;
            _writeComplete.Set(); // to signal the event.
            _logger.WriteLog(EventLevel.Warning, $"RealtekHidHandler::OnWriteCompleted- Event signaled");
        }

        /// <summary>
        /// Read the report from the HID device
        /// </summary>
        /// <param name="hidDevice">readable HID device</param>
        /// <param name="hidCommand">HID command issued </param>
        private async void ReadData(HidDevice hidDevice, HidCommand hidCommand)
        {
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::ReadData- Start");
            // Runs on its own thread for the whole Get call and discards reports that carry
            // another report ID or command byte.
            while (_isReading)
            {
                // The loop re-checks _isReading only after this read completes.
                var readResult = await hidDevice.ReadAsync();
                byte[] rcvdData = readResult.Data;
                // Accepts a report only if it echoes the report ID at byte 0 and the awaited
                // command at byte 1; the length check guards both indexes.
                if (rcvdData != null && rcvdData.Length > 1 && rcvdData[0] == _reportId && rcvdData[1] == (byte)hidCommand)
                {
                    // Stored before the event is raised so the woken Get method sees this reply; a
                    // later matching report overwrites it while the loop still runs.
                    _receivedDat = rcvdData;
                    _readComplete.Set();
                    _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::ReadData- Received data for the HidCommand:{hidCommand}");
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"RealtekHidHandler::ReadData- End");

        }
        #endregion
    }
}
