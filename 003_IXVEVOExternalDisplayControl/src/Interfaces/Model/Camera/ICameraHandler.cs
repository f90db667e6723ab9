using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.MediaFoundation;
using IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators;
using IXVEVO.ExternalDisplayControl.Model.Camera;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera
{
    /// <summary>
    /// The monitor's camera: its preview, its image properties (by the camera's device id), and
    /// its AI features, set on the camera or through the monitor (by serial number, over VCP).
    /// </summary>
    public interface ICameraHandler
    {
        event EventHandler<WriteableBitmap> OnCameraStarted;
        event EventHandler<bool> OnCameraInitialized;

        bool IsSmartCamOpen { get; set; }

        List<MFDevice> GetAllCameraDevices();
        bool StartCamera(MFDevice camera);
        void StopCamera();
        bool ExecuteCameraReset(string deviceID);

        bool GetBrightnessStatus(string deviceID, out CameraPropertyValues value);
        bool SetBrightnessStatus(string deviceID, int value);
        bool GetContrastStatus(string deviceID, out CameraPropertyValues value);
        bool SetContrastStatus(string deviceID, int value);
        bool GetSaturationStatus(string deviceID, out CameraPropertyValues value);
        bool SetSaturationStatus(string deviceID, int value);
        bool GetWhiteBalanceStatus(string deviceID, out CameraPropertyValues value);
        bool SetWhiteBalanceStatus(string deviceID, int value);
        bool GetBackLightCompensationStatus(string deviceID, out CameraPropertyValues value);
        bool SetBackLightCompensationStatus(string deviceID, int value);
        bool GetPanStatus(string deviceID, out CameraPropertyValues value);
        bool SetPanStatus(string deviceID, int value);
        bool GetTiltStatus(string deviceID, out CameraPropertyValues value);
        bool SetTiltStatus(string deviceID, int value);
        bool GetZoomStatus(string deviceID, out CameraPropertyValues value);
        bool SetZoomStatus(string deviceID, int value);
        bool GetCameraControlProperty(string deviceID, CameraControlProperty cameraControlProperty, out CameraPropertyValues value);
        bool GetVideoControlProperty(string deviceID, VideoProcAmpProperty videoProcAmpProperty, out CameraPropertyValues value);
        bool GetVideoControlFlag(string deviceID, VideoProcAmpProperty videoProcAmpProperty, out VideoProcAmpFlags videoProcAmpFlags);
        bool SetCameraAndVideoControlProperty(string deviceID, VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, int value);

        bool IsFOVSupported(string deviceID);
        bool GetFOVValue(string deviceID, out FOVType fovType);
        bool SetFOVValue(string deviceID, FOVType fovType, out CameraPropertyValues value);

        bool GetFaceAESupportStatus(string deviceID);
        bool GetFaceAEStatus(string deviceID, out bool faceAEStatus);
        bool SetFaceAEStatus(string deviceID, bool faceAEStatus);
        bool GetAICameraAutoFramingStatus(string deviceID, out bool autoFramingStatus);
        bool SetAICameraAutoFramingStatus(string deviceID, bool autoFramingStatus);
        bool GetAICameraBGBlurStatus(string deviceID, out bool colorBlurStatus);
        bool SetAICameraBGBlurStatus(string deviceID, bool bgBlurStatus);
        bool GetAICameraFaceAEStatus(string deviceID, out bool faceAEStatus);
        bool SetAICameraFaceAEStatus(string deviceID, bool faceAEStatus);
        bool GetAICameraHDRStatus(string deviceID, out bool hdrStatus);
        bool SetAICameraHDRStatus(string deviceID, bool hdrStatus);
        bool GetAICameraFeatureStatus(CameraAIFeature cameraAIFeature, out bool status);
        bool SetAICameraFeature(CameraAIFeature cameraFeature, bool toggleStatus);
        bool GetAICameraAutoFramingWithVCP(string serialNumber, out VCPSubFunction vcpSubFunction);
        bool SetAICameraAutoFramingWithVCP(string serialNumber, VCPSubFunction vcpSubFunction);
        bool GetAICameraBGBlurWithVCP(string serialNumber, out VCPSubFunction vcpSubFunction);
        bool SetAICameraBGBlurWithVCP(string serialNumber, VCPSubFunction vcpSubFunction);
        bool GetAICameraHDRWithVCP(string serialNumber, out VCPSubFunction vcpSubFunction);
        bool SetAICameraHDRWithVCP(string serialNumber, VCPSubFunction vcpSubFunction);
    }
}
