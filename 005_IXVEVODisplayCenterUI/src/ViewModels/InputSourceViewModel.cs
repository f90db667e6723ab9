/*
 * Backs the input-source card for one monitor, which every call reaches through the display
 * handler by its serial number. InitializeViewModelAsync checks, one feature at a time, whether
 * input selection, auto input switching, hot-plug detection and keeping the USB-C input are
 * supported. It collapses the unsupported parts and loads current values into backing fields. The
 * bindable setters write to the monitor first, and they keep a value only when that write
 * succeeds. StartOSDSync registers callbacks so that changes made on the monitor's own menu are
 * re-read, marshalled to the UI thread and passed to UpdateUI, which sets the fields directly so
 * nothing is written back.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Input source view model
    /// </summary>
    public class InputSourceViewModel : ViewModelBase
    {
        /// <summary>
        /// Monitor detail
        /// </summary>
        private readonly MonitorDetail monitorDetail;

        /// <summary>
        /// Notification helper class
        /// </summary>
        private OSDNotificationHelper notificationHelper;

        /// <summary>
        /// Constants for true
        /// </summary>
        public const int TRUE = 1;

        /// <summary>
        /// Constants for False
        /// </summary>
        public const int FALSE = 0;

        /// <summary>
        /// Interface of displayhandler 
        /// </summary>
        private readonly IDisplayHandler displayHandler;

        /// <summary>
        /// logger
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Card visibility
        /// </summary>
        private Visibility cardVisibility;

        /// <summary>
        /// Auto input 
        /// </summary>
        private Visibility autoSwitchInput;

        /// <summary>
        /// Variable holds slected auto input enable
        /// </summary>
        private int selectedAutoInputEnable;

        /// <summary>
        /// HotPlug Detection
        /// </summary>
        private Visibility hotPlugDetectionEnable;

        /// <summary>
        /// supported values
        /// </summary>
        public ObservableCollection<SubVcpFunction> SupportedValues { get; set; }

        /// <summary>
        /// Variable holds selected hot plug detection
        /// </summary>
        private int selectedHotPlugDetection;

        /// <summary>
        /// HDMI name
        /// </summary>
        private string hdmiName;

        /// <summary>
        /// DP name
        /// </summary>
        private string dpName;

        /// <summary>
        /// Variable holds selected input source
        /// </summary>
        private SubVcpFunction selectedInputSource;

        /// <summary>
        /// Switch from USB-C status
        /// </summary>
        private bool switchFromUSBCStatus;

        /// <summary>
        /// Auto input disabled flag
        /// </summary>
        private bool autoInputDisabled = true;

        /// <summary>
        /// Visibility for USB-C switch
        /// </summary>
        private Visibility switchFromUSBCVisibility;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="handler"></param>
        /// <param name="monitor"></param>
        /// <param name="oSDNotification"></param>
        public InputSourceViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            // Only stores collaborators and reads nothing from the monitor; until
            // InitializeViewModelAsync runs, the Visibility fields hold their default (Visible),
            // the toggles hold 0 and AutoInputDisabled is true.
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;

            logger.WriteLog(EventLevel.Informational, $"Inside Inputsource View Model");
        }

        /// <summary>
        /// Initialize the view model
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            // The four feature checks inside run one after another, each awaiting its support
            // query before the next one starts.
            await CheckVisibilityAsync();
        }

        /// <summary>
        /// Property holds Usb-C switch
        /// </summary>
        public bool SwitchFromUSBCStatus
        {
            get
            {
                return switchFromUSBCStatus;
            }
            set
            {
                // The toggle's bool maps to the monitor's on/off value: true sends ON and false
                // sends OFF.
                OnOffStatus status = value ? OnOffStatus.ON : OnOffStatus.OFF;
                // The field and the change notification are updated only when the monitor answers
                // Success; on any other code the stored value stays as it was and no
                // notification is raised.
                if (displayHandler.SetPersistentUSBCInputState(monitorDetail.SerialNum, status) == VCPErrorCode.Success)
                {
                    switchFromUSBCStatus = value;
                    OnPropertyRaised(nameof(SwitchFromUSBCStatus));
                }
            }
        }

        /// <summary>
        /// Card visibility
        /// </summary>
        public Visibility CardVisibility
        {
            get
            {
                return cardVisibility;
            }
            set
            {
                // There is no equality check, so every assignment raises the change notification,
                // even with the same value.
                cardVisibility = value;
                //Property changes triggers DPUI
                OnPropertyRaised(nameof(CardVisibility));
            }
        }

        /// <summary>
        /// Checks the supported features and reads their current values
        /// </summary>
        /// <returns name="Task"></returns>
        private async Task CheckVisibilityAsync()
        {
            // Each of the four blocks below is independent: an unsupported feature collapses its
            // part of the card and leaves its backing value untouched, and the later blocks still
            // run.
            if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.INPUT_SOURCE_SELECT))
            {
                logger.WriteLog(EventLevel.Informational, "InputSource ViewModel");
                CardVisibility = Visibility.Visible;

                // The handler hands back a whole collection, and the auto-property does not notify
                // by itself, hence the explicit raise.
                SupportedValues = displayHandler.GetSubFeatureValues(monitorDetail.SerialNum, VcpFunction.INPUT_SOURCE_SELECT);
                OnPropertyRaised(nameof(SupportedValues));
                // Must follow the assignment above, because the choice of labels reads
                // SupportedValues.
                SupportedPresetNames();

                // The out argument fills the backing field directly and bypasses the
                // SelectedInputSource setter, so no SetInputSelect is sent; the notification
                // therefore has to be raised by hand.
                displayHandler.GetInputSelect(monitorDetail.SerialNum, out selectedInputSource);
                OnPropertyRaised(nameof(SelectedInputSource));
            }
            else
            {
                // The card is hidden, and SupportedValues, the port labels and the selected source
                // keep their defaults.
                CardVisibility = Visibility.Collapsed;
            }

            if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.INPUT_SOURCE_AUTO_SWITCH_ENABLE))
            {
                //Determining Auto input switch should be enabled or disable
                displayHandler.GetCurrentSplitScreenMode(monitorDetail.SerialNum, out SubVcpFunction modeType);
                // Auto input stays usable when the split-screen mode is AUTO, HDR or SDR.
                // Otherwise it stays usable only when the WARMTH_TEMP read succeeds and returns
                // USER_DEFINED, and the && skips the comparison if the read fails. Example: a mode
                // outside those three plus a failed read ends in the else branch and disables it.
                if (modeType == SubVcpFunction.AUTO_MODE || modeType == SubVcpFunction.HDR_MODE
                        || modeType == SubVcpFunction.SDR_MODE)
                {
                    AutoInputDisabled = false;
                }
                else if (displayHandler.GetVCPFeatureValue(monitorDetail.SerialNum, VcpFunction.WARMTH_TEMP, out SubVcpFunction warmthTemperature) && warmthTemperature == SubVcpFunction.USER_DEFINED)
                {
                    AutoInputDisabled = false;
                }
                else
                {
                    AutoInputDisabled = true;
                }
                // The row is shown whenever the feature is supported; AutoInputDisabled, set
                // above, decides separately whether it can be used.
                AutoSwitchInput = Visibility.Visible;

                displayHandler.GetInputAutoSwitch(monitorDetail.SerialNum, out SubVcpFunction subfeature);
                // Any sub-feature other than ENABLE_INPUT_AUTO_SWITCH counts as off.
                if (subfeature == SubVcpFunction.ENABLE_INPUT_AUTO_SWITCH)
                {
                    // Set on the field rather than the property, so loading the state does not
                    // call SetInputAutoSwitch.
                    selectedAutoInputEnable = TRUE;
                }
                else
                {
                    selectedAutoInputEnable = FALSE;
                }
                OnPropertyRaised(nameof(SelectedAutoInputEnable));
            }
            else
            {
                AutoSwitchInput = Visibility.Collapsed;
            }

            if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.HOT_PLUG_DETECTION))
            {
                //Determining hot plug detection visibility
                HotPlugDetectionEnable = Visibility.Visible;

                displayHandler.GetHotPlugDetection(monitorDetail.SerialNum, out SubVcpFunction subfeature);
                if (subfeature == SubVcpFunction.ENABLE_HOT_PLUG_DETECTION)
                {
                    // Set on the field rather than the property, so loading the state does not
                    // call SetHotPlugDetection.
                    selectedHotPlugDetection = TRUE;
                }
                else
                {
                    selectedHotPlugDetection = FALSE;
                }
                OnPropertyRaised(nameof(SelectedHotPlugDetectionEnable));
            }
            else
            {
                HotPlugDetectionEnable = Visibility.Collapsed;
            }

            if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.SWITCH_FROM_USB_C))
            {
                //Determining switch from USB-C visibility
                SwitchFromUSBCVisibility = Visibility.Visible;
                /*
                * Store the presistent states in variables
                */
                displayHandler.GetPersistentUSBCInputState(monitorDetail.SerialNum, out OnOffStatus IsSwitchFromUsbC);

                // Assigned to the field so that loading does not trigger the setter's
                // SetPersistentUSBCInputState call; any state other than ON reads as false.
                if (IsSwitchFromUsbC == OnOffStatus.ON)
                {
                    switchFromUSBCStatus = true;
                }
                else
                {
                    switchFromUSBCStatus = false;
                }
                OnPropertyRaised(nameof(SwitchFromUSBCStatus));
            }
            else
            {
                SwitchFromUSBCVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// To decide the name of HDMI and DP
        /// </summary>
        private void SupportedPresetNames()
        {
            // With a null list both names stay null.
            if (SupportedValues != null)
            {
                // The numbered label is used only when the first numbered port of that kind
                // appears in the list. Example: supported values HDMI1, HDMI2 and DISPLAY_PORT
                // give the HDMI1 label and the generic DisplayPort label.
                HDMIName = SupportedValues.Contains(SubVcpFunction.HDMI1) ? Resources.Resources.HDMI1 : Resources.Resources.HDMI;
                DPName = SupportedValues.Contains(SubVcpFunction.DISPLAY_PORT1) ? Resources.Resources.DisplayPort1 : Resources.Resources.DisplayPort;
            }
        }

        /// <summary>
        /// Update input source in DP
        /// </summary> 

        public void UpdateUI(VcpFunction feature, int value)
        {
            // Applies a value read back from the monitor without writing to it, by setting the
            // backing fields directly. Toggle values are TRUE or FALSE and are applied only when
            // they differ from the stored value. Example: hot-plug is stored as 1 and the monitor
            // reports it disabled, so UpdateUIHotplug passes 0, the field becomes 0 and one
            // notification is raised. Features are compared as ints.
            if ((int)feature == (int)VcpFunction.INPUT_SOURCE_AUTO_SWITCH_ENABLE && value != selectedAutoInputEnable)
            {
                selectedAutoInputEnable = value;
                OnPropertyRaised(nameof(SelectedAutoInputEnable));
                logger.WriteLog(EventLevel.Informational, $"Live update Auto input switch changed: {value}");
            }
            if ((int)feature == (int)VcpFunction.HOT_PLUG_DETECTION && value != selectedHotPlugDetection)
            {
                selectedHotPlugDetection = value;
                OnPropertyRaised(nameof(SelectedHotPlugDetectionEnable));
                logger.WriteLog(EventLevel.Informational, $"Live update Hot plug detection changed: {value}");
            }
            if ((int)feature == (int)VcpFunction.INPUT_SOURCE_SELECT)
            {
                // The int is cast back to the sub-feature; there is no change check here, so every
                // call raises a notification.
                selectedInputSource = (SubVcpFunction)value;
                OnPropertyRaised(nameof(SelectedInputSource));
                logger.WriteLog(EventLevel.Informational, $"Live update Input source changed: {value}");
            }
        }
        /// <summary>
        /// Start the OSD Synchronization 
        /// </summary>
        public override async Task StartOSDSync()
        {
            // The registrations are awaited one at a time and are made for all four features,
            // whether or not initialization found them supported.
            await notificationHelper.RegisterOSDNotification(VcpFunction.INPUT_SOURCE_SELECT, InputSourceChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.INPUT_SOURCE_AUTO_SWITCH_ENABLE, AutoinputChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.HOT_PLUG_DETECTION, HotplugChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.SWITCH_FROM_USB_C, UsbCPersistanceChanged);
        }
        /// <summary>
        /// To reflect the USB-C switch together with DUT's value and application value
        /// </summary>
        private void UsbCPersistanceChanged(VcpFunction function)
        {
            // The read happens on the calling thread; Dispatcher.Invoke then runs the update on
            // the UI thread and blocks the caller until it finishes.
            displayHandler.GetPersistentUSBCInputState(monitorDetail.SerialNum, out OnOffStatus status);
            Application.Current.Dispatcher.Invoke(() =>
            {
                switchFromUSBCStatus = status == OnOffStatus.ON ? true : false;
                OnPropertyRaised(nameof(SwitchFromUSBCStatus));
            });
        }

        /// <summary>
        /// To reflect input source changed together with DUT's value and application value
        /// </summary>
        private void InputSourceChanged(VcpFunction function)
        {
            // Forwards to the updater that re-reads the value from the monitor; the function
            // argument is not used.
            UpdateUIInputsource();
        }

        /// <summary>
        /// To reflect Auto input changed together with DUT's value and application value
        /// </summary>
        private void AutoinputChanged(VcpFunction function)
        {
            UpdateUIAutoinput();
        }

        /// <summary>
        /// To reflect hotplug  changed together with DUT's value and application value
        /// </summary>
        private void HotplugChanged(VcpFunction function)
        {
            UpdateUIHotplug();
        }

        /// <summary>
        /// Updating UI for Input source
        /// </summary>
        private void UpdateUIInputsource()
        {
            // The out argument writes the field here, before the dispatch, so UpdateUI then
            // assigns the same value again and raises the notification on the UI thread.
            displayHandler.GetInputSelect(monitorDetail.SerialNum, out selectedInputSource);
            Application.Current.Dispatcher.Invoke(() =>
            {
                UpdateUI(VcpFunction.INPUT_SOURCE_SELECT, (int)selectedInputSource);
            });
        }

        /// <summary>
        /// Updating UI for Autoswitch Input
        /// </summary>
        private void UpdateUIAutoinput()
        {
            displayHandler.GetInputAutoSwitch(monitorDetail.SerialNum, out SubVcpFunction vcpFunction);
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Translates the sub-feature to TRUE or FALSE, the scale that UpdateUI and the
                // toggle use.
                UpdateUI(VcpFunction.INPUT_SOURCE_AUTO_SWITCH_ENABLE, vcpFunction == SubVcpFunction.ENABLE_INPUT_AUTO_SWITCH ? TRUE : FALSE);
            });
        }

        /// <summary>
        /// Updating Hot-plug Detection
        /// </summary>
        private void UpdateUIHotplug()
        {
            displayHandler.GetHotPlugDetection(monitorDetail.SerialNum, out SubVcpFunction vcpFunction);
            Application.Current.Dispatcher.Invoke(() =>
            {
                UpdateUI(VcpFunction.HOT_PLUG_DETECTION, vcpFunction == SubVcpFunction.ENABLE_HOT_PLUG_DETECTION ? TRUE : FALSE);
            });
        }

        /// <summary>
        /// Auto switch input enable
        /// </summary>        
        public int SelectedAutoInputEnable
        {
            get
            {
                return selectedAutoInputEnable;
            }
            set
            {
                // Assigning the current value again sends nothing to the monitor.
                if (value != selectedAutoInputEnable)
                {
                    //SDKCALL for specific input port
                    //Mapping of the bool value with vcp feature
                    if (value == TRUE)
                    {
                        // Enabling is stored only when SetInputAutoSwitch returns true.
                        if (displayHandler.SetInputAutoSwitch(monitorDetail.SerialNum, SubVcpFunction.ENABLE_INPUT_AUTO_SWITCH))
                        {
                            selectedAutoInputEnable = value;
                            OnPropertyRaised(nameof(SelectedAutoInputEnable));
                        }
                    }
                    else if (displayHandler.SetInputAutoSwitch(monitorDetail.SerialNum, SubVcpFunction.DISABLE_INPUT_AUTO_SWITCH))
                    {
                        selectedAutoInputEnable = value;
                        OnPropertyRaised(nameof(SelectedAutoInputEnable));
                    }
                }
            }
        }

        /// <summary>
        /// Hot Plug Detection
        /// </summary>        
        public int SelectedHotPlugDetectionEnable
        {
            get
            {
                return selectedHotPlugDetection;
            }
            set
            {
                // Both directions are stored only when SetHotPlugDetection returns true, and an
                // unchanged value sends nothing.
                if (value != selectedHotPlugDetection)
                {
                    //SDKCALL for specific input port
                    //Mapping of the bool value with vcp feature
                    if (value == TRUE)
                    {
                        if (displayHandler.SetHotPlugDetection(monitorDetail.SerialNum, SubVcpFunction.ENABLE_HOT_PLUG_DETECTION))
                        {
                            selectedHotPlugDetection = value;
                            OnPropertyRaised(nameof(SelectedHotPlugDetectionEnable));
                        }
                    }
                    else
                    {
                        if (displayHandler.SetHotPlugDetection(monitorDetail.SerialNum, SubVcpFunction.DISABLE_HOTPLUG_DEDECTION))
                        {
                            selectedHotPlugDetection = value;
                            OnPropertyRaised(nameof(SelectedHotPlugDetectionEnable));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selected input source
        /// </summary>
        public SubVcpFunction SelectedInputSource
        {
            get
            {
                return selectedInputSource;
            }
            set
            {
                // Reselecting the current source, or a value whose integer is -1, sends nothing;
                // any other value is stored only if SetInputSelect succeeds.
                if (value != selectedInputSource && (int)value != -1)
                {
                    if (displayHandler.SetInputSelect(monitorDetail.SerialNum, value))
                    {
                        selectedInputSource = value;
                        OnPropertyRaised(nameof(SelectedInputSource));
                    }
                }
            }
        }

        /// <summary>
        /// Property for hot plug detection visibility
        /// </summary>
        public Visibility HotPlugDetectionEnable
        {
            get
            {
                return hotPlugDetectionEnable;
            }
            set
            {
                hotPlugDetectionEnable = value;
                OnPropertyRaised(nameof(HotPlugDetectionEnable));
            }
        }

        /// <summary>
        /// Property for auto input switch visibility
        /// </summary>
        public Visibility AutoSwitchInput
        {
            get
            {
                return autoSwitchInput;
            }
            set
            {
                autoSwitchInput = value;
                OnPropertyRaised(nameof(AutoSwitchInput));
            }
        }

        /// <summary>
        /// Property for Switch from USB-C visibility
        /// </summary>
        public Visibility SwitchFromUSBCVisibility
        {
            get
            {
                return switchFromUSBCVisibility;
            }
            set
            {
                switchFromUSBCVisibility = value;
                OnPropertyRaised(nameof(SwitchFromUSBCVisibility));
            }
        }

        /// <summary>
        /// HDMI name
        /// </summary>
        public string HDMIName
        {
            get
            {
                return hdmiName;
            }
            set
            {
                // Set only by SupportedPresetNames, after the supported values are loaded.
                hdmiName = value;
                OnPropertyRaised(nameof(HDMIName));
            }
        }

        /// <summary>
        /// DP name
        /// </summary>
        public string DPName
        {
            get
            {
                return dpName;
            }
            set
            {
                dpName = value;
                OnPropertyRaised(nameof(DPName));
            }
        }

        /// <summary>
        /// Auto input disabled
        /// </summary>
        public bool AutoInputDisabled
        {
            // Starts true and is cleared only by CheckVisibilityAsync, when the mode check or the
            // WARMTH_TEMP check passes.
            get { return autoInputDisabled; }
            set
            {
                autoInputDisabled = value;
                OnPropertyRaised(nameof(AutoInputDisabled));
            }
        }        

    }
}
