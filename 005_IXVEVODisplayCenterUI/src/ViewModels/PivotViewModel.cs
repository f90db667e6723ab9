/*
 * Shows and sets one monitor's screen rotation and its automatic rotation choice. The constructor
 * reads the current orientation, loads the stored auto-rotation choice, starts a capability check
 * that reveals the auto-rotation control, and subscribes to messenger messages. Setting
 * SelectedPivotSource sends the orientation to the monitor. Toggling IsAutoPivotChecked saves the
 * choice in the auto-pivot handler and in the registry, keyed by serial number. Orientation
 * messages from the auto-pivot service update the display without writing back, and a modern
 * standby resume with a pivot change re-reads the orientation.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class PivotViewModel : ViewModelBase
    {
        private readonly MonitorDetail monitorDetail;
        private readonly IDisplayHandler displayHandler;
        private readonly IAutoPivotHandler autoPivotHandler;
        private readonly MainWindowViewModel mainWindowViewModel;
        private int selectedPivotSource;
        private bool isAutoPivotChecked;
        private readonly ILogger _logger;
        /// <summary>
        /// Starts hidden and is changed only by CheckAutoPivotVisibility, which only ever makes it
        /// visible.
        /// </summary>
        private Visibility autoPivotControlVisibility = Visibility.Collapsed;

        public PivotViewModel(IDisplayHandler displayHandle, ILogger logger, IAutoPivotHandler autoPivotHandlerInstance, MonitorDetail monitor, Helpers.OSDNotificationHelper oSDNotification, MainWindowViewModel windowViewModel)
        {
            _logger = logger;
            displayHandler = displayHandle;
            monitorDetail = monitor;
            autoPivotHandler = autoPivotHandlerInstance;
            mainWindowViewModel = windowViewModel;
            logger.WriteLog(EventLevel.Informational, "Pivot View model");
            // This goes through the SelectedPivotSource setter, so a read orientation other than 0
            // is also passed to SetPivotValue. A value of 0 equals the field's default and returns
            // early.
            GetCurrentOrientation();
            // Also goes through the setter. A stored value of true differs from the default false,
            // so it is written back to the handler and the registry.
            IsAutoPivotChecked = autoPivotHandler.GetAutoPivotStatusOfMonitor(monitorDetail.SerialNum);
            // Not awaited. The constructor returns before the capability check finishes, and the
            // control appears whenever the check completes.
            CheckAutoPivotVisibility();
            SubscribeMsg();
        }

        /// <summary>
        /// Get or set the auto pivot control
        /// </summary>
        public Visibility AutoPivotControlVisibility
        {
            get => autoPivotControlVisibility;
            set
            {
                autoPivotControlVisibility = value;
                OnPropertyRaised(nameof(AutoPivotControlVisibility));
            }
        }

        /// <summary>
        /// Property to get or set the pivot source
        /// </summary>
        public int SelectedPivotSource
        {
            get => selectedPivotSource;
            set
            {
                // -1 is ignored, and so is an unchanged value, which sends nothing to the monitor.
                if (value == selectedPivotSource || value == -1)
                {
                    return;
                }
                // The field and notification change before the monitor call. They keep the new
                // value even if SetPivotValue rejects it or the monitor fails.
                selectedPivotSource = value;
                OnPropertyRaised(nameof(SelectedPivotSource));
                SetPivotValue(value);
            }
        }

        /// <summary>
        /// Property to get or set the auto pivot option
        /// </summary>
        public bool IsAutoPivotChecked
        {
            get => isAutoPivotChecked;

            set
            {
                if (isAutoPivotChecked != value)
                {
                    isAutoPivotChecked = value;
                    OnPropertyRaised(nameof(IsAutoPivotChecked));
                    // The handler is updated first and the registry second. Both happen only on a
                    // real change.
                    autoPivotHandler.SetAutoPivotStatusOfMonitor(monitorDetail.SerialNum, isAutoPivotChecked);
                    UpdateRegistryValueOfPivot();
                }
            }
        }

        /// <summary>
        /// This method is used to update the auto pivot value to registry
        /// </summary>
        private void UpdateRegistryValueOfPivot()
        {
            try
            {
                // The registry is written only when this monitor's serial number is in the main
                // window's display list. Only the first match is used.
                var displayInfo = mainWindowViewModel.DisplayDetails.Where(x => x.SerialNum == monitorDetail.SerialNum);

                var displayInfoList = displayInfo?.ToList() ?? new System.Collections.Generic.List<MonitorDetail>();

                if (displayInfoList.Any())
                {
                    // Stored as the strings "True" or "False" under the value name AUTOPIVOTVALUE.
                    RegistryHandler.Write(displayInfoList.First().SerialNum, "AUTOPIVOTVALUE", isAutoPivotChecked ? "True" : "False", @"Software\IXVEVO\DisplayCenter");
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// This method is used to get the current orientation of the monitor
        /// </summary>
        private void GetCurrentOrientation()
        {
            // The return value is ignored, and whatever the out parameter holds is applied.
            displayHandler.GetOrientation(monitorDetail.SerialNum, out DisplayOrientation displayOrientation);
            SelectedPivotSource = (int)displayOrientation;
        }

        /// <summary>
        /// This method is used to check the auto pivot control is visible or not
        /// </summary>
        private async Task CheckAutoPivotVisibility()
        {
            try
            {
                var isAutoPivotControlVisible = await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.AutoPivotCapability);
                if (isAutoPivotControlVisible)
                {
                    AutoPivotControlVisibility = Visibility.Visible;
                    // The VCP code is recorded only for monitors that report the auto-pivot
                    // capability.
                    SetAutoPivotVcpCodeInRegistry();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// This method is used to set the auto pivot vcp code in registry
        /// </summary>
        private void SetAutoPivotVcpCodeInRegistry()
        {
            try
            {
                // Same lookup as UpdateRegistryValueOfPivot: nothing is written when the monitor
                // is not in DisplayDetails.
                var displayInfo = mainWindowViewModel.DisplayDetails.Where(x => x.SerialNum == monitorDetail.SerialNum);

                var displayInfoList = displayInfo?.ToList() ?? new System.Collections.Generic.List<MonitorDetail>();

                if (displayInfoList.Any())
                {
                    RegistryHandler.Write(displayInfoList.First().SerialNum, "AUTOPIVOTVCP", VcpFunction.AutoPivotCapability, @"Software\IXVEVO\DisplayCenter");
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Method to set selected pivot value
        /// </summary>
        private void SetPivotValue(int value)
        {
            try
            {
                // Integers with no DisplayOrientation member are logged and never sent to the
                // monitor.
                if (!Enum.IsDefined(typeof(DisplayOrientation), value))
                {
                    _logger?.WriteLog(EventLevel.Warning, $"Invalid orientation value received: {value}");
                    return;
                }
                DisplayOrientation displayOrientation = (DisplayOrientation)value;
                // A false result is only logged. SelectedPivotSource still shows the requested
                // orientation.
                bool isOrientationUpdated = displayHandler.SetOrientation(monitorDetail.SerialNum, displayOrientation);
                if (!isOrientationUpdated)
                {
                    _logger?.WriteLog(EventLevel.Warning, $"Failed to set orientation '{displayOrientation}' for monitor '{monitorDetail?.SerialNum}'.");
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        #region Messaging Service

        /// <summary>
        /// Method to subscribe to messages
        /// </summary>
        internal void SubscribeMsg()
        {
            //For Receiving Auto pivot data from autopivot service
            WeakReferenceMessenger.Default.Register<AutoPivotHandleData>(this, OnReceivedOrientationChange);
            //For Receiving Pivot changes on connection and resume after modern standby
            WeakReferenceMessenger.Default.Register<ModernStandbyMessageModel>(this, OnModernStandbyResumeOccurred);
        }

        /// <summary>
        /// Use this method when pivot is changed
        /// </summary>
        private void OnReceivedOrientationChange(object recipient, AutoPivotHandleData autoPivotHandleData)
        {
            // check if received message belongs to current monitor
            if (monitorDetail.SerialNum == autoPivotHandleData?.SerialNumber)
            {
                // Assign the pivot from received data
                if (autoPivotHandleData is not null)
                {
                    // Writing the field directly skips the setter, so an orientation reported by
                    // the service is shown but not sent back to the monitor.
                    selectedPivotSource = (int)autoPivotHandleData.DisplayOrientation;
                }
                OnPropertyRaised(nameof(SelectedPivotSource));
            }

        }


        /// <summary>
        /// Use this method when modern standby resume occurred
        /// </summary>
        private void OnModernStandbyResumeOccurred(object recipient, ModernStandbyMessageModel modernStandbyMessage)
        {
            try
            {
                if (modernStandbyMessage.IsPivotChanged)
                {
                    _logger.WriteLog(EventLevel.Informational, "Setting Current orientation after modern standby resume");
                    // Re-reads through the setter, so a changed orientation is also passed to
                    // SetPivotValue.
                    GetCurrentOrientation();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }
        #endregion
    }
}
