/*
 * Carries the overlay light settings to the overlay windows that subscribe to them.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using System.Windows.Media;

namespace IXVEVO.ExternalDisplayControl.Model.EnhanceLight
{
    public class EnhanceLightHandler : IEnhanceLightHandler
    {
        public delegate void OverlayLightSettingsHandler(LightType lightType, Color color, int size);

        public event OverlayLightSettingsHandler OverlayLightSettingAction;
    }
}
