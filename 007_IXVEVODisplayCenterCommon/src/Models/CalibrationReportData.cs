/*
 * A calibration report as the monitor returns it in JSON: the preset's name, its measured patterns
 * and the gamut index.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;
using System.Collections.Generic;

namespace IXVEVO.DisplayCenter.Common.Models
{
    public class CalibrationReportData : ICalibrationReportData
    {
        public string PresetName { get; set; }
        public List<PatternData> PatternData { get; set; }
        public int GamutIndex { get; set; }
    }
}
