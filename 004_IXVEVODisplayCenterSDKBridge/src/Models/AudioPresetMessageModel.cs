/*
 * Carries a single flag telling whether a speaker is available.
 */
namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class AudioPresetMessageModel
    {
        public bool IsSpeakerAvailable { get; set; }
    }
}
