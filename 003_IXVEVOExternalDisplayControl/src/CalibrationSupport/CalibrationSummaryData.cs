namespace IXVEVO.ExternalDisplayControl.CalibrationSupport
{
    public class CalibrationSummaryData
    {
        #region public properties
        /// <summary>
        /// Gets or sets GamutType.
        /// </summary>
        public string GamutType { get; set; }

        /// <summary>
        /// Gets or sets WhitePointType.
        /// </summary>
        public string WhitePointType { get; set; }

        /// <summary>
        /// Gets or sets Gamma value.
        /// </summary>
        public string GammaValue { get; set; }

        /// <summary>
        /// Gets or sets BrightnessValue.
        /// </summary>
        public string BrightnessValue { get; set; }

        /// <summary>
        /// Gets or sets PresetName.
        /// </summary>
        public string PresetName { get; set; }
        #endregion
    }
}
