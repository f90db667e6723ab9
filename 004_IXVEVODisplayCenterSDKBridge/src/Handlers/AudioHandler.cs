/*
 * Forwards each audio request to the IDisplayService given at construction and converts
 * identifiers between the app's SubVcpFunction and the library's VCPSubFunction through
 * VCPFunctionMapper.MapEnumByName. Getters call the service first and map its out value
 * afterwards, while setters map the argument first and then call the service. Boolean results are
 * the service's own success flags, returned unchanged. Volume, mute and reset calls pass their
 * values through without mapping.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
using VcpErrorCode = IXVEVO.ExternalDisplayControl.Enumerations.VCPErrorCode;
using VCPSubFunction = IXVEVO.ExternalDisplayControl.Enumerations.VCPSubFunction;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
	internal class AudioHandler : IAudioHandler
	{
		/// <summary>
		/// Single dependency: every method delegates to it, and the handler keeps no other state.
		/// </summary>
		private readonly IDisplayService displayService;

		public AudioHandler(IDisplayService service)
		{
			displayService = service;
		}

		public bool ExecuteAudioReset(string serialNumber)
		{
			return displayService.ExecuteAudioReset(serialNumber);
		}

		public bool GetAINoiseCancellation(string serialNumber, out SubVcpFunction subVcpFunction)
		{
			bool isSuccess = displayService.GetAINoiseCancellation(serialNumber,
				out VCPSubFunction vCpSubFunction);
			// Mapped whether or not the call succeeded, so on failure the out value is only the
			// mapped form of whatever the service wrote. Check the result before using it.
			subVcpFunction = VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vCpSubFunction);
			return isSuccess;
		}

		public bool GetAudioPresetStatus(string serialNumber, out SubVcpFunction subVcpFunction)
		{
			bool isSuccess = displayService.GetAudioPresetStatus(serialNumber,
				out VCPSubFunction vCpSubFunction);
			subVcpFunction = VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vCpSubFunction);
			return isSuccess;
		}

		public bool GetDisplaySpeakerVolume(string serialNumber, out int speakerVolume)
		{
			return displayService.GetDisplaySpeakerVolume(serialNumber, out speakerVolume);
		}

		public bool GetMaximumSpeakerVolumeValue(string serialNumber, out int maximumVolumeValue)
		{
			return displayService.GetMaximumSpeakerVolumeValue(serialNumber, out maximumVolumeValue);
		}

		public bool GetMicrophoneNoiseCancellation(string serialNumber, out SubVcpFunction subVcpFunction)
		{
			bool isSuccess = displayService.GetMicrophoneNoiseCancellation(serialNumber,
				out VCPSubFunction vCpSubFunction);
			subVcpFunction = VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(vCpSubFunction);
			return isSuccess;
		}

		public bool GetSpeakerMuteStatus(string serialNumber, out bool speakerMuteStatus)
		{
			return displayService.GetSpeakerMuteStatus(serialNumber, out speakerMuteStatus);
		}

		/// <summary>
		/// Takes no serial number, unlike the monitor calls, so it addresses no particular display.
		/// </summary>
		public bool GetSystemVolume(out int speakerVolume)
		{
			return displayService.GetSystemVolume(out speakerVolume);
		}

		public bool SetAINoiseCancellation(string serialNumber, SubVcpFunction subVcpFunction)
		{
			VCPSubFunction vCpSubFunction = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
			return displayService.SetAINoiseCancellation(serialNumber, vCpSubFunction);
		}

		public bool SetAudioPresetStatus(string serialNumber, SubVcpFunction subVcpFunction)
		{
			VCPSubFunction vCpSubFunction = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
			return displayService.SetAudioPresetStatus(serialNumber, vCpSubFunction);
		}

		public bool SetDisplaySpeakerVolume(string serialNumber, int value)
		{
			return displayService.SetDisplaySpeakerVolume(serialNumber, value);
		}

		public bool SetMicrophoneNoiseCancellation(string serialNumber, SubVcpFunction subVcpFunction)
		{
			VCPSubFunction vCpSubFunction = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
			return displayService.SetMicrophoneNoiseCancellation(serialNumber, vCpSubFunction);
		}

		/// <summary>
		/// Takes the library's VCPSubFunction directly, so no mapping applies and callers must pass
		/// library values.
		/// </summary>
		public bool SetSpeakerMute(string serialNumber, VCPSubFunction vcpSubFunction)
		{
			return displayService.SetSpeakerMute(serialNumber, vcpSubFunction);
		}

		/// <summary>
		/// Returns nothing, so no success flag reaches the caller.
		/// </summary>
		public void SetSystemVolume(int volumeValue)
		{
			displayService.SetSystemVolume(volumeValue);
		}

		/// <summary>
		/// As an explicit interface implementation, this is callable only through an IAudioHandler
		/// reference. The library's error code is mapped back by name into VCPErrorCode, so codes
		/// with the same name on both sides carry over directly.
		/// </summary>
		VCPErrorCode IAudioHandler.SetDTSVirtual(string serialNumber, SubVcpFunction subVcpFunction)
		{
			VCPSubFunction vCpSubFunction = VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>(subVcpFunction);
			VcpErrorCode vcpErrorCode = displayService.SetDTSVirtual(serialNumber, vCpSubFunction);
			return VCPFunctionMapper.MapEnumByName<VcpErrorCode, VCPErrorCode>(vcpErrorCode);
		}
	}
}
