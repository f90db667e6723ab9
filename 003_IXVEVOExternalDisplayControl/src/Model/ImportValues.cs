/*
 * Turns one comma-separated line of saved monitor settings into a record holding feature number,
 * feature name, value and type, read from the first four fields in that order.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using System;

namespace IXVEVO.ExternalDisplayControl.Model
{
    public class ImportValues
    {
        public int FeatureEnum;
        public VCPMasterFunction FeatureName;
        public int FeatureValue;
        public string FeatureType;

        /// <summary>
        /// Common routine for Import and Export .csv
        /// </summary>
        /// <returns></returns>
        public static ImportValues FromCSV(string csvLine)
        {
            // Splitting is on every comma with no quoting; fewer than four fields throws
            // IndexOutOfRangeException, and a non-numeric first or third field makes
            // Convert.ToInt32 throw FormatException.
            string[] values = csvLine.Split(',');
            // The parse result is ignored, so an unknown name leaves FeatureName at the enum's
            // default value instead of failing.
            Enum.TryParse(values[1], out VCPMasterFunction EnumValue);
            return new ImportValues
            {
                FeatureEnum = Convert.ToInt32(values[0]),
                FeatureName = EnumValue,
                FeatureValue = Convert.ToInt32(values[2]),
                FeatureType = values[3]
            };
        }
    }
}
