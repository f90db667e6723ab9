/*
 * The camera properties a capture device's IAMCameraControl and IAMVideoProcAmp interfaces take,
 * with their DirectShow numbers, and whether a property is set automatically or by hand.
 */
namespace IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators
{
    public enum CameraControlProperty
    {
        CameraControl_Pan = 0,
        CameraControl_Tilt,
        CameraControl_Roll,
        CameraControl_Zoom,
        CameraControl_Exposure,
        CameraControl_Iris,
        CameraControl_Focus
    }

    public enum CameraControlFlags
    {
        None = 0,
        Auto = 1,
        Manual = 2
    }

    public enum VideoProcAmpProperty
    {
        VideoProcAmp_Brightness = 0,
        VideoProcAmp_Contrast,
        VideoProcAmp_Hue,
        VideoProcAmp_Saturation,
        VideoProcAmp_Sharpness,
        VideoProcAmp_Gamma,
        VideoProcAmp_ColorEnable,
        VideoProcAmp_WhiteBalance,
        VideoProcAmp_BacklightCompensation,
        VideoProcAmp_Gain
    }

    public enum VideoProcAmpFlags
    {
        None = 0,
        Auto = 1,
        Manual = 2
    }
}
