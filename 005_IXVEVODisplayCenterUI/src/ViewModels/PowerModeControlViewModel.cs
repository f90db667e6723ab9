/*
 * Shows and sets the monitor's power mode. InitializeViewModelAsync loads the supported modes and
 * the current mode from the display handler. Setting SelectedPowerMode writes the mode to the
 * monitor and keeps the new value only if the write succeeds. StartOSDSync registers for power
 * mode notifications from the monitor's on-screen menu; each notification re-reads the mode and
 * pushes it into the property without writing it back.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// PowerMode Control ViewModel
    /// </summary>
    public class PowerModeControlViewModel : ViewModelBase
    {
        #region Declaration

        private readonly MonitorDetail monitorDetail =null;
        private OSDNotificationHelper notificationHelper;
        private readonly IDisplayHandler displayHandler;
        private readonly ILogger logger;
        /// <summary>
        /// Filled once in CheckVisibility from the sub-feature values the monitor reports for power
        /// mode.
        /// </summary>
        ObservableCollection<SubVcpFunction> supportedPowerModeValues = null;
        /// <summary>
        /// Reads from the monitor write this field directly, bypassing the setter, which would send
        /// the value back to the hardware.
        /// </summary>
        SubVcpFunction selectedPowerMode;

        #endregion

        public PowerModeControlViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper= oSDNotification;
        }

        /// <summary>
        /// CheckVisibility contains no await, so the initial read completes synchronously.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            await CheckVisibility();
        }

        /// <summary>
        /// PowerModeChanged value
        /// </summary>
        public SubVcpFunction SelectedPowerMode
        {
            get { return selectedPowerMode; }
            set
            {
                // Ignores NONE, and re-selecting the current mode sends nothing to the monitor.
                if (value != selectedPowerMode && value != SubVcpFunction.NONE)
                {
                    // On failure the field keeps its old value and no change is raised.
                    if (displayHandler.SetPowerMode(monitorDetail.SerialNum, value))
                    {
                        selectedPowerMode = value;
                        OnPropertyRaised("SelectedPowerMode");                       
                    }
                    else
                        logger.WriteLog(EventLevel.Informational, $@"Setting of PowerMode value failed ");

                }
            }
        }


        /// <summary>
        /// Method to check visibility of PowerMode control card and set the initial value of PowerModeControl
        /// </summary>
        private async Task CheckVisibility()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "PowerModeControl  ViewModel");
                SupportedPowerModeValues = displayHandler.GetSubFeatureValues(monitorDetail.SerialNum, VcpFunction.POWER_MODE);
                // Reads straight into the backing field, then raises the change so the UI shows
                // the value without going through the setter.
                displayHandler.GetPowerMode(monitorDetail.SerialNum, out selectedPowerMode);
                OnPropertyRaised("SelectedPowerMode");
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        public override async Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.POWER_MODE, PowerModeChanged);
        }

        /// <summary>
        /// OnPowerModeOSDChange driver sends a notification when power mode value is changed from OSD
        /// </summary>
        private void PowerModeChanged(VcpFunction function)
        {
            UpdateUIPowerMode();
        }

        /// <summary>
        /// Updated UI Power Mode value data when power mode value is changed from OSD
        /// </summary>
        private void UpdateUIPowerMode()
        {
            // This local shadows the property of the same name and only holds the value read from
            // the monitor.
            SubVcpFunction SelectedPowerMode = new SubVcpFunction();
            // When the read fails, the UI keeps its previous value.
            if (displayHandler.GetPowerMode(monitorDetail.SerialNum, out SelectedPowerMode))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    UpdateUi(SelectedPowerMode);
                });
            }
        }

        /// <summary>
        /// UpdateUi update power mode value
        /// </summary>
        public void UpdateUi(SubVcpFunction powerModeValue)
        {
            // Any value other than NONE goes into the field without calling SetPowerMode, since
            // the monitor already holds it.
            if (powerModeValue != SubVcpFunction.NONE)
            {
                selectedPowerMode = powerModeValue;
                OnPropertyRaised("SelectedPowerMode");
                logger.WriteLog(EventLevel.Informational, $@"PowerMode Control card OSD sync: UI updated with value {powerModeValue}");
            }
        }

        /// <summary>
        /// SupportedPowerModeValues 
        /// </summary>
        public ObservableCollection<SubVcpFunction> SupportedPowerModeValues
        {
            get
            {
                return supportedPowerModeValues;
            }

            set
            {
                supportedPowerModeValues = value;
                OnPropertyRaised("SupportedPowerModeValues");
            }
        }

    }
}
