/*
 * Results of a download or firmware flash, and of the check for a firmware update. The SDK bridge
 * maps them by member name to the app's enums of the same names.
 */
namespace IXVEVO.ExternalDisplayControl.Model.FirmwareUpdate
{
    public enum FirmwareFlashStatus
    {
        NONE = 0,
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
}
