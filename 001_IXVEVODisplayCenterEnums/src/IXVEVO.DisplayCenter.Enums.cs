/*
 * Named numeric codes for command and acknowledgement statuses, data requests, camera features and
 * results, colour presets, display events and states, scheduling days and recurrence, dashboard
 * charts, menu tabs, screen layouts, and server, theme and transfer choices. The types declare no
 * methods, and only DaysOfWeek.AllDays is built from other members. Where values travel as
 * numbers, changing an explicit value or reordering members that have no explicit value changes
 * what existing numbers mean. Several enums start at 1, so their default value 0 has no name.
 */
namespace IXVEVO.DisplayCenter.Enums
{

    /// <summary>
    /// Byte-backed like CommandType and GetSet, so each value casts to a single byte; Inprogress is
    /// 0 and is therefore also the default value.
    /// </summary>
    public enum CommandStatus : byte
    {
        Inprogress = 0,
        Success = 1,
        Failed = 2
    }
    /// <summary>
    /// Values 0 to 13 run without gaps; because of the byte base, new members must stay at or below
    /// 255.
    /// </summary>
    public enum CommandType : byte
    {
        Command = 0,
        Message = 1,
        Information = 2,
        Status = 3,
        Init = 4,
        Ack = 5,
        MonitorInfo = 6,
        EnumMonitor = 7,
        DataRequest = 8,
        DataResult = 9,
        TheftDetectionCommand = 10,
        FileTransfer = 11,
        VcpCommands = 12,
        TheftDeterrent = 13,


    }

    public enum GetSet : byte
    {

        Get = 0,

        Set = 1,

    }

    public enum LightType
    {

        LeftRight = 0,

        TopBottam = 1,

        Border = 2,

        Ring = 3,

    }

    /// <summary>
    /// Only the first member has an explicit value and the rest count up by one: HPFI_CMD_Tilt is 9
    /// and HPFI_CMD_Exposure is 11, and inserting a member shifts every later number.
    /// </summary>
    public enum CameraSTDFeature
    {
        HPFI_CMD_PTZ = 0,
        HPFI_CMD_AWB,
        HPFI_CMD_Contrast,
        HPFI_CMD_Brightness,
        HPFI_CMD_Saturation,
        HPFI_CMD_Hue,
        HPFI_CMD_Sharpness,
        HPFI_CMD_Gamma,
        HPFI_CMD_Gain,
        HPFI_CMD_Tilt,
        HPFI_CMD_Zoom,
        HPFI_CMD_Exposure
    }

    /// <summary>
    /// Implicit numbering runs from HPFI_CMD_HDR at 0 to HPFI_CMD_FACEAE at 3.
    /// </summary>
    public enum CameraAIFeature
    {
        HPFI_CMD_HDR = 0,
        HPFI_CMD_AUTOFRAMING,
        HPFI_CMD_COLORBLUR,
        HPFI_CMD_FACEAE
    }

   /// <summary>
   /// There are no explicit values: HPFI_RESULT_SUCCESS is 0 and HPFI_RESULT_VERSION_UNAVAILABLE is
   /// 9, so default(CameraAIFeatureResult) reads as success.
   /// </summary>
   public enum CameraAIFeatureResult
    {
        HPFI_RESULT_SUCCESS,
        HPFI_RESULT_SUCCESS_REBOOT,
        HPFI_RESULT_DEVICE_NOT_CONNECTED,
        HPFI_RESULT_DEVICE_DRIVER_MISSING,
        HPFI_RESULT_DEVICE_DRIVER_OUT_OF_DATE,
        HPFI_RESULT_PREREQUISITE_NEEDED,
        HPFI_RESULT_PACKAGED_FIRMWARE_MISSING,
        HPFI_RESULT_FAILED,
        HPFI_RESULT_TIMEOUT,
        HPFI_RESULT_VERSION_UNAVAILABLE
    }



