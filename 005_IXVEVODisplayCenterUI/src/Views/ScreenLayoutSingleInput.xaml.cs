/*
 * Holds the single-input layout radio buttons from its markup; the code only loads the visual tree
 * and has no handlers.
 */
namespace IXVEVO.DisplayCenter.UI.Views
{
    using System.Windows.Controls;
    using IXVEVO.DisplayCenter.Common;

    /// <summary>
    /// Interaction logic for ScreenLayoutSingleInput.xaml
    /// </summary>
    public partial class ScreenLayoutSingleInput : UserControl
    {
        public ScreenLayoutSingleInput()
        {
            this.InitializeComponent();
        }


    }
}
