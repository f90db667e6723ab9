using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.ExternalDisplayControl.Enumerations;
using VCPErrorCode = IXVEVO.DisplayCenter.Common.Enums.VCPErrorCode;

namespace IXVEVO.DisplayCenter.SDKBridge.Interfaces
{
    /// <summary>
    /// Audio handler interface.
    /// </summary>
    public interface IAudioHandler
    {
        /// <summary>
        /// Check whether the epplied audio preset type is neutral, music, movie, or voice.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub VCP function.</param>
        bool GetAudioPresetStatus(string serialNumber, out SubVcpFunction subVcpFunction);

        /// <summary>
        /// Sets the audio preset type.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub VCP function.</param>
        bool SetAudioPresetStatus(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Gets the vendor value to be able to reset the speaker and microphone settings.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        bool ExecuteAudioReset(string serialNumber);

        /// <summary>
        /// Gets the maximum speaker volume value.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="maximumVolumeValue">The maximum volume value.</param>
        bool GetMaximumSpeakerVolumeValue(string serialNumber, out int maximumVolumeValue);

        /// <summary>
        /// Gets the speaker volume of the display.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="speakerVolume">The speaker volume.</param>
        bool GetDisplaySpeakerVolume(string serialNumber, out int speakerVolume);

        /// <summary>
        /// Sets the volume of the speaker of the display.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="value">The value.</param>
        bool SetDisplaySpeakerVolume(string serialNumber, int value);

        /// <summary>
        /// Gets the system volume of the display.
        /// </summary>
        /// <param name="speakerVolume">The speaker volume.</param>
        bool GetSystemVolume(out int speakerVolume);

        /// <summary>
        /// Sets the volume of the Speaker of PC
        /// </summary>
        /// <param name="volumeValue">The volume value.</param>
        void SetSystemVolume(int volumeValue);

        /// <summary>
        /// Gets the mute status of speaker.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="speakerMuteStatus">if set to <c>true</c> [b value].</param>
        bool GetSpeakerMuteStatus(string serialNumber, out bool speakerMuteStatus);

        /// <summary>
        /// Enable or disable the speaker.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="vcpSubFunction">The sub function value</param>
        /// <returns>
        /// True / false
        /// </returns>
        bool SetSpeakerMute(string serialNumber, VCPSubFunction vcpSubFunction);

        /// <summary>
        /// Sets the microphone noise cancellation.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub VCP function.</param>
        bool SetMicrophoneNoiseCancellation(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Gets the selected option of the microphone noise cancellation.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub VCP function.</param>
        bool GetMicrophoneNoiseCancellation(string serialNumber, out SubVcpFunction subVcpFunction);

        /// <summary>
        /// Gets the current status of AI NC.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="subVcpFunction">SubVCPFunction</param>
        /// <returns>True when the value get successfully, false in case of failure.</returns>
        bool GetAINoiseCancellation(string serialNumber, out SubVcpFunction subVcpFunction);

        /// <summary>
        /// Sets the AI noise cancellation.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="subVcpFunction">Sub VCP function.</param>
        /// <returns>True when the status is toggled successfully, false in case of failure</returns>
        bool SetAINoiseCancellation(string serialNumber, SubVcpFunction subVcpFunction);

        /// <summary>
        /// Set DTS Modes
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <param name="subVcpFunction">The SubVcpFunction </param>
        /// <returns>Returned VCPErrorCodeStatus</returns>
        VCPErrorCode SetDTSVirtual(string serialNumber, SubVcpFunction subVcpFunction);
    }
}
