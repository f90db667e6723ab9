using IXVEVO.DisplayCenter.Common.Struct;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration
{
    /// <summary>
    /// Represents data for a Delta E ITP graph, including color information, coordinates, and a name.
    /// </summary>
    public class DeltaEitpGraphData
    {
        /// <summary>
        /// Gets or sets the Color.
        /// </summary>
        public RGBHDR Color { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the X-axis value.
        /// </summary>
        public double X { get; set; } = 0;

        /// <summary>
        /// Gets or sets the Y-axis value.
        /// </summary>
        public double Y { get; set; } = 0;
    }
}
