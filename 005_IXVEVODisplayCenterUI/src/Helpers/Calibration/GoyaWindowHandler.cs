/*
 * Sizes and positions a window over the rectangle stored in CalibrationOptions.MonitorRect and
 * then shows it modelessly. A null window is ignored.
 */
using System.Windows;

using System.Windows.Media.Animation;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    /// <summary>
    /// This class is used to handle the goya implementation related window fucntionality
    /// </summary>
    public static class GoyaWindowHandler
    {
        /// <summary>
        /// This  method is used to move the window given as parameter to the monitor where the goya windows are activated
        /// </summary>
        /// <param name="window"></param>
        public static void MoveWindowToTargetMonitor(Window window)
        {
            if (window != null)
            {
                // Size and position are set before Show, so the window first appears already
                // covering the target monitor. MonitorRect must be set by a caller beforehand.
                window.Width = CalibrationOptions.MonitorRect.Width;
                window.Height = CalibrationOptions.MonitorRect.Height;
                window.Left = CalibrationOptions.MonitorRect.Left;
                window.Top = CalibrationOptions.MonitorRect.Top;
                window.Show();
            }
        }


    }
}
