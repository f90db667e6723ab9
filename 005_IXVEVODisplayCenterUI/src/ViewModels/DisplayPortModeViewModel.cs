/*
 * Keeps one monitor's DisplayPort mode in step between the UI and the monitor. The constructor
 * loads the supported modes and the current mode. A selection made in the UI is sent to the
 * monitor and kept only when the write returns Success, while notifications registered by
 * StartOSDSync re-read the mode and update the selection without writing it back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class DisplayPortModeViewModel : ViewModelBase
    {
        private readonly ILogger logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail monitorDetail;
        private OSDNotificationHelper notificationHelper;

        private ObservableCollection<SubVcpFunction> displayPortModeSupportedValues;
        private SubVcpFunction selectedDisplayPortMode;

        public DisplayPortModeViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor,
            OSDNotificationHelper oSDNotification)
        {
            logger = loggerInstance;
            _displayHandler = handler;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;
            displayPortModeSupportedValues = _displayHandler.GetSubFeatureValues(monitorDetail.SerialNum, VcpFunction.DisplayPortEnableMode);
            SubVcpFunction currentDispPortMode = 0;
            // The read's result is not checked, so the initial selection is whatever the call
            // returns through the out parameter.
            _displayHandler.GetCurrentDisplayPortMode(monitorDetail.SerialNum, out currentDispPortMode);
            selectedDisplayPortMode = currentDispPortMode;
        }

        public SubVcpFunction SelectedDisplayPortMode
        {
            get { return selectedDisplayPortMode; }
            set
            {
                // Same-value assignments are ignored; a failed write leaves the field unchanged
                // and raises no change.
                if (value != selectedDisplayPortMode)
                {
                   VCPErrorCode retVal = _displayHandler.SetDisplayPortMode(monitorDetail.SerialNum, value);

                    if (retVal == VCPErrorCode.Success)
                    {
                        selectedDisplayPortMode = value;
                        OnPropertyRaised(nameof(SelectedDisplayPortMode));
                    }
                }
            }
        }

        public ObservableCollection<SubVcpFunction> DisplayPortModeSupportedValues
        {
            get { return displayPortModeSupportedValues; }
            set
            {
                displayPortModeSupportedValues = value;
                OnPropertyRaised(nameof(DisplayPortModeSupportedValues));
            }
        }
        /// <summary>
        /// StartOSDSync : start to listen the OSD notification
        /// </summary>
        public override async Task StartOSDSync()
        {
            // Each DisplayPortEnableMode notification re-reads the current mode from the monitor
            // instead of using a value from the notification.
            await notificationHelper.RegisterOSDNotification(VcpFunction.DisplayPortEnableMode, DisplayPortModeChanged);
        }

        private void DisplayPortModeChanged(VcpFunction function)
        {
            UpdateUIDisplayPortMode();
        }

        private void UpdateUIDisplayPortMode()
        {
            SubVcpFunction currentDisplayPortValue = 0;
            _displayHandler.GetCurrentDisplayPortMode(monitorDetail.SerialNum, out currentDisplayPortValue);
            UpdateUi(currentDisplayPortValue);
        }

        private void UpdateUi(SubVcpFunction currentDisplayPortValue)
        {
            // An unknown mode is ignored so the last known selection stays; other values are
            // stored directly without going through the setter, so nothing is written back to the
            // monitor.
            if (currentDisplayPortValue != SubVcpFunction.DisplayPortModeUnknown)
            {
                selectedDisplayPortMode = currentDisplayPortValue;
                OnPropertyRaised(nameof(SelectedDisplayPortMode));
                logger.WriteLog(EventLevel.Informational, $"Display port card OSD sync: UI updated with value {selectedDisplayPortMode}");
            }
        }
    }
}
