/*
 * Holds one internal string constant for code in the bridge assembly.
 */
namespace IXVEVO.DisplayCenter.SDKBridge.Helper
{
    class Constants
    {
        internal const string IntegratedMonitorType = "Integrated";
    }
}
