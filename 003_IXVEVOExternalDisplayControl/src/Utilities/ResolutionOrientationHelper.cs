/*
 * Reads and changes Windows display modes for monitors whose device names look like
 * \\.\DISPLAYn\Monitorm, trimming each name to its adapter part before calling
 * EnumDisplaySettings. FillResolutionOrientationData walks every mode of each monitor and fills in
 * its current mode, a frequency-to-resolutions map, its maximum frequency and a 4K flag.
 * GetDisplayPropertyValue and SetDisplayPropertyValue read or change one property of the current
 * mode. The setter first tests a change and applies it with a registry update only if the test did
 * not fail. GetPreferredResolution takes a native size from WMI, an EDID reader or the first
 * detailed timing, then uses GetDisplayPropertyValue to swap it for portrait orientations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Interops;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Structures;

namespace IXVEVO.ExternalDisplayControl.Utilities
{
    internal class ResolutionOrientationHelper
    {
        #region [Private Members]
        /// <summary>
        /// Length of the DevMode name fields that are filled before the setter's enumeration call.
        /// </summary>
        private const int dmDeviceConst = 32;
        /// <summary>
        /// Flag for the first ChangeDisplaySettingsExA call, which only validates the new mode.
        /// </summary>
        private const int cdsTest = 0x00000002;
        /// <summary>
        /// Flag for the second call, which applies the mode and stores it in the registry.
        /// </summary>
        private const int _cdsUpdateRegistry = 0x00000001;
        /// <summary>
        /// Return codes the setter tells apart; any other code falls into its default branch.
        /// </summary>
        private const int _displayChangeFailed = -1;
        private const int _displayChangeSuccessfull = 0;
        private const int _displayChangeRestart = 1;
        /// <summary>
        /// Mode index that asks EnumDisplaySettings for the current settings instead of a listed
        /// mode.
        /// </summary>
        private readonly int _enumCurrentSettings = -1;
        private readonly ILogger _logger;
        #endregion

        #region [Constructor]
        public ResolutionOrientationHelper()
        {
            // The logger comes from the shared factory instance, not from the caller.
            _logger = CreatorFactory.loggerInstance;
        }
        #endregion

        #region [public methods]
        /// <summary>
        /// Gets display device details
        /// </summary>
        /// <param name="monitorInfoSet">monitors list</param>
        internal void FillResolutionOrientationData(ref List<MonitorInfo> monitorInfoSet)
        {
            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Inside ResolutionOrientationHelper : GetCurrentAndMaximumOfScaleAndLayout");
            try
            {
                // The whole loop sits inside one try, so an exception for one monitor stops the
                // remaining monitors from being filled.
                foreach (MonitorInfo monitor in monitorInfoSet)
                {
                    //Change the name schema from \\.\DISPLAY10\Monitor0 to \\.\DISPLAY10.
                    string deviceName = GetDisplayName(monitor.DeviceName);

                    DisplayDevice displayDevice = new DisplayDevice();
                    displayDevice.cb = Marshal.SizeOf(displayDevice);
                    DevMode devMode = new DevMode();
                    // Starts at -1 so the first call returns the current mode; later calls walk
                    // listed modes 0, 1, 2 and so on until the API returns 0.
                    int iModeNum = _enumCurrentSettings;

                    // The lists are recreated for every monitor, so a repeated call does not
                    // append to old data.
                    monitor.SupportedFrequencies = new List<int>();
                    monitor.SupportedResolutions = new Dictionary<int, List<string>> { };

                    List<string> resolutionsList = new List<string>();

                    while (NativeMethods.EnumDisplaySettings(deviceName, iModeNum, ref devMode) != 0)
                    {
                        // Current-mode branch: runs once, then moves on to mode 0.
                        if (iModeNum == _enumCurrentSettings)
                        {
                            monitor.CurrentResolution = $"{devMode.dmPelsWidth}x{devMode.dmPelsHeight}";
                            monitor.CurrentFrequency = devMode.dmDisplayFrequency;
                            monitor.DisplayOrientation = (DisplayOrientation)Enum.ToObject(typeof(DisplayOrientation), devMode.dmDisplayOrientation);
                            iModeNum++;
                        }
                        else
                        {
                            // Keeps modes of at least 800x600 in either orientation at 10 Hz or
                            // more; for example, 1024x768@60 and 600x800@60 pass, while 640x480@60
                            // does not.
                            if (((devMode.dmPelsWidth >= 800 && devMode.dmPelsHeight>=600 && devMode.dmDisplayFrequency>=10) ||
                                (devMode.dmPelsWidth >= 600 && devMode.dmPelsHeight >= 800 && devMode.dmDisplayFrequency >= 10)) )
                            {
                                // Entries take the form 1920x1080|Frequency:60, which the sort and
                                // the grouping below parse back.
                                string strInfo = $"{devMode.dmPelsWidth}x{devMode.dmPelsHeight}|Frequency:{devMode.dmDisplayFrequency}";
                                resolutionsList.Add(strInfo);
                                if (!monitor.SupportedFrequencies.Contains(devMode.dmDisplayFrequency))
                                {
                                    monitor.SupportedFrequencies.Add(devMode.dmDisplayFrequency);
                                }
                            }
                            // Set for any mode of at least 4096x2160 or 5120x1440; for example,
                            // 3840x2160 alone does not set it. This code never resets the flag.
                            if ((devMode.dmPelsHeight >= 2160 && devMode.dmPelsWidth >= 4096)||
                                (devMode.dmPelsHeight >= 1440 && devMode.dmPelsWidth >= 5120))
                            {
                                monitor.Is4KAboveDisplay = true;
                            }
                            iModeNum++;
                        }
                    }

                    // Sorts by width, then height, then frequency, all descending; for example,
                    // 2560x1440@60 comes before 1920x1080@144, and 1920x1080@144 comes before
                    // 1920x1080@60.
                    resolutionsList = resolutionsList.OrderByDescending(rf => int.Parse(rf.Split('|')[0].Split(new string[] { "x" }, StringSplitOptions.None)[0]))
                                    .ThenByDescending(rf => int.Parse(rf.Split('|')[0].Split(new string[] { "x" }, StringSplitOptions.None)[1]))
                                    .ThenByDescending(rf => int.Parse(rf.Split('|')[1].Replace("Frequency:", ""))).ToList();
                    monitor.SupportedFrequencies = monitor.SupportedFrequencies.OrderByDescending(f => f).ToList();

                    // The frequencies are distinct, so each Add below uses a new key; iteration
                    // runs from the highest frequency down.
                    foreach (int frequency in monitor.SupportedFrequencies)
                    {
                        List<string> details = new List<string>();
                        foreach (string str in resolutionsList)
                        {
                            // Matches entries by the frequency text at their end and keeps each
                            // WxH once, largest first, following the sorted list.
                            if (str.EndsWith($":{frequency}"))
                            {
                                string[] values = str.Split('|');
                                if (!details.Contains(values[0]))
                                {
                                    details.Add(values[0]);
                                }
                            }
                        }
                        monitor.SupportedResolutions.Add(frequency, details);
                    }
                    // An empty list, for example when no mode passed the filter, gives 0, so later
                    // monitors are still processed.
                    monitor.MaximumFrequency = monitor.SupportedFrequencies.DefaultIfEmpty().Max();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Gets display  property value.
        /// </summary>
        /// <param name="deviceName">Display name</param>
        /// <param name="property">Display property</param>
        /// <returns>Property Value.</returns>
        internal string GetDisplayPropertyValue(string deviceName, DisplayProperties property)
        {
            // Returned unchanged when the current mode cannot be read, the property has no case,
            // or an exception occurs.
            string displayResult = string.Empty;
            try
            {
                DevMode devMode = new DevMode();
                //Change the name schema from \\.\DISPLAY10\Monitor0 to \\.\DISPLAY10.
                deviceName = GetDisplayName(deviceName);

                if (NativeMethods.EnumDisplaySettings(deviceName, _enumCurrentSettings, ref devMode) != 0)
                {
                    switch (property)
                    {
                        case DisplayProperties.Orientation:
                            // Returns the enum name, which GetPreferredResolution parses back with
                            // Enum.TryParse; an undefined value yields its number as text.
                            displayResult = ((DisplayOrientation)Enum.ToObject(typeof(DisplayOrientation), devMode.dmDisplayOrientation)).ToString();
                            break;

                        case DisplayProperties.Resolution:
                            displayResult = $"{devMode.dmPelsWidth}x{devMode.dmPelsHeight}";
                            break;

                        case DisplayProperties.Frequency:
                            displayResult = devMode.dmDisplayFrequency.ToString();
                            break;
                    }
                }
                return displayResult;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                return displayResult;
            }
        }

        /// <summary>
        /// Sets display  property value.
        /// </summary>
        /// <param name="deviceName">Display friendy name</param>
        /// <param name="property">Display property</param>
        /// <param name="propertyValues">Property values</param>
        /// <returns>result.</returns>
        internal bool SetDisplayPropertyValue(string deviceName, DisplayProperties property, params int[] propertyValues)
        {
            bool result = false;
            DevMode devMode;
            try
            {
                //Change the name scheme from \\.\DISPLAY10\Monitor0 to \\.\DISPLAY10.
                deviceName = GetDisplayName(deviceName);

                // Initialize DevMode
                devMode = new DevMode();
                // Create a new array of chars to pass over as a string.
                devMode.dmDeviceName = new string(new char[dmDeviceConst]);
                devMode.dmFormName = new string(new char[dmDeviceConst]);
                // dmSize must hold the structure size before the enumeration call fills in the
                // rest.
                devMode.dmSize = (short)Marshal.SizeOf(devMode);

                if (NativeMethods.EnumDisplaySettings(deviceName, _enumCurrentSettings, ref devMode) != 0)
                {
                    int retResultCode;
                    switch (property)
                    {
                        case DisplayProperties.Orientation:
                            // Parity test: an odd sum means one orientation is 90/270 and the
                            // other 0/180. For example, current 0 with requested 1 gives 1, so
                            // 1920x1080 becomes 1080x1920; current 1 with requested 3 gives 0, so
                            // nothing is swapped.
                            if ((devMode.dmDisplayOrientation + propertyValues[0]) % 2 == 1)
                            {
                                //If the current mode and requested mode differ by 90/270 degree, we have to update all the struct for width/height
                                int temp = devMode.dmPelsHeight;
                                devMode.dmPelsHeight = devMode.dmPelsWidth;
                                devMode.dmPelsWidth = temp;

                                //We have to enable the DisplayOrientation flag along with width/height flags even when the width/height doesnot 
                                //change coz, Windows won't let us turn the screen 180 degree(rotating twice) without updating the flags
                                devMode.dmFields = DM.DisplayOrientation | DM.PelsWidth | DM.PelsHeight;
                            }
                            else
                            {
                                // Only the orientation field is flagged, so the change call
                                // ignores width and height in devMode.
                                devMode.dmFields = DM.DisplayOrientation;
                            }

                            //set the orientation value 
                            devMode.dmDisplayOrientation = propertyValues[0];
                            break;

                        case DisplayProperties.Resolution:
                            // Expects propertyValues as width, height, frequency; fewer values
                            // throw IndexOutOfRangeException, which the catch below turns into a
                            // false result.
                            devMode.dmPelsWidth = propertyValues[0];
                            devMode.dmPelsHeight = propertyValues[1];
                            devMode.dmDisplayFrequency = propertyValues[2];
                            devMode.dmFields = DM.PelsWidth | DM.PelsHeight | DM.DisplayFrequency;
                            break;

                        case DisplayProperties.Frequency:
                            devMode.dmDisplayFrequency = propertyValues[0];
                            devMode.dmFields = DM.DisplayFrequency;
                            break;
                    }
                    // Dry run that only validates the mode; a negative result skips the real change
                    // and falls through to the default log below.
                    retResultCode = WinApi.ChangeDisplaySettingsExA(deviceName, ref devMode, 0, cdsTest, IntPtr.Zero);
                    if (retResultCode < _displayChangeSuccessfull)
                    {
                        _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Error, $"Unable to change {property} your request");
                    }
                    else
                    {
                        // Applies the mode; its return code replaces the test code for the result
                        // switch.
                        retResultCode = WinApi.ChangeDisplaySettingsExA(deviceName, ref devMode, 0, _cdsUpdateRegistry, IntPtr.Zero);                                
                    }
                    switch (retResultCode)
                    {
                        // Only a 0 result returns true; the restart code is logged and returns
                        // false.
                        case _displayChangeSuccessfull:
                            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, $"{property} change Success.");
                            result = true;
                            break;

                        case _displayChangeRestart:
                            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Error, $"You Need To Reboot For The Change To Happen.\n If You Feel Any Problem After Rebooting Your Machine\nThen Try To Change {property} In Safe Mode.");
                            break;

                        default:
                            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Error, $"{property} Description: {retResultCode} Failed To Change The {property}.");
                            break;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The serial number selects the MonitorInfo; without one that has a detailed timing list,
        /// the method returns an empty string.
        /// </summary>
        internal string GetPreferredResolution(string serialNumber)
        {
            string preferredResolution = string.Empty;
            try
            {
                MonitorInfo monitorInfo;
                MonitorHelper.Instance.GetMonitorInfo(serialNumber, out monitorInfo);
                int hAddr = 0;
                int vAddr = 0;
                if (null != monitorInfo?.DetailedTimeList)
                {
                    if(monitorInfo.Isduplicatemode)
                    {
                        // Duplicate mode takes the current resolution of the video controllers
                        // from WMI; with several controllers the last one read wins, and
                        // unparsable values leave 0.
                        using (ManagementObjectSearcher videoControllerInfoList = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController"))
                        using (ManagementObjectCollection videoControllers = videoControllerInfoList.Get())
                        {
                            foreach (var videoController in videoControllers)
                            {
                                if (videoController["CurrentHorizontalResolution"] == null || videoController["CurrentVerticalResolution"] == null)
                                {
                                    continue;
                                }
                                int.TryParse(videoController["CurrentHorizontalResolution"].ToString(), out hAddr);
                                int.TryParse(videoController["CurrentVerticalResolution"].ToString(), out vAddr);
                            }
                        }
                    }
                    else if(monitorInfo.Is4KAboveDisplay)
                    {
                        // The reader's text is split on an uppercase X; for example, 3840X2160
                        // gives 3840 and 2160.
                        preferredResolution = CreatorFactory.EdidReaderInstance.ReadPrefResolution4kMnitors(monitorInfo.UID);    
                        if(preferredResolution!= string.Empty)
                        {
                            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, $"Preferred resolution from EDID DID block: {preferredResolution} ");
                            string[] arrResolution = preferredResolution?.Split('X');
                            int.TryParse(arrResolution[0], out hAddr);
                            int.TryParse(arrResolution[1], out vAddr);
                        }
                        else
                        {
                            _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, $"GetPreferredResolution : Read Pref Resolution 4kMnitors failed");
                            // An empty reply ends the method early with an empty result.
                            return string.Empty;
                        }
                    }
                    else
                    {
                        //Read the preferred resolution from EDID data
                        hAddr = monitorInfo.DetailedTimeList.FirstOrDefault().Haddr;
                        // Both sizes come from the first entry of the detailed timing list.
                        vAddr = monitorInfo.DetailedTimeList.FirstOrDefault().Vaddr;
                        _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, $"Preferred resolution from EDID Base block: {preferredResolution} ");
                    }

                    //Get the Orientation
                    string orientation = GetDisplayPropertyValue(monitorInfo.DeviceName, DisplayProperties.Orientation);

                    // If the orientation cannot be read or parsed, preferredResolution keeps its
                    // earlier value: empty, or the reader's text in the 4K branch.
                    if (orientation != string.Empty)
                    {
                        if(Enum.TryParse(orientation,out DisplayOrientation rotationMode))
                            switch (rotationMode)
                            {
                                case DisplayOrientation.Landscape:
                                case DisplayOrientation.LandscapeFlipped:
                                    // Landscape orientations keep width x height, for example
                                    // 3840x2160; portrait ones in the default branch give
                                    // 2160x3840.
                                    preferredResolution = string.Format("{0}x{1}", hAddr, vAddr);
                                    break;

                                default:
                                    //interchange the value
                                    preferredResolution = string.Format("{0}x{1}", vAddr, hAddr);
                                    break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            return preferredResolution;
        }

        #endregion

        #region[Private Methods]        

        private static string GetDisplayName(string deviceName)
        {
            // For example, \\.\DISPLAY1\Monitor0 gives \\.\DISPLAY1; a name without \Monitor gives
            // null, which callers pass straight on to EnumDisplaySettings.
            int index = deviceName.IndexOf("\\Monitor", StringComparison.Ordinal);
            if (index != -1)
                return deviceName.Substring(0, index);
            return null;
        }
        #endregion
    }
}
