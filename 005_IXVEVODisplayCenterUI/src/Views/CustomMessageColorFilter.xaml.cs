/*
 * Code-behind that only loads the XAML layout with its message and buttons.
 */
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class CustomMessageColorFilter : UserControl
    {
        public CustomMessageColorFilter()
        {
            this.InitializeComponent();
        }
    }
}
