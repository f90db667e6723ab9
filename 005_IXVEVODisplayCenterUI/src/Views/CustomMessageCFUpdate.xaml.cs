/*
 * Code-behind for an update prompt; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class CustomMessageCFUpdate : UserControl
    {
        public CustomMessageCFUpdate()
        {
            InitializeComponent();
        }
    }
}
