/*
 * The monitor's camera: the cameras of this machine, a preview of one (its frames drawn into a
 * WriteableBitmap on the application's dispatcher), its image properties by device id, and its
 * AI features, set on the camera itself or through the monitor (VCP, by serial number). With the
 * setting IXVEVO_MONITOR_DEVICE=simulated the simulated monitor's camera (stubs/SimulatedCamera)
 * stands for the cameras of this machine.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Camera;
using IXVEVO.ExternalDisplayControl.MediaFoundation;
using IXVEVO.ExternalDisplayControl.MediaFoundation.Enumerators;
using IXVEVO.Stubs.SimulatedCamera;
using MediaFoundation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IXVEVO.ExternalDisplayControl.Model.Camera
{
    /// <summary>
    /// Each camera is reached by its device id, opened on first use and then kept in openDevices. A
    /// single device at a time can be in preview, and its frames are drawn by a thread-pool timer
    /// that sends each one to the application's dispatcher. Simulated is checked on each call
    /// rather than once, so it decides both the device list and which object a new id opens.
    /// </summary>
    public class CameraHandler : ICameraHandler
    {
        /// <summary>
        /// Passed as the flags argument of every Set in this class, including the resets to
        /// defaults in ExecuteCameraReset.
        /// </summary>
        private const int ManualFlag = 2;
        /// <summary>
        /// The timer period gives at most about ten frame reads a second, and the first read
        /// happens at once because StartCamera uses a due time of 0.
        /// </summary>
        private const int PreviewIntervalMilliseconds = 100;
        private readonly IMonitorHelper monitorHelper;
        /// <summary>
        /// Keyed by device id with the dictionary's default ordinal, case-sensitive comparer, while
        /// Device matches DevicePath ignoring case, so ids that differ only in case get separate
        /// entries. Nothing in this class removes an entry, so a device stays cached after
        /// StopCamera.
        /// </summary>
        private readonly Dictionary<string, ICameraDevice> openDevices = new Dictionary<string, ICameraDevice>();
        /// <summary>
        /// Set by StartCamera and cleared by StopCamera, but read on the timer thread; ShowFrame
        /// copies it into a local before use.
        /// </summary>
        private ICameraDevice previewDevice;
        private Timer previewTimer;
        /// <summary>
        /// Touched only inside the dispatcher callback and kept across StopCamera, so a restart
        /// with the same frame size reuses it and does not raise OnCameraStarted again.
        /// </summary>
        private WriteableBitmap previewBitmap;

        public CameraHandler(IMonitorHelper monitorHelper)
        {
            this.monitorHelper = monitorHelper;
        }

        /// <summary>
        /// Raised on the dispatcher thread with the new bitmap whenever the frame size changes,
        /// including the first frame drawn.
        /// </summary>
        public event EventHandler<WriteableBitmap> OnCameraStarted;

        /// <summary>
        /// Raised synchronously on StartCamera's thread, before the timer starts, with true or
        /// false.
        /// </summary>
        public event EventHandler<bool> OnCameraInitialized;

        public bool IsSmartCamOpen { get; set; }

        /// <summary>
        /// If the variable is unset, GetEnvironmentVariable returns null and Equals gives false, so
        /// the real cameras are used.
        /// </summary>
        private static bool Simulated => "simulated".Equals(Environment.GetEnvironmentVariable("IXVEVO_MONITOR_DEVICE"), StringComparison.OrdinalIgnoreCase);

        public List<MFDevice> GetAllCameraDevices()
        {
            // In simulation the list holds exactly one entry, for the simulated device path.
            // Otherwise a null result from the video-capture category becomes an empty list, so
            // callers never get null.
            return Simulated ? new List<MFDevice> { new MFDevice(null, SimulatedCameraDevice.Name, SimulatedCameraDevice.DevicePath, 0) }
                : (MFDevice.GetDevicesOfCat(MFExtern.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID) ?? new MFDevice[0]).ToList();
        }

        /// <summary>
        /// Opens the camera and draws its frames until StopCamera.
        /// </summary>
        public bool StartCamera(MFDevice camera)
        {
            // Disposing the old timer first keeps at most one timer running. Dispose does not wait
            // for a ShowFrame already running, and that call finishes with the device it copied.
            StopCamera();
            // A null camera gives no device; otherwise Device looks the camera up by DevicePath,
            // opening and caching it if needed.
            previewDevice = camera == null ? null : Device(camera.DevicePath);
            IsSmartCamOpen = previewDevice != null;
            // Raised even when the device could not be opened, so listeners learn of the failure
            // too.
            OnCameraInitialized?.Invoke(this, IsSmartCamOpen);
            if (IsSmartCamOpen)
            {
                // The state argument is unused. The callback runs on the thread pool, not the UI
                // thread.
                previewTimer = new Timer(state => ShowFrame(), null, 0, PreviewIntervalMilliseconds);
            }
            return IsSmartCamOpen;
        }

        public void StopCamera()
        {
            // Safe to call when nothing was started, because every step tolerates a null timer.
            previewTimer?.Dispose();
            previewTimer = null;
            previewDevice = null;
            IsSmartCamOpen = false;
        }

        /// <summary>
        /// Puts every property the camera has back to its default.
        /// </summary>
        public bool ExecuteCameraReset(string deviceID)
        {
            // An unknown or null id gives false, and nothing is changed.
            ICameraDevice device = Device(deviceID);
            if (device == null)
            {
                return false;
            }
            bool result = true;
            // Properties whose range cannot be read are skipped without affecting the result. The
            // &= does not short-circuit, so a failed Set still lets the remaining properties be
            // reset. For example, with three supported properties where the second Set fails, the
            // result is false but the third is still reset.
            foreach (VideoProcAmpProperty property in Enum.GetValues(typeof(VideoProcAmpProperty)))
            {
                if (device.GetRange(property, null, out _, out _, out _, out int defaultValue))
                {
                    result &= device.Set(property, null, defaultValue, ManualFlag);
                }
            }
            // Works the same way for camera-control properties, passing null for the VideoProcAmp
            // argument.
            foreach (CameraControlProperty property in Enum.GetValues(typeof(CameraControlProperty)))
            {
                if (device.GetRange(null, property, out _, out _, out _, out int defaultValue))
                {
                    result &= device.Set(null, property, defaultValue, ManualFlag);
                }
            }
            return result;
        }

        /// <summary>
        /// Each getter reads a property's range and current value through Read. Each setter passes
        /// the value unchanged to SetCameraAndVideoControlProperty, and no range check is made in
        /// this class.
        /// </summary>
        public bool GetBrightnessStatus(string deviceID, out CameraPropertyValues value) => GetVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_Brightness, out value);

        public bool SetBrightnessStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_Brightness, null, value);

        public bool GetContrastStatus(string deviceID, out CameraPropertyValues value) => GetVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_Contrast, out value);

        public bool SetContrastStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_Contrast, null, value);

        public bool GetSaturationStatus(string deviceID, out CameraPropertyValues value) => GetVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_Saturation, out value);

        public bool SetSaturationStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_Saturation, null, value);

        public bool GetWhiteBalanceStatus(string deviceID, out CameraPropertyValues value) => GetVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_WhiteBalance, out value);

        public bool SetWhiteBalanceStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_WhiteBalance, null, value);

        public bool GetBackLightCompensationStatus(string deviceID, out CameraPropertyValues value) => GetVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_BacklightCompensation, out value);

        public bool SetBackLightCompensationStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, VideoProcAmpProperty.VideoProcAmp_BacklightCompensation, null, value);

        /// <summary>
        /// Pan, tilt and zoom are camera-control properties, so these pass null for the
        /// VideoProcAmp property.
        /// </summary>
        public bool GetPanStatus(string deviceID, out CameraPropertyValues value) => GetCameraControlProperty(deviceID, CameraControlProperty.CameraControl_Pan, out value);

        public bool SetPanStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, null, CameraControlProperty.CameraControl_Pan, value);

        public bool GetTiltStatus(string deviceID, out CameraPropertyValues value) => GetCameraControlProperty(deviceID, CameraControlProperty.CameraControl_Tilt, out value);

        public bool SetTiltStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, null, CameraControlProperty.CameraControl_Tilt, value);

        public bool GetZoomStatus(string deviceID, out CameraPropertyValues value) => GetCameraControlProperty(deviceID, CameraControlProperty.CameraControl_Zoom, out value);

        public bool SetZoomStatus(string deviceID, int value) => SetCameraAndVideoControlProperty(deviceID, null, CameraControlProperty.CameraControl_Zoom, value);

        /// <summary>
        /// Both public getters route through Read, giving null for the other kind of property.
        /// </summary>
        public bool GetCameraControlProperty(string deviceID, CameraControlProperty cameraControlProperty, out CameraPropertyValues value) => Read(deviceID, null, cameraControlProperty, out value);

        public bool GetVideoControlProperty(string deviceID, VideoProcAmpProperty videoProcAmpProperty, out CameraPropertyValues value) => Read(deviceID, videoProcAmpProperty, null, out value);

        /// <summary>
        /// Only the flags from Get are used, and the raw int is cast to the enum without a check.
        /// On failure the output stays None.
        /// </summary>
        public bool GetVideoControlFlag(string deviceID, VideoProcAmpProperty videoProcAmpProperty, out VideoProcAmpFlags videoProcAmpFlags)
        {
            videoProcAmpFlags = VideoProcAmpFlags.None;
            ICameraDevice device = Device(deviceID);
            if (device == null || !device.Get(videoProcAmpProperty, null, out _, out int flags))
            {
                return false;
            }
            videoProcAmpFlags = (VideoProcAmpFlags)flags;
            return true;
        }

        public bool SetCameraAndVideoControlProperty(string deviceID, VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, int value)
        {
            // A missing device gives false through ??. Which of the two nullable properties
            // applies is left to the device's Set.
            return Device(deviceID)?.Set(videoProcAmpProperty, cameraControlProperty, value, ManualFlag) ?? false;
        }

        public bool IsFOVSupported(string deviceID)
        {
            // A zoom whose maximum equals its minimum counts as unsupported, as does one whose
            // range or value cannot be read.
            return Read(deviceID, null, CameraControlProperty.CameraControl_Zoom, out CameraPropertyValues zoom) && zoom.Maximum > zoom.Minimum;
        }

        /// <summary>
        /// The field of view of the zoom: its minimum is wide, its middle medium and its maximum
        /// narrow; a zoom in between counts as the nearest of the three.
        /// </summary>
        public bool GetFOVValue(string deviceID, out FOVType fovType)
        {
            // WIDE is what callers see on failure, alongside a false result.
            fovType = FOVType.WIDE;
            // IsFOVSupported reads the zoom too, but its values are not returned, so Read is
            // called again here.
            if (!IsFOVSupported(deviceID) || !Read(deviceID, null, CameraControlProperty.CameraControl_Zoom, out CameraPropertyValues zoom))
            {
                return false;
            }
            // Picks the type whose target zoom is nearest the current zoom. With a minimum of 100
            // and a maximum of 500, the targets are 100, 300 and 500. A current value of 250 has
            // distances 150, 50 and 250, so the type with integer value 1 wins. OrderBy is stable
            // and Enum.GetValues is sorted, so a tie such as 200 goes to the lower value.
            fovType = Enum.GetValues(typeof(FOVType)).Cast<FOVType>().OrderBy(type => Math.Abs(Zoom(zoom, type) - zoom.CurrentValue)).First();
            return true;
        }

        public bool SetFOVValue(string deviceID, FOVType fovType, out CameraPropertyValues value)
        {
            value = null;
            // The && chain stops at the first failure, leaving value null. The final Read makes
            // value hold the zoom the device actually reports after the Set.
            return IsFOVSupported(deviceID) && Read(deviceID, null, CameraControlProperty.CameraControl_Zoom, out CameraPropertyValues zoom)
                && SetZoomStatus(deviceID, Zoom(zoom, fovType)) && Read(deviceID, null, CameraControlProperty.CameraControl_Zoom, out value);
        }

        /// <summary>
        /// Support means GetFeature succeeds; the feature's state is discarded.
        /// </summary>
        public bool GetFaceAESupportStatus(string deviceID) => Device(deviceID)?.GetFeature(CameraAIFeature.HPFI_CMD_FACEAE, out _) ?? false;

        public bool GetFaceAEStatus(string deviceID, out bool faceAEStatus) => GetFeature(deviceID, CameraAIFeature.HPFI_CMD_FACEAE, out faceAEStatus);

        /// <summary>
        /// Each AI feature setter goes to the camera of that device id; an unknown id gives false.
        /// </summary>
        public bool SetFaceAEStatus(string deviceID, bool faceAEStatus) => Device(deviceID)?.SetFeature(CameraAIFeature.HPFI_CMD_FACEAE, faceAEStatus) ?? false;

        public bool GetAICameraAutoFramingStatus(string deviceID, out bool autoFramingStatus) => GetFeature(deviceID, CameraAIFeature.HPFI_CMD_AUTOFRAMING, out autoFramingStatus);

        public bool SetAICameraAutoFramingStatus(string deviceID, bool autoFramingStatus) => Device(deviceID)?.SetFeature(CameraAIFeature.HPFI_CMD_AUTOFRAMING, autoFramingStatus) ?? false;

        public bool GetAICameraBGBlurStatus(string deviceID, out bool colorBlurStatus) => GetFeature(deviceID, CameraAIFeature.HPFI_CMD_COLORBLUR, out colorBlurStatus);

        public bool SetAICameraBGBlurStatus(string deviceID, bool bgBlurStatus) => Device(deviceID)?.SetFeature(CameraAIFeature.HPFI_CMD_COLORBLUR, bgBlurStatus) ?? false;

        /// <summary>
        /// These two simply forward to the FaceAE getter and setter above.
        /// </summary>
        public bool GetAICameraFaceAEStatus(string deviceID, out bool faceAEStatus) => GetFaceAEStatus(deviceID, out faceAEStatus);

        public bool SetAICameraFaceAEStatus(string deviceID, bool faceAEStatus) => SetFaceAEStatus(deviceID, faceAEStatus);

        public bool GetAICameraHDRStatus(string deviceID, out bool hdrStatus) => GetFeature(deviceID, CameraAIFeature.HPFI_CMD_HDR, out hdrStatus);

        public bool SetAICameraHDRStatus(string deviceID, bool hdrStatus) => Device(deviceID)?.SetFeature(CameraAIFeature.HPFI_CMD_HDR, hdrStatus) ?? false;

        /// <summary>
        /// A feature of the camera in preview.
        /// </summary>
        public bool GetAICameraFeatureStatus(CameraAIFeature cameraAIFeature, out bool status)
        {
            status = false;
            // Uses the preview device rather than a device id, so it gives false whenever no
            // preview is running.
            return previewDevice != null && previewDevice.GetFeature(cameraAIFeature, out status);
        }

        public bool SetAICameraFeature(CameraAIFeature cameraFeature, bool toggleStatus)
        {
            return previewDevice != null && previewDevice.SetFeature(cameraFeature, toggleStatus);
        }

        /// <summary>
        /// These go to the monitor through monitorHelper by serial number and never touch the
        /// camera. The getters take the serial number first, while the setters take the master
        /// function first.
        /// </summary>
        public bool GetAICameraAutoFramingWithVCP(string serialNumber, out VCPSubFunction vcpSubFunction) => monitorHelper.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.AutoFraming, out vcpSubFunction);

        public bool SetAICameraAutoFramingWithVCP(string serialNumber, VCPSubFunction vcpSubFunction) => monitorHelper.SetNonContinuousVCPFeatureValue(VCPMasterFunction.AutoFraming, serialNumber, vcpSubFunction);

        public bool GetAICameraBGBlurWithVCP(string serialNumber, out VCPSubFunction vcpSubFunction) => monitorHelper.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.BackgroundBlur, out vcpSubFunction);

        public bool SetAICameraBGBlurWithVCP(string serialNumber, VCPSubFunction vcpSubFunction) => monitorHelper.SetNonContinuousVCPFeatureValue(VCPMasterFunction.BackgroundBlur, serialNumber, vcpSubFunction);

        public bool GetAICameraHDRWithVCP(string serialNumber, out VCPSubFunction vcpSubFunction) => monitorHelper.GetNonContinuousVCPFeatureValue(serialNumber, VCPMasterFunction.WebcamHDR, out vcpSubFunction);

        public bool SetAICameraHDRWithVCP(string serialNumber, VCPSubFunction vcpSubFunction) => monitorHelper.SetNonContinuousVCPFeatureValue(VCPMasterFunction.WebcamHDR, serialNumber, vcpSubFunction);

        private static int Zoom(CameraPropertyValues zoom, FOVType fovType)
        {
            // Multiplying before dividing keeps integer precision. With a minimum of 0 and a
            // maximum of 5, (int)fovType 1 gives 0 + 5 * 1 / 2 = 2, and 2 gives 5.
            return zoom.Minimum + (zoom.Maximum - zoom.Minimum) * (int)fovType / 2;
        }

        /// <summary>
        /// The camera of that device id, opened on first use; null when there is none.
        /// </summary>
        private ICameraDevice Device(string deviceID)
        {
            // A null id returns null without taking the lock.
            if (deviceID == null)
            {
                return null;
            }
            // The lock makes concurrent callers asking for the same id share one opened device.
            lock (openDevices)
            {
                if (!openDevices.TryGetValue(deviceID, out ICameraDevice device))
                {
                    // Every cache miss enumerates all cameras again. An id with no matching camera
                    // is never cached, so each call with it enumerates again.
                    MFDevice camera = GetAllCameraDevices().FirstOrDefault(item => string.Equals(item.DevicePath, deviceID, StringComparison.OrdinalIgnoreCase));
                    // In simulation every matching id maps to the single
                    // SimulatedCameraDevice.Instance. Otherwise a new MFCameraDevice wraps the
                    // found camera.
                    device = camera == null ? null : Simulated ? SimulatedCameraDevice.Instance : (ICameraDevice)new MFCameraDevice(camera);
                    if (device != null)
                    {
                        openDevices[deviceID] = device;
                    }
                }
                return device;
            }
        }

        private bool Read(string deviceID, VideoProcAmpProperty? videoProcAmpProperty, CameraControlProperty? cameraControlProperty, out CameraPropertyValues value)
        {
            value = null;
            ICameraDevice device = Device(deviceID);
            // Both GetRange and Get must succeed. The default value from GetRange and the flags
            // from Get are discarded.
            if (device == null || !device.GetRange(videoProcAmpProperty, cameraControlProperty, out int minimum, out int maximum, out int steppingDelta, out _)
                || !device.Get(videoProcAmpProperty, cameraControlProperty, out int current, out _))
            {
                return false;
            }
            value = new CameraPropertyValues { Minimum = minimum, Maximum = maximum, SteppingDelta = steppingDelta, CurrentValue = current };
            return true;
        }

        private bool GetFeature(string deviceID, CameraAIFeature feature, out bool status)
        {
            status = false;
            ICameraDevice device = Device(deviceID);
            return device != null && device.GetFeature(feature, out status);
        }

        private void ShowFrame()
        {
            // The local copy keeps StopCamera, clearing the field on another thread mid-call, from
            // nulling the device used below.
            ICameraDevice device = previewDevice;
            // A failed read only skips this tick; the next tick tries again.
            if (device != null && device.ReadFrame(out int width, out int height, out byte[] pixels))
            {
                Draw(width, height, pixels);
            }
        }

        /// <summary>
        /// WPF's part, on the application's dispatcher: a new bitmap when the frame size changes,
        /// announced through OnCameraStarted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Draw(int width, int height, byte[] pixels)
        {
            // Invoke is synchronous, so the timer thread waits until the frame is written. Without
            // an Application the frame is dropped.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                // The bitmap is recreated only when the frame size changes, so listeners must take
                // the bitmap from OnCameraStarted each time it is raised.
                if (previewBitmap == null || previewBitmap.PixelWidth != width || previewBitmap.PixelHeight != height)
                {
                    // Bgra32 means four bytes per pixel, so a 640x480 frame needs a stride of 2560
                    // and 1,228,800 bytes.
                    previewBitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);
                    OnCameraStarted?.Invoke(this, previewBitmap);
                }
                // The whole frame is written from offset 0, using a stride of width * 4 to match
                // the Bgra32 format.
                previewBitmap.WritePixels(new Int32Rect(0, 0, width, height), pixels, width * 4, 0);
            });
        }
    }
}
