/*
 * Calibration panel user control that creates one ColorCalibrationViewModel per instance and binds
 * to it.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ColorCalibrationView.xaml
    /// </summary>
    public partial class ColorCalibrationView : UserControl
    {
        public ColorCalibrationView()
        {
            InitializeComponent();
            // ViewModel is get-only and built once, so the DataContext and callers reading
            // ViewModel share one instance.
            this.DataContext = this.ViewModel;
        }

        public ColorCalibrationViewModel ViewModel { get; } = new ColorCalibrationViewModel();
    }
}
