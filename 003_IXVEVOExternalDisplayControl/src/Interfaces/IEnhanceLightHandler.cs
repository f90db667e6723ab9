/*
 * The overlay light settings event that an overlay window subscribes to.
 */
using IXVEVO.ExternalDisplayControl.Model.EnhanceLight;

namespace IXVEVO.ExternalDisplayControl.Interfaces
{
    public interface IEnhanceLightHandler
    {
        event EnhanceLightHandler.OverlayLightSettingsHandler OverlayLightSettingAction;
    }
}
