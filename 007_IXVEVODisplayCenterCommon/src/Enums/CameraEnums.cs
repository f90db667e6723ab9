/*
 * The app's camera enums: the DirectShow camera-control and video-processing properties, their
 * auto/manual flags, and the field-of-view choices. The SDK bridge maps them by member name to
 * the device layer's Media Foundation enums.
 */
namespace IXVEVO.DisplayCenter.Common.Enums
{
    public static class CameraEnums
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

        public enum FOVType
        {
            WIDE = 0,
            MEDIUM,
            NARROW
        }
    }
}
