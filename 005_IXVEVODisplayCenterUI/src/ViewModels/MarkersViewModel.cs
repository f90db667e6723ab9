/*
 * Mirrors one monitor's marker overlay settings (master switch, caption safe area, safe area,
 * center cross, thirds, aspect ratio and color) into bindable properties, and sends each user
 * change to the monitor through the display handler, keyed by the monitor's serial number. Each
 * setter calls the handler first and stores the new value and raises notification only when the
 * call returns VCPErrorCode.Success, so a rejected write leaves the field at its previous value.
 * InitializeViewModelAsync reads the current settings once. StartOSDSync registers a callback for
 * each marker function with the OSD notification helper; each callback re-reads the whole settings
 * list through UpdateUI, so a change made in the monitor's own menu refreshes all seven values.
 * The settings list is positional: 0 marker, 1 caption safe area, 2 safe area, 3 center cross, 4
 * thirds, 5 aspect ratio, 6 color.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Provides view model logic for managing marker options used to display various crop guides.
    /// </summary>
    /// <remarks>The MarkersViewModel handles queries and updates for marker types such as safe area, caption
    /// safe area, center cross, and third crop guides. All status changes are reflected in property notifications to
    /// support MVVM data binding scenarios.</remarks>
    public class MarkersViewModel : ViewModelBase
    {
        /// <summary>
        /// Int values used by the status properties. Reads always produce 0 or 1. The setters
        /// compare only against TRUE, so any other value is treated as off.
        /// </summary>
        public const int TRUE = 0x1;
        public const int FALSE = 0x0;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        private readonly ILogger _logger;
        /// <summary>
        /// Used only by StartOSDSync to register the change callbacks.
        /// </summary>
        private OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Backing fields hold 0 or 1 as read from the monitor. The setters, SetInitialValues and
        /// UpdateUI write these fields directly.
        /// </summary>
        private int markerStatus;
        private int safeAreaStatus;
        private int captionSafeAreaStatus;
        private int centerCrossStatus;
        private int thirdsStatus;
        /// <summary>
        /// Bool copy of markerStatus. It is kept in step by the MarkerStatus setter and by
        /// UpdateUI.
        /// </summary>
        private bool markerEnabled;
        /// <summary>
        /// Hold the SubVcpFunction values exactly as read from positions 6 and 5 of the settings
        /// list.
        /// </summary>
        private SubVcpFunction selectedColor;
        private SubVcpFunction selectedAspectRatio;

        /// <summary>
        /// Initialize MarkersViewModel class
        /// </summary>
        public MarkersViewModel(IDisplayHandler handler, ILogger loggerInstance, MonitorDetail monitorDetail, OSDNotificationHelper oSDNotification)
        {
            _logger = loggerInstance;
            _displayHandler = handler;
            _monitorDetail = monitorDetail;
            notificationHelper = oSDNotification;
            _logger.WriteLog(EventLevel.Informational, "inside Markers ViewModel");
        }

        /// <summary>
        /// Initialize Markers ViewModel
        /// </summary>
        public async override Task InitializeViewModelAsync()
        {
            // The blocking handler reads run on a thread-pool thread. The returned task completes
            // only after SetInitialValues has finished.
            await Task.Run(() => SetInitialValues());
        }

        /// <summary>
        /// Get/Set Marker Status
        /// </summary>
        public int MarkerStatus
        {
            get => markerStatus;

            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "MarkersViewModel: MarkerStatus set operation called");

                    // An equal value returns without calling the monitor, so re-applying the
                    // current state sends nothing. For example, setting 1 while markerStatus is
                    // already 1 makes no SetMarkers call.
                    if (markerStatus != value)
                    {
                        // Only 1 sends MarkerOn. Every other value, including 0, sends MarkerOff.
                        if (value == TRUE)
                        {
                            if (_displayHandler.SetMarkers(_monitorDetail.SerialNum, SubVcpFunction.MarkerOn) == VCPErrorCode.Success)
                            {
                                markerStatus = value;
                                // MarkerEnabled changes only after the monitor accepts the write,
                                // so it tracks the confirmed state and not the requested one.
                                MarkerEnabled = true;
                                OnPropertyRaised(nameof(MarkerStatus));
                            }
                        }
                        else
                        {
                            if (_displayHandler.SetMarkers(_monitorDetail.SerialNum, SubVcpFunction.MarkerOff) == VCPErrorCode.Success)
                            {
                                markerStatus = value;
                                MarkerEnabled = false;
                                OnPropertyRaised(nameof(MarkerStatus));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A handler exception is logged and swallowed, so the binding never sees it.
                    // Because the field assignment comes after the call, the field keeps its old
                    // value.
                    _logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Get/Set Safe Area Status
        /// </summary>
        public int SafeAreaStatus
        {
            get => safeAreaStatus;
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "MarkersViewModel:Safe Area set operation called");
                    // Same write-then-store pattern as MarkerStatus, using the safe area on/off
                    // codes. Neither MarkerStatus nor MarkerEnabled is checked here.
                    if (safeAreaStatus != value)
                    {
                        if (value == TRUE)
                        {
                            if (_displayHandler.SetEBUR95SafeArea(_monitorDetail.SerialNum, SubVcpFunction.SafeAreaOn) == VCPErrorCode.Success)
                            {
                                safeAreaStatus = value;
                                OnPropertyRaised(nameof(SafeAreaStatus));
                            }
                        }
                        else
                        {
                            if (_displayHandler.SetEBUR95SafeArea(_monitorDetail.SerialNum, SubVcpFunction.SafeAreaOff) == VCPErrorCode.Success)
                            {
                                safeAreaStatus = value;
                                OnPropertyRaised(nameof(SafeAreaStatus));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Get/Set Caption Safe Area Status 
        /// </summary>
        public int CaptionSafeAreaStatus
        {
            get => captionSafeAreaStatus;
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "MarkersViewModel:Caption Safe Area set operation called");
                    // Same pattern for the caption safe area. It is independent of the plain safe
                    // area field.
                    if (captionSafeAreaStatus != value)
                    {
                        if (value == TRUE)
                        {
                            if (_displayHandler.SetEBUR95CaptionSafeArea(_monitorDetail.SerialNum, SubVcpFunction.CaptionSafeAreaOn) == VCPErrorCode.Success)
                            {
                                captionSafeAreaStatus = value;
                                OnPropertyRaised(nameof(CaptionSafeAreaStatus));
                            }
                        }
                        else
                        {
                            if (_displayHandler.SetEBUR95CaptionSafeArea(_monitorDetail.SerialNum, SubVcpFunction.CaptionSafeAreaOff) == VCPErrorCode.Success)
                            {
                                captionSafeAreaStatus = value;
                                OnPropertyRaised(nameof(CaptionSafeAreaStatus));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Get/Set Center Cross Status
        /// </summary>
        public int CenterCrossStatus
        {
            get => centerCrossStatus;
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "MarkersViewModel:Center Cross set operation called");
                    // Same pattern for the center crosshair.
                    if (centerCrossStatus != value)
                    {
                        if (value == TRUE)
                        {
                            if (_displayHandler.SetCenterCrosshair(_monitorDetail.SerialNum, SubVcpFunction.CenterCrossOn) == VCPErrorCode.Success)
                            {
                                centerCrossStatus = value;
                                OnPropertyRaised(nameof(CenterCrossStatus));
                            }
                        }
                        else
                        {
                            if (_displayHandler.SetCenterCrosshair(_monitorDetail.SerialNum, SubVcpFunction.CenterCrossOff) == VCPErrorCode.Success)
                            {
                                centerCrossStatus = value;
                                OnPropertyRaised(nameof(CenterCrossStatus));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Get/Set Thirds Status
        /// </summary>
        public int ThirdsStatus
        {
            get => thirdsStatus;
            set
            {
                try
                {
                    _logger.WriteLog(EventLevel.Informational, "MarkersViewModel:Thirds set operation called");
                    // Same pattern for the thirds guide.
                    if (thirdsStatus != value)
                    {
                        if (value == TRUE)
                        {
                            if (_displayHandler.SetThirds(_monitorDetail.SerialNum, SubVcpFunction.ThirdsOn) == VCPErrorCode.Success)
                            {
                                thirdsStatus = value;
                                OnPropertyRaised(nameof(ThirdsStatus));
                            }
                        }
                        else
                        {
                            if (_displayHandler.SetThirds(_monitorDetail.SerialNum, SubVcpFunction.ThirdsOff) == VCPErrorCode.Success)
                            {
                                thirdsStatus = value;
                                OnPropertyRaised(nameof(ThirdsStatus));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Get/Set marker enable status
        /// </summary>
        public bool MarkerEnabled
        {
            get => markerEnabled;
            set
            {
                // No equality check and no monitor call. Every assignment raises the notification,
                // even when the value is unchanged.
                markerEnabled = value;
                OnPropertyRaised(nameof(MarkerEnabled));
            }
        }

        /// <summary>
        /// Get/Set selected marker color
        /// </summary>
        public SubVcpFunction SelectedColor
        {
            get => selectedColor;
            set
            {
                // SubVcpFunction.none is never sent or stored. Unlike the status setters there is
                // no try/catch, so an exception from SetColorStatus reaches the caller.
                if (value != selectedColor && value != SubVcpFunction.none)
                {
                    if (_displayHandler.SetColorStatus(_monitorDetail.SerialNum, value) == VCPErrorCode.Success)
                    {
                        selectedColor = value;
                        OnPropertyRaised(nameof(SelectedColor));
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set selected marker aspect ratio
        /// </summary>
        public SubVcpFunction SelectedAspectRatio
        {
            get => selectedAspectRatio;
            set
            {
                // Same rule as SelectedColor: none is ignored, and the value is stored only after
                // SetAspectRatio returns Ok.
                if (value != selectedAspectRatio && value != SubVcpFunction.none)
                {
                    if (_displayHandler.SetAspectRatio(_monitorDetail.SerialNum, value) == VCPErrorCode.Success)
                    {
                        selectedAspectRatio = value;
                        OnPropertyRaised(nameof(SelectedAspectRatio));
                    }
                }
            }
        }

        /// <summary>
        /// Loads the starting state from the monitor without writing anything back to it.
        /// </summary>
        private void SetInitialValues()
        {
            if (_displayHandler.GetMarkerSettings(_monitorDetail.SerialNum, out List<SubVcpFunction> functions) == VCPErrorCode.Success)
            {
                // A list with fewer than seven entries loads nothing and logs nothing, so every
                // field keeps its default (0, false, and the enum default).
                if (functions.Count >= 7)
                {

                    // Anything other than the explicit Off code counts as on. For example,
                    // functions[0] == MarkerOn gives 1, and MarkerOff gives 0.
                    markerStatus = (functions[0] == SubVcpFunction.MarkerOff) ? 0 : 1;

                    // Only the on case is written. When the marker is off, MarkerEnabled keeps its
                    // initial false.
                    if (markerStatus == TRUE)
                    {
                        MarkerEnabled = true;
                    }

                    // Assigning the fields instead of the properties skips the setters, so loading
                    // does not send the values back to the monitor. Notification is therefore
                    // raised by hand.
                    OnPropertyRaised(nameof(MarkerStatus));

                    captionSafeAreaStatus = (functions[1] == SubVcpFunction.CaptionSafeAreaOff) ? 0 : 1;
                    OnPropertyRaised(nameof(CaptionSafeAreaStatus));

                    safeAreaStatus = (functions[2] == SubVcpFunction.SafeAreaOff) ? 0 : 1;
                    OnPropertyRaised(nameof(SafeAreaStatus));

                    centerCrossStatus = (functions[3] == SubVcpFunction.CenterCrossOff) ? 0 : 1;
                    OnPropertyRaised(nameof(CenterCrossStatus));

                    thirdsStatus = (functions[4] == SubVcpFunction.ThirdsOff) ? 0 : 1;
                    OnPropertyRaised(nameof(ThirdsStatus));

                    // Stored as read, with no none check. The aspect ratio is at index 5 and the
                    // color at index 6.
                    selectedAspectRatio = functions[5];
                    OnPropertyRaised(nameof(SelectedAspectRatio));

                    selectedColor = functions[6];
                    OnPropertyRaised(nameof(SelectedColor));
                }
            }
            else
            {
                // Only a failed read is logged here. A short list falls through silently.
                _logger.WriteLog(EventLevel.Informational, "Get marker settings failed");
            }
        }

        /// <summary>
        /// Registers one callback per marker-related VCP function, awaiting each registration in
        /// turn.
        /// </summary>
        public async override Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.Marker, MarkerChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.CaptionSafeArea, CaptionSafeAreaStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.SafeArea, SafeAreaStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.Crosshair, CrosshairStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.Thirds, ThirdsStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.AspectRatio, AspectRatioStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.MarkerColor, ColorStatusStatusChanged);
        }

        /// <summary>
        /// Each of these callbacks ignores its argument and reloads everything. A change to any one
        /// function therefore refreshes all seven properties.
        /// </summary>
        private void MarkerChanged(VcpFunction function)
        {
            UpdateUI();
        }

        private void CaptionSafeAreaStatusChanged(VcpFunction function)
        {
            UpdateUI();
        }

        private void SafeAreaStatusChanged(VcpFunction function)
        {
            UpdateUI();
        }

        private void CrosshairStatusChanged(VcpFunction function)
        {
            UpdateUI();
        }

        private void ThirdsStatusChanged(VcpFunction function)
        {
            UpdateUI();
        }

        private void AspectRatioStatusChanged(VcpFunction function)
        {
            UpdateUI();
        }

        private void ColorStatusStatusChanged(VcpFunction function)
        {
            UpdateUI();
        }

        /// <summary>
        /// Re-reads the marker settings after the monitor reports a change and pushes them into the
        /// fields, again bypassing the setters so nothing is written back.
        /// </summary>
        private void UpdateUI()
        {
            // The return code is not checked. The length test below is the only guard on the
            // result.
            _displayHandler.GetMarkerSettings(_monitorDetail.SerialNum, out List<SubVcpFunction> functions);

            if (functions.Count >= 7)
            {


                // Dispatcher.CurrentDispatcher is the dispatcher of the thread running this
                // callback, so each Invoke runs its lambda synchronously on that thread, one after
                // another.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    markerStatus = (functions[0] == SubVcpFunction.MarkerOff) ? 0 : 1;
                    OnPropertyRaised(nameof(MarkerStatus));

                    // Unlike SetInitialValues, both branches are set here, so MarkerEnabled also
                    // goes back to false when the marker is switched off in the monitor's menu.
                    if (markerStatus == TRUE)
                    {
                        MarkerEnabled = true;
                    }
                    else
                    {
                        MarkerEnabled = false;
                    }
                });

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    captionSafeAreaStatus = (functions[1] == SubVcpFunction.CaptionSafeAreaOff) ? 0 : 1;
                    OnPropertyRaised(nameof(CaptionSafeAreaStatus));
                });

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    safeAreaStatus = (functions[2] == SubVcpFunction.SafeAreaOff) ? 0 : 1;
                    OnPropertyRaised(nameof(SafeAreaStatus));
                });

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    centerCrossStatus = (functions[3] == SubVcpFunction.CenterCrossOff) ? 0 : 1;
                    OnPropertyRaised(nameof(CenterCrossStatus));
                });

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    thirdsStatus = (functions[4] == SubVcpFunction.ThirdsOff) ? 0 : 1;
                    OnPropertyRaised(nameof(ThirdsStatus));
                });

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    selectedAspectRatio = functions[5];
                    OnPropertyRaised(nameof(SelectedAspectRatio));
                });

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    selectedColor = functions[6];
                    OnPropertyRaised(nameof(SelectedColor));
                });
            }
            else
            {
                // Reached when the list has fewer than seven entries. No field is changed.
                _logger.WriteLog(EventLevel.Informational, "Item missing in marker setting list");
            }
        }
    }
}
