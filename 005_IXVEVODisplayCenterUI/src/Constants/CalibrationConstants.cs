/*
 * Holds the values the calibration flow shares, as compile-time constants: string keys for
 * calibration types, gamma, gamut and work types, numeric calibration modes and error codes,
 * window names, luminance and slider limits, and asset paths for dark and light image variants.
 * There is also one array of pattern names. Public const values are copied into each assembly that
 * reads them at build time, so changing one here takes effect elsewhere only after those
 * assemblies are rebuilt. The static readonly array at the end is read at run time instead.
 */
using System;

namespace IXVEVO.DisplayCenter.UI.Constants
{
	/// <summary>
	/// Static with no instance state; every member is a constant except the array at the end.
	/// </summary>
	public static class CalibrationConstants
	{
		#region  Variables
		/// <summary>
		/// WhitePointCustom and CustomWhitePointEventArgValue are different strings
		/// ("WhitePointCustom" and "CustomWhitePoint"), as are BrightCustom and
		/// CustomBrightnessEventArgValue, so each comparison must use the matching constant.
		/// </summary>
		public const string GamutCustom = "GamutCustom";
		public const string WhitePointCustom = "WhitePointCustom";
		/// <summary>
		/// These calibration type keys are all upper case, and an == comparison against them is
		/// case-sensitive.
		/// </summary>
		public const string CalibrationTypeStd = "STD";
		public const string CalibrationTypeUseCase = "USECASE";
		public const string CalibrationTypeSimulate = "SIMULATE";
		/// <summary>
		/// Calibration modes are uint values from 1 to 5 with no 0 entry; ValidateCalibration takes
		/// 4 in the same sequence, so a new mode needs a value above 5 to stay distinct.
		/// </summary>
		public const uint CalibrationModeNew = 1;
		public const uint CalibrationModeModify = 2;
		public const uint CalibrationModeRecalibrate = 3;
		public const uint ValidateCalibration = 4;
		public const uint CalibrationModeHDRRecalibrate = 5;
		/// <summary>
		/// Error codes form one contiguous int sequence from 0 (GenErr) to 16
		/// (InvalidMeasurementError), with each value used once; a new code at 17 keeps them
		/// unique.
		/// </summary>
		public const int GenErr = 0;
		public const int InsDis = 1;
		public const int NoIns = 2;
		public const int ReaErr = 3;
		public const int WriErr = 4;
		public const int NoMonitor = 5;
		public const int i1ProCalFailed = 6;
		public const int CalibratedDataValidationFailed = 7;
		public const int SerialNumberNotMatching = 8;
		public const int SystemFileMissing = 9;
		public const int MonitorConnetionFailure = 10;
		public const int MonitorNotDetected = 11;
		public const int USBNoPrivilage = 12;
		public const int MonitorCommError = 13;
		public const int ColorimeterCommError = 14;
		public const int InvalidParamError = 15;
		public const int InvalidMeasurementError = 16;
		public const int MaxOsdNameLength = 30;
		/// <summary>
		/// The luminance limits are 48 and 450; SliderBrightnessMin, at 50, is a separate value 2
		/// above MinimumLuminance, so changing one does not move the other.
		/// </summary>
		public const int MinimumLuminance = 48;
		public const int MaximumLuminance = 450;
		/// <summary>
		/// The bright and light image boxes share the same 124 by 300 size, held as double, the
		/// type WPF uses for Width and Height; LightImageWidtth keeps its spelling, so references
		/// must use it as written.
		/// </summary>
		public const double BrightImageHeight = 124d;
		public const double BrightImageWidth = 300d;
		public const int SliderBrightnessMin = 50;
		public const double LightImageHeight = 124d;
		public const double LightImageWidtth = 300d;
		/// <summary>
		/// The same gamma appears in three spellings: bare numbers here, the forms ending in
		/// "gamma", and the GammaNN keys below. They are independent strings, so comparing a value
		/// in one form with a constant in another never matches.
		/// </summary>
		public const string SimGammas22 = "2.2";
		public const string SimGammas23 = "2.3";
		public const string SimGammas24 = "2.4";
		public const string SimGammas26 = "2.6";
		public const string Gamma22Value = "2.2 gamma";
		public const string Gamma26Value = "2.6 gamma";
		public const string Gamma23Value = "2.3 gamma";
		public const string Gamma24Value = "2.4 gamma";
		public const string Gamma22 = "Gamma22";
		public const string Gamma26 = "Gamma26";
		public const string Gamma23 = "Gamma23";
		public const string Gamma24 = "Gamma24";
		/// <summary>
		/// Gamut names come in dotted forms ("sRGB/BT.709", "BT.2020") and undotted keys ("BT2020",
		/// "BT601"); BT.2020 has both, and each must be compared with its own form.
		/// </summary>
		public const string GamutP3 = "P3";
		public const string GamutsRGBType = "sRGB/BT.709";
		public const string GamutBT2020Type = "BT.2020";
		public const string GamutBT2020 = "BT2020";
		public const string GamutBT601 = "BT601";
		public const string AdobeRGB = "AdobeRGB";
		/// <summary>
		/// EOTF names exist twice: the spaced forms here ("sRGB EOTF", "BT.1886 EOTF") and compact
		/// keys further down (sRGBEOTF, BTEOTF), next to the simulation names sRGB and BT1886.
		/// </summary>
		public const string GammasRGBEOTFValue = "sRGB EOTF";
		public const string GammaBTEOTFValue = "BT.1886 EOTF";
		/// <summary>
		/// Window names are plain identifiers matched exactly. Their suffixes vary (Win, Window,
		/// WinValidation, none), and CrossHairWin and CrossHairWinValidation differ only by a
		/// suffix.
		/// </summary>
		public const string WindowStatusAlertDialog = "StatusAlertDialogWin";
		public const string CustomWhitePointEventArgValue = "CustomWhitePoint";
		public const string SimDeviceFileName = "SimulatedDevices.xml";
		public const string WindowGoyaStarter = "GoyaStarterWin";
		public const string WindowCalibrationType = "CalibrationTypeWin";
		public const string WindowColorPreset = "ColorPresetWin";
		public const string WindowColorCalibrationStandard = "ColorCalibrationStandardWin";
		public const string WindowColorCalibrationUseCase = "ColorCalibrationUseCaseWin";
		public const string WindowColorCalibrationSimDevice = "ColorCalibrationSimDeviceWin";
		public const string WindowSimulateDevice = "SimulateDeviceWin";
		public const string WindowProgressRing = "ProgressRingWindow";
		public const string WindowPresetWelcome = "PresetWelcomeWin";
		public const string WindowInstrumentDetected = "InstrumentDetectedWin";
		public const string ProfileSelectionWindow = "ProfileSelectionWindow";
		public const string WindowCrossHair = "CrossHairWin";
		public const string WindowCrossHairValidation = "CrossHairWinValidation";
		public const string WindowCalibrationComplete = "CalibrationCompleteWin";
		public const string WindowCalibrationCompleteUC = "CalibrationCompleteUCWin";
		public const string WindowCancelConfirm = "CancelConfirm";
		public const string WindowErrorWindow = "ErrorWindow";
		public const string WindowCIEDeltaEReport = "CIEDeltaEReportWin";
		public const string WindowNoInstrumentDetected = "NoInstrumentDetectedWin";
		/// <summary>
		/// Only these constant names are lower case; the string values keep their own casing, and
		/// instrumentDitectionWindow keeps its spelling in both name and value.
		/// </summary>
		public const string colorInstrumentwindow = "ColorInstrumentWin";
		public const string instrumentDitectionWindow = "InstrumentDitectionWindow";
		public const string instrumentDisconnectWindow = "InstrumentDisconnectedWin";
		public const string instrumentSuccessfulWindow = "InstrumentSuccessfulWindow";
		public const string multipleInstrumentWindow = "MultipleInstrumentWin";
		public const string BrightCustom = "BrightCustom";
		public const string CustomBrightnessEventArgValue = "CustomBrightness";
		public const string CatDeviceFileName = "devices.cat";
		/// <summary>
		/// The default coordinate choice is "xy", despite the constant's name; "uv" is the
		/// alternative.
		/// </summary>
		public const string DefaultUseUv = "xy";
		public const string UseUvValueUv = "uv";
		public const string GammaBTEOTF = "BTEOTF";
		public const string GammasRGBEOTF = "sRGBEOTF";
		public const string SimGammasRGB = "sRGB";
		public const string SimGammasBT1886 = "BT1886";
		/// <summary>
		/// Each pattern name pairs a colour with 100 except Black; seven of these eight names, all
		/// but Black, make up the array at the end.
		/// </summary>
		public const string PatterColorRed100 = "Red 100";
		public const string PatterColorGreen100 = "Green 100";
		public const string PatterColorBlue100 = "Blue 100";
		public const string PatterColorWhite100 = "White 100";
		public const string PatterColorYellow100 = "Yellow 100";
		public const string PatterColorMagenta100 = "Magenta 100";
		public const string PatterColorCyan100 = "Cyan 100";
		public const string PatterColorBlack = "Black";
		public const string GraphicsDesign = "GDESIGN";
		public const string WebDesign = "WEBDESIGN";
		public const string PrintProduction = "PRINTPRO";
		public const string Gaming = "GAMING";
		/// <summary>
		/// This path has slashes at both ends, so a file name can be appended directly:
		/// SimulationDir + SimDeviceFileName gives "/simulation/SimulatedDevices.xml".
		/// </summary>
		public const string SimulationDir = "/simulation/";

