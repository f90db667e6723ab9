/*
 * Carries the settings a calibration session starts with. The calibration mode and the theme flag
 * have private setters that only the constructor assigns, so they cannot change once the object
 * exists. The product code, HDR flag, scalar and hub types and color preset list remain settable
 * afterwards. The constructor keeps its own copy of the preset list, so later edits to the
 * caller's list do not show up here, although the property itself can still be replaced.
 */
using System.Collections.Generic;
using System.Linq;
using IXVEVO.DisplayCenter.Common.Enums;
using static IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// Represents the context and configuration data required for calibration operations,
    /// including display settings, calibration mode, monitor information, and color presets.
    /// </summary>
    /// <remarks>The <see cref="GoyaData"/> class encapsulates various parameters and resources needed
    /// to perform calibration tasks for display devices. It includes properties for managing calibration
    /// modes, monitor handles, theme preferences, and color presets, among others. This class is
    /// typically used to configure and execute calibration workflows in a flexible and scalable
    /// manner.</remarks>
    public class GoyaData
    {
        /// <summary>
        /// Gets the file path to the simulation base directory.
        /// </summary>
        public string SimulationBasePath { get; private set; }

        /// <summary>
        /// Gets the calibration mode used for display configuration.
        /// </summary>
        public uint CalibrationMode { get; private set; }

        /// <summary>
        /// Gets the handle to the monitor associated with the application.
        /// </summary>
        /// <remarks>The monitor handle is used to interact with the physical or logical monitor
        /// connected to the system. It can be passed to platform-specific APIs or libraries to
        /// perform display-related operations.</remarks>
        public nint MonitorHandle { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the application is currently using the light theme.
        /// </summary>
        public bool IsLightTheme { get; private set; }

        /// <summary>
        /// Gets or sets the product code associated with the specific monitor.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the color preset is HDR
        /// </summary>
        public bool IsHDR { get; set; }

        /// <summary>
        /// Gets or sets the list of available color presets for the display.
        /// </summary>
        public List<string> ColorPresetList { get; set; }

        /// <summary>
        /// Gets or sets the type of monitor scalar to be used.
        /// </summary>
        public MonitorScalarTypes ScalarTypes { get; set; }

        /// <summary>
        /// Gets or sets the type of monitor hub currently in use.
        /// </summary>
        public MonitorHubTypes MonitorHubTypes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GoyaData"/> class
        /// with the specified calibration mode, theme, and color list.
        /// </summary>
        /// <param name="reClibMode">The calibration mode to be used for display or color adjustments.</param>
        /// <param name="isLightTheme">Indicates whether the light theme is enabled.</param>
        /// <param name="colorList">A list of color values used to initialize color data settings.</param>
        public GoyaData(
          uint reClibMode,
          bool isLightTheme,
          List<string> colorList)
        {
            this.CalibrationMode = reClibMode;
            this.IsLightTheme = isLightTheme;
            // ToList copies the sequence into a new list, and a null colorList throws
            // ArgumentNullException, so callers must pass a list, possibly an empty one.
            this.ColorPresetList = colorList.ToList<string>();
        }
    }
}
