using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Constants;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// Auto pivot per monitor: the choice is kept in the registry under the monitor's serial
    /// number ("True"/"False", as the pivot card writes it) and handed to the monitor, which turns
    /// its picture itself.
    /// </summary>
    public class AutoPivotHandler : IAutoPivotHandler
    {
        private readonly IDisplayHandler displayHandler;
        private readonly MonitorDetail monitorDetail;
        private readonly ILogger logger;

        public AutoPivotHandler(IDisplayHandler displayHandler, MonitorDetail monitorDetail, ILogger logger)
        {
            this.displayHandler = displayHandler;
            this.monitorDetail = monitorDetail;
            this.logger = logger;
        }

        /// <summary>
        /// Hands the chosen monitor's saved choice to it again, as when the app starts.
        /// </summary>
        public void InitializeAutoPivotHandler()
        {
            if (!string.IsNullOrEmpty(monitorDetail?.SerialNum))
                ApplyToMonitor(monitorDetail.SerialNum, GetAutoPivotStatusOfMonitor(monitorDetail.SerialNum));
        }

        public bool GetAutoPivotStatusOfMonitor(string serialNumber)
        {
            return RegistryHandler.Read(serialNumber, CommonConstants.RegistryAutoPivotStateKey, CommonConstants.AppRegPath)
                == CommonConstants.RegistryAutoPivotStateTrueValue;
        }

        public void SetAutoPivotStatusOfMonitor(string serialNumber, bool isEnabled)
        {
            RegistryHandler.Write(serialNumber, CommonConstants.RegistryAutoPivotStateKey,
                isEnabled ? CommonConstants.RegistryAutoPivotStateTrueValue : CommonConstants.RegistryAutoPivotStateFalseValue, CommonConstants.AppRegPath);
            ApplyToMonitor(serialNumber, isEnabled);
        }

        private void ApplyToMonitor(string serialNumber, bool isEnabled)
        {
            try
            {
                if (!displayHandler.SetVCPFeatureValue(serialNumber, VcpFunction.AutoPivotCapability, isEnabled ? SubVcpFunction.On : SubVcpFunction.Off))
                    logger?.WriteLog(EventLevel.Warning, $"AutoPivotHandler : the monitor {serialNumber} did not take auto pivot {isEnabled}");
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }
    }
}
