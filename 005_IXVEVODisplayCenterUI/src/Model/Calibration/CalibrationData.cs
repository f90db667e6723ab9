/*
 * Keeps one app-wide set of calibration choices in static properties, so every screen of the
 * calibration workflow reads and writes the same values without passing an object around. Target
 * and type choices are held as strings, and gamut primaries and white point as pairs of X and Y
 * doubles. PresetName, BrightnessValue and CalibrationType can be set only from inside this
 * assembly. Because the state is static it persists between runs until ResetCalibrationValues
 * clears it.
 */
namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// New collection class to store calibration Values
    /// </summary>
    internal static class CalibrationData
    {
        /// <summary>
        /// Brightness Target
        /// </summary>
        public static string BrightnessType { get; set; }

        /// <summary>
        /// Brightness Target Value
        /// </summary>
        public static string BrightnessValue { get; internal set; }

        /// <summary>
        /// Profile Name
        /// </summary>
        public static string PresetName { get; internal set; }

        /// <summary>
        /// Gamut Target
        /// </summary>
        public static string GamutType { get; set; }

        /// <summary>
        /// White Point Target
        /// </summary>
        public static string WhitePointType { get; set; }

        /// <summary>
        /// Gamma Target
        /// </summary>
        public static string GammaType { get; set; }

        /// <summary>
        /// Gamma Value
        /// </summary>
        public static string GammaValue { get; set; }

        /// <summary>
        /// WorkType
        /// </summary>
        public static string WorkType { get; set; }

        /// <summary>
        /// Gamut Red X Value
        /// </summary>
        public static double GamutRedXValue { get; set; }

        /// <summary>
        /// Gamut Red Y Value
        /// </summary>
        public static double GamutRedYValue { get; set; }

        /// <summary>
        /// Gamut Green X Value
        /// </summary>
        public static double GamutGreenXValue { get; set; }

        /// <summary>
        /// Gamut Green Y Value
        /// </summary>
        public static double GamutGreenYValue { get; set; }

        /// <summary>
        /// Gamut Blue X Value
        /// </summary>
        public static double GamutBlueXValue { get; set; }

        /// <summary>
        /// Gamut Blue Y Value
        /// </summary>
        public static double GamutBlueYValue { get; set; }

        /// <summary>
        /// White Point X Value
        /// </summary>
        public static double WhitePointXValue { get; set; }

        /// <summary>
        /// White Point Y Value
        /// </summary>
        public static double WhitePointYValue { get; set; }

        /// <summary>
        /// Calibration Type
        /// </summary>
        public static string CalibrationType { get; internal set; }

        /// <summary>
        /// ColorPreset Value
        /// </summary>
        public static string ColorPresetValue { get; set; }

        /// <summary>
        /// Lighting Brightness Target
        /// </summary>
        public static string LightBrightType { get; set; }

        /// <summary>
        /// Lighting Brightness Value
        /// </summary>
        public static string LightBrightValue { get; set; }

        /// <summary>
        /// Work Type Value
        /// </summary>
        public static string WorkTypeValue { get; set; }

        /// <summary>
        /// CopiedPresetName
        /// </summary>
        public static string ModPresetName { get; set; }

        /// <summary>
        /// Method to reset the Calibration Values
        /// </summary>
        internal static void ResetCalibrationValues()
        {
            // Chained assignment: all twelve string settings end as string.Empty rather than null.
            // ModPresetName is not in this list, so it survives the reset and can be restored
            // below.
            GamutType =
            WhitePointType =
            GammaType =
            BrightnessType =
            WorkType =
            LightBrightType =
            ColorPresetValue =
            BrightnessValue =
            GammaValue =
            LightBrightValue =
            WorkTypeValue = 
            CalibrationType = string.Empty;

            // The eight gamut and white point coordinates return to 0.
            WhitePointXValue =
            WhitePointYValue =
            GamutRedXValue =
            GamutRedYValue =
            GamutGreenXValue =
            GamutGreenYValue =
            GamutBlueXValue =
            GamutBlueYValue = 0;

            // PresetName is handled last. When the calibration mode held by CalibrationOptions
            // equals 2, PresetName is restored from ModPresetName; any other mode, including 0,
            // clears it.
            if (2u == Helpers.Calibration.CalibrationOptions.CalibrationMode)
            {
                PresetName = ModPresetName;
            }
            else
            {
                PresetName = string.Empty;
            }
        }
    }
}
