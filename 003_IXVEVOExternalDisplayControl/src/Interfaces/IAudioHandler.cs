/*
 * The monitor's audio processor on USB HID (Realtek): audio preset, microphone noise cancellation
 * and whether the DSP is ready. RealtekHIDHandler carries it out.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    public interface IAudioHandler
    {
        bool SetAudioPreset(AudioPreset audioPreset);
        bool GetAudioPreset(out AudioPreset audioPreset);
        bool SetNoiseCancellation(bool enable);
        bool GetNoiseCancellation(out bool isEnabled);
        bool GetDSPReady(out bool isEnabled);
    }
}
