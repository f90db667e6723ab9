/*
 * Hosts the transfer-curve panel: it creates its own view model once and binds it as the data
 * context, so XAML bindings resolve against that instance.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for EOTFView.xaml
    /// </summary>
    public partial class EOTFView : UserControl
    {
        public EOTFViewModel ViewModel { get; } = new EOTFViewModel();
        public EOTFView()
        {
            InitializeComponent();
            DataContext = ViewModel;
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.EOTFLoadedCommand?.Execute(null);
        }
    }
}
