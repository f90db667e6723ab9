/*
 * Reads a monitor's HDR mode and its brightness clipping preset through the display handler,
 * writes user choices back to the monitor, and refreshes when the monitor's own menu changes them.
 * InitializeViewModelAsync checks which features the monitor supports, loads current values
 * straight into the backing fields and raises change notifications. The property setters forward
 * user changes to the handler. StartOSDSync registers two callbacks that re-read the values into
 * those same fields, bypassing the setters so nothing is sent back to the monitor.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;  
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class HDRViewModel : ViewModelBase
    {
        #region Members
        private readonly ILogger logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly OSDNotificationHelper notificationHelper;
        private readonly MonitorDetail _monitorDetail;

        /// <summary>
        /// Backing field filled through out parameters, both at initialization and on OSD sync; the
        /// setter compares new values against it.
        /// </summary>
        private SubVcpFunction selectedHDRMode;
        private Visibility hdrClippingVisibility;
        /// <summary>
        /// Stays null until SetHDRClippingLevelValues runs, so it remains null when the monitor
        /// lacks the EETF preset feature.
        /// </summary>
        List<ComboboxSourceModel> clippingLevelValues = null;
        private SubVcpFunction selectedHDRClippingLevel;
        #endregion

        #region Constructors
        /// <summary>
        /// The monitor's SerialNum identifies the target monitor in every handler call this class
        /// makes.
        /// </summary>
        public HDRViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            logger = loggerInstance;
            _displayHandler = handler;
            _monitorDetail = monitor;
            notificationHelper = oSDNotification;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each feature is checked separately, so the mode and the clipping level can load
        /// independently of each other.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            logger.WriteLog(EventLevel.Informational, "Application has Entered HDR ViewModel");
            if (await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.HDR_MODE))
            {
                // Writing into the field through out avoids the setter, which would send the value
                // back to the monitor; the notification is therefore raised by hand.
                _displayHandler.GetHDRSettings(_monitorDetail.SerialNum, out selectedHDRMode);
                OnPropertyRaised(nameof(SelectedHDRMode));                
            }

            if(await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.HDR_EETF_PRESET))
            {
                //Display clipping dropdown only if the EETF Preset VCP is supported by the monitor.
                HDRClippingVisibility = Visibility.Visible;
                // The option list is built before the current level is read, so the dropdown
                // already has items when the selection is announced.
                SetHDRClippingLevelValues();
                var errorCode = _displayHandler.GetHDRClippingLevel(_monitorDetail.SerialNum, out selectedHDRClippingLevel);              

                // Only a successful read is announced; otherwise the view is not told to refresh
                // the selection.
                if (VCPErrorCode.Success == errorCode)
                {
                    OnPropertyRaised(nameof(SelectedHDRClippingLevel));
                }
            }
            else
            {
                HDRClippingVisibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// property to get and set HDR sub vcp value.
        /// Selected HDR setting - On/Off
        /// </summary>
        public SubVcpFunction SelectedHDRMode
        {
            get { return selectedHDRMode; }
            set
            {
                // A value whose integer form is -1 is never sent to the monitor. The field changes
                // only after the handler reports success, so a failed write leaves the old
                // selection in place and raises nothing.
                if (value != selectedHDRMode && (int)value != -1)
                {
                    var result = _displayHandler.SetHDRSettings(_monitorDetail.SerialNum, value);
                    if (VCPErrorCode.Success == result)
                    {
                        selectedHDRMode = value;
                        OnPropertyRaised(nameof(SelectedHDRMode));
                    }
                }
            }
        }

        /// <summary>
        /// Set the visibility of the hdr clipping card based on the value of HDR EETF Preset VCP
        /// </summary>
        public Visibility HDRClippingVisibility
        {
            get
            {
                return hdrClippingVisibility;
            }

            set
            {
                hdrClippingVisibility = value;
                OnPropertyRaised(nameof(HDRClippingVisibility));
            }
        }

        /// <summary>
        /// ClippingLevelValues is the property to hold the list of dropdown list values
        /// </summary>
        public List<ComboboxSourceModel> ClippingLevelValues
        {
            get
            {
                return clippingLevelValues;
            }

            set
            {
                clippingLevelValues = value;
                OnPropertyRaised(nameof(ClippingLevelValues));
            }
        }

        /// <summary>
        /// SelectedHDRClippingLevel is the presently assigned Hdr clipping level
        /// </summary>
        public SubVcpFunction SelectedHDRClippingLevel
        {
            get { return selectedHDRClippingLevel; }
            set
            {
                // The level is sent to the monitor first and then stored and announced once the
                // write succeeds, but only when it differs from the current one.
                if (selectedHDRClippingLevel != value)
                {
                    var result = _displayHandler.SetHDRClippingLevel(_monitorDetail.SerialNum, value);
                    if (VCPErrorCode.Success == result)
                    {
                        selectedHDRClippingLevel = value;
                        OnPropertyRaised(nameof(SelectedHDRClippingLevel));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Method to set the HDR clipping level values
        /// </summary>
        private void SetHDRClippingLevelValues()
        {
            // The field is assigned directly rather than through the property, so a single
            // notification is raised at the end, after the list is complete.
            clippingLevelValues = new List<ComboboxSourceModel>();
            ObservableCollection<SubVcpFunction> supportedSubVcpList = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.HDR_EETF_PRESET);

            // Items follow the order in which the handler returns the sub-values. Any sub-value
            // other than the three presets is skipped, so the list can end up empty.
            foreach (SubVcpFunction hdrClippingLevel in supportedSubVcpList)
            {
                switch (hdrClippingLevel)
                {
                    case SubVcpFunction.EETF_PRESET_01:
                        // Each label joins a fixed luminance text with a localized suffix from the
                        // resources; the entry keeps the matching preset so the selection maps
                        // back to it.
                        clippingLevelValues.Add(new ComboboxSourceModel() { ComboboxSelectionString = "1000 cd/m² (3% " + Resources.Resources.HDRClippingLevelStringBox + ")", SubVcpFunction = SubVcpFunction.EETF_PRESET_01 });
                        break;

                    case SubVcpFunction.EETF_PRESET_02:
                        clippingLevelValues.Add(new ComboboxSourceModel() { ComboboxSelectionString = "450 cd/m² (10% " + Resources.Resources.HDRClippingLevelStringBox + ")", SubVcpFunction = SubVcpFunction.EETF_PRESET_02 });
                        break;

                    case (SubVcpFunction.EETF_PRESET_03):
                        clippingLevelValues.Add(new ComboboxSourceModel() { ComboboxSelectionString = "250 cd/m² (" + Resources.Resources.HDRClippingLevelStringFullWhite + ")", SubVcpFunction = SubVcpFunction.EETF_PRESET_03 });
                        break;
                }
            }
            OnPropertyRaised(nameof(ClippingLevelValues));
        }

        /// <summary>
        /// Notification handler for HDR mode change
        /// </summary>
        /// <param name="function">vcpfunction that sent notification</param>
        private void UpdateHDR(VcpFunction function)
        {
            // Re-reads the mode from the monitor into the field rather than going through the
            // setter, so the value from the monitor's menu is not written back to it.
            _displayHandler.GetHDRSettings(_monitorDetail.SerialNum, out selectedHDRMode);

            OnPropertyRaised(nameof(SelectedHDRMode));

            logger.WriteLog(EventLevel.Informational, "HDR Card OSD sync: UI updated with value" + selectedHDRMode.ToString());
        }

        private void UpdateHDRClipping(VcpFunction function)
        {
            SubVcpFunction subVcpFunction;
            var errorCode = _displayHandler.GetHDRClippingLevel(_monitorDetail.SerialNum, out subVcpFunction);

            // Stored through the field, not the setter, so the synced level is only shown and not
            // re-sent to the monitor.
            if (VCPErrorCode.Success == errorCode)
            {
                selectedHDRClippingLevel = subVcpFunction;
                OnPropertyRaised(nameof(SelectedHDRClippingLevel));
            }

            logger.WriteLog(EventLevel.Informational, "HDR Card OSD sync: HDR Clipping UI updated with value" + subVcpFunction.ToString());
        }
        
        public override async Task StartOSDSync()
        {
            // Each callback re-reads its setting from the handler when a notification arrives,
            // rather than taking the value from the notification itself.
            await notificationHelper.RegisterOSDNotification(VcpFunction.HDR_MODE, UpdateHDR);
            await notificationHelper.RegisterOSDNotification(VcpFunction.HDR_EETF_PRESET, UpdateHDRClipping);            
        }
    }    
}
