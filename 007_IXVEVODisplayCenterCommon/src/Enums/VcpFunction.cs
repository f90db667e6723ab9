/*
 * Gives each monitor control feature the program handles its own explicit integer code. Related
 * features sit in numbered blocks, and the declaration order often differs from the numeric order.
 * Values up to 0xFF form the low block. Every member from 0x0100 on is wider than one byte, with
 * features grouped in runs such as the usage counters at 0x056A–0x059C. The System.ComponentModel
 * import is there for the DescriptionAttribute on two members.
 */
using System.ComponentModel;

namespace IXVEVO.DisplayCenter.Common.Enums
{
    /// <summary>
    /// This is a plain int enum, so a cast such as (VcpFunction)0x04C0 succeeds even though no
    /// member has that value, and its ToString is then 1216; check a number from outside with
    /// Enum.IsDefined. When adding a member, give it a value no other member uses, since two names
    /// on one value make ToString and Enum.GetName return either one.
    /// </summary>
    public enum VcpFunction
    {
        /// <summary>
        /// DefaultValue is 0, which is also default(VcpFunction), so an uninitialized field of this
        /// type reads as DefaultValue rather than as a real feature.
        /// </summary>
        DefaultValue = 0x00,
        /// <summary>
        /// Only this member and GrayScaleExpansion carry a Description, so reading the attribute by
        /// reflection on any other member finds none and a label needs a fallback such as the
        /// member name. This member opens a run with no gaps from 0x64 (100) to 0x96 (150).
        /// </summary>
        [Description("Restore Factory Default")]
        RestoreFactoryDefault = 0x64,
        RestoreLuminanceContrastDefaults = 0x65,
        RestoreFactoryGeometryDefaults = 0x66,
        RestoreFactoryColorDefaults = 0x67,
        RestoreFactoryTVDefaults = 0x68,
        Settings = 0x69,
        UserColorTemperatureIncrement = 0x6A,
        UserColorTemperature = 0x6B,
        Clock = 0x6C,
        Luminance = 0x6D,
        FleshToneEnhancement = 0x6E,
        Contrast = 0x6F,
        BackLightControl = 0x70,
        SelectColorPreset = 0x71,
        /// <summary>
        /// The video gains are not adjacent: UserColorVisionCompensation 0x73 sits between red 0x72
        /// and green 0x74, so stepping by one from red reaches it before green.
        /// </summary>
        VideoGainRed = 0x72,
        UserColorVisionCompensation = 0x73,
        VideoGainGreen = 0x74,
        VideoGainBlue = 0x75,
        Focus = 0x76,
        AutoSetup = 0x77,
        AutoColorSetup = 0x78,
        /// <summary>
        /// The Description text here differs from the member name, so the name and the attribute
        /// give two different labels for the same value 0x79.
        /// </summary>
        [Description("Black Stretch")]
        GrayScaleExpansion = 0x79,
        ClockPhase = 0x7A,
        HorizontalMoire = 0x7B,
        VerticalMoire = 0x7C,
        /// <summary>
        /// The saturation codes 0x7D–0x82 run red, yellow, green, cyan, blue, magenta, the same
        /// order as the hue codes 0xA0–0xA5, so each hue code is its saturation code plus 0x23; for
        /// red, 0x7D + 0x23 = 0xA0.
        /// </summary>
        SixAxisSaturationControlRed = 0x7D,
        SixAxisSaturationControlYellow = 0x7E,
        SixAxisSaturationControlGreen = 0x7F,
        SixAxisSaturationControlCyan = 0x80,
        SixAxisSaturationControlBlue = 0x81,
        SixAxisSaturationControlMagenta = 0x82,
        /// <summary>
        /// Backlight levels take the odd codes (white 0x83, red 0x85, green 0x87, blue 0x89), and
        /// the downstream red, green and blue setups take the even codes 0x84, 0x86 and 0x88
        /// between them.
        /// </summary>
        BacklightLevelWhite = 0x83,
        DownstreamRedSetup = 0x84,
        BacklightLevelRed = 0x85,
        DownstreamGreenSetup = 0x86,
        BacklightLevelGreen = 0x87,
        DownstreamBlueSetup = 0x88,
        BacklightLevelBlue = 0x89,
        Gamma = 0x8A,
        LUTSize = 0x8B,
        SinglePointLUTOperation = 0x8C,
        BlockLUTOperation = 0x8D,
        AdjustZoom = 0x8E,
        Sharpness = 0x8F,
        VelocityScanModulation = 0x90,
        ColorSaturation = 0x91,
        TVSharpness = 0x92,
        TVContrast = 0x93,
        Hue = 0x94,
        TVBlackLevelOrLuminance = 0x95,
        /// <summary>
        /// WindowBackground ends the first run; no member has 0x97–0x9F, and the next group starts
        /// at 0xA0.
        /// </summary>
        WindowBackground = 0x96,
        SixAxisHueControlRed = 0xA0,
        SixAxisHueControlYellow = 0xA1,
        SixAxisHueControlGreen = 0xA2,
        SixAxisHueControlCyan = 0xA3,
        SixAxisHueControlBlue = 0xA4,
        SixAxisHueControlMagenta = 0xA5,
        AutoSetupOnOff = 0xA6,
        WindowSelect = 0xA7,
        WindowSize = 0xA8,
        WindowTransparency = 0xA9,
        ScreenOrientation = 0xAA,
        StereoVideoMode = 0xAB,
        /// <summary>
        /// No member has 0xAC, between StereoVideoMode 0xAB and OSDButtonControl 0xAD.
        /// </summary>
        OSDButtonControl = 0xAD,
        HorizontalFrequency = 0xAE,
        VerticalFrequency = 0xAF,
        SourceColorCoding = 0xB0,
        DisplayUsageTime = 0xB1,
        DisplayControllerID = 0xB2,
        DisplayFirmwareLevel = 0xB3,
        OSDLanguage = 0xB4,
        PowerMode = 0xB5,
        ImageMode = 0xB6,
        VCPVersion = 0xB7,
        HorizontalPosition = 0xB8,
        HorizontalSize = 0xB9,
        HorizontalPincushion = 0xBA,
        HorizontalPincushionBalance = 0xBB,
        HorizontalConvergenceRedBlue = 0xBC,
        HorizontalConvergenceMagentaGreen = 0xBD,
        HorizontalLinearity = 0xBE,
        HorizontalLinearityBalance = 0xBF,
        VerticalPositionPhase = 0xC0,
        VerticalSize = 0xC1,
        VerticalPincushion = 0xC2,
        VerticalPincushionBalance = 0xC3,
        VerticalConvergenceRedBlue = 0xC4,
        VerticalConvergenceMagentaGreen = 0xC5,
        VerticalLinearity = 0xC6,
        VerticalLinearityBalance = 0xC7,
        HorizontalParallelogram = 0xC8,
        VerticalParallelogram = 0xC9,
        HorizontalKeystone = 0xCA,
        VerticalKeystone = 0xCB,
        Rotation = 0xCC,
        TopCornerFlare = 0xCD,
        TopCornerHook = 0xCE,
        BottomCornerFlare = 0xCF,
        BottomCornerHook = 0xD0,
        HorizontalMirrorFlip = 0xD1,
        VerticalMirrorFlip = 0xD2,
        DisplayScaling = 0xD3,
        WindowPositionTLX = 0xD4,
        WindowPositionTLY = 0xD5,
        WindowPositionBRX = 0xD6,
        WindowPositionBRY = 0xD7,
        ScanMode = 0xD8,
        Degauss = 0xD9,
        NewControlValue = 0xDA,
        SoftControls = 0xDB,
        ActiveControl = 0xDC,
        PerformancePreservation = 0xDD,
        InputSelect = 0xDE,
        AmbientLightSensor = 0xDF,
        TVChannelUpDown = 0xE0,
        FlatPanelSubPixelLayout = 0xE1,
        DisplayTechnologyType = 0xE2,
        DisplayDescriptorLength = 0xE3,
        EnableDisplayofDisplayDescriptor = 0xE4,
        ApplicationEnableKey = 0xE5,
        DisplayEnableKey = 0xE6,
        StatusIndicatorsHost = 0xE7,
        AuxiliaryDisplaySize = 0xE8,
        OutputSelect = 0xE9,
        AuxiliaryPowerOutput = 0xEA,
        ScratchPad = 0xEB,
        /// <summary>
        /// PrivacyMode is declared among the one-byte codes, but its value 0x0140 (320) is not one
        /// of them; Enum.GetValues sorts by value, so it comes after Pip 0x0136, not next to
        /// ScratchPad 0xEB.
        /// </summary>
        PrivacyMode = 0x0140,
        AudioSpeakerVolume = 0xEC,
        SpeakerSelect = 0xED,
        AudioMicrophoneVolume = 0xEE,
        AudioJackConnectionStatus = 0xEF,
        AudioMuteOrScreenBlank = 0xF0,
        AudioTreble = 0xF1,
        AudioBass = 0xF2,
        AudioBalanceLR = 0xF3,
        AudioProcessorMode = 0xF4,
        /// <summary>
        /// AudioMenuStatus 0x1389 (5001) sits with the 0xEC–0xF4 audio codes only in the
        /// declaration order; by value it follows ConferenceMode 0x1388 (5000).
        /// </summary>
        AudioMenuStatus = 0x1389,
        MonitorStatus = 0xF5,
        PacketCount = 0xF6,
        MonitorXOrigin = 0xF7,
        MonitorYOrigin = 0xF8,
        HeaderErrorCount = 0xF9,
        BodyCRCErrorCount = 0xFA,
        ClientID = 0xFB,
        /// <summary>
        /// PowerConception and PowerConceptionPointer (0xFC, 0xFD) are separate codes from
        /// PowerConsumptionTablePointer 0x0553 and PowerConsumptionData 0x0554.
        /// </summary>
        PowerConception = 0xFC,
        PowerConceptionPointer = 0xFD,
        DynamicContrast = 0xFE,
        ViewingModes = 0xFF,
        /// <summary>
        /// ViewingModes 0xFF is the largest one-byte value, so ColorGamut at 0x0100 (256) is the
        /// first member that needs more than 8 bits.
        /// </summary>
        ColorGamut = 0x0100,
        InputAutoSwitch = 0x0101,
        HotPlugDetection = 0x0102,
        /// <summary>
        /// The five theft members take consecutive codes 0x012C–0x0130 (300–304).
        /// </summary>
        TheftDeterrence = 0x012C,
        TheftTimeOut = 0x012D,
        TheftLowPin = 0x012E,
        TheftHighPin = 0x012F,
        TheftMode = 0x0130,
        Pip = 0x0136,
        /// <summary>
        /// SplitScreen 0x0BB8 (3000) stands apart from Pip 0x0136 and from the other PIP-named
        /// members at 0x045C, 0x0478–0x047C and 0x054A–0x054B.
        /// </summary>
        SplitScreen = 0x0BB8,

