using static IXVEVO.DisplayCenter.UI.Enums.Calibration.Report.ReportEnum;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration.Report
{
    /// <summary>
    /// A colour standard's primaries (CIE xy) and gamma, which the report's graphs draw as the
    /// target.
    /// </summary>
    public class ReportDataConstants
    {
        public Presets Preset { get; set; }

        public float RedX { get; set; }

        public float RedY { get; set; }

        public float GreenX { get; set; }

        public float GreenY { get; set; }

        public float BlueX { get; set; }

        public float BlueY { get; set; }

        public double GammaValue { get; set; }
    }
}
