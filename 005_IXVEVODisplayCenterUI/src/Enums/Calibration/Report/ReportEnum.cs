/*
 * Holds the enumerations a calibration report is built from: colour presets, charts, data tables
 * and text sections. Each member carries a Description attribute with its display text, so a name
 * shown to users changes in the attribute, not in the identifier.
 */
namespace IXVEVO.DisplayCenter.UI.Enums.Calibration.Report
 {
    public class ReportEnum
    {
        /// <summary>
        /// Preset Types
        /// </summary>
        public enum Presets
        {
            /// <summary>
            /// Zero is the default of any uninitialised Presets field or variable, so an unset
            /// preset reads as Invalid.
            /// </summary>
            [System.ComponentModel.Description("Invalid Preset")]
            Invalid = 0,
            [System.ComponentModel.Description("sRGB (D65)")]
            sRGBD65 = 1,
            [System.ComponentModel.Description("BT.709 (D65)")]
            BT709D65 = 2,
            [System.ComponentModel.Description("Adobe RGB (D65)")]
            AdobeRGBD65 = 3,
            [System.ComponentModel.Description("BT.601")]
            BT601 = 4,
            [System.ComponentModel.Description("P3 (D65)")]
            P3D65 = 5,
            [System.ComponentModel.Description("BT.2020")]
            BT2020 = 6,
            [System.ComponentModel.Description("EPD")]
            EPD = 7,
            [System.ComponentModel.Description("sRGB (D50)")]
            sRGBD50 = 8,
            [System.ComponentModel.Description("Adobe RGB (D50)")]
            AdobeRGBD50 = 9,
            [System.ComponentModel.Description("DICOM")]
            DICOM = 10,
            [System.ComponentModel.Description("Design for web (sRGB D65)")]
            DesignforwebsRGBD65 = 11,
            [System.ComponentModel.Description("Design for print (sRGB D50)")]
            DesignforprintsRGBD50 = 12,
            [System.ComponentModel.Description("Photography (P3 D65)")]
            PhotographyP3D65 = 13,
            [System.ComponentModel.Description("HD video (BT.709)")]
            HDvideoBT709 = 14,
            [System.ComponentModel.Description("Display P3")]
            DisplayP3 = 15,
            [System.ComponentModel.Description("sRGB")]
            sRGB = 16,
            [System.ComponentModel.Description("Adobe RGB")]
            AdobeRGB = 17,
            [System.ComponentModel.Description("BT.709")]
            BT709 = 18,
            [System.ComponentModel.Description("ITU-R BT.2100")]
            ITURBT2100 = 19,
            [System.ComponentModel.Description("2084 PQ (HDR10)")]
            PQ2084HDR10 = 20,
            [System.ComponentModel.Description("HLG")]
            HLG = 21
        }
        /// <summary>
        /// Values are single bits (1, 2, 4, 8, 16), so OR-ed combinations stay distinct, but
        /// without a Flags attribute ToString of a combination prints the number.
        /// </summary>
        public enum ReportCharts
        {
            [System.ComponentModel.Description("ColorChecker Classic")]
            ColorChecker_Classic = 1,
            [System.ComponentModel.Description("SV Flesh Tones")]
            SV_Flesh_Tones = 2,
            [System.ComponentModel.Description("Grayscale")]
            Grayscale = 4,
            [System.ComponentModel.Description("Chromaticity")]
            Chromaticity = 8,
            [System.ComponentModel.Description("EOTF")]
            EOTF = 16
        }

        /// <summary>
        /// Holds one member, valued 1, kept on the same one-based numbering as the chart and text
        /// enums.
        /// </summary>
        public enum ReportTable
        {
            [System.ComponentModel.Description("Data Page")]
            Data_Page = 1
        }

        /// <summary>
        /// Also single-bit values, so a set of text sections can be stored as one integer, as with
        /// ReportCharts.
        /// </summary>
        public enum ReportTexts
        {
            [System.ComponentModel.Description("Why We Calibrate")]
            Why_We_Calibrate = 1,
            /// <summary>
            /// Both the identifier and the description use non-ASCII characters, so anything
            /// storing or comparing these names must keep Unicode intact.
            /// </summary>
            [System.ComponentModel.Description("What is ΔE₂₀₀₀")]
            What_is_ΔE2000 = 2,
            [System.ComponentModel.Description("Chart Text")]
            Chart_Text = 4
        }

    }
}