        /// <summary>
        /// IdleTimer 0x047E (1150) is declared here, but by value it falls inside the sleep-timer
        /// group 0x047D–0x0480.
        /// </summary>
        IdleTimer = 0x047E,
        /// <summary>
        /// ConferenceMode 0x1388, AudioMenuStatus 0x1389 and KVMSwitch 0x138B form one small
        /// numeric cluster, with MicrophoneMode 0x1398 (5016) just above it.
        /// </summary>
        ConferenceMode = 0x1388,
        MicrophoneMode = 0x1398,
        /// <summary>
        /// Opens 0x07D0–0x07DE (2000–2014), which holds seven per-input name statuses at
        /// 0x07D3–0x07D9 and three USB bind statuses at 0x07DB–0x07DD.
        /// </summary>
        AspectRatio = 0x07D0,
        TruePixelScalingCurrentSettingOrStatus = 0x07D1,
        VideoLevelsCurrentSettingStatus = 0x07D2,
        DisplayPort1NameSettingStatus = 0x07D3,
        DisplayPort2NameSettingStatus = 0x07D4,
        HDMI1NameSettingStatus = 0x07D5,
        HDMI2NameSettingStatus = 0x07D6,
        HDMI3NameSettingStatus = 0x07D7,
        USBC1NameSettingStatus = 0x07D8,
        USBC2NameSettingStatus = 0x07D9,
        CurrentSettingStatus = 0x07DA,
        USB1BindSettingStatus = 0x07DB,
        USB2BindSettingStatus = 0x07DC,
        USB3BindSettingStatus = 0x07DD,
        CurrentBlueChannel = 0x07DE,
        KVMSwitch = 0x138B,
        /// <summary>
        /// Opens an unbroken run 0x044C–0x0475 (1100–1141). Several current-setting members for
        /// these features follow in 0x0476–0x0497, such as VariableBacklightModeSettingStatus
        /// 0x0476.
        /// </summary>
        LocalDimming = 0x044C,
        VariableBacklightModeSettingStatus = 0x0476,
        MultiMonitorAlign = 0x044D,
        MultiMonitorAlignCurrentColorSetting = 0x0477,
        DDCCI = 0x044E,
        WirelessCharging = 0x044F,
        WebCam = 0x0450,
        PixelScaling = 0x0451,
        USBHub = 0x0452,
        Miracast = 0x0453,
        USBCamera = 0x0454,
        CardReader = 0x0455,
        Sureview = 0x0456,
        CustomLogoSupport = 0x0457,
        PowerDelivery = 0x0458,
        HotPlugDetectStatus = 0x0459,
        AutoSleepMode = 0x045A,
        PowerOnRecall = 0x045B,
        /// <summary>
        /// The PIP-named status members after this one take 0x0478–0x047C, consecutive among
        /// themselves but not with 0x045C.
        /// </summary>
        PIPPBPQPIP = 0x045C,
        CurrentPIPPbPModeSettingStatus = 0x0478,
        PIPSize = 0x0479,
        PIPPosition = 0x047A,
        CurrentPIPPrimaryInputSetting = 0x047B,
        CurrentPIPSecondaryInputSetting = 0x047C,
        /// <summary>
        /// The sleep-timer Get members are at 0x047D, 0x047F and 0x0480, skipping 0x047E
        /// (IdleTimer); separate HH and MM members sit at 0x0505–0x050A.
        /// </summary>
        SleepTimer = 0x045D,
        GetSleepTimerCurrentTimeValue = 0x047D,
        GetSleepTimeValue = 0x047F,
        GetSleepTimerONTimeValue = 0x0480,
        /// <summary>
        /// The power-off Get members are at 0x0494 and 0x0495, and the HH and MM members at
        /// 0x050B–0x050E.
        /// </summary>
        PowerOffTimer = 0x045E,
        ScreenConditioner = 0x045F,
        NoSignalActivation = 0x0460,
        /// <summary>
        /// The HH and MM forms of the daily timer's current and off times are at 0x0599–0x059C, far
        /// from CurrentTimeValue 0x0464 and OffTime 0x0465.
        /// </summary>
        DailyTimer = 0x0461,
        DarkScreenMode = 0x0462,
        CurrentDayValue = 0x0463,
        CurrentTimeValue = 0x0464,
        OffTime = 0x0465,
        ContinueAfterInterrupt = 0x0466,
        GamaCurrent = 0x0467,
        HDR = 0x0468,
        /// <summary>
        /// HDRClippingLevel 0x1770 (6000) and HdrCalibrationStatus 0x0FA0 (4000) are far from HDR
        /// 0x0468.
        /// </summary>
        HDRClippingLevel = 0x1770,
        Bluetooth = 0x0469,
        BluetoothPen = 0x046A,
        FWAutoUpdate = 0x046B,
        RGBGainControl = 0x046C,
        /// <summary>
        /// RGBBiasControl 0x1E61 (7777) is the largest value in the enum, well above RGBGainControl
        /// 0x046C (1132); it still fits in a ushort.
        /// </summary>
        RGBBiasControl = 0x1E61,
        /// <summary>
        /// The audio routing members from here through 0x0474 take consecutive codes 0x046D–0x0474.
        /// </summary>
        AudioFollowsVideo = 0x046D,
        PCAnalogAudio = 0x046E,
        SPDIFDigitalAudio = 0x046F,
        DPAudio = 0x0470,
        HDMIAudio = 0x0471,
        USBCAudio = 0x0472,
        Stereo = 0x0473,
        BangOlufsen = 0x0474,
        PerformanceMode = 0x0475,
        DisplayPortModeStatus = 0x0481,
        PowerModeStatus = 0x0482,
        GetSTPOTimersSharedCurrentTime = 0x0483,
        ScreenSaverOnOffStatus = 0x0484,
        USBCConfigurationStatus = 0x0485,
        MenuSizeStatus = 0x0486,
        MenuHorizontalPositionStatus = 0x0487,
        MenuVerticalPositionStatus = 0x0488,
        MenuTransparencyStatus = 0x0489,
        MenuTimeoutStatus = 0x048A,
        MenuRotationStatus = 0x048B,
        MonitorStatusWindowStatus = 0x048C,
        OSDMessagesStatus = 0x048D,
        UserBurninmodeStatus = 0x048E,
        QuickBrightnessStatus = 0x048F,
        ScreenCurrentSettingStatus = 0x0490,
        AntiAliasingStatus = 0x0491,
        ColorBlindModeStatus = 0x0492,
        InitiateInternalSpeakerSelfTest = 0x0493,
        GetPowerOffTimerCurrentTimeValue = 0x0494,
        GetPowerOffTimeValue = 0x0495,
        /// <summary>
        /// Reset 0x0496 is a different code from RestoreFactoryDefault 0x64 and
        /// ResetMenuToUnityValues 0x06B1.
        /// </summary>
        Reset = 0x0496,
        USBHostStatus = 0x0497,
        /// <summary>
        /// AudioPreset and MicrophoneNoiseCancellation lie in the 0x04CF–0x04D6 tail of the
        /// identification block; AudioDspMfr is alone at 0x0640 (1600).
        /// </summary>
        AudioPreset = 0x04D1,
        MicrophoneNoiseCancellation = 0x04D2,
        AudioDspMfr = 0x0640,
        /// <summary>
        /// ITDeviceBridgeFileTransfer 0x1194 (4500) and DeviceBridgeFileTransfer 0x04D6 (1238) are
        /// distinct codes.
        /// </summary>
        ITDeviceBridgeFileTransfer = 0x1194,
        DeviceBridgeFileTransfer = 0x04D6,
        /// <summary>
        /// Each Zone 2 member sits 13 (0x0D) above its Zone 1 match, for example 0x0498 to 0x04A5,
        /// up to green gain 0x04A2 to 0x04AF. For blue, 0x04A3 + 13 is 0x04B0, which is
        /// VCPCodeVersion, so Zone 2 blue is 0x04E2; map zones by name, not by offset.
        /// </summary>
        Zone1CurrentOnOffStatus = 0x0498,
        ColorCycleCurrentSettingStatus = 0x0499,
        ScreenGlowCurrentSettingStatus = 0x049A,
        BreathingCurrentSettingStatus = 0x049B,
        BreathingSpeedCurrentSettingStatus = 0x049C,
        TaskLightCurrentSettingStatus = 0x049D,
        StaticMenuCurrentColorSettingStatus = 0x049E,
        RandomMenuCurrentTimeSettingStatus = 0x049F,
        CurrentLEDBrightnessSettingStatus = 0x04A0,
        LEDRedGainCurrentValueStatus = 0x04A1,
        LEDGreenGainCurrentValueStatus = 0x04A2,
        LEDBlueGainCurrentValueStatus = 0x04A3,
        /// <summary>
        /// ApplytoAllZonesCurrentValueStatus 0x04A4 ends the Zone 1 run and has no Zone 2
        /// counterpart.
        /// </summary>
        ApplytoAllZonesCurrentValueStatus = 0x04A4,
        Zone2CurrentOnOffStatus = 0x04A5,
        Zone2ColorCycleCurrentSettingStatus = 0x04A6,
        Zone2ScreenGlowCurrentSettingStatus = 0x04A7,
        Zone2BreathingCurrentSettingStatus = 0x04A8,
        Zone2BreathingSpeedCurrentSettingStatus = 0x04A9,
        Zone2TaskLightCurrentSettingStatus = 0x04AA,
        Zone2StaticMenuCurrentColorSettingStatus = 0x04AB,
        Zone2RandomMenuCurrentTimeSettingStatus = 0x04AC,
        Zone2CurrentLEDBrightnessSettingStatus = 0x04AD,
        Zone2LEDRedGainCurrentValueStatus = 0x04AE,
        Zone2LEDGreenGainCurrentValueStatus = 0x04AF,
        /// <summary>
        /// Zone 2 blue gain and CopyZone1 sit at 0x04E2 and 0x04E3 (1250, 1251), outside the
        /// 0x04A5–0x04AF Zone 2 run, so a range check over that run misses them.
        /// </summary>
        Zone2LEDBlueGainCurrentValueStatus = 0x04E2,
        CopyZone1CurrentValueStatus = 0x04E3,
        WirelessVideoonoffStatus = 0x04F6,
        HotPlugInitiateStatus = 0x04F7,
        /// <summary>
        /// The OSD message toggles 0x04F8–0x0501 are ten consecutive codes, separate from the
        /// single OSDMessagesStatus 0x048D.
        /// </summary>
        OSDMessagesColorPresetChangeStatus = 0x04F8,
        OSDMessagesPowerOnLogoStatus = 0x04F9,
        OSDMessagesNoInputSignalWarningStatus = 0x04FA,
        OSDMessagesPowerModeMessageStatus = 0x04FB,
        OSDMessagesPowerModeChangeStatus = 0x04FC,
        OSDMessagesUSBHostDetectionStatus = 0x04FD,
        OSDMessagesConfirmUSBHostSwitchStatus = 0x04FE,
        OSDMessagesUSBHostSelectedStatus = 0x04FF,
        OSDMessagesUSBCMSOSMessagesStatus = 0x0500,
        OSDMessagesConfirmChangeMessageStatus = 0x0501,
        SwiftPairingStatus = 0x0502,
        BrightnessQuickFullStatus = 0x0503,
        BrightnessQuickRestoreStatus = 0x0504,
        /// <summary>
        /// Opens 0x054A–0x059D (1354–1437), where every code in between has a member: 84 values for
        /// 84 members.
        /// </summary>
        CurrentFineTunePIPHorizPosition = 0x054A,
        CurrentFineTunePIPVertPosition = 0x054B,
        AutoSwitchInput = 0x054C,
        DPHotPlugDetection = 0x054D,
        InputSwitchTimeStatus = 0x054E,
        PowerLED = 0x054F,
        ResponseTimeCurrentSettingStatus = 0x0550,
        DisplayModeCurrentSettingStatus = 0x0551,
        HPEnhance = 0x0552,
        PowerConsumptionTablePointer = 0x0553,
        PowerConsumptionData = 0x0554,
        SanitationLog = 0x0555,
        CurrentFPSOnOffStatus = 0x0556,
        CurrentFPStextcolorStatus = 0x0557,
        CurrentFPSLocationSettingStatus = 0x0558,
        MessageTimerCurrentOnOffStatus = 0x0559,
        CurrentMessageSelectionStatus = 0x055A,
        CurrentTimerTextColorStatus = 0x055B,
        CurrentTimerLocationStatus = 0x055C,
        CurrentCountdownTimerTimeStatus = 0x055D,
        HideTimerDataCurrentSettingStatus = 0x055E,
        CrosshairCurrentStatusSetting = 0x055F,
        CrosshairCurrentColorSettingStatus = 0x0560,
        /// <summary>
        /// Crosshair size members alternate between status and pixel count: X status 0x0561, X
        /// pixels 0x0562, Y status 0x0563, Y pixels 0x0564.
        /// </summary>
        CrosshairMaxSizeXaxisStatus = 0x0561,
        CrosshairMaxSizeinpixelsXaxis = 0x0562,
        CrosshairMaxSizeYaxisStatus = 0x0563,
        CrosshairMaxSizeinpixelsYaxis = 0x0564,
        CrosshairSteppingStatus = 0x0565,
        CrosshairStepping = 0x0566,
        CurrentMarkerStatusSetting = 0x0567,
        OverlayCurrentSettingStatus = 0x0568,
        BlackBoxOnOffStatus = 0x0569,
        /// <summary>
        /// Heads the counter group through 0x059C, which holds backlight totals, the ten ...On
        /// members, per-input, per-color-mode and per-port hours, orientation counts and mode
        /// times.
        /// </summary>
        DataStructureRevision = 0x056A,
        TotalBacklightHours = 0x056B,
        BacklightHoursOFF = 0x056C,
        /// <summary>
        /// The ten ...On members 0x056D–0x0576 are consecutive, so the one starting at n (0, 10, …,
        /// 90) is 0x056D + n / 10; FortytoFortyNineOn is 0x056D + 4 = 0x0571.
        /// </summary>
        ZerotoNineOn = 0x056D,
        TentoNineteenOn = 0x056E,
        TwentytoTwentyNineOn = 0x056F,
        ThirtytoThirtyNineOn = 0x0570,
        FortytoFortyNineOn = 0x0571,
        FiftytoFiftyNineOn = 0x0572,
        SixtytoSixtyNineOn = 0x0573,
        SeventytoSeventyNineOn = 0x0574,
        EightytoEightyNineOn = 0x0575,
        NinetytoHundredOn = 0x0576,
        /// <summary>
        /// Input hours take 0x0577–0x0580, color mode hours 0x0581–0x0585 and port hours
        /// 0x0586–0x058E, each run without gaps.
        /// </summary>
        USBC1VideoHours = 0x0577,
        USBC2VideoHours = 0x0578,
        DisplayPort1Hours = 0x0579,
        DisplayPort2Hours = 0x057A,
        DisplayPortOUTHours = 0x057B,
        HDMI1Hours = 0x057C,
        HDMI2Hours = 0x057D,
        DVIHours = 0x057E,
        VGAHours = 0x057F,
        ReservedInputHours = 0x0580,
        sRGBHours = 0x0581,
        AdobesRGBHours = 0x0582,
        BT709Hours = 0x0583,
        NativeHours = 0x0584,
        LowBlueLightHours = 0x0585,
        USBCPortSideHours = 0x0586,
        USBCPortBackHours = 0x0587,
        USBAPortSide1Hours = 0x0588,
        USBAPortSide2Hours = 0x0589,
        USBAPortBack1Hours = 0x058A,
        USBAPortBack2Hours = 0x058B,
        USBAPortBack3Hours = 0x058C,
        USBAPortBack4Hours = 0x058D,
        USBBPortHours = 0x058E,
        AutoRotateTimesUsed = 0x058F,
        Landscape = 0x0590,
        Portrait = 0x0591,
        LandscapeFlipped = 0x0592,
        PortraitFlipped = 0x0593,
        OSDOpen = 0x0594,
        PxPTime = 0x0595,
        NativeModeTime = 0x0596,
        NonNativeModeTime = 0x0597,
        SleepModeTime = 0x0598,
        CurrentTimeValueHHSettingstatus = 0x0599,
        CurrentTimeValueMMSettingstatus = 0x059A,
        CurrentOffTimeHHSettingstatus = 0x059B,
        CurrentOffTimeMMSettingstatus = 0x059C,
        ConfigureQuickAdjustStatus = 0x059D,
        /// <summary>
        /// Declared after 0x059D but numerically lower: each timer has adjacent HH then MM codes
        /// from 0x0505 to 0x050E, such as SleepTimeHHValue 0x0507 and SleepTimeMMValue 0x0508.
        /// </summary>
        SleepTimerCurrentTimeHHValue = 0x0505,
        SleepTimerCurrentTimeMMValue = 0x0506,
        SleepTimeHHValue = 0x0507,
        SleepTimeMMValue = 0x0508,
        SleepTimerONTimeHHValue = 0x0509,
        SleepTimerONTimeMMValue = 0x050A,
        PowerOffTimerCurrentTimeHHValue = 0x050B,
        PowerOffTimerCurrentTimeMMValue = 0x050C,
        PowerOffTimeHHValue = 0x050D,
        PowerOffTimeMMValue = 0x050E,
        /// <summary>
        /// The days run Sunday 0x050F to Saturday 0x0515, in the same order as DayOfWeek, so the
        /// code is 0x050F + (int)day; Wednesday (3) gives 0x0512.
        /// </summary>
        DaysOfTheWeekSundayStatus = 0x050F,
        DaysOfTheWeekMondayStatus = 0x0510,
        DaysOfTheWeekTuesdayStatus = 0x0511,
        DaysOfTheWeekWednesdayStatus = 0x0512,
        DaysOfTheWeekThursdayStatus = 0x0513,
        DaysOfTheWeekFridayStatus = 0x0514,
        DaysOfTheWeekSaturdayStatus = 0x0515,

