/*
 * Holds the single-input layout radio buttons from its markup; the code loads the visual tree and
 * hands the pointer entering and leaving a button to the layout view model's hover commands.
 */
namespace IXVEVO.DisplayCenter.UI.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using IXVEVO.DisplayCenter.Common;
    using IXVEVO.DisplayCenter.UI.ViewModels;

    /// <summary>
    /// Interaction logic for ScreenLayoutSingleInput.xaml
    /// </summary>
    public partial class ScreenLayoutSingleInput : UserControl
    {
        public ScreenLayoutSingleInput()
        {
            this.InitializeComponent();
        }

        private void LayoutMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as ScreenLayoutViewModel)?.MouseEnterCommand?.Execute(((FrameworkElement)sender).Name);
        }

        private void LayoutMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as ScreenLayoutViewModel)?.MouseLeaveCommand?.Execute(((FrameworkElement)sender).Name);
        }
    }
}
