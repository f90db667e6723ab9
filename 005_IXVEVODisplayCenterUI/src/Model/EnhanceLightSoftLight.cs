/*
 * Carries one flag, fixed at construction but settable later, saying whether soft light is
 * generated.
 */
namespace IXVEVO.DisplayCenter.UI.Model
{
    internal class EnhanceLightSoftLight
    {
        public bool IsGenerateSoftLight { get; set; }

        public EnhanceLightSoftLight(bool isGenerateSoftLight)
        {
            IsGenerateSoftLight = isGenerateSoftLight;
        }
    }
}
