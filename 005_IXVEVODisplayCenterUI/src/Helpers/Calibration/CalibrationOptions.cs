using System.Collections.Generic;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    /// <summary>
    /// Goya calibration options
    /// </summary>
    static class CalibrationOptions
    {
        ///<returns>Returns the dark or light theme selection</returns>
        public static bool IsLightTheme { get; set; }

        ///<returns>Returns the calibration options</returns>
        public static uint CalibrationMode { get; set; }

        ///<returns>Returns the dark or light hdr selection</returns>
        public static bool IsHDR { get; internal set; }

        ///<returns>Returns the value - monitor rectangular</returns>
        public static Rect MonitorRect { get; set; }

        ///<returns>Returns the serial number</returns>
        public static string? serialNumber { get; set; }

        ///<returns>Returns the color preset list</returns>
        public static List<string>? ColorPresetList { get; set; }

        ///<returns>Returns the value of instrumentless calibration</returns>
        public static bool InstrumentLessCalibration { get; set; }

        ///<returns>Returns the string value of simulation base path</returns>
        public static string SimulationBasePath { get; set; }

        ///<returns>Returns the scaler type</returns>
        public static IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes Scalar { get; internal set; }

        ///<returns>Returns the color preset color list</returns>
        public static List<string>? CalibrationColorPresetList { get; set; }

        ///<returns>Returns the preset number</returns>
        public static byte PresetNum { get; internal set; }

        ///<returns>Returns the count of total number of factory presets</returns>
        public static int FactoryPresetCount { get; set; }

        ///<returns>Returns the UserFriendlyName</returns>
        public static string UserFriendlyName { get; set; }        
    }
}
