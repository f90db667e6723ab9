using IXVEVO.DisplayCenter.UI.Constants;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration
{
    /// <summary>
    /// The calibration walkthrough's modes as CalibrationOptions.CalibrationMode holds them (the
    /// numbers of CalibrationConstants): a new preset, a modified one, a recalibration, a
    /// validation. Modifying a preset restarts its initial calibration from the calibration type.
    /// </summary>
    public static class CalibrationMode
    {
        public const uint New = CalibrationConstants.CalibrationModeNew;
        public const uint CreateNew = New;
        public const uint Modify = CalibrationConstants.CalibrationModeModify;
        public const uint RestartInitialCalibration = Modify;
        public const uint Recalibrate = CalibrationConstants.CalibrationModeRecalibrate;
        public const uint Recalibration = Recalibrate;
        public const uint Validation = CalibrationConstants.ValidateCalibration;
    }

    /// <summary>
    /// Where the walkthrough goes once the instrument is found, by mode: choose the calibration
    /// type, choose the preset to change, recalibrate a preset, or validate.
    /// </summary>
    public enum CalibrationModeOptions : uint
    {
        Calibration = CalibrationMode.New,
        CalibrationAndDefaultPreset = CalibrationMode.Modify,
        DefaultPresetOnly = CalibrationMode.Recalibrate,
        Validation = CalibrationMode.Validation
    }

    /// <summary>
    /// The buttons a calibration screen shows, as flags (3: both).
    /// </summary>
    public enum CalibarationDialogButtons : uint
    {
        Back = 1,
        Next = 2
    }

    /// <summary>
    /// The status alert screens that the dialog treats apart, by their ID in its table.
    /// </summary>
    public enum StatusScreens : uint
    {
        i1ProCalibratedFailed = 6,
        CalibratedDataValidationFailed = 7
    }
}
