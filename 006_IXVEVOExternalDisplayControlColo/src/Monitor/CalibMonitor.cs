using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// The Z25xs/Z27xs G3 monitors: reached through the GL hub without comparing serial numbers.
    /// </summary>
    public class CalibMonitor : GLHubHandler
    {
        public CalibMonitor() : base(CalibrationOptions.ScalerType)
        {
        }

        public override Status Open(string serialNumber)
        {
            return base.Open(null);
        }
    }
}
