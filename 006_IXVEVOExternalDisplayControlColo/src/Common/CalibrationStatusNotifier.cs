/*
 * A single shared instance relays simulated-device download status values to every subscriber of
 * SimDeviceDownloadStatusChanged; UpdateSimDeviceDownloadStatus raises the event on the caller's
 * thread and does nothing when nobody has subscribed.
 */
namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common
{
    /// <summary>
    /// Passes the calibration's status changes on to whoever listens.
    /// </summary>
    public sealed class CalibrationStatusNotifier
    {
        public delegate void SimDeviceDownloadStatusHandler(DownloadStatus status);

        public event SimDeviceDownloadStatusHandler SimDeviceDownloadStatusChanged;

        public static CalibrationStatusNotifier Instance { get; } = new CalibrationStatusNotifier();

        private CalibrationStatusNotifier()
        {
        }

        public void UpdateSimDeviceDownloadStatus(DownloadStatus status)
        {
            SimDeviceDownloadStatusChanged?.Invoke(status);
        }
    }
}
