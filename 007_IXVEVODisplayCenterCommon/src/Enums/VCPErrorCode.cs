/*
 * Gives the outcome of a monitor control request; Success is 0, so an unset result reads as
 * Success.
 */
namespace IXVEVO.DisplayCenter.Common.Enums
{
    public enum VCPErrorCode
    {
        Success = 0,
        Failure = 1,
        FeatureNotExist = 2,
        ReadingError = 3,
        WritingError = 4,
        OSDOpenError = 5,
        DisplayNotFound = 6,
        SubFunctionNotExist = 7,
        Timeout = 8,
        ApplyChangeError = 9,
        InvalidParameter = 10
    }
}