		// Read Write Popup images

		public const string StatusImagePathReadError = "/Assets/Calibration/ReadingError3x.png";
		/// <summary>
		/// Status images are root-relative paths under /Assets/Calibration; the error images carry
		/// a 3x suffix, and the two simulation download images do not.
		/// </summary>
		public const string StatusImagePathWriteError = "/Assets/Calibration/WritingError3x.png";
		public const string StatusImagePathInstruDisconnect = "/Assets/Calibration/InstrumentDisconnected3x.png";
		public const string StatusImagePathNoInstru = "/Assets/Calibration/NoInstrument3x.png";
		public const string StatusImagePathGenError = "/Assets/Calibration/GeneralError3x.png";
		public const string MonitorDisconnectedError = "/Assets/Calibration/MonitorDisconnected3x.png";
		public const string InvalidMeasurementReadError = "/Assets/Calibration/InvalidMeasurementError3x.png";
		public const string ColoriMeterConnectionError = "/Assets/Calibration/ColoriMeterConnectionError3x.png";
		public const string SimDevicesDownloadedImagePath = "/Assets/Calibration/SimDevicesDownloaded.png";
		public const string SimDevicesDownloadFailedImagePath = "/Assets/Calibration/SimDevicesDownloadError.png";
		// Custom Brightness images
		public const string BrightnessCustomImage = "/Assets/Calibration/Brightness1s3x.PNG";
		/// <summary>
		/// Brightness images exist for 1 and for every 10 from 10 to 100, each in two forms: a dark
		/// Brightness{n}s3x.PNG under /Assets/Calibration and a light Brightness{n}Light.PNG under
		/// /Assets/Calibration/Light. Their extensions are upper case .PNG, while most other blocks
		/// use .png.
		/// </summary>
		public const string BrightnessCustomLightImage = "/Assets/Calibration/Light/Brightness1Light.PNG";
		public const string BrightnessCustomImageTen = "/Assets/Calibration/Brightness10s3x.PNG";
		public const string BrightnessCustomLightImageTen = "/Assets/Calibration/Light/Brightness10Light.PNG";
		public const string BrightnessCustomImageTwenty = "/Assets/Calibration/Brightness20s3x.PNG";
		public const string BrightnessCustomLightImageTwenty = "/Assets/Calibration/Light/Brightness20Light.PNG";
		public const string BrightnessCustomImageThirty = "/Assets/Calibration/Brightness30s3x.PNG";
		public const string BrightnessCustomLightImageThirty = "/Assets/Calibration/Light/Brightness30Light.PNG";
		public const string BrightnessCustomImageForty = "/Assets/Calibration/Brightness40s3x.PNG";
		public const string BrightnessCustomLightImageForty = "/Assets/Calibration/Light/Brightness40Light.PNG";
		public const string BrightnessCustomImageFifty = "/Assets/Calibration/Brightness50s3x.PNG";
		public const string BrightnessCustomLightImageFifty = "/Assets/Calibration/Light/Brightness50Light.PNG";
		public const string BrightnessCustomImageSixty = "/Assets/Calibration/Brightness60s3x.PNG";
		public const string BrightnessCustomLightImageSixty = "/Assets/Calibration/Light/Brightness60Light.PNG";
		public const string BrightnessCustomImageSeventy = "/Assets/Calibration/Brightness70s3x.PNG";
		public const string BrightnessCustomLightImageSeventy = "/Assets/Calibration/Light/Brightness70Light.PNG";
		public const string BrightnessCustomImageEighty = "/Assets/Calibration/Brightness80s3x.PNG";
		public const string BrightnessCustomLightImageEighty = "/Assets/Calibration/Light/Brightness80Light.PNG";
		public const string BrightnessCustomImageNinety = "/Assets/Calibration/Brightness90s3x.PNG";
		public const string BrightnessCustomLightImageNinety = "/Assets/Calibration/Light/Brightness90Light.PNG";
		public const string BrightnessCustomLightImageHundred = "/Assets/Calibration/Light/Brightness100Light.PNG";
		public const string BrightnessCustomImageHundred = "/Assets/Calibration/Brightness100s3x.PNG";

