/*
 * Two static helpers for the calibration wizard. MeterDetection logs and then queues a
 * ColorInstrumentWindow for the given monitor onto the UI dispatcher. GetWindowTitileBarText maps
 * CalibrationOptions.CalibrationMode to the matching header resource string.
 */
using IXVEVO.DisplayCenter.SDKBridge;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;
using Action = System.Action;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    public static class Utilities
    {
        /// <summary>
        /// It helps to decide which  flow as per user selectioin to be initialized  
        /// </summary>
        public static void MeterDetection(ILogger logger,ICalibrationHandler calibrationHandler,MonitorDetail monitor)
        {
            // A null logger skips this log line, but the same logger is still passed on to the
            // window.
            logger?.WriteLog(EventLevel.Informational, "Utilities:Meter Detection");
            // BeginInvoke returns before the window exists, so the window is not yet shown when
            // this method returns. Show opens it without blocking, unlike a modal dialog.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                 new ColorInstrumentWindow(logger, calibrationHandler, monitor).Show();                
            }));
        }

        internal static string GetWindowTitileBarText()
        {
           
            // CreateNew, Modify, Recalibration and Validation each have their own header. Any
            // other mode value falls through to the HDR header.
            switch (CalibrationOptions.CalibrationMode)
            {
                //Create New Color Preset
                case CalibrationMode.CreateNew:
                    return Resources.Resources.CreateNewWelcomeHeader;

                case CalibrationMode.Modify:
                    return Resources.Resources.ModifyWelcomeHeader;

                case CalibrationMode.Recalibration:
                    return Resources.Resources.RecalibrateHeader;

                case CalibrationMode.Validation:
                    return Resources.Resources.ValidateHeader;

                default:
                    return Resources.Resources.HDRHeader;
            }
           
        }
    }
}
