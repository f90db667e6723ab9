using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// Reaches the monitor through its Realtek HID-to-I2C bridge (RealtekCommandsHelper).
    /// </summary>
    public class RealtekHubHandler : ICalibrationHandler
    {
        public Status Open(string serialNumber)
        {
            if (RealtekCommandsHelper.InitializeRealtekHub(serialNumber, out bool serialNumberMatch))
            {
                return Status.Success;
            }
            return serialNumberMatch ? Status.Failure : Status.ErrorSerialNoMismatch;
        }

        public Status GetColorPresetNames(out string[] presetNames)
        {
            return RealtekCommandsHelper.GetColorPresetNames(out presetNames) ? Status.Success : Status.Failure;
        }

        public void Dispose()
        {
            RealtekCommandsHelper.Close();
        }
    }
}