		// Custom Gammut images

		public const string GamutCustomImagePath = "/Assets/Calibration/GamutCustom.png";
		/// <summary>
		/// Gamut image names are mixed: Select and P3 carry a 3x suffix, the sRGB path is spelled
		/// GamulBTs3x.png, BT.2020 uses .PNG, and this block has no light variants.
		/// </summary>
		public const string GamutSelectImagePath = "/Assets/Calibration/GamutSelectS3x.png";
		public const string GamutP3ImagePath = "/Assets/Calibration/GamutP3s3x.png";
		public const string GamutsRGBImagePath = "/Assets/Calibration/GamulBTs3x.png";
		public const string GamutBT2020ImagePath = "/Assets/Calibration/GamutBT2020.PNG";
		public const string GamutBT601ImagePath = "/Assets/Calibration/GamutBT601.png";
		public const string GamutAdobeRgbImagePath = "/Assets/Calibration/AdobeRGB.png";
		// Custom white point images

		public const string WhitePointD65ImagePath = "/Assets/Calibration/WhitePointD65S3x.png";
		/// <summary>
		/// White point images pair a dark S3x path with a light path under Light for D65, D55, D50,
		/// DCI, None and Custom; AlertLight and AlertDark follow the same split.
		/// </summary>
		public const string WhitePointD65LightImagePath = "/Assets/Calibration/Light/WhitePointD65Light.png";
		public const string WhitePointD55ImagePath = "/Assets/Calibration/WhitePointD55S3x.png";
		public const string WhitePointD55LightImagePath = "/Assets/Calibration/Light/WhitePointD55Light.png";
		public const string WhitePointD50ImagePath = "/Assets/Calibration/WhitePointD50S3x.png";
		public const string WhitePointD50LightImagePath = "/Assets/Calibration/Light/WhitePointD50Light.png";
		public const string WhitePointDCIImagePath = "/Assets/Calibration/WhitePointDCICinemaS3x.png";
		public const string WhitePointDCILightImagePath = "/Assets/Calibration/Light/WhitePointDCICinemaLight.png";
		public const string WhitePointNoneImagePath = "/Assets/Calibration/WhitePointNoneS3x.png";
		public const string WhitePointNoneLightImagePath = "/Assets/Calibration/Light/WhitePointNoneLight.png";
		public const string WhitePointCustomImagePath = "/Assets/Calibration/WhitePointCustomS3x.png";
		public const string WhitePointCustomLightImagePath = "/Assets/Calibration/Light/WhitePointCustomLight.png";
		public const string AlertLight = "/Assets/Calibration/Light/alertlight.png";
		public const string AlertDark = "/Assets/Calibration/alertdark.png";
		// Work Type images
		public const string WTImagePathNone = "/Assets/Calibration/WorkTypeNone.png";
		/// <summary>
		/// Work type images pair dark and light paths for None and six work types; the light None
		/// constant is spelled WTIImagePathNoneLight, with an extra I.
		/// </summary>
		public const string WTIImagePathNoneLight = "/Assets/Calibration/Light/WorkTypeNoneLight.png";
		public const string WTImagePathPhotoEditing = "/Assets/Calibration/WorkTypePhotoEditing.png";
		public const string WTImagePathPhotoEditingLight = "/Assets/Calibration/Light/WorkTypePhotoEditingLight.png";
		public const string WTImagePathVideoEditing = "/Assets/Calibration/WorkTypeVideoEditing.png";
		public const string WTImagePathVideoEditingLight = "/Assets/Calibration/Light/WorkTypeVideoEditingLight.png";
		public const string WTImagePathGraphicsDesign = "/Assets/Calibration/WorkTypeGraphicDesign.png";
		public const string WTImagePathGraphicsDesignLight = "/Assets/Calibration/Light/WorkTypeGraphicDesignLight.png";
		public const string WTImagePathWebDesign = "/Assets/Calibration/WorkTypeWebDesign.png";
		public const string WTImagePathWebDesignLight = "/Assets/Calibration/Light/WorkTypeWebDesignLight.png";
		public const string WTImagePathPrintProduction = "/Assets/Calibration/WorkTypePrintProduction.png";
		public const string WTImagePathPrintProductionLight = "/Assets/Calibration/Light/WorkTypePrintProductionLight.png";
		public const string WTImagePathGaming = "/Assets/Calibration/WorkTypeGaming.png";
		public const string WTImagePathGamingLight = "/Assets/Calibration/Light/WorkTypeGamingLight.png";
		// Lighting environment images
		public const string ImagePathLightOff = "/Assets/Calibration/LightsOff.png";
		/// <summary>
		/// Lighting images all sit in the main folder except ImagePathLightThemeOff, which lies
		/// under Light.
		/// </summary>
		public const string ImagePathLightThemeBright = "/Assets/Calibration/lightthemeBrightS3x.png";
		public const string ImagePathLightThemeDim = "/Assets/Calibration/lightthemeDimS3x.png";
		public const string ImagePathLightThemeStd = "/Assets/Calibration/lightthemeStdS3x.png";
		public const string ImagePathLightThemeOff = "/Assets/Calibration/Light/LightThemeLightsOff.png";
		public const string ImagePathLightBright = "/Assets/Calibration/lightBrightS3x.png";
		public const string ImagePathLightDim = "/Assets/Calibration/lightDimS3x.png";
		public const string ImagePathLightStd = "/Assets/Calibration/lightStdS3x.png";
		public const int DefaultBacklightHours = 200;
		/// <summary>
		/// This is the only member that is not const. static readonly fixes only the array
		/// reference, so any code can still reassign its seven elements, and every reader shares
		/// that one instance. It lists every 100-level pattern name in the order red, green, blue,
		/// yellow, magenta, cyan, white, and leaves out Black.
		/// </summary>
		public static readonly string[] additionalPatternsToRemove = { PatterColorRed100, PatterColorGreen100, PatterColorBlue100, PatterColorYellow100, PatterColorMagenta100, PatterColorCyan100, PatterColorWhite100 };
		#endregion Variables
	}
}
