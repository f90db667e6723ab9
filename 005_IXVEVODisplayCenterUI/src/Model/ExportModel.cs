/*
 * Builds an ExportModel from one comma-separated line with columns in this order: number, feature
 * name, feature value, continuous flag. There is no quoting support, so a field containing a comma
 * shifts the columns.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;

namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// This class privide Export Model
    /// </summary>
    internal class ExportModel
    {
        public int Enum { get; set; }

        public VcpFunction VCPFeature { get; set; }

        public bool IsContinuous { get; set; }

        public int Featurevalue { get; set; }

        public static ExportModel FromCsv(string csvLine)
        {
            string[] values = csvLine.Split(',');
            ExportModel exportModel = new ExportModel();
            // A line with fewer than four fields throws IndexOutOfRangeException, and non-numeric
            // or non-boolean text throws FormatException from Convert.
            exportModel.Enum = Convert.ToInt32(values[0]);
            // A name that does not parse leaves VCPFeature at the enum's default instead of
            // failing.
            if (System.Enum.TryParse(values[1], out VcpFunction item))
            {
                exportModel.VCPFeature = item;
            }
            exportModel.Featurevalue = Convert.ToInt32(values[2]);
            exportModel.IsContinuous = Convert.ToBoolean(values[3]);
            return exportModel;
        }
    }
}
