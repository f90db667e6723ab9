/*
 * Holds two process-wide flags in static fields: whether the progress UI is hidden and whether the
 * monitor is disconnected. The first is read and written through a pair of methods, the second
 * through a property. Both start false, and every caller sees the same values.
 */
namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    using System.Windows;

    public class GoyaSetterValue
    {
        /// <summary>
        /// Static, so the value persists across all uses for the life of the process.
        /// </summary>
        private static bool HideGoyaProgressUI;
        private static bool isMonitorDisconnected;

        /// <summary>
        /// This is a getter method to return the HideUiStatus value
        /// </summary>
        /// <returns></returns>
        public static bool GetHideUiStatus()
        {
            return HideGoyaProgressUI;
        }

        /// <summary>
        /// This is a setter method to set the HideUiStatus value
        /// </summary>
        /// <param name="status"></param>
        public static void SetHideUiStatus(bool status)
        {
            HideGoyaProgressUI = status;
        }

        /// <summary>
        /// Getter and Setter method to return and set 
        /// the monitor disconnect value
        /// </summary>
        public static bool IsMonitorDisconnected
        {
            get
            {
                return isMonitorDisconnected;
            }
            set { 
                isMonitorDisconnected= value; 
            }
        }
    }
}
