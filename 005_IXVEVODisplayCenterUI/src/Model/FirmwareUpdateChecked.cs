namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// This class provide Firmware Update Message Model
    /// </summary>
    internal class FirmwareUpdateChecked
    {
        /// <summary>
        /// FirmwareUpdateCheck
        /// </summary>
        public bool FirmwareUpdateCheck { get; set; }

        /// <summary>
        /// System Startup
        /// </summary>
        public bool FirmwareUpdateStart { get; set; }
    }
}