    /// <summary>
    /// Inprogress is 2 here but 0 in CommandStatus, and Failed is 1 here but 2 there, so the two
    /// enums cannot be converted into each other by number.
    /// </summary>
    public enum CapabilityReadStatus
    {
        Success = 0,
        Failed = 1,
        Inprogress = 2
    }

    public enum ChartType
    {
        Bar = 1,
        Pie = 2
    }

    /// <summary>
    /// Values are not in declaration order and skip 31 to 35, 84 and 89; casting one of those
    /// numbers gives an unnamed value whose ToString text is just the number.
    /// </summary>
    public enum Color
    {
        defaultColor = 0,
        calibSrgbD65 = 1,
        full = 2,
        rec709 = 3,
        rec601 = 4,
        dcip3 = 5,
        custom1 = 6,
        custom2 = 7, 
        custom3 = 8,
        custom4 = 9,
        custom5 = 10,
        custom6 = 11,
        custom7 = 12,
        adobeRGb = 13,
        dcim = 16,
        userCalib1 = 14,
        userCalib2 = 15,
        userCalib3 = 17,
        userCalib4 = 18,
        userCalib5 = 19,
        /// <summary>
        /// userCalib6 to userCalib10 take 20 to 24 by counting up from userCalib5 = 19, and no
        /// explicit value falls in that range, so none collide.
        /// </summary>
        userCalib6,
        userCalib7,
        userCalib8,
        userCalib9,
        userCalib10,
        userCalib11 = 90,
        /// <summary>
        /// userCalib12 to userCalib16 count up from 91 to 95, ending just below displayP3 = 96.
        /// </summary>
        userCalib12,
        userCalib13,
        userCalib14,
        userCalib15,
        userCalib16,
        displayP3 = 96,
        bt709D65 = 61,
        bt709 = 97,
        srgb = 98,
        adobeRGBD65 = 62,
        srgbD65 = 99,
        lowBlueLight = 25,
        reading = 26,
        night = 27,
        trdLowBlueLight = 28,
        trdReading = 29,
        trdNight = 30,
        tradSrgb = 36,
        warm = 37,
        cool = 38,
        dicom = 39,
        dicom0 = 40,
        dicom2 = 41, 
        neutral = 42,
        vivid = 43,
        cinema = 44,
        gaming = 45,
        customcolor = 46, 
        panelNative = 47,
        hpEnhance = 48,
        text = 49,
        lblcool = 50,
        lblWarm = 51,
        lblneutral = 52,
        lblCustom = 53,
        lblCinema = 54,
        lblGaming = 55,
        lblPhoto = 56,
        lblHpEnhance = 57,
        multimedia = 58,
        technicolor = 59,
        fullNative = 60,
        bt601 = 63,
        p3d65 = 64,
        bt2020 = 65,
        epd = 66,
        srgbD50 = 67,
        adobeRgbD50 = 68,
        trcustom1 = 69,
        trcustom2 = 70,
        trcustom3 = 71,
        trcustom4 = 72,
        trcustom5 = 73,
        standard = 74,
        Movie = 75,
        customRgb = 76,
        lblDicom = 77,
        DesignWeb = 78,
        DesignPrint = 79,
        Photography = 80,
        HDVideo = 81,
        GameRemasterMode = 82,
        ColorMatch = 83,
        Eco=85,
        Fps = 86,
        Rpg = 87,
        Rts = 88
    }

    [System.Serializable()]
    public enum FeatureValueType
    {
        Monitor = 0,
        Profile = 1
    }

    [System.Serializable()]
    public enum FeatureType
    {
        Continuous = 1,
        NonContinuous = 2,
        String = 3,
        ContinuousWithoutSubCode = 4
    }

    /// <summary>
    /// OtherUnknownEvent is -1, which the int base allows; the default value 0 is
    /// DoNothingNoChange.
    /// </summary>
    public enum DisplayAddRemoveEvents
    {
        DoNothingNoChange = 0,
        DisplayModeChanged = 1,
        DisplayRemoved = 2,
        DisplayAdded = 3,
        DpiResolutionChanged = 4,
        OtherUnknownEvent = -1
    }

