/*
 * Mirrors the monitor's presence detection switch as an int, TRUE (1) or FALSE (0), for binding.
 * Writing PresenceDetection sends on or off to the monitor and stores the value only when the
 * handler reports no error. Reads during initialization and after on-screen menu notifications
 * update the backing field directly, so those values are not written back. StartOSDSync registers
 * the notification callback.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using System;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Presence detection card view model
    /// </summary>
    public class PresenceDetectionViewModel : ViewModelBase
    {

        #region Declaration
        private readonly MonitorDetail monitorDetail;
        private readonly OSDNotificationHelper notificationHelper;
        private readonly ILogger logger;
        private readonly IDisplayHandler displayHandler;
        /// <summary>
        /// These int constants are the bound values; the setter treats any value other than 1 as
        /// off.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        #endregion

        int presenceDetection = 0;
        public int PresenceDetection
        {
            get { return presenceDetection; }
            set
            {
                // Example: 1 sends PRESENCE_DETECTION_ON; 0, or any other number such as 2, sends
                // PRESENCE_DETECTION_OFF, and that same number is what gets stored.
                if (value == TRUE)
                {
                    if (displayHandler.SetPresenceDetection(monitorDetail.SerialNum, SubVcpFunction.PRESENCE_DETECTION_ON) == VCPErrorCode.Success)
                    {
                        presenceDetection = value;
                        OnPropertyRaised("PresenceDetection");
                    }
                }
                else
                {
                    if (displayHandler.SetPresenceDetection(monitorDetail.SerialNum, SubVcpFunction.PRESENCE_DETECTION_OFF) == VCPErrorCode.Success)
                    {
                        presenceDetection = value;
                        OnPropertyRaised("PresenceDetection");
                    }
                }
            }
        }

        /// <summary>
        /// Presence detection view model Constructor
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="handler"></param>
        /// <param name="monitor"></param>
        public PresenceDetectionViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            displayHandler = handler;
            logger = loggerInstance;
            notificationHelper = oSDNotification;
            monitorDetail = monitor;
        }

        /// <summary>
        /// CheckVisibility is synchronous, and this method awaits nothing.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            CheckVisibility();
        }

        /// <summary>
        /// Presence detection visibility property method
        /// </summary>
        private void CheckVisibility()
        {
            SubVcpFunction presenceDetectionResult = new SubVcpFunction();
            try
            {
                logger.WriteLog(EventLevel.Informational, "Presence Detection sViewModel");
                // On a read error the field keeps its current value, which is 0 (off) before any
                // read.
                if (displayHandler.GetPresenceDetection(monitorDetail.SerialNum, out presenceDetectionResult) == VCPErrorCode.Success)
                {

                    // Only an ON result maps to TRUE here, while UpdateUI maps every state except
                    // OFF to TRUE.
                    presenceDetection = presenceDetectionResult == SubVcpFunction.PRESENCE_DETECTION_ON ? TRUE : FALSE;//setting presenceDetection value base on the PresenceDetectionCard
                    OnPropertyRaised("PresenceDetection");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        public override async Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.PRESENCE_DETECTION, PresenceDetectionChanged);
        }

        private void PresenceDetectionChanged(VcpFunction function)
        {

            UpdatedUIPresenceDetection();
        }

        /// <summary>
        /// Updated UI presecnce detection  state change in OSD, Get value from monitor and update the UI
        /// </summary>
        private void UpdatedUIPresenceDetection()
        {
            SubVcpFunction result = new SubVcpFunction();
            // A failed read leaves the UI unchanged.
            if (displayHandler.GetPresenceDetection(monitorDetail.SerialNum, out result) == VCPErrorCode.Success)
            {
                Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    UpdateUI(result);
                });
            }
        }
        /// <summary>
        /// UpdateUI for presence detection card 
        /// </summary>
        public void UpdateUI(SubVcpFunction presenceDetectionState)
        {
            // Any state other than OFF shows as on.
            int result = presenceDetectionState != SubVcpFunction.PRESENCE_DETECTION_OFF ? TRUE : FALSE;
            // The change is raised and logged only when the value actually differs.
            if (result != presenceDetection)
            {
                presenceDetection = result;
                OnPropertyRaised("PresenceDetection");
                logger.WriteLog(EventLevel.Informational, $@"Presence detection card OSD sync: UI updated with value {presenceDetectionState}");
            }
        }


    }
}
