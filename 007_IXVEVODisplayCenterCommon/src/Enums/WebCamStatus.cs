/*
 * Webcam states; Unsupported is 0, so an unset value reads as Unsupported.
 */
namespace IXVEVO.DisplayCenter.Common.Enums
{
    public enum WebCamStatus
    {
        Unsupported = 0,
        Enabled = 1,
        Disabled = 2,
        Default = 3
    }
}
