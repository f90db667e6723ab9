/*
 * Forwards every camera operation to the camera handler that the injected display service exposes.
 * Enums and models are converted between this layer's types and the library's types through
 * VCPFunctionMapper.MapEnumByName. The constructor subscribes to the library handler's started and
 * initialized events and re-raises them from this object. Getters that report a property range
 * fill a PropertyValue only when the library call succeeds; on failure the out value is null.
 * Device-level calls take a device ID, the VCP variants take a serial number, and a few calls take
 * no device at all.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.ExternalDisplayControl.Model.Camera;
using IXVEVO.ExternalDisplayControl.Enumerations;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using CameraAIFeature = IXVEVO.DisplayCenter.Enums.CameraAIFeature;
using CameraControlProperty = IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators.CameraControlProperty;
using VideoProcAmpFlags = IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators.VideoProcAmpFlags;
using VideoProcAmpProperty = IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators.VideoProcAmpProperty;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
	/// <summary>
	/// Adapter between the app's ICameraHandler contract and the library handler. It holds no
	/// camera state of its own, so every result comes straight from the library call it wraps.
	/// </summary>
	internal class CameraHandler : ICameraHandler
	{
		/// <summary>
		/// displayService.CameraHandler is read again on every call rather than cached, so each
		/// call uses whatever handler the service exposes at that moment.
		/// </summary>
		private readonly IDisplayService displayService;

		internal CameraHandler(IDisplayService service)
		{
			displayService = service;
			// Subscribing here means only events raised after construction reach this object's
			// subscribers. This class never detaches these handlers.
			displayService.CameraHandler.OnCameraStarted += CameraHandler_OnCameraStarted;
			displayService.CameraHandler.OnCameraInitialized += CameraHandler_OnCameraInitialized;

		}
		public event EventHandler<WriteableBitmap> OnCameraStarted;
		public event EventHandler<bool> OnCameraInitialized;

		private void CameraHandler_OnCameraStarted(object sender, WriteableBitmap e)
		{
			// The library's original sender is passed on, not this, so listeners see the library
			// handler as the sender. If nobody has subscribed, the null-conditional call does
			// nothing.
			OnCameraStarted?.Invoke(sender, e);

		}

		private void CameraHandler_OnCameraInitialized(object sender, bool e)
		{
			// Passes the library's boolean through unchanged, with the same sender.
			OnCameraInitialized?.Invoke(sender, e);

		}


		/// <summary>
		/// Returns the library's success flag for resetting the camera identified by deviceID.
		/// </summary>
		public bool ExecuteCameraReset(string deviceID)
		{
			return displayService.CameraHandler.ExecuteCameraReset(deviceID);
		}

		public bool GetAICameraAutoFramingStatus(string deviceID, out bool autoFramingStatus)
		{
			return displayService.CameraHandler.GetAICameraAutoFramingStatus(deviceID, out autoFramingStatus);
		}

		public bool GetAICameraAutoFramingWithVCP(string serialNumber, out SubVcpFunction subVcpFunction)
		{
			// The library writes its own sub-function type into this out variable, and it is
			// converted below whether or not the call succeeded.
			var response = displayService.CameraHandler.GetAICameraAutoFramingWithVCP(serialNumber, out VCPSubFunction subVcpFunctiontype);
			// This mapping runs even when response is false, so on failure the caller gets the
			// mapped form of whatever the library left in the out parameter.
			subVcpFunction = VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subVcpFunctiontype);
			return response;
		}

		public bool GetAICameraBGBlurStatus(string deviceID, out bool colorBlurStatus)
		{
			return displayService.CameraHandler.GetAICameraBGBlurStatus(deviceID, out colorBlurStatus);
		}

		public bool GetAICameraBGBlurWithVCP(string serialNumber, out SubVcpFunction subVcpFunction)
		{
			var response = displayService.CameraHandler.GetAICameraBGBlurWithVCP(serialNumber, out VCPSubFunction subVcpFunctiontype);
			subVcpFunction = VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subVcpFunctiontype);
			return response;
		}

		public bool GetAICameraFaceAEStatus(string deviceID, out bool faceAEStatus)
		{
			return displayService.CameraHandler.GetAICameraFaceAEStatus(deviceID, out faceAEStatus);
		}

		public bool GetAICameraFeatureStatus(CameraAIFeature cameraAIFeature, out bool status)
		{
			// No device ID is passed for this feature query, so the library decides which camera
			// it reads. The feature enum is first converted from this layer's CameraAIFeature to
			// the library's type.
			var cameraAIFeatureMapping = VCPFunctionMapper.MapEnumByName<CameraAIFeature, ExternalDisplayControl.Enumerations.CameraAIFeature>(cameraAIFeature);
			return displayService.CameraHandler.GetAICameraFeatureStatus(cameraAIFeatureMapping, out status);
		}

		public bool GetAICameraHDRStatus(string deviceID, out bool hdrStatus)
		{
			return displayService.CameraHandler.GetAICameraHDRStatus(deviceID, out hdrStatus);
		}

		public bool GetAICameraHDRWithVCP(string serialNumber, out SubVcpFunction subVcpFunction)
		{
			var response = displayService.CameraHandler.GetAICameraHDRWithVCP(serialNumber, out VCPSubFunction subVcpFunctiontype);
			subVcpFunction = VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(subVcpFunctiontype);
			return response;
		}

		public List<MFDevice> GetAllCameraDevices()
		{
			var mFDevices = displayService.CameraHandler.GetAllCameraDevices();
			// A library call that returns no devices gives an empty list here, not null.
			List<MFDevice> cameraDevices = [];
			foreach (var mFDevice in mFDevices)
			{
				// Each library device is wrapped in a new MFDevice. StartCamera later unwraps it
				// through its mFDeviceProxy.
				cameraDevices.Add(new MFDevice(mFDevice));
			}
			return cameraDevices;
		}

		public bool GetBackLightCompensationStatus(string deviceID, out PropertyValue propertyValue)
		{
			var response = displayService.CameraHandler.GetBackLightCompensationStatus(deviceID, out CameraPropertyValues value);
			// On failure, propertyValue is set to null explicitly and false is returned. This
			// gives the same result as the null-first pattern the other getters use.
			if (!response)
			{
				propertyValue = null;
				return false;
			}
			propertyValue = CreatePropertyValue(value);
			return true;
		}

		public bool GetBrightnessStatus(string deviceID, out PropertyValue propertyValue)
		{
			var response = displayService.CameraHandler.GetBrightnessStatus(deviceID, out CameraPropertyValues value);
			if (!response)
			{
				propertyValue = null;
				return false;
			}
			propertyValue = CreatePropertyValue(value);
			return true;
		}

		public bool GetCameraControlProperty(string deviceID, CameraEnums.CameraControlProperty cameraControlProperty, out PropertyValue PropertyValue)
		{
			// The property enum is converted before the library call, because the library only
			// accepts its own CameraControlProperty type.
			var cameraControlPropertyMapping = VCPFunctionMapper.MapEnumByName<CameraEnums.CameraControlProperty, CameraControlProperty>(cameraControlProperty);
			// The out parameter is set to null first, so it stays null on every failure path.
			PropertyValue = null;
			var response = displayService.CameraHandler.GetCameraControlProperty(deviceID, cameraControlPropertyMapping, out CameraPropertyValues cameraValue);
			if (response)
			{
				// For example, library values min 0, max 10, step 1 and current 5 become
				// PropertyValue(0, 10, 1, 5).
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool GetContrastStatus(string deviceID, out PropertyValue PropertyValue)
		{
			PropertyValue = null;
			var response = displayService.CameraHandler.GetContrastStatus(deviceID, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool GetFaceAEStatus(string deviceID, out bool faceAEStatus)
		{
			return displayService.CameraHandler.GetFaceAEStatus(deviceID, out faceAEStatus);
		}

		public bool GetFaceAESupportStatus(string deviceID)
		{
			// A plain support check: only a boolean comes back, with no out value.
			return displayService.CameraHandler.GetFaceAESupportStatus(deviceID);
		}

		public bool GetFOVValue(string deviceID, out CameraEnums.FOVType fovType)
		{
			// new FOVType() is the enum's zero value. It is what the caller receives whenever the
			// library call fails.
			fovType = new CameraEnums.FOVType();
			var response = displayService.CameraHandler.GetFOVValue(deviceID, out FOVType type);
			if (response)
			{
				// The library's FOV value is converted back to this layer's enum only on success.
				fovType = VCPFunctionMapper.MapEnumByName<FOVType, CameraEnums.FOVType>(type);
			}
			return response;
		}

		public bool GetPanStatus(string deviceID, out PropertyValue PropertyValue)
		{
			PropertyValue = null;
			var response = displayService.CameraHandler.GetPanStatus(deviceID, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool GetSaturationStatus(string deviceID, out PropertyValue PropertyValue)
		{
			PropertyValue = null;
			var response = displayService.CameraHandler.GetSaturationStatus(deviceID, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool GetTiltStatus(string deviceID, out PropertyValue PropertyValue)
		{
			PropertyValue = null;
			var response = displayService.CameraHandler.GetTiltStatus(deviceID, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool GetVideoControlProperty(string deviceID, CameraEnums.VideoProcAmpProperty videoProcAmpProperty, out PropertyValue PropertyValue)
		{
			// Same pattern as GetCameraControlProperty, but for video processing-amplifier
			// properties.
			var videoProcAmpPropertyMapping = VCPFunctionMapper.MapEnumByName<CameraEnums.VideoProcAmpProperty, VideoProcAmpProperty>(videoProcAmpProperty);
			PropertyValue = null;
			var response = displayService.CameraHandler.GetVideoControlProperty(deviceID, videoProcAmpPropertyMapping, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}
		public bool GetVideoControlFlag(string deviceID, CameraEnums.VideoProcAmpProperty videoProcAmpProperty, out CameraEnums.VideoProcAmpFlags videoProcAmpFlags)
		{
			var videoProcAmpPropertyMapping = VCPFunctionMapper.MapEnumByName<CameraEnums.VideoProcAmpProperty, VideoProcAmpProperty>(videoProcAmpProperty);
			var response = displayService.CameraHandler.GetVideoControlFlag(deviceID, videoProcAmpPropertyMapping, out VideoProcAmpFlags videoProcAmpFlag);
			// The flag is converted even when response is false, so the caller should check the
			// return value before trusting videoProcAmpFlags.
			videoProcAmpFlags = VCPFunctionMapper.MapEnumByName<VideoProcAmpFlags, CameraEnums.VideoProcAmpFlags>(videoProcAmpFlag);
			return response;
		}

		public bool GetWhiteBalanceStatus(string deviceID, out PropertyValue PropertyValue)
		{
			PropertyValue = null;
			var response = displayService.CameraHandler.GetWhiteBalanceStatus(deviceID, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool GetZoomStatus(string deviceID, out PropertyValue PropertyValue)
		{
			PropertyValue = null;
			var response = displayService.CameraHandler.GetZoomStatus(deviceID, out CameraPropertyValues cameraValue);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraValue);
			}
			return response;
		}

		public bool IsFOVSupported(string deviceID)
		{
			// Only reports support. Callers can check this before GetFOVValue or SetFOVValue.
			return displayService.CameraHandler.IsFOVSupported(deviceID);
		}

		public bool SetAICameraAutoFramingStatus(string deviceID, bool autoFramingStatus)
		{
			return displayService.CameraHandler.SetAICameraAutoFramingStatus(deviceID, autoFramingStatus);
		}

		public bool SetAICameraAutoFramingWithVCP(string serialNumber, SubVcpFunction SubVcpFunction)
		{
			// The conversion direction is the reverse of the getters: this layer's SubVcpFunction
			// becomes the library's VCPSubFunction.
			var subVcpFunc = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
			var response = displayService.CameraHandler.SetAICameraAutoFramingWithVCP(serialNumber, subVcpFunc);
			return response;
		}

		public bool SetAICameraBGBlurStatus(string deviceID, bool bgBlurStatus)
		{
			return displayService.CameraHandler.SetAICameraBGBlurStatus(deviceID, bgBlurStatus);
		}

		public bool SetAICameraBGBlurWithVCP(string serialNumber, SubVcpFunction SubVcpFunction)
		{
			var subVcpFunc = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
			var response = displayService.CameraHandler.SetAICameraBGBlurWithVCP(serialNumber, subVcpFunc);
			return response;
		}

		public bool SetAICameraFaceAEStatus(string deviceID, bool faceAEStatus)
		{
			return displayService.CameraHandler.SetAICameraFaceAEStatus(deviceID, faceAEStatus);
		}

		public bool SetAICameraFeature(CameraAIFeature cameraFeature, bool toggleStatus)
		{
			// Like GetAICameraFeatureStatus, this sets the feature without a device ID.
			// toggleStatus is passed through unchanged.
			var cameraAIFeatureMapping = VCPFunctionMapper.MapEnumByName<CameraAIFeature, ExternalDisplayControl.Enumerations.CameraAIFeature>(cameraFeature);
			var response = displayService.CameraHandler.SetAICameraFeature(cameraAIFeatureMapping, toggleStatus);
			return response;
		}

		public bool SetAICameraHDRStatus(string deviceID, bool hdrStatus)
		{
			return displayService.CameraHandler.SetAICameraHDRStatus(deviceID, hdrStatus);
		}

		public bool SetAICameraHDRWithVCP(string serialNumber, SubVcpFunction SubVcpFunction)
		{
			var subVcpFunc = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(SubVcpFunction);
			var response = displayService.CameraHandler.SetAICameraHDRWithVCP(serialNumber, subVcpFunc);
			return response;
		}

		public bool SetBackLightCompensationStatus(string deviceID, int value)
		{
			// No range check is done here. Callers can read the minimum, maximum and step from
			// GetBackLightCompensationStatus before setting a value.
			return displayService.CameraHandler.SetBackLightCompensationStatus(deviceID, value);
		}

		public bool SetBrightnessStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetBrightnessStatus(deviceID, value);
		}

		public bool SetCameraAndVideoControlProperty(string deviceID, CameraEnums.VideoProcAmpProperty? videoProcAmpProperty, CameraEnums.CameraControlProperty? cameraControlProperty, int value)
		{
			// Either property, or both, may be null. A null input stays null instead of being
			// converted, and the library decides which non-null property value applies to.
			VideoProcAmpProperty? videoProcAmpProp = null;
			if (videoProcAmpProperty.HasValue)
			{
				videoProcAmpProp = VCPFunctionMapper.MapEnumByName<CameraEnums.VideoProcAmpProperty, VideoProcAmpProperty>(videoProcAmpProperty.Value);
			}

			CameraControlProperty? cameraControlProp = null;
			if (cameraControlProperty.HasValue)
			{
				cameraControlProp = VCPFunctionMapper.MapEnumByName<CameraEnums.CameraControlProperty, CameraControlProperty>(cameraControlProperty.Value);
			}

			// The same int value goes to whichever property or properties are non-null.
			return displayService.CameraHandler.SetCameraAndVideoControlProperty(deviceID, videoProcAmpProp, cameraControlProp, value);
		}

		public bool SetContrastStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetContrastStatus(deviceID, value);
		}

		public bool SetFaceAEStatus(string deviceID, bool bValue)
		{
			return displayService.CameraHandler.SetFaceAEStatus(deviceID, bValue);
		}

		public bool SetFOVValue(string deviceID, CameraEnums.FOVType fovType, out PropertyValue PropertyValue)
		{
			// On success the library also returns the camera property values after the FOV change.
			// These are converted so the caller can refresh its range and current value without
			// another read.
			PropertyValue = null;
			FOVType fOVType = VCPFunctionMapper.MapEnumByName<CameraEnums.FOVType, FOVType>(fovType);
			var response = displayService.CameraHandler.SetFOVValue(deviceID, fOVType, out CameraPropertyValues cameraPropertyValues);
			if (response)
			{
				PropertyValue = CreatePropertyValue(cameraPropertyValues);
			}

			return response;
		}

		public bool SetPanStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetPanStatus(deviceID, value);
		}

		public bool SetSaturationStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetSaturationStatus(deviceID, value);
		}

		public bool SetTiltStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetTiltStatus(deviceID, value);
		}

		public bool SetWhiteBalanceStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetWhiteBalanceStatus(deviceID, value);
		}

		public bool SetZoomStatus(string deviceID, int value)
		{
			return displayService.CameraHandler.SetZoomStatus(deviceID, value);
		}

		public bool StartCamera(MFDevice camera)
		{
			// camera must not be null, because its proxy is dereferenced here. Only the proxy
			// reaches the library, not the MFDevice wrapper.
			return displayService.CameraHandler.StartCamera(camera.mFDeviceProxy);

		}

		public void StopCamera()
		{
			// Takes no device argument, so the library decides which running camera it stops.
			displayService.CameraHandler.StopCamera();
		}

		/// <summary>
		/// Copies the library's four fields in the order PropertyValue's constructor takes them:
		/// minimum, maximum, stepping delta, current value. Every getter and SetFOVValue use this
		/// one helper, so a change to that order only needs to be made here.
		/// </summary>
		private static PropertyValue CreatePropertyValue(CameraPropertyValues v)
		{
			return new PropertyValue(v.Minimum, v.Maximum, v.SteppingDelta, v.CurrentValue);
		}

		public bool IsSmartCamOpen
		{
			// Reading has no try block, so any exception from the library reaches the caller.
			get => displayService.CameraHandler.IsSmartCamOpen;
			set
			{
				// Every exception from the assignment is swallowed. A failed write leaves the
				// caller unaware, and the getter may still return the old state.
				try
				{
					displayService.CameraHandler.IsSmartCamOpen = value;
				}
				catch { }
			}
		}

	}
}
