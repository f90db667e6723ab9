/*
 * The monitor helper's contract: the cached monitor list and the VCP reads and writes by serial
 * number or handle that MonitorHelper carries out.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Model;
using System;
using System.Collections.Generic;
using static IXVEVO.ExternalDisplayControl.Utilities.MonitorHelper;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// Most reads and writes come in two forms, a bool result or a VCPErrorCode (the WithErrorCode
    /// names), and pick the monitor either by serial number or by an IntPtr handle.
    /// </summary>
    public interface IMonitorHelper
    {
        UriBuilder BaseFtpUrl { get; set; }
        /// <summary>
        /// A plain settable int, so any value can be stored in it.
        /// </summary>
        int BrightnessMaxValue { get; set; }
        /// <summary>
        /// DisplayControls replaces this whole list in Initialize, DeInitialize and GetAllDisplays
        /// instead of changing it in place.
        /// </summary>
        List<MonitorInfo> MonitorListDetails { get; set; }
        /// <summary>
        /// Non-continuous features give back a VCPSubFunction, while continuous ones give back an
        /// int value.
        /// </summary>
        VCPErrorCode GetNonContinuousVCPFeatureWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction);
        VCPErrorCode GetContinuousVCPFeatureWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value);
        VCPErrorCode GetContinuousVCPFeatureValueWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue);
        VCPErrorCode GetNonContinuousVCPFeatureListWithErrorCode(string serialNumber, VCPMasterFunction vCPMasterFunction, out List<VCPSubFunction> vcpSubFunction);
        bool GetNonContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out VCPSubFunction vcpSubFunction);
        bool GetSupportedVCPSubFunction(string serialNumber, VCPMasterFunction vcpMasterFunction, out List<VCPSubFunction> vcpSubFunction);
        bool GetContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value);
        bool GetContinuousVCPFeatureValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int value, out int maxValue);
        /// <summary>
        /// The setters that take a serial number put the feature code before it, the reverse of the
        /// getters above.
        /// </summary>
        bool SetNonContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, string serialNumber, VCPSubFunction vcpSubFunction);
        VCPErrorCode SetContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, string serialNumber, int value);
        bool SetContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, string serialNumber, int value);
        /// <summary>
        /// The handle forms skip the lookup by serial number and work on the handle the caller
        /// passes.
        /// </summary>
        bool GetVCPFeatureValue(VCPMasterFunction vcpMasterFunction, IntPtr handle, out int currentValue);
        bool GetVCPFeatureValue(VCPMasterFunction vcpMasterFunction, IntPtr handle, out int currentValue, out int maxValue);
        VCPErrorCode GetVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, IntPtr handle, out int currentValue);
        bool GetVCPFeatureMaximumValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int maximumValue);
        bool GetVCPFeatureTwoByteMaximumValue(string serialNumber, VCPMasterFunction vcpMasterFunction, out int maximumValue);
        VCPErrorCode GetVCPFeatureTwoByteMaximumValueWithErrorCode(string serialNumber, VCPMasterFunction vcpMasterFunction, out int maximumValue);
        /// <summary>
        /// Among the handle setters, the handle comes last, after the feature and the value.
        /// </summary>
        bool SetNonContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction, IntPtr handle);
        VCPErrorCode SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction vcpMasterFunction, VCPSubFunction vcpSubFunction, IntPtr handle);
        bool SetContinuousVCPFeatureValue(VCPMasterFunction vcpMasterFunction, int value, IntPtr handle);
        /// <summary>
        /// A try-style lookup: DisplayControls reads monitorInfo only when this returns true.
        /// </summary>
        bool GetMonitorInfo(string serialNumber, out MonitorInfo monitorInfo);
        int GetReadBitOfSubCode(byte subCodeByte);
        int GetReadBitOfSubCode(byte subCodeByte, int value);
        string GetDisplayName(string serialNumber);
        /// <summary>
        /// DisplayControls.Initialize calls this right after it empties the monitor list.
        /// </summary>
        void SetBaseFtpUrlPath();
        bool ValidateFilePath(String filePath);
        /// <summary>
        /// MasterFunctionValueChange is the callback type nested in MonitorHelper, which is why the
        /// file has its using static.
        /// </summary>
        void RegisterValueChangeNotification(string serialNumber, MasterFunctionValueChange callBack);
    }
}
