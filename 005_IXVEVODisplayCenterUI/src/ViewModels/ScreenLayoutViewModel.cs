/*
 * Drives a monitor's screen-layout page. It reads which split-screen modes the monitor supports
 * and which one is active, turns that into visibility flags for radio buttons, banner preview
 * images and PiP size controls, and writes the user's choices back through the display handler.
 * The constructor runs SetInitialValues once. InitializeViewModelAsync then detects the alternate
 * PIP/PBP status feature and subscribes to device-bridge install messages. StartOSDSync registers
 * callbacks so that changes made on the monitor's menu flow through UpdateLayoutValue. The backing
 * fields selectedPiPPosition and currentItem are the shared state that the setters, SetVisibility,
 * UpdateUi and the hover handlers read or write.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using System.Windows;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.UI.Model;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.Displays.Utilities;
using System.Diagnostics.Tracing;
using System.Reflection;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Every Visibility backing field below starts as default(Visibility), which is
    /// Visibility.Visible, until SetInitialValues or a setter assigns it. Most setters raise their
    /// change notification on every assignment, even when the value is unchanged.
    /// </summary>
    public class ScreenLayoutViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by StartOSDSync, to register the callbacks that fire when the monitor's own
        /// menu changes a layout or PiP size feature.
        /// </summary>
        OSDNotificationHelper notificationHelper;
        #region Varaible
        private readonly ILogger logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// Set by InitializeViewModelAsync when the monitor supports PIPPBPQPIPStatus. While true,
        /// the SelectedPiPPosition setter writes that single feature instead of the split-screen
        /// and PiP-position calls. It is false until initialization completes, so any selection
        /// made before that takes the split-screen path.
        /// </summary>
        private bool fourtySeriesPbp = false;
        /// <summary>
        /// Slider index of the PiP size, 0 to 7 in slider mode. It changes only after SetPIPSize
        /// has written the matching step to the monitor.
        /// </summary>
        private int selectedPiPSize;
        /// <summary>
        /// Layout whose banner image stays shown when the pointer leaves a radio button.
        /// SetVisibility and InitialValuesVisibility write it, and MouseLeave_action reads it.
        /// </summary>
        private ScreenLayout currentItem;
        #endregion
        #region Property
        /// <summary>
        /// Slider tick positions filled by HandlePiPSizeValues: eight ticks (0 to 7) or three (0 to
        /// 2). It stays null when the monitor reports neither size capability.
        /// </summary>
        public List<int> TicksNumber { get; set; }
        /// <summary>
        /// 7 selects the PiP size slider and 2 selects the min/reduce/enlarge/max buttons. Any
        /// other value, including the initial 0, shows neither size control, and only the Default
        /// button appears for PiP.
        /// </summary>
        public int MaxTickNumber { get; set; }
        /// <summary>
        /// Visible when the monitor supports VDD or VMD modes. It picks the single full-screen
        /// banner over the dual one in SetVisibility and InitialValuesVisibility, and
        /// FullscreenVisibility is its inverse.
        /// </summary>
        private Visibility isSinlgeInputTabVisible;
        public Visibility IsSinlgeInputTabVisible
        {
            get
            {
                return isSinlgeInputTabVisible;
            }
            set
            {
                isSinlgeInputTabVisible = value;
                OnPropertyRaised("IsSinlgeInputTanbVisible");
            }
        }
        /// <summary>
        /// 0 for the full-screen, VDD and VMD group and 1 for PBP and PiP layouts. SetSelectedTab
        /// writes the backing field directly, so that assignment raises no notification.
        /// </summary>
        private int selectedTabIndex;
        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }

            set
            {
                selectedTabIndex = value;
                OnPropertyRaised("SelectedTabIndex");
            }
        }
        /// <summary>
        /// SetVisibility sets this Visible for VDD and every VMD layout, and Collapsed for full
        /// screen, PBP and PiP layouts.
        /// </summary>
        private Visibility vmdSplitScreenVisibility;
        public Visibility VMDSplitScreenVisibility
        {
            get
            {
                return vmdSplitScreenVisibility;
            }
            set
            {
                vmdSplitScreenVisibility = value;
                OnPropertyRaised("VMDSplitScreenVisibility");
            }
        }
        /// <summary>
        /// SetVisibility sets this Visible only for the full-screen (Enable) layout and Collapsed
        /// for every other layout it handles.
        /// </summary>
        private Visibility vmdFullScreenVisibility;
        public Visibility VMDFullScreenVisibility
        {
            get
            {
                return vmdFullScreenVisibility;
            }
            set
            {
                vmdFullScreenVisibility = value;
                OnPropertyRaised("VMDFullScreenVisibility");
            }
        }
        /// <summary>
        /// Enable state of the minimum and reduce PiP size buttons. The click handlers set it after
        /// a successful write, and UpdateLayoutValue sets it when the monitor reports a min,
        /// default or max size.
        /// </summary>
        private bool minReduceEnabled;
        public bool MinReduceEnabled
        {
            get
            {
                return minReduceEnabled;
            }
            set
            {
                minReduceEnabled = value;
                OnPropertyRaised("MinReduceEnabled");
            }
        }
        /// <summary>
        /// Enable state of the maximum and enlarge PiP size buttons. It is kept opposite to
        /// MinReduceEnabled at the extremes and true for both buttons at the default size.
        /// </summary>
        private bool maxEnlargeEnabled;
        public bool MaxEnlargeEnabled
        {
            get
            {
                return maxEnlargeEnabled;
            }
            set
            {
                maxEnlargeEnabled = value;
                OnPropertyRaised("MaxEnlargeEnabled");
            }
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed when PIPSingleInput is unsupported, so the PiP
        /// controls keep their layout space in WPF while invisible.
        /// </summary>
        private Visibility pipEnabled;
        public Visibility PIPEnabled
        {
            get
            {
                return pipEnabled;
            }
            set
            {
                pipEnabled = value;
                OnPropertyRaised("PIPEnabled");
            }
        }
        /// <summary>
        /// Keyed on PBPPtoP support in SetInitialValues, not on plain PBP.
        /// </summary>
        private Visibility pbpEnabled;
        public Visibility PBPEnabled
        {
            get
            {

                return pbpEnabled;
            }
            set
            {
                pbpEnabled = value;
                OnPropertyRaised("PBPEnabled");
            }
        }
        private Visibility vmdEnabled;
        public Visibility VMDEnabled
        {
            get
            {

                return vmdEnabled;
            }
            set
            {
                vmdEnabled = value;
                OnPropertyRaised("VMDEnabled");
            }
        }
        /// <summary>
        /// Shown when the supported split-screen modes include VDD. It also feeds the
        /// IsSinlgeInputTabVisible calculation.
        /// </summary>
        private Visibility vddVisibility;
        public Visibility VDDVisibility
        {
            get
            {
                return vddVisibility;
            }
            set
            {
                vddVisibility = value;
                OnPropertyRaised("VDDVisibility");
            }
        }
        /// <summary>
        /// Shows the device-bridge split option under PBP. InitialValuesVisibility collapses it on
        /// every layout change made through SelectedPiPPosition; only SetInitialValues and
        /// UpdateLayoutValue show it again.
        /// </summary>
        private Visibility deviceBridgeVisibility;
        public Visibility DeviceBridgeVisibility
        {
            get
            {
                return deviceBridgeVisibility;
            }
            set
            {
                deviceBridgeVisibility = value;
                OnPropertyRaised("DeviceBridgeVisibility");
            }
        }
        /// <summary>
        /// Start of the banner preview images. HideAllBannerImages, SetVisibility and the mouse
        /// handlers hide them all and then show a single one, so the preview tracks the hovered or
        /// selected layout.
        /// </summary>
        private Visibility fullScreenImageVisibility;
        public Visibility FullScreenImageVisibility
        {
            get
            {
                return fullScreenImageVisibility;
            }
            set
            {
                fullScreenImageVisibility = value;
                OnPropertyRaised("FullScreenImageVisibility");
            }
        }

        private Visibility fullScreenDualImageVisibility;
        public Visibility FullScreenDualImageVisibility
        {
            get
            {
                return fullScreenDualImageVisibility;
            }
            set
            {
                fullScreenDualImageVisibility = value;
                OnPropertyRaised("FullScreenDualImageVisibility");
            }
        }
        private Visibility vddImageVisibility;
        public Visibility VDDImageVisibility
        {
            get
            {
                return vddImageVisibility;
            }
            set
            {
                vddImageVisibility = value;
                OnPropertyRaised("VDDImageVisibility");
            }
        }
        private Visibility vmd3_1ImageVisibility;
        public Visibility VMD3_1ImageVisibility
        {
            get
            {
                return vmd3_1ImageVisibility;
            }
            set
            {
                vmd3_1ImageVisibility = value;
                OnPropertyRaised("VMD3_1ImageVisibility");
            }
        }
        private Visibility vmd1_3ImageVisibility;
        public Visibility VMD1_3ImageVisibility
        {
            get
            {
                return vmd1_3ImageVisibility;
            }
            set
            {
                vmd1_3ImageVisibility = value;
                OnPropertyRaised("VMD1_3ImageVisibility");
            }
        }

        private Visibility pbp1_3ImageVisibility;
        public Visibility PBP1_3ImageVisibility
        {
            get
            {
                return pbp1_3ImageVisibility;
            }
            set
            {
                pbp1_3ImageVisibility = value;
                OnPropertyRaised("PBP1_3ImageVisibility");
            }
        }
        private Visibility pbp3_1ImageVisibility;
        public Visibility PBP3_1ImageVisibility
        {
            get
            {
                return pbp3_1ImageVisibility;
            }
            set
            {
                pbp3_1ImageVisibility = value;
                OnPropertyRaised("PBP3_1ImageVisibility");
            }
        }

        private Visibility vmdImageVisibility;
        public Visibility VMDImageVisibility
        {
            get
            {
                return vmdImageVisibility;
            }
            set
            {
                vmdImageVisibility = value;
                OnPropertyRaised("VMDImageVisibility");
            }
        }
        private Visibility vmd2ImageVisibility;
        public Visibility VMD2ImageVisibility
        {
            get
            {
                return vmd2ImageVisibility;
            }
            set
            {
                vmd2ImageVisibility = value;
                OnPropertyRaised("VMD2ImageVisibility");
            }
        }


        private Visibility pbpImageVisibility;
        public Visibility PBPImageVisibility
        {
            get
            {
                return pbpImageVisibility;
            }
            set
            {
                pbpImageVisibility = value;
                OnPropertyRaised("PBPImageVisibility");
            }
        }
        /// <summary>
        /// The four PiP corner banners double as previews for the PiP position radio buttons; their
        /// names match the SubVcpFunction corner values used in SetVisibility.
        /// </summary>
        private Visibility pipBottomRightVisibility;
        public Visibility PIPBottomRightVisibility
        {
            get
            {
                return pipBottomRightVisibility;
            }
            set
            {
                pipBottomRightVisibility = value;
                OnPropertyRaised("PIPBottomRightVisibility");
            }
        }

        private Visibility pipBottomLeftVisibility;
        public Visibility PIPBottomLeftVisibility
        {
            get
            {
                return pipBottomLeftVisibility;
            }
            set
            {
                pipBottomLeftVisibility = value;
                OnPropertyRaised("PIPBottomLeftVisibility");
            }
        }
        private Visibility pipTopLeftVisibility;
        public Visibility PIPTopLeftVisibility
        {
            get
            {
                return pipTopLeftVisibility;
            }
            set
            {
                pipTopLeftVisibility = value;
                OnPropertyRaised("PIPTopLeftVisibility");
            }
        }
        private Visibility pipTopRightVisibility;
        public Visibility PIPTopRightVisibility
        {
            get
            {
                return pipTopRightVisibility;
            }
            set
            {
                pipTopRightVisibility = value;
                OnPropertyRaised("PIPTopRightVisibility");
            }
        }

        /// <summary>
        /// Shown when MaxTickNumber is 7, together with PIPHeadingVisibility.
        /// </summary>
        private Visibility pipSizeVisibility;
        public Visibility PIPSizeVisibility
        {
            get
            {
                return pipSizeVisibility;
            }
            set
            {
                pipSizeVisibility = value;
                OnPropertyRaised("PIPSizeVisibility");
            }
        }
        private Visibility pipHeadingVisibility;
        public Visibility PIPHeadingVisibility
        {
            get
            {
                return pipHeadingVisibility;
            }
            set
            {
                pipHeadingVisibility = value;
                OnPropertyRaised("PIPHeadingVisibility");
            }
        }
        /// <summary>
        /// Shown when MaxTickNumber is 2, together with PIPHeadingVisibility.
        /// </summary>
        private Visibility pipSizeButtonVisibility;
        public Visibility PIPSizeButtonVisibility
        {
            get
            {
                return pipSizeButtonVisibility;
            }
            set
            {
                pipSizeButtonVisibility = value;
                OnPropertyRaised("PIPSizeButtonVisibility");
            }
        }

        /// <summary>
        /// Shown for any PiP corner layout, whichever size control mode applies, and collapsed for
        /// every split-screen layout.
        /// </summary>
        private Visibility defaultButtonVisibility;
        public Visibility DefaultButtonVisibility
        {
            get
            {
                return defaultButtonVisibility;
            }
            set
            {
                defaultButtonVisibility = value;
                OnPropertyRaised("DefaultButtonVisibility");
            }
        }
        /// <summary>
        /// True when the device-bridge software registry key is present. It is refreshed on every
        /// SelectedPiPPosition assignment and on every DeviceBridgeInstalledModel message.
        /// </summary>
        private bool isDeviceBridgeEnabled;
        public bool IsDeviceBridgeEnabled
        {
            get
            {
                return isDeviceBridgeEnabled;
            }
            set
            {
                isDeviceBridgeEnabled = value;
                OnPropertyRaised("IsDeviceBridgeEnabled");
            }
        }
        private SubVcpFunction selectedPiPPosition;
        /// <summary>
        /// Bound to the layout and PiP corner radio buttons. The setter updates the UI first and
        /// then writes to the monitor. The backing field changes only when the monitor write
        /// succeeds, so a failed write leaves the field on the old layout while the banners already
        /// show the new one.
        /// </summary>
        public SubVcpFunction SelectedPiPPosition
        {
            get
            {
                return selectedPiPPosition;

            }
            set
            {
                // Runs on every assignment, even when the value is ignored by the check below.
                IsDeviceBridgeEnabled = GetDeviceBridgeInstallStatus();
                // Receives the monitor's current split-screen mode for the PiP corner path. It
                // stays at its default if that read fails.
                SubVcpFunction currentFunction = default(SubVcpFunction);
                // Re-selecting the current layout, or passing None, sends nothing to the monitor
                // and changes no visibility.
                if (value != selectedPiPPosition && value != SubVcpFunction.None)
                {
                    // Collapses the size controls and the device-bridge option and resets the
                    // banners. SetVisibility then shows the banner for the new value and records
                    // it in currentItem, using the unmapped value before any translation below.
                    InitialValuesVisibility();
                    SetVisibility(value);
                    // ALSOnOff is false for Enable and true for every other layout. The message is
                    // sent before the monitor write and regardless of its outcome.
                    WeakReferenceMessenger.Default.Send(new ALSMessageModel
                    {
                        ALSOnOff = value == SubVcpFunction.Enable ? false : true
                    });

                    // On this path the single PIPPBPQPIPStatus feature carries the whole layout.
                    // Enable becomes PIPPBPQPIP and PBP becomes PICTURE_BY_PICTURE, while other
                    // values pass through unchanged. On success the backing field holds the
                    // translated value, for example PIPPBPQPIP rather than Enable.
                    if (fourtySeriesPbp)
                    {
                        logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Fourty Series Pbp handling");
                        switch (value)
                        {
                            case SubVcpFunction.Enable:
                                value = SubVcpFunction.PIPPBPQPIP;
                                break;
                            case SubVcpFunction.PBP:
                                value = SubVcpFunction.PICTURE_BY_PICTURE;
                                break;
                        }
                        if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPPBPQPIPStatus, value))
                        {
                            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Setting PIPPBPQPIP succeeded");
                            selectedPiPPosition = value;
                            OnPropertyRaised("SelectedPiPPosition");
                        }
                    }
                    else
                    {
                        // Values outside the nine split-screen modes are treated as PiP corners.
                        // If the monitor is not yet in PiP, the corner is written through
                        // SetPIPPosition and the mode is then switched to PIPSingleInput. For
                        // example, from PBP choosing PIP_TR sends the position and then the mode.
                        // The else branch below still writes PIPPositionStatus afterwards.
                        if (value!=SubVcpFunction.Enable && value!=SubVcpFunction.PBP && value!=SubVcpFunction.PBPPtoP && value!=SubVcpFunction.PBPPtoL && value!=SubVcpFunction.VDD  && value!=SubVcpFunction.VMD1_3 && value!=SubVcpFunction.VMD3_1 && value!=SubVcpFunction.VMD && value!=SubVcpFunction.VMD2)
                        {
                            // If the current mode cannot be read, this block is skipped. The
                            // corner is still written through PIPPositionStatus below.
                            if (_displayHandler.GetCurrentSplitScreenMode(_monitorDetail.SerialNum, out currentFunction) && currentFunction != SubVcpFunction.PIPSingleInput)
                            {
                                if(_displayHandler.SetPIPPosition(_monitorDetail.SerialNum, value) == VCPErrorCode.Success)
                                {
                                    _displayHandler.SetSplitScreenMode(_monitorDetail.SerialNum, SubVcpFunction.PIPSingleInput);  
                                }
                            }
                        }
                        // Same nine split-screen values as the check above. These hide every PiP
                        // size control and go to the monitor as a split-screen mode, not as a
                        // position.
                        if (value == SubVcpFunction.Enable || value == SubVcpFunction.PBP || value == SubVcpFunction.PBPPtoP || value == SubVcpFunction.PBPPtoL || value == SubVcpFunction.VDD || value == SubVcpFunction.VMD1_3 || value == SubVcpFunction.VMD3_1 || value == SubVcpFunction.VMD || value == SubVcpFunction.VMD2)
                        {
                            PIPHeadingVisibility = Visibility.Collapsed;
                            PIPSizeVisibility = Visibility.Collapsed;
                            PIPSizeButtonVisibility = Visibility.Collapsed;
                            DefaultButtonVisibility = Visibility.Collapsed;
                            if (_displayHandler.SetSplitScreenMode(_monitorDetail.SerialNum, value))
                            {
                                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Setting SplitScreen succeeded");
                                selectedPiPPosition = value;
                                OnPropertyRaised("SelectedPiPPosition");
                            }
                        }
                        else
                        {
                            // PiP corner layouts show the Default button. The slider or the button
                            // row is added according to MaxTickNumber; with 0, only Default
                            // appears.
                            DefaultButtonVisibility = Visibility.Visible;
                            if (MaxTickNumber == 7)
                            {
                                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Max Tick Number = 7");
                                PIPHeadingVisibility = Visibility.Visible;
                                PIPSizeVisibility = Visibility.Visible;
                            }
                            else if(MaxTickNumber==2)
                            {
                                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Max Tick Number = 2");
                                PIPHeadingVisibility = Visibility.Visible;
                                PIPSizeButtonVisibility = Visibility.Visible;

                            }
                            // Reached both when the monitor was already in PiP and after the mode
                            // switch above, so the corner is written through this feature in
                            // either case.
                            if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPPositionStatus, value))
                            {
                                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Setting PIPPositionStatus succeeded");
                                selectedPiPPosition = value;
                                OnPropertyRaised("SelectedPiPPosition");
                            }
                        }
                    }
                }
            }
        }
        private Visibility fullscreenVisibility;
        /// <summary>
        /// Inverse of IsSinlgeInputTabVisible, set once in SetInitialValues.
        /// </summary>
        public Visibility FullscreenVisibility
        {
            get
            {
                return fullscreenVisibility;
            }
            set
            {
                fullscreenVisibility = value;
                OnPropertyRaised("FullscreenVisibility");
            }
        }
        private int deviceBridgeStatus;
        /// <summary>
        /// 1 means the device-bridge split and writes DeviceBridgeSplit to ScreenLayout; any other
        /// value writes PBP instead. An unchanged value sends nothing, and the backing field
        /// changes only when the write succeeds.
        /// </summary>
        public int DeviceBridgeStatus
        {
            get
            {
                return deviceBridgeStatus;
            }
            set
            {
                if (deviceBridgeStatus != value)
                {
                    if (value == 1)
                    {
                        
                        if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.ScreenLayout, SubVcpFunction.DeviceBridgeSplit))
                        {

                            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Setting SplitScreen to Device Bridge succeeded");
                            deviceBridgeStatus = value;
                            OnPropertyRaised("DeviceBridgeStatus");
                        }
                    }
                    else if(_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.ScreenLayout, SubVcpFunction.PBP))
                    {
                        logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SelectedPiPPosition : Setting SplitScreen to PBP succeeded");
                        deviceBridgeStatus = value;
                        OnPropertyRaised("DeviceBridgeStatus");

                    }
                }
            }
        }
        /// <summary>
        /// The new index is sent through SetPIPSize before the field changes. An unchanged value, a
        /// failed write or an index outside 0 to 7 leaves the field and the slider value as they
        /// were.
        /// </summary>
        public int SelectedPiPSize
        {
            get
            {
                return selectedPiPSize;
            }
            set
            {
                if (value != selectedPiPSize && SetPIPSize(value) == true)
                {
                    selectedPiPSize = value;
                    OnPropertyRaised("SelectedPiPSize");
                }
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Three-button PiP size controls, used when MaxTickNumber is 2. DefaultSize also serves
        /// slider mode.
        /// </summary>
        public RelayCommand MaximumSize { get; set; }
        public RelayCommand EnlargeSize { get; set; }
        public RelayCommand ReduceSize { get; set; }
        public RelayCommand MinimumSize { get; set; }
        public RelayCommand DefaultSize { get; set; }
        /// <summary>
        /// The hover commands receive the radio button's name as their parameter; MouseEnter_action
        /// matches it by string.
        /// </summary>
        public RelayCommand<object> MouseEnterCommand { get; set; }
        public RelayCommand<object> MouseLeaveCommand { get; set; }

        #endregion
        /// <summary>
        /// SetInitialValues runs synchronously here, before InitializeViewModelAsync has set
        /// fourtySeriesPbp. The initial read therefore checks PIPPBPQPIPStatus directly instead of
        /// relying on the flag.
        /// </summary>
        public ScreenLayoutViewModel(ILogger loggerInstance, IDisplayHandler displayHandler, MonitorDetail monitorDetail, OSDNotificationHelper oSDNotificationHelper)
        {
            logger = loggerInstance;
            _displayHandler = displayHandler;
            _monitorDetail = monitorDetail;
            notificationHelper=oSDNotificationHelper;
            logger.WriteLog(EventLevel.Informational, "ScreenLayout ViewModel");
            #region Buttons Command
            MaximumSize = new RelayCommand(Max_Click);
            MinimumSize = new RelayCommand(Min_Click);
            EnlargeSize = new RelayCommand(Enlarge_Click);
            ReduceSize = new RelayCommand(Reduce_Click);
            DefaultSize = new RelayCommand(Default_Click);
            MouseEnterCommand = new RelayCommand<object>(MouseEnter_action);
            MouseLeaveCommand = new RelayCommand<object>(MouseLeave_action);
            #endregion Buttons Command
            SetInitialValues();
        }
        /// <summary>
        /// Any exception is logged and swallowed. If the feature check throws, SubscribeMsg is
        /// skipped and fourtySeriesPbp stays false.
        /// </summary>
        public override  async Task InitializeViewModelAsync()
        {
            try
            {
                fourtySeriesPbp = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.PIPPBPQPIPStatus);
                SubscribeMsg();
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Hides every banner and then shows the one named by the parameter. A null or unmatched
        /// name leaves all banners hidden until the pointer leaves.
        /// </summary>
        private void MouseEnter_action(object obj)
        {
            HideAllBannerImages();
            switch (obj?.ToString())
            {
                case "FullScreenRadioButton":
                    {
                        FullScreenImageVisibility = Visibility.Visible;
                        break;
                    }
                case "FullScreenDualRadioButton":
                    {
                        FullScreenDualImageVisibility = Visibility.Visible;
                        break;
                    }
                case "VDDRadioButton":
                    {
                        VDDImageVisibility = Visibility.Visible;
                        break;
                    }
                case "VMD31RadioButton":
                    {
                        VMD3_1ImageVisibility = Visibility.Visible;
                        break;
                    }
                case "VMD13RadioButton":
                    {
                        VMD1_3ImageVisibility = Visibility.Visible;
                        break;
                    }
                case "PBPRadioButton":
                    {
                        PBPImageVisibility = Visibility.Visible;
                        break;
                    }
                case "PBP13RadioButton":
                    {
                        PBP1_3ImageVisibility = Visibility.Visible;
                        break;
                    }
                case "PBP31RadioButton":
                    {
                        PBP3_1ImageVisibility = Visibility.Visible;
                        break;
                    }
                case "VMDRadioButton":
                    {
                        VMDImageVisibility = Visibility.Visible;
                        break;
                    }
                case "VMD2RadioButton":
                    {
                        VMD2ImageVisibility = Visibility.Visible;
                        break;
                    }
                case "BottomRightRadioButton":
                    {
                        PIPBottomRightVisibility = Visibility.Visible;
                        break;
                    }
                case "BottomLeftRadioButton":
                    {
                        PIPBottomLeftVisibility = Visibility.Visible;
                        break;
                    }
                case "TopLeftRadioButton":
                    {
                        PIPTopLeftVisibility = Visibility.Visible;
                        break;
                    }
                case "TopRightRadioButton":
                    {
                        PIPTopRightVisibility = Visibility.Visible;
                        break;
                    }
            }
        }
        /// <summary>
        /// Restores the banner of the committed layout held in currentItem. The hover preview
        /// therefore never changes the selection.
        /// </summary>
        private void MouseLeave_action(object obj)
        {
            HideAllBannerImages();
            switch (currentItem)
            {
                case ScreenLayout.FullScreen:
                    {
                        FullScreenImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.FullScreenDual:
                    {
                        FullScreenDualImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.VirtualDualDisplay:
                    {
                        VDDImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.VDDOneFour:
                    {
                        VMD1_3ImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.VDDThreeFour:
                    {
                        VMD3_1ImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.VirtualMultipleDisplay:
                    {
                        VMDImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.VMD2:
                    {
                        VMD2ImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.PbP:
                    {
                        PBPImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.PbPOneThree:
                    {
                        PBP1_3ImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.PbPThreeOne:
                    {
                        PBP3_1ImageVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.BottomLeft:
                    {
                        PIPBottomLeftVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.BottomRight:
                    {
                        PIPBottomRightVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.TopLeft:
                    {
                        PIPTopLeftVisibility = Visibility.Visible;
                        break;
                    }
                case ScreenLayout.TopRight:
                    {
                        PIPTopRightVisibility = Visibility.Visible;
                        break;
                    }
            }
        }
        #region Click Event
        /// <summary>
        /// Sends the maximum size in one step. The enable flags change only on a successful write,
        /// so a failed write leaves both buttons as they were.
        /// </summary>
        private void Max_Click()
        {
            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Max_Click");

            if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPMaximumSize))
            {
                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Max_Click : Setting PIPSizeStatus with PIPMaximumSize succeeded");
                MaxEnlargeEnabled = false;
                MinReduceEnabled = true;
            }
        }
        /// <summary>
        /// Mirror of Max_Click: on a successful write it disables minimum/reduce and enables
        /// maximum/enlarge.
        /// </summary>
        private void Min_Click()
        {
            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Min_Click");

            if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPMinimumSize))
            {
                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Max_Click : Setting PIPSizeStatus with PIPMinimumSize succeeded");
                MaxEnlargeEnabled = true;
                MinReduceEnabled = false;
            }
        }
        /// <summary>
        /// Reads the current size first. If the read fails or the size is already PIPMaximumSize,
        /// it writes nothing and disables enlarge. A successful enlarge does not disable the button
        /// by itself; that happens when a later read, here or in UpdateLayoutValue, returns
        /// PIPMaximumSize. Reduce is re-enabled in every case.
        /// </summary>
        private void Enlarge_Click()
        {
            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Enlarge_Click");
            SubVcpFunction sizeValue = default(SubVcpFunction);
            if (_displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, out sizeValue) && sizeValue != SubVcpFunction.PIPMaximumSize)
            {
                if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPEnlargeSize))
                {
                    logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Max_Click : Setting PIPSizeStatus with EnlargePIPSize succeeded");
                }
            }
            else
            {
                MaxEnlargeEnabled = false;
            }
            MinReduceEnabled = true;
        }
        /// <summary>
        /// Mirror of Enlarge_Click: a failed read or a size already at PIPMinimumSize disables
        /// reduce, and maximum/enlarge is re-enabled in every case.
        /// </summary>
        private void Reduce_Click()
        {
            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Reduce_Click");
            SubVcpFunction sizeValue = default(SubVcpFunction);
            if (_displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, out sizeValue) && sizeValue != SubVcpFunction.PIPMinimumSize)
            {
                if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPReduceSize))
                {
                    logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Max_Click : Setting PIPSizeStatus with ReducePIPSize succeeded");
                }
            }
            else
            {
                MinReduceEnabled = false;
            }
            MaxEnlargeEnabled = true;
        }
        /// <summary>
        /// In button mode it writes the monitor's default size and enables all four buttons on
        /// success. In slider mode it moves to index 4, which the SelectedPiPSize setter writes as
        /// PIPSizeStep4; if the slider is already at 4 the setter sends nothing. Any other
        /// MaxTickNumber does nothing.
        /// </summary>
        private void Default_Click()
        { 
            logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Reduce_Click");
            if(MaxTickNumber==2 && _displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeDefaultvalue))
            {
                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : Max_Click : Setting PIPSizeStatus with PIPSizeDefaultvalue succeeded");
                MaxEnlargeEnabled = true;
                MinReduceEnabled = true;
            }
            if (MaxTickNumber == 7)
            {
                SelectedPiPSize = 4;
            }
        }
        #endregion
        /// <summary>
        /// Maps a slider index to the matching size step, so index 3 sends PIPSizeStep3. It returns
        /// true only when the monitor write succeeds. Indices outside 0 to 7 return false without
        /// writing.
        /// </summary>
        private bool SetPIPSize(int selectedPIPSize)
        {
            switch (selectedPIPSize)
            {
                case 0:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep0))
                    {
                        return true;
                    }
                    break;
                case 1:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep1))
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep2))
                    {
                        return true;
                    }
                    break;
                case 3:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep3))
                    {
                        return true;
                    }
                    break;
                case 4:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep4))
                    {
                        return true;
                    }
                    break;
                case 5:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep5))
                    {
                        return true;
                    }
                    break;
                case 6:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep6))
                    {
                        return true;
                    }
                    break;
                case 7:
                    if (_displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, SubVcpFunction.PIPSizeStep7))
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Function used to handle PiP size values.
        /// </summary>
        private void HandlePiPSizeValues()
        {
            // Step4 support implies the eight-step slider, which wins even if the default value is
            // also listed. Without Step4, default-value support selects the three-button mode.
            // With neither, TicksNumber and MaxTickNumber keep their previous values.
            var piPValues = _displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus);
            if (piPValues.Contains(SubVcpFunction.PIPSizeStep4))
            {
                logger.WriteLog(EventLevel.Informational, $"ScreenLayoutViewModel : SetInitialValues : Supports PIPSizeStep4");
                TicksNumber = new List<int> {0, 1, 2, 3, 4, 5, 6, 7 }; 
                MaxTickNumber = 7;  
            }
            else if (piPValues.Contains(SubVcpFunction.PIPSizeDefaultvalue))
            {
                logger.WriteLog(EventLevel.Informational, "ScreenLayoutViewModel : SetInitialValues : Supports PIPSizeDefaultvalue");
                TicksNumber = new List<int> { 0, 1, 2 };
                MaxTickNumber = 2;
            }
        }

        internal void SubscribeMsg()
        {
            // A WeakReferenceMessenger registration does not keep this instance alive. Registering
            // the same recipient twice for one message type throws InvalidOperationException,
            // which InitializeViewModelAsync would catch and log.
            WeakReferenceMessenger.Default.Register<DeviceBridgeInstalledModel>(this, SetDeviceBridgeActiveStatus);
        }
        /// <summary>
        /// The message content is ignored; the install state is re-read from the registry each
        /// time.
        /// </summary>
        private void SetDeviceBridgeActiveStatus(object recipient, DeviceBridgeInstalledModel deviceBridgeModel)
        {
            IsDeviceBridgeEnabled = GetDeviceBridgeInstallStatus();
        }
        /// <summary>
        /// Full screen (Enable), VDD and every VMD layout map to tab 0. PBP variants, PiP corners,
        /// DeviceBridgeSplit and anything else map to tab 1.
        /// </summary>
        private void SetSelectedTab( SubVcpFunction subVcpFunction)
        {
            switch (subVcpFunction)
            {
                case SubVcpFunction.Enable:
                case SubVcpFunction.VDD:
                case SubVcpFunction.VMD:
                case SubVcpFunction.VMD1_3:
                case SubVcpFunction.VMD3_1:
                case SubVcpFunction.VMD2:
                    selectedTabIndex = 0;
                    break;
                default:
                    selectedTabIndex = 1;
                    break;
            }
        }
        /// <summary>
        /// Function used to get Device Provider SW installed status
        /// </summary>
        private static bool GetDeviceBridgeInstallStatus()
        {
            // Looks in the 32-bit redirected registry path and in the native SOFTWARE path under
            // the local machine hive. The software counts as installed if either key exists.
            return (RegistryHandler.CheckRegExistanceLocMachine("IXVEVO DeviceBridge", "SOFTWARE\\WOW6432Node\\") ||
                RegistryHandler.CheckRegExistanceLocMachine("IXVEVO DeviceBridge", "SOFTWARE\\"));
        }
        /// <summary>
        /// Builds the initial UI state from the monitor, in a fixed order. Capabilities and size
        /// mode come first, because the branches below use MaxTickNumber. The current layout is
        /// resolved next, then the tab visibility, then the banners and tab, and last a full
        /// re-read through UpdateLayoutValue. An exception stops the remaining steps and is only
        /// logged.
        /// </summary>
        private void SetInitialValues()
        {
            List<SubVcpFunction> subVcpFunctions;
            try
            {

                // IsSinlgeInputTabVisible is still default(Visibility), that is Visible, on this
                // first call, so the single full-screen banner is chosen until the real value is
                // computed below.
                InitialValuesVisibility();
                // If the handler returns a null list, the Contains calls below throw, and the
                // catch logs it with the remaining setup skipped.
                _displayHandler.GetSupportedSplitScreenModes(_monitorDetail.SerialNum, out subVcpFunctions);
                var currentSplitScreen = subVcpFunctions;
                PIPEnabled = currentSplitScreen.Contains(SubVcpFunction.PIPSingleInput) ? Visibility.Visible : Visibility.Hidden;
                PBPEnabled = currentSplitScreen.Contains(SubVcpFunction.PBPPtoP) ? Visibility.Visible : Visibility.Collapsed;
                VDDVisibility = currentSplitScreen.Contains(SubVcpFunction.VDD) ? Visibility.Visible : Visibility.Collapsed;
                VMDEnabled = currentSplitScreen.Contains(SubVcpFunction.VMD) ? Visibility.Visible : Visibility.Collapsed;
                HandlePiPSizeValues();
                SubVcpFunction splitScreenValue = default(SubVcpFunction);
                // The success flag is ignored; on failure splitScreenValue keeps its default and
                // is matched against the branches below as is.
                _displayHandler.GetCurrentSplitScreenMode(_monitorDetail.SerialNum, out splitScreenValue);
                selectedPiPPosition = splitScreenValue;
                // The mode only says PiP, so the actual corner is read separately and stored,
                // letting the matching corner radio button appear selected.
                if (splitScreenValue == SubVcpFunction.PIPSingleInput)
                {
                    logger.WriteLog(EventLevel.Informational, $"ScreenLayoutViewModel : SetInitialValues : Selected PiP");
                    SubVcpFunction initialPosition = default(SubVcpFunction);
                    _displayHandler.GetPIPPosition(_monitorDetail.SerialNum, out initialPosition);
                    selectedPiPPosition = initialPosition;
                    // Both size button pairs start enabled whatever the real size is.
                    // UpdateLayoutValue at the end of this method corrects them from the size the
                    // monitor reports.
                    MaxEnlargeEnabled = true;
                    MinReduceEnabled = true;
                    DefaultButtonVisibility = Visibility.Visible;
                    if (MaxTickNumber == 7)
                    {
                        PIPHeadingVisibility = Visibility.Visible;
                        PIPSizeVisibility = Visibility.Visible;
                        
                    }
                    else if (MaxTickNumber==2)
                    {
                        PIPHeadingVisibility = Visibility.Visible;
                        PIPSizeButtonVisibility = Visibility.Visible;
                    }
                }
                else if (splitScreenValue == SubVcpFunction.Enable 
                    || splitScreenValue == SubVcpFunction.PBP 
                    || splitScreenValue == SubVcpFunction.PBPPtoP 
                    || splitScreenValue == SubVcpFunction.PBPPtoL 
                    || splitScreenValue == SubVcpFunction.VDD 
                    || splitScreenValue == SubVcpFunction.VMD1_3 
                    || splitScreenValue == SubVcpFunction.VMD3_1 
                    || splitScreenValue == SubVcpFunction.VMD 
                    || splitScreenValue == SubVcpFunction.VMD2
                    || splitScreenValue == SubVcpFunction.DeviceBridgeSplit)
                {
                    selectedPiPPosition = splitScreenValue;
                    // In PBP, the device-bridge option is offered only when the monitor lists
                    // DeviceBridgeSplit among its modes.
                    if(splitScreenValue == SubVcpFunction.PBP)
                    {
                        if (currentSplitScreen.Contains(SubVcpFunction.DeviceBridgeSplit))
                        {
                            deviceBridgeVisibility = Visibility.Visible;

                        }
                    }
                    else if(splitScreenValue == SubVcpFunction.DeviceBridgeSplit)
                    {
                        // A device-bridge split is shown as PBP with the bridge status set to 1.
                        // Backing fields are written directly, so no setter sends anything back to
                        // the monitor.
                        SetVisibility(SubVcpFunction.PBP);
                        selectedPiPPosition = SubVcpFunction.PBP;
                        deviceBridgeVisibility = Visibility.Visible;
                        deviceBridgeStatus = 1;
                        isDeviceBridgeEnabled = GetDeviceBridgeInstallStatus();

                    }
                }
                else
                {
                    SubVcpFunction splitScreen = default(SubVcpFunction);
                    if (_displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPPBPQPIPStatus, out splitScreen) &&
                        splitScreen == SubVcpFunction.PICTURE_BY_PICTURE || splitScreen == SubVcpFunction.PIPPBPQPIP)
                    {
                        // Translates the status values back to Enable and PBP, the inverse of the
                        // mapping the SelectedPiPPosition setter applies on the PIPPBPQPIPStatus
                        // path.
                        SubVcpFunction selectedValue = SubVcpFunction.None;
                        switch (splitScreen)
                        {
                            case SubVcpFunction.PIPPBPQPIP:
                                    selectedValue = SubVcpFunction.Enable;
                                break;
                            case SubVcpFunction.PICTURE_BY_PICTURE:
                                    selectedValue = SubVcpFunction.PBP;
                                break;
                        }
                        selectedPiPPosition = selectedValue;
                    }
                }
                // Computed only after the capability flags above are set. It then decides, through
                // SetVisibility below, whether Enable shows the single or the dual full-screen
                // banner.
                IsSinlgeInputTabVisible = VDDVisibility == Visibility.Visible || VMDEnabled == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
                FullscreenVisibility = IsSinlgeInputTabVisible == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                // Redraws the banners from the final resolved layout, replacing the defaults
                // chosen by InitialValuesVisibility at the top.
                SetVisibility(selectedPiPPosition);
                SetSelectedTab(selectedPiPPosition);
                // Runs the same read used for monitor-side changes. It sets the PiP size state and
                // may replace selectedPiPPosition if the monitor reports something different.
                UpdateLayoutValue();
            }
            catch (Exception ex)
            {
                logger.LogException("Exception occurred from " + MethodBase.GetCurrentMethod().Name, ex);
            }

        }
        /// <summary>
        /// Resets the size controls and banners to the full-screen default and sets currentItem to
        /// match. The full-screen variant depends on IsSinlgeInputTabVisible as it stands at the
        /// time of the call.
        /// </summary>
        private void InitialValuesVisibility()
        {
            PIPSizeVisibility = Visibility.Collapsed;
            PIPSizeButtonVisibility = Visibility.Collapsed;
            PIPHeadingVisibility = Visibility.Collapsed;
            DefaultButtonVisibility = Visibility.Collapsed;
            if (IsSinlgeInputTabVisible == Visibility.Visible)
            {
                FullScreenImageVisibility = Visibility.Visible;
                FullScreenDualImageVisibility = Visibility.Collapsed;
                currentItem = ScreenLayout.FullScreen;
            }
            else 
            { 
                FullScreenImageVisibility = Visibility.Collapsed;
                FullScreenDualImageVisibility = Visibility.Visible;
                currentItem = ScreenLayout.FullScreenDual;
            }

            VDDImageVisibility = Visibility.Collapsed;
            VMD1_3ImageVisibility = Visibility.Collapsed;
            VMD3_1ImageVisibility = Visibility.Collapsed;
            PBPImageVisibility = Visibility.Hidden;
            PBP1_3ImageVisibility = Visibility.Hidden;
            PBP3_1ImageVisibility = Visibility.Hidden;
            VMDImageVisibility = Visibility.Hidden;
            VMD2ImageVisibility = Visibility.Hidden;
            PIPBottomRightVisibility = Visibility.Hidden;
            PIPBottomLeftVisibility = Visibility.Hidden;
            PIPTopLeftVisibility = Visibility.Hidden;
            PIPTopRightVisibility = Visibility.Hidden;
            // Collapsing this on every call means any layout change made through
            // SelectedPiPPosition hides the device-bridge option.
            DeviceBridgeVisibility = Visibility.Collapsed; 
        }

        /// <summary>
        /// Hides all banners, then shows the one for the given layout, records it in currentItem
        /// and sets the two VMD panel flags. DeviceBridgeSplit and unlisted values, including the
        /// PIPPBPQPIPStatus codes, leave every banner hidden and currentItem unchanged.
        /// </summary>
        private void SetVisibility(SubVcpFunction value)
        {
            HideAllBannerImages();
            switch (value)
            {
                case SubVcpFunction.Enable:
                    {
                        // Enable has two banners: the single-input one when the single-input tab
                        // is shown, and the dual one otherwise.
                        if (IsSinlgeInputTabVisible == Visibility.Visible)
                        {
                            FullScreenImageVisibility = Visibility.Visible;
                            FullScreenDualImageVisibility = Visibility.Collapsed;
                            currentItem = ScreenLayout.FullScreen;
                        }
                        else
                        {
                            FullScreenDualImageVisibility = Visibility.Visible;
                            FullScreenImageVisibility = Visibility.Collapsed;
                            currentItem = ScreenLayout.FullScreenDual;
                        }
                        VMDFullScreenVisibility = Visibility.Visible;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.VDD:
                    {
                        VDDImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.VirtualDualDisplay;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Visible;
                        break;

                    }
                case SubVcpFunction.VMD1_3:
                    {
                        VMD1_3ImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.VDDOneFour;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Visible;
                        break;
                    }
                case SubVcpFunction.VMD3_1:
                    {
                        VMD3_1ImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.VDDThreeFour;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Visible;
                        break;
                    }
                case SubVcpFunction.VMD:
                    {
                        VMDImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.VirtualMultipleDisplay;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Visible;
                        break;
                    }
                case SubVcpFunction.VMD2:
                    {
                        VMD2ImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.VMD2;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Visible;
                        break;
                    }
                // The PBP variants and the PiP corners collapse both VMD panels.
                case SubVcpFunction.PBP:
                    {
                        PBPImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.PbP;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.PBPPtoP:
                    {
                        PBP1_3ImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.PbPOneThree;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.PBPPtoL:
                    {
                        PBP3_1ImageVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.PbPThreeOne;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.PIP_BR:
                    {
                        PIPBottomRightVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.BottomRight;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.PIP_BL:
                    {
                        PIPBottomLeftVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.BottomLeft;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.PIP_TL:
                    {
                        PIPTopLeftVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.TopLeft;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.PIP_TR:
                    {
                        PIPTopRightVisibility = Visibility.Visible;
                        currentItem = ScreenLayout.TopRight;
                        VMDFullScreenVisibility = Visibility.Collapsed;
                        VMDSplitScreenVisibility = Visibility.Collapsed;
                        break;
                    }
                case SubVcpFunction.DeviceBridgeSplit:
                    {
                        break;
                    }
                default:
                    break;
            }

        }
        /// <summary>
        /// Uses Hidden, so the images keep their layout space. It does not touch currentItem, which
        /// lets MouseLeave_action restore the committed banner afterwards.
        /// </summary>
        private void HideAllBannerImages()
        {
            FullScreenImageVisibility = Visibility.Hidden;
            FullScreenDualImageVisibility = Visibility.Hidden;
            VDDImageVisibility = Visibility.Hidden;
            VMD3_1ImageVisibility = Visibility.Hidden;
            VMD1_3ImageVisibility = Visibility.Hidden;
            VMDImageVisibility = Visibility.Hidden;
            VMD2ImageVisibility = Visibility.Hidden;
            PBPImageVisibility = Visibility.Hidden;
            PBP1_3ImageVisibility = Visibility.Hidden;
            PBP3_1ImageVisibility = Visibility.Hidden;
            PIPBottomRightVisibility = Visibility.Hidden;
            PIPBottomLeftVisibility = Visibility.Hidden;
            PIPTopLeftVisibility = Visibility.Hidden;
            PIPTopRightVisibility = Visibility.Hidden; 
        }

        /// <summary>
        /// Each of the three registrations is awaited in turn. Every callback ignores which feature
        /// fired and re-reads the whole state through UpdateLayoutValue.
        /// </summary>
        public override async Task StartOSDSync()
        {
            await notificationHelper.RegisterOSDNotification(VcpFunction.ScreenLayout, ScreenLayoutChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.PIPPBPQPIPStatus, PIPPBPQPIPChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.PIPSizeStatus, PIPSizeStatusChanged);
        }

        /// <summary>
        /// Called after a size change on the monitor; it re-reads both the layout and the size.
        /// </summary>
        private void PIPSizeStatusChanged(VcpFunction function)
        {
            UpdateLayoutValue();
        }

        private void PIPPBPQPIPChanged(VcpFunction function)
        {
            UpdateLayoutValue();
        }

        private void ScreenLayoutChanged(VcpFunction function)
        {
            UpdateLayoutValue();
        }

        /// <summary>
        /// Re-reads the monitor state after an OSD change or at the end of SetInitialValues. If the
        /// current mode cannot be read, nothing changes. In PiP it syncs the corner and the size. A
        /// device-bridge split sets the bridge state. Any other mode that differs from the stored
        /// one replaces it through UpdateUi.
        /// </summary>
        private void UpdateLayoutValue()
        {
            SubVcpFunction splitScreenValue = default(SubVcpFunction), selectedSplitScreenValue = default(SubVcpFunction), sizeValue = default(SubVcpFunction);
            if (_displayHandler.GetCurrentSplitScreenMode(_monitorDetail.SerialNum, out splitScreenValue))
            {
                if (splitScreenValue == SubVcpFunction.PIPSingleInput)
                {
                    // The corner is replaced only when the read succeeds and differs from the
                    // stored value.
                    if (_displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPPositionStatus, out selectedSplitScreenValue) && selectedSplitScreenValue != selectedPiPPosition)
                    {
                        UpdateUi(selectedSplitScreenValue);
                    }
                    // The success flag is ignored; on failure sizeValue stays at its default and
                    // may match no case, which changes nothing.
                    _displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, VcpFunction.PIPSizeStatus, out sizeValue);
                    // Slider steps go through the SelectedPiPSize setter, which writes the step
                    // back to the monitor when it differs from the stored index. For example, the
                    // monitor reports Step3 while the index is 4, so Step3 is sent and the index
                    // becomes 3 on success. Minimum, default and maximum only set the button
                    // enable flags.
                    switch (sizeValue)
                    {
                        case SubVcpFunction.PIPSizeStep0:
                            SelectedPiPSize = 0;
                            break;
                        case SubVcpFunction.PIPMinimumSize:
                            MinReduceEnabled = false;
                            MaxEnlargeEnabled = true;
                            break;
                        case SubVcpFunction.PIPSizeStep1:
                            SelectedPiPSize = 1;
                            break;
                        case SubVcpFunction.PIPSizeDefaultvalue:
                            MinReduceEnabled = true;
                            MaxEnlargeEnabled = true;
                            break;
                        case SubVcpFunction.PIPSizeStep2:
                            SelectedPiPSize = 2;
                            break;
                        case SubVcpFunction.PIPMaximumSize:
                            MinReduceEnabled = true;
                            MaxEnlargeEnabled = false;
                            break;
                        case SubVcpFunction.PIPSizeStep3:
                            SelectedPiPSize = 3;
                            break;
                        case SubVcpFunction.PIPSizeStep4:
                            SelectedPiPSize = 4;
                            break;
                        case SubVcpFunction.PIPSizeStep5:
                            SelectedPiPSize = 5;
                            break;
                        case SubVcpFunction.PIPSizeStep6:
                            SelectedPiPSize = 6;
                            break;
                        case SubVcpFunction.PIPSizeStep7:
                            SelectedPiPSize = 7;
                            break;
                    }
                }
                else if(splitScreenValue == SubVcpFunction.DeviceBridgeSplit)
                {
                    // Assigning through the setter writes DeviceBridgeSplit to the monitor when
                    // the status was not already 1. selectedPiPPosition is left unchanged here.
                    DeviceBridgeVisibility = Visibility.Visible;
                    DeviceBridgeStatus = 1;
                    isDeviceBridgeEnabled = GetDeviceBridgeInstallStatus();
                }
                else if (splitScreenValue != selectedPiPPosition) 
                {
                    UpdateUi(splitScreenValue);
                }
            }
        }
        /// <summary>
        /// This method is to update UI to given screen layout only if 
        /// input value is not -1
        /// </summary>
        /// <param name="splitScreenValue"> Value to be updated</param>
        public void UpdateUi(SubVcpFunction splitScreenValue)
        {
            // None is ignored. It changes only the backing field and its notification, with no
            // monitor write and no SetVisibility call, so the banners and currentItem keep their
            // previous state.
            if (splitScreenValue != SubVcpFunction.None)
            {
                selectedPiPPosition = splitScreenValue;
                OnPropertyRaised("SelectedPiPPosition");
                logger.WriteLog(EventLevel.Informational, $"ScreenLayout card OSD sync: UI updated with value {splitScreenValue}");
            }
        }
    }
}
