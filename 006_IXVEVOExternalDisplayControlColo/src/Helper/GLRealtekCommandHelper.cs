using IXVEVO.ExternalControl.Log;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    /// <summary>
    /// The command helper for Realtek scalers behind the GL hub; they take the same frames.
    /// </summary>
    public class GLRealtekCommandHelper : GLCommandHelper
    {
        public GLRealtekCommandHelper(ILogger logger) : base(logger)
        {
        }
    }
}
