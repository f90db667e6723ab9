/*
 * Finds a monitor in the cached MonitorListDetails list by serial number and reads or writes its
 * control codes through WinApi calls on the monitor handle stored there. Serial-number entry
 * points call GetMonitorInfo, then pass the handle to the handle-level readers and writers. These
 * turn a master function into a command byte through VCPCodeHandler, retry a failed exchange once
 * and pause between attempts. A reply of 0xAAAA is treated as the OSDOpenError state, and
 * successful writes notify the one listener stored by RegisterValueChangeNotification when the
 * monitor's serial matches. Reading brightness also refreshes BrightnessMaxValue, and
 * SetBaseFtpUrlPath picks the firmware base address from a per-user registry value.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.VCPManager;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace IXVEVO.ExternalDisplayControl.Utilities
{
    /// <summary>
    /// MonitorHelper
    /// </summary>
    public class MonitorHelper : IMonitorHelper
    {
        #region "Variables"
        /// <summary>
        /// Lock object for value change call back to external listeners
        /// </summary>
        private Object ValueChangeCallbackLock = new Object();

        /// <summary>
        /// Display serial number in focus for value change notification.
        /// </summary>
        private string SerialNumber = string.Empty;

        /// <summary>
        /// Master function value change delegate
        /// </summary>
        public delegate void MasterFunctionValueChange(VCPMasterFunction function, int value);

        /// <summary>
        /// Value change notification from ExternalDisplayControl
        /// </summary>
        public MasterFunctionValueChange MasterFunctionValueChanged;

        /// <summary>
        /// The logger
        /// </summary>
        private ILogger _logger;
        #endregion

        #region "Instance"

        /// <summary>
        /// The instance
        /// </summary>
        private static Lazy<IMonitorHelper> instance = new Lazy<IMonitorHelper>(() =>
        {
            // Runs only on the first read of Instance. Lazy<T> in its default mode builds a single
            // helper even when several threads read it at once, and every later read returns that
            // same object.
            return new MonitorHelper();
        });

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static IMonitorHelper Instance
        {
            get
            {
                // Returns the shared helper typed as the interface. The constructor is public, so
                // a helper built directly keeps its own MonitorListDetails, registered serial and
                // listener, apart from this one.
                return instance.Value;
            }
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Get/Set FTP URL
        /// </summary>
        /// <value>
        /// The FTP URL.
        /// </value>
        public UriBuilder BaseFtpUrl { get; set; }

        /// <summary>
        /// Gets or sets the brightness maximum.
        /// </summary>
        /// <value>
        /// The brightness maximum.
        /// </value>
        public int BrightnessMaxValue { get; set; }
        /// <summary>
        /// Gets or sets the monitor list details.
        /// </summary>
        /// <value>
        /// The monitor list details.
        /// </value>
        public List<MonitorInfo> MonitorListDetails { get; set; }
        #endregion "Properties"

        #region "Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        public MonitorHelper()
        {
            // The factory's logger is read once here, so assigning a different logger to the
            // factory after this instance exists does not reach this helper.
            _logger = CreatorFactory.loggerInstance;
        }
        #endregion "Constructor"

        #region 3.0 APIs
        /// <summary>
        /// Get the Non Continuous VCP Feature With Error Code
        /// </summary>
        /// <param name="serialNumber">serial Number</param>
        /// <param name="vcpMasterFunction">Master Function</param>
        /// <param name="vcpSubFunction">Sub Function</param>
        /// <returns></returns>
        public VCPErrorCode GetNonContinuousVCPFeatureWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction)
        {
            // Stays Failure when no monitor matches the serial, because the lookup below has no
            // else branch that would set DisplayNotFound.
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:GetNonContinuousVCPFeatureValue with Serial Number: " + serialNumber + " and " + String.Format("Master Function: {0}", vcpMasterFunction));
            // The caller gets Default when the monitor is not found, because no device read
            // happens in that case.
            vcpSubFunction = VCPSubFunction.Default;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                int value = 0;
                // Uses the single-value reader. For a non-continuous feature the reader has
                // already turned the raw byte into a VCPSubFunction number. On the 0xAAAA reply it
                // returns false but leaves value at 0xAAAA, which is why the check two lines down
                // can still detect it.
                returnValue = GetVCPFeatureValue(vcpMasterFunction, monitorInfo.MonitorHandle, out value);
                // The cast happens before the 0xAAAA test, so when OSDOpenError is returned the
                // out parameter holds 0xAAAA cast to the enum, not Default.
                vcpSubFunction = (VCPSubFunction)value;
                if (value == 0xAAAA)
                {
                    // Returns before the end log, so the OSD state is recorded only by the
                    // reader's own log line.
                    return VCPErrorCode.OSDOpenError;
                }
                // A false result here means both read attempts in GetVCPFeatureValue failed
                // without the 0xAAAA reply.
                vCPErrorCode = returnValue ? VCPErrorCode.Success : VCPErrorCode.ReadingError;
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:GetNonContinuousVCPFeatureListWithErrorCode with Status: {returnValue}, Master function: {vcpMasterFunction} and " + String.Format("Sub Function: {0} Error code: {1}", vcpSubFunction, vCPErrorCode));
            return vCPErrorCode;
        }

        /// <summary>
        /// Get the Continuous VCP Feature With ErrorCode
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <param name="vcpMasterFunction">Master Function</param>
        /// <param name="value">Sub function</param>
        /// <returns></returns>
        public VCPErrorCode GetContinuousVCPFeatureWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value)
        {
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:GetNonContinuousVCPFeatureValue with Serial Number: " + serialNumber + " and " + String.Format("Master Function: {0}", vcpMasterFunction));
            // The -1 stays in place only when the monitor is not found. Otherwise the reader
            // overwrites it, starting from 0.
            value = -1;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // Example: if the monitor replies 0xAAAA, the reader returns false with value
                // 43690. The test below then returns OSDOpenError instead of letting the false
                // become ReadingError.
                returnValue = GetVCPFeatureValue(vcpMasterFunction, monitorInfo.MonitorHandle, out value);
                if (value == 0xAAAA)
                {
                    return VCPErrorCode.OSDOpenError;
                }
                vCPErrorCode = returnValue ? VCPErrorCode.Success : VCPErrorCode.ReadingError;

            }
            else
            {
                // This returns before the end log, so a missing display leaves only the start log
                // line and GetMonitorInfo's status line.
                return VCPErrorCode.DisplayNotFound;
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:GetNonContinuousVCPFeatureValue with Status: {returnValue}, Master function: {vcpMasterFunction} and " + String.Format("Sub Function value: {0} Error code: {1}", value, vCPErrorCode));
            return vCPErrorCode;
        }

        /// <summary>
        /// Get the Display Detials of VCP Feature Value with Error code
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <param name="vcpMasterFunction">Master function</param>
        /// <param name="value">current value</param>
        /// <param name="maxValue">max value</param>
        /// <returns></returns>
        public VCPErrorCode GetContinuousVCPFeatureValueWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue)
        {
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            // Both outputs stay at -1 when the serial matches no monitor, and DisplayNotFound is
            // returned.
            value = -1;
            maxValue = -1;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // Uses the overload that also reports the maximum. On the 0xAAAA reply that
                // overload returns the read status, which can be true, so the value test below,
                // not the bool, is what detects the OSD state.
                returnValue = GetVCPFeatureValue(vcpMasterFunction, monitorInfo.MonitorHandle, out value, out maxValue);
                if (value == 0xAAAA)
                {
                    return VCPErrorCode.OSDOpenError;
                }
                // Reaching here means the value was not 0xAAAA. A false status then means both
                // attempts failed.
                vCPErrorCode = returnValue ? VCPErrorCode.Success : VCPErrorCode.ReadingError;
            }
            else
            {
                return VCPErrorCode.DisplayNotFound;
            }

            return vCPErrorCode;
        }

        /// <summary>
        /// Get Supported VCP SubFunction with ErrorCode
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <param name="vCPMasterFunction">Master Functions</param>
        /// <param name="vcpSubFunction">Out Sub Functions</param>
        /// <returns></returns>
        public VCPErrorCode GetNonContinuousVCPFeatureListWithErrorCode(string serialNumber, VCPMasterFunction vCPMasterFunction, out List<VCPSubFunction> vcpSubFunction)
        {
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper GetSupportedVCPSubFunction:Get with Serial Number: " + serialNumber + " and " + String.Format("Master Function: {0}", vCPMasterFunction));
            // Starts as an empty list so a missing display gives an empty, non-null list. The
            // lookup below can replace it with null when the cached feature has no sub-feature
            // list.
            vcpSubFunction = new List<VCPSubFunction>();
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // This reads only the cached feature list in MonitorInfo. No command is sent to
                // the monitor, so the result reflects what was gathered when the list was filled.
                if (monitorInfo.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == vCPMasterFunction) != null)
                {
                    // The same search runs a second time to fetch SubFeatures. If that property is
                    // null, the out parameter becomes null rather than the empty list set above.
                    vcpSubFunction = monitorInfo.VCPMasterFeatures.FirstOrDefault(x => x.MasterFeature == vCPMasterFunction)?.SubFeatures;
                    if (vcpSubFunction != null)
                    {
                        returnValue = true;
                    }
                }
                // An unknown master function and a null sub-feature list are both reported as
                // Timeout, even though no device call was made.
                vCPErrorCode = returnValue ? VCPErrorCode.Success : VCPErrorCode.Timeout;
            }
            else
            {
                // Unlike the other paths, a missing display still reaches the end log before
                // returning.
                vCPErrorCode = VCPErrorCode.DisplayNotFound;
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:GetNonContinuousVCPFeatureListWithErrorCode with Status: {returnValue} and " + String.Format("Sub Function: {0}", vcpSubFunction));
            return vCPErrorCode;
        }
        #endregion 3.0 APIs
        #region 2.0 APIs
        /// <summary>
        /// Gets the specified feature master function's sub function.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="vcpSubFunction">The sub function.</param>
        /// <returns></returns>
        public bool GetNonContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:GetNonContinuousVCPFeatureValue with Serial Number: " + serialNumber + " and " + String.Format("Master Function: {0}", vcpMasterFunction));
            // Default is what the caller sees when the monitor is missing. In that case the method
            // returns false without touching the device.
            vcpSubFunction = VCPSubFunction.Default;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                int value = 0;
                // Failure after two attempts and the 0xAAAA reply both give false here. Only the
                // sub-function value tells them apart, because 0xAAAA is cast straight to the
                // enum.
                returnValue = GetVCPFeatureValue(vcpMasterFunction, monitorInfo.MonitorHandle, out value);
                vcpSubFunction = (VCPSubFunction)value;
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:GetNonContinuousVCPFeatureValue with Status: {returnValue}, Master function: {vcpMasterFunction} and " + String.Format("Sub Function: {0}", vcpSubFunction));
            return returnValue;
        }
        /// <summary>
        /// Gets the supported VCP subfunction of sub function control IDs.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="vcpSubFunction">The sub function.</param>
        /// <returns></returns>
        public bool GetSupportedVCPSubFunction(string serialNumber, VCPMasterFunction vcpMasterFunction, out List<VCPSubFunction> vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper GetSupportedVCPSubFunction:Get with Serial Number: " + serialNumber + " and " + String.Format("Master Function: {0}", vcpMasterFunction));
            // The caller receives an empty list with false when the display is missing or the
            // master function is not in its cached features.
            vcpSubFunction = new List<VCPSubFunction>();
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // This is the same cache-only lookup as
                // GetNonContinuousVCPFeatureListWithErrorCode, with a bool result instead of an
                // error code.
                if (monitorInfo.VCPMasterFeatures?.FirstOrDefault(feature => feature.MasterFeature == vcpMasterFunction) != null)
                {
                    vcpSubFunction = monitorInfo.VCPMasterFeatures.FirstOrDefault(x => x.MasterFeature == vcpMasterFunction)?.SubFeatures;
                    if (vcpSubFunction != null)
                    {
                        returnValue = true;
                    }
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:GetSupportedInputVCPSubFunction with Status: {returnValue} and " + String.Format("Sub Function: {0}", vcpSubFunction));
            return returnValue;
        }
        /// <summary>
        /// Gets the specified feature master function's value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool GetContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value)
        {
            // The -1 survives only when the monitor is not found. Any read overwrites it, and an
            // OSD reply leaves 0xAAAA with a false result.
            value = -1;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // For a sub-code feature, value is only the low byte of the reply. For a
                // non-continuous feature it is the mapped sub-function number, not the raw byte.
                returnValue = GetVCPFeatureValue(vcpMasterFunction, monitorInfo.MonitorHandle, out value);
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the specified feature master function's value and maximum value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool GetContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue)
        {
            // Both outputs stay -1 when the serial matches no monitor.
            value = -1;
            maxValue = -1;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // If the monitor replies 0xAAAA, this overload can still return true with value
                // 0xAAAA. Callers of this bool version must test the value themselves to spot the
                // OSD state.
                returnValue = GetVCPFeatureValue(vcpMasterFunction, monitorInfo.MonitorHandle, out value, out maxValue);
            }
            return returnValue;
        }
        /// <summary>
        /// Sets the specified feature master function's the value.
        /// </summary>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The sub function.</param>
        /// <returns></returns>
        public bool SetNonContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:SetNonContinousVCPFeatureValue with Device id: " + serialNumber + ", " + string.Format("Master Function: {0}, Sub function: {1}", vcpMasterFunction, vcpSubFunction));
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // The handle overload already invokes MasterFunctionValueChanged when the handle
                // belongs to the registered serial. Together with the check below, a registered
                // listener can be called twice for one successful write.
                returnValue = SetNonContinuousVCPFeatureValue(vcpMasterFunction, vcpSubFunction, monitorInfo.MonitorHandle);

            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:SetNonContinousVCPFeatureValue with Status: {returnValue}");
            // Notification fires only after a successful write and only for the serial last passed
            // to RegisterValueChangeNotification. Writes to other monitors stay silent.
            if (returnValue && SerialNumber.Equals(serialNumber))
            {
                MasterFunctionValueChanged?.Invoke(vcpMasterFunction, (int)vcpSubFunction);
            }
            return returnValue;
        }
        /// <summary>
        /// Sets the non continuous VCP feature value with error code.
        /// </summary>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The sub function.</param>
        /// <returns></returns>
        public VCPErrorCode SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:SetNonContinousVCPFeatureValue with Device id: " + serialNumber + ", " + string.Format("Master Function: {0}, Sub function: {1}", vcpMasterFunction, vcpSubFunction));
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                returnValue = SetNonContinuousVCPFeatureValue(vcpMasterFunction, vcpSubFunction, monitorInfo.MonitorHandle);
                // A translation failure in VCPCodeHandler and a failed write are both reported as
                // ApplyChangeError here.
                vCPErrorCode = returnValue ? VCPErrorCode.Success : VCPErrorCode.ApplyChangeError;
            }
            else
            {
                // Returns before the end log and without notifying anyone.
                return VCPErrorCode.DisplayNotFound;
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:SetNonContinousVCPFeatureValue with Status: {vCPErrorCode}");
            // As in the bool version, the handle overload may already have notified, so the
            // registered listener can receive this change twice.
            if (returnValue && SerialNumber.Equals(serialNumber))
            {
                MasterFunctionValueChanged?.Invoke(vcpMasterFunction, (int)vcpSubFunction);
            }
            return vCPErrorCode;
        }
        /// <summary>
        /// Sets the specified feature master function's the value.
        /// </summary>
        /// <param name="vcpMasterFunction">The master function.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public VCPErrorCode SetContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, string serialNumber, int value)
        {
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:SetNonContinousVCPFeatureValue with Device id: " + serialNumber + ", " + string.Format("Master Function: {0}, Sub function: {1}", vcpMasterFunction, value));
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // The handle-level continuous writer does not notify anyone, so the check below is
                // the only notification for this call.
                returnValue = SetContinuousVCPFeatureValue(vcpMasterFunction, value, monitorInfo.MonitorHandle);
                vCPErrorCode = returnValue ? VCPErrorCode.Success : VCPErrorCode.ApplyChangeError;
            }
            else
            {
                return VCPErrorCode.DisplayNotFound;
            }
            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:SetNonContinousVCPFeatureValue with Status: {vCPErrorCode}");
            if (returnValue && SerialNumber.Equals(serialNumber))
            {
                // The listener receives the value as the caller passed it. For sub-code features
                // the packed value is built only inside the handle-level writer's own copy of the
                // argument.
                MasterFunctionValueChanged?.Invoke(vcpMasterFunction, value);
            }
            return vCPErrorCode;
        }

        /// <summary>
        /// Bool counterpart of SetContinuousVCPFeatureValueWithErrorCode. A missing monitor and a
        /// failed write both give false, and on success the registered listener is called once with
        /// the unpacked value.
        /// </summary>
        public bool SetContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, string serialNumber, int value)
        {
            _logger.WriteLog(EventLevel.Informational, "Start MonitorHelper:SetContinuousVCPFeatureValue with Device id: " + serialNumber + ", " + string.Format("Master Function: {0}, Value: {1}", vcpMasterFunction, value));
            bool returnValue = false;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                // The int argument is passed by value, so packing the sub code inside the handle
                // overload does not change the value handed to the listener below.
                returnValue = SetContinuousVCPFeatureValue(vcpMasterFunction, value, monitorInfo.MonitorHandle);
            }

            _logger.WriteLog(EventLevel.Informational, $"End MonitorHelper:SetContinuousVCPFeatureValue with Status: {returnValue}");
            if (returnValue && SerialNumber.Equals(serialNumber))
            {
                MasterFunctionValueChanged?.Invoke(vcpMasterFunction, value);
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the specified feature master function's the value.
        /// </summary>
        /// <param name="vcpMasterFunction">The vcp master function.</param>
        /// <param name="handle">The monitor handle</param>
        /// <param name="currentValue">The current value, including sub function.</param>
        /// <returns>
        ///   <c>true</c> if [is success]; otherwise, <c>false</c>.
        /// </returns>
        public bool GetVCPFeatureValue(VCPMasterFunction vcpMasterFunction, IntPtr handle, out int currentValue)
        {
            // The true start is overwritten by the first read, so it never affects the result.
            bool isSuccess = true;
            currentValue = 0;
            int count = 0;
            // The same pointer is passed by reference to every read attempt, so whatever the first
            // attempt stores in it is handed to the retry.
            IntPtr pvct = IntPtr.Zero;
            // Looks up the command byte for the master function, whether it is addressed through a
            // sub code, and whether its value is continuous or a list choice.
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            do
            {
                // Send VCP command 
                if (isSubCode)
                {
                    // Example: sub code 0x12 gives 0x9200 (37376). Writing this to the command
                    // byte selects the sub code with the high bit set before the read that
                    // follows.
                    int readBit = GetReadBitOfSubCode(subCode);
                    WinApi.SetVCPFeature(handle, hexValue, readBit);
                }
                // Each attempt writes the selector again, then reads. The read returns the current
                // value and the maximum, and maxValue is used only for brightness below.
                isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(handle, hexValue, ref pvct, out currentValue, out int maxValue);
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:GetVCPFeatureValue:: VCP CommandByte = {hexValue}, Result = {isSuccess} and Current value = {currentValue}.");

                // No retry follows. The method returns false with currentValue still 0xAAAA, which
                // the serial-number callers turn into OSDOpenError.
                if (currentValue == 0xAAAA)
                {
                    _logger.WriteLog(EventLevel.Informational, "MonitorHelper:GetVCPFeatureValue:: Getting OSDOpenError.");
                    return false;
                }
                // if code is sub code, set it's value.
                if (isSubCode)
                {
                    // Keeps only byte 0 of the int, which is the low byte on little-endian
                    // Windows. Example: a reply of 0x1234 becomes 0x34 (52).
                    currentValue = BitConverter.GetBytes(currentValue)[0];
                }
                if (featureType == FeatureType.NonContinuous && currentValue != 0xAAAA)
                {
                    // Turns the raw byte into the VCPSubFunction number defined by VCPCodeHandler,
                    // so callers can cast currentValue straight to the enum.
                    currentValue = (int)VCPCodeHandler.Instance.GetVCPSubFunctionOfByte(currentValue, vcpMasterFunction);
                }
                if (VCPMasterFunction.Brightness == vcpMasterFunction)
                {
                    // Brightness reads refresh the shared maximum on every attempt, including a
                    // failed one, since the assignment does not depend on isSuccess.
                    this.BrightnessMaxValue = maxValue;
                }
                // The 100 ms pause follows every attempt, including a successful first one, so
                // each call blocks for at least that long.
                Thread.Sleep(100);
                count++;
            } while (!isSuccess && count <= 1);
            return isSuccess;
        }

        /// <summary>
        /// Gets the specified feature master function's the value with maxValue.
        /// </summary>
        /// <param name="vcpMasterFunction">The vcp master function.</param>
        /// <param name="handle">The monitor handle</param>
        /// <param name="currentValue">The current value, including sub function.</param>
        /// <returns>
        ///   <c>true</c> if [is success]; otherwise, <c>false</c>.
        /// </returns>
        public bool GetVCPFeatureValue(VCPMasterFunction vcpMasterFunction, IntPtr handle, out int currentValue, out int maxValue)
        {
            // Starts true but is always replaced by the first read's result.
            bool isSuccess = true;
            currentValue = 0;
            int count = 0;
            IntPtr pvct = IntPtr.Zero;
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            do
            {
                // Send VCP command 
                if (isSubCode)
                {
                    int readBit = GetReadBitOfSubCode(subCode);
                    WinApi.SetVCPFeature(handle, hexValue, readBit);
                }
                // Here the maximum goes straight to the caller's out parameter. Unlike
                // currentValue, it is neither cut to its low byte nor mapped to a sub function.
                isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(handle, hexValue, ref pvct, out currentValue, out maxValue);
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:GetVCPFeatureValue:: VCP CommandByte = {hexValue}, Result = {isSuccess} and Current value = {currentValue}.");
                if (currentValue == 0xAAAA)
                {
                    _logger.WriteLog(EventLevel.Informational, "MonitorHelper:GetVCPFeatureValue:: Getting OSDOpenError.");
                    // Returns the read status rather than false, so a caller can see true together
                    // with 0xAAAA. The 0xAAAA value is the only sign of the OSD state.
                    return isSuccess;
                }
                // if code is sub code, set it's value.
                if (isSubCode)
                {
                    // Only the current value is reduced to its low byte. maxValue keeps the full
                    // reply, so for sub-code features the two can be on different scales.
                    currentValue = BitConverter.GetBytes(currentValue)[0];
                }
                if (featureType == FeatureType.NonContinuous && currentValue != 0xAAAA)
                {
                    currentValue = (int)VCPCodeHandler.Instance.GetVCPSubFunctionOfByte(currentValue, vcpMasterFunction);
                }
                if (VCPMasterFunction.Brightness == vcpMasterFunction)
                {
                    // As in the single-value overload, brightness refreshes BrightnessMaxValue on
                    // every attempt.
                    this.BrightnessMaxValue = maxValue;
                }
                Thread.Sleep(100);
                count++;
            } while (!isSuccess && count <= 1);
            return isSuccess;
        }
        /// <summary>
        /// Gets the VCP feature value with error code.
        /// </summary>
        /// <param name="vcpMasterFunction">The VCP master function.</param>
        /// <param name="handle">The handle.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns></returns>
        public VCPErrorCode GetVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, IntPtr handle, out int currentValue)
        {
            bool isSuccess = true;
            currentValue = 0;
            int count = 0;
            IntPtr pvct = IntPtr.Zero;
            // The same lookup and selector write as the bool readers. The difference is that every
            // outcome is mapped to a VCPErrorCode.
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            do
            {
                // Send VCP command 
                if (isSubCode)
                {
                    int readBit = GetReadBitOfSubCode(subCode);
                    WinApi.SetVCPFeature(handle, hexValue, readBit);
                }
                isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(handle, hexValue, ref pvct, out currentValue, out int maxValue);
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:GetVCPFeatureValue:: VCP CommandByte = {hexValue}, Result = {isSuccess} and Current value = {currentValue}.");

                if (currentValue == 0xAAAA)
                {
                    _logger.WriteLog(EventLevel.Informational, "MonitorHelper:GetVCPFeatureValue:: Getting OSDOpenError.");
                    // A raw 0xAAAA reply stops at once with OSDOpenError and no retry.
                    return VCPErrorCode.OSDOpenError;
                }
                // if code is sub code, set it's value.
                if (isSubCode)
                {
                    currentValue = BitConverter.GetBytes(currentValue)[0];
                }
                if (featureType == FeatureType.NonContinuous && currentValue != 0xAAAA)
                {
                    currentValue = (int)VCPCodeHandler.Instance.GetVCPSubFunctionOfByte(currentValue, vcpMasterFunction);
                    // The mapped sub-function value is tested again, so a mapping that itself
                    // yields 0xAAAA is also reported as OSDOpenError.
                    if (currentValue == 0xAAAA)
                    {
                        _logger.WriteLog(EventLevel.Informational, "MonitorHelper:GetVCPFeatureValue:: Getting OSDOpenError.");
                        return VCPErrorCode.OSDOpenError;
                    }
                }
                if (VCPMasterFunction.Brightness == vcpMasterFunction)
                {
                    // Brightness reads update the shared maximum here as well, on each attempt.
                    this.BrightnessMaxValue = maxValue;
                }
                Thread.Sleep(100);
                count++;
            } while (!isSuccess && count <= 1);
            // Only reached after the loop ends. False here means both attempts failed without any
            // 0xAAAA reply.
            if (!isSuccess)
            {
                return VCPErrorCode.ReadingError;
            }
            return VCPErrorCode.Success;
        }
        /// <summary>
        /// Gets the VCP feature maximum value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The vcp master function.</param>
        /// <param name="maximumValue">The maxium value.</param>
        /// <returns></returns>
        public bool GetVCPFeatureMaximumValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int maximumValue)
        {
            // Stays false with maximumValue 0 when the serial matches no monitor.
            bool isSuccess = false;
            maximumValue = 0;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                int count = 0;
                IntPtr pvct = IntPtr.Zero;
                // Reads the same reply as the value readers but keeps only the maximum. The
                // current value goes into the discarded result variable.
                VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
                do
                {
                    // Send VCP command 
                    if (isSubCode)
                    {
                        int readBit = GetReadBitOfSubCode(subCode);
                        WinApi.SetVCPFeature(monitorInfo.MonitorHandle, hexValue, readBit);
                    }
                    isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(monitorInfo.MonitorHandle, hexValue, ref pvct, out int result, out maximumValue);
                    // The 0xAAAA test runs on the maximum, not the current value. It returns the
                    // raw read status, so true with 0xAAAA is possible.
                    if (maximumValue == 0xAAAA)
                    {
                        return isSuccess;
                    }
                    // if code is sub code, set it's value.
                    if (isSubCode)
                    {
                        // Sub-code features keep only byte 0 of the maximum. Example: 0x0190 (400)
                        // becomes 0x90 (144).
                        maximumValue = BitConverter.GetBytes(maximumValue)[0];
                    }
                    if (featureType == FeatureType.NonContinuous && maximumValue != 0xAAAA)
                    {
                        // Non-continuous maximums go through the same byte-to-sub-function mapping
                        // as current values.
                        maximumValue = (int)VCPCodeHandler.Instance.GetVCPSubFunctionOfByte(maximumValue, vcpMasterFunction);
                    }
                    // Pauses 100 ms after every attempt, as the value readers do.
                    Thread.Sleep(100);
                    count++;
                } while (!isSuccess && count <= 1);
            }
            return isSuccess;
        }

        /// <summary>
        /// Gets VCP feature maximum value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The vcp master function.</param>
        /// <param name="maximumValue">The maxium value.</param>
        /// <returns></returns>
        public bool GetVCPFeatureTwoByteMaximumValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int maximumValue)
        {
            // Returns false with maximumValue 0 when no monitor matches the serial.
            bool isSuccess = false;
            maximumValue = 0;
            MonitorInfo monitorInfo = null;
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                int count = 0;
                IntPtr pvct = IntPtr.Zero;
                VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
                do
                {
                    // Send VCP command 
                    if (isSubCode)
                    {
                        int readBit = GetReadBitOfSubCode(subCode);
                        WinApi.SetVCPFeature(monitorInfo.MonitorHandle, hexValue, readBit);
                    }
                    // Unlike GetVCPFeatureMaximumValue, no low-byte cut or sub-function mapping
                    // follows, so a maximum of 400 (0x0190) stays 400 even for a sub-code feature.
                    isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(monitorInfo.MonitorHandle, hexValue, ref pvct, out int result, out maximumValue);
                    if (maximumValue == 0xAAAA)
                    {
                        // A maximum of 0xAAAA ends the loop at once and returns the read status
                        // unchanged.
                        return isSuccess;
                    }
                    Thread.Sleep(100);
                    count++;
                } while (!isSuccess && count <= 1);
            }
            return isSuccess;
        }
        /// <summary>
        /// Gets VCP feature two byte maximum value with error code.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpMasterFunction">The VCP master function.</param>
        /// <param name="maximumValue">The maximum value.</param>
        /// <returns></returns>
        public VCPErrorCode GetVCPFeatureTwoByteMaximumValueWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out int maximumValue)
        {

            // Zero is the result for every failure path except OSDOpenError, which returns while
            // 0xAAAA is still in place.
            maximumValue = 0;
            if (!GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo))
            {
                // A missing display is reported as Failure here, not DisplayNotFound.
                return VCPErrorCode.Failure;
            }
            int count = 0;
            IntPtr pvct = IntPtr.Zero;
            bool isSuccess = false;
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            do
            {
                if (isSubCode)
                {
                    int readBit = GetReadBitOfSubCode(subCode);
                    WinApi.SetVCPFeature(monitorInfo.MonitorHandle, hexValue, readBit);
                }
                isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(monitorInfo.MonitorHandle, hexValue, ref pvct, out int result, out maximumValue);
                if (maximumValue == 0xAAAA)
                {
                    // Returns without retrying, and maximumValue still holds 0xAAAA.
                    return VCPErrorCode.OSDOpenError;
                }
                Thread.Sleep(100);
                count++;
            } while (!isSuccess && count <= 1);
            if (isSuccess)
            {
                return VCPErrorCode.Success;
            }
            // Clears whatever the second failed read wrote, so a ReadingError always comes with 0.
            maximumValue = 0;
            return VCPErrorCode.ReadingError;
        }
        /// <summary>
        /// Sets the specified feature master function's sub function.
        /// </summary>
        /// <param name="vcpMasterFunction">The VCP master function.</param>
        /// <param name="vcpSubFunction">The VCP sub function.</param>
        /// <param name="handle">The handle.</param>
        /// <returns></returns>
        public bool SetNonContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction, IntPtr handle)
        {
            _logger.WriteLog(EventLevel.Informational, "MonitorHelper: Inside SetNonContinuousVCPFeatureValue");
            bool isSuccess = true;
            int count = 0;
            int numberBit = 0;
            // isSubCode and subCode are not used by this writer. A sub-code master function is
            // written straight to its command byte.
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            // Only list-type features are translated. For any other feature type numberBit stays
            // 0, so 0 is the value written.
            if (featureType == FeatureType.NonContinuous)
            {
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue:: Values to MonitorHelper:SetNonContinuousVCPFeatureValue::{vcpMasterFunction} and {vcpSubFunction}");
                if (VCPCodeHandler.Instance.GetHexValueOfVCPSubFunction(vcpMasterFunction, vcpSubFunction, out int value))
                {
                    numberBit = value;
                    _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue::GetHexValueOfVCPSubFunction returns true, Apply value = {numberBit}");
                }
                else
                {
                    _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue::GetHexValueOfVCPSubFunction returns false");
                    // Returns before any write when VCPCodeHandler has no raw value for this
                    // master/sub pair, so the monitor is not touched.
                    return false;
                }
            }
            do
            {
                // Waits 50 ms before each write, including the first, so even a one-try success
                // takes at least that long.
                Thread.Sleep(50);
                isSuccess = WinApi.SetVCPFeature(handle, hexValue, numberBit);
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue:: VCP CommandByte = {hexValue}, Result = {isSuccess} and Value = {numberBit}.");
                count++;
            } while (!isSuccess && count <= 1);
            // Finds the serial that owns this handle in the cached list. A null list or an unknown
            // handle gives null, which never equals the registered serial, so no notification is
            // sent.
            if (isSuccess && SerialNumber.Equals(MonitorListDetails?.FirstOrDefault(x => x.MonitorHandle == handle)?.SerialNumber))
            {
                MasterFunctionValueChanged?.Invoke(vcpMasterFunction, (int)vcpSubFunction);
            }
            return isSuccess;
        }
        /// <summary>
        /// Sets the non continuous VCP feature value with error code.
        /// </summary>
        /// <param name="vcpMasterFunction">The VCP master function.</param>
        /// <param name="vcpSubFunction">The VCP sub function.</param>
        /// <param name="handle">The handle.</param>
        /// <returns></returns>
        public VCPErrorCode SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction, IntPtr handle)
        {
            _logger.WriteLog(EventLevel.Informational, "MonitorHelper: Inside SetNonContinuousVCPFeatureValue");
            VCPErrorCode vCPErrorCode = VCPErrorCode.Failure;
            int count = 0;
            int numberBit = 0;
            // This pointer is used only by the read fallback inside the loop.
            IntPtr pvct = IntPtr.Zero;
            bool isSuccess = false;
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            if (featureType == FeatureType.NonContinuous)
            {
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue:: Values to MonitorHelper:SetNonContinuousVCPFeatureValue::{vcpMasterFunction} and {vcpSubFunction}");
                if (VCPCodeHandler.Instance.GetHexValueOfVCPSubFunction(vcpMasterFunction, vcpSubFunction, out int value))
                {
                    numberBit = value;
                    _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue::GetHexValueOfVCPSubFunction returns true, Apply value = {numberBit}");
                }
                else
                {
                    _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue::GetHexValueOfVCPSubFunction returns false");
                    // Failure here means the sub function has no raw value for this master
                    // function. In this case nothing is written to the monitor.
                    return VCPErrorCode.Failure;
                }
            }
            do
            {
                Thread.Sleep(50);
                isSuccess = WinApi.SetVCPFeature(handle, hexValue, numberBit);
                // When the write fails, the feature is read back, and the read's result replaces
                // the write's result in isSuccess.
                if (!isSuccess)
                {
                    isSuccess = WinApi.GetVCPFeatureAndVCPFeatureReply(handle, hexValue, ref pvct, out int result, out int maxValue);
                    // A 0xAAAA reply to the read-back ends the call with OSDOpenError and no
                    // further write.
                    if (result == 0xAAAA)
                    {
                        return VCPErrorCode.OSDOpenError;
                    }
                }
                // Because isSuccess may now come from the read-back, a failed write followed by a
                // successful read is reported as Success and does not retry.
                vCPErrorCode = isSuccess ? VCPErrorCode.Success : VCPErrorCode.ReadingError;
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetNonContinuousVCPFeatureValue:: VCP CommandByte = {hexValue}, Result = {vCPErrorCode} and Value = {numberBit}.");
                count++;
            } while (!isSuccess && count <= 1);
            // Notification follows the same rule as the bool version: the handle must belong to
            // the serial passed to RegisterValueChangeNotification.
            if (isSuccess && SerialNumber.Equals(MonitorListDetails?.FirstOrDefault(x => x.MonitorHandle == handle)?.SerialNumber))
            {
                MasterFunctionValueChanged?.Invoke(vcpMasterFunction, (int)vcpSubFunction);
            }
            return vCPErrorCode;
        }
        /// <summary>
        /// Sets the specified feature master function's the value.
        /// </summary>
        /// <param name="vcpMasterFunction">The VCP master function.</param>
        /// <param name="value">The value.</param>
        /// <param name="handle">The handle.</param>
        /// <returns></returns>
        public bool SetContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, int value, IntPtr handle)
        {
            bool isSuccess = true;
            int count = 0;
            // Only isSubCode, subCode and hexValue are used. The feature type is not checked, so a
            // list-type function is written with the raw int given.
            VCPCodeHandler.Instance.GetHexValueOfVCPMasterFunction(vcpMasterFunction, out bool isSubCode, out FeatureType featureType, out byte hexValue, out byte subCode);
            if (isSubCode)
            {
                // Puts the sub code in the high byte without the 0x8000 flag used for reads.
                // Example: sub code 0x12 with value 0x34 sends 0x1234 (4660).
                value = GetReadBitOfSubCode(subCode, value);
            }
            do
            {
                // Waits 50 ms before each write. Two failed writes end the loop.
                Thread.Sleep(50);
                isSuccess = WinApi.SetVCPFeature(handle, hexValue, value);
                _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:SetContinuousVCPFeatureValue:: VCP CommandByte = {hexValue}, Result = {isSuccess} and Value = {value}.");
                count++;
            } while (!isSuccess && count <= 1);
            // No listener is notified here. The serial-number wrappers do that after a successful
            // write.
            return isSuccess;
        }
        #endregion

        #region Common functions
        /// <summary>
        /// Gets the display information based on its serial number.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns></returns>
        public bool GetMonitorInfo(string serialNumber, out MonitorInfo monitorInfo)
        {
            bool returnValue = false;
            monitorInfo = null;
            // A null or empty serial is rejected before the list is searched, so monitorInfo stays
            // null and the result is false.
            if (!string.IsNullOrEmpty(serialNumber))
            {
                // A null or empty MonitorListDetails also gives false. The list has to be filled
                // before any serial-based call can reach a monitor.
                if (MonitorListDetails?.Count > 0)
                {
                    // Matching uses string.Equals, which is case-sensitive and ordinal. When two
                    // entries share a serial, the one earlier in the list wins.
                    monitorInfo = MonitorListDetails.Where(monitor => monitor.SerialNumber.Equals(serialNumber)).FirstOrDefault();
                    returnValue = monitorInfo != null;
                }
            }
            _logger.WriteLog(EventLevel.Informational, $"MonitorHelper:GetMonitorInfo, DeviceId-{serialNumber} Status-{returnValue}");
            return returnValue;
        }
        /// <summary>
        /// Gets the read bit of sub code.
        /// </summary>
        /// <param name="subCodeByte">The sub code byte.</param>
        /// <returns></returns>
        public int GetReadBitOfSubCode(byte subCodeByte)
        {
            // Example: sub code 0x0A formats as "A00", which parses to 0xA00 (2560). ORing with
            // 32768 gives 35328 (0x8A00). Sub code 0 gives "000", so the result is 32768.
            string hexBit = string.Format("{0:X}{1}", subCodeByte, "00");
            int readBit = int.Parse(hexBit, System.Globalization.NumberStyles.HexNumber);
            // Setting bit 15 (32768 = 0x8000) is what separates this read selector from the value
            // the continuous writer packs.
            return readBit | 32768;
        }
        /// <summary>
        /// Gets the read bit of sub code.
        /// </summary>
        /// <param name="subCodeByte">The sub code byte.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int GetReadBitOfSubCode(byte subCodeByte, int value)
        {
            // The string step is the same as in the read overload. Appending "00" shifts the sub
            // code into the high byte.
            string hexBit = string.Format("{0:X}{1}", subCodeByte, "00");
            // Example: sub code 0x12 with value 0x34 gives 0x1200 | 0x34 = 0x1234. Bits of value
            // at or above 0x100 are ORed into the sub-code byte.
            int readBit = int.Parse(hexBit, NumberStyles.HexNumber) | value;
            return readBit;
        }

        /// <summary>
        /// Get Display Name
        /// </summary>
        /// <param name="serialNumber">serialNumber</param>
        /// <returns></returns>
        public string GetDisplayName(string serialNumber)
        {
            string displayName = string.Empty;
            MonitorInfo monitorInfo = null;
            // An unknown serial returns the empty string without reading the model name.
            if (GetMonitorInfo(serialNumber, out monitorInfo))
            {
                string model = monitorInfo.ModelName;
                _logger.WriteLog(EventLevel.Informational, model ?? "");
                // Trimming and then removing every space turns "AB 27 X" into "AB27X" before the
                // prefix test.
                model = model?.Trim().Replace(" ", string.Empty);
                if (!string.IsNullOrEmpty(model))
                {
                    // When the compact model begins with the literal checked here, only its first
                    // two characters are dropped. Any other model is returned whole.
                    displayName = model.StartsWith("IXVEVO") ? model.Substring(2, model.Length - 2) : model;
                }
            }
            return displayName;
        }

        /// <summary>
        /// Get Base URL from register
        /// </summary>
        public void SetBaseFtpUrlPath()
        {
            // The default is set before the registry read, so a missing value, an unlisted number
            // or an exception all leave this address in place.
            BaseFtpUrl = new UriBuilder("https://ftp.vendor.example:443/pub/firmware.bucket/displays/");
            try
            {
                // Registry.GetValue returns the -1 default when the value is absent, which matches
                // no case. It returns null when the key is absent, and unboxing that null to int
                // throws, which the catch handles. A value that is not a DWORD also throws on the
                // cast.
                switch ((int)Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\IXVEVO\\ExternalDisplayControl", "FWUPDATETYPE", -1))
                {
                    // Value 0 picks the same address as the default. Only 1 and 2 change the
                    // outcome.
                    case 0:
                        _logger.WriteLog(EventLevel.Informational, "Production mode values are using for FTP!");
                        BaseFtpUrl = new UriBuilder("https://ftp.vendor.example:443/pub/firmware.bucket/displays/");
                        break;
                    case 1:
                        _logger.WriteLog(EventLevel.Informational, "Development mode values are using for FTP!");
                        BaseFtpUrl = new UriBuilder("https://ftp.vendor.example/pub/firmware.dev.bucket/displays/");
                        break;
                    case 2:
                        _logger.WriteLog(EventLevel.Informational, "Stage mode values are using for FTP!");
                        BaseFtpUrl = new UriBuilder("https://ftp.vendor.example/pub/firmware.stg.bucket/displays/");
                        break;
                }
            }
            catch (Exception ex)
            {
                // After logging, the base address is still the default set before the try, which
                // is what the next log line reports.
                _logger.LogException(ex);
                _logger.WriteLog(EventLevel.Informational, "PRODUCTION mode values are using for FTP!");
            }
            // This line runs on every path, so the chosen base address is always logged.
            _logger.WriteLog(EventLevel.Informational, $"FTP Base URL initialized as : {BaseFtpUrl}");
        }
        /// <summary>
        /// Validates the file path and ensures its a valid path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public bool ValidateFilePath(String filePath)
        {
            bool isValid = true;
            // Check if pattern have invalid character.
            Regex regex = new Regex(@"^[a-zA-Z]:\\(((?![<>:""/\\|?*]).)+((?<![.])\\)?)*$", RegexOptions.IgnoreCase);
            // The pattern requires a drive letter, a colon and a backslash, then segments free of
            // <>:"/\|?*. A backslash that follows a segment must not come right after a dot.
            // "C:\Data\fw.bin" passes, "C:/Data" and "Data\fw" fail. A null path throws here
            // because this check sits before the try.
            if (!regex.IsMatch(filePath))
            {
                return false;
            }
            try
            {
                // prevent directory traversal attacks.
                var absolutePath = Path.GetFullPath(filePath);
                // GetFullPath has already resolved the path, and the root is taken from that same
                // resolved path before the prefix check.
                var rootPath = Path.GetPathRoot(absolutePath);
                if (!absolutePath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                // GetFullPath collapses real parent segments, so this test catches any name that
                // still contains two dots in a row. "C:\a..b\c" passes the pattern but is rejected
                // here.
                if (absolutePath.Contains(".."))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from path resolution, such as a too-long path, is logged and turns
                // into false rather than reaching the caller.
                _logger.LogException(ex);
                return false;
            }
            return isValid;
        }

        /// <summary>
        /// Registers value change notification.
        /// </summary>
        /// <param name="serialNumber">Serial number.</param>
        /// <param name="callBack">Master function value change delegate.</param>
        public void RegisterValueChangeNotification(string serialNumber, MasterFunctionValueChange callBack)
        {
            // The lock keeps the serial and the callback changing together when two threads
            // register at once.
            lock (ValueChangeCallbackLock)
            {
                SerialNumber = serialNumber;
                // Plain assignment replaces any earlier listener rather than adding to it. Only
                // the most recent registration receives change notifications.
                this.MasterFunctionValueChanged = callBack;
            }
        }
        #endregion
    }
}
