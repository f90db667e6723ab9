namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Monitor
{
    /// <summary>
    /// The GL hub handler while GLCommandHelperInstance holds the HDR command helper.
    /// </summary>
    public class HDRGLHubHandler : GLHubHandler
    {
        public HDRGLHubHandler() : base(CalibrationOptions.ScalerType)
        {
        }
    }
}
