/*
 * Holds the nested enumerations the data layer uses for calibration reports, in the same namespace
 * as ReportEnum. CommandType and CommandCode are byte-backed, so each value casts straight to a
 * single byte; the others are int-based.
 */
namespace IXVEVO.DisplayCenter.UI.Enums.Calibration.Report
 {
    public class ReportEnums
    {
        /// <summary>
        /// Values run from 0x00 to 0x06 with no gaps, one byte each.
        /// </summary>
        public enum CommandType : byte
            {
            DDCCI_Packet_Length = 0x00,
            Serial_Number = 0x01,
            Model_Name = 0x02,
            SDR_User_Color_Calibration_Color_Preset_Count = 0x03,
            Factory_Calibration_Color_Preset_Count = 0x04,
            Factory_Verify_Information = 0x05,
            User_Color_Calibration_Timeout = 0x06,
        }

        /// <summary>
        /// None is 0, the default, so a result not yet set reads as None rather than Failure.
        /// </summary>
        public enum DialogResult : int
        {
            None,
            Success,
            Failure
        }

        /// <summary>
        /// Internal, so code outside this assembly cannot use it even though the enclosing class is
        /// public.
        /// </summary>
        internal enum EnumPattern : int
        {
            START = 0,
            RED = 1,
            BLACK = 2,
            BLUE = 3,
            GREEN = 4,
            WHITE = 5,
            GRAY1 = 6
        }

        /// <summary>
        /// With implicit numbering Realtek is 0 and Unknown is 2, so a default value reads as
        /// Realtek, not Unknown.
        /// </summary>
        public enum MonitorScalarTypes
        {
            Realtek,
            MediaTek,
            Unknown
        }

        /// <summary>
        /// Values 0x00 to 0x0C with no gaps; each fits in one byte.
        /// </summary>
        public enum CommandCode : byte
        {
            Factory_Verify_Color_Preset_Name = 0x00,
            Factory_Verify_Pattern_Count = 0x01,
            Factory_Verify_Color_Preset_EOTF_Information = 0x02,
            Verify_Pattern_Name = 0x03,
            Verify_Pattern_XYZ = 0x04,
            Verify_Pattern_DeltaE1976 = 0x05,
            Verify_Pattern_DeltaE1994 = 0x06,
            Verify_Pattern_DeltaE2000 = 0x07,
            Verify_Pattern_CCT = 0x08,
            Verify_Pattern_Luminance = 0x09,
            Verify_EOTF_Pattern_Information = 0x0A,
            Verify_Pattern_Category_Information = 0x0B,
            Verify_Pattern_RGB_based_on_standard_SRGB = 0x0C
        }
    }

}
