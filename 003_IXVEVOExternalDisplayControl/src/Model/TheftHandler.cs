/*
 * Reads and writes a monitor's anti-theft settings through the shared MonitorHelper instance,
 * picking the monitor by serial number and the setting by a VCP master function code. Deterrence
 * and mode travel as VCPSubFunction values through the non-continuous get and set calls, while the
 * low PIN, high PIN and timeout travel as integers through the continuous calls. Each method logs
 * its entry and then blocks the calling thread, for 500 ms before reading deterrence or mode and
 * 200 ms around the other exchanges. The helper's bool comes back as the result.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Utilities;
using System.Diagnostics.Tracing;
using System.Threading;

namespace IXVEVO.ExternalDisplayControl.Model
{
    public class TheftHandler : ITheftHandler
    {
        private ILogger _logger;
        /// <summary>
        /// private protected limits this accessor to derived classes in the same assembly.
        /// </summary>
        private protected ILogger Logger { get { return _logger; } }

        /// <summary>
        /// Constructor of Theft Handler
        /// </summary>
        /// <param name="logger"></param>
        public TheftHandler(ILogger logger)
        {
            // The logger is stored as given; every method writes to it first, so a null logger
            // makes each of them throw.
            _logger = logger;
        }

        /// <summary>
        /// Get theft deterrence of active monitor
        /// </summary>
        /// <returns>
        /// True if get theft deterrence succeeded
        /// Otherwise false
        /// </returns>
        public bool GetTheftDeterrence(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside GetTheftDeterrence");
            // Delay before get anti theft value
            Thread.Sleep(500);
            // vcpSubFunction is whatever the helper's out parameter holds, whichever result it
            // returns.
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.TheftDeterrence, out vcpSubFunction);
        }

        public bool SetTheftDeterrence(string serialNumber, VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside SetTheftDeterrence");
            // Delay before set anti theft value
            Thread.Sleep(200);
            // The helper's set calls take the feature before the serial number, the reverse of its
            // get calls.
            return MonitorHelper.Instance.SetNonContinuousVCPFeatureValue(VCPMasterFunction.TheftDeterrence, serialNumber, vcpSubFunction);
        }

        /// <summary>
        /// Get theft mode of active monitor
        /// </summary>
        /// <returns></returns>
        public bool GetTheftMode(string serialNumber, out VCPSubFunction vcpSubFunction)
        {
            _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside GetTheftMode");
            // Delay before get anti theft mode
            Thread.Sleep(500);
            return MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.TheftMode, out vcpSubFunction);
        }

        /// <summary>
        /// Set theft low pin and high pin
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="lowPin"></param>
        /// <param name="highPin"></param>
        /// <returns></returns>
        public bool SetTheftLowPinAndHighPin(string serialNumber, int lowPin, int highPin)
        {
            _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside SetTheftLowPinAndHighPin");
            // The low PIN goes first, and the high PIN is written only if that write succeeded.
            bool setTheftLowPinValueResult = MonitorHelper.Instance.SetContinuousVCPFeatureValue(VCPMasterFunction.TheftLowPin, serialNumber, lowPin);
            // Delay 200ms
            Thread.Sleep(200);

            if (setTheftLowPinValueResult)
            {
                _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside SetTheftLowPinAndHighPin : Set low pin succeeded");
                // Set low pin value succeeded
                // Try to set high pin value
                setTheftLowPinValueResult = MonitorHelper.Instance.SetContinuousVCPFeatureValue(VCPMasterFunction.TheftHighPin, serialNumber, highPin);
                // Delay 200ms
                Thread.Sleep(200);
            }

            // False means either the low write failed and the high PIN was left alone, or the low
            // PIN changed but the high write failed.
            return setTheftLowPinValueResult;
        }

        /// <summary>
        /// Get theft time out of active monitor
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns>
        /// True if get theft timeout succeeded
        /// Otherwise false
        /// </returns>
        public bool GetTheftTimeOut(string serialNumber, out int value)
        {
            _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside GetTheftTimeOut");
            // Delay before get anti theft timeout
            Thread.Sleep(200);
            // value is filled by the helper's out parameter, whichever result it returns.
            return MonitorHelper.Instance.GetContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.TheftTimeOut, out value);
        }

        /// <summary>
        /// Set theft timeout
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetTheftTimeOut(string serialNumber, int value)
        {
            _logger.WriteLog(EventLevel.Informational, "TheftHadnler : Inside SetTheftTimeOut");
            // Delay before set anti theft timeout
            Thread.Sleep(200);
            // No range check is made here; the integer goes straight to the helper.
            return MonitorHelper.Instance.SetContinuousVCPFeatureValue(VCPMasterFunction.TheftTimeOut, serialNumber, value);
        }
    }
}
