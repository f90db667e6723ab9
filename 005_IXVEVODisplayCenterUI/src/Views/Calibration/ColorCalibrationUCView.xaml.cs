/*
 * Calibration user control whose view model is created by its property initializer and used as its
 * data context.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ColorCalibrationUCView.xaml
    /// </summary>
    public partial class ColorCalibrationUCView : UserControl
    {
        public ColorCalibrationUCView()
        {
            // DataContext can be set before InitializeComponent because the initializer has
            // already built the view model.
            this.DataContext = ViewModel;
            InitializeComponent();
        }

        public ColorCalibrationUCViewModel ViewModel { get; } = new ColorCalibrationUCViewModel();
    }
}
