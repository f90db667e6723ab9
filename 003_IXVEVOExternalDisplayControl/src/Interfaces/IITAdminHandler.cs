/*
 * The contract of ITAdminHandler, as the handlers' callers use it.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Model;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// Most features come as a get/set pair that passes a VCPSubFunction and returns a
    /// VCPErrorCode; the speaker, Ethernet port, microphone and webcam also have a bool query of
    /// their own.
    /// </summary>
    public interface IITAdminHandler
    {
        /// <summary>
        /// A bool, not a VCPErrorCode, like the other support queries of this interface.
        /// </summary>
        bool IsITAdminSpeakerPresent(string serialNumber);
        VCPErrorCode GetITAdminSpeakerStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminSpeakerStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode GetITAdminPresenceDetectionStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminPresenceDetectionStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// A bool query for the Ethernet port, alongside the get/set pair that follows.
        /// </summary>
        bool GetEthernetPortSupportStatus(string serialNumber);
        VCPErrorCode GetITAdminEthernetPortStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminEthernetPortStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode GetITAdminUSBHubMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminUSBHubMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// The Device Bridge file transfer setting, as a get/set pair with a VCPSubFunction like
        /// the others.
        /// </summary>
        VCPErrorCode GetITAdminDeviceBridgeFileTransferStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminDeviceBridgeFileTransferStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode GetITAdminDDCCIMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminDDCCIMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// A bool query for the microphone, alongside the get/set pair that follows.
        /// </summary>
        bool GetMicrophoneSupportStatus(string serialNumber);
        VCPErrorCode GetITAdminMicrophoneStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminMicrophoneStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode GetITAdminAudioMenuStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminAudioMenuStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// A bool query for the webcam, alongside the get/set pair that follows.
        /// </summary>
        bool GetWebcamSupportStatus(string serialNumber);
        VCPErrorCode GetITAdminWebCamStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        VCPErrorCode SetITAdminWebCamStatus(string serialNumber, VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Returns nothing, so any result ends up in the given MonitorInfo or in the handler's own
        /// state.
        /// </summary>
        void FillMonitorVcpDetails(MonitorInfo monitorInfo);
    }
}
