namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Common
{
    /// <summary>
    /// State of the simulated-device file download (SimDeviceDownloadHandler).
    /// </summary>
    public enum DownloadStatus
    {
        None = 0,
        Started,
        Successful,
        NetworkError,
        UpdateError
    }
}
