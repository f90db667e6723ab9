using IXVEVO.DisplayCenter.Common.Interfaces;
using System;
using System.Collections.Generic;

namespace IXVEVO.DisplayCenter.UI.Model.Calibration.Report
{
    /// <summary>
    /// A card of the report: the parts of one enum it shows, their titles and descriptions, and
    /// the measured data it draws.
    /// </summary>
    public class ReportCardUI
    {
        public List<string> ComponentTitle { get; set; }

        public List<string> ComponentDescription { get; set; }

        public Type ComponentType { get; set; }

        public List<int> ComponentValue { get; set; }

        public bool IsMultiCard { get; set; }

        public bool IsDescriptionVisible { get; set; }

        public ICalibrationReportData ReportData { get; set; }
    }
}
