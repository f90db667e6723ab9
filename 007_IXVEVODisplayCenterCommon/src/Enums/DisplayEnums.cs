/*
 * The app's status and setting enums that the SDK bridge maps by member name to the device
 * layer's enums of the same names (IXVEVO.ExternalDisplayControl.Enumerations).
 */
namespace IXVEVO.DisplayCenter.Common.Enums
{
    public enum ErrorCode
    {
        Success = 0,
        UnknownError = 1
    }

    public enum FirmwareFlashStatus
    {
        NONE = 0,
        SUCCESS,
        Success,
        FlashSuccess,
        FAILED
    }

    public enum FirmwareUpdateError
    {
        Success = 0,
        NoManifestFile,
        ManifestParsingFailure,
        ManifestSyntaxMismatch,
        NoUpdateForDevice,
        DeviceFwAlreadyUptoDate,
        FtpConnectionOrDownloadFailed
    }

    /// <summary>
    /// In the order of the Windows display orientations (DMDO_DEFAULT to DMDO_270).
    /// </summary>
    public enum DisplayOrientation
    {
        Landscape = 0,
        Portrait = 1,
        LandscapeFlipped = 2,
        PortraitFlipped = 3
    }

    public enum OnOffStatus
    {
        None = 0,
        ON = 1,
        OFF = 2
    }

    public enum ColorBlindFilterType
    {
        None = 0,
        PROTANOPIA,
        DEUTERANOPIA,
        TRITANOPIA
    }

    public enum ColorBlindFilterPlatformStatus
    {
        None = 0,
        OK,
        Deactivated,
        DRIVER_NOT_READY,
        RESTART_REQUIRED,
        SERVICE_MISSING,
        Unknown
    }

    public enum SchedulerOccurrence
    {
        Once = 0,
        Today,
        Tomorrow,
        Everyday,
        Weekdays,
        Weekends,
        CustomDays
    }

    public enum SchedulerAction
    {
        PowerOff = 0,
        Sleep
    }

    public enum ChangeEventType
    {
        DisplayChange
    }
}
