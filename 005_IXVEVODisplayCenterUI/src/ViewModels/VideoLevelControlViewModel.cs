/*
 * Presents the video levels the active monitor supports, applies the level picked in the UI and
 * mirrors changes made on the monitor's own menu. InitializeViewModelAsync checks whether the
 * feature is supported, fills SupportedValues and reads the current level. The SelectedVideoLevel
 * setter writes a user's pick to the monitor and stores it only if the write succeeds. After
 * StartOSDSync registers for SetVideoLevel notifications, each notification rereads the level into
 * the backing field and raises SelectedVideoLevel through UpdateUi, bypassing the setter so
 * nothing is written back. Every handler call addresses the monitor by its serial number.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows.Threading;
using static IXVEVO.DisplayCenter.UI.Helpers.OSDNotificationHelper;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
    public class VideoLevelControlViewModel : ViewModelBase
    {
        private OSDNotificationHelper notificationHelper;

        private readonly MonitorDetail monitorDetail;

        private readonly ILogger logger;

        private readonly IDisplayHandler displayHandler;

        private ObservableCollection<SubVcpFunction> supportedValues;

        /// <summary>
        /// 2.0 : Support for settings and GetData
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="handler"></param>
        /// <param name="monitor"></param>
        public VideoLevelControlViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            this.displayHandler = handler;
            this.logger = loggerInstance;
            this.monitorDetail = monitor;
            notificationHelper = oSDNotification;
        }

        /// <summary>
        /// Initializes the view model asynchronous.
        /// </summary>
        /// <returns></returns>
        public override async Task InitializeViewModelAsync()
        {
            try
            {
                // If the feature is unsupported nothing is loaded: SupportedValues stays null and
                // SelectedVideoLevel keeps its default.
                bool flag = await this.displayHandler.IsFeatureSupportedAsync(this.monitorDetail.SerialNum, VcpFunction.SetVideoLevel);
                if (flag)
                {
                    logger.WriteLog(EventLevel.Informational, "VideoLevelControl ViewModel");
                    SupportedValues = displayHandler.GetSubFeatureValues(monitorDetail.SerialNum, VcpFunction.SetVideoLevel);
                    // Starts as Invalid, so a read that leaves it untouched is rejected by the
                    // setter instead of being sent to the monitor.
                    SubVcpFunction validData = SubVcpFunction.Invalid;
                    displayHandler.GetVideoLevelControl(monitorDetail.SerialNum, out validData);
                    // Assigning goes through the setter. A read value that differs from the field
                    // and is not Invalid is passed to SetVideoLevelControl and stored only on
                    // Success; an Invalid value only produces a log line.
                    SelectedVideoLevel = validData;
                    // Raised whatever the setter did, so the view rereads the property.
                    OnPropertyRaised("SelectedVideoLevel");
                }
            }
            catch (Exception ex)
            {
                // Any failure from the handler is logged and swallowed, and state set before the
                // failure is kept.
                logger.LogException(ex);
            }
        }

        public SubVcpFunction SelectedVideoLevel
        {
            get
            {
                return this.selectedVideoLevel;
            }
            set
            {
                // A value equal to the current one, or Invalid, makes no device call and falls to
                // the log line in the else branch.
                if (value != this.selectedVideoLevel && (int)value != (int)SubVcpFunction.Invalid)
                {
                    VCPErrorCode errorCode = this.displayHandler.SetVideoLevelControl(monitorDetail.SerialNum, value);
                    if (errorCode == VCPErrorCode.Success)
                    {
                        // The field changes only after the monitor accepts the value, so after a
                        // failed write it still holds the previous level.
                        this.selectedVideoLevel = value;
                        OnPropertyRaised("SelectedVideoLevel");
                    }
                    else
                    {
                        this.logger.WriteLog(EventLevel.Informational, $"Setting of Video level not completed, reason: {errorCode.ToString()}");
                    }
                }
                else
                {
                    this.logger.WriteLog(EventLevel.Informational, "Setting of Video level control value failed ");
                }
            }
        }
        
        public ObservableCollection<SubVcpFunction> SupportedValues
        {
            get
            {
                return this.supportedValues;
            }
            set
            {
                supportedValues = value;
                OnPropertyRaised("SupportedValues");
            }
        }
        
        private SubVcpFunction selectedVideoLevel;        

        public override async Task StartOSDSync()
        {
            // VideoLevelChanged runs for each SetVideoLevel notification after this registration;
            // until it is called, changes made on the monitor menu are not reflected.
            await notificationHelper.RegisterOSDNotification(VcpFunction.SetVideoLevel, VideoLevelChanged);
        }

        /// <summary>
        /// Handles the OSD notification for the video level.
        /// </summary>
        /// <param name="function"></param>
        private void VideoLevelChanged(VcpFunction function)
        {
            UpdateUIVideoLevel();
        }
        /// <summary>
        /// Read Current OSD settings from Monitor and update UI.
        /// </summary>
        private void UpdateUIVideoLevel()
        {
            // Passing the backing field through out lets the handler overwrite it, skipping
            // the setter so the value is not written back to the monitor.
            this.displayHandler.GetVideoLevelControl(monitorDetail.SerialNum, out selectedVideoLevel);
            Dispatcher.CurrentDispatcher.Invoke(()=>UpdateUi(selectedVideoLevel));
        }
        /// <summary>
        /// Updates the user interface.
        /// </summary>
        /// <param name="videoLevelValue">The video level value.</param>
        public void UpdateUi(SubVcpFunction videoLevelValue)
        {
            // An Invalid reading leaves the UI unchanged and raises nothing.
            if (videoLevelValue != SubVcpFunction.Invalid)
            {
                // After UpdateUIVideoLevel this reassigns the value already placed through out; the
                // notification that follows is what refreshes the binding.
                selectedVideoLevel = videoLevelValue;
                OnPropertyRaised("SelectedVideoLevel");
                logger.WriteLog(EventLevel.Informational, string.Format("Video level card OSD sync: UI updated with value {0}", selectedVideoLevel));
            }
        }
        /// <summary>
        /// On Culture Changed
        /// </summary>
        private void OnCultureChanged()
        {
            // Re-raises SelectedVideoLevel with the current value so bindings refresh; a stored
            // Invalid value raises nothing.
            this.UpdateUi(selectedVideoLevel);
        }
    }
}
