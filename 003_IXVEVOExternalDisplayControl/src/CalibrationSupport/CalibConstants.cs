namespace IXVEVO.ExternalDisplayControl.CalibrationSupport
{
    public class CalibConstants
    {
        public const string ProgramData = "ProgramData";
        public const string HpName = "IXVEVO";
        public const string HpDcName = "IXVEVO Display Center";
        public const string CalibrationServices = "Services";
        public const string DriverZipFile = "GLHubDriver_Win10.zip";
        public const string DriverEXEFile = "InstallGLHubDriver.exe";
        public const string DoNotShowNoInstDetectedKey = "DoNotShowNoInstDetectedError";

        public const string ApplicationSettings = "applicationSettings";
        public const string SettingsSection = "IXVEVO.Simone.Host.App.Properties.Settings";
        public const string ValueElement = "value";
        public const string ValueYes = "Yes";
        public const string ValueNo = "No";
        public const string SimulationDir = "/simulation/";
        public const string SimDevicePath = "\\IXVEVO\\IXVEVO External Control\\";
        public const string SimDeviceFileName = "SimulatedDevices.xml";
        public const string CatDeviceFileName = "devices.cat";

        public const string CalibrationCompletionDataForValidationXml = "CalibrationCompletionDataForValidation.xml";

        public const int MaxOSDNameLength = 30;

        public const string DefaultUseUv = "xy";
        public const string UseUvValueUv = "uv";

        /// <summary>
        /// Minimum expected luminance value for IXVEVO Display center.
        /// AX7 : Street
        /// </summary>
        public const int MinimumLuminance = 48;

        /// <summary>
        /// Maximum expected luminance value for IXVEVO Display center.
        /// AX7 : Flare
        /// </summary>
        public const int MaximumLuminance = 450;

        public const string SimGammasRGB = "sRGB";
        public const string SimGammas22 = "2.2";
        public const string SimGammas23 = "2.3";
        public const string SimGammas24 = "2.4";
        public const string SimGammas26 = "2.6";
        public const string SimGammasBT1886 = "BT1886";
        public const string GammaBTEOTFValue = "BT.1886 EOTF";
        public const string GammasRGBEOTFValue = "sRGB EOTF";
        public const string GammaBTEOTF = "BTEOTF";
        public const string GammasRGBEOTF = "sRGBEOTF";
        
        /// <summary>
        /// Represents calibration status, when the calibration process is not running and user is in New mode.
        /// </summary>
        public const uint CalibrationModeNew = 1U;
        /// <summary>
        /// Represents calibration status when the calibration is finished and user is in Modify mode, means user is editing a preset.
        /// </summary>
        public const uint CalibrationModeModify = 2U;
        /// <summary>
        /// Represents calibration status when the calibration is finished and user is in Recalibration mode, means user is recalibrating a preset.
        /// </summary>
        public const uint CalibrationModeRecalibrate = 3U;
       

        public const string GamutCustom = "GamutCustom";
        public const string WhitePointCustom = "WhitePointCustom";

        public const string Gamma22="Gamma22";
        public const string Gamma26="Gamma26";
        public const string Gamma23="Gamma23";
        public const string Gamma24="Gamma24";

        public const string Gamma22Value = "2.2 gamma";
        public const string Gamma26Value = "2.6 gamma";
        public const string Gamma23Value = "2.3 gamma";
        public const string Gamma24Value = "2.4 gamma";

    }
}
