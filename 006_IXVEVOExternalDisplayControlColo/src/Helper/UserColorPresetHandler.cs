/*
 * Keeps, in static fields shared by all callers, the color preset names read from the connected
 * monitor and the state used to pick the display handler that talks to it. SetModelName must run
 * first, because GetUserCalibPresetNames and InitializeDisplayHandler test the friendly name
 * before trying the hub helpers in a fixed order. The chosen handler is stored in
 * CalibrationOptions.displayHandler, where OpenDeviceAndGetPreset opens it with the saved serial
 * number. The preset lists themselves live in ColorPrimaries.monitorPresetNames and
 * monitorPresetNamesUpdated; this class copies them into its own fields, and the getters prefer
 * the updated list when it is present.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.ColorPrimary;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interfaces;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    /// <summary>
    /// Class Name - UserColorPresetHandler
    /// Class Description - Handler is used to gets the Names of User Created Colors(Color Preset on the monitor)
    /// </summary>
    public static class UserColorPresetHandler
    {
        /// <summary>
        /// Cached copy of ColorPrimaries.monitorPresetNames or of the updated list. It is null
        /// until a read succeeds and is reset to null at the start of GetUserCalibPresetNames.
        /// </summary>
        static string[] userCalibPresetNames = null;
        /// <summary>
        /// Saved by GetUserCalibPresetNames and passed to the handler's Open by
        /// OpenDeviceAndGetPreset.
        /// </summary>
        static string serialNumber;
        /// <summary>
        /// Must be set through SetModelName before GetUserCalibPresetNames or
        /// InitializeDisplayHandler, because both call methods on it directly.
        /// </summary>
        static string userFriendlyName;
        /// <summary>
        /// After GetPresetNamesAfterCalib this refers to the same list object as
        /// ColorPrimaries.monitorPresetNamesUpdated, or is null if the refresh threw.
        /// </summary>
        static List<string> userCalibPresetNamesUpdated;

        /// <summary>
        /// To get initial list of color preset names
        /// </summary>
        /// <returns></returns>
        public static string[] GetPresetNames()
        {
            // A non-null updated list wins: it is copied into an array and also cached. Otherwise
            // the cached array is returned, and that may be null.
            if (ColorPrimaries.monitorPresetNamesUpdated != null)
            {
                userCalibPresetNames = ColorPrimaries.monitorPresetNamesUpdated.ToArray();
                return userCalibPresetNames;
            }
            else
            {
                return userCalibPresetNames;
            }
        }

        /// <summary>
        /// To get the total number(updated count after calibration) of color presets present in the monitor
        /// </summary>
        /// <returns></returns>
        public static int GetPresetMaxCount()
        {
            // Reads Count with no null check, so GetUserCalibPresetNames must have run first; it
            // sets the list to an empty list. With that list empty, the result falls back to the
            // cached array's length and then to 0.
            if (ColorPrimaries.monitorPresetNamesUpdated.Count > 0)
            {
                return ColorPrimaries.monitorPresetNamesUpdated.Count;
            }
            else if (userCalibPresetNames != null)
            {
                return userCalibPresetNames.Length;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// To set the friendly name of monitor. 
        /// </summary>
        /// <param name="modelName"></param>
        public static void SetModelName(string modelName)
        {
            userFriendlyName = modelName;
        }

        /// <summary>
        /// Method to get the monitor friendly name.
        /// </summary>
        /// <returns></returns>
        public static string GetModelName()
        {
            return userFriendlyName;
        }

        /// <summary>
        /// To get updated list of color presets after doing color calibration in colorimeter.
        /// </summary>
        /// <returns></returns>
        public static bool GetPresetNamesAfterCalib()
        {
            CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "Inside GetPresetNamesAfterCalib");
            // Cleared first so it stays null if the refresh below throws.
            userCalibPresetNamesUpdated = null;
            try
            {
                // Refreshes the ColorPrimaries lists from the monitor. Only
                // InvalidOperationException and CalibrationException are caught here; any other
                // exception propagates to the caller.
                ColorPrimaries.GetMonitorUpdatedPresetCountAndNames();
                userCalibPresetNamesUpdated = ColorPrimaries.monitorPresetNamesUpdated;
            }
            catch (InvalidOperationException ioe)
            {
                CalibrationLogger.Instance.Logger.LogException(ioe);
            }
            catch (CalibrationException calibE)
            {
                CalibrationLogger.Instance.Logger.LogException(calibE);
            }
            // Runs even after a caught failure, so the cache always follows monitorPresetNames,
            // and the method returns true either way.
            userCalibPresetNames = ColorPrimaries.monitorPresetNames;
            CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "leaving GetPresetNamesAfterCalib");
            return true;
        }

        /// <summary>
        /// Method to Update User Color Preset Handler based on Monitor 
        /// </summary>
        /// <param name="serialNum"></param>
        /// <param name="monitorScalarType"></param>
        /// <param name="serialNumberMatch"></param>
        /// <returns></returns>
        public static bool GetUserCalibPresetNames(string serialNum, MonitorScalarTypes monitorScalarType, out bool serialNumberMatch)
        {
            // Only the catch blocks and the no-handler branch clear this; the first two branches
            // return the result of OpenDeviceAndGetPreset directly.
            bool initialized = true;
            serialNumberMatch = false;
            CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "############# Get User Calibrated Color Preset Names From monitor ##############");
            userCalibPresetNames = null;
            // A fresh empty list, so UpdatePresetListandModify appends to an empty list and
            // GetPresetMaxCount sees 0 when nothing is read.
            ColorPrimaries.monitorPresetNamesUpdated = new List<string>();
            serialNumber = serialNum;
            try
            {
                // Matches case-insensitively, and the character class accepts either digit at that
                // position, so one pattern covers both model names.
                Regex rx = new Regex(string.Format(CultureInfo.CurrentCulture, @"hp\sz2[57]xs\sg3"), RegexOptions.IgnoreCase);
                GLCommandHelperInstance.MonitorScalarType = monitorScalarType;
                if (rx.IsMatch(userFriendlyName))
                {
                    if (!serialNumberMatch)
                    {
                        // As a Quick solution deferring serial number comparison for Z25/Z27 G3 Monitor
                        serialNumberMatch = true;
                    }


                    // This handler is disposed when the using block exits, after
                    // OpenDeviceAndGetPreset has returned.
                    using (ICalibrationHandler displayHandler = new CalibMonitor())
                    {
                        CalibrationOptions.displayHandler = displayHandler;
                        return OpenDeviceAndGetPreset(monitorScalarType);

                    }
                }
                else if (GLCommandHelperInstance.GLCommandHelper.Initialize(serialNum, out bool glSerialNumberMatch))
                {
                    // A successful Initialize on its own sets serialNumberMatch;
                    // glSerialNumberMatch is not read.
                    serialNumberMatch = true;
                    CalibrationOptions.displayHandler = new GLHubHandler(monitorScalarType);
                    return OpenDeviceAndGetPreset(monitorScalarType);
                }
                else if ((RealtekCommandsHelper.InitializeRealtekHub(serialNumber, out bool realtekSerialNumberMatch)) && realtekSerialNumberMatch)
                {
                    // This branch needs both a successful initialization and a serial match.
                    // Afterwards the method returns initialized, which stays true whatever
                    // OpenDeviceAndGetPreset returns.
                    serialNumberMatch = true;
                    using (ICalibrationHandler displayHandler = new RealtekHubHandler())
                    {
                        CalibrationOptions.displayHandler = displayHandler;
                        OpenDeviceAndGetPreset(monitorScalarType);
                    }
                }
                else
                {
                    // No valid display handler found
                    initialized = false;
                }

            }
            catch (InvalidOperationException ioe)
            {
                // Exceptions from any branch, such as handler construction or Open, make the
                // method return false with serialNumberMatch as it stood.
                initialized = false;
                CalibrationLogger.Instance.Logger.LogException("Invalid Operation Exception occured from " + MethodBase.GetCurrentMethod().Name, ioe);
            }
            catch (Exception ex)
            {
                initialized = false;
                CalibrationLogger.Instance.Logger.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, ex);
            }
            return initialized;
        }

        /// <summary>
        /// Method to Open the Device and Get active Color Preset
        /// </summary>
        /// <param name="scalar"></param>
        /// <returns></returns>
        private static bool OpenDeviceAndGetPreset(MonitorScalarTypes scalar)
        {
            // Open and GetCurrentSettings both run even when Open fails, and each logs its own
            // failure. The preset list is updated only when both succeed.
            bool initialized = true;
            if (CalibrationOptions.displayHandler.Open(serialNumber) != Common.Status.Success)
            {
                CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Error, "Open failed: leaving OpenDeviceAndGetPreset");
                initialized = false;
            }

            if (!ColorPrimaries.GetCurrentSettings(CalibrationLogger.Instance.Logger, scalar))
            {
                CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Error, "GetCurrentSettings failed: leaving OpenDeviceAndGetPreset");
                initialized = false;
            }

            if (initialized)
            {
                UpdatePresetListandModify();
            }
            return initialized;
        }

        /// <summary>
        /// Method to Update the Color Presest and Modify the Names
        /// </summary>
        private static void UpdatePresetListandModify()
        {
            try
            {
                // Appends every name from monitorPresetNames to monitorPresetNamesUpdated, logging
                // each one. It does not clear the list first, so a second call without the reset
                // in GetUserCalibPresetNames would add the names again.
                userCalibPresetNames = ColorPrimaries.monitorPresetNames;
                if (userCalibPresetNames != null)
                {
                    CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "UpdatePresetListandModify : calibrated colors from  monitor");
                    foreach (var presetName in userCalibPresetNames)
                    {
                        CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, presetName);
                        ColorPrimaries.monitorPresetNamesUpdated.Add(presetName);
                    }

                }
            }
            catch (Exception ex)
            {
                CalibrationLogger.Instance.Logger.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Method to Initialize the displayHandler
        /// </summary>
        /// <param name="serialNum"></param>
        /// <param name="monitorScalarType"></param>
        public static Common.Status InitializeDisplayHandler(string serialNum, MonitorScalarTypes monitorScalarType, bool IsHDR = false)
        {
            // Selects a handler in this order: two exact friendly names, the HDR helper when IsHDR
            // is set, the GL helper, then InitializeRealtekHub with a serial match. The chosen
            // handler is then opened with the serial number, and Open's status is returned.
            var initialized = Common.Status.Success;
            bool serialNumberMatched = false;
            try
            {
                // The scalar type is set on both GLCommandHelperInstance and CalibrationOptions
                // before any handler is created.
                GLCommandHelperInstance.MonitorScalarType = monitorScalarType;
                GLCommandHelperInstance.ResetHandler();
                CalibrationOptions.ScalerType = monitorScalarType;
                // An exact, case-sensitive comparison, unlike the regex in
                // GetUserCalibPresetNames, so the name must match character for character.
                if (userFriendlyName.Equals("IXVEVO Z25xs G3") || userFriendlyName.Equals("IXVEVO Z27xs G3"))
                {
                    CalibrationOptions.displayHandler = new CalibMonitor();
                    CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "InitializeDisplayHandler:: Initialized Z25/Z27");
                }
                else if (IsHDR && GLCommandHelperInstance.SetHdrCommandHelper(serialNum, out serialNumberMatched))
                {
                    // Chosen only when the caller passes IsHDR and SetHdrCommandHelper succeeds;
                    // otherwise selection moves on to the GL helper.
                    CalibrationOptions.displayHandler = new Monitor.HDRGLHubHandler();
                    CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "InitializeDisplayHandler:: Initialized HDR GL Hub handler");
                }
                else if (GLCommandHelperInstance.GLCommandHelper.Initialize(serialNum, out serialNumberMatched))
                {
                    CalibrationOptions.displayHandler = new Monitor.GLHubHandler(monitorScalarType);
                    CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "InitializeDisplayHandler:: Initialized GL Hub handler");
                }
                else if (RealtekCommandsHelper.InitializeRealtekHub(serialNum, out serialNumberMatched))
                {
                    // Even when initialization succeeds, a handler is installed here only if the
                    // serial number matched.
                    if (serialNumberMatched)
                    {
                        CalibrationOptions.displayHandler = new Monitor.RealtekHubHandler();
                        CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "InitializeDisplayHandler:: Initialized Realtek Hub handler");
                    }
                }
                else
                {
                    // Reached only when every helper attempt has failed. The flag then holds the
                    // out value from the last one, InitializeRealtekHub, which decides between a
                    // mismatch and a general failure.
                    if (!serialNumberMatched)
                    {
                        CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Error, "InitializeDisplayHandler::Serial Number Mismatched");
                        initialized = Common.Status.ErrorSerialNoMismatch;
                    }
                    else
                    {
                        CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Error, "InitializeDisplayHandler::Not Initialized");
                        initialized = Common.Status.Failure;
                    }
                    return initialized;
                }

                // Open's status becomes the return value; anything other than Success is logged.
                initialized = CalibrationOptions.displayHandler.Open(serialNum);
                if (initialized != Common.Status.Success)
                {
                    CalibrationLogger.Instance.Logger.WriteLog(EventLevel.Informational, "InitializeDisplayHandler:: Open failed: leaving GetUserCalibPresetNames");
                }
            }
            
            catch (InvalidOperationException ioe)
            {
                CalibrationLogger.Instance.Logger.LogException(ioe);
            }
            catch (Exception ex)
            {
                CalibrationLogger.Instance.Logger.LogException(ex);
            }
            return initialized;
        }
    }
}
