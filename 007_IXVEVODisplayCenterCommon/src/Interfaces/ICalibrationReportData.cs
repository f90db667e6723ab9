/*
 * Describes a calibration report as a preset name, a list of pattern records and an integer gamut
 * index.
 */
using IXVEVO.DisplayCenter.Common.Models;
using System.Collections.Generic;
namespace IXVEVO.DisplayCenter.Common.Interfaces
{
    public interface ICalibrationReportData
    {
        string PresetName { get; set; }
        List<PatternData> PatternData { get; set; }
        int GamutIndex { get; set; }
    }
}
