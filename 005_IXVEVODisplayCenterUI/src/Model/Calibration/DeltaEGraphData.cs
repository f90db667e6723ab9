using IXVEVO.DisplayCenter.Common.Struct;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// Represents the data and properties associated with a Delta E graph, including color
    /// and coordinates.
    /// </summary>
    /// <remarks>The <see cref="DeltaEGraphData"/> class is used to encapsulate information about a specific
    /// point in a Delta E graph, such as its color, name, and position on the graph. This data can be used to
    /// visualize color differences or similarities in a graphical format.</remarks>
    public class DeltaEGraphData
    {
        /// <summary>
        /// Gets or sets the RGB color value.
        /// </summary>
        /// <remarks>The color is represented as an instance of the <see cref="RGB"/> structure, which
        /// defines the red, green, and blue components of the color. Ensure the values are within the valid range for
        /// each component to avoid unexpected behavior.</remarks>
        public RGB Color { get; set; }

        /// <summary>
        /// Gets or sets the name associated with the object.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the X-coordinate value.
        /// </summary>
        public double X { get; set; } = 0;

        /// <summary>
        /// Gets or sets the Y-axis position or value.
        /// </summary>
        public double Y { get; set; } = 0;
    }
}
