/*
 * The contract of TheftHandler, as the handlers' callers use it.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// Every method reports its result only as a bool, with no error code.
    /// </summary>
    public interface ITheftHandler
    {
        bool GetTheftDeterrence(string serialNumber, out VCPSubFunction vcpSubFunction);
        bool SetTheftDeterrence(string serialNumber, VCPSubFunction vcpSubFunction);
        bool GetTheftMode(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// The low and high pin are both set together in a single call.
        /// </summary>
        bool SetTheftLowPinAndHighPin(string serialNumber, int lowPin, int highPin);
        /// <summary>
        /// The timeout is read and written as a plain int.
        /// </summary>
        bool GetTheftTimeOut(string serialNumber, out int value);
        bool SetTheftTimeOut(string serialNumber, int value);
    }
}
