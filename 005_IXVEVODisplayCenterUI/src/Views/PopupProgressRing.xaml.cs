/*
 * A loading spinner whose scale and rotation transforms are declared in XAML; the code only builds
 * that tree.
 */
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for PopupProgressRing.xaml
    /// </summary>
    public partial class PopupProgressRing : System.Windows.Controls.UserControl
    {
        public PopupProgressRing()
        {
            InitializeComponent();
        }
    }
}
