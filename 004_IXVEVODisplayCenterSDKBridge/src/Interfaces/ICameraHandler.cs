using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using System;
using System.Collections.Generic;
using CameraAIFeature = IXVEVO.DisplayCenter.Enums.CameraAIFeature;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// Camera handler interface.
    /// </summary>
    public interface ICameraHandler
    {
        /// <summary>
        /// Gets a value indicating whether this instance is camera in use.
        /// </summary>
        bool IsSmartCamOpen { get; set; }

        /// <summary>
        /// Camera started event
        /// </summary>
        event EventHandler<System.Windows.Media.Imaging.WriteableBitmap> OnCameraStarted;

        /// <summary>
        /// Camera initialized event
        /// </summary>
        event EventHandler<bool> OnCameraInitialized;

        /// <summary>
        /// Returns all camera devices.
        /// </summary>
        List<MFDevice> GetAllCameraDevices();

        /// <summary>
        /// Gets the brightness status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetBrightnessStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Gets the contrast status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetContrastStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the brightness status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetBrightnessStatus(string deviceID, int value);

        /// <summary>
        /// Sets the contrast status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetContrastStatus(string deviceID, int value);

        /// <summary>
        /// Gets the saturation status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetSaturationStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the saturation status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetSaturationStatus(string deviceID, int value);

        /// <summary>
        /// Gets the white balance status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetWhiteBalanceStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the white balance status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetWhiteBalanceStatus(string deviceID, int value);

        /// <summary>
        /// Gets the back light compensation status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetBackLightCompensationStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the back light compensation status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetBackLightCompensationStatus(string deviceID, int value);

        /// <summary>
        /// Gets the zoom status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetZoomStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the zoom status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetZoomStatus(string deviceID, int value);

        /// <summary>
        /// Gets the tilt status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetTiltStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the tilt status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetTiltStatus(string deviceID, int value);

        /// <summary>
        /// Gets the pan status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="cameraPropertyValues">The camera property values.</param>
        bool GetPanStatus(string deviceID, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Sets the pan status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="value">The value.</param>
        bool SetPanStatus(string deviceID, int value);

        /// <summary>
        /// Check is FOV supported.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <returns>Returns true when fov is supported.</returns>
        bool IsFOVSupported(string deviceID);

        /// <summary>
        /// Gets the FOV value.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="fovType">Type of the fov.</param>
        /// <returns>Returns true when get method is success.</returns>
        bool GetFOVValue(string deviceID, out CameraEnums.FOVType fovType);

        /// <summary>
        /// Sets the FOV value.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="fovType">Type of the fov.</param>
        /// <param name="cameraPropertyValues">Camera Property Values</param>
        /// <returns>Returns true when set method is success.</returns>
        bool SetFOVValue(string deviceID, CameraEnums.FOVType fovType, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// Executes the camera reset.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        bool ExecuteCameraReset(string deviceID);

        /// <summary>
        /// Gets the camera light balancing status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="faceAEStatus">if set to <c>true</c> [face ae status].</param>
        bool GetFaceAEStatus(string deviceID, out bool faceAEStatus);

        /// <summary>
        /// Sets the camera light balancing status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="bValue">if set to <c>true</c> [b value].</param>
        bool SetFaceAEStatus(string deviceID, bool bValue);

        /// <summary>
        /// Gets the face usage support status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        bool GetFaceAESupportStatus(string deviceID);

        /// <summary>
        /// Gets the AI camera light balancing status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="faceAEStatus">if set to <c>true</c> [face ae status].</param>
        bool GetAICameraFaceAEStatus(string deviceID, out bool faceAEStatus);

        /// <summary>
        /// Gets the AI camera autoframing status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="autoFramingStatus">if set to <c>true</c> [AutoFraming status].</param>
        bool GetAICameraAutoFramingStatus(string deviceID, out bool autoFramingStatus);

        /// <summary>
        /// Gets the AI camera BGBlur status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="colorBlurStatus">if set to <c>true</c> [ColorBlur status].</param>
        bool GetAICameraBGBlurStatus(string deviceID, out bool colorBlurStatus);

        /// <summary>
        /// Gets the AI camera HDR status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="hdrStatus">if set to <c>true</c> [HDR Status].</param>
        bool GetAICameraHDRStatus(string deviceID, out bool hdrStatus);

        /// <summary>
        /// Sets the camera light balancing status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="faceAEStatus">if set to <c>true</c> [face ae status].</param>
        bool SetAICameraFaceAEStatus(string deviceID, bool faceAEStatus);

        /// <summary>
        /// Sets the AI camera framing status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="autoFramingStatus">if set to <c>true</c> [autoframing status].</param>
        bool SetAICameraAutoFramingStatus(string deviceID, bool autoFramingStatus);

        /// <summary>
        /// Sets the AI camera color BG blur status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="bgBlurStatus">if set to <c>true</c> [id blur status].</param>
        bool SetAICameraBGBlurStatus(string deviceID, bool bgBlurStatus);

        /// <summary>
        /// Sets the AI camera HDR status.
        /// </summary>
        /// <param name="deviceID">The device identifier.</param>
        /// <param name="hdrStatus">if set to <c>true</c> [hdr status].</param>
        bool SetAICameraHDRStatus(string deviceID, bool hdrStatus);

        /// <summary>
        /// Gets the AI camera framing status with VCP.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub vcp function</param>
        bool GetAICameraAutoFramingWithVCP(string serialNumber, out SubVcpFunction subVcpFunction);

        /// <summary>
        /// Sets the AI camera framing status with VCP.
        /// </summary>
        /// <param name="serialNumber">The device identifier.</param>
        /// <param name="subVcpFunction">Sub vcp function</param>
        bool SetAICameraAutoFramingWithVCP(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Gets the AI camera BGBlur status with VCP.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub vcp function</param>
        bool GetAICameraBGBlurWithVCP(string serialNumber, out SubVcpFunction subVcpFunction);

        /// <summary>
        /// Sets the AI camera color BG blur status with VCP.
        /// </summary>
        /// <param name="serialNumber">The device identifier.</param>
        /// <param name="subVcpFunction">Sub vcp function</param>
        bool SetAICameraBGBlurWithVCP(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Gets the AI camera HDR status with VCP.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub VCP function</param>
        bool GetAICameraHDRWithVCP(string serialNumber, out SubVcpFunction subVcpFunction);

        /// <summary>
        /// Sets the AI camera HDR status with VCP.
        /// </summary>
        /// <param name="serialNumber">The device identifier.</param>
        /// <param name="subVcpFunction">Sub VCP function</param>
        bool SetAICameraHDRWithVCP(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Gets the AI camera feature status.
        /// </summary>
        /// <param name="cameraAIFeature">The AI camera feature</param>
        /// <param name="status">True for ON else false</param>
        /// <returns>True if Success</returns>
        bool GetAICameraFeatureStatus(CameraAIFeature cameraAIFeature, out bool status);

        /// <summary>
        /// Sets the AI camera feature status.
        /// </summary>
        /// <param name="cameraFeature">The AI camera feature</param>
        /// <param name="toggleStatus">True for ON else false</param>
        /// <returns>True if Success</returns>
        bool SetAICameraFeature(CameraAIFeature cameraFeature, bool toggleStatus);

        /// <summary>
        /// To Get Video Control Property.
        /// </summary>
        /// <param name="deviceID">The Device ID</param>
        /// <param name="videoProcAmpProperty">The Video Proc Amp property</param>
        /// <param name="cameraPropertyValues">The Camera Property Values</param>
        /// <returns>True if get value succeeded else returns false</returns>
        bool GetVideoControlProperty(string deviceID, CameraEnums.VideoProcAmpProperty videoProcAmpProperty, out PropertyValue cameraPropertyValues);

        /// <summary>
        ///  To Get Video Control Flag.
        /// </summary>
        /// <param name="deviceID">The Device ID</param>
        /// <param name="videoProcAmpProperty">The Video Proc Amp property</param>
        /// <param name="videoProcAmpFlags">The Video Proc Amp Flag</param>
        /// <returns>True if get value succeeded else returns false</returns>
        bool GetVideoControlFlag(string deviceID, CameraEnums.VideoProcAmpProperty videoProcAmpProperty, out CameraEnums.VideoProcAmpFlags videoProcAmpFlags);

        /// <summary>
        /// To Set The Camera and Video Control Property Together
        /// </summary>
        /// <param name="deviceID">The Device ID</param>
        /// <param name="videoProcAmpProperty">The Video Proc Amp Property</param>
        /// <param name="cameraControlProperty">The Camera Control Property</param>
        /// <param name="value">The value used to check whether the camera property is manual or auto</param>
        /// <returns>True if set value succeeded else returns false</returns>
        bool SetCameraAndVideoControlProperty(string deviceID, CameraEnums.VideoProcAmpProperty? videoProcAmpProperty, CameraEnums.CameraControlProperty? cameraControlProperty, int value);

        /// <summary>
        /// To Get Camera Control Property
        /// </summary>
        /// <param name="deviceID">The Device ID</param>
        /// <param name="cameraControlProperty">The Video Proc Amp property</param>
        /// <param name="cameraPropertyValues">The Camera Property Values</param>
        /// <returns>True if get value succeeded else returns false</returns>
        bool GetCameraControlProperty(string deviceID, CameraEnums.CameraControlProperty cameraControlProperty, out PropertyValue cameraPropertyValues);

        /// <summary>
        /// To Start Camera
        /// </summary>
        /// <param name="camera">Accepts MF Device parameter</param>
        /// <returns>Returns True if true, returns false while any exception</returns>
        bool StartCamera(MFDevice camera);

        /// <summary>
        /// To Stop Camera
        /// </summary>
        void StopCamera();
    }
}
