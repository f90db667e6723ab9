using IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Messages;
using IXVEVO.ExternalDisplayControl.ColorCalibration.ColorPrimary;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Helper;
using System.Diagnostics.Tracing;
using static IXVEVO.ExternalDisplayControl.ColorCalibration.Common.Enums;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    /// <summary>
    /// Class to calculate list of color presets which are present in monitor.
    /// </summary>
    public class UserCalibMsgModel
    {
        internal string[] userCalibPrests;
    }
}
