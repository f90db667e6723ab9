/*
 * Converts enum values between the app's setting identifiers and the display-control library's by
 * matching member names. MapEnumByName tries an exact, case-sensitive parse into the target enum,
 * then a case-insensitive one, and only if both fail passes the value to mapOtherVCPEnum. The two
 * static dictionaries pair the app's VcpFunction and SubVcpFunction members with the library's
 * master and sub function members, including pairs whose names differ.
 */
using System.Collections.Generic;
using IXVEVO.DisplayCenter.Common.Enums;
using VCPMasterFunction = IXVEVO.ExternalDisplayControl.Enumerations.VCPMasterFunction;
using VCPSubFunction = IXVEVO.ExternalDisplayControl.Enumerations.VCPSubFunction;

namespace IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers
{
	public static partial class VCPFunctionMapper
	{
		/// <summary>
		/// Both type parameters are constrained to struct and System.Enum, so only enum values can
		/// be passed. For example, a source named Brightness parses straight into a target member
		/// named Brightness.
		/// </summary>
		public static TTarget MapEnumByName<TSource, TTarget>(TSource source)
			where TSource : struct, System.Enum
			where TTarget : struct, System.Enum
		{
			// ToString gives the member name, or the number for an undefined value. Enum.TryParse
			// accepts a numeric string too, so an unnamed value comes back as the same number in
			// TTarget even if TTarget has no member for it.
			if (System.Enum.TryParse(source.ToString(), false, out TTarget targetEnum))
			{
				return targetEnum;
			}

			// Ignoring case here lets a name that differs from a target member only in letter
			// casing still map.
			if (System.Enum.TryParse(source.ToString(), true, out targetEnum))
			{
				return targetEnum;
			}

			// Reached only when neither parse finds a TTarget member with the source's name.
			return mapOtherVCPEnum<TSource, TTarget>(source);
		}

		/// <summary>
		/// Keyed by the app's enum, so lookups run from app to library. Pairs such as GreenStretch
		/// to GreenStretchControl and ResetVideoFactory to ResetVideoSetting cover names a parse
		/// would not match.
		/// </summary>
		private static Dictionary<VcpFunction, VCPMasterFunction> MasterFunctionMapList = new Dictionary<VcpFunction, VCPMasterFunction>
			{
				{VcpFunction.ActiveOffTime, VCPMasterFunction.ActiveOffTime},
				{VcpFunction.ColorTemperatureSelect, VCPMasterFunction.ColorTemperatureSelect},
				{VcpFunction.GreenStretch, VCPMasterFunction.GreenStretchControl},
				{VcpFunction.ImageSolution, VCPMasterFunction.ImageSolution},
				{VcpFunction.Memory, VCPMasterFunction.Memory},
				{VcpFunction.PhysicalColorControl, VCPMasterFunction.PhysicalColorControl},
				{VcpFunction.PowerIndication, VCPMasterFunction.PowerIndication},
				{VcpFunction.ResetVideoFactory, VCPMasterFunction.ResetVideoSetting}
			};

		/// <summary>
		/// Some entries rename, as with ColorTemperature6500k to Talor6500k or DisplayPortVersion
		/// to DPVersion, while others share a name on both sides. Keys must stay unique, because a
		/// duplicate key in this initializer throws when the class is first initialized.
		/// </summary>
		private static Dictionary<SubVcpFunction, VCPSubFunction> SubFunctionMapList = new Dictionary<SubVcpFunction, VCPSubFunction>
			{
				{SubVcpFunction.ColorTemperature5000k, VCPSubFunction.Talor5000k},
				{SubVcpFunction.ColorTemperature6500k, VCPSubFunction.Talor6500k},
				{SubVcpFunction.ColorTemperature7500k, VCPSubFunction.Talor7500k},
				{SubVcpFunction.ColorTemperature9300k, VCPSubFunction.Talor9300k},
				{SubVcpFunction.ColorTemperature8200k, VCPSubFunction.Talor8200k},
				{SubVcpFunction.ColorTemperature6555k, VCPSubFunction.Talor6555k},
				{SubVcpFunction.ImageSolution, VCPSubFunction.ImageSolution1080P},
				{SubVcpFunction.ImageSolution2, VCPSubFunction.ImageSolution2160P},
				{SubVcpFunction.Brightness, VCPSubFunction.Brightness},
				{SubVcpFunction.Contrast, VCPSubFunction.Contrast},
				{SubVcpFunction.Sharpness, VCPSubFunction.Sharpness},
				{SubVcpFunction.ResponseTime, VCPSubFunction.ResponseTime},
				{SubVcpFunction.DynamicContrast, VCPSubFunction.DynamicContrast},
				{SubVcpFunction.ActiveOffTimeValue, VCPSubFunction.ActiveOffTimeValue},
				{SubVcpFunction.PowerConsumptionValue, VCPSubFunction.PowerConsumptionValue},
				{SubVcpFunction.UsingTimeHR, VCPSubFunction.UsingTimeHR},
				{SubVcpFunction.UsingTimeMin, VCPSubFunction.UsingTimeMin},
				{SubVcpFunction.UsingTimeSEC, VCPSubFunction.UsingTimeSEC},
				{SubVcpFunction.VideoCPHR, VCPSubFunction.VideoCPHR},
				{SubVcpFunction.VideoCPMin, VCPSubFunction.VideoCPMin},
				{SubVcpFunction.VideoCPSEC, VCPSubFunction.VideoCPSEC},
				{SubVcpFunction.VendorFirmware, VCPSubFunction.VendorFirmware},
				{SubVcpFunction.VendorHardware, VCPSubFunction.VendorHardware},
				{SubVcpFunction.DisplayPortVersion, VCPSubFunction.DPVersion},
				{SubVcpFunction.HDMIVersion, VCPSubFunction.HDMIVersion},
				{SubVcpFunction.USBCVersion, VCPSubFunction.USBCVersion},
				{SubVcpFunction.DriverVersion, VCPSubFunction.DriverVersion},
				{SubVcpFunction.ManagementType, VCPSubFunction.ManagementType},
				{SubVcpFunction.AnalogVideoRefreshRate, VCPSubFunction.AnalogVideoRefreshRate},
				{SubVcpFunction.OverdriveDCCError, VCPSubFunction.OverdriveDCCError},
				{SubVcpFunction.OverdriveDCC, VCPSubFunction.OverdriveDCC},
				{SubVcpFunction.CallInformation3081, VCPSubFunction.CallInformation3081},
				{SubVcpFunction.CallInformation30C0, VCPSubFunction.CallInformation30C0},
				{SubVcpFunction.CallInformation30E0, VCPSubFunction.CallInformation30E0},
				{SubVcpFunction.CallInformation30E1, VCPSubFunction.CallInformation30E1},
				{SubVcpFunction.VPaperVHigh, VCPSubFunction.VPaperVHigh},
				{SubVcpFunction.VPaperVLow, VCPSubFunction.VPaperVLow},
				{SubVcpFunction.AudioOutHP, VCPSubFunction.AudioOutHP},
				{SubVcpFunction.AudioOutSpk, VCPSubFunction.AudioOutSpk},
				{SubVcpFunction.ActiveSpotlight, VCPSubFunction.ActiveSpotlight},
				{SubVcpFunction.WarmBoostValue, VCPSubFunction.WarmBoostValue},
				{SubVcpFunction.WarmBoost, VCPSubFunction.WarmBoost},
				{SubVcpFunction.GreenStretch, VCPSubFunction.GreenStretch}
			};
	}
}
