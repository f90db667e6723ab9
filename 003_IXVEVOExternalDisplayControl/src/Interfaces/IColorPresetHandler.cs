/*
 * Colour preset and RGB gain settings of a monitor chosen by serial number: IColorPresetHandler
 * reports success as a bool, IColorPresetHandlerV2 reports a VCPErrorCode.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// The first form of the colour preset API; every call reports success only as a bool.
    /// </summary>
    public interface IColorPresetHandler
    {
        bool GetSupportedColorPresetValues(string serialNumber, out List<VCPSubFunction> vcpSubFunctions);
        /// <summary>
        /// The current preset travels through a ref parameter, so the caller must pass an
        /// initialised value in.
        /// </summary>
        bool GetColorPresetValue(string serialNumber, ref VCPSubFunction vcpSubFunction);
        bool SetColorPresetValue(string serialNumber, VCPSubFunction vcpSubFunction);
        bool GetRGBGainControlStatus(string serialNumber, ref VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Gives back the gain's value together with its maximum for the chosen colour channel.
        /// </summary>
        bool GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue);
        bool SetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int value);
    }

    /// <summary>
    /// Adds VCPErrorCode results on top of the bool API; an implementing class must provide both,
    /// with one of each same-named pair implemented explicitly, because C# cannot overload on
    /// return type alone.
    /// </summary>
    public interface IColorPresetHandlerV2 : IColorPresetHandler
    {
        VCPErrorCode GetColorPresetValue(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// The new modifier hides the bool SetColorPresetValue of the base interface, which has the
        /// same parameters.
        /// </summary>
        new VCPErrorCode SetColorPresetValue(string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode GetRGBGainControlStatus(string serialNumber, out VCPSubFunction vcpSubFunction);
        /// <summary>
        /// Unlike the base interface, this overload reads the gain without its maximum.
        /// </summary>
        VCPErrorCode GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value);
        new VCPErrorCode GetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue);
        new VCPErrorCode SetRGBGainValue(string serialNumber, VCPMasterFunction vcpMasterFunction, int value);
    }
}
