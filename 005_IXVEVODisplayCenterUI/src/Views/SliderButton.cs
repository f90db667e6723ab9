using System.Windows.Controls.Primitives;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// The cards' on/off switch.
    /// </summary>
    public class SliderButton : ToggleButton
    {
    }
}