        /// <summary>
        /// The 0x076C–0x079E members are not in numeric order: TTSStatus 0x078B comes before
        /// TTSVolumeStatus 0x077E, and DownStreamRGBAdjustEnabled 0x06B0 sits among them.
        /// </summary>
        PowerButtonStatus = 0x076C,
        DownStreamRGBAdjustEnabled = 0x06B0,
        AINoiseCancellation = 0x076D,
        DTXVirtualStatus = 0x0777,
        MacOSColorSyncCompatibilityStatus = 0x0780,
        TTSStatus = 0x078B,
        TTSVolumeStatus = 0x077E,
        TTSAdapterStatus = 0x077F,
        MPRTSettingStatus = 0x076E,
        MPRTPhaseAdjustmentStatus = 0x076F,
        MPRTStrobeAdjustmentStatus = 0x0770,
        EdgeEnhancementonoffStatus = 0x0771,
        ShadowBoostModeonoffStatus = 0x0772,
        ParentalControlsonoffStatus = 0x0773,
        OverClockStatus = 0x0774,
        ULMBStatus = 0x0775,
        ULMBPulseWidthStatus = 0x0776,
        AdaptiveContrastStatus = 0x0778,
        DarkBoostStatus = 0x0779,
        DPDeepSleepStatus = 0x077A,
        HDMIDeepSleepStatus = 0x077B,
        PresenceDetection = 0x077C,
        /// <summary>
        /// The webcam feature codes are spread out: PresenceDetection 0x077C, AutoFraming 0x0781,
        /// BackgroundBlur 0x0782 and WebcamHDR 0x078C.
        /// </summary>
        WebcamHDR = 0x078C,
        AutoFraming = 0x0781,
        BackgroundBlur = 0x0782,
        PixelRefresh = 0x079E,

