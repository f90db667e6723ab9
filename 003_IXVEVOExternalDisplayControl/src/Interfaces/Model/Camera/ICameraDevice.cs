/*
 * One opened camera as the camera handler drives it: the range, value and flags of a camera
 * control or video processing property (the DirectShow IAMCameraControl and IAMVideoProcAmp, one
 * of the two properties given), its AI features, and its preview frames.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators;
using System;

namespace IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera
{
    public interface ICameraDevice : IDisposable
    {
        bool GetRange(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out int minimum, out int maximum, out int steppingDelta, out int defaultValue);

        /// <summary>
        /// flags: 1 automatic, 2 manual.
        /// </summary>
        bool Get(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out int value, out int flags);

        bool Set(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, int value, int flags);

        bool GetFeature(CameraAIFeature feature, out bool status);

        bool SetFeature(CameraAIFeature feature, bool status);

        /// <summary>
        /// The next preview frame as 32-bit BGRA pixels, top row first.
        /// </summary>
        bool ReadFrame(out int width, out int height, out byte[] pixels);
    }
}
