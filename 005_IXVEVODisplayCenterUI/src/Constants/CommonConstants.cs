/*
 * Collects the UI layer's fixed values in one place: registry key paths and value names,
 * descriptor strings for monitor features such as audio modes, split-screen layouts, inputs, white
 * points and colour presets, Win32 message numbers, scheduler task names, delays, layout sizes and
 * small integer literals. Every member is a compile-time const, so C# copies each value into the
 * code that reads it when that code is built, and changing a value here means rebuilding
 * everything that uses it. Some constants are defined from others (the setDegree values,
 * ColorGamutDefault). C# resolves these even when the referenced const is declared further down,
 * so changing one of those base literals also changes what depends on it.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.Enums;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Constants
{
    /// <summary>
    /// No code in this class creates an instance or holds state; every member is a const read as
    /// CommonConstants.Name, and most are internal, so only this assembly can reach them.
    /// </summary>
    internal class CommonConstants
    {
        #region Normal Constants

        /// <summary>
        /// Holds the same text as InternalIntegrated further down, so a comparison against either
        /// constant gives the same result.
        /// </summary>
        internal const string IntegratedMonitorType = "Integrated";

        /// <summary>
        /// WPF pack URI prefix for resources in the application assembly; it ends in a slash, so a
        /// relative resource path is appended directly after it to form the full resource URI.
        /// </summary>
        internal const string applicationPath = "pack://application:,,,/";

        /// <summary>
        /// A relative key path with no hive, so whoever opens it chooses the base key; REG_KEY_NAME
        /// names the same path with different letter case, and Windows registry key names are
        /// case-insensitive.
        /// </summary>
        internal const string AppRegPath = "SOFTWARE\\IXVEVO\\DisplayCenter";

        #region Registry Path

        /// <summary>
        /// These strings are registry value names; renaming one points the code at a different
        /// value, so anything stored under the old name is no longer found.
        /// </summary>
        internal const string CurrentServiceVersion = "CURRENTSERVICEVERSION";

        internal const string PartitionAppList = "PARTITIONAPPLIST";

        internal const string AutoRestoreAppList = "AutoRestoreAppList";

        internal const string EnabledRestorPartition = "EnabledRestorPartition";

        internal const string SaveRestoreKey = "SaveRestoreKey";

        internal const string SoftLightRegText = "SOFTLIGHTSTRING";

        internal const string CalibrationReminderKey = "REMINDERSTATUS"; // Don't clear or change this value for upgrades

        internal const string FirmwareReminderKey = "FIRMWAREREMINDERSTATUS";

        internal const string ColorBlindRegText = "COLORBLINDTEXT";

        internal const string RegistryThemeKey = "ThemeSelected";

        /// <summary>
        /// Explorer's per-user startup approval list, which is separate from the Run key in
        /// AutoStartPath that holds the start-up command itself; StartupEnableValue (0) and
        /// StartupDisableValue (1) are the two states the code tells apart.
        /// </summary>
        internal const string StartupRegPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\StartupApproved\\Run";

        internal const string AutoStartPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// One entry name used in both startup keys; Explorer matches an approval entry to a Run
        /// entry by the same value name, so the two must stay identical.
        /// </summary>
        internal const string StartupKey = "HPDisplayCenter";

        internal const int StartupEnableValue = 0;

        internal const int StartupDisableValue = 1;

        #endregion Registry Path

        internal const string CapabilityString = "CAPABILITYSTRING";

        internal const int InitialSelectedIndex = 0;


        /// <summary>
        /// ZeroValue and RatioVal also define setDegree0 and setDegree90, so changing either one
        /// also changes those rotation indexes.
        /// </summary>
        internal const int ZeroValue = 0;
        internal const int RatioVal = 1;
        /// <summary>
        /// MinimumVal to MaxVal spans 0 to 100, and Invalid (-1) lies outside that span, so it can
        /// never be mistaken for a real level.
        /// </summary>
        internal const int MaxVal = 100;
        internal const int MinimumVal = 0;
        internal const int Invalid = -1;
        /// <summary>
        /// 2 minutes × 60 s × 1000 ms = 120000.
        /// </summary>
        internal const int TwoMinute = 120000; //in miliseconds
        internal const int IncreamentVal = 5;

        internal const int OSDUnlock = 2;

        /// <summary>
        /// The decrease and increase brightness shortcuts are told apart only by these three-letter
        /// strings.
        /// </summary>
        internal const string BrightnessDecreaseShortCut = "DEC";
        internal const string BrightnessIncreaseShortCut = "INC";

        /// <summary>
        /// AmbientLightOff and AmbientLightOn are the integer states 0 and 1.
        /// </summary>
        internal const int AmbientLightOff = 0;

        internal const int AmbientLightOn = 1;

        internal const string ModifierTag = "modifier";

        internal const string KeyTag = "key";

        /// <summary>
        /// External (0) and Internal (1) are integer codes, distinct from the "Integrated" strings
        /// used to match a monitor type by name.
        /// </summary>
        internal const int External = 0;

        internal const int Internal = 1;

        internal const string PoPupString = "PopUp checking Thread";

        internal const int OnlyOneDisplay = 1;

        #region FirmWare

        /// <summary>
        /// Stored as text; "True" and "False" are exactly what bool.ToString() writes and what
        /// bool.Parse reads, so the setting can round-trip through a bool.
        /// </summary>
        internal const string RegistryAutoFwUpdate = "AUTOFWUPDATE";

        internal const string RegistryAutoFwUpdateTrue = "True";

        internal const string RegistryAutoFwUpdateFalse = "False";
        #endregion FirmWare

        #region WMI Monitor Strings

        internal const string LocalAppData = "LocalAppData";

        // Extended Display String
        internal const string ExtentedShowOnly = "attachedToDesktop, multiDriver";

        /// <summary>
        /// Name of the WMI method on WmiMonitorDescriptorMethods in the root\wmi namespace that
        /// returns one raw EDID block: BlockId selects the block and BlockContent carries its bytes
        /// back, while InstanceName and Active are properties that WMI monitor instances in that
        /// namespace expose.
        /// </summary>
        internal const string WmiGetMonitorRawEEdidV1Block = "WmiGetMonitorRawEEdidV1Block";

        internal const int ResetInterval = 5000;

        internal const string BlockContent = "BlockContent";

        internal const string InstanceName = "InstanceName";

        internal const string BlockId = "BlockId";

        internal const string Active = "Active";

        /// <summary>
        /// These are the keyword tags defined by the MCCS capabilities string format that monitors
        /// report over DDC/CI, such as vcp(...) listing supported VCP codes and mccs_ver(...)
        /// giving the version.
        /// </summary>
        internal const string VcpStart = "vcp";

        internal const string ProtStart = "prot";

        internal const string TypeStart = "type";

        internal const string CmdsStart = "cmds";

        internal const string ModelStart = "model";

        internal const string MccsVersStart = "mccs_ver";

        internal const string WindowStart = "window";

        internal const string VcpNameStart = "vcpname";

        internal const string MswhqlStart = "mswhql";

        internal const int InitPacketHeaderId = 1;

        internal const int InitPacketHeaderVersion = 1;

        internal const int BufferSize = 1024;

        #endregion WMI Monitor Strings

        #region Audio

        /// <summary>
        /// The audio mode identifiers are lower camel case; a comparison that does not ignore case
        /// must use the same letter case.
        /// </summary>
        internal const string AudioMusic = "music";

        internal const string AudioMovie = "movie";

        internal const string AudioVoice = "voice";

        internal const string AudioMedia = "media";

        internal const string AudioBasic = "basic";

        internal const string AudioHyperXGaming = "hyperXGaming";

        internal const string AudioCustom = "custom";

        internal const string AudioDTSMusic = "dtsMusic";

        internal const string AudioDTSVideo = "dtsVideo";

        #endregion Audio

        #region Video

        internal const string HDROn = "on";

        internal const string HDRAuto = "auto";

        #endregion Video

        #region Picture In Picture Text

        /// <summary>
        /// SplitPbp and SplitPip differ from the Pbp and Pip constants in the General group only by
        /// letter case, so a case-sensitive comparison treats them as different values.
        /// </summary>
        internal const string ConferenceZoom = "zoom";
        internal const string ConferenceTeams = "teams";
        internal const string MicrophoneConference = "conference";
        internal const string MicrophonePersonal = "personal";
        internal const string SplitPbp = "pbp";
        internal const string SplitPip = "pip";
        internal const string SplitDeviceBridge = "devicebridge";
        internal const string VirtualDualDisplay = "virtualdualdisplay";

        #endregion Picture In Picture Text

        #region VCP306 Display Port values

        /// <summary>
        /// The version digits have their dot dropped: DP14 stands for DisplayPort 1.4 and DP21 for
        /// 2.1.
        /// </summary>
        internal const string DisplayPort11 = "DP11";
        internal const string DisplayPort12 = "DP12";
        internal const string DisplayPort14 = "DP14";
        internal const string DisplayPort20 = "DP20";
        internal const string DisplayPort21 = "DP21";
        internal const string DisplayPortModeAuto = "DPAuto";

        #endregion VCP306 Display Port values

        #region Aspect Ratio Descriptor

        /// <summary>
        /// The digits give the aspect ratio with its dot dropped: ratio1851 is 1.85:1 and ratio2391
        /// is 2.39:1.
        /// </summary>
        internal const string RatioOff = "ratioOff";
        internal const string Ratio1851 = "ratio1851";
        internal const string Ratio2391 = "ratio2391";

        #endregion Aspect Ratio Descriptor

        #region Color Descriptor

        internal const string White = "white";
        internal const string Red = "red";
        internal const string Green = "green";
        internal const string Blue = "blue";
        internal const string Cyan = "cyan";
        internal const string Magenta = "magenta";
        internal const string Yellow = "yellow";

        #endregion Color Descriptor

        #region LED Indicator Descriptor

        /// <summary>
        /// Five LED levels, declared in ascending order from off to max.
        /// </summary>
        internal const string Off = "off";
        internal const string Low = "low";
        internal const string Medium = "medium";
        internal const string High = "high";
        internal const string Max = "max";

        #endregion LED Indicator Descriptor

        #region Power Mode Descriptor

        internal const string PDB = "pdb";

        #endregion Power Mode Descriptor

        #region Split Screen Descriptor

        /// <summary>
        /// In pbp1_3 and pbp3_1 the two screen shares swap sides. PIP1 to PIP4 go through the
        /// corners in clockwise order, starting at bottom right.
        /// </summary>
        internal const string PBP13 = "pbp1_3";
        internal const string PBP31 = "pbp3_1";
        internal const string PIP1 = "pipbottomright";
        internal const string PIP2 = "pipbottomleft";
        internal const string PIP3 = "piptopleft";
        internal const string PIP4 = "piptopright";
        internal const string VMD = "vmd";
        internal const string VMD2 = "vmd2";
        internal const string VMD31 = "vmd3_1";
        internal const string VMD13 = "vmd1_3";

        #endregion Split Screen Descriptor

        #region Viewing Mode Descriptor

        /// <summary>
        /// Custom holds "custom", the same text as AudioCustom, so the text alone can't tell a
        /// viewing mode from an audio mode.
        /// </summary>
        internal const string LowBL = "lowBlueLight";
        internal const string NightMode = "nightmode";
        internal const string ReadMode = "readingMode";
        internal const string Custom = "custom";
        internal const string Photo = "photo";
        internal const string HpEnhance = "hpEnhance";
        internal const string Multimedia = "multimedia";
        internal const string Text = "text";
        internal const string Cinema = "cinema";
        internal const string Gaming = "gaming";
        internal const string Vivid = "vivid";
        internal const string TechniColor = "techniColor";
        /// <summary>
        /// Undefined is upper case ("UNDEFINED"), unlike the lower camel case viewing mode names
        /// above it.
        /// </summary>
        internal const string Undefined = "UNDEFINED";
        #endregion

        #region Input Type Descriptor

        internal const string Dvi = "DVI";
        internal const string HdmiA = "HDMI_A";
        internal const string HdmiB = "HDMI_B";
        internal const string Mddi = "MDDI";
        internal const string DisplayPort = "DISPLAY_PORT";
        #endregion

        #region Color Mode Descriptor

        internal const string Monochrome = "MONOCHROME";
        internal const string Rgb = "RGB";
        internal const string NonRgbColor = "NonRGB-OTHER_COLOR";
        internal const string NonRgbUndef = "UNDEFINED_COLOR";
        #endregion

        #region Custom Key

        internal const string EnhancedLight = "ENHANCEDLIGHT";
        internal const string Display = "DISPLAY";
        internal const string DeviceBridge = "DEVICEBRIDGE";
        internal const string HPDeviceBridge = "IXVEVO DeviceBridge";
        #endregion

        #region Navigation Titles

        internal const string Color = "COLOR";
        internal const string InputSource = "INPUT";
        internal const string View = "VIEW";
        internal const string Advanced = "ADVANCED";
        internal const string Audio = "AUDIO";
        internal const string Camera = "CAMERA";
        internal const string SetUp = "SETUP";
        internal const string ColorShift = "COLORSHIFT";

        #endregion

        #region Help Window Titles

        internal const string ReleaseNotes = "Release Notes";
        internal const string Credits = "Credits";
        internal const string License = "License";
        internal const string Eula = "EULA";
        #endregion

        #region Common Names

        /// <summary>
        /// CustomOne through Custom7 name seven custom preset slots, "Custom1" to "Custom7".
        /// </summary>
        internal const string Reset = "Reset";
        internal const string Full = "Full";
        internal const string sRGB = "sRGB";
        internal const string Rec = "Rec709";
        internal const string AdobeRGB = "AdobeRGB";
        internal const string RecSixOne = "Rec601";
        internal const string DCIPThree = "DCIP3";
        internal const string CustomOne = "Custom1";
        internal const string CustomTwo = "Custom2";
        internal const string Custom3 = "Custom3";
        internal const string Custom4 = "Custom4";
        internal const string Custom5 = "Custom5";
        internal const string Custom6 = "Custom6";
        internal const string Custom7 = "Custom7";
        internal const string DCIM = "DCIM";

        #endregion Common Names

        #region White Point Descriptor

        internal const string WPwarm = "warm";
        internal const string WPpanelNative = "panelNative";
        internal const string WPneutral = "neutral";
        internal const string WPcool = "cool";
        internal const string WPcustomcolor = "customcolor";
        internal const string Dicom = "dicom";
        internal const string Dicom0 = "dicom0";
        internal const string Dicom2 = "dicom2";
        /// <summary>
        /// Each of red, green and blue has a Sub/Inc pair for stepping down and up, while
        /// brightness uses brightAdd/brightSub, so its increase text says Add rather than Inc.
        /// </summary>
        internal const string RedSub = "redSub";
        internal const string RedInc = "redInc";
        internal const string GreenSub = "greenSub";
        internal const string GreenInc = "greenInc";
        internal const string BlueSub = "blueSub";
        internal const string BlueInc = "blueInc";
        internal const string BrightnessAdd = "brightAdd";
        internal const string BrightnessSub = "brightSub";

        #endregion White Point Descriptor

        /// <summary>
        /// The pivot strings pair with the setDegree indexes below, one for each of the four
        /// orientations.
        /// </summary>
        internal const string Pivot0 = "pivot0";
        internal const string Pivot90 = "pivot90";
        internal const string Pivot180 = "pivot180";
        internal const string Pivot270 = "pivot270";

        /// <summary>
        /// Each index is the angle divided by 90: 0 gives 0, 90 gives 1, 180 gives 2 and 270 gives
        /// 3.
        /// </summary>
        internal const int setDegree0 = ZeroValue;
        internal const int setDegree90 = RatioVal;
        internal const int setDegree180 = Two;
        internal const int setDegree270 = Three;

        #region Input Signals Name

        /// <summary>
        /// USBC1T and USBC2T differ from usbc1 and usbc2 only by the trailing capital T.
        /// </summary>
        internal const string VGA1 = "vga1";
        internal const string VGA2 = "vga2";
        internal const string DP1 = "dp1";
        internal const string DP2 = "dp2";
        internal const string HDMI1 = "hdmi1";
        internal const string HDMI2 = "hdmi2";
        internal const string DVI1 = "dvi1";
        internal const string DVI2 = "dvi2";
        internal const string USBC1 = "usbc1";
        internal const string USBC2 = "usbc2";
        internal const string USBC1T = "usbc1T";
        internal const string USBC2T = "usbc2T";

        #endregion Input Signals Name

        /// <summary>
        /// 5000 ms is a five-second wait.
        /// </summary>
        internal const int HandleDisplayChangeStartingDelay = 5000; // -- ms

        #region Windows Message Constants

        /// <summary>
        /// Win32 message numbers written in decimal: 537 is 0x219 (WM_DEVICECHANGE), 126 is 0x7E
        /// (WM_DISPLAYCHANGE) and 536 is 0x218 (WM_POWERBROADCAST), the same value that
        /// WmPowerBroadCast below holds in hex.
        /// </summary>
        internal const int DeviceChange = 537;

        internal const int DisplayChange = 126;

        internal const int WmPowerBroadcast = 536;

        /// <summary>
        /// PBT_POWERSETTINGCHANGE arrives as the wParam of WM_POWERBROADCAST, not as a message of
        /// its own.
        /// </summary>
        internal const int PbtPowerSettingChange = 0x8013;

        //Handle for the parameter recipient.
        internal const int DeviceNotifyWindowHandle = 0;
        /// <summary>
        /// WM_COPYDATA: its lParam points to a COPYDATASTRUCT carrying the data sent from another
        /// window.
        /// </summary>
        internal const int CopyDataMessage = 0x4a;

        /// <summary>
        /// DBT_DEVICEARRIVAL (0x8000) and DBT_DEVICEREMOVECOMPLETE (0x8004) arrive as the wParam of
        /// WM_DEVICECHANGE.
        /// </summary>
        internal const int DeviceArrival = 0x8000;

        internal const int WmPowerBroadCast = 0x218;

        /// <summary>
        /// PBT_APMRESUMEAUTOMATIC (0x12, decimal 18) is the wParam of WM_POWERBROADCAST sent when
        /// the system resumes from sleep.
        /// </summary>
        internal const int PbtApmResumeAutomatic = 0x12;

        internal const int DeviceRemoveComplete = 0x8004;

        #endregion Windows Message Constants

        #region Schedulers

        #region Date Check Njput

        /// <summary>
        /// These day names are exactly what DayOfWeek.ToString() returns, so a DayOfWeek value can
        /// be matched to them by its name.
        /// </summary>
        internal const string Sunday = "Sunday";
        internal const string Monday = "Monday";
        internal const string Tuesday = "Tuesday";
        internal const string Wednesday = "Wednesday";
        internal const string Thursday = "Thursday";
        internal const string Friday = "Friday";
        internal const string Saturday = "Saturday";
        internal const string OccursToday = "Today";
        internal const string OccursTomorrow = "Tomorrow";
        internal const string OccursEveryday = "Everyday";
        internal const string OccursWeekdays = "Weekdays";
        internal const string OccursWeekends = "Weekends";
        internal const string OccursCustom = "Custom";

        #endregion Date Check Njput

        /// <summary>
        /// These are task names as Task Scheduler shows them; a lookup under a renamed constant
        /// won't find tasks that were registered under the old name.
        /// </summary>
        internal const string TaskDefinition = "HPDC Scheduler Task";
        internal const string BacklightHoursCheckTask = "Backlight Hours Check Task";
        internal const string DaysSinceLastCalibrationCheckTask = "Days since last Calibration Check Task";
        internal const string SpecificDayCheckTask = "Specific Day Check Task";
        internal const string FirmwareUpdateCheckTak = "Firmware Update Check Task";

        /// <summary>
        /// A command-line switch, with its leading hyphen included in the text.
        /// </summary>
        internal const string FirmwareUpdatecheck = "-firmwareupdate";

        internal const string Update = "Update";

        /// <summary>
        /// These validation messages are fixed English text.
        /// </summary>
        internal const string InvalidEndDate = "Date is not valid";

        internal const string OlderEndDate = "End date should be greater than current date";

        public const string SchedulerAppName = "IXVEVO.DisplayCenterScheduler.exe";

        #endregion Schedulers

        #region Power Toggle Control

        /// <summary>
        /// Resolves to HUNDRED, which is 100.
        /// </summary>
        internal const int ColorGamutDefault = HUNDRED;
        /// <summary>
        /// The digit zero as a string, unlike the integer ZeroValue.
        /// </summary>
        internal const string Zero = "0";
        internal const int FocusSleep = 5000;

        #endregion Power Toggle Control

        #region AlarmState

        /// <summary>
        /// VideoLevelControl holds "VideoLevelsCurrentSettingStatus" rather than its own name,
        /// unlike the other entries in this group.
        /// </summary>
        internal const string Luminance = "Luminance";
        internal const string Contrast = "Contrast";
        internal const string Sharpness = "Sharpness";
        internal const string DynamicContrast = "DynamicContrast";
        internal const string GrayScaleExpansion = "GrayScaleExpansion";
        internal const string SelectColorPreset = "SelectColorPreset";
        internal const string OSDButtonControl = "OSDButtonControl";
        internal const string VideoGainBlue = "VideoGainBlue";
        internal const string VideoGainGreen = "VideoGainGreen";
        internal const string VideoGainRed = "VideoGainRed";
        internal const string AudioMuteOrScreenBlank = "AudioMuteOrScreenBlank";
        internal const string AudioSpeakerVolume = "AudioSpeakerVolume";
        internal const string ViewingModes = "ViewingModes";
        internal const string ColorGamut = "ColorGamut";
        internal const string NonLegacyViewingModes = "NonLegacyViewingModes";
        internal const string Gamma = "Gamma";
        internal const string InputSelect = "InputSelect";
        internal const string InputAutoSwitch = "InputAutoSwitch";
        internal const string HotPlugDetection = "HotPlugDetection";
        internal const string VideoLevelControl = "VideoLevelsCurrentSettingStatus";
        internal const string DisplayPortModeStatus = "DisplayPortModeStatus";
        #endregion

        #region General

        internal const int HUNDRED = 100;
        internal const int THOUSEND = 1000;
        /// <summary>
        /// Taken as bounds, 1000 to 999999 covers every four- to six-digit number.
        /// </summary>
        internal const int theftMinValue = 1000;
        internal const int theftMaxValue = 999999;
        /// <summary>
        /// WPF opacity runs from 0 to 1, so 0.3 means 30% opaque.
        /// </summary>
        internal const double LIGHTOPACITY = 0.3;
        internal const int THEFTSLEEP = 500;
        internal const int THEFTDELAY = 200;
        internal const int POWERCONCEPTIONSLEEP = 10;
        internal const int ITAdminDBSleep = 250;

        /// <summary>
        /// MinHeight (212) and MaxHeight (250) bound a height, and MaxCards caps a count at 4.
        /// </summary>
        internal const int MinHeight = 212;
        internal const int MaxHeight = 250;
        internal const int MaxCards = 4;
        internal const int FOURTY = 40;
        internal const int FIFTY = 50;
        internal const int NINETY = 90;
        internal const int TEN = 10;
        internal const int OSDSYNCTIMER = 20000;
        internal const int RESETTIMER = 5000;
        internal const int FACTRESETTIMER = 10000;

        #region Picture in Picture

        internal const string Pip = "Pip";
        internal const string Pbp = "Pbp";

        #endregion Picture in Picture

        #region Video Level

        /// <summary>
        /// The names differ from the text they hold: ForceLimitedRange is "LimitedRange",
        /// ForceFullRange is "FullRange" and VideoLevelAuto is "AutoLevel".
        /// </summary>
        internal const string ForceLimitedRange = "LimitedRange";
        internal const string ContentControlled = "ContentControlled";
        internal const string ForceFullRange = "FullRange";
        internal const string VideoLevelAuto = "AutoLevel";

        #endregion Video Level

        #region
        /// <summary>
        /// Three card opacity levels: 0.3 dimmed, 0.6 lightly dimmed and 1 fully opaque.
        /// </summary>
        internal const double CARDDIMOPACITY = 0.3;
        internal const double CARDDIMOPACITYLIGHT = 0.6;
        internal const double CARDFULLOPACITY = 1;

        internal const int CUSTUMCOLORVALUE = 11;
        internal const int CameraZoom = 200;

        #endregion

        #region "Logging Name Spaces"

        /// <summary>
        /// These are bare file names without folders, so whoever locates these files has to supply
        /// the directory.
        /// </summary>
        public const string LogDllName = "IXVEVO.Displays.Log.dll";

        public const string UtilityDllName = "IXVEVO.Displays.Utilities.dll";

        public const string NLogDllName = "NLog.dll";

        #endregion
        #endregion General

        /// <summary>
        /// The name Windows gives a monitor that uses the standard driver and reports no
        /// model-specific name.
        /// </summary>
        public const string GenericPnP = "Generic PnP Monitor";

        public const string InternalIntegrated = "Integrated";
        public const string NotApplicable = "NA";

        internal const int LIVEUPDATEZEROSLEEP = 300;

        /// <summary>
        /// A file name that contains spaces, so it needs quoting when placed on a command line.
        /// </summary>
        public const string BackgroundApplicationName = "IXVEVO Display Center Helper.exe";

        #endregion Normal Constants

        #region URL
        internal const int NewVCPValue = 2;

        internal const string HPShopLink = "http://www.vendor.example";

        internal const string HPSupportLink = "https://support.vendor.example/us-en?openCLC=true";

        internal const string HPHelpLink = "https://support.vendor.example/us-en/document/ish_5455732-5455779-16?openCLC=true";

        #endregion URL
        #region Language

        /// <summary>
        /// Culture names: the two Chinese entries carry a region (zh-CN, zh-TW) so they can be told
        /// apart, and USLang and DefaultLang both hold "en".
        /// </summary>
        internal const string FrenchLang = "fr";

        internal const string GermanLang = "de";

        internal const string SpanishLang = "es";

        internal const string DutchLang = "nl";

        internal const string RussianLang = "ru";

        internal const string PortugueseLang = "pt";

        internal const string JapaneseLang = "ja";

        internal const string ChineseLang = "zh-CN";

        internal const string TraditionalChineseLang = "zh-TW";

        internal const string Italian = "it";

        internal const string USLang = "en";

        internal const string DefaultLang = "en";

        #endregion Language

        #region Responsive Feature

        /// <summary>
        /// A default main window size of 1030 wide by 670 high.
        /// </summary>
        internal const int mainWindowHeight = 670;

        internal const int mainWindowWidth = 1030;

        #endregion

        internal const string Minimized = "Minimized to Systemtray. Click here to stop future notifications.";

        internal const string NotificationText = "IXVEVO Display Center";

        #region Context Menu
        internal const string MenuItemStyle = "MenuItemStyle";
        internal const string OPEN = "OPEN";
        internal const string EXIT = "EXIT";

        internal const string ContextMenuStyle = "ContextMenuStyle";

        internal const string SeparatorStyle = "SeparatorStyle";

        internal const string MenuItemStyleVertical = "MenuItemStyleVertical";
        #endregion

        internal const string HiddenEventWindow = "HiddenEventWindow";
        /// <summary>
        /// SystemTrayKey, TrayKey and SystemTrayMinimizeKey are three distinct registry value
        /// names, so each stores its own setting.
        /// </summary>
        public const string SystemTrayKey = "MinimizeSystemTrayNotification";

        public const string TrayKey = "TrayKey"; // Don't clear or change this value for upgrades

        public const string SystemTrayMinimizeKey = "MinimizeSystemTray"; // Don't clear or change this value for upgrades

        public const int PriorMonitorOffNotificationMin = 5;
        /// <summary>
        /// Splitting "A|B" on this character gives two serial numbers, so a serial number that
        /// contains '|' would be split into two.
        /// </summary>
        public const char SchedulerSerialNumberSplitter = '|';
        /// <summary>
        /// The trailing underscore means a suffix is appended to form the full task name;
        /// SchedulerTaskName below uses the same pattern.
        /// </summary>
        public const string SchedulerSimoneTaskName = "HPDCTask_";
        public const string ScheduledReminderTask = "HPDC_Calibration_Reminder_Scheduler_Task";

        public const string CalibrationReminderGroupName = "calibration_notifications";

        internal const string SchedulerTaskName = "DisplayServiceTask_";
        internal const string HiddenDpWindowMsg = "Show Existing App";
        internal const int WM_SHOW_EXISTING_APP = 0x4B;   // A unique value to avoid conflicts

        /// <summary>
        /// Unlike AppRegPath, this is a full key name that includes the hive, the form
        /// Registry.GetValue expects; its SystemUsesLightTheme value is 1 for the light app theme
        /// and 0 for dark.
        /// </summary>
        internal const string ThemeRegPath = "HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\Themes\\Personalize";
        internal const string LightTheme = "Light";
        internal const string CurrentThemeKey = "SystemUsesLightTheme";

        public const string DisplayFirmwareVersion = "DisplayFirmwareVersion";

        public const string AWS = "AWS";

        public const int CapabilityRetryCount = 6;

        // Don't clear or change this value for upgrades
        public const string REG_PARTITIONVALUE = "PARTITIONVALUE";
        public const string REG_SAVEDPARTITIONVALUE = "SAVEDPARTITIONVALUE";
        public const string REG_CUSTOMPARTITION = "CUSTOMPARTITION";
        public const string REG_SAVEDCUSTOMPARTITION = "SAVEDCUSTOMPARTITION";
        /// <summary>
        /// WPF measures in units of 1/96 inch, so the scale factor is the actual DPI divided by 96;
        /// for example, 144 DPI gives 1.5.
        /// </summary>
        public const int DefaultDpi = 96;
        /// <summary>
        /// logRegPath and displays joined with a backslash give the same path as AppRegPath, and
        /// logLevel is a value name under that key.
        /// </summary>
        public const string logRegPath = "SOFTWARE\\IXVEVO";
        public const string displays = "DisplayCenter";
        public const string logLevel = "LogLevel";
        /// <summary>
        /// Begins with a backslash, so it is appended to a base folder path with no separator
        /// added.
        /// </summary>
        public const string LogPath = "\\IXVEVO\\IXVEVO Display Center";
        public const string AstrosName = "S430c";

        //Change The log level testing only
        public const string DEBUGMODETESTING = "DEBUGMODETESTING";

        /// <summary>
        /// As a PadLeft width, 80 pads a 30-character header with 50 leading spaces, and text that
        /// is already 80 characters or longer is left as it is.
        /// </summary>
        internal const int LogHeaderPadLeftValue = 80;
        #region RegistryPath
        /// <summary>
        /// A full key name including the hive; ReleaseIdKeyName names a value under this key.
        /// </summary>
        internal const string RegistryCurrentVersionKeyName = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";
        /// <summary>
        /// WOW6432Node holds the 32-bit registry view on 64-bit Windows; both prefixes end in a
        /// backslash, so a subkey path is appended directly.
        /// </summary>
        public const string DeviceBridgeRegistryPathx64 = @"SOFTWARE\WOW6432Node\";
        public const string DeviceBridgeRegistryPathx86 = @"SOFTWARE\";
        #endregion RegistryPath

        #region Registry Keys
        internal const string ReleaseIdKeyName = "ReleaseId";
        #endregion Registry Keys

        /// <summary>
        /// These are two-character strings compared as text, so "1" would not equal "01";
        /// Calibenable, HDRenable and CalibReportenable all hold "01".
        /// </summary>
        internal const string CalibDc = "DC";
        internal const string Calib07 = "07";

        internal const string Calib09 = "09";
        internal const string Calibenable = "01";
        internal const string HDRenable = "01";

        #region Card Visibility & enabling propeties

        /// <summary>
        /// These are UI state names kept as plain strings, so renaming a member elsewhere doesn't
        /// update them.
        /// </summary>
        internal const string UptoDateCardVisibility = "UptoDateCardVisibility";

        internal const string UpdateNotFoundVisibility = "UpdateNotFoundVisibility";

        internal const string FwUptoDateVersion = "FwUptoDateVersion";

        internal const string LastFwUpdatedDate = "LastFwUpdatedDate";

        internal const string UpdatesRequiredVisibility = "UpdatesRequiredVisibility";

        internal const string UpdateFailVisibility = "UpdateFailVisibility";

        internal const string CheckingUpdateVisibility = "CheckingUpdateVisibility";

        internal const string CheckUpdateVisibility = "CheckUpdateVisibility";

        internal const string ConnectionFailVisibility = "ConnectionFailVisibility";

        internal const string DownloadVisibility = "DownloadVisibility";

        internal const string DownloadFailVisibility = "DownloadFailVisibility";

        internal const string UpdatingVisibility = "UpdatingVisibility";

        internal const string UptoDateVisibility = "UptoDateVisibility";

        internal const string AutoUpdateChecked = "AutoUpdateChecked";

        internal const string UpdateEnable = "UpdateEnable";

        internal const string UpdateEnableOpacity = "UpdateEnableOpacity";

        internal const string FirmwareCardOpacity = "FirmwareCardOpacity";

        internal const string EnableFirmwareCard = "EnableFirmwareCard";

        public const string ServerTypeKey = "FWUPDATETYPE"; //Registry key name to get FW server type

        public const int CameraChangeWaitingInterval = 3000;

        internal const string REG_KEY_NAME = "Software\\IXVEVO\\DisplayCenter";

        #endregion Card Visibility & enabling propeties


        internal const string SoftLightShortCutKey = "SoftLightKey";

        internal const string SupportedCameraName = "IXVEVO Display Camera";

        internal const string SupportedAICameraName = "IXVEVO Display 5MP AI HDR camera";

        /// <summary>
        /// USB hardware ID fragments written in lower case; Windows usually reports device IDs in
        /// upper case, so a match needs a case-insensitive comparison.
        /// </summary>
        internal const string SupportedPid5458 = "vid_0408&pid_5458";

        internal const string SupportedPid5452 = "vid_0408&pid_5452";
        internal const string SupportedPid5455 = "vid_0408&pid_5455";
        internal const string SupportedPid5459 = "vid_0408&pid_5459";
        internal const string SupportedPid06b5 = "vid_03f0&pid_06b5";
        internal const string SupportedPid5492 = "vid_0408&pid_5492";

        internal const int defaultTransperancy = 255;

        internal const int OsdOpenValue = 43690; // 0xaaaa VCP value for OSD

        internal const string MonitorClassName = "Monitor";

        /// <summary>
        /// A base EDID block is 128 bytes long.
        /// </summary>
        internal const int EdidSize = 128;

        internal const string EdidRegistryvalue = "EDID";

        internal const int CapabilitySyncTimerLimit = 1953125000;

        /// <summary>
        /// In FillTo2Point39By1 the underscores stand for both the dot and the colon, so the text
        /// is "FillTo2_39_1".
        /// </summary>
        internal const string FillToAspectRatio = "FillToAspectRatio";

        internal const string FillTo4By3 = "FillTo4_3";

        internal const string FillTo3By4 = "FillTo3_4";

        internal const string FillTo2Point39By1 = "FillTo2_39_1";

        internal const string FillToScreen = "FillToScreen";

        internal const string PixelForPixel = "PixelForPixel";

        internal const string True2KPixelMapping = "True2kPixelMapping";

        /// <summary>
        /// CardMinHeight has the same value as MaxHeight in the General group, 250.
        /// </summary>
        internal const double CardMinHeight = 250;

        internal const double CardMaxHeight = 392;

        /// <summary>
        /// NegOne has the same value as Invalid (-1).
        /// </summary>
        internal const int One = 1;
        internal const int Two = 2;
        internal const int Three = 3;
        internal const int Four = 4;
        internal const int Five = 5;
        internal const int Six = 6;
        internal const int Seven = 7;
        internal const int Eight = 8;
        //Negative values
        internal const int NegOne = -1;
        internal const int NegTwo = -2;
        internal const int NegThree = -3;

        internal const string AudioPopupShowStatus = "IsAudioPopupNeedToShow";

        internal const int CardBlurRadiusValue = 5;

        internal const string PixelRefreshStartTime = "PIXELREFRESHSTARTTIME";

        internal const string PerformanceMode = "PerformanceMode";

        internal const string PowerSaverMode = "PowerSaverMode";

        internal const string CalibReport0A = "0A";

        internal const string CalibReportenable = "01";

        internal const string RegistryEulaKey = "EULA"; //Don't clear or change this value for upgrades

        #region FirmwareURLs
        /// <summary>
        /// Three firmware base folders, production, dev and stage by name; each ends in '/', so a
        /// relative file path can be appended.
        /// </summary>
        internal const string ftpUrl = "https://ftp.vendor.example/pub/danda/com.vendor.danda.firmware.bucket/displays/";
        internal const string ftpUrlDev = "https://ftp.vendor.example/pub/danda/com.vendor.danda.firmware.dev.bucket/displays/";
        internal const string ftpUrlStage = "https://ftp.vendor.example/pub/danda/com.vendor.danda.firmware.stg.bucket/displays/";
        #endregion

        public const int AutoPivotPollInterval = 5000;

        /// <summary>
        /// The same "True"/"False" text that bool.ToString() writes and bool.Parse reads, as with
        /// the firmware auto-update flag.
        /// </summary>
        public const string RegistryAutoPivotStateKey = "AUTOPIVOTVALUE";

        public const string RegistryAutoPivotStateTrueValue = "True";

        public const string RegistryAutoPivotStateFalseValue = "False";

        public const string RegistryAutoPivotVcpKey = @"AUTOPIVOTVCP"; //VCP to get/set autopivot

        public const int AudioResetDelay = 500;
    }
}