        /// <summary>
        /// Opens the identification block 0x04B0–0x04D6; no member has 0x04C0, 0x04C6, 0x04CA or
        /// 0x04CC.
        /// </summary>
        VCPCodeVersion = 0x04B0,
        DPVersion = 0x04B1,
        HDMIVersion = 0x04B2,
        USBVersion = 0x04B3,
        BluetoothVersion = 0x04B4,
        PanelNativeResolutionXAxis = 0x04B5,
        PanelNativeResolutionYAxis = 0x04B6,
        ManufacturerIdValues = 0x04B7,
        MonitorPartNumberValues = 0x04B8,
        SerialNumberValues = 0x04B9,
        MonitorModelNameValues = 0x04BA,
        PanelMFRValues = 0x04BB,
        PanelPNValues = 0x04BC,
        USBHubMFRValues = 0x04BD,
        USBHubPNValues = 0x04BE,
        USBHubFWValues = 0x04BF,
        ScalerMFRValues = 0x04C1,
        ScalerPNValues = 0x04C2,
        PDControllerMFRValues = 0x04C3,
        PDControllerPNValues = 0x04C4,
        PDControllerFWValues = 0x04C5,
        WebcamMFRValues = 0x04C7,
        WebcamPNValues = 0x04C8,
        WebcamFWValues = 0x04C9,
        MonitorFWPackageVersion = 0x04CB,
        MonitorFWVersion = 0x04CD,
        MonitorHwRevision = 0x04CE,
        WebCamVID = 0x04D3,
        WebCamPID = 0x04D4,
        USBFeatures = 0x04D5,
        /// <summary>
        /// NonLegacyViewingModes 0x04CF is a separate code from ViewingModes 0xFF.
        /// </summary>
        NonLegacyViewingModes =0x04CF,
        UserCalibrationStatus = 0x04D0,
        /// <summary>
        /// The calibration members are spread out: 0x04D0, 0x06A4 (1700), 0x06B1 and 0x0FA0 (4000).
        /// </summary>
        CalibrationReportStatus = 0x06A4,
        ResetMenuToUnityValues = 0x06B1,
        HdrCalibrationStatus = 0x0FA0,
        /// <summary>
        /// The marker members take 0x0802–0x0808, and PersistentUSBCInputState 0x0809 follows them.
        /// </summary>
        Markers = 0x0802,
        EBUR95SafeArea = 0x0803,
        EBUR95CaptionSafeArea = 0x0804,
        MarkerAspectRatio = 0x0805,
        CenterCrosshair = 0x0806,
        Thirds = 0x0807,
        MarkerColorStatus = 0x0808,
        PersistentUSBCInputState = 0x0809,
        /// <summary>
        /// The features below take the values that follow, one each, from 0x080A on.
        /// </summary>
        AUDIO_MUTE,
        AUDIO_SPEAKER_VOLUME,
        ActiveOffTime,
        AdditionalColorPresets,
        AdditionalColorPresetsB01,
        AutoPivotCapability,
        BlackStretch,
        Brightness,
        BuiltInCameraStatus,
        CLASSIC_COLOUR,
        CalibrationReportSupportStatus,
        CameraControl,
        CaptionSafeArea,
        ColorTemperatureSelect,
        Color_Preset,
        CrPTTSVolumeStatus,
        CrPTTTSVolumeControl,
        CrPTheftControl,
        Crosshair,
        CurrentSplitScreenMode,
        DP_V14_HP_CODE_KVM_SWITCH,
        DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_CONTROL,
        DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_SETTING,
        DP_V1_4_HP_CODE_COLOR_SPACE_PRIMARIES_SELECT,
        DP_V1_4_HP_CODE_DP_V14_CONFIGURATION_SELECT,
        DP_V1_4_HP_CODE_HDR_MODE,
        DP_V1_4_HP_CODE_HUB_INFORMATION,
        DP_V1_4_HP_CODE_MARKERS,
        DP_V1_4_HP_CODE_PIP,
        DP_V1_4_HP_CODE_PIXEL_REFRESH,
        DP_V1_4_HP_CODE_POWER_MODE_SELECTIONS,
        DP_V1_4_HP_CODE_PRESENCE_DETECTION,
        DP_V1_4_HP_CODE_THEFT_DETERRENCE,
        DP_V1_4_HP_CODE_TTS,
        DP_V1_4_HP_CODE_USBC_ALT_MODE,
        DP_V1_4_HP_CODE_VIDEO_LEVEL,
        DP_V1_4_VESA_CODE_AUDIO_MUTE,
        DP_V1_4_VESA_CODE_AUDIO_SPEAKER_VOLUME,
        DP_V1_4_VESA_CODE_BACKLIGHT_LEVEL_WHITE,
        DP_V1_4_VESA_CODE_BLACK_LEVEL,
        DP_V1_4_VESA_CODE_CONTRAST,
        DP_V1_4_VESA_CODE_INPUT_SELECT,
        DP_V1_4_VESA_CODE_PIP_SWAP,
        DP_V1_4_VESA_CODE_RED_BLACK_LEVEL_DRIVE,
        DP_V1_4_VESA_CODE_RED_VIDEO_GAIN_DRIVE,
        DP_V1_4_VESA_CODE_SELECT_COLOR_PRESET,
        DP_V1_4_VESA_CODE_SHARPNESS,
        DP_V1_4_VESA_CODE_SWAP_CONTROL,
        DP_V1_4_VESA_CODE_VCP_VERSION,
        DP_V1_4_VESA_CODE_WHITE_POINT,
        DP_V1_RESERVED_CODE_TYPEC_INPUT,
        DTXVirtualX,
        DeviceBridge,
        DisplayPortEnableMode,
        ERCONTROL,
        G7777,
        GreenStretch,
        HCRGB_AUDIO_SPKR_VOL,
        HCRGB_VIDEO_GAIN_DB,
        HDR_EETF_PRESET,
        HDR_MODE,
        HOT_PLUG_DETECTION,
        HP_UNIQUE_FEATURE_EMPTY,
        HotPlugInitiate,
        INPUT_SOURCE_AUTO_SWITCH_ENABLE,
        INPUT_SOURCE_SELECT,
        ImageSolution,
        LUMINANCE,
        LowBlueMode,
        Marker,
        MarkerColor,
        Memory,
        MicrophoneNoiseCancellationSupport,
        NativeColorValueMonitor,
        NoInputSignalWarning,
        None,
        OSD,
        PIPPBPQPIPStatus,
        PIPPositionStatus,
        PIPSizeStatus,
        POWER_MODE,
        PREMIUM_COLOUR,
        PRESENCE_DETECTION,
        PhysicalColorControl,
        PowerConsumption,
        PowerIndication,
        PowerOnLogo,
        RDRLOWMODESETTINGS,
        ResetVideoFactory,
        ResponseTime,
        RestoreBrightnessContrastDefaults,
        RestoreColorFactoryrGBDefaults,
        RestoreFactoryResetValues,
        SDK_AMBIENT_LIGHT_SENSOR_STATUS,
        SDK_COLORSPACE_SRGB,
        SDK_SPLIT_SCREEN_CIRCUMSTANCE,
        SDK_VESA_PICTURE_CONTRAST,
        SDK_VESA_PICTURE_DISPLAY_PERFORMANCE,
        SHARPNESS,
        SWITCH_FROM_USB_C,
        SafeArea,
        SchedulerEnable,
        ScreenLayout,
        Selecting_Color_Preset,
        SetVideoLevel,
        ShowBlueChannelValue,
        SpeakerVolume,
        SplitMode,
        USBCConfiguration,
        UsbInputSelect,
        VCPInformationRequest,
        VCP_FEATURE_BLUE_GAIN,
        VCP_FEATURE_COLOR_PRESET,
        VCP_FEATURE_COLOR_PRESET_EXTENDED,
        VCP_FEATURE_DOWNSTREAM_BLUE,
        VCP_FEATURE_DOWNSTREAM_GREEN,
        VCP_FEATURE_DOWNSTREAM_RED,
        VCP_FEATURE_GREEN_GAIN,
        VCP_FEATURE_RED_GAIN,
        VCP_FEATURE_RGB_GAIN_CTRL,
        VCP_FEATURE_RGB_RESET_CTRL,
        VCP_XML_COMMANDS_INTERFACE,
        Version,
        WARMTH_TEMP,
        macOSColorSynCompatibility,
    }
}
