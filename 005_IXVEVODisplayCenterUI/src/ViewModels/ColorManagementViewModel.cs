/*
 * Backs a view with three on/off monitor options, each held as an int where 1 means on and 0 means
 * off. InitializeViewModelAsync asks the display handler whether the monitor supports each option,
 * collapses the unsupported ones and loads the current state of the rest. StartOSDSync then
 * registers callbacks, so a change reported for an option is read back from the monitor and
 * applied through UpdateUi. The three Selected properties send a user's choice to the monitor,
 * addressed by its serial number, and keep the new value only when the write returns RESULT_OK.
 * All three options follow the same pattern, each with its own on and off sub-function codes.
 */
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views;
using System;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class ColorManagementViewModel : ViewModelBase
    {
        /// <summary>
        /// These are the int values the toggles bind to. The setters and UpdateUi treat any value
        /// other than True as off.
        /// </summary>
        public const Int32 True = 1;
        public const Int32 False = 0;

        private readonly ILogger logger;
        private readonly IDisplayHandler displayHandler;
        /// <summary>
        /// Identifies the monitor, and its SerialNum is passed to every read and write on the
        /// display handler.
        /// </summary>
        private readonly MonitorDetail monitorDetail;

        /// <summary>
        /// Used only by StartOSDSync to subscribe to change notifications for the three options.
        /// </summary>
        private OSDNotificationHelper notificationHelper;
        private Visibility macOSColorSyncVisibility;
        private Visibility showBlueChannelVisibility;
        private Visibility hotPlugInitiateVisibility;
        /// <summary>
        /// Each backing field holds 1 or 0. CheckVisibility writes these fields directly, so
        /// loading the monitor's state does not go through the setters and does not send the value
        /// back to the monitor.
        /// </summary>
        private int selectedMacOSColorSync;
        private int selectedShowBlueChannel;
        private int selectedHotPlugInitiate;

        public ColorManagementViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            this.displayHandler = handler;
            logger = loggerInstance;
            this.monitorDetail = monitor;
            this.notificationHelper = oSDNotification;
        }

        /// <summary>
        /// Until CheckVisibility runs, the field keeps the default Visibility value, which is
        /// Visible, so all three options show before the support checks finish.
        /// </summary>
        public Visibility MacOSColorSyncVisibility
        {
            get { return macOSColorSyncVisibility; }
            set { macOSColorSyncVisibility = value; this.OnPropertyRaised("MacOSColorSyncVisibility"); }
        }

        public Visibility ShowBlueChannelVisibility
        {
            get { return showBlueChannelVisibility; }
            set { showBlueChannelVisibility = value; this.OnPropertyRaised("ShowBlueChannelVisibility"); }
        }

        public Visibility HotPlugInitiateVisibility
        {
            get { return hotPlugInitiateVisibility; }
            set { hotPlugInitiateVisibility = value; this.OnPropertyRaised("HotPlugInitiateVisibility"); }
        }

        /// <summary>
        /// Setting the value it already holds does nothing. A value of 1 sends the on code. Any
        /// other value, for example 2, sends the off code and is then stored as 2.
        /// </summary>
        public int SelectedMacOSColorSync
        {
            get { return selectedMacOSColorSync; }
            set
            {
                if (selectedMacOSColorSync != value)
                {
                    if (value == True)
                    {
                        // If the write does not return Success, the field keeps its old value,
                        // so the getter still reports the state the monitor had before.
                        if (displayHandler.SetmacOSColorSync(this.monitorDetail.SerialNum, SubVcpFunction.V_MaxOsRgbOption_on) == VCPErrorCode.Success)
                        {
                            this.selectedMacOSColorSync = value;
                            this.OnPropertyRaised("selectedMacOSColorSync");
                        }
                    }
                    else if (displayHandler.SetmacOSColorSync(this.monitorDetail.SerialNum, SubVcpFunction.V_MaxOsRgbOption_off) == VCPErrorCode.Success)
                    {
                        this.selectedMacOSColorSync = value;
                        this.OnPropertyRaised("selectedMacOSColorSync");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as SelectedMacOSColorSync. On selects the blue-channel white
        /// point, and off selects the normal white point.
        /// </summary>
        public int SelectedShowBlueChannel
        {
            get { return selectedShowBlueChannel; }
            set
            {
                if (selectedShowBlueChannel != value)
                {
                    if (value == True)
                    {
                        if (displayHandler.SetCurrentBlueChannelSetting(this.monitorDetail.SerialNum, SubVcpFunction.V_ColorMode_WhitePoint_BlueChannel) == VCPErrorCode.Success)
                        {
                            this.selectedShowBlueChannel = value;
                            this.OnPropertyRaised("selectedShowBlueChannel");
                        }
                    }
                    else if (displayHandler.SetCurrentBlueChannelSetting(this.monitorDetail.SerialNum, SubVcpFunction.V_ColorMode_WhitePoint_Normal) == VCPErrorCode.Success)
                    {
                        this.selectedShowBlueChannel = value;
                        this.OnPropertyRaised("selectedShowBlueChannel");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern. On maps to the external hardware flow code, and off maps to
        /// the software control flow code.
        /// </summary>
        public int SelectedHotPlugInitiate
        {
            get { return selectedHotPlugInitiate; }
            set
            {
                if (selectedHotPlugInitiate != value)
                {
                    if (value == True)
                    {
                        if (displayHandler.SetHotPlugInitiateSetting(this.monitorDetail.SerialNum, SubVcpFunction.HotPlugDetect_ExternalHardwareFlow) == VCPErrorCode.Success)
                        {
                            this.selectedHotPlugInitiate = value;
                            this.OnPropertyRaised("selectedHotPlugInitiate");
                        }
                    }
                    else if (displayHandler.SetHotPlugInitiateSetting(this.monitorDetail.SerialNum, SubVcpFunction.HotPlugDetect_SoftwareControlFlow) == VCPErrorCode.Success)
                    {
                        this.selectedHotPlugInitiate = value;
                        this.OnPropertyRaised("selectedHotPlugInitiate");
                    }
                }
            }
        }
        /// <summary>
        /// Runs only the support checks and the initial reads. Change notifications are registered
        /// separately through StartOSDSync.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            await CheckVisibility();
        }

        /// <summary>
        /// Checks the three options one after another, awaiting each support query before starting
        /// the next.
        /// </summary>
        private async Task CheckVisibility()
        {
            if (await displayHandler.IsFeatureSupportedAsync(this.monitorDetail.SerialNum, VcpFunction.macOSColorSynCompatibility))
            {
                MacOSColorSyncVisibility = Visibility.Visible;
                // Only the out value decides the state. The on code gives True, and every other
                // code gives False.
                displayHandler.GetmacOSColorSync(this.monitorDetail.SerialNum, out var vcpSubFunction); ;
                if (vcpSubFunction == SubVcpFunction.V_MaxOsRgbOption_on)
                {
                    this.selectedMacOSColorSync = True;
                }
                else
                {
                    this.selectedMacOSColorSync = False;
                }

                // The public property name is raised after the field is set, so bindings refresh
                // without the setter writing the value back to the monitor.
                this.OnPropertyRaised("SelectedMacOSColorSync");
            }
            else
            {
                // An unsupported option is hidden, and its selected field is left as it was, which
                // is 0 unless it was set before.
                MacOSColorSyncVisibility = Visibility.Collapsed;
            }
            if (await displayHandler.IsFeatureSupportedAsync(this.monitorDetail.SerialNum, VcpFunction.ShowBlueChannelValue))
            {
                ShowBlueChannelVisibility = Visibility.Visible;
                // A blue-channel white point counts as on, and any other code counts as off.
                displayHandler.GetCurrentBlueChannelSetting(this.monitorDetail.SerialNum, out var vcpSubFunction);
                if (vcpSubFunction == SubVcpFunction.V_ColorMode_WhitePoint_BlueChannel)
                {
                    this.selectedShowBlueChannel = True;
                }
                else
                {
                    this.selectedShowBlueChannel = False;
                }

                this.OnPropertyRaised("SelectedShowBlueChannel");
            }
            else
            {
                ShowBlueChannelVisibility = Visibility.Collapsed;
            }
            if (await displayHandler.IsFeatureSupportedAsync(this.monitorDetail.SerialNum, VcpFunction.HotPlugInitiate))
            {
                HotPlugInitiateVisibility = Visibility.Visible;
                // The external hardware flow code counts as on, and the software control flow code
                // or any other code counts as off.
                displayHandler.GetHotPlugInitiateSetting(this.monitorDetail.SerialNum, out var vcpSubFunction);
                if (vcpSubFunction == SubVcpFunction.HotPlugDetect_ExternalHardwareFlow)
                {
                    this.selectedHotPlugInitiate = True;
                }
                else
                {
                    this.selectedHotPlugInitiate = False;
                }

                this.OnPropertyRaised("SelectedHotPlugInitiate");
            }
            else
            {
                HotPlugInitiateVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each registration ties one feature code to its handler. The order of the awaits only
        /// sets the order in which the callbacks are registered.
        /// </summary>
        public override async Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.macOSColorSynCompatibility, this.MacOSColorSyncStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.ShowBlueChannelValue, this.ShowBlueChannelStatusChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.HotPlugInitiate, this.HotPlugInitiateStatusChanged);
        }
        /// <summary>
        /// Handles a change notification by reading the current color-sync code back from the
        /// monitor.
        /// </summary>
        private void MacOSColorSyncStatusChanged(VcpFunction function)
        {
            UpdateUIMacOSColorSyncStatus();
        }
        private void UpdateUIMacOSColorSyncStatus()
        {
            displayHandler.GetmacOSColorSync(this.monitorDetail.SerialNum, out var vcpSubFunction);
            // The code that was read is folded to 1 or 0 and passed to UpdateUi inside
            // Dispatcher.Invoke, so the stored value and the property-change notification are
            // updated from that delegate.
            Dispatcher.CurrentDispatcher.Invoke(() => this.UpdateUi(VcpFunction.macOSColorSynCompatibility, vcpSubFunction == SubVcpFunction.V_MaxOsRgbOption_on ? True : False));
        }
        private void ShowBlueChannelStatusChanged(VcpFunction function)
        {
            // Handles a change notification by reading the blue-channel setting back from the
            // monitor.
            UpdateUIBlueChannelChangedStatus();
        }
        private void UpdateUIBlueChannelChangedStatus()
        {
            displayHandler.GetCurrentBlueChannelSetting(this.monitorDetail.SerialNum, out var vcpSubFunction);
            // The blue-channel white point maps to 1, and everything else maps to 0.
            Dispatcher.CurrentDispatcher.Invoke(() => this.UpdateUi(VcpFunction.ShowBlueChannelValue, vcpSubFunction == SubVcpFunction.V_ColorMode_WhitePoint_BlueChannel ? True : False));
        }
        private void HotPlugInitiateStatusChanged(VcpFunction function)
        {
            // Handles a change notification by reading the hot-plug setting back from the monitor.
            UpdateUIBHotPlugInitiateChangedStatus();
        }
        private void UpdateUIBHotPlugInitiateChangedStatus()
        {
            displayHandler.GetHotPlugInitiateSetting(this.monitorDetail.SerialNum, out var vcpSubFunction);
            // The external hardware flow code maps to 1, and everything else maps to 0.
            Dispatcher.CurrentDispatcher.Invoke(() => this.UpdateUi(VcpFunction.HotPlugInitiate, vcpSubFunction == SubVcpFunction.HotPlugDetect_ExternalHardwareFlow ? True : False));
        }

        /// <summary>
        /// Applies a value that came from a notification. Each block runs only when its feature
        /// matches and the value differs from the stored one, so a repeated notification with the
        /// same value changes nothing and writes no log. For example, UpdateUi(HotPlugInitiate, 1)
        /// with a stored 0 sends the external hardware flow code, stores 1, raises
        /// SelectedHotPlugInitiate and logs.
        /// </summary>
        public void UpdateUi(IXVEVO.DisplayCenter.Common.Enums.VcpFunction feature, int value)
        {
            if ((feature == VcpFunction.macOSColorSynCompatibility) && (selectedMacOSColorSync != value))
            {
                // As in the setter, 1 selects the on code and any other value selects the off
                // code.
                if (value == True)
                {
                    displayHandler.SetmacOSColorSync(this.monitorDetail.SerialNum, SubVcpFunction.V_MaxOsRgbOption_on);
                }
                else
                {
                    displayHandler.SetmacOSColorSync(this.monitorDetail.SerialNum, SubVcpFunction.V_MaxOsRgbOption_off);
                }

                // Unlike the setter, this stores the value and raises the property whatever the
                // write returned.
                this.selectedMacOSColorSync = value;
                this.OnPropertyRaised("SelectedMacOSColorSync");
                logger.WriteLog(EventLevel.Informational, "MacOS Color Sync Compatibility  OSD sync: UI updated with value: " + value);
            }
            // Same steps for the blue channel: write the matching white point, store the value,
            // raise the property and log.
            if ((feature == VcpFunction.ShowBlueChannelValue) && (selectedShowBlueChannel != value))
            {
                if (value == True)
                {
                    displayHandler.SetCurrentBlueChannelSetting(this.monitorDetail.SerialNum, SubVcpFunction.V_ColorMode_WhitePoint_BlueChannel);
                }
                else
                {
                    displayHandler.SetCurrentBlueChannelSetting(this.monitorDetail.SerialNum, SubVcpFunction.V_ColorMode_WhitePoint_Normal);
                }
                // The blue-channel value is stored even when the write above did not succeed.
                this.selectedShowBlueChannel = value;
                this.OnPropertyRaised("SelectedShowBlueChannel");
                logger.WriteLog(EventLevel.Informational, "Show Blue Channel value OSD sync: UI updated with value: " + value);
            }

            // Same steps for hot-plug initiate, using the hardware flow code for on and the
            // software flow code for off.
            if ((feature == VcpFunction.HotPlugInitiate) && (selectedHotPlugInitiate != value))
            {
                if (value == True)
                {
                    displayHandler.SetHotPlugInitiateSetting(this.monitorDetail.SerialNum, SubVcpFunction.HotPlugDetect_ExternalHardwareFlow);
                }
                else
                {
                    displayHandler.SetHotPlugInitiateSetting(this.monitorDetail.SerialNum, SubVcpFunction.HotPlugDetect_SoftwareControlFlow);
                }
                // The public property name is raised so the toggle shows the value from the
                // notification.
                this.selectedHotPlugInitiate = value;
                this.OnPropertyRaised("SelectedHotPlugInitiate");
                logger.WriteLog(EventLevel.Informational, "Hot-Plug Initiate value OSD sync: UI updated with value: " + value);
            }
        }
    }
}