    /// <summary>
    /// Numbering starts at 1, so default(DisplayStatus) is 0 and matches no member.
    /// </summary>
    [System.Serializable()]
    public enum DisplayStatus
    {
        On = 1,
        Standby = 2,
        Suspend = 3,
        Off = 4,
        Disconnected = 5,
        OnBoard = 6
    }

    public enum DownloadStatus
    {
        DownloadandInstall = 0,
        DownloadFailed = 1,
        None = 2
    }

    /// <summary>
    /// Values run 1 to 18 without gaps across groups of four, four, three, three and four, so
    /// inserting a member mid-list means renumbering every later one.
    /// </summary>
    public enum ErgonomicsToolTips
    {
        Tooltip1_1 = 1,
        Tooltip1_2 = 2,
        Tooltip1_3 = 3,
        Tooltip1_4 = 4,
        Tooltip2_1 = 5,
        Tooltip2_2 = 6,
        Tooltip2_3 = 7,
        Tooltip2_4 = 8,
        Tooltip3_1 = 9,
        Tooltip3_2 = 10,
        Tooltip3_3 = 11,
        Tooltip4_1 = 12,
        Tooltip4_2 = 13,
        Tooltip4_3 = 14,
        Tooltip5_1 = 15,
        Tooltip5_2 = 16,
        Tooltip5_3 = 17,
        Tooltip5_4 = 18
    }

    public enum ErgonomicsTutorialPages
    {
        DisplaySetUp = 1,
        SeeBetter = 2,
        WorkBetter = 3,
        SitBetter = 4,
        MoveBetter = 5,
    }

    public enum ErrorType
    {
        NoMonitor = 0,
        RemoteConnection = 1,
        Exception = 2,
        FeatureLoad = 3,
        UnableToConnect = 4
    }

    /// <summary>
    /// Firmware is the only member, so any other number, including the default 0, is unnamed.
    /// </summary>
    [System.Serializable()]
    public enum FileContent
    {
        Firmware = 1
    }

    /// <summary>
    /// The same names carry different numbers than in CommandType, such as VcpCommands 19 here
    /// against 12 there, so map between the two by name, not by value.
    /// </summary>
    public enum AckType
    {
        Command = 0,
        MonitorInfo = 1,
        SaveUpdateProfile = 2,
        ApplyProfile = 3,
        DeleteProfile = 4,
        DeleteTag = 5,
        SaveOrUpdateTag = 6,
        ApplyTagToMonitor = 7,
        RemoveTagFromMonitor = 8,
        SaveOrUpdateScheduler = 9,
        DeleteScheduler = 10,
        SaveOrUpdateWebUser = 11,
        DeleteUser = 12,
        CreateScheduler = 13,
        DeleteMonitors = 14,
        DeleteOnBoardMonitors = 15,
        Message = 16,
        SaveOrUpdateOnBoardMonitor = 17,
        SaveOrUpdateUserPreference = 18,
        VcpCommands = 19,
        FileTransfer = 20,
        TheftDeterrent = 21
    }

    public enum AckStatus
    {
        Success = 1,
        Failed = 2,
        Executing = 3
    }

    /// <summary>
    /// These numbers differ from AckType for the same names, for example SaveUpdateProfile is 7
    /// here and 2 there.
    /// </summary>
    public enum DataRequestType
    {
        ValidateLogin = 0,
        DashBoardDetails = 1,
        UserPreference = 2,
        MonitorInfo = 3,
        DashBoardStatus = 4,
        FeatureValues = 5,
        UsersAdGroup = 6,
        SaveUpdateProfile = 7,
        ApplyProfile = 8,
        ProfileInfo = 9,
        DeleteProfile = 10,
        MonitorUpdate = 11,
        MonitorPartial = 12,
        TagInfo = 13,
        DeleteTag = 14,
        SaveOrUpdateTag = 15,
        ApplyTagToMonitor = 16,
        RemoveTagFromMonitor = 17,
        SchedulerInfo = 18,
        SaveOrUpdateScheduler = 19,
        CreateScheduler = 20,
        DeleteScheduler = 21,
        SaveOrUpdateWebUser = 22,
        DeleteUser = 23,
        WebUserInfo = 24,
        DeleteMonitors = 25,
        DeleteOnBoardMonitors = 26,
        SaveOrUpdateOnBoardMonitor = 27,
        InactiveMonitorInfo = 28,
        TagInfoByMonitor = 29,
        SaveOrUpdateUserPreference = 30,
        FeatureValueByFeature = 31,
        TransferStatus = 32
    }

