/*
 * Keeps the MCCS command byte (and, for features reached through a sub code, the sub code) of
 * each VCPMasterFunction, whether its value is continuous or a choice, and the raw value of each
 * VCPSubFunction a choice feature takes. Only features with a code in the MCCS standard are in
 * the table (with the standard's values for the input sources and the speaker mute), each also
 * under the app's other names for it; a function without an entry has command byte 0 and maps to
 * no feature.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.ExternalDisplayControl.VCPManager
{
    public sealed class VCPCodeHandler
    {
        private sealed class VCPCode
        {
            public VCPMasterFunction Function;
            public VCPMasterFunction[] Aliases = new VCPMasterFunction[0];
            public byte Code;
            public byte SubCode;
            public bool IsSubCode;
            public FeatureType FeatureType;
            public Dictionary<VCPSubFunction, int> Values = new Dictionary<VCPSubFunction, int>();
        }

        private static readonly VCPCodeHandler instance = new VCPCodeHandler();

        private readonly List<VCPCode> codes = new List<VCPCode>
        {
            new VCPCode { Function = VCPMasterFunction.Brightness, Aliases = new[] { VCPMasterFunction.Luminance, VCPMasterFunction.LUMINANCE }, Code = 0x10, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.Contrast, Aliases = new[] { VCPMasterFunction.DP_V1_4_VESA_CODE_CONTRAST, VCPMasterFunction.SDK_VESA_PICTURE_CONTRAST }, Code = 0x12, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.SelectColorPreset, Aliases = new[] { VCPMasterFunction.DP_V1_4_VESA_CODE_SELECT_COLOR_PRESET }, Code = 0x14, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int>
                {
                    { VCPSubFunction.srgb, 0x01 }, { VCPSubFunction.Native, 0x02 }, { VCPSubFunction.Talor5000k, 0x04 },
                    { VCPSubFunction.Talor6500k, 0x05 }, { VCPSubFunction.Talor7500k, 0x06 }, { VCPSubFunction.Talor8200k, 0x07 },
                    { VCPSubFunction.Talor9300k, 0x08 }
                }
            },
            new VCPCode { Function = VCPMasterFunction.DisplayUsageTime, Code = 0xC0, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.RestoreFactoryDefault, Aliases = new[] { VCPMasterFunction.RestoreFactoryResetValues }, Code = 0x04, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.RestoreLuminanceContrastDefaults, Aliases = new[] { VCPMasterFunction.RestoreBrightnessContrastDefaults }, Code = 0x05, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.RestoreFactoryColorDefaults, Aliases = new[] { VCPMasterFunction.RestoreColorFactoryrGBDefaults }, Code = 0x08, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VideoGainRed, Aliases = new[] { VCPMasterFunction.VCP_FEATURE_RED_GAIN, VCPMasterFunction.DP_V1_4_VESA_CODE_RED_VIDEO_GAIN_DRIVE }, Code = 0x16, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VideoGainGreen, Aliases = new[] { VCPMasterFunction.VCP_FEATURE_GREEN_GAIN }, Code = 0x18, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.VideoGainBlue, Aliases = new[] { VCPMasterFunction.VCP_FEATURE_BLUE_GAIN }, Code = 0x1A, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.InputSelect, Aliases = new[] { VCPMasterFunction.INPUT_SOURCE_SELECT, VCPMasterFunction.DP_V1_4_VESA_CODE_INPUT_SELECT }, Code = 0x60, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int>
                {
                    { VCPSubFunction.VGA1, 0x01 }, { VCPSubFunction.VGA2, 0x02 }, { VCPSubFunction.DVI1, 0x03 }, { VCPSubFunction.DVI2, 0x04 },
                    { VCPSubFunction.DP1, 0x0F }, { VCPSubFunction.DP2, 0x10 }, { VCPSubFunction.HDMI1, 0x11 }, { VCPSubFunction.HDMI2, 0x12 }
                }
            },
            new VCPCode { Function = VCPMasterFunction.AudioSpeakerVolume, Aliases = new[] { VCPMasterFunction.AUDIO_SPEAKER_VOLUME, VCPMasterFunction.SpeakerVolume, VCPMasterFunction.DP_V1_4_VESA_CODE_AUDIO_SPEAKER_VOLUME }, Code = 0x62, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.Sharpness, Aliases = new[] { VCPMasterFunction.SHARPNESS, VCPMasterFunction.DP_V1_4_VESA_CODE_SHARPNESS }, Code = 0x87, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.AudioMuteOrScreenBlank, Aliases = new[] { VCPMasterFunction.AUDIO_MUTE, VCPMasterFunction.DP_V1_4_VESA_CODE_AUDIO_MUTE }, Code = 0x8D, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int> { { VCPSubFunction.SPEAKER_MUTE, 0x01 }, { VCPSubFunction.SPEAKER_UNMUTE, 0x02 } }
            },
            new VCPCode { Function = VCPMasterFunction.DisplayFirmwareLevel, Code = 0xC9, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.DP_V1_4_VESA_CODE_BACKLIGHT_LEVEL_WHITE, Code = 0x6B, FeatureType = FeatureType.Continuous },
            new VCPCode { Function = VCPMasterFunction.DP_V1_4_VESA_CODE_VCP_VERSION, Code = 0xDF, FeatureType = FeatureType.Continuous },
            new VCPCode
            {
                Function = VCPMasterFunction.PowerMode, Code = 0xD6, FeatureType = FeatureType.NonContinuous,
                Values = new Dictionary<VCPSubFunction, int> { { VCPSubFunction.On, 0x01 }, { VCPSubFunction.Standby, 0x04 }, { VCPSubFunction.Off, 0x05 } }
            }
        };

        public static VCPCodeHandler Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gives the command byte, the sub code and the value kind of a function; false when the
        /// function has no code.
        /// </summary>
        public bool GetHexValueOfVCPMasterFunction(VCPMasterFunction masterFunction, out bool isSubCode, out FeatureType featureType, out byte code, out byte subCode)
        {
            VCPCode vcpCode = Find(masterFunction);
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
            return Find(masterFunction)?.Aliases ?? new VCPMasterFunction[0];
        }

        private VCPCode Find(VCPMasterFunction masterFunction)
        {
            return codes.FirstOrDefault(item => item.Function == masterFunction || item.Aliases.Contains(masterFunction));
        }

        public VCPMasterFunction GetVCPMasterFunctionOfByte(byte code)
        {
            return codes.FirstOrDefault(item => item.Code == code && !item.IsSubCode)?.Function ?? VCPMasterFunction.Default;
        }

        public VCPMasterFunction GetVCPMasterFunctionOfByte(byte code, byte subCode)
        {
            return codes.FirstOrDefault(item => item.Code == code && item.IsSubCode && item.SubCode == subCode)?.Function ?? VCPMasterFunction.Default;
        }

        public VCPSubFunction GetVCPSubFunctionOfByte(int value, VCPMasterFunction masterFunction)
        {
            VCPCode vcpCode = Find(masterFunction);
            return vcpCode?.Values.FirstOrDefault(pair => pair.Value == value).Key ?? VCPSubFunction.Default;
        }

        public bool GetHexValueOfVCPSubFunction(VCPMasterFunction masterFunction, VCPSubFunction subFunction, out int value)
        {
            value = 0;
            VCPCode vcpCode = Find(masterFunction);
            return vcpCode != null && vcpCode.Values.TryGetValue(subFunction, out value);
        }
    }
}
