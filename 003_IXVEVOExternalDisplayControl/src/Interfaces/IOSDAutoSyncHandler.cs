using IXVEVO.ExternalDisplayControl.Enumerations;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    /// <summary>
    /// Follows settings that the user changes on the monitor's own menu (OSD).
    /// </summary>
    public interface IOSDAutoSyncHandler
    {
        delegate void OSDValueChangedHandler(List<VCPMasterFunction> functions);

        event OSDValueChangedHandler OSDValueChanged;

        void StartOSDAutoSync(string serialNumber, List<VCPMasterFunction> vCPMasterFunctions);

        void StopOSDAutoSync();
    }
}
