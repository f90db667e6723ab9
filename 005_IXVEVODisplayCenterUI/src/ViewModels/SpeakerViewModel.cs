/*
 * Drives the audio card: a mute button and a volume slider, each shown only when the monitor
 * reports the matching feature. The volume source depends on the monitor's current input. On
 * USB_C, DP_USB_C, DPALTMODE1 and DPALTMODE2 the system volume is read and written; on any other
 * input it is the monitor's speaker volume. CheckVisibilityAsync, SetSpeakerVolume and UpdateUi
 * each query the input again. The SelectedMute and SelectedSpeakerVolume setters commit a value
 * only after the device write reports success, and muting dims the slider and its value label to
 * 0.3 opacity. After StartOSDSync, changes made on the monitor's menu call UpdateUi, which reads
 * the state back into the fields.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.Displays.Log;
using System;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// View model for the Audio card. 
    /// </summary>
    public class SpeakerViewModel : ViewModelBase
    {
        #region Private variables
        /// <summary>
        /// Its SerialNum identifies the monitor in every display handler call in this class.
        /// </summary>
        private readonly MonitorDetail monitorDetail;
        
        /// <summary>
        /// Used only by StartOSDSync, to register the volume and mute callbacks.
        /// </summary>
        IXVEVO.DisplayCenter.UI.Helpers.OSDNotificationHelper notificationHelper;

        /// <summary>
        /// Instance of the display handler interface.
        /// </summary>
        private readonly IDisplayHandler displayHandler;

        /// <summary>
        /// Instance of the logger interface.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Mute state is kept as an int: TRUE (1) means muted and FALSE (0) means unmuted, matching
        /// the values SelectedMute takes.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;

        /// <summary>
        /// Upper bound for the volume step buttons. At 100 a SpeakerAdd press does nothing; at 99
        /// it moves to 100.
        /// </summary>
        private double maxSpeakerVolumeValue = 100.0;

        /// <summary>
        /// Value to determine if the volume is changing to sync 
        /// it correctly with the OSD.
        /// Enabled by a mouse down event and disabled by a mouse up.
        /// </summary>
        private bool valueChanging;
        /// <summary>
        /// double speaker slider value
        /// </summary>
        private double enableSpeakerSlider = 1.0;
        /// <summary>
        /// speaker value opacity
        /// </summary>
        private double speakerValueOpacity =1.0;
        /// <summary>
        /// boolean value to enable and disable speaker card
        /// </summary>
        private bool enableSpeakerCard = true;
        /// <summary>
        /// sepeaker card opacity
        /// </summary>
        private double speakerOpacity = 1.0;
        /// <summary>
        /// speaker card visibility
        /// </summary>
        private Visibility cardVisibility;
        /// <summary>
        /// selected mute status
        /// </summary>
        private int selectedMute;
        /// <summary>
        /// selected speaker volume
        /// </summary>
        private int selectedSpeakerVolume;
        /// <summary>
        /// mute button visibility
        /// </summary>
        private Visibility muteVisibility;
        #endregion

        #region Public Variables


        /// <summary>
        /// Max speaker volume value
        /// </summary>
        public double MaxSpeakerVolumeValue
        {
            get
            {
                return maxSpeakerVolumeValue;
            }
            set
            {
                maxSpeakerVolumeValue = value;               
                OnPropertyRaised("MaxSpeakerVolumeValue");
            }
        }
        /// <summary>
        /// speaker card visibility
        /// </summary>
        public Visibility CardVisibility
        {
            get
            {
                return cardVisibility;
            }
            set
            {
                cardVisibility = value;
                OnPropertyRaised("CardVisibility");
            }
        }
        /// <summary>
        /// selected mute or unmute 
        /// </summary>
        public int SelectedMute
        {
            get
            {
                return selectedMute;
            }

            set
            {
                // The device write runs only for a new value, and the field commits only if the
                // write succeeds. SetMuteUnmute changes the slider opacities before it calls the
                // monitor, so the dimming applies whether or not the write succeeds.
                if (selectedMute != value && SetMuteUnmute(value) == true)
                {
                    selectedMute = value;
                    OnPropertyRaised("SelectedMute");
                }
            }
        }
        /// <summary>
        /// Selected speaker volume
        /// </summary>
        public int SelectedSpeakerVolume
        {
            get
            {
                return selectedSpeakerVolume;
            }

            set
            {
                // For USB-C type inputs SetSpeakerVolume always returns true, so a changed value
                // is always committed there.
                if ((value != selectedSpeakerVolume) && SetSpeakerVolume(value) == true)
                {
                    selectedSpeakerVolume = value;
                    OnPropertyRaised("SelectedSpeakerVolume");
                }
            }
        }
        /// <summary>
        /// mute button visibility
        /// </summary>
        public Visibility MuteVisibility
        {
            get
            {
                return muteVisibility;
            }
            set
            {
                muteVisibility = value;
                OnPropertyRaised("MuteVisibility");
            }
        }
        /// <summary>
        /// Used as an opacity despite its name: 0.3 while muted and 1.0 otherwise, always set
        /// together with SpeakerValueOpacity.
        /// </summary>
        public double EnableSpeakerSlider
        {
            get
            {
                return enableSpeakerSlider;
            }
            set
            {
                enableSpeakerSlider = value;
                OnPropertyRaised("EnableSpeakerSlider");
            }
        }

        public double SpeakerValueOpacity
        {
            get
            {
                return speakerValueOpacity;
            }
            set
            {
                speakerValueOpacity = value;
                OnPropertyRaised("SpeakerValueOpacity");
            }
        }
        public bool EnableSpeakerCard
        {
            get
            {
                return enableSpeakerCard;
            }
            set
            {
                if(value != enableSpeakerCard)
                {
                    enableSpeakerCard = value;
                    OnPropertyRaised("EnableSpeakerCard");
                }
            }
        }
        public double SpeakerOpacity
        {
            get
            {
                return speakerOpacity;
            }
            set
            {
                speakerOpacity = value;
                OnPropertyRaised("SpeakerOpacity");
            }
        }
        #endregion

        #region Commands
        public RelayCommand SliderMouseButtonDown
        {
            get;
            set;
        }

        public RelayCommand SliderMouseButtonUP
        {
            get;
            set;
        }
        /// <summary>
        /// Its parameter names the button pressed; see OnSpeakerChanged.
        /// </summary>
        public RelayCommand<object> SpeakerChanged
        {
            get;
            set;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SpeakerViewModel(ILogger loggerInstance, IDisplayHandler handler,MonitorDetail monitor, IXVEVO.DisplayCenter.UI.Helpers.OSDNotificationHelper oSDNotification)
        {
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            // The card's visibility, the current mute and volume state, and all three commands are
            // set up in this one call.
            await CheckVisibilityAsync();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// checks if speaker card available in device
        /// </summary>
        public bool IsSpeakerAvailable
        {
            // Set to true by CheckVisibilityAsync when speaker volume is supported; this class
            // does not set it to false.
            get;
            set;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Determines the visibility of the different controls.
        /// Checks if the monitor was already initialized as well to prevent
        /// various calls.
        /// </summary>
        private async Task CheckVisibilityAsync()
        {
            try
            {
                // Mute support is checked first and independently of volume, so the mute button
                // and the volume card are shown or hidden separately.
                if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.AUDIO_MUTE))
                {
                    MuteVisibility = Visibility.Visible;
                    displayHandler.GetSpeakerMuteStatus(monitorDetail.SerialNum, out bool muteStatus);
                    SubVcpFunction inputSourceValue = default;
                    displayHandler.GetInputSelect(monitorDetail.SerialNum, out inputSourceValue);
                    if (muteStatus)
                    {
                        // Fields are assigned directly, so the state read from the monitor is not
                        // written back. The opacities match SetMuteUnmute's: 0.3 when muted, 1.0
                        // when not.
                        selectedMute = TRUE;
                        EnableSpeakerSlider = 0.30;
                        SpeakerValueOpacity = 0.3;
                    }
                    else
                    {
                        selectedMute = FALSE;
                        EnableSpeakerSlider = 1.0;
                        SpeakerValueOpacity = 1.0;
                    }
                }
                else
                {
                    // Hidden rather than Collapsed, so the mute button keeps its layout space
                    // while invisible.
                    MuteVisibility = Visibility.Hidden;
                }
                if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.AUDIO_SPEAKER_VOLUME))
                {
                    logger.WriteLog(EventLevel.Informational, "speaker volume View model");
                    CardVisibility = Visibility.Visible;
                    IsSpeakerAvailable = true;

                    SubVcpFunction InputSelect = default;
                    displayHandler.GetInputSelect(monitorDetail.SerialNum, out InputSelect);
                    // The current input decides whether the slider starts from the system volume
                    // or the monitor's speaker volume.
                    if (InputSelect == SubVcpFunction.USB_C || InputSelect == SubVcpFunction.DP_USB_C || InputSelect == SubVcpFunction.DPALTMODE1 || InputSelect == SubVcpFunction.DPALTMODE2)
                    {
                        // The value is read through out into the field, bypassing the setter,
                        // so it is not written back. The notification below is therefore raised by
                        // hand.
                        displayHandler.GetSystemVolume(out selectedSpeakerVolume);
                    }
                    else
                    {
                        displayHandler.GetDisplaySpeakerVolume(monitorDetail.SerialNum, out selectedSpeakerVolume);
                    }

                    OnPropertyRaised("SelectedSpeakerVolume");
                    
                    // The commands exist only when volume is supported; otherwise they stay null.
                    SpeakerChanged = new RelayCommand<object>(OnSpeakerChanged);
                    SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                    SliderMouseButtonUP = new RelayCommand(SliderMouseUp);
                }
                else
                {
                    CardVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception e)
            {
                logger?.LogException(e);
            }
        }


        /// <summary>
        /// Handle the speaker volume up and down buttons click
        /// </summary>
        /// <param name="obj"></param>
        private void OnSpeakerChanged(object obj)
        {
            // The command parameter names the button. Anything other than SpeakerAdd or SpeakerSub
            // is ignored, and obj must be non-null or ToString throws.
            switch (obj.ToString())
            {
                case "SpeakerAdd":
                    
                    // Steps go through the setter, so each click writes to the device and is kept
                    // only if the write succeeds. The value stays within 0 to
                    // MaxSpeakerVolumeValue; for example, at 0 a SpeakerSub press does nothing.
                    if (SelectedSpeakerVolume < maxSpeakerVolumeValue)
                    {
                        SelectedSpeakerVolume += 1;                        
                    }
                    break;
                case "SpeakerSub":
                    
                    if (SelectedSpeakerVolume > 0)
                    {
                        SelectedSpeakerVolume -= 1;                        
                    }
                    break;
            }
        }
         
        /// <summary>
        /// Handle the slider mouse up event.
        /// </summary>
        private void SliderMouseUp()
        {
            valueChanging = false;
        }

        /// <summary>
        /// Handle the slider mouse down event.
        /// </summary>
        private void SliderMouseDown()
        {
            valueChanging = true;
        }

        /// <summary>
        /// Handle the mute/unmute action if mute card clicked
        /// </summary>
        /// <param name="muteUnmuteValue"></param>
        /// <returns></returns>
        private bool SetMuteUnmute(int muteUnmuteValue)
        {
            // Returns true only if SetSpeakerMute succeeds. Any value other than TRUE is treated
            // as unmute.
            bool result = false;
            //OSD sync & Volume slider disable x Mute
            if (muteUnmuteValue == TRUE)
            {
                EnableSpeakerSlider = 0.3;    
                SpeakerValueOpacity = 0.3;
                if (displayHandler.SetSpeakerMute(monitorDetail.SerialNum, SubVcpFunction.SPEAKER_MUTE))
                {
                    result = true;
                }                
            }
            else
            {
                //OSD sync & Volume slider enable x Unmute
                EnableSpeakerSlider =1.0 ;
                SpeakerValueOpacity = 1.0;
                if (displayHandler.SetSpeakerMute(monitorDetail.SerialNum, SubVcpFunction.SPEAKER_UNMUTE))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Set speaker volume based on input value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool SetSpeakerVolume(int value)
        {
            // The input is read on every call, so a switch of source takes effect on the next
            // volume change without reinitialising.
            SubVcpFunction InputSelect = default;
            displayHandler.GetInputSelect(monitorDetail.SerialNum, out InputSelect);
            if (InputSelect == SubVcpFunction.USB_C || InputSelect == SubVcpFunction.DP_USB_C || InputSelect == SubVcpFunction.DPALTMODE1 || InputSelect == SubVcpFunction.DPALTMODE2)
            {
                // SetSystemVolume gives no result here, so this path always reports success.
                displayHandler.SetSystemVolume(value);
                return true;
            }
            else
            {
                return displayHandler.SetDisplaySpeakerVolume(monitorDetail.SerialNum, value);
            }
        }

        #endregion

        #region OSD Sync

        /// <summary>
        /// starts monitoring vcp codes sent by monitor
        /// </summary>
        /// <returns></returns>
        public override async Task StartOSDSync()
        {
            // Registered one after the other. Both callbacks end in UpdateUi with the function
            // that fired.
            await notificationHelper.RegisterOSDNotification(VcpFunction.AUDIO_SPEAKER_VOLUME, AudioSpeakerChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.AUDIO_MUTE, AudioMuteChanged);
        }

        /// <summary>
        /// callback to handle vcp codes changed from monitor
        /// </summary>
        /// <param name="function"></param>
        private void AudioMuteChanged(VcpFunction function)
        {
            UpdateUIAudioMute(function);
        }

        /// <summary>
        /// callback to handle vcp codes changed from monitor
        /// </summary>
        /// <param name="function"></param>
        private void AudioSpeakerChanged(VcpFunction function)
        {
            UpdateUIAudioSpeaker(function);

        }

        /// <summary>
        /// calls method to update mute ui
        /// </summary>
        /// <param name="function"></param>
        private void UpdateUIAudioMute(VcpFunction function)
        {            
             UpdateUi(function);
        }

        /// <summary>
        /// calls method to update audio ui
        /// </summary>
        /// <param name="function"></param>
        private void UpdateUIAudioSpeaker(VcpFunction function)
        {
            UpdateUi(function);
        }

        /// <summary>
        /// method to update ui for speaker volume and speaker mute
        /// </summary>
        /// <param name="feature"></param>
        public void UpdateUi(VcpFunction feature)
        {
            // The volume branch reads from the same input-dependent source as
            // CheckVisibilityAsync, straight into the field, so nothing is written back.
            if (feature == VcpFunction.AUDIO_SPEAKER_VOLUME && !valueChanging)
            {
                SubVcpFunction InputSelect = default;
                displayHandler.GetInputSelect(monitorDetail.SerialNum, out InputSelect);
                if (InputSelect == SubVcpFunction.USB_C || InputSelect == SubVcpFunction.DP_USB_C || InputSelect == SubVcpFunction.DPALTMODE1 || InputSelect == SubVcpFunction.DPALTMODE2)
                {
                    displayHandler.GetSystemVolume(out selectedSpeakerVolume);
                }
                else
                {
                    displayHandler.GetDisplaySpeakerVolume(monitorDetail.SerialNum, out selectedSpeakerVolume);
                }
                
                // Goes through the SelectedMute setter. When the app shows the card as muted, a
                // volume change made on the monitor therefore also sends an unmute to the monitor
                // and restores full slider opacity.
                if(SelectedMute == TRUE)
                {
                    SelectedMute = 0;
                }
                OnPropertyRaised("SelectedSpeakerVolume");
                logger.WriteLog(EventLevel.Informational, $"InputSpeakerVolume card OSD sync value updated " + selectedSpeakerVolume);
            }
            else if (feature == VcpFunction.AUDIO_MUTE)
            {
                // The mute branch reads the monitor's mute status and mirrors it into the field
                // and both opacities without any device write.
                SubVcpFunction InputSelect = default;
                displayHandler.GetInputSelect(monitorDetail.SerialNum, out InputSelect);
                if (InputSelect == SubVcpFunction.USB_C || InputSelect == SubVcpFunction.DP_USB_C || InputSelect == SubVcpFunction.DPALTMODE1 || InputSelect == SubVcpFunction.DPALTMODE2)
                {
                    // On USB-C type inputs the mute button is also made visible before the status
                    // is read.
                    MuteVisibility = Visibility.Visible;
                    displayHandler.GetSpeakerMuteStatus(monitorDetail.SerialNum, out bool muteStatus);
                    if (muteStatus)
                    {
                        selectedMute = TRUE;
                        EnableSpeakerSlider = 0.30;
                        SpeakerValueOpacity = 0.3;
                    }
                    else
                    {
                        selectedMute = FALSE;
                        EnableSpeakerSlider = 1.0;
                        SpeakerValueOpacity = 1.0;
                    }
                }
                else
                {
                    displayHandler.GetSpeakerMuteStatus(monitorDetail.SerialNum, out bool muteStatus);
                    if (muteStatus)
                    {
                        selectedMute = TRUE;
                        EnableSpeakerSlider = 0.30;
                        SpeakerValueOpacity = 0.3;
                    }
                    else
                    {
                        selectedMute = FALSE;
                        EnableSpeakerSlider = 1.0;
                        SpeakerValueOpacity = 1.0;
                        bool speakerMuteInfo;
                        displayHandler.GetSpeakerMuteStatus(monitorDetail.SerialNum, out speakerMuteInfo);
                    }
                }
                // Raised by hand because selectedMute was set on the field directly in both input
                // cases.
                OnPropertyRaised("SelectedMute");
                logger.WriteLog(EventLevel.Informational, $"Audio Mute OSD sync value updated: {selectedMute}");
            }
        }
        #endregion
    }

}
