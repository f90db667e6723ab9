/*
 * Brightness user control that creates one CustomBrightnessViewModel per instance, binds to it
 * after InitializeComponent and exposes it through ViewModel.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for CustomBrightnessView.xaml
    /// </summary>
    public partial class CustomBrightnessView : UserControl
    {
        public CustomBrightnessView()
        {
            InitializeComponent();
            this.DataContext = ViewModel;
        }

        public CustomBrightnessViewModel ViewModel { get; } = new CustomBrightnessViewModel();

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.CustomBrightnessLoadedCommand?.Execute(null);
        }
    }
}
