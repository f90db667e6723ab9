/*
 * The colour-blind filter: its on/off state, type, strength and the platform's readiness.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    public interface IColorFilterHandler
    {
        bool GetColorFilterStatus();
        ColorFilterPlatformStatus GetColorFilterPlatformStatus();
        int GetColorFilterStrength();
        ColorFilterType GetColorFilterType();
        void SetColorFilterEnableStatus(bool colorFilterEnableStatus);
        bool SetColorFilterStrength(int filterStrength);
        void SetColorFilterType(ColorFilterType colorFilterType);
    }
}
