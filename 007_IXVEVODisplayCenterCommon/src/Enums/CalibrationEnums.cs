/*
 * The app's colour calibration enums, one nested enum per subject. The SDK bridge maps them by
 * member name to the calibration library's enums (IXVEVO.ExternalDisplayControl.ColorCalibration)
 * and to the device layer's.
 */
namespace IXVEVO.DisplayCenter.Common.Enums
{
    public static class CalibrationEnums
    {
        public enum CalibrationMode
        {
            CALIBRATION_MODE = 0,
            CALIBRATION_EDITMODE,
            CALIBRATION_2NDCHANNELMODE,
            CALIBRATION_2NDCHANNELMODE_FORHDR,
            CALIBRATION_3RDCHANNELMODE
        }

        public enum CalibrationStatus
        {
            Initializing = 0,
            VerifyingConfig,
            FetchFactoryMeasurements,
            ReadMeasurements,
            SetBackLight,
            LuminanceCalibration,
            MatrixCalibration,
            SetMatrixCalibration,
            LutCalibration,
            SetLutCalibration,
            CalculatingLUTs,
            CreateGammaTable,
            CreatePanelInfo,
            CreateHDRGammaTable,
            CreateHDRPanelInfo,
            UploadHDRPanelGamma,
            SaveHDRAdjustment,
            ExitHDRMode,
            ExitModeHDR,
            Uploading,
            SavingData,
            GeneratingIcc,
            IccProfileComplete,
            ValidationStarted,
            Validating,
            ValidatingCalibData
        }

        public enum ColoriMeterTypes
        {
            Unknown = 0,
            X_Rite_i1Pro,
            Datacolor_Spyder,
            Klein,
            CRMeter,
            UDP_Enabled_Sensor
        }

        public enum DownloadStatus
        {
            CheckForDownload = 0,
            Downloading,
            DownloadSuccessful,
            ConnectionError
        }

        public enum ExecutionStatus
        {
            Started = 0,
            Completed,
            Failed
        }

        public enum MonitorScalarTypes
        {
            DEFAULT = 0,
            REALTEK,
            RealTek,
            MEDIATEK,
            ManualMhc2,
            ALL_IN_ONE_DISPLAY,
            ALL
        }

        public enum NotificationType
        {
            ImmediatelyNotified = 0,
            SpecificDay = 1
        }

        public enum Presets
        {
            None = 0,
            AdobeRGB,
            BT709,
            DisplayP3,
            sRGB,
            BT2020
        }

        public enum ReminderType
        {
            BackLightHours = 0,
            DaysSinceLastCalibration = 1
        }

        public enum Status
        {
            Success = 0,
            Failure,
            ErrorSerialNoMismatch
        }
    }
}
