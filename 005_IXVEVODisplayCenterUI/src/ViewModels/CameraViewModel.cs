/*
 * Runs the camera page. It lists the system's cameras through the display handler's CameraHandler,
 * starts a preview for the selected camera, reads the range and current value of each image
 * control, and sends the user's changes back to the device. Assigning SelectedDevice is the
 * central step: its setter stops any running stream, starts the chosen camera and sends a
 * selected-camera message, and the OnCameraInitialized callback then reads every control value.
 * Messenger notifications start, stop, reset and resume the stream as the user changes tabs or the
 * system sleeps, and a ten-second timer re-reads the AI feature toggles for one specific camera.
 * Property setters write to the device, mostly on thread-pool tasks, while the read methods assign
 * backing fields and raise notifications themselves so that loading a value does not write it
 * back.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Messaging;
using System.Linq;
using IXVEVO.Displays.Utilities;
using IXVEVO.Displays.Common;
using IXVEVO.DisplayCenter.Common;
using System.Diagnostics.Tracing;
using System.Windows.Threading;
using System.Timers;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Camera ViewModel 
    /// </summary>
    public class CameraViewModel : ViewModelBase
    {
        /// <summary>
        /// Null-checked only in some places: the constructor, InitializeViewModelAsync and
        /// GetAllCameraDevices use ?. on it, while most other methods call it directly.
        /// </summary>
        private readonly IXVEVO.Displays.Log.ILogger _logger;
        /// <summary>
        /// Source of CameraHandler, through which every camera read, write, start and stop in this
        /// class goes.
        /// </summary>
        private readonly IDisplayHandler _displayHandler;
        /// <summary>
        /// Supplies the friendly name for the branding check and the serial number used for VCP
        /// reads and writes of the AI features.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// Integer flags compared with WhiteBalanceToggle, which holds an int rather than a bool;
        /// SelectedBrightness's setter also compares against FALSE.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        /// <summary>
        /// Chooses the FaceAEToggle write path for cameras outside the AI camera check.
        /// GetFaceAEValue sets it true when the handler reads the status and false when the static
        /// fallback API does.
        /// </summary>
        private bool isSunPlusCamera = true;
        /// <summary>
        /// Unrounded zoom step that the FOV setters compute before rounding it up into
        /// ZoomStepValue.
        /// </summary>
        private double refZoomStepValue;
        /// <summary>
        /// The FOV setters divide the zoom range above the preset floor into this many button
        /// presses.
        /// </summary>
        private const int zoomStepCount = 5;
        /// <summary>
        /// Amount one zoom button press adds or removes. GetZoomValue reads it from the camera's
        /// stepping delta, and any FOV setter later replaces it with the computed step.
        /// </summary>
        private int ZoomStepValue;
        /// <summary>
        /// Tilt and pan button steps, taken from each property's stepping delta in GetTiltValue and
        /// GetPanValue.
        /// </summary>
        private int TiltStepValue;
        private int PanStepValue;
        /// <summary>
        /// Shared by OnCameraInitialized and GetAICameraFeatures. The sync timer calls the latter
        /// on a thread-pool thread, so the lock keeps the two from updating the toggles and
        /// visibilities at the same time.
        /// </summary>
        private readonly object lockobj = new object();
        /// <summary>
        /// Restart attempts left after a failed initialization. OnCameraInitialized spends the
        /// single retry, and then sets it back to 1 after it shows the stream error.
        /// </summary>
        int retryCount = 1;
        /// <summary>
        /// Captured when the object is created, so the view model has to be constructed on the UI
        /// thread for the Invoke and BeginInvoke calls below to reach the view's dispatcher.
        /// </summary>
        Dispatcher UIDispatcher = Dispatcher.CurrentDispatcher;
        /// <summary>
        /// Registry value name under which the face exposure toggle is saved for one device path.
        /// </summary>
        private const string faceAeText = "FACEAEVALUE";
        /// <summary>
        /// Matched case-insensitively against the monitor's friendly name. The \b anchors stop it
        /// from matching inside a longer word.
        /// </summary>
        private const string polyStudioBrandingPattern = @"\bhp\s(?:727|734|524|527|534|549)pm\b";
        /// <summary>
        /// Creates OSDSyncTimer for periodic sync of OSD updates
        /// </summary>
        private System.Timers.Timer OSDSyncTimer;
        /// <summary>
        /// Zoom range captured each time a device is selected. OnCameraInitialized writes its
        /// Default back once the stream is up. GetZoomValue fills a local of the same name, not
        /// this field.
        /// </summary>
        PropertyValue zoomValue;
        /// <summary>
        /// Sets branding visibility, the commands and the message subscriptions before any camera
        /// starts. The smart-cam object is built here with selectedDevice still null and is rebuilt
        /// on every selection.
        /// </summary>
        public CameraViewModel(ILogger logger, IDisplayHandler displayHandler, MonitorDetail monitorDetail)
        {
            _logger = logger;
            _monitorDetail = monitorDetail;
            _logger?.WriteLog(EventLevel.Informational, "Inside Camera ViewModel");
            _displayHandler = displayHandler;
            // Branding depends only on the monitor's friendly name, so it is computed here and
            // again whenever a selected-camera message arrives.
            PolyStudioVisibility = IsPolyBrandingRequired() ? Visibility.Visible : Visibility.Hidden;
            BindButtonCommands();
            // Messages can arrive as soon as this registers, so the commands are bound first.
            SubscribeMsg();
            HPPVSmartCam = new HPPVSmartCam(new HPPVSmartCamViewModel(_displayHandler, selectedDevice, _logger));
        }

        #region Commands

        /// <summary>
        /// Six commands for the arrow and zoom buttons. BindButtonCommands creates all of them
        /// enabled, and each one moves its value by one step only while the value is inside its
        /// limits.
        /// </summary>
        public ButtonCommandBinding ZoominClick { get; set; }
        public ButtonCommandBinding ZoomoutClick { get; set; }
        public ButtonCommandBinding TiltUpClick { get; set; }
        public ButtonCommandBinding TiltDownClick { get; set; }
        public ButtonCommandBinding PanLeftClick { get; set; }
        public ButtonCommandBinding PanRightClick { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Initialize the view model
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            // Get all camera devices in the system
            if (GetAllCameraDevices() > 0)
            {
                // At least one camera was found, so both error messages are hidden and settings
                // are enabled. The stream itself starts later, when a device is selected.
                ErrorText = Visibility.Collapsed;
                CameraStreamError = Visibility.Collapsed;
                // Devices was filled by GetAllCameraDevices just above, so this is true whenever
                // the count was above 0.
                CameraSettings = Devices.Count != 0;
            }
            else
            {
                // No camera was found, or the lookup failed. Any stream is stopped, and the
                // no-camera message is shown instead of the stream-error panel.
                _displayHandler?.CameraHandler.StopCamera();
                CameraImage = null;
                CameraStreamError = Visibility.Collapsed;
                ErrorText = Visibility.Visible;
                // CameraSettings also sets FaceAEEnable, so the face exposure toggle is disabled
                // here too.
                CameraSettings = false;
            }
            // To load data asynchronously
            await Task.Yield();
        }

        #endregion

        #region Messenger

        /// <summary>
        /// Uses the weak messenger, so the registration does not keep this view model alive.
        /// CameraMessage handles tab, smart-cam, reset and resume notifications, and
        /// CameraChangeOccurred handles plug and selection changes.
        /// </summary>
        internal void SubscribeMsg()
        {

            WeakReferenceMessenger.Default.Register<CameraMessageModel>(this,
                new MessageHandler<object, CameraMessageModel>(CameraMessage));

            WeakReferenceMessenger.Default.Register<CameraDeviceChanged>(this,
                new MessageHandler<object, CameraDeviceChanged>(CameraChangeOccurred));
        }

        #endregion
        #region Private methods

        /// <summary>
        /// This method is used to check whether polybranding is required in this monitor
        /// </summary>
        /// <returns>Returns true if polybranding is required and false if not</returns>
        private bool IsPolyBrandingRequired()
        {
            _logger.WriteLog(EventLevel.Informational, "CameraViewModel : IsPolyBrandingRequired : Checking whether polybranding is required in Camera card");
            var mName = _monitorDetail.UserFriendlyName;
            // With no format arguments, String.Format returns the pattern unchanged because it
            // contains no braces.
            var brandingPattern = String.Format(CultureInfo.CurrentCulture,
           polyStudioBrandingPattern);
            var rgx = new Regex(brandingPattern, RegexOptions.IgnoreCase);

            // True when the pattern occurs anywhere in the name. A null friendly name makes
            // IsMatch throw ArgumentNullException.
            return rgx.IsMatch(mName);
        }

        /// <summary>
        /// Starting camera
        /// </summary>
        /// <param name="camera"></param>

        private void StartCamera(MFDevice camera)
        {
            // Buttons stay hidden until OnCameraInitialized has read the camera's limits and
            // RefreshCameraControls shows the ones that apply.
            HideCameraPreviewControls();
            // Removing before adding leaves exactly one subscription, even though StartCamera runs
            // on every selection and on each retry. Without this, each frame and each
            // initialization would be handled several times.
            _displayHandler.CameraHandler.OnCameraStarted -= CameraHandler_OnCameraStarted;
            _displayHandler.CameraHandler.OnCameraStarted += CameraHandler_OnCameraStarted;
            // StopCamera removes this handler, so it is added back on every start.
            _displayHandler.CameraHandler.OnCameraInitialized -= OnCameraInitialized;
            _displayHandler.CameraHandler.OnCameraInitialized += OnCameraInitialized;

            // A false result means the stream could not start. The error state is posted to the UI
            // dispatcher, so the bound properties change on the thread that owns the view.
            bool cameraResult = _displayHandler.CameraHandler.StartCamera(camera);
            if (!cameraResult)
            {
                // The failed state clears the preview, disables settings and shows the
                // stream-error panel, whose setter also hides every preview control.
                UIDispatcher.BeginInvoke(new System.Action(() =>
                {
                    CameraImage = null;
                    CameraSettings = false;
                    CameraStreamError = Visibility.Visible;
                    ErrorText = Visibility.Collapsed;
                }));
            }

            // Periodic sync of OSD values
            if (SelectedDevice != null && SelectedDevice.Name == "IXVEVO Display 5MP AI HDR camera" && SelectedDevice.DevicePath.Contains("vid_03f0&pid_06b5"))
            {
                // Only the camera that matches both the name and the path check gets the periodic
                // sync. StopCamera stops the timer under the same check.
                SyncOsd();
            }
        }

        /// <summary>
        /// Getting all camera devices
        /// </summary>
        /// <returns>MFDevice list to store device list</returns>
        private int GetAllCameraDevices()
        {
            try
            {
                // Devices is replaced only when the list has entries, so an empty result leaves
                // the previous collection in place while 0 is returned.
                var deviceList = _displayHandler?.CameraHandler.GetAllCameraDevices();
                if (deviceList != null && deviceList.Any())
                {
                    Devices = new ObservableCollection<MFDevice>(deviceList);
                }
                // If the handler returns null, reading Count throws, and the catch below logs the
                // exception so that 0 is returned.
                return deviceList.Count;
            }
            catch (Exception exception)
            {
                _logger?.LogException(exception);
            }

            return 0;
        }

        /// <summary>
        /// Camera started, ready for preview, subscribing the event to get frames from display
        /// </summary>
        /// <param name="sender">Source event</param>
        /// <param name="e">Camera image</param>

        private void CameraHandler_OnCameraStarted(object sender, WriteableBitmap e)
        {
            try
            {
                // Send priority places the assignment ahead of other queued dispatcher work, so
                // the preview bitmap binds as soon as the dispatcher runs.
                UIDispatcher.BeginInvoke(new System.Action(() => CameraImage = e), DispatcherPriority.Send);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Raised by the camera handler after StartCamera, with whether the stream initialized. On
        /// success it marks the stream as running and reads all values. On the first failure it
        /// restarts the camera once, and on the second it shows the stream-error state and restores
        /// the retry.
        /// </summary>
        private void OnCameraInitialized(object sender, bool status)
        {
            try
            {
                // Reapply the zoom level because HPPV frames are aligned to zoom level
                if (zoomValue != null && zoomValue.Min < zoomValue.Default)
                {
                    // The zoom default is written back only when the device's default is above its
                    // minimum. The fixed 370 ms pause blocks the thread running this callback
                    // before the write.
                    Thread.Sleep(370);
                    _displayHandler.CameraHandler.SetZoomStatus(selectedDevice?.DevicePath, zoomValue.Default);
                }

                // Holds the lock through the status handling and the full value read, so the
                // timer's GetAICameraFeatures cannot run in the middle of it.
                lock (lockobj)
                {
                    if (status)
                    {
                        _logger.WriteLog(EventLevel.Informational, "CameraViewModel:OnCameraInitialized Camera Initialized");
                        // Shared flag that CameraMessage and other pages read to decide whether to
                        // stop or resume the stream.
                        ApplicationSetter.IsCameraStreaming = true;
                        // Hidden for now. GetZoomValue, inside the read that follows, shows it
                        // again when zoom is supported, the camera page is active and auto framing
                        // is off.
                        ZoomIn = Visibility.Hidden;
                        GetValuesFromCamera();
                    }
                    else if (retryCount == 0)
                    {
                        // Restores one retry for the next start before showing the busy-camera
                        // state, so a later start gets its own second attempt.
                        retryCount = 1;
                        _logger.WriteLog(EventLevel.Warning, "CameraViewModel:OnCameraInitialized Camera is used by another application");
                        // Settings stay enabled while the preview area shows the stream-error
                        // panel, and that panel's setter hides all preview controls.
                        UIDispatcher.BeginInvoke(new System.Action(() =>
                        {
                            CameraSettings = true;
                            ErrorText = Visibility.Collapsed;
                            CameraImage = null;
                            CameraStreamError = Visibility.Visible;
                        }));
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Warning, "CameraViewModel:OnCameraInitialized Camera is used by another application Retrying...");
                        // retryCount goes from 1 to 0, so a second failed initialization lands in
                        // the branch above instead of retrying again.
                        retryCount--;
                        // The restart raises this callback again with the new status.
                        StartCamera(selectedDevice);
                    }

                    // Runs after every status, success or failure, and recomputes the button
                    // visibility from the current values and limits.
                    RefreshCameraControls();
                }
            }
            catch (Exception exception)
            {
                _logger.LogException(exception);
            }
        }

        /// <summary>
        /// Camera Message
        /// </summary>
        /// <param name="recipient">Source event</param>
        /// <param name="cameraMessage">Message</param>
        private void CameraMessage(object recipient, CameraMessageModel cameraMessage)
        {
            try
            {
                // Branches are checked in order and only the first match runs: leaving the tab,
                // opening the smart camera, the cases with a selected device, then the cases
                // without one.
                if (cameraMessage.IsCameraTabChanged)
                {
                    if (_displayHandler?.CameraHandler != null)
                    {
                        _logger.WriteLog(EventLevel.Informational, "Not in camera tab. Camera to stop preview");
                        // Leaving the camera tab releases the stream. StopCamera also removes the
                        // initialization handler and stops the AI sync timer.
                        StopCamera();
                    }
                }
                else if (!ApplicationSetter.IsCameraResetClicked && cameraMessage.IsSmartCamOpen)
                {
                    _logger.WriteLog(EventLevel.Informational, "Invoking Smart Camera, Stopping HPDC Camera");
                    // Selecting the first device starts its preview through the setter. The block
                    // below then stops it again so the smart camera can take the device.
                    if (SelectedDevice == null && Devices.Count != 0)
                    {
                        SetSelectedDevice(Devices[0]);
                    }

                    // The handler is told the smart camera is open, and the preview is stopped,
                    // only when a camera exists, meaning the no-camera message is not showing.
                    if (_displayHandler?.CameraHandler != null && ErrorText != Visibility.Visible)
                    {
                        _displayHandler.CameraHandler.IsSmartCamOpen = true;
                        StopCamera();
                    }

                    // While the smart camera holds the device, the page keeps settings enabled and
                    // shows the stream-error panel in place of the preview.
                    UIDispatcher.BeginInvoke(new System.Action(() =>
                    {
                        CameraSettings = true;
                        ErrorText = Visibility.Collapsed;
                        CameraImage = null;
                        CameraStreamError = Visibility.Visible;
                    }));
                }
                else if (SelectedDevice != null)
                {
                    // A device is selected and already streaming. Either a resume from sleep is
                    // pending, or the stream is stopped unless SmartCamInstallStatus is set.
                    if (ApplicationSetter.IsCameraStreaming)
                    {
                        // A resume is handled only when the session is unlocked. While the session
                        // is locked, ResumeFromSleep stays set and the message falls through to
                        // the stop case.
                        if (ApplicationSetter.ResumeFromSleep && !ApplicationSetter.SessionLock)
                        {
                            _logger.WriteLog(EventLevel.Informational, "Inside Resume from Sleep in CameraViewModel ");
                            ResumeSleepOrHibernate();
                            _logger.WriteLog(EventLevel.Informational, "Camera stream started after resume from sleep!!!");
                        }
                        else if (!cameraMessage.SmartCamInstallStatus)
                        {
                            StopCamera();
                        }
                    }
                    else if (ApplicationSetter.IsCameraResetClicked)
                    {
                        _logger.WriteLog(EventLevel.Informational, "Reset Camera Values Invoked from other tab!!!");
                        // A reset requested from another page while the preview is not streaming.
                        // On success the values are read again, the flag is cleared and the stream
                        // is stopped.
                        if (_displayHandler.CameraHandler.ExecuteCameraReset(SelectedDevice.DevicePath))
                        {
                            GetValuesFromCamera();
                            ApplicationSetter.IsCameraResetClicked = false;
                            // The initialization handler is removed before the stop, so
                            // OnCameraInitialized does not run again after the reset values have
                            // been read.
                            _displayHandler.CameraHandler.OnCameraInitialized -= OnCameraInitialized;
                            _displayHandler.CameraHandler?.StopCamera();
                        }
                    }
                    else if (ApplicationSetter.ResumeFromSleep && !ApplicationSetter.SessionLock)
                    {
                        _logger.WriteLog(EventLevel.Informational, "Inside Resume from Hibernate in CameraViewModel ");
                        // The same resume path as above, reached when the stream was not running
                        // at the time of the message.
                        ResumeSleepOrHibernate();
                        _logger.WriteLog(EventLevel.Informational, "Camera stream started after resume from hibernate!!!");
                    }
                    else if (Devices.Count != 0)
                    {
                        // Entering the camera tab with a known device: stop the stream, then
                        // reselect the same device so the setter starts a fresh stream.
                        if (!ApplicationSetter.ResumeFromSleep)
                        {
                            StopCamera();
                            // The setter does not compare the new device with the current one, so
                            // assigning the same device still stops and restarts the camera.
                            SetSelectedDevice(SelectedDevice);
                            _logger.WriteLog(EventLevel.Informational, "Camera stream started when clicked on camera tab");
                        }
                    }
                    else
                    {
                        // A device is still selected but the list is empty, so the preview is
                        // cleared and the no-camera message is shown.
                        CameraImage = null;
                        CameraStreamError = Visibility.Collapsed;
                        ErrorText = Visibility.Visible;
                        ZoomIn = Visibility.Hidden;
                        _logger.WriteLog(EventLevel.Informational, "No camera device found. Device list is empty");
                    }
                }
                else if (SelectedDevice == null)
                {
                    // No device is selected. On the camera tab, a running stream is stopped.
                    // Otherwise the list is reloaded and the first camera is selected, which
                    // starts it.
                    if (ApplicationSetter.IsCameraTabSelected)
                    {
                        if (ApplicationSetter.IsCameraStreaming)
                        {
                            StopCamera();
                        }
                        else
                        {
                            List<MFDevice> deviceList = _displayHandler?.CameraHandler.GetAllCameraDevices();
                            // A null list from the handler makes the collection constructor throw,
                            // and the catch below logs it.
                            Devices = new ObservableCollection<MFDevice>(deviceList);
                            if (Devices.Count != 0)
                            {
                                SetSelectedDevice(Devices[0]);
                            }
                            else
                            {
                                CameraImage = null;
                                CameraStreamError = Visibility.Collapsed;
                                ErrorText = Visibility.Visible;
                                ZoomIn = Visibility.Hidden;
                            }
                        }
                    }
                }
                else if (_displayHandler?.CameraHandler == null && SelectedDevice != null)
                {
                    if (ApplicationSetter.SelectedMenu == MenuTab.Camera || ApplicationSetter.SelectedMenu == MenuTab.EnhancedLight)
                    {
                        foreach (var item in Devices)
                        {
                            if (item.DevicePath == SelectedDevice.DevicePath)
                            {
                                _displayHandler.CameraHandler.GetZoomStatus(SelectedDevice.DevicePath, out zoomValue);
                                StopCamera();
                                StartCamera(item);
                                break;
                            }
                            else
                            {
                                CameraImage = null;
                                CameraStreamError = Visibility.Collapsed;
                                ErrorText = Visibility.Visible;
                                ZoomIn = Visibility.Hidden;
                            }
                        }
                    }
                }
                // Button visibility is recomputed after every message, whichever branch ran.
                RefreshCameraControls();
            }
            catch (Exception exception)
            {
                _logger.LogException(exception);
            }
        }

        /// <summary>
        /// Restarts the preview after a wake: it stops the stream, clears the selection, reloads
        /// the device list, selects a camera and then clears the resume flag.
        /// </summary>
        private void ResumeSleepOrHibernate()
        {
            _logger.WriteLog(EventLevel.Informational, "Inside ResumeSleepOrHibernate Method");
            StopCamera();
            // The backing field is cleared directly, so no setter runs and no stream starts until
            // SetSelectedDevice below.
            var previousDevicePath = selectedDevice?.DevicePath;
            selectedDevice = null;
            // Uses no null check before building the collection, so a null list throws into the
            // caller's catch.
            List<MFDevice> deviceList = _displayHandler?.CameraHandler.GetAllCameraDevices();
            Devices = new ObservableCollection<MFDevice>(deviceList);
            if (Devices.Count != 0)
            {
                foreach (var device in Devices)
                {
                    if (device.DevicePath == previousDevicePath)
                    {
                        _logger.WriteLog(EventLevel.Informational, "Current camera instance matches with the camera in the camera list in ResumeSleepOrHibernate ");
                        SetSelectedDevice(device);

                        break;
                    }
                    else
                    {
                        if (ReferenceEquals(device, Devices[Devices.Count - 1]))
                        {
                            SetSelectedDevice(Devices[0]);
                            _logger.WriteLog(EventLevel.Informational, "First Device is selected for Camera Streaming in ResumeSleepOrHibernate");
                        }
                    }
                }
            }
            // Cleared after the selection, so the next CameraMessage takes the normal paths
            // instead of resuming again.
            ApplicationSetter.ResumeFromSleep = false;
        }

        /// <summary>
        /// Notification from TabHost about camera device change occurred
        /// </summary>
        /// <param name="recipient">Source event</param>
        /// <param name="deviceChange">Device change value</param>
        private void CameraChangeOccurred(object recipient, CameraDeviceChanged deviceChange)
        {
            try
            {
                // A camera was plugged in or removed. The list is reloaded, and the selection is
                // kept, restarted or dropped.
                if (deviceChange.CameraDeviceChange)
                {
                    _logger.WriteLog(EventLevel.Informational, "Camera Device Change occurred!!!!");
                    List<MFDevice> deviceList = _displayHandler?.CameraHandler.GetAllCameraDevices();

                    Devices = new ObservableCollection<MFDevice>(deviceList);
                    // With the window minimized or no cameras listed, the else branch below stops
                    // the stream and shows the no-camera state.
                    if (Devices.Count != 0 && !ApplicationSetter.IsMinimized)
                    {
                        // Interpolates the backing field; it holds the same collection as Devices
                        // just assigned.
                        _logger.WriteLog(EventLevel.Informational, $"Current camera count after camera change = {devices.Count}");
                        foreach (var device in Devices)
                        {
                            if (SelectedDevice != null)
                            {
                                // The selected camera is still present. It is restarted only while
                                // the camera or light page is shown, and the scan ends either way.
                                if (device.DevicePath == SelectedDevice?.DevicePath)
                                {
                                    if (ApplicationSetter.SelectedMenu == MenuTab.Camera || ApplicationSetter.SelectedMenu == MenuTab.EnhancedLight)
                                    {
                                        _logger.WriteLog(EventLevel.Informational, "Current camera instance matches with the camera in the camera list ");
                                        SetSelectedDevice(device);
                                        ErrorText = Visibility.Collapsed;
                                        CameraSettings = true;
                                        _logger.WriteLog(EventLevel.Informational, "Current camera streaming after device change");
                                    }
                                    break;
                                }
                                else
                                {
                                    // Each listed device before the match lands here, stopping the
                                    // stream and showing the no-camera message. A later match in
                                    // the same loop restarts the camera and hides the message
                                    // again.
                                    if (_displayHandler?.CameraHandler != null)
                                    {
                                        StopCamera();
                                    }
                                    ApplicationSetter.IsCameraStreaming = false;
                                    CameraImage = null;
                                    CameraSettings = false;
                                    CameraStreamError = Visibility.Collapsed;
                                    ErrorText = Visibility.Visible;
                                }
                            }
                            else if (Devices.Count != 0)
                            {
                                // No device is selected yet. On the camera or light page the first
                                // camera is selected and started. After that first iteration,
                                // later iterations compare against it in the branch above.
                                if (ApplicationSetter.SelectedMenu == MenuTab.Camera || ApplicationSetter.SelectedMenu == MenuTab.EnhancedLight)
                                {
                                    SetSelectedDevice(Devices[0]);
                                    ErrorText = Visibility.Collapsed;
                                    if (ApplicationSetter.SelectedMenu == MenuTab.Camera)
                                    {
                                        // Zoom-in is shown only on the camera page, not on the
                                        // light page.
                                        ZoomIn = Visibility.Visible;
                                    }

                                    CameraSettings = true;
                                }
                                else
                                {
                                    // Assigning the field skips the setter, so no camera starts
                                    // while another page is shown. The change is still raised so
                                    // the drop-down shows the device.
                                    selectedDevice = Devices[0];
                                    OnPropertyRaised("SelectedDevice");
                                }

                            }
                            else
                            {
                                CameraImage = null;
                                ErrorText = Visibility.Visible;
                                CameraSettings = false;

                            }

                        }

                    }
                    else
                    {
                        // The stream is stopped here without StopCamera, so the initialization
                        // handler stays subscribed and the sync timer is not stopped.
                        _displayHandler?.CameraHandler.StopCamera();
                        _logger.WriteLog(EventLevel.Informational, "Camera list is empty. No devices found");
                        CameraImage = null;
                        CameraStreamError = Visibility.Collapsed;
                        ErrorText = Visibility.Visible;
                        CameraSettings = false;
                    }

                }
                else if (deviceChange.SelectedCameraChange)
                {
                    // SelectedDevice's setter sends this message on every selection. Handling it
                    // clears both error messages, enables settings and recomputes branding from
                    // the monitor name.
                    ErrorText = Visibility.Collapsed;
                    CameraSettings = true;
                    CameraStreamError = Visibility.Collapsed;
                    PolyStudioVisibility = IsPolyBrandingRequired() ? Visibility.Visible : Visibility.Hidden;
                }
            }
            catch (Exception exception)
            {
                _logger.LogException(exception);
            }
        }

        /// <summary>
        /// Stop camera
        /// </summary>
        private void StopCamera()
        {
            _displayHandler.CameraHandler?.StopCamera();
            // Removing the initialization handler means a callback raised after the stop does not
            // reach this view model. StartCamera adds the handler back.
            _displayHandler.CameraHandler.OnCameraInitialized -= OnCameraInitialized;
            // Cleared even if the handler was null and nothing was stopped.
            ApplicationSetter.IsCameraStreaming = false;

            // Stop OSD Sync
            if (SelectedDevice != null && SelectedDevice.Name == "IXVEVO Display 5MP AI HDR camera" && SelectedDevice.DevicePath.Contains("vid_03f0&pid_06b5"))
            {
                // Stopped under the same device check that started it in StartCamera.
                OSDSyncTimer?.Stop();
            }
        }

        /// <summary>
        /// Method to call OSD sync for AI HDR Camera v2 periodically using a timer
        /// </summary>
        private void SyncOsd()
        {
            // Stops any earlier timer before replacing it, so only the newest instance keeps
            // firing.
            OSDSyncTimer?.Stop();
            // System.Timers.Timer raises Elapsed on a thread-pool thread every 10,000 ms, so
            // FillPanelValues runs off the UI thread.
            OSDSyncTimer = new System.Timers.Timer(10000);
            OSDSyncTimer.Elapsed += FillPanelValues;
            // Setting Enabled to true already starts the timer, and Start sets the same flag
            // again.
            OSDSyncTimer.Enabled = true;
            OSDSyncTimer?.Start();
        }

        /// <summary>
        /// Method to be invoked when sync timer has elapsed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FillPanelValues(Object sender, ElapsedEventArgs e)
        {
            // Skips the read while a reset is pending, so the timer does not load values in the
            // middle of the reset.
            if (!ApplicationSetter.IsCameraResetClicked)
                GetAICameraFeatures();
        }

        /// <summary>
        /// Get all the camera values
        /// </summary>
        private void GetValuesFromCamera()
        {
            //Get FAce AE
            GetFaceAEValue();
            //Get Brightness
            GetBrightnessValue();
            //Get Contrast
            GetContrastValue();
            //Get Saturation
            GetSaturationValue();
            //White Balance
            GetWhiteBalanceValue();
            //Tilt
            GetTiltValue();
            //Pan
            GetPanValue();
            //Zoom
            GetZoomValue();
            //Full Field of View
            GetFOVValue();
            //AI Camera Features
            GetAICameraFeatures();
        }

        /// <summary>
        /// Getting FaceAE value from camera
        /// </summary>
        private void GetFaceAEValue()
        {
            // Only a camera that the handler reports as supporting face exposure is queried.
            // Otherwise FaceAE keeps its last visibility and the toggle is raised unchanged.
            if (_displayHandler.CameraHandler.GetFaceAESupportStatus(selectedDevice?.DevicePath))
            {
                // If the handler can read the status, later writes go through the handler. If not,
                // the static fallback API is tried, and when it succeeds, later writes go through
                // that API instead.
                if (_displayHandler.CameraHandler.GetFaceAEStatus(selectedDevice.DevicePath, out bool status))
                {
                    isSunPlusCamera = true;
                    FaceAE = Visibility.Visible;
                    // For the one device path checked here, the toggle comes from the value saved
                    // in the registry rather than from the camera. It defaults to on when nothing
                    // has been saved yet.
                    if (selectedDevice.DevicePath.Contains("vid_0408&pid_5455"))
                    {
                        if (RegistryHandler.CheckKeyNameExistance("vid_0408&pid_5455",
                                  faceAeText, "SOFTWARE\\IXVEVO\\DisplayCenter"))
                        {
                            // The stored value is converted with Convert.ToBoolean, which accepts
                            // "True" or "False" text and throws on other strings.
                            bool faceAEStatus = Convert.ToBoolean(RegistryHandler.Read("vid_0408&pid_5455",
                                faceAeText, "SOFTWARE\\IXVEVO\\DisplayCenter"));
                            _logger.WriteLog(EventLevel.Informational, $"FaceAE Value from Registry: {faceAEStatus}");
                            // The backing field is set rather than the property, so loading the
                            // value does not write it back to the camera or the registry.
                            faceAEToggle = faceAEStatus;
                        }
                        else
                        {
                            faceAEToggle = true;
                        }
                    }
                    else
                    {
                        faceAEToggle = status;
                        _logger.WriteLog(EventLevel.Informational, $"Face AE available in SunPlus Camera API value: {status}");
                    }
                }
                else if (RealtekCameraApi.GetFaceAE(ref status))
                {
                    // The fallback API call receives status by ref, still holding the false that
                    // the failed handler read left in it.
                    isSunPlusCamera = false;
                    FaceAE = Visibility.Visible;
                    faceAEToggle = status;
                    _logger.WriteLog(EventLevel.Informational, "Face AE available in Realtek Camera API");
                }
                else
                {
                    FaceAE = Visibility.Collapsed;
                    _logger.WriteLog(EventLevel.Informational, "No Face AE available in Realtek Camera API");
                }
            }
            // Raised in every case, so the bound toggle refreshes even though only the backing
            // field changed.
            OnPropertyRaised("FaceAEToggle");
        }

        /// <summary>
        /// Getting brightness value from camera
        /// </summary>
        private void GetBrightnessValue()
        {
            // Limits and the current value come from the handler. The value goes into the field,
            // so the setter's device write is skipped and BrightnessPercentage keeps its previous
            // value.
            _displayHandler.CameraHandler.GetBrightnessStatus(selectedDevice?.DevicePath, out PropertyValue brightnessValue);
            if (brightnessValue?.Available == true)
            {
                MinBrightness = brightnessValue.Min;
                MaxBrightness = brightnessValue.Max;
                CameraBrightness = true;
                selectedBrightness = brightnessValue.Default;
            }
            else
            {
                // When brightness is unsupported, only the flag changes. The old limits and value
                // remain and are raised again below.
                CameraBrightness = false;
            }
            OnPropertyRaised("SelectedBrightness");
        }

        /// <summary>
        /// Getting contrast value from camera
        /// </summary>
        private void GetContrastValue()
        {
            // Same pattern as brightness: the limits go through the properties, the value goes
            // into the field, and the percentage is not recomputed.
            _displayHandler.CameraHandler.GetContrastStatus(selectedDevice?.DevicePath, out PropertyValue contrastValue);
            if (contrastValue?.Available == true)
            {
                MinContrast = contrastValue.Min;
                MaxContrast = contrastValue.Max;
                CameraContrast = true;
                selectedContrast = contrastValue.Default;
            }
            else
            {
                CameraContrast = false;
            }
            OnPropertyRaised("SelectedContrast");
        }

        /// <summary>
        /// Getting saturation value from camera
        /// </summary>
        private void GetSaturationValue()
        {
            // Same pattern as brightness and contrast, for saturation.
            _displayHandler.CameraHandler.GetSaturationStatus(selectedDevice?.DevicePath, out PropertyValue saturationValue);
            if (saturationValue?.Available == true)
            {
                MinSaturation = saturationValue.Min;
                MaxSaturation = saturationValue.Max;
                CameraSaturation = true;
                selectedSaturation = saturationValue.Default;
            }
            else
            {
                CameraSaturation = false;
            }
            OnPropertyRaised("SelectedSaturation");
        }

        /// <summary>
        /// Getting whitebalance value from camera
        /// </summary>
        private void GetWhiteBalanceValue()
        {
            // Reads the range, the value and the auto/manual flag. The slider is enabled only in
            // manual mode.
            _displayHandler.CameraHandler.GetWhiteBalanceStatus(selectedDevice?.DevicePath, out PropertyValue whitebalanceValue);
            CameraEnums.VideoProcAmpFlags whiteBalanceToggleValue = default;
            if (whitebalanceValue?.Available == true)
            {
                MinWhiteBalance = whitebalanceValue.Min;
                MaxWhiteBalance = whitebalanceValue.Max;
                CameraWhiteBalance = true;
                // A default below the minimum is raised to the minimum. For example, Min 2800 with
                // Default 0 gives 2800.
                selectedWhiteBalance = whitebalanceValue.Default < whitebalanceValue.Min ? whitebalanceValue.Min : whitebalanceValue.Default;
                // whiteBalanceToggleValue starts at the enum default and is compared with Auto
                // after the call fills it.
                _displayHandler.CameraHandler.GetVideoControlFlag(selectedDevice.DevicePath,
                    CameraEnums.VideoProcAmpProperty.VideoProcAmp_WhiteBalance, out whiteBalanceToggleValue);

                // This goes through the property setter, so if the mode differs from the stored
                // one it is also written to the camera, sending TRUE for auto or the current white
                // balance for manual.
                WhiteBalanceToggle = whiteBalanceToggleValue == CameraEnums.VideoProcAmpFlags.Auto ? TRUE : FALSE;
                if (WhiteBalanceToggle == TRUE)
                {
                    EnableWhiteBalance = false;
                }
                else
                {
                    EnableWhiteBalance = true; // manual, enable slider
                }

                AutoWhiteBalanceEnable = Visibility.Visible;
            }
            else
            {
                // When white balance is unsupported, the slider is disabled and the auto switch is
                // collapsed. WhiteBalanceToggle keeps its last value.
                CameraWhiteBalance = false;
                EnableWhiteBalance = false;
                AutoWhiteBalanceEnable = Visibility.Collapsed;
            }

            OnPropertyRaised("SelectedWhiteBalance");
        }

        /// <summary>
        /// Getting tilt value from camera
        /// </summary>
        private void GetTiltValue()
        {
            // Reads the tilt range, step and current value into fields. When tilt is unsupported,
            // both tilt buttons are hidden and the old limits stay.
            _displayHandler.CameraHandler.GetTiltStatus(selectedDevice?.DevicePath, out PropertyValue tiltValue);
            if (tiltValue?.Available == true)
            {
                MinTiltValue = tiltValue.Min;
                MaxTiltValue = tiltValue.Max;
                TiltStepValue = tiltValue.SteppingDelta;
                selectedTiltValue = tiltValue.Default;
            }
            else
            {
                TiltUp = Visibility.Collapsed;
                TiltDown = Visibility.Collapsed;
            }
            OnPropertyRaised("SelectedTiltValue");
        }

        /// <summary>
        /// Getting pan Value value from camera
        /// </summary>
        private void GetPanValue()
        {
            // Reads the pan range, step and current value into fields. When pan is unsupported,
            // both pan buttons are hidden and the old limits stay.
            _displayHandler.CameraHandler.GetPanStatus(selectedDevice?.DevicePath, out PropertyValue panValue);
            if (panValue?.Available == true)
            {
                MinPanValue = panValue.Min;
                MaxPanValue = panValue.Max;
                PanStepValue = panValue.SteppingDelta;
                selectedPanValue = panValue.Default;
            }
            else
            {
                PanLeft = Visibility.Collapsed;
                PanRight = Visibility.Collapsed;
            }
            OnPropertyRaised("SelectedPanValue");
        }

        /// <summary>
        /// Getting zoom value from camera
        /// </summary>
        private void GetZoomValue()
        {
            // Fills the zoom range, step and current value. The result is held in a local,
            // separate from the zoomValue field that OnCameraInitialized uses.
            _displayHandler.CameraHandler.GetZoomStatus(selectedDevice?.DevicePath, out PropertyValue zoomValue);
            if (zoomValue?.Available == true)
            {
                MinZoomValue = zoomValue.Min;
                MaxZoomValue = zoomValue.Max;
                selectedZoomValue = zoomValue.Default;
                ZoomStepValue = zoomValue.SteppingDelta;
                // The FOV preset buttons show only for the device path checked here.
                FOVVisibility = (selectedDevice.DevicePath.Contains("vid_0408&pid_5455")) ? Visibility.Visible : Visibility.Collapsed;
                ZoomSlider = Visibility.Visible;
                // Zoom-in is shown only on the camera page and only while auto framing is off.
                if (ApplicationSetter.SelectedMenu == MenuTab.Camera && !AutoFrameToggle)
                {
                    ZoomIn = Visibility.Visible;
                }
            }
            else
            {
                // A camera without zoom gets 0 for both limits. RefreshCameraControls treats Min
                // and Max both 0 as having no zoom and keeps the slider hidden.
                MinZoomValue = 0;
                MaxZoomValue = 0;
                selectedZoomValue = 0;
                ZoomIn = Visibility.Collapsed;
                ZoomOut = Visibility.Collapsed;
                FOVVisibility = Visibility.Collapsed;
                HPPVRectVisibility = Visibility.Visible;
                ZoomSlider = Visibility.Collapsed;
            }
            OnPropertyRaised("SelectedZoomValue");
        }

        /// <summary>
        /// Getting Full Field of View value from camera
        /// </summary>
        private void GetFOVValue()
        {
            // Reads the current field-of-view preset and reselects its toggle. The FOV setters
            // reset pan, tilt and zoom, so the values loaded earlier are saved first and restored
            // afterwards.
            var currZoomValue = default(int);
            var currPanValue = default(int);
            var currTiltValue = default(int);
            CameraEnums.FOVType fovStatus = default;
            // The call returns whether the preset could be read, and fovStatus receives the preset
            // itself.
            var fovValue = _displayHandler.CameraHandler.GetFOVValue(selectedDevice?.DevicePath, out fovStatus);
            if (fovValue)
            {
                currZoomValue = SelectedZoomValue;
                currPanValue = SelectedPanValue;
                currTiltValue = SelectedTiltValue;
                // Each case goes through a setter, which writes the preset to the camera, sends
                // pan 0 and tilt 0, and moves zoom to that preset's floor.
                switch (fovStatus)
                {
                    case CameraEnums.FOVType.WIDE:
                        FOVWide = true;
                        break;
                    case CameraEnums.FOVType.MEDIUM:
                        FOVMedium = true;
                        break;
                    case CameraEnums.FOVType.NARROW:
                        FOVNarrow = true;
                        break;
                }
                // Restored through the fields, so the camera is not written again. Pan and tilt
                // are restored only when nonzero, because the preset setter already left them at
                // 0.
                selectedZoomValue = currZoomValue;
                if (currPanValue != 0)
                {
                    selectedPanValue = currPanValue;
                }
                if (currTiltValue != 0)
                {
                    selectedTiltValue = currTiltValue;
                }
                OnPropertyRaised("SelectedZoomValue");
                OnPropertyRaised("SelectedPanValue");
                OnPropertyRaised("SelectedTiltValue");
                // At minimum zoom the pan and tilt buttons are hidden, as in SelectedZoomValue's
                // setter. Above it, each button shows while its value is inside its limits.
                if (currZoomValue == MinZoomValue)
                {
                    PanLeft = Visibility.Collapsed;
                    PanRight = Visibility.Collapsed;
                    TiltDown = Visibility.Collapsed;
                    TiltUp = Visibility.Collapsed;
                }
                else
                {
                    SetPanVisibility();
                    SetTiltVisibility();
                }
            }
            else
            {
                // When the preset cannot be read, wide is marked in the field only, so no preset
                // is sent to the camera.
                fovWide = true;
                OnPropertyRaised("FOVWide");
            }

            // Auto framing overrides every visibility set above and hides the manual controls
            // again.
            if (AutoFrameToggle)
            {
                HideCameraPreviewControls();
            }
        }

        /// <summary>
        /// Setting the Zoom Pan and Tilt buttons visibility
        /// </summary>
        public void RefreshCameraControls()
        {
            // Does nothing while auto framing is on. Above minimum zoom, it shows each arrow whose
            // value is not at the limit in its direction; apart from zoom-in at maximum, it never
            // hides a button that is already visible.
            if (!AutoFrameToggle)
            {
                if (SelectedDevice != null && selectedZoomValue > MinZoomValue)
                {
                    // These are equality tests, not < or >. For example, with a pan range of
                    // -10..10 and a value of 10, PanRight is left as it was rather than shown.
                    if (SelectedPanValue != MaxPanValue) { PanRight = Visibility.Visible; }
                    if (SelectedPanValue != MinPanValue) { PanLeft = Visibility.Visible; }
                    if (SelectedTiltValue != MaxTiltValue) { TiltDown = Visibility.Visible; }
                    if (SelectedTiltValue != MinTiltValue) { TiltUp = Visibility.Visible; }
                    if (SelectedZoomValue != MaxZoomValue) { ZoomIn = Visibility.Visible; }
                    else
                    {
                        ZoomIn = Visibility.Collapsed;
                    }
                    if (SelectedZoomValue != MinZoomValue) { ZoomOut = Visibility.Visible; }
                }
                else if (SelectedDevice != null && MinZoomValue == 0 && MaxZoomValue == 0)
                {
                    // Min and Max both 0 is what GetZoomValue stores for a camera without zoom,
                    // and the early return keeps the slider hidden.
                    ZoomSlider = Visibility.Collapsed;
                    ZoomIn = Visibility.Collapsed;
                    return;
                }
                // Reached above minimum zoom, or at minimum zoom when the camera has a real zoom
                // range, so the slider shows in both cases.
                ZoomSlider = Visibility.Visible;
            }
        }

        /// <summary>
        /// Getting the AI Camera Features from camera
        /// </summary>
        private void GetAICameraFeatures()
        {
            // Called from the initialization path and from the sync timer's thread. The lock keeps
            // the two from reading and setting the toggle fields at the same time.
            lock (lockobj)
            {
                // Only a device whose name and path both match the fixed strings gets the AI
                // toggles. For any other device the AI section is collapsed.
                if (SelectedDevice != null && SelectedDevice.Name == "IXVEVO Display 5MP AI HDR camera" && SelectedDevice.DevicePath.Contains("vid_03f0&pid_06b5"))
                {
                    FaceAE = Visibility.Visible;
                    AICameraFeatures = Visibility.Visible;
                    // HDR is read last because it then forces face exposure off and disabled when
                    // HDR is on, overriding the face exposure value just read.
                    GetAIFaceAEValue();
                    GetAIAutoFramingValue();
                    GetAIBackgroundBlurValue();
                    GetAIHdrValue();
                }
                else
                {
                    AICameraFeatures = Visibility.Collapsed;
                }

                if (AutoFrameToggle)
                {
                    HideCameraPreviewControls();
                }
            }
        }

        /// <summary>
        /// Reads face exposure for the AI camera into the field only, so loading does not write it
        /// back. Without a device path, the toggle is raised unchanged.
        /// </summary>
        private void GetAIFaceAEValue()
        {
            bool status = false;

            if (selectedDevice?.DevicePath != null)
            {
                _displayHandler.CameraHandler.GetAICameraFaceAEStatus(selectedDevice.DevicePath, out status);
                faceAEToggle = status;
            }
            OnPropertyRaised("FaceAEToggle");
        }

        /// <summary>
        /// Tries the device API by path first, then falls back to reading the monitor over VCP by
        /// serial number. If both fail, the field keeps its previous value.
        /// </summary>
        private void GetAIAutoFramingValue()
        {
            bool status = false;
            SubVcpFunction result = default;
            if (selectedDevice?.DevicePath != null && _displayHandler.CameraHandler.GetAICameraAutoFramingStatus(selectedDevice.DevicePath, out status))
            {
                autoFrameToggle = status;
            }
            else if (_displayHandler.CameraHandler.GetAICameraAutoFramingWithVCP(_monitorDetail.SerialNum, out result))
            {
                // The VCP reply is compared as an int with the on value, so any other reply,
                // including the off value, counts as off.
                autoFrameToggle = (int)result == (int)SubVcpFunction.CameraAutoFramingOn;
            }
            OnPropertyRaised("AutoFrameToggle");
        }

        /// <summary>
        /// Same API-then-VCP order as auto framing, for background blur.
        /// </summary>
        private void GetAIBackgroundBlurValue()
        {
            bool status = false;
            SubVcpFunction result = default;
            if (selectedDevice?.DevicePath != null && _displayHandler.CameraHandler.GetAICameraBGBlurStatus(selectedDevice.DevicePath, out status))
            {
                backgroundBlurToggle = status;
            }
            else if (_displayHandler.CameraHandler.GetAICameraBGBlurWithVCP(_monitorDetail.SerialNum, out result))
            {
                // Only the blur-on value counts as on. Any other VCP reply turns the toggle off.
                backgroundBlurToggle = (int)result == (int)SubVcpFunction.BackgroundBlurOn;
            }
            OnPropertyRaised("BackgroundBlurToggle");
        }

        /// <summary>
        /// Same API-then-VCP order, for HDR, followed by the face exposure rule.
        /// </summary>
        private void GetAIHdrValue()
        {
            bool status = false;
            SubVcpFunction result = default;
            if (selectedDevice?.DevicePath != null && _displayHandler.CameraHandler.GetAICameraHDRStatus(selectedDevice.DevicePath, out status))
            {
                cameraHDRToggle = status;
            }
            else if (_displayHandler.CameraHandler.GetAICameraHDRWithVCP(_monitorDetail.SerialNum, out result))
            {
                cameraHDRToggle = (int)result == (int)SubVcpFunction.HdrOn;
            }
            OnPropertyRaised("CameraHDRToggle");

            // FaceAEToggle is set through the property, so when HDR is on, off is written to the
            // camera. FaceAEEnable's own setter also keeps itself false for the AI camera while
            // HDR is on.
            if (CameraHDRToggle)
            {
                FaceAEToggle = false;
                FaceAEEnable = false;
            }
            else
            {
                FaceAEEnable = true;
            }
        }

        /// <summary>
        /// Setting selected device
        /// </summary>
        /// <param name="dsDevice"></param>

        private void SetSelectedDevice(MFDevice dsDevice)
        {
            // Dispatcher.Invoke waits until the setter has finished on the UI thread, and runs it
            // inline when already on that thread, so the restart is complete before this method
            // returns.
            UIDispatcher.Invoke(new System.Action(() =>
            {
                SelectedDevice = dsDevice;
            }));
        }

        /// <summary>
        /// /Bind the button click commands with methods
        /// </summary>
        private void BindButtonCommands()
        {
            // Each command is enabled from the start. The step methods themselves stop at the
            // limits.
            ZoominClick = new ButtonCommandBinding(PerformZoomIn)
            {
                IsEnabled = true
            };

            ZoomoutClick = new ButtonCommandBinding(PerformZoomOut)
            {
                IsEnabled = true
            };

            TiltUpClick = new ButtonCommandBinding(PerformTiltUp)
            {
                IsEnabled = true
            };

            TiltDownClick = new ButtonCommandBinding(PerformTiltDown)
            {
                IsEnabled = true
            };

            PanLeftClick = new ButtonCommandBinding(PerformPanLeft)
            {
                IsEnabled = true
            };

            PanRightClick = new ButtonCommandBinding(PerformPanRight)
            {
                IsEnabled = true
            };
        }

        private void PerformZoomIn()
        {
            // Steps only while below the maximum. Whether a step is allowed depends on the value
            // before the step, not after.
            if (SelectedZoomValue < MaxZoomValue)
            {
                // The compound assignment calls the setter, which sends the new zoom and updates
                // the buttons. The outer assignment then sees an equal value and does nothing.
                SelectedZoomValue = SelectedZoomValue += ZoomStepValue;
            }
        }

        private void PerformZoomOut()
        {
            // Steps only while above the minimum, using the same step as zoom-in.
            if (SelectedZoomValue > MinZoomValue)
            {
                SelectedZoomValue = SelectedZoomValue -= ZoomStepValue;
            }
        }

        private void PerformTiltDown()
        {
            // Tilt down adds the step and tilt up subtracts it, matching SetTiltVisibility, which
            // shows TiltDown while the value is below MaxTiltValue.
            if (SelectedTiltValue < MaxTiltValue)
            {
                SelectedTiltValue = SelectedTiltValue += TiltStepValue;
            }
        }

        private void PerformTiltUp()
        {
            if (SelectedTiltValue > MinTiltValue)
            {
                SelectedTiltValue = SelectedTiltValue -= TiltStepValue;
            }
        }

        private void PerformPanRight()
        {
            // Pan right adds the step and pan left subtracts it, matching SetPanVisibility.
            if (SelectedPanValue < MaxPanValue)
            {
                SelectedPanValue = SelectedPanValue += PanStepValue;
            }
        }

        private void PerformPanLeft()
        {
            if (SelectedPanValue > MinPanValue)
            {
                SelectedPanValue = SelectedPanValue -= PanStepValue;
            }
        }

        /// <summary>
        /// Collapses every pan, tilt and zoom control. It runs when a stream starts, when an error
        /// panel shows, and while auto framing is on.
        /// </summary>
        private void HideCameraPreviewControls()
        {
            PanRight = Visibility.Collapsed;
            PanLeft = Visibility.Collapsed;
            TiltDown = Visibility.Collapsed;
            TiltUp = Visibility.Collapsed;
            ZoomIn = Visibility.Collapsed;
            ZoomOut = Visibility.Collapsed;
            ZoomSlider = Visibility.Collapsed;
        }

        private void SetPanVisibility()
        {
            // Right shows while below the maximum and left while above the minimum. For example, a
            // range of -10..10 at value 10 shows only left.
            PanRight = selectedPanValue < MaxPanValue ? Visibility.Visible : Visibility.Collapsed;
            PanLeft = selectedPanValue > MinPanValue ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SetTiltVisibility()
        {
            // Down shows while below the maximum and up while above the minimum, the same rule as
            // pan.
            TiltDown = selectedTiltValue < MaxTiltValue ? Visibility.Visible : Visibility.Collapsed;
            TiltUp = selectedTiltValue > MinTiltValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Execute Face AE Sunplus API in a separate thread
        /// </summary>
        private void SetSunPlusFaceAE()
        {
            // The write runs on a thread-pool task, and Wait blocks the caller until it finishes,
            // so the result is known before deciding whether to save it.
            bool status = false; 
            Task.Run(() => status = _displayHandler.CameraHandler.SetFaceAEStatus(selectedDevice.DevicePath, faceAEToggle)).Wait();
            if (!status)
            {
                _logger.WriteLog(EventLevel.Error, "CameraViewModel::FaceAEToggle - " + $"FaceAE status failed for SunPlus camera, Status:{faceAEToggle}");
            }
            else
            {
                // Only for this device path is a successful value saved in the registry, where
                // GetFaceAEValue reads it back on the next load.
                if (selectedDevice.DevicePath.Contains("vid_0408&pid_5455"))
                {
                    RegistryHandler.Write("vid_0408&pid_5455", faceAeText, faceAEToggle, "SOFTWARE\\IXVEVO\\DisplayCenter");
                }
            }
        }

        #endregion

        #region DS.NET Properties

        /// <summary>
        ///  Binding Devices
        /// </summary>
        private ObservableCollection<MFDevice> devices = new ObservableCollection<MFDevice>();
        /// <summary>
        /// Replaced as a whole on each refresh, and the setter raises the change so the drop-down
        /// rebinds.
        /// </summary>
        public ObservableCollection<MFDevice> Devices
        {
            get { return devices; }
            set
            {
                devices = value;
                OnPropertyRaised("Devices");
            }
        }

        /// <summary>
        ///  Image of the camera
        /// </summary>
        private WriteableBitmap cameraImage;
        /// <summary>
        /// Set from the handler's started event. Assigning null clears the preview whenever an
        /// error state is shown.
        /// </summary>
        public WriteableBitmap CameraImage
        {
            get { return cameraImage; }
            set
            {
                cameraImage = value;
                OnPropertyRaised("CameraImage");
            }
        }

        /// <summary>
        /// Binds the last selected camera device from drop down
        /// </summary>
        private MFDevice selectedDevice;
        /// <summary>
        /// Every non-null assignment, even of the current device, stops the stream, starts the
        /// device, rebuilds the smart-cam object and sends a selected-camera message. Assigning
        /// null only raises the change.
        /// </summary>
        public MFDevice SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                selectedDevice = value;
                if (selectedDevice != null)
                {
                    // The zoom range is captured before the start, so OnCameraInitialized can
                    // write its default back.
                    _displayHandler.CameraHandler.GetZoomStatus(selectedDevice.DevicePath, out zoomValue);
                    _displayHandler.CameraHandler?.StopCamera();
                    StartCamera(selectedDevice);
                    HPPVSmartCam = new HPPVSmartCam(new HPPVSmartCamViewModel(_displayHandler, selectedDevice, _logger));
                    // CameraChangeOccurred receives this message, clears the error panels and
                    // enables settings.
                    WeakReferenceMessenger.Default.Send(new CameraDeviceChanged()
                    {
                        SelectedCameraChange = true
                    });
                }
                OnPropertyRaised("SelectedDevice");
            }
        }

        /// <summary>
        /// Minimum Brightness Value
        /// </summary>
        private int minBrightness;
        public int MinBrightness
        {
            get { return minBrightness; }
            set
            {
                minBrightness = value;
                OnPropertyRaised("MinBrightness");
            }
        }

        /// <summary>
        /// Maximum Brightness Value
        /// </summary>
        private int maxBrightness;
        public int MaxBrightness
        {
            get { return maxBrightness; }
            set
            {
                maxBrightness = value;
                OnPropertyRaised("MaxBrightness");
            }
        }

        /// <summary>
        /// Brightness Percentage Value
        /// </summary>
        private int brightnessPercentage;
        /// <summary>
        /// Computed by SelectedBrightness's setter as the value's position within its range, from 0
        /// at Min to 100 at Max.
        /// </summary>
        public int BrightnessPercentage
        {
            get { return brightnessPercentage; }
            set
            {
                brightnessPercentage = value;
                OnPropertyRaised("BrightnessPercentage");
            }
        }

        /// <summary>
        /// Camera Brightness Flag
        /// </summary>
        private bool cameraBrightness;
        public bool CameraBrightness
        {
            get { return cameraBrightness; }
            set
            {
                cameraBrightness = value;
                OnPropertyRaised("CameraBrightness");
            }
        }

        /// <summary>
        /// Selected Brightness Value
        /// </summary>
        private int selectedBrightness;
        public int SelectedBrightness
        {
            get { return selectedBrightness; }
            set
            {
                // A value of 0 always passes this check, so assigning 0 writes to the camera even
                // when 0 is already current.
                if (value != selectedBrightness || value == FALSE)
                {
                    selectedBrightness = value;
                    // Fire-and-forget write on the thread pool. The task reads the field when it
                    // runs, and its result is not observed.
                    Task.Run(() => { return _displayHandler.CameraHandler.SetBrightnessStatus(selectedDevice.DevicePath, selectedBrightness); });
                    // Percentage = 100 × (value − Min) / (Max − Min). For example, a range of
                    // -64..64 with value 0 gives 100 × 64 / 128 = 50.
                    double num = SelectedBrightness - MinBrightness;
                    double denom = MaxBrightness - MinBrightness;
                    double fraction = 100 * (num / denom);
                    // Convert.ToInt32 rounds halves to the nearest even number, so 12.5 becomes 12
                    // and 13.5 becomes 14.
                    BrightnessPercentage = Convert.ToInt32(fraction);
                    OnPropertyRaised("SelectedBrightness");
                }
            }
        }

        /// <summary>
        /// Minimum Contrast Value
        /// </summary>
        private int minContrast;
        public int MinContrast
        {
            get { return minContrast; }
            set
            {
                minContrast = value;
                OnPropertyRaised("MinContrast");
            }
        }

        /// <summary>
        /// Maximum Contrast Value
        /// </summary>
        private int maxContrast;
        public int MaxContrast
        {
            get { return maxContrast; }
            set
            {
                maxContrast = value;
                OnPropertyRaised("MaxContrast");
            }
        }

        /// <summary>
        /// Contrast Percentage Value
        /// </summary>
        private int contrastPercentage;
        public int ContrastPercentage
        {
            get { return contrastPercentage; }
            set
            {
                contrastPercentage = value;
                OnPropertyRaised("ContrastPercentage");
            }
        }

        /// <summary>
        /// Camera Contrast Flag
        /// </summary>
        private bool cameraContrast;
        public bool CameraContrast
        {
            get { return cameraContrast; }
            set
            {
                cameraContrast = value;
                OnPropertyRaised("CameraContrast");
            }
        }

        /// <summary>
        /// Selected Contrast Value
        /// </summary>
        private int selectedContrast;
        public int SelectedContrast
        {
            get { return selectedContrast; }
            set
            {
                // Unlike brightness, an unchanged value is skipped here, including 0.
                if (value != selectedContrast)
                {
                    selectedContrast = value;
                    Task.Run(() => { return _displayHandler.CameraHandler.SetContrastStatus(selectedDevice.DevicePath, selectedContrast); });

                    double num = SelectedContrast - MinContrast;
                    // Same percentage formula. For example, a range of 0..100 with value 37 gives
                    // 37.
                    double denom = (double)MaxContrast - MinContrast;
                    double fraction = 100 * (num / denom);
                    ContrastPercentage = Convert.ToInt32(fraction);
                    OnPropertyRaised("SelectedContrast");
                }
            }
        }

        /// <summary>
        /// Minimum Saturation Value
        /// </summary>
        private int minSaturation;
        public int MinSaturation
        {
            get { return minSaturation; }
            set
            {
                minSaturation = value;
                OnPropertyRaised("MinSaturation");
            }
        }

        /// <summary>
        /// Maximum Saturation Value
        /// </summary>
        private int maxSaturation;
        public int MaxSaturation
        {
            get { return maxSaturation; }
            set
            {
                maxSaturation = value;
                OnPropertyRaised("MaxSaturation");
            }
        }

        /// <summary>
        /// Saturation Percentage
        /// </summary>
        private int saturationPercentage;
        public int SaturationPercentage
        {
            get { return saturationPercentage; }
            set
            {
                saturationPercentage = value;
                OnPropertyRaised("SaturationPercentage");
            }
        }

        /// <summary>
        /// Camera Saturation Flag
        /// </summary>
        private bool cameraSaturation;
        public bool CameraSaturation
        {
            get { return cameraSaturation; }
            set
            {
                cameraSaturation = value;
                OnPropertyRaised("CameraSaturation");
            }
        }

        /// <summary>
        /// Selected Saturation Value
        /// </summary>
        private int selectedSaturation;
        public int SelectedSaturation
        {
            get { return selectedSaturation; }
            set
            {
                // Only a changed value is written and turned into a percentage, as with contrast.
                if (value != selectedSaturation)
                {
                    selectedSaturation = value;
                    Task.Run(() => { return _displayHandler.CameraHandler.SetSaturationStatus(selectedDevice.DevicePath, selectedSaturation); });
                    double num = SelectedSaturation - MinSaturation;
                    double denom = (double)MaxSaturation - MinSaturation;
                    double fraction = 100 * (num / denom);
                    SaturationPercentage = Convert.ToInt32(fraction);
                    OnPropertyRaised("SelectedSaturation");
                }
            }
        }

        /// <summary>
        /// Minimum White Balance Value
        /// </summary>
        private int minWhiteBalance;
        public int MinWhiteBalance
        {
            get { return minWhiteBalance; }
            set
            {
                minWhiteBalance = value;
                OnPropertyRaised("MinWhiteBalance");
            }
        }

        /// <summary>
        /// Maximum White Balance Value
        /// </summary>
        private int maxWhiteBalance;
        public int MaxWhiteBalance
        {
            get { return maxWhiteBalance; }
            set
            {
                maxWhiteBalance = value;
                OnPropertyRaised("MaxWhiteBalance");
            }
        }

        /// <summary>
        /// Camera White Balance Flag
        /// </summary>
        private bool cameraWhiteBalance;
        public bool CameraWhiteBalance
        {
            get { return cameraWhiteBalance; }
            set
            {
                cameraWhiteBalance = value;
                OnPropertyRaised("CameraWhiteBalance");
            }
        }

        /// <summary>
        /// Enable/Disable White Balance Slider
        /// </summary>
        private bool enableWhiteBalance;
        public bool EnableWhiteBalance
        {
            get { return enableWhiteBalance; }
            set
            {
                enableWhiteBalance = value;
                OnPropertyRaised("EnableWhiteBalance");
            }
        }

        /// <summary>
        /// Sets White Balance Visibility
        /// </summary>
        private Visibility autoWhiteBalanceEnable;
        public Visibility AutoWhiteBalanceEnable
        {
            get { return autoWhiteBalanceEnable; }
            set
            {
                autoWhiteBalanceEnable = value;
                OnPropertyRaised("AutoWhiteBalanceEnable");
            }
        }

        private Visibility polyStudioVisibility;
        public Visibility PolyStudioVisibility
        {
            get { return polyStudioVisibility; }
            set
            {
                polyStudioVisibility = value;
                OnPropertyRaised("PolyStudioVisibility");
            }
        }

        /// <summary>
        /// White Balance enable/disable toggle
        /// </summary>
        private int whiteBalanceToggle;
        public int WhiteBalanceToggle
        {
            get { return whiteBalanceToggle; }
            set
            {
                // An unchanged mode returns early, so reading back the same mode causes no camera
                // write.
                if (whiteBalanceToggle == value)
                {
                    return;
                }
                whiteBalanceToggle = value;
                // The slider is enabled only in manual mode, meaning any value other than TRUE.
                EnableWhiteBalance = Convert.ToBoolean(value!=TRUE);
                var WhiteBalanceToggleValue = _displayHandler?.CameraHandler;
                if ( WhiteBalanceToggleValue != null)
                {
                    // In manual mode the current white balance is sent. In auto mode TRUE (1) is
                    // passed as the value argument. Any exception is logged inside the task.
                    Task.Run(() =>
                    {
                        try
                        {
                            // Enabling auto, UI disables slider
                            _displayHandler.CameraHandler.SetWhiteBalanceStatus(selectedDevice.DevicePath, value != TRUE ? selectedWhiteBalance : TRUE);
                        }
                        catch (Exception ex)
                        {
                            _logger?.LogException(ex);
                        }
                    }
                    );
                }

                OnPropertyRaised("WhiteBalanceToggle");
            }
        }

        /// <summary>
        /// Selected White Balance Value
        /// </summary>
        private int selectedWhiteBalance;
        public int SelectedWhiteBalance
        {
            get { return selectedWhiteBalance; }
            set
            {
                if (value != selectedWhiteBalance)
                {
                    selectedWhiteBalance = value;
                    // Written even while auto mode is on, because this setter does not check
                    // WhiteBalanceToggle.
                    Task.Run(() => { return _displayHandler.CameraHandler.SetWhiteBalanceStatus(selectedDevice.DevicePath, selectedWhiteBalance); });
                    OnPropertyRaised("SelectedWhiteBalance");
                }
            }
        }

        /// <summary>
        /// Minimum Pan Value
        /// </summary>
        private int minPanValue;
        public int MinPanValue
        {
            get { return minPanValue; }
            set
            {
                minPanValue = value;
                OnPropertyRaised("MinPanValue");
            }
        }

        /// <summary>
        /// Maximum Pan Value
        /// </summary>
        private int maxPanValue;
        public int MaxPanValue
        {
            get { return maxPanValue; }
            set
            {
                maxPanValue = value;
                OnPropertyRaised("MaxPanValue");
            }
        }

        /// <summary>
        /// Selected Pan Value
        /// </summary>
        private int selectedPanValue;
        public int SelectedPanValue
        {
            get { return selectedPanValue; }
            set
            {
                if (selectedPanValue != value)
                {
                    selectedPanValue = value;
                    // The task reads selectedPanValue when it runs rather than when it is queued,
                    // while the arrow visibility updates right away.
                    Task.Run(() => { return _displayHandler.CameraHandler.SetPanStatus(selectedDevice.DevicePath, selectedPanValue); });
                    SetPanVisibility();
                    OnPropertyRaised("SelectedPanValue");
                }
            }
        }

        /// <summary>
        /// Minimum Tilt Value
        /// </summary>
        private int minTiltValue;
        public int MinTiltValue
        {
            get { return minTiltValue; }
            set
            {
                minTiltValue = value;
                OnPropertyRaised("MinTiltValue");
            }
        }

        /// <summary>
        /// Maximum Tilt Value
        /// </summary>
        private int maxTiltValue;
        public int MaxTiltValue
        {
            get { return maxTiltValue; }
            set
            {
                maxTiltValue = value;
                OnPropertyRaised("MaxTiltValue");
            }
        }

        /// <summary>
        /// Selected Tilt Value
        /// </summary>
        private int selectedTiltValue;
        public int SelectedTiltValue
        {
            get { return selectedTiltValue; }
            set
            {
                if (selectedTiltValue != value)
                {
                    selectedTiltValue = value;
                    // Unlike the pan write, this one captures value itself and uses ?. on the
                    // handler.
                    Task.Run(() => { return _displayHandler.CameraHandler?.SetTiltStatus(selectedDevice.DevicePath, value); });
                    SetTiltVisibility();
                    OnPropertyRaised("SelectedTiltValue");
                }
            }
        }

        /// <summary>
        /// FOV Narrow
        /// </summary>
        private bool fovNarrow;
        /// <summary>
        /// Turning the preset on writes it to the camera, centres pan and tilt, and moves zoom to
        /// the preset floor of 120. Turning it off only records false.
        /// </summary>
        public bool FOVNarrow
        {
            get { return fovNarrow; }
            set
            {
                if (value)
                {
                    var zoomValue = default(PropertyValue);
                    _displayHandler.CameraHandler.SetFOVValue(selectedDevice.DevicePath, CameraEnums.FOVType.NARROW, out zoomValue);
                    // These go through the setters, so each one writes 0 to the camera when the
                    // value differs.
                    SelectedPanValue = 0;
                    SelectedTiltValue = 0;
                    MinZoomValue = 120;
                    // Step = ceil((Max − Min) / 5). For example, Max 500 with the floor of 120
                    // gives 380 / 5 = 76 per press.
                    refZoomStepValue = (MaxZoomValue - MinZoomValue) / (double)zoomStepCount;
                    ZoomStepValue = (int)Math.Ceiling(refZoomStepValue);
                    // While the no-camera message is showing, zoom is set through the field and
                    // written directly. This skips the setter, which would make the hidden zoom
                    // buttons visible again.
                    if (ErrorText == Visibility.Visible)
                    {
                        selectedZoomValue = 120;
                        Task.Run(() => { return _displayHandler.CameraHandler?.SetZoomStatus(selectedDevice.DevicePath, selectedZoomValue); });
                    }
                    else
                    {
                        SelectedZoomValue = 120;
                    }
                }

                fovNarrow = value;
                OnPropertyRaised("FOVNarrow");
            }
        }

        /// <summary>
        /// FOV Medium
        /// </summary>
        private bool fovMedium;
        /// <summary>
        /// Same sequence as the narrow preset, with a zoom floor of 110. For example, Max 500 gives
        /// ceil(390 / 5) = 78 per press.
        /// </summary>
        public bool FOVMedium
        {
            get { return fovMedium; }
            set
            {
                if (value)
                {
                    var zoomValue = default(PropertyValue);
                    _displayHandler.CameraHandler.SetFOVValue(selectedDevice.DevicePath, CameraEnums.FOVType.MEDIUM, out zoomValue);
                    SelectedPanValue = 0;
                    SelectedTiltValue = 0;
                    MinZoomValue = 110;
                    refZoomStepValue = (MaxZoomValue - MinZoomValue) / (double)zoomStepCount;
                    ZoomStepValue = (int)Math.Ceiling(refZoomStepValue);
                    if (ErrorText == Visibility.Visible)
                    {
                        selectedZoomValue = 110;
                        Task.Run(() => { return _displayHandler.CameraHandler.SetZoomStatus(selectedDevice.DevicePath, selectedZoomValue); });
                    }
                    else
                    {
                        SelectedZoomValue = 110;
                    }
                }

                fovMedium = value;
                OnPropertyRaised("FOVMedium");
            }
        }

        /// <summary>
        /// FOV Wide
        /// </summary>
        private bool fovWide;
        /// <summary>
        /// Same sequence with a floor of 100. For example, Max 500 gives 400 / 5 = 80 per press.
        /// GetFOVValue also selects this preset when the current one cannot be read.
        /// </summary>
        public bool FOVWide
        {
            get { return fovWide; }
            set
            {
                if (value)
                {
                    var zoomValue = default(PropertyValue);
                    _displayHandler.CameraHandler.SetFOVValue(selectedDevice.DevicePath, CameraEnums.FOVType.WIDE, out zoomValue);
                    SelectedPanValue = 0;
                    SelectedTiltValue = 0;
                    MinZoomValue = 100;
                    refZoomStepValue = (MaxZoomValue - MinZoomValue) / (double)zoomStepCount;
                    ZoomStepValue = (int)Math.Ceiling(refZoomStepValue);
                    if (ErrorText == Visibility.Visible)
                    {
                        selectedZoomValue = 100;
                        Task.Run(() => { return _displayHandler.CameraHandler.SetZoomStatus(selectedDevice.DevicePath, selectedZoomValue); });
                    }
                    else
                    {
                        SelectedZoomValue = 100;
                    }
                }

                fovWide = value;
                OnPropertyRaised("FOVWide");
            }
        }

        /// <summary>
        /// Minnimum Zoom Value
        /// </summary>
        private int minZoomValue;
        /// <summary>
        /// Read from the camera in GetZoomValue, then replaced with the preset floor by whichever
        /// FOV setter runs.
        /// </summary>
        public int MinZoomValue
        {
            get { return minZoomValue; }
            set
            {
                minZoomValue = value;
                OnPropertyRaised("MinZoomValue");
            }
        }

        /// <summary>
        /// Maximum Zoom Value
        /// </summary>
        private int maxZoomValue;
        public int MaxZoomValue
        {
            get { return maxZoomValue; }
            set
            {
                maxZoomValue = value;
                OnPropertyRaised("MaxZoomValue");
            }
        }

        /// <summary>
        /// Selected Zoom Value
        /// </summary>
        private int selectedZoomValue;
        public int SelectedZoomValue
        {
            get { return selectedZoomValue; }
            set
            {
                if (selectedZoomValue != value)
                {
                    selectedZoomValue = value;
                    // Fire-and-forget zoom write. The visibility updates below do not wait for it.
                    Task.Run(() => { return _displayHandler.CameraHandler.SetZoomStatus(selectedDevice.DevicePath, selectedZoomValue); });
                    // Below the maximum, zoom-in shows unless auto framing is on. At or above the
                    // maximum it hides and the shared max-zoom flag is set.
                    if (selectedZoomValue < MaxZoomValue)
                    {
                        if (!AutoFrameToggle) { 
                            ZoomIn = Visibility.Visible;
                            ApplicationSetter.MaximumZoomReached = false;
                        }
                    }
                    else
                    {
                        ZoomIn = Visibility.Collapsed;
                        ApplicationSetter.MaximumZoomReached = true;
                    }
                    // Above the minimum, zoom-out shows and the pan and tilt arrows follow their
                    // limits. At the minimum, zoom-out and all four arrows are hidden.
                    if (selectedZoomValue > MinZoomValue)
                    {
                        ZoomOut = Visibility.Visible;
                        SetPanVisibility();
                        SetTiltVisibility();
                    }
                    else
                    {
                        ZoomOut = Visibility.Collapsed;
                        PanLeft = Visibility.Collapsed;
                        PanRight = Visibility.Collapsed;
                        TiltUp = Visibility.Collapsed;
                        TiltDown = Visibility.Collapsed;
                    }
                    OnPropertyRaised("SelectedZoomValue");
                }
            }
        }

        ///<summary>  
        /// Set Face AE visibility
        ///</summary> 
        private Visibility faceAE = Visibility.Collapsed;
        public Visibility FaceAE
        {
            get { return faceAE; }
            set
            {
                faceAE = value;
                OnPropertyRaised("FaceAE");
            }
        }

        ///<summary>  
        /// Set AI Camera Features visibility
        ///</summary> 
        private Visibility aiCameraFeatures = Visibility.Collapsed;
        public Visibility AICameraFeatures
        {
            get { return aiCameraFeatures; }
            set
            {
                aiCameraFeatures = value;
                OnPropertyRaised("AICameraFeatures");
            }
        }

        /// <summary>
        /// Face AE toggle
        /// </summary>
        private bool faceAEToggle;
        /// <summary>
        /// A change goes through one of three paths: the AI camera API; the handler path chosen by
        /// GetFaceAEValue, which blocks until done; or the static fallback API, whose failure is
        /// only logged.
        /// </summary>
        public bool FaceAEToggle
        {
            get { return faceAEToggle; }
            set
            {
                if (faceAEToggle != value)
                {
                    faceAEToggle = value;
                    if (SelectedDevice != null && SelectedDevice.Name == "IXVEVO Display 5MP AI HDR camera" && SelectedDevice.DevicePath.Contains("vid_03f0&pid_06b5"))
                    {
                        _displayHandler.CameraHandler.SetAICameraFaceAEStatus(SelectedDevice.DevicePath, faceAEToggle);
                    }
                    else if (isSunPlusCamera)
                    {
                        SetSunPlusFaceAE();
                    }
                    else if(!RealtekCameraApi.SetFaceAE(faceAEToggle))
                    {
                        _logger.WriteLog(EventLevel.Error, $"FaceAE status failed for Realtek camera, Status:{faceAEToggle}");
                    }

                    OnPropertyRaised("FaceAEToggle");
                }
            }
        }

        /// <summary>
        /// Auto framing toggle
        /// </summary>
        private bool autoFrameToggle;
        /// <summary>
        /// Turning it on hides the manual controls. Turning it off shows zoom and resets tilt to 0,
        /// pan to 0 and zoom to 100 through the setters, which write each value to the camera.
        /// </summary>
        public bool AutoFrameToggle
        {
            get { return autoFrameToggle; }
            set
            {
                if (autoFrameToggle != value)
                {
                    autoFrameToggle = value;
                    if (value)
                    {
                        HideCameraPreviewControls();
                        ApplicationSetter.IsAutoframingOn = true;
                    }
                    else
                    {
                        ZoomSlider = Visibility.Visible;
                        ZoomIn = Visibility.Visible;
                        SelectedTiltValue = 0;
                        SelectedPanValue = 0;
                        // 100 matches the wide preset's floor. For example, with Min 120 left by
                        // the narrow preset, 100 is not above Min, so the setter hides zoom-out
                        // and the arrows.
                        SelectedZoomValue = 100;
                        ApplicationSetter.IsAutoframingOn = false;

                    }
                    OnPropertyRaised("AutoFrameToggle");
                    // The new state is sent by device path and then over VCP by serial number.
                    // Both calls run whatever the first result is, and each result is only logged.
                    var returnValue = _displayHandler.CameraHandler.SetAICameraAutoFramingStatus(SelectedDevice.DevicePath, autoFrameToggle);
                    _logger.WriteLog(EventLevel.Informational, $"Camera AI Features,{"AutoFraming"} has been set to {(autoFrameToggle ? "On" : "Off")}, through API. Result - {returnValue}");
                    returnValue = _displayHandler.CameraHandler.SetAICameraAutoFramingWithVCP(_monitorDetail.SerialNum, autoFrameToggle ? SubVcpFunction.CameraAutoFramingOn : SubVcpFunction.CameraAutoFramingOff);
                    _logger.WriteLog(EventLevel.Informational, $"Camera AI Features,{"AutoFraming"} has been set to {(autoFrameToggle ? "On" : "Off")}, through VCP. Result - {returnValue}");
                }
            }
        }

        /// <summary>
        /// Background blur toggle
        /// </summary>
        private bool backgroundBlurToggle;
        public bool BackgroundBlurToggle
        {
            get { return backgroundBlurToggle; }
            set
            {
                if (backgroundBlurToggle != value)
                {
                    backgroundBlurToggle = value;
                    OnPropertyRaised("BackgroundBlurToggle");
                    // Same two-step write as auto framing: device API first, then VCP, with each
                    // result logged.
                    var returnValue = _displayHandler.CameraHandler.SetAICameraBGBlurStatus(SelectedDevice.DevicePath, backgroundBlurToggle);
                    _logger.WriteLog(EventLevel.Informational, $"Camera AI Features,{"BackgroundBlur"} has been set to {(backgroundBlurToggle ? "On" : "Off")}, through API. Result - {returnValue}");
                    returnValue = _displayHandler.CameraHandler.SetAICameraBGBlurWithVCP(_monitorDetail.SerialNum, backgroundBlurToggle ? SubVcpFunction.BackgroundBlurOn : SubVcpFunction.BackgroundBlurOff);
                    _logger.WriteLog(EventLevel.Informational, $"Camera AI Features,{"BackgroundBlur"} has been set to {(backgroundBlurToggle ? "On" : "Off")}, through VCP. Result - {returnValue}");

                }
            }
        }

        /// <summary>
        /// Camera HDR toggle
        /// </summary>
        private bool cameraHDRToggle;
        public bool CameraHDRToggle
        {
            get { return cameraHDRToggle; }
            set
            {
                if (cameraHDRToggle != value)
                {
                    cameraHDRToggle = value;
                    OnPropertyRaised("CameraHDRToggle");

                    // Turning HDR on also turns face exposure off, which is a camera write through
                    // FaceAEToggle, and disables its toggle.
                    if (cameraHDRToggle)
                    {
                        FaceAEToggle = false;
                        FaceAEEnable = false;
                    }
                    else
                    {
                        FaceAEEnable = true;
                    }
                    // Unlike the other AI setters, the API call here is given the monitor serial
                    // number rather than the device path.
                    var returnValue = _displayHandler.CameraHandler.SetAICameraHDRStatus(_monitorDetail.SerialNum, cameraHDRToggle);
                    _logger.WriteLog(EventLevel.Informational, $"Camera AI Features,{"WebcamHDR"} has been set to {(cameraHDRToggle ? "On" : "Off")}, through API. Result - {returnValue}");
                    returnValue = _displayHandler.CameraHandler.SetAICameraHDRWithVCP(_monitorDetail.SerialNum, cameraHDRToggle ? SubVcpFunction.HdrOn : SubVcpFunction.HdrOff);
                    _logger.WriteLog(EventLevel.Informational, $"Camera AI Features,{"WebcamHDR"} has been set to {(cameraHDRToggle ? "On" : "Off")}. Result - {returnValue}");
                }
            }
        }
        ///<summary>  
        /// Set error text visibility
        ///</summary> 
        private Visibility errorText;
        /// <summary>
        /// The backing field starts at the enum default, Visible. Showing the message also hides
        /// all preview controls, but hiding it brings none of them back.
        /// </summary>
        public Visibility ErrorText
        {
            get { return errorText; }
            set
            {
                errorText = value;
                if (ErrorText == Visibility.Visible) { HideCameraPreviewControls(); }
                OnPropertyRaised("ErrorText");
            }
        }

        ///<summary>  
        /// Set camera stream error visibility
        ///</summary> 
        private Visibility cameraStreamError;
        /// <summary>
        /// Showing the stream-error panel hides every preview control, the same as ErrorText.
        /// </summary>
        public Visibility CameraStreamError
        {
            get { return cameraStreamError; }
            set
            {
                cameraStreamError = value;
                if (CameraStreamError == Visibility.Visible) { HideCameraPreviewControls(); }
                OnPropertyRaised("CameraStreamError");
            }
        }

        /// <summary>
        /// Camera settings flag
        /// </summary>
        private bool cameraSettings;
        /// <summary>
        /// Also sets FaceAEEnable, whose own setter can override the value to false while HDR is on
        /// for the AI camera.
        /// </summary>
        public bool CameraSettings
        {
            get { return cameraSettings; }
            set
            {
                cameraSettings = value;
                FaceAEEnable = value;
                OnPropertyRaised("CameraSettings");
            }
        }

        /// <summary>
        /// Faace AE enable flag
        /// </summary>
        private bool faceAEEnable;

        /// <summary>
        /// Stores the value, then forces false for the AI camera while HDR is on, so any path that
        /// tries to enable face exposure is overridden.
        /// </summary>
        public bool FaceAEEnable
        {
            get { return faceAEEnable; }
            set
            {
                faceAEEnable = value;
                if (CameraHDRToggle && SelectedDevice != null && SelectedDevice.Name == "IXVEVO Display 5MP AI HDR camera" && SelectedDevice.DevicePath.Contains("vid_03f0&pid_06b5"))
                {
                    faceAEEnable = false;
                }
                OnPropertyRaised("FaceAEEnable");
            }
        }

        ///<summary>  
        /// Set FOV Visibility
        ///</summary> 
        private Visibility fovVisibility = Visibility.Collapsed;
        /// <summary>
        /// Starts collapsed. GetZoomValue shows it only for one device path that has zoom.
        /// </summary>
        public Visibility FOVVisibility
        {
            get { return fovVisibility; }

            set
            {
                fovVisibility = value;
                OnPropertyRaised("FOVVisibility");
            }
        }

        ///<summary>  
        /// Set HPPV Rect visibility
        ///</summary> 
        private Visibility hppvRectVisibility;
        /// <summary>
        /// Made visible by GetZoomValue when the camera has no zoom.
        /// </summary>
        public Visibility HPPVRectVisibility
        {
            get { return hppvRectVisibility; }
            set
            {
                hppvRectVisibility = value;
                OnPropertyRaised("HPPVRectVisibility");
            }
        }

        ///<summary>  
        /// Set PanLeft visibility
        ///</summary> 
        private Visibility panLeft = Visibility.Collapsed;
        /// <summary>
        /// The four arrows start collapsed until a camera's limits have been read.
        /// </summary>
        public Visibility PanLeft
        {
            get { return panLeft; }
            set
            {
                panLeft = value;
                OnPropertyRaised("PanLeft");
            }
        }

        ///<summary>  
        /// Set PanRight visibility
        ///</summary> 
        private Visibility panRight = Visibility.Collapsed;
        public Visibility PanRight
        {
            get { return panRight; }
            set
            {
                panRight = value;
                OnPropertyRaised("PanRight");
            }
        }

        ///<summary>  
        /// Set TiltUp visibility
        ///</summary> 
        private Visibility tiltUp = Visibility.Collapsed;
        public Visibility TiltUp
        {
            get { return tiltUp; }
            set
            {
                tiltUp = value;
                OnPropertyRaised("TiltUp");
            }
        }

        ///<summary>  
        /// Set TiltDown visibility
        ///</summary> 
        private Visibility tiltDown = Visibility.Collapsed;
        public Visibility TiltDown
        {
            get { return tiltDown; }
            set
            {
                tiltDown = value;
                OnPropertyRaised("TiltDown");
            }
        }

        ///<summary>  
        /// Set ZoomIn visibility
        ///</summary> 
        private Visibility zoomIn;
        /// <summary>
        /// Starts at the enum default, Visible, unlike the arrows, which start collapsed.
        /// </summary>
        public Visibility ZoomIn
        {
            get { return zoomIn; }
            set
            {
                zoomIn = value;
                OnPropertyRaised("ZoomIn");
            }
        }

        ///<summary>  
        /// Set ZoomOut visibility
        ///</summary> 
        private Visibility zoomOut;
        /// <summary>
        /// Also starts Visible by default, until HideCameraPreviewControls or the zoom setter
        /// changes it.
        /// </summary>
        public Visibility ZoomOut
        {
            get { return zoomOut; }
            set
            {
                zoomOut = value;
                OnPropertyRaised("ZoomOut");
            }
        }

        ///<summary>  
        /// Set ZoomSlider visibility
        ///</summary> 
        private Visibility zoomSlider = Visibility.Collapsed;
        /// <summary>
        /// Starts collapsed. RefreshCameraControls, GetZoomValue and AutoFrameToggle show it.
        /// </summary>
        public Visibility ZoomSlider
        {
            get { return zoomSlider; }
            set
            {
                zoomSlider = value;
                OnPropertyRaised("ZoomSlider");
            }
        }

        private HPPVSmartCam hPPVSmartCam;
        /// <summary>
        /// Rebuilt with the current device when the view model is created and on every selection,
        /// and the change is raised so the view rebinds.
        /// </summary>
        public HPPVSmartCam HPPVSmartCam
        {
            get { return hPPVSmartCam; }
            set
            {
                hPPVSmartCam = value;
                OnPropertyRaised("HPPVSmartCam");
            }
        }

        #endregion
    }
}
