/*
 * Keeps the MCCS command byte (and, for features reached through a sub code, the sub code) of
 * each VCPMasterFunction, whether its value is continuous or a choice, and the raw value of each
 * VCPSubFunction a choice feature takes. The features with a code in the MCCS standard have it
 * (with the standard's values for the input sources and the speaker mute). The codes of the
 * vendor features are chosen here, as the maker's are not known, so a real monitor will not answer
 * them: choice features take a primary code in the manufacturer range E0-FF (0xF0 is part 006's
 * calibration frame), on/off and continuous features a sub code of 0xF8, whose value the monitor
 * gives after the read selector 0x8000 | sub << 8 and takes as sub << 8 | value. Each feature also
 * stands under the app's other names for it; a function without an entry has command byte 0 and
 * maps to no feature.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl.VCPManager
{
    /// <summary>
    /// One shared instance holds a table of VCPCode rows, built once when the type is first used,
    /// and every public method answers by scanning that table from the top. Lookups by name use
    /// Find, which matches a function or any of its aliases. GetHexValueOfVCPMasterFunction gives
    /// the bytes and value kind, and GetHexValueOfVCPSubFunction gives the raw value to write.
    /// Lookups by byte turn a command byte, or 0xF8 with a sub code, back into the row's primary
    /// function, and GetVCPSubFunctionOfByte turns a raw value into a VCPSubFunction.
    /// </summary>
    public sealed class VCPCodeHandler
    {
        /// <summary>
        /// One row of the table: the names a feature answers to, the bytes it is sent on, and, for
        /// a choice, the raw value of each option. Rows for the standard codes are written as
        /// object initializers, and the vendor rows come from the Choice and SubCode helpers.
        /// </summary>
        private sealed class VCPCode
        {
            /// <summary>
            /// The primary name. Both byte lookups return this name and never an alias, so reading
            /// 0x10 back gives Brightness even when the feature was asked for as Luminance or
            /// LUMINANCE.
            /// </summary>
            public VCPMasterFunction Function;
            /// <summary>
            /// Starts as an empty array, so Find's Contains call never meets null on a row that
            /// names no aliases, such as DisplayUsageTime.
            /// </summary>
            public VCPMasterFunction[] Aliases = new VCPMasterFunction[0];
            /// <summary>
            /// The MCCS command byte. It is 0xF8 on every row built by SubCode and on PixelRefresh,
            /// so on those rows this byte alone does not tell one feature from another, and SubCode
            /// must be read too.
            /// </summary>
            public byte Code;
            /// <summary>
            /// Meaningful only when IsSubCode is true; on other rows it stays 0. The byte lookup
            /// and GetHexValueOfVCPSubFunction both test IsSubCode before they use it.
            /// </summary>
            public byte SubCode;
            /// <summary>
            /// Decides which byte lookup can find the row: rows with it set are found only by the
            /// two-byte overload, and all others only by the one-byte overload.
            /// </summary>
            public bool IsSubCode;
            /// <summary>
            /// Continuous for a value on a scale, NonContinuous for a pick from Values. Choice
            /// always sets NonContinuous, and SubCode resets it to Continuous when it was given no
            /// values.
            /// </summary>
            public FeatureType FeatureType;
            /// <summary>
            /// The raw value of each option, keyed by VCPSubFunction. It stays empty on continuous
            /// rows, so lookups on them find nothing instead of meeting null. Keys may share a raw
            /// value: PixelRefresh's On and PR_REFRESH_SUCCESS_IN_PROGRESS are both 1.
            /// </summary>
            public Dictionary<VCPSubFunction, int> Values = new Dictionary<VCPSubFunction, int>();
        }

        /// <summary>
        /// Built by the type initializer before Instance is first read, together with the whole
        /// table in codes. A row that throws while being built, see Choice, makes that
        /// initialization fail, and every later use of the type then fails with it.
        /// </summary>
        private static readonly VCPCodeHandler instance = new VCPCodeHandler();

        /// <summary>
        /// Order matters, because Find and both byte lookups take the first matching row. A name
        /// listed under two rows, or a byte given to two rows of the same kind, resolves to the
        /// upper one. The vendor rows on primary codes take 0xE0 to 0xFF apart from 0xF0 and 0xF8.
        /// The sub code rows take 0x01 to 0x40, with PixelRefresh written out by hand at 0x04. A
        /// new vendor feature needs a byte or sub code no row uses yet, or readings of it come back
        /// as the earlier feature.
        /// </summary>
        private readonly List<VCPCode> codes = new List<VCPCode>
        {
            new VCPCode { Function = VCPMasterFunction.Brightness, Aliases = new[] { VCPMasterFunction.Luminance, VCPMasterFunction.LUMINANCE }, Code = 0x10, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.Contrast, Aliases = new[] { VCPMasterFunction.DP_V1_4_VESA_CODE_CONTRAST, VCPMasterFunction.SDK_VESA_PICTURE_CONTRAST }, Code = 0x12, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.SelectColorPreset, Aliases = new[] { VCPMasterFunction.DP_V1_4_VESA_CODE_SELECT_COLOR_PRESET, VCPMasterFunction.VCP_FEATURE_COLOR_PRESET }, Code = 0x14, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int>
                {
                    { VCPSubFunction.srgb, 0x01 }, { VCPSubFunction.Native, 0x02 }, { VCPSubFunction.Talor5000k, 0x04 },
                    { VCPSubFunction.Talor6500k, 0x05 }, { VCPSubFunction.Talor7500k, 0x06 }, { VCPSubFunction.Talor8200k, 0x07 },
                    { VCPSubFunction.Talor9300k, 0x08 }, { VCPSubFunction.VCP_SUBFEATURE_USER_2, 0x0C }
                }
            },
            new VCPCode { Function = VCPMasterFunction.DisplayUsageTime, Code = 0xC0, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.RestoreFactoryDefault, Aliases = new[] { VCPMasterFunction.RestoreFactoryResetValues }, Code = 0x04, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.RestoreLuminanceContrastDefaults, Aliases = new[] { VCPMasterFunction.RestoreBrightnessContrastDefaults }, Code = 0x05, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.RestoreFactoryColorDefaults, Aliases = new[] { VCPMasterFunction.RestoreColorFactoryrGBDefaults }, Code = 0x08, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VideoGainRed, Aliases = new[] { VCPMasterFunction.VCP_FEATURE_RED_GAIN, VCPMasterFunction.DP_V1_4_VESA_CODE_RED_VIDEO_GAIN_DRIVE, VCPMasterFunction.HCRGB_VIDEO_GAIN_DB }, Code = 0x16, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VideoGainGreen, Aliases = new[] { VCPMasterFunction.VCP_FEATURE_GREEN_GAIN }, Code = 0x18, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VideoGainBlue, Aliases = new[] { VCPMasterFunction.VCP_FEATURE_BLUE_GAIN }, Code = 0x1A, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.InputSelect, Aliases = new[] { VCPMasterFunction.INPUT_SOURCE_SELECT, VCPMasterFunction.DP_V1_4_VESA_CODE_INPUT_SELECT }, Code = 0x60, FeatureType = FeatureType.NonContinuous,
                Values = InputValues()
            },
            new VCPCode { Function = VCPMasterFunction.AudioSpeakerVolume, Aliases = new[] { VCPMasterFunction.AUDIO_SPEAKER_VOLUME, VCPMasterFunction.SpeakerVolume, VCPMasterFunction.DP_V1_4_VESA_CODE_AUDIO_SPEAKER_VOLUME, VCPMasterFunction.HCRGB_AUDIO_SPKR_VOL }, Code = 0x62, FeatureType = FeatureType.Continuous },
            // Sharpness is the choice of SHARPNESS_0 to SHARPNESS_8, whose raw value is the level.
            Choice(VCPMasterFunction.Sharpness, new[] { VCPMasterFunction.SHARPNESS, VCPMasterFunction.DP_V1_4_VESA_CODE_SHARPNESS }, 0x87, 0,
                VCPSubFunction.SHARPNESS_0, VCPSubFunction.SHARPNESS_1, VCPSubFunction.SHARPNESS_2, VCPSubFunction.SHARPNESS_3, VCPSubFunction.SHARPNESS_4,
                VCPSubFunction.SHARPNESS_5, VCPSubFunction.SHARPNESS_6, VCPSubFunction.SHARPNESS_7, VCPSubFunction.SHARPNESS_8),
            new VCPCode
            {
                Function = VCPMasterFunction.AudioMuteOrScreenBlank, Aliases = new[] { VCPMasterFunction.AUDIO_MUTE, VCPMasterFunction.DP_V1_4_VESA_CODE_AUDIO_MUTE }, Code = 0x8D, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int> { { VCPSubFunction.SPEAKER_MUTE, 0x01 }, { VCPSubFunction.SPEAKER_UNMUTE, 0x02 } }
            },
            new VCPCode { Function = VCPMasterFunction.VCP_FEATURE_DOWNSTREAM_RED, Aliases = new[] { VCPMasterFunction.DP_V1_4_VESA_CODE_RED_BLACK_LEVEL_DRIVE }, Code = 0x6C, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VCP_FEATURE_DOWNSTREAM_GREEN, Code = 0x6E, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VCP_FEATURE_DOWNSTREAM_BLUE, Code = 0x70, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.DisplayFirmwareLevel, Code = 0xC9, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.DP_V1_4_VESA_CODE_BACKLIGHT_LEVEL_WHITE, Code = 0x6B, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.DP_V1_4_VESA_CODE_VCP_VERSION, Code = 0xDF, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.PowerMode, Code = 0xD6, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int> { { VCPSubFunction.On, 0x01 }, { VCPSubFunction.Standby, 0x04 }, { VCPSubFunction.Off, 0x05 } }
            },
            Choice(VCPMasterFunction.BlackStretch, new[] { VCPMasterFunction.DP_V1_4_VESA_CODE_BLACK_LEVEL, VCPMasterFunction.NativeColorValueMonitor }, 0xE0, 0, VCPSubFunction.BlackStretchOff, VCPSubFunction.BlackStretchLow, VCPSubFunction.BlackStretchMedium, VCPSubFunction.BlackStretchHigh),
            Choice(VCPMasterFunction.VideoLevelsCurrentSettingStatus, new[] { VCPMasterFunction.SetVideoLevel, VCPMasterFunction.DP_V1_4_HP_CODE_VIDEO_LEVEL }, 0xE1, 0,
                VCPSubFunction.SVF_Video_Level_Auto, VCPSubFunction.SVF_LIMITED_RANGE, VCPSubFunction.SVF_FULL_RANGE, VCPSubFunction.SVF_Content_Controlled),
            Choice(VCPMasterFunction.HDR, new[] { VCPMasterFunction.HDR_MODE, VCPMasterFunction.DP_V1_4_HP_CODE_HDR_MODE }, 0xE2, 0, VCPSubFunction.HDROff, VCPSubFunction.HDROn, VCPSubFunction.HDRAuto),
            Choice(VCPMasterFunction.HDRClippingLevel, new[] { VCPMasterFunction.HDR_EETF_PRESET }, 0xE3, 1, VCPSubFunction.EETF_PRESET_01, VCPSubFunction.EETF_PRESET_02, VCPSubFunction.EETF_PRESET_03),
            // The colour preset card's lists: colour spaces, and the white points. Their raw values start at 1, so a monitor that
            // answers 0 has none of them set, and the colour preset handler goes on to the next list.
            Choice(VCPMasterFunction.ColorGamut, new[] { VCPMasterFunction.Color_Preset, VCPMasterFunction.DP_V1_4_HP_CODE_COLOR_SPACE_PRIMARIES_SELECT }, 0xE4, 1,
                VCPSubFunction.Full, VCPSubFunction.srgbD65, VCPSubFunction.BT709, VCPSubFunction.Bt601, VCPSubFunction.snippetDcip3, VCPSubFunction.Dcim),
            Choice(VCPMasterFunction.ViewingModes, new[] { VCPMasterFunction.Selecting_Color_Preset, VCPMasterFunction.LowBlueMode, VCPMasterFunction.DP_V1_4_VESA_CODE_WHITE_POINT }, 0xE5, 1,
                VCPSubFunction.Warm, VCPSubFunction.Neutral, VCPSubFunction.Cool, VCPSubFunction.LegacyLowBlueLight, VCPSubFunction.PanelNative, VCPSubFunction.LegacyNight,
                VCPSubFunction.LegacyReading, VCPSubFunction.LegacyNightColor, VCPSubFunction.LegacyTradLowBlueLight),
            Choice(VCPMasterFunction.USBCConfiguration, new[] { VCPMasterFunction.DP_V1_4_HP_CODE_USBC_ALT_MODE }, 0xE6, 0,
                VCPSubFunction.SVF_TypeC_AUTO, VCPSubFunction.SVF_TypeC_VIDEO_USB20, VCPSubFunction.SVF_TypeC_VIDEO_USB30, VCPSubFunction.SVF_TypeC_VIDEO_USB32,
                VCPSubFunction.SVF_Hybrid_1920x1200_60Hz_USB20, VCPSubFunction.SVF_Hybrid_1920x1200_60Hz_USB30, VCPSubFunction.SVF_Hybrid_2560x1440_60Hz_USB20,
                VCPSubFunction.SVF_Hybrid_2560x1440_60Hz_USB30, VCPSubFunction.SVF_Hybrid_3440x1440_100Hz_USB20, VCPSubFunction.SVF_Hybrid_3440x1440_60Hz_USB30,
                VCPSubFunction.SVF_Hybrid_3840x2160_30Hz_USB30, VCPSubFunction.SVF_Hybrid_3840x2160_60Hz_USB20, VCPSubFunction.SVF_Hybrid_3840x2160_60Hz_USB30,
                VCPSubFunction.SVF_Hybrid_5K20_60Hz_USB20, VCPSubFunction.SVF_Hybrid_5K20_60Hz_USB30),
            Choice(VCPMasterFunction.DisplayPortModeStatus, new[] { VCPMasterFunction.DisplayPortEnableMode, VCPMasterFunction.DP_V1_4_HP_CODE_DP_V14_CONFIGURATION_SELECT }, 0xE7, 0,
                VCPSubFunction.DisplayPortModeAuto, VCPSubFunction.DisplayPortModeDP11, VCPSubFunction.DisplayPortModeDP12, VCPSubFunction.DisplayPortModeDP14,
                VCPSubFunction.DisplayPortModeDP20, VCPSubFunction.DisplayPortModeDP21),
            Choice(VCPMasterFunction.POWER_MODE, new[] { VCPMasterFunction.DP_V1_4_HP_CODE_POWER_MODE_SELECTIONS }, 0xE8, 1, VCPSubFunction.SVF_PowerSaverMode, VCPSubFunction.SVF_PerformanceMode),
            // Off is the full screen.
            Choice(VCPMasterFunction.SplitScreen, new[] { VCPMasterFunction.ScreenLayout, VCPMasterFunction.DP_V1_4_HP_CODE_PIP, VCPMasterFunction.DP_V1_4_VESA_CODE_PIP_SWAP, VCPMasterFunction.SDK_SPLIT_SCREEN_CIRCUMSTANCE }, 0xE9, 0,
                VCPSubFunction.Off, VCPSubFunction.PIPSingleInput, VCPSubFunction.PBP, VCPSubFunction.PBPPtoP, VCPSubFunction.PBPPtoL, VCPSubFunction.VDD,
                VCPSubFunction.VMD, VCPSubFunction.VMD1_3, VCPSubFunction.VMD3_1, VCPSubFunction.VMD2, VCPSubFunction.DeviceBridgeSplit),
            Choice(VCPMasterFunction.PIPSize, new[] { VCPMasterFunction.PIPSizeStatus }, 0xEA, 0,
                VCPSubFunction.PIPSizeStep0, VCPSubFunction.PIPSizeStep1, VCPSubFunction.PIPSizeStep2, VCPSubFunction.PIPSizeStep3, VCPSubFunction.PIPSizeStep4,
                VCPSubFunction.PIPSizeStep5, VCPSubFunction.PIPSizeStep6, VCPSubFunction.PIPSizeStep7, VCPSubFunction.PIPMinimumSize, VCPSubFunction.PIPMaximumSize,
                VCPSubFunction.PIPEnlargeSize, VCPSubFunction.PIPReduceSize, VCPSubFunction.PIPSizeDefaultvalue),
            Choice(VCPMasterFunction.PIPPosition, new[] { VCPMasterFunction.PIPPositionStatus }, 0xEB, 0, VCPSubFunction.PIP_TL, VCPSubFunction.PIP_TR, VCPSubFunction.PIP_BL, VCPSubFunction.PIP_BR),
            new VCPCode { Function = VCPMasterFunction.CurrentPIPPrimaryInputSetting, Code = 0xEC, FeatureType = FeatureType.NonContinuous, Values = InputValues() },
            new VCPCode { Function = VCPMasterFunction.CurrentPIPSecondaryInputSetting, Code = 0xED, FeatureType = FeatureType.NonContinuous, Values = InputValues() },
            Choice(VCPMasterFunction.TTSVolumeStatus, new[] { VCPMasterFunction.CrPTTSVolumeStatus }, 0xEE, 0,
                VCPSubFunction.SVF_TTSVolume_OFF, VCPSubFunction.SVF_TTSVolume_Low, VCPSubFunction.SVF_TTSVolume_Medium, VCPSubFunction.SVF_TTSVolume_High, VCPSubFunction.SVF_TTSVolume_Max),
            Choice(VCPMasterFunction.MarkerAspectRatio, new[] { VCPMasterFunction.AspectRatio }, 0xEF, 0, VCPSubFunction.MarkersAspectRatioOff, VCPSubFunction.MarkersAspectRatio1851, VCPSubFunction.MarkersAspectRatio2391),
            Choice(VCPMasterFunction.MarkerColorStatus, new[] { VCPMasterFunction.MarkerColor }, 0xF1, 0,
                VCPSubFunction.MarkersColorRed, VCPSubFunction.MarkersColorGreen, VCPSubFunction.MarkersColorBlue, VCPSubFunction.MarkersColorCyan,
                VCPSubFunction.MarkersColorMagenta, VCPSubFunction.MarkersColorYellow, VCPSubFunction.MarkersColorWhite),
            Choice(VCPMasterFunction.AudioPreset, new VCPMasterFunction[0], 0xF2, 0,
                VCPSubFunction.AudioModeOff, VCPSubFunction.AudioModeMovie, VCPSubFunction.AudioModeMusic, VCPSubFunction.AudioModeVoice, VCPSubFunction.AudioModeMedia,
                VCPSubFunction.AudioModeCustom, VCPSubFunction.AudioModeDtsMusic, VCPSubFunction.AudioModeDtsVideo, VCPSubFunction.AudioModeHyperXGaming,
                VCPSubFunction.AudioPresetBasic, VCPSubFunction.AudioVolumeReset),
            Choice(VCPMasterFunction.MicrophoneMode, new VCPMasterFunction[0], 0xF3, 1, VCPSubFunction.MicrophoneConferenceOn, VCPSubFunction.MicrophonePersonalOn),
            Choice(VCPMasterFunction.ConferenceMode, new VCPMasterFunction[0], 0xF4, 1, VCPSubFunction.Teams, VCPSubFunction.Zoom),
            Choice(VCPMasterFunction.ResponseTime, new VCPMasterFunction[0], 0xF5, 0,
                VCPSubFunction.Off, VCPSubFunction.Fast, VCPSubFunction.Faster, VCPSubFunction.Fastest, VCPSubFunction.FastestPlus, VCPSubFunction.ImprovedMotionOn, VCPSubFunction.UltraFast),
            Choice(VCPMasterFunction.HotPlugInitiateStatus, new[] { VCPMasterFunction.HotPlugInitiate }, 0xF6, 0, VCPSubFunction.HotPlugDetect_SoftwareControlFlow, VCPSubFunction.HotPlugDetect_ExternalHardwareFlow),
            Choice(VCPMasterFunction.PIPPBPQPIPStatus, new VCPMasterFunction[0], 0xF7, 1, VCPSubFunction.PIPPBPQPIP, VCPSubFunction.PICTURE_BY_PICTURE),
            // Writing the reset's value resets the RGB gains and biases to unity.
            Choice(VCPMasterFunction.VCP_FEATURE_RGB_RESET_CTRL, new[] { VCPMasterFunction.ResetMenuToUnityValues }, 0xF9, 1, VCPSubFunction.VCP_SUBFEATURE_RGB_RESET_ALWAYS),
            Choice(VCPMasterFunction.VCP_FEATURE_COLOR_PRESET_EXTENDED, new VCPMasterFunction[0], 0xFA, 1, VCPSubFunction.VCP_SUBFEATURE_USER_2_EXT_COLOR_ADJUST),
            // The colour preset of the monitors with nested capabilities: the colour preset card's traditional, low blue light and
            // user calibrated lists, and the legacy presets that turn dynamic contrast off.
            Choice(VCPMasterFunction.NonLegacyViewingModes, new[] { VCPMasterFunction.AdditionalColorPresetsB01, VCPMasterFunction.AdditionalColorPresets, VCPMasterFunction.SDK_COLORSPACE_SRGB }, 0xFB, 1,
                VCPSubFunction.FullNative, VCPSubFunction.snippetCustom, VCPSubFunction.Custom2Color, VCPSubFunction.Custom3Color, VCPSubFunction.Custom4Color, VCPSubFunction.Custom5,
                VCPSubFunction.TradWarm, VCPSubFunction.TradCool, VCPSubFunction.TradNeutral, VCPSubFunction.Movie, VCPSubFunction.Gaming, VCPSubFunction.Multimedia, VCPSubFunction.Photo,
                VCPSubFunction.HPSRGB, VCPSubFunction.HPEnhance, VCPSubFunction.snippetSrgb, VCPSubFunction.GameRemasterMode, VCPSubFunction.ColorMatch, VCPSubFunction.TraditionalPreset1,
                VCPSubFunction.TraditionalPreset2, VCPSubFunction.ECO, VCPSubFunction.FPS, VCPSubFunction.RPG, VCPSubFunction.RTS, VCPSubFunction.LowBlueLight,
                VCPSubFunction.DownloadColorPresetToLowBlueLight, VCPSubFunction.LegacyNightColor, VCPSubFunction.UserCalibrated1, VCPSubFunction.UserCalibrated2, VCPSubFunction.UserCalibrated3,
                VCPSubFunction.UserCalibrated4, VCPSubFunction.UserCalibrated5, VCPSubFunction.UserCalibrated6, VCPSubFunction.UserCalibrated7, VCPSubFunction.UserCalibrated8,
                VCPSubFunction.UserCalibrated9, VCPSubFunction.UserCalibrated10, VCPSubFunction.UserCalibrated11, VCPSubFunction.UserCalibrated12, VCPSubFunction.UserCalibrated13,
                VCPSubFunction.UserCalibrated14, VCPSubFunction.UserCalibrated15, VCPSubFunction.UserCalibrated16, VCPSubFunction.UserCalibrated17, VCPSubFunction.DesignForPrint,
                VCPSubFunction.DesignForWeb, VCPSubFunction.Photography, VCPSubFunction.HDVideo, VCPSubFunction.srgbD50, VCPSubFunction.DownloadColorPresetToTraditional, VCPSubFunction.BT601,
                VCPSubFunction.P3_D65, VCPSubFunction.adobeRGBD50, VCPSubFunction.ADBE_RGB_D65, VCPSubFunction.BT2020, VCPSubFunction.srgbD65, VCPSubFunction.DownloadColorPreset,
                VCPSubFunction.HPDCIM, VCPSubFunction.srgb, VCPSubFunction.adobeRGB, VCPSubFunction.SDK_VIEWING_MODE_LEGACY_PICTURE, VCPSubFunction.SDK_VIEWING_MODE_LEGACY_VIDEO),
            // The USB and type-C input lists: an audio capable input, the type-C camera.
            Choice(VCPMasterFunction.UsbInputSelect, new VCPMasterFunction[0], 0xFC, 1, VCPSubFunction.SubUsbInputType),
            Choice(VCPMasterFunction.DP_V1_RESERVED_CODE_TYPEC_INPUT, new VCPMasterFunction[0], 0xFD, 1, VCPSubFunction.DP_V1_A2_RESERVED_CODE_READ_ONLY_TYPEC_CAMERA),
            Choice(VCPMasterFunction.MicrophoneNoiseCancellationSupport, new VCPMasterFunction[0], 0xFE, 1, VCPSubFunction.MicrophoneNoiseCancellationAvailable),
            // Lists the audio preset's reset when the monitor takes it.
            Choice(VCPMasterFunction.VCPInformationRequest, new VCPMasterFunction[0], 0xFF, 1, VCPSubFunction.AudioVolumeReset),
            SubCode(VCPMasterFunction.PresenceDetection, new[] { VCPMasterFunction.PRESENCE_DETECTION, VCPMasterFunction.DP_V1_4_HP_CODE_PRESENCE_DETECTION }, 0x01, VCPSubFunction.PRESENCE_DETECTION_OFF, VCPSubFunction.PRESENCE_DETECTION_ON),
            SubCode(VCPMasterFunction.MacOSColorSyncCompatibilityStatus, new[] { VCPMasterFunction.macOSColorSynCompatibility }, 0x02, VCPSubFunction.V_MaxOsRgbOption_off, VCPSubFunction.V_MaxOsRgbOption_on),
            SubCode(VCPMasterFunction.CurrentBlueChannel, new[] { VCPMasterFunction.ShowBlueChannelValue }, 0x03, VCPSubFunction.V_ColorMode_WhitePoint_Normal, VCPSubFunction.V_ColorMode_WhitePoint_BlueChannel),
            // Starting a pixel refresh (On) is answered as the refresh in progress.
            new VCPCode
            {
                Function = VCPMasterFunction.PixelRefresh, Aliases = new[] { VCPMasterFunction.DP_V1_4_HP_CODE_PIXEL_REFRESH }, Code = 0xF8, SubCode = 0x04, IsSubCode = true, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int> { { VCPSubFunction.Off, 0 }, { VCPSubFunction.PR_REFRESH_SUCCESS_IN_PROGRESS, 1 }, { VCPSubFunction.On, 1 } }
            },
            SubCode(VCPMasterFunction.TTSStatus, new[] { VCPMasterFunction.DP_V1_4_HP_CODE_TTS, VCPMasterFunction.CrPTTTSVolumeControl }, 0x05, VCPSubFunction.TTSVolumeControlDisable, VCPSubFunction.TTSVolumeControlEnable),
            SubCode(VCPMasterFunction.TheftDeterrence, new[] { VCPMasterFunction.CrPTheftControl, VCPMasterFunction.DP_V1_4_HP_CODE_THEFT_DETERRENCE }, 0x06, VCPSubFunction.TheftDeterrenceOff, VCPSubFunction.TheftDeterrenceOn),
            SubCode(VCPMasterFunction.TheftMode, new VCPMasterFunction[0], 0x07, VCPSubFunction.Off, VCPSubFunction.TheftModeOffToOnInstantTheft),
            SubCode(VCPMasterFunction.TheftTimeOut, new VCPMasterFunction[0], 0x08),
            SubCode(VCPMasterFunction.TheftLowPin, new VCPMasterFunction[0], 0x09),
            SubCode(VCPMasterFunction.TheftHighPin, new VCPMasterFunction[0], 0x0A),
            SubCode(VCPMasterFunction.Markers, new[] { VCPMasterFunction.Marker, VCPMasterFunction.DP_V1_4_HP_CODE_MARKERS }, 0x0B, VCPSubFunction.MarkerOff, VCPSubFunction.MarkerOn),
            SubCode(VCPMasterFunction.EBUR95CaptionSafeArea, new[] { VCPMasterFunction.CaptionSafeArea }, 0x0C, VCPSubFunction.CaptionSafeAreaOff, VCPSubFunction.CaptionSafeAreaOn),
            SubCode(VCPMasterFunction.EBUR95SafeArea, new[] { VCPMasterFunction.SafeArea }, 0x0D, VCPSubFunction.SafeAreaOff, VCPSubFunction.SafeAreaOn),
            SubCode(VCPMasterFunction.CenterCrosshair, new[] { VCPMasterFunction.Crosshair }, 0x0E, VCPSubFunction.CenterCrossOff, VCPSubFunction.CenterCrossOn),
            SubCode(VCPMasterFunction.Thirds, new VCPMasterFunction[0], 0x0F, VCPSubFunction.ThirdsOff, VCPSubFunction.ThirdsOn),
            SubCode(VCPMasterFunction.KVMSwitch, new[] { VCPMasterFunction.DP_V14_HP_CODE_KVM_SWITCH, VCPMasterFunction.DP_V1_4_VESA_CODE_SWAP_CONTROL }, 0x10, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.MicrophoneNoiseCancellation, new VCPMasterFunction[0], 0x11, VCPSubFunction.MicrophoneNoiseCancellationOff, VCPSubFunction.MicrophoneNoiseCancellationOn),
            SubCode(VCPMasterFunction.AINoiseCancellation, new VCPMasterFunction[0], 0x12, VCPSubFunction.AINoiseCancellationOff, VCPSubFunction.AINoiseCancellationOn),
            SubCode(VCPMasterFunction.DTXVirtualX, new VCPMasterFunction[0], 0x13, VCPSubFunction.DTXVirtualXOff, VCPSubFunction.DTXVirtualXOn),
            SubCode(VCPMasterFunction.AudioMenuStatus, new VCPMasterFunction[0], 0x14, VCPSubFunction.AudioMenuDisabled, VCPSubFunction.AudioMenuEnabled),
            SubCode(VCPMasterFunction.AmbientLightSensor, new[] { VCPMasterFunction.SDK_AMBIENT_LIGHT_SENSOR_STATUS }, 0x15, VCPSubFunction.AmbientLightSensorDisable, VCPSubFunction.AmbientLightSensor),
            SubCode(VCPMasterFunction.DynamicContrast, new[] { VCPMasterFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE }, 0x16, VCPSubFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_OFF, VCPSubFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_ON),
            SubCode(VCPMasterFunction.InputAutoSwitch, new[] { VCPMasterFunction.INPUT_SOURCE_AUTO_SWITCH_ENABLE }, 0x17, VCPSubFunction.DISABLE_INPUT_AUTO_SWITCH, VCPSubFunction.ENABLE_INPUT_AUTO_SWITCH),
            SubCode(VCPMasterFunction.HotPlugDetection, new[] { VCPMasterFunction.HOT_PLUG_DETECTION }, 0x18, VCPSubFunction.DISABLE_HOTPLUG_DEDECTION, VCPSubFunction.ENABLE_HOT_PLUG_DETECTION),
            SubCode(VCPMasterFunction.PersistentUSBCInputState, new[] { VCPMasterFunction.SWITCH_FROM_USB_C }, 0x19, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.DeviceBridgeFileTransfer, new[] { VCPMasterFunction.DP_V1_4_HP_CODE_HUB_INFORMATION }, 0x1A, VCPSubFunction.DBFileTransferReset, VCPSubFunction.DBFileTransferSet),
            // Whether the IT admin lets the device bridge be installed and transfer files.
            SubCode(VCPMasterFunction.ITAdminDeviceBridgeFileTransferStatus, new[] { VCPMasterFunction.DeviceBridge }, 0x1B, VCPSubFunction.DisplayPortPowerDeliveryFeatureDisabled, VCPSubFunction.DisplayPortPowerDeliveryFeatureEnabled),
            SubCode(VCPMasterFunction.PowerConception, new[] { VCPMasterFunction.PowerConsumption }, 0x1C),
            SubCode(VCPMasterFunction.AutoSleepMode, new[] { VCPMasterFunction.SchedulerEnable }, 0x1D, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.PowerOnLogo, new VCPMasterFunction[0], 0x1E, VCPSubFunction.PowerOnLogoDisable, VCPSubFunction.PowerOnLogoEnable),
            SubCode(VCPMasterFunction.NoInputSignalWarning, new VCPMasterFunction[0], 0x1F, VCPSubFunction.NoInputSignalWarningDisable, VCPSubFunction.NoInputSignalWarningEnable),
            SubCode(VCPMasterFunction.OSDLanguage, new VCPMasterFunction[0], 0x20),
            SubCode(VCPMasterFunction.OSD, new VCPMasterFunction[0], 0x21, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.DSCSwitch, new VCPMasterFunction[0], 0x22, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.SinglePowerOnSettings, new VCPMasterFunction[0], 0x23, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.TTSAdapterStatus, new VCPMasterFunction[0], 0x24, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.WebCam, new[] { VCPMasterFunction.BuiltInCameraStatus }, 0x25, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.CameraControl, new[] { VCPMasterFunction.DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_SETTING, VCPMasterFunction.DP_V1_4_HP_CODE_CAMERA_DIGITALZOOM_CONTROL }, 0x26),
            SubCode(VCPMasterFunction.AutoFraming, new VCPMasterFunction[0], 0x27, VCPSubFunction.CameraAutoFramingOff, VCPSubFunction.CameraAutoFramingOn),
            SubCode(VCPMasterFunction.BackgroundBlur, new VCPMasterFunction[0], 0x28, VCPSubFunction.BackgroundBlurOff, VCPSubFunction.BackgroundBlurOn),
            SubCode(VCPMasterFunction.WebcamHDR, new VCPMasterFunction[0], 0x29, VCPSubFunction.HdrOff, VCPSubFunction.HdrOn),
            SubCode(VCPMasterFunction.ITAdminSpeakerStatus, new VCPMasterFunction[0], 0x2A, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminPresenceDetection, new VCPMasterFunction[0], 0x2B, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminEthernetPortStatus, new VCPMasterFunction[0], 0x2C, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminUSBHubMenuStatus, new VCPMasterFunction[0], 0x2D, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminDDCCIMenuStatus, new VCPMasterFunction[0], 0x2E, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminMicrophoneStatus, new VCPMasterFunction[0], 0x2F, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminAudioMenuStatus, new VCPMasterFunction[0], 0x30, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.ITAdminWebCamStatus, new VCPMasterFunction[0], 0x31, VCPSubFunction.Disable, VCPSubFunction.Enable),
            SubCode(VCPMasterFunction.AutoPivotCapability, new VCPMasterFunction[0], 0x32, VCPSubFunction.Off, VCPSubFunction.On),
            // Default is the reading of a monitor without the named value.
            SubCode(VCPMasterFunction.CalibrationReportSupportStatus, new VCPMasterFunction[0], 0x33, VCPSubFunction.Default, VCPSubFunction.CalibrationReportSupported),
            SubCode(VCPMasterFunction.HdrCalibrationStatus, new VCPMasterFunction[0], 0x34),
            SubCode(VCPMasterFunction.RGBGainControl, new[] { VCPMasterFunction.VCP_FEATURE_RGB_GAIN_CTRL }, 0x35, VCPSubFunction.VCP_SUBFEATURE_RGB_GAIN_ADJ_DIS, VCPSubFunction.VCP_SUBFEATURE_RGB_GAIN_ADJ_EN),
            SubCode(VCPMasterFunction.RGBBiasControl, new[] { VCPMasterFunction.G7777 }, 0x36, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.VCP_XML_COMMANDS_INTERFACE, new VCPMasterFunction[0], 0x37),
            SubCode(VCPMasterFunction.ERCONTROL, new[] { VCPMasterFunction.RDRLOWMODESETTINGS }, 0x38),
            SubCode(VCPMasterFunction.PREMIUM_COLOUR, new VCPMasterFunction[0], 0x39),
            SubCode(VCPMasterFunction.CLASSIC_COLOUR, new VCPMasterFunction[0], 0x3A),
            SubCode(VCPMasterFunction.Gamma, new VCPMasterFunction[0], 0x3B),
            SubCode(VCPMasterFunction.Version, new VCPMasterFunction[0], 0x3C),
            SubCode(VCPMasterFunction.GrayScaleExpansion, new VCPMasterFunction[0], 0x3D),
            SubCode(VCPMasterFunction.CurrentSplitScreenMode, new VCPMasterFunction[0], 0x3E, VCPSubFunction.Off, VCPSubFunction.SplitScreenModeOn, VCPSubFunction.SplitScreenModeSemiOn),
            SubCode(VCPMasterFunction.SplitMode, new VCPMasterFunction[0], 0x3F, VCPSubFunction.Off, VCPSubFunction.On),
            SubCode(VCPMasterFunction.WARMTH_TEMP, new VCPMasterFunction[0], 0x40, VCPSubFunction.Default, VCPSubFunction.USER_DEFINED)
        };

        /// <summary>
        /// A choice on a primary code, its values numbered from first in the order given.
        /// </summary>
        private static VCPCode Choice(VCPMasterFunction function, VCPMasterFunction[] aliases, byte code, int first, params VCPSubFunction[] values)
        {
            // Select pairs each option with its position, and ToDictionary gives it first plus
            // that position. Choice(HDR, …, 0xE2, 0, HDROff, HDROn, HDRAuto) gives 0, 1 and 2,
            // while HDRClippingLevel, with first set to 1, gives its three presets 1, 2 and 3. A
            // VCPSubFunction given twice in one call makes ToDictionary throw, and that throw
            // happens while the shared table is being built.
            return new VCPCode { Function = function, Aliases = aliases, Code = code, FeatureType = FeatureType.NonContinuous, Values = values.Select((value, index) => new { value, index }).ToDictionary(item => item.value, item => first + item.index) };
        }

        /// <summary>
        /// A sub code of 0xF8: continuous without values, else an off/on choice numbered from 0.
        /// </summary>
        private static VCPCode SubCode(VCPMasterFunction function, VCPMasterFunction[] aliases, byte subCode, params VCPSubFunction[] values)
        {
            // Built as a choice on 0xF8 numbered from 0. A two-value row therefore writes off as 0
            // and on as 1, and CurrentSplitScreenMode's three values become 0, 1 and 2.
            VCPCode vcpCode = Choice(function, aliases, 0xF8, 0, values);
            // Both fields are needed: without them the two-byte lookup cannot find the row, and
            // GetHexValueOfVCPSubFunction would not put the sub code into the written value.
            vcpCode.SubCode = subCode;
            vcpCode.IsSubCode = true;
            // A sub code given no values, such as TheftTimeOut at 0x08 or OSDLanguage at 0x20,
            // becomes a continuous value with an empty Values map here, so only
            // GetHexValueOfVCPMasterFunction is useful for it.
            vcpCode.FeatureType = values.Length == 0 ? FeatureType.Continuous : FeatureType.NonContinuous;
            return vcpCode;
        }

        private static Dictionary<VCPSubFunction, int> InputValues()
        {
            // A new dictionary is built on each call, so InputSelect and the two PIP input rows
            // each hold their own. The same input has the same raw value on all three rows, so
            // HDMI1 is 0x11 whichever of them is written.
            return new Dictionary<VCPSubFunction, int>
            {
                { VCPSubFunction.VGA1, 0x01 }, { VCPSubFunction.VGA2, 0x02 }, { VCPSubFunction.DVI1, 0x03 }, { VCPSubFunction.DVI2, 0x04 },
                { VCPSubFunction.DP1, 0x0F }, { VCPSubFunction.DP2, 0x10 }, { VCPSubFunction.HDMI1, 0x11 }, { VCPSubFunction.HDMI2, 0x12 }
            };
        }

        public static VCPCodeHandler Instance
        {
            // Always the same object, so each caller shares one table and one set of rows.
            get { return instance; }
        }

        /// <summary>
        /// Gives the command byte, the sub code and the value kind of a function; false when the
        /// function has no code.
        /// </summary>
        public bool GetHexValueOfVCPMasterFunction(VCPMasterFunction masterFunction, out bool isSubCode, out FeatureType featureType, out byte code, out byte subCode)
        {
            // Find accepts the primary name or any alias. PowerMode gives code 0xD6 with no sub
            // code. Markers, or its alias Marker, gives isSubCode true, code 0xF8, sub code 0x0B
            // and NonContinuous.
            VCPCode vcpCode = Find(masterFunction);
            // A function with no row leaves every output at its default: isSubCode false,
            // Continuous, and both bytes 0. Only the return value tells this apart from a real
            // row.
            isSubCode = vcpCode?.IsSubCode ?? false;
            featureType = vcpCode?.FeatureType ?? FeatureType.Continuous;
            code = vcpCode?.Code ?? 0;
            subCode = vcpCode?.SubCode ?? 0;
            return vcpCode != null;
        }

        /// <summary>
        /// The other names that the app gives the same feature (Luminance for Brightness, SHARPNESS
        /// for Sharpness and so on); the capability parser lists the feature under each of them.
        /// </summary>
        public VCPMasterFunction[] GetAliasesOfVCPMasterFunction(VCPMasterFunction masterFunction)
        {
            // Returns the row's own stored array. Asked by an alias, it gives that row's alias
            // list, which holds the alias itself but not the primary name: Luminance gives
            // Luminance and LUMINANCE, not Brightness. A function with no row gets a new empty
            // array.
            return Find(masterFunction)?.Aliases ?? new VCPMasterFunction[0];
        }

        private VCPCode Find(VCPMasterFunction masterFunction)
        {
            // A linear scan over the whole table on every call, testing each row's primary name
            // and then its aliases. It returns null when no row matches, and each caller turns
            // that null into its own default.
            return codes.FirstOrDefault(item => item.Function == masterFunction || item.Aliases.Contains(masterFunction));
        }

        public VCPMasterFunction GetVCPMasterFunctionOfByte(byte code)
        {
            // Only rows on a primary code match. 0xE2 gives HDR and 0xD6 gives PowerMode, while
            // 0xF8 gives Default because every row on 0xF8 is a sub code row. 0xF0 and any other
            // byte no row uses also give Default.
            return codes.FirstOrDefault(item => item.Code == code && !item.IsSubCode)?.Function ?? VCPMasterFunction.Default;
        }

        public VCPMasterFunction GetVCPMasterFunctionOfByte(byte code, byte subCode)
        {
            // Needs both bytes of a sub code row: (0xF8, 0x0B) gives Markers and (0xF8, 0x04)
            // gives PixelRefresh. A sub code no row has, or any code other than 0xF8, gives
            // Default.
            return codes.FirstOrDefault(item => item.Code == code && item.IsSubCode && item.SubCode == subCode)?.Function ?? VCPMasterFunction.Default;
        }

        public VCPSubFunction GetVCPSubFunctionOfByte(int value, VCPMasterFunction masterFunction)
        {
            // The row is found by primary name or alias, so the values of SplitScreen can be read
            // back under ScreenLayout too.
            VCPCode vcpCode = Find(masterFunction);
            // The value is matched against the stored raw values, which hold no sub code, so for
            // PresenceDetection on, pass 1, not 0x0101. Without a row the result is Default. With
            // a row but no matching value, FirstOrDefault gives an empty pair, so the result is
            // the enum's zero value, which the ?? after it does not replace.
            return vcpCode?.Values.FirstOrDefault(pair => pair.Value == value).Key ?? VCPSubFunction.Default;
        }

        /// <summary>
        /// The raw value to write for a choice; a choice on a sub code carries the sub code in its
        /// high byte, as a continuous value on a sub code is written.
        /// </summary>
        public bool GetHexValueOfVCPSubFunction(VCPMasterFunction masterFunction, VCPSubFunction subFunction, out int value)
        {
            // Must be set before the early return, because when Find gives null the short-circuit
            // skips TryGetValue; on a miss TryGetValue itself leaves 0.
            value = 0;
            VCPCode vcpCode = Find(masterFunction);
            // False for a function with no row, for a continuous row because its Values is empty,
            // and for an option the row does not list, such as HDRAuto asked for under PowerMode.
            if (vcpCode == null || !vcpCode.Values.TryGetValue(subFunction, out value))
            {
                return false;
            }
            // The sub code goes into the high byte: PresenceDetection on, raw value 1 under sub
            // code 0x01, becomes 0x0101, and PixelRefresh On under 0x04 becomes 0x0401. Rows on a
            // primary code keep the raw value, so PowerMode Standby stays 0x04.
            value |= vcpCode.IsSubCode ? vcpCode.SubCode << 8 : 0;
            return true;
        }
    }
}
