/*
 * The device layer's own enums. The SDK bridge maps each of them to the app's enums of the same
 * member names (IXVEVO.DisplayCenter.Common.Enums), so names here follow the names the two sides
 * share. The MCCS command byte and sub code behind each VCPMasterFunction, and the raw value
 * behind each VCPSubFunction, are kept by VCPCodeHandler, not in these numbers.
 */
namespace IXVEVO.ExternalDisplayControl.Enumerations
{
    public enum VCPErrorCode
    {
        Success = 0,
        Failure = 1,
        FeatureNotExist = 2,
        ReadingError = 3,
        WritingError = 4,
        OSDOpenError = 5,
        DisplayNotFound = 6,
        SubFunctionNotExist = 7,
        Timeout = 8,
        ApplyChangeError = 9,
        InvalidParameter = 10
    }

    /// <summary>
    /// A monitor feature. Default means no feature: the capability parser drops codes that map to it.
    /// </summary>
    public enum VCPMasterFunction
    {
        Default = 0,
        None,
        Brightness,
        Contrast,
        SelectColorPreset,
        ColorTemperatureSelect,
        ColorGamut,
        ViewingModes,
        NonLegacyViewingModes,
        RGBGainControl,
        PhysicalColorControl,
        GreenStretchControl,
        ImageSolution,
        Memory,
        ResetVideoSetting,
        DisplayUsageTime,
        ActiveOffTime,
        PowerIndication,
        TheftDeterrence,
        TheftTimeOut,
        TheftLowPin,
        TheftHighPin,
        TheftMode,
        ITAdminSpeakerStatus,
        ITAdminPresenceDetection,
        ITAdminEthernetPortStatus,
        ITAdminUSBHubMenuStatus,
        ITAdminDeviceBridgeFileTransferStatus,
        ITAdminDDCCIMenuStatus,
        ITAdminMicrophoneStatus,
        ITAdminAudioMenuStatus,
        ITAdminWebCamStatus
    }

    /// <summary>
    /// A value of a non-continuous feature, or a named reading of a continuous one. Default means
    /// no value.
    /// </summary>
    public enum VCPSubFunction
    {
        Default = 0,
        None,
        Off,
        On,
        Enable,
        Disable,
        Brightness,
        Contrast,
        Sharpness,
        ResponseTime,
        DynamicContrast,
        GreenStretch,
        Talor5000k,
        Talor6500k,
        Talor6555k,
        Talor7500k,
        Talor8200k,
        Talor9300k,
        ImageSolution1080P,
        ImageSolution2160P,
        ActiveOffTimeValue,
        PowerConsumptionValue,
        UsingTimeHR,
        UsingTimeMin,
        UsingTimeSEC,
        VideoCPHR,
        VideoCPMin,
        VideoCPSEC,
        VendorFirmware,
        VendorHardware,
        DPVersion,
        HDMIVersion,
        USBCVersion,
        DriverVersion,
        ManagementType,
        AnalogVideoRefreshRate,
        OverdriveDCCError,
        OverdriveDCC,
        CallInformation3081,
        CallInformation30C0,
        CallInformation30E0,
        CallInformation30E1,
        VPaperVHigh,
        VPaperVLow,
        AudioOutHP,
        AudioOutSpk,
        ActiveSpotlight,
        WarmBoostValue,
        WarmBoost,
        srgb,
        AdobeRGB,
        BT709,
        Native
    }

    public enum FeatureType
    {
        Continuous = 1,
        NonContinuous = 2,
        String = 3,
        ContinuousWithoutSubCode = 4
    }

    public enum OnOffStatus
    {
        None = 0,
        ON = 1,
        OFF = 2
    }

    public enum LightType
    {
        LeftRight = 0,
        TopBottom = 1,
        Border = 2,
        Ring = 3
    }

    public enum Presets
    {
        None = 0,
        AdobeRGB,
        BT709,
        DisplayP3
    }

    /// <summary>
    /// In the order of the Windows display orientations (DMDO_DEFAULT to DMDO_270).
    /// </summary>
    public enum DisplayOrientation
    {
        Landscape = 0,
        Portrait = 1,
        LandscapeFlipped = 2,
        PortraitFlipped = 3
    }

    public enum ColorFilterType
    {
        None = 0,
        PROTANOPIA,
        DEUTERANOPIA,
        TRITANOPIA
    }

    public enum ColorFilterPlatformStatus
    {
        None = 0,
        OK,
        Deactivated,
        DRIVER_NOT_READY,
        RESTART_REQUIRED,
        SERVICE_MISSING,
        Unknown
    }

    public enum AudioPreset
    {
        None = 0,
        Voice
    }

    public enum FlashingModes
    {
        None = 0
    }

    public enum SupportStatus
    {
        NotSupported = 0,
        Supported = 1
    }

    public enum ReminderType
    {
        BackLightHours = 0,
        DaysSinceLastCalibration = 1
    }

    public enum NotificationType
    {
        ImmediatelyNotified = 0,
        SpecificDay = 1
    }

    public enum WebCamStatus
    {
        Unsupported = 0,
        Enabled = 1,
        Disabled = 2,
        Default = 3
    }

    public enum ErrorCode
    {
        Success = 0,
        UnknownError = 1
    }

    public enum DeviceType
    {
        Monitor,
        USB
    }

    public enum ConnectionStatus
    {
        Connected,
        Disconnected
    }

    public enum ChangeEventType
    {
        DisplayChange
    }

    /// <summary>
    /// Command bytes of the Realtek HID get requests, echoed at byte 1 of the reply.
    /// </summary>
    public enum HidCommand : byte
    {
        GetAudioPreset = 0x20,
        GetNoiseCancellation = 0x40,
        GetDspReady = 0x50
    }
}