    /// <summary>
    /// Each day is a separate bit and AllDays is 127. Monday | Friday gives 34, whose ToString text
    /// is "Monday, Friday"; that text names no single member, so GetDescription returns it
    /// unchanged.
    /// </summary>
    [System.FlagsAttribute()]
    public enum DaysOfWeek
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        AllDays = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday,
    }

    public enum DashChart
    {
        DisplayStatus = 1,
        Manufacturer = 2,
        PowerConsumption = 3,
        BackLightAge = 4,
        PowerOnTime = 5,
        PolicyComplaint = 6,
        YearOfManufacture = 7
    }

    /// <summary>
    /// Error is 99 rather than 2, so a numeric check must compare against 99.
    /// </summary>
    public enum DataRequestResult
    {
        Success = 1,
        Error = 99
    }

    public enum OccursType
    {

        Today = 1,

        Tomorrow = 2,

        Everyday = 3,

        Weekdays = 4,

        Weekends = 5,

        Custom = 6
    }

    public enum PageType
    {

        feedback = 1,

        about = 2,

        display = 3,

        audioPopup = 4,

        DeviceView = 5,

        SettingsPage = 6,

        ProgressScreen = 7,

        ErganomicsPage = 8,

        FeaturePage = 9
    }

    public enum ProfileType
    {

        General = 1
    }

    /// <summary>
    /// Numbering starts at 100, so these values cannot be confused with the low numbers of the
    /// other enums.
    /// </summary>
    public enum MenuTab
    {
        Display = 100,
        Color = 101,
        Input = 102,
        View = 103,
        Camera = 104,
        Audio = 105,
        Advanced = 106,
        DeviceBridge = 107,
        EnhancedLight = 108,
        ColorShift = 109
    }

    public enum MonitorSearchKey
    {
        MonitorGenericSearch = 1,
        ManufactureSearch = 2,
        DisplayStatusSearch = 3,
        BackLightHoursSearch = 4,
        IdWithStartAndEndValue = 5
    }

    public enum ScreenLayout
    {

        FullScreen = 0,

        FullScreenDual = 1,

        VirtualDualDisplay = 2,

        VDDOneFour = 3,

        VDDThreeFour = 4,

        PbP = 5,

        PbPOneThree = 6,

        PbPThreeOne = 7,

        VirtualMultipleDisplay = 8,

        // Virtual Multiple Display -2, View 5,6,7,8 
        BottomRight = 9,     // Sub-screen 5

        BottomLeft = 10,     // Sub-screen 6

        TopRight = 11,       // Sub-screen 7

        TopLeft = 12,         // Sub-screen 8

        /// <summary>
        /// VMD2 follows the four corner sub-screens at 13, keeping 0 to 13 free of gaps.
        /// </summary>
        VMD2 = 13
    }


    /// <summary>
    /// Prod is 0, so an unset ServerType field defaults to Prod.
    /// </summary>
    public enum ServerType
    {
        Prod = 0,
        Dev = 1,      
        Stage = 2,   
    }


    public enum ThemeType
    {
        OsAutomatic = 0,
        Dark = 1,
        Light = 2
    }

    public enum TransferType
    {
        Commands = 1,
        FirmwareUpdate = 2,
    }

    /// <summary>
    /// With implicit numbering, Enable is 0, Disable is 1 and ChangePin is 2, and the default value
    /// is Enable.
    /// </summary>
    public enum TheftDeterrentAction
    {
        Enable,
        Disable,
        ChangePin
    }
}
