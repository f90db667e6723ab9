/*
 * A camera of this Windows machine: its Media Foundation source, whose image properties are set
 * through the DirectShow IAMCameraControl and IAMVideoProcAmp interfaces the source also carries.
 * The AI features (a vendor extension of the camera) and the preview frames are not read here.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera;
using IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators;
using System;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.MediaFoundation
{
    [ComImport, Guid("C6E13370-30AC-11d0-A18C-00A0C9118956"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAMCameraControl
    {
        [PreserveSig] int GetRange(int property, out int minimum, out int maximum, out int steppingDelta, out int defaultValue, out int capsFlags);
        [PreserveSig] int Set(int property, int value, int flags);
        [PreserveSig] int Get(int property, out int value, out int flags);
    }

    [ComImport, Guid("C6E13360-30AC-11d0-A18C-00A0C9118956"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAMVideoProcAmp
    {
        [PreserveSig] int GetRange(int property, out int minimum, out int maximum, out int steppingDelta, out int defaultValue, out int capsFlags);
        [PreserveSig] int Set(int property, int value, int flags);
        [PreserveSig] int Get(int property, out int value, out int flags);
    }

    public class MFCameraDevice : ICameraDevice
    {
        private static readonly Guid IID_IMFMediaSource = new Guid("279A808D-AEC7-40C8-9C6B-A6B492C78A66");
        private readonly MFDevice device;
        private readonly object source;

        public MFCameraDevice(MFDevice device)
        {
            this.device = device;
            if (device?.Activator != null && device.Activator.ActivateObject(IID_IMFMediaSource, out object mediaSource) == 0)
            {
                source = mediaSource;
            }
        }

        public bool GetRange(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out int minimum, out int maximum, out int steppingDelta, out int defaultValue)
        {
            minimum = maximum = steppingDelta = defaultValue = 0;
            if (videoProcAmpProperty != null)
            {
                return source is IAMVideoProcAmp procAmp && procAmp.GetRange((int)videoProcAmpProperty, out minimum, out maximum, out steppingDelta, out defaultValue, out _) == 0;
            }
            return source is IAMCameraControl control && control.GetRange((int)cameraControlProperty, out minimum, out maximum, out steppingDelta, out defaultValue, out _) == 0;
        }

        public bool Get(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out int value, out int flags)
        {
            value = flags = 0;
            if (videoProcAmpProperty != null)
            {
                return source is IAMVideoProcAmp procAmp && procAmp.Get((int)videoProcAmpProperty, out value, out flags) == 0;
            }
            return source is IAMCameraControl control && control.Get((int)cameraControlProperty, out value, out flags) == 0;
        }

        public bool Set(VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, int value, int flags)
        {
            if (videoProcAmpProperty != null)
            {
                return source is IAMVideoProcAmp procAmp && procAmp.Set((int)videoProcAmpProperty, value, flags) == 0;
            }
            return source is IAMCameraControl control && control.Set((int)cameraControlProperty, value, flags) == 0;
        }

        public bool GetFeature(CameraAIFeature feature, out bool status)
        {
            status = false;
            return false;
        }

        public bool SetFeature(CameraAIFeature feature, bool status)
        {
            return false;
        }

        public bool ReadFrame(out int width, out int height, out byte[] pixels)
        {
            width = height = 0;
            pixels = null;
            return false;
        }

        public void Dispose()
        {
            device?.Activator?.ShutdownObject();
        }
    }
}
