/*
 * Caches calibration report data for one monitor and preset in static fields and hands out
 * per-chart slices of it. LoadData fetches again through IDisplayHandler.GetCalibrationReport only
 * when the serial number or preset index changes or nothing is cached, and pauses OSD
 * notifications during the fetch. GetReportData falls back to preview JSON embedded in the
 * assembly when nothing is cached. It then copies the preset name and gamut index into a new
 * object and filters PatternData by category for the requested chart.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Common.Models;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using Newtonsoft.Json;
using IXVEVO.Displays.Log;
using IXVEVO.ExternalDisplayControl.Helpers;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using CalibrationEnums = IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums;
using System.Collections.Generic;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using IXVEVO.DisplayCenter.Common.Interfaces;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report
{
    public static class ReportDataHelper
    {
        //initialize CalibrationReport Data global variables
        private static int PresetIndex = 0;
        /// <summary>
        /// SerialNumber and PresetIndex record which monitor and preset the cached data belongs to,
        /// and LoadData compares against them. CalibReportData starts as null, so the first
        /// LoadData call always fetches.
        /// </summary>
        private static string SerialNumber = string.Empty;
        /// <summary>
        /// Holds either preview data or device data, and GetReportData cannot tell which one it
        /// holds.
        /// </summary>
        private static ICalibrationReportData CalibReportData = null;

        //Pattern Section Categories
        private const string ColorChecker = "ColorChecker";
        /// <summary>
        /// Compared with each pattern's CategoryName after trailing '\0' characters are trimmed, so
        /// a stored "Grayscale\0\0" matches Grayscale.
        /// </summary>
        private const string CCSVFleshtones = "CC SV Fleshtones";
        private const string Grayscale = "Grayscale";

        /// <summary>
        /// The full manifest name of the embedded preview JSON, passed to
        /// JsonHelper.ReadJsonFromEmbeddedResource.
        /// </summary>
        private const string PreviewJsonNamespace =
            "IXVEVO.DisplayCenter.UI.Enums.Calibration.Report.ReportPreviewData.json";

        /// <summary>
        /// Returns the report data in the form of CalibrationReportData class with specific Type pattern data.
        /// GetCalibrationReport API fetches all the past measurement data and will be modified as per the reports requirement.  
        /// </summary>
        public static ICalibrationReportData GetReportData(ReportEnum.ReportCharts dataType = default)
        {
            //loading preview data as base if preset data is empty
            if (CalibReportData == null)
            {
                LoadPreviewData();
            }

            // Every switch branch replaces the empty PatternData list set here, so it ends up null
            // when the cached data has no PatternData.
            ICalibrationReportData reportData = new CalibrationReportData()
            {
                PresetName = CalibReportData.PresetName,
                PatternData = new List<PatternData>(),
                GamutIndex = CalibReportData.GamutIndex,
            };

            // Grayscale and EOTF both select the Grayscale category, and ColorChecker_Classic and
            // Chromaticity both select ColorChecker. SV_Flesh_Tones selects "CC SV Fleshtones".
            // The filtered lists are new lists.
            switch (dataType)
            {
                case ReportEnum.ReportCharts.ColorChecker_Classic:
                    //Color Checker data
                    reportData.PatternData = CalibReportData?.PatternData?.Where(x =>
                        x.CategoryName.TrimEnd('\0') == ColorChecker)?.ToList();
                    break;
                case ReportEnum.ReportCharts.SV_Flesh_Tones:
                    //SV_Flesh_Tones Data
                    reportData.PatternData = CalibReportData?.PatternData?.Where(x =>
                        x.CategoryName.TrimEnd('\0') == CCSVFleshtones)?.ToList();
                    break;
                case ReportEnum.ReportCharts.Grayscale:
                    //Grayscale Data
                    reportData.PatternData = CalibReportData?.PatternData?.Where(x =>
                        x.CategoryName.TrimEnd('\0') == Grayscale)?.ToList();
                    break;
                case ReportEnum.ReportCharts.EOTF:
                    //EOTF Data
                    reportData.PatternData = CalibReportData?.PatternData?.Where(x =>
                        x.CategoryName.TrimEnd('\0') == Grayscale)?.ToList();
                    break;
                case ReportEnum.ReportCharts.Chromaticity:
                    //Chromaticity Data
                    reportData.PatternData = CalibReportData?.PatternData?.Where(x =>
                        x.CategoryName.TrimEnd('\0') == ColorChecker)?.ToList();
                    break;
                default:
                    // Any other chart gets the cached list itself, not a copy, so changing its
                    // contents also changes the cache.
                    reportData.PatternData = CalibReportData?.PatternData;
                    break;
            }

            return reportData;
        }

        /// <summary>
        /// Load the data from GetCalibrationReport API and populates the global data for preset 
        /// </summary>
        /// <param name="monitorDetail"></param>
        /// <param name="displayHandler"></param>
        /// <param name="preset"></param>
        /// <param name="cancellationToken"></param>
        public static void LoadData(MonitorDetail monitorDetail,IDisplayHandler displayHandler, Preset preset, CancellationToken cancellationToken)
        {
            // Fetches again when the serial number differs, the preset index differs or nothing is
            // cached. For example, the same preset on a second monitor triggers a fetch. A null
            // SerialNum skips the serial test, so only a preset change or an empty cache triggers
            // a fetch in that case.
            if ((monitorDetail.SerialNum != null && !monitorDetail.SerialNum.Equals(SerialNumber)) ||
                PresetIndex != preset.PresetIndex || CalibReportData == null)
            {
                LoadReportData(preset, cancellationToken, displayHandler, monitorDetail);
                // The cached report always carries the caller's preset name, whatever name the
                // fetch returned.
                CalibReportData.PresetName = preset.PresetName;

                // The key is stored only after loading, so the next call with the same monitor and
                // preset reuses the cache.
                SerialNumber = monitorDetail.SerialNum;
                PresetIndex = preset.PresetIndex;
            }
        }

        /// <summary>
        /// Load the preview data 
        /// </summary>
        public static void LoadPreviewData()
        {
            // TypeNameHandling.Auto lets "$type" entries in the JSON pick concrete types for
            // interface or abstract members. Indented formatting affects only output and has no
            // effect when reading.
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Formatting = Formatting.Indented
            };
            CalibReportData = JsonHelper.ReadJsonFromEmbeddedResource<CalibrationReportData>(PreviewJsonNamespace,
                jsonSerializerSettings);
        }

        /// <summary>
        ///  load Calibration Report Data and stores into global variables 
        /// </summary>
        /// <param name="presetData"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="_displayHandler"></param>
        /// <param name="_monitorDetail"></param>
        private static void LoadReportData(Preset presetData, CancellationToken cancellationToken,IDisplayHandler _displayHandler,MonitorDetail _monitorDetail) 
        {
            // OSD notifications are stopped before the fetch and started again afterwards, even
            // when the fetch fails, because the empty catch swallows the error. If no
            // OSDNotificationHelper is registered, both calls are skipped.
            var notificationService = App.ServiceProvider.GetService(typeof(OSDNotificationHelper)) as OSDNotificationHelper;
            notificationService?.StopOSDNotification(false);
            try
            {
                // The cache is reset to an empty report first, so if the name lookup or the fetch
                // throws, the cache holds empty data instead of the previous preset's data.
                // Because it is not null, GetReportData then does not fall back to the preview
                // data.
                CalibReportData = new CalibrationReportData();
                // The preset's name is turned into a CalibrationEnums.Presets value, which is what
                // GetCalibrationReport takes.
                CalibrationEnums.Presets presetEnum = EnumHelper.GetValueFromDescription<CalibrationEnums.Presets>(presetData.PresetName);
                _displayHandler.GetCalibrationReport(_monitorDetail.SerialNum, presetEnum, out ICalibrationReportData calibReportData);
                CalibReportData = calibReportData;
            }
            catch { }
            notificationService?.StartOSDNotification();
        }

    }
}
