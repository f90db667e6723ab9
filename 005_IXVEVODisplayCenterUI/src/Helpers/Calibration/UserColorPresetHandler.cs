/*
 * Holds static state for user-calibrated colour presets. GetUserCalibPresetNames clears the cached
 * name array, records the serial number and builds a case-insensitive regex inside a try block. It
 * returns false only if that step throws, after logging the exception, and returns true otherwise.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Common.Enums;
using Microsoft.Extensions.DependencyInjection;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    public static class UserColorPresetHandler
    {
        /// <summary>
        /// These static fields are shared by every caller, and each call to GetUserCalibPresetNames
        /// resets userCalibPresetNames to null.
        /// </summary>
        private static string[] userCalibPresetNames = null;
        private static ILogger _logger;
        private static string modelName = string.Empty;
        private static string serialNumber;

        /// <summary>
        /// To get the User Calib Preset Names from Monitor
        /// </summary>
        public static bool GetUserCalibPresetNames(string serialNum, CalibrationEnums.MonitorScalarTypes scalar)
        {
            // The logger is fetched from App.ServiceProvider on every call rather than once, and
            // the fetch happens before the try block.
            _logger = App.ServiceProvider.GetService<ILogger>();
            bool status = true;
            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "############# Get User Calibrated Color Preset Names From monitor ##############");

            userCalibPresetNames = null;
            serialNumber = serialNum;

            try
            {
                // Building the Regex parses this pattern, and a parse error raises
                // ArgumentException. That exception lands in the general catch and sets the result
                // to false.
                string pattern = string.Format(CultureInfo.CurrentCulture, "hp\\sz2[57]xs\\sg3");
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            }
            catch (InvalidOperationException exception)
            {
                // Both catch blocks set the same false result and differ only in the text they
                // log.
                status = false;
                _logger.LogException("Invalid Operation Exception occured from " + MethodBase.GetCurrentMethod().Name, exception);
            }
            catch (Exception exception)
            {
                status = false;
                _logger.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, exception);
            }
            return status;
        }
    }
}
