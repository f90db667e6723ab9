/*
 * Builds the calibration services folder path by joining the user's temp directory with the
 * vendor, display-center and services folder names from CalibConstants.
 */
using System.IO;
namespace IXVEVO.ExternalDisplayControl.CalibrationSupport
{
    internal static class CalibCommon
    {
        /// <summary>
        /// get calibration Service Path
        /// </summary>
        /// <returns></returns>
        internal static string GetServicePath()
        {
            return Path.Combine(Path.GetTempPath(), CalibConstants.HpName, CalibConstants.HpDcName, CalibConstants.CalibrationServices);
        }
    }
}
