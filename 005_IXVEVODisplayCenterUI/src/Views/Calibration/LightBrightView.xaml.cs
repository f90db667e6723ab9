/*
 * A user control with an image and four brightness radio buttons; it creates its own
 * LightBrightViewModel, exposes it as ViewModel and uses it as the DataContext.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for LightBrightView.xaml
    /// </summary>
    public partial class LightBrightView : UserControl
    {
        public LightBrightViewModel ViewModel { get; } = new LightBrightViewModel();
        public LightBrightView()
        {
            InitializeComponent();
            this.DataContext = ViewModel;
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.LightBrightLoadedCommand?.Execute(null);
        }
    }
}
