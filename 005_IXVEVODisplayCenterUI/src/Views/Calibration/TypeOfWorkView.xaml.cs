/*
 * Hosts the type-of-work choice: one TypeOfWorkViewModel is created, exposed as ViewModel and set
 * as the DataContext.
 */
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration;

public partial class TypeOfWorkView : UserControl
{
    public TypeOfWorkViewModel ViewModel { get; } = new TypeOfWorkViewModel();
    public TypeOfWorkView()
    {
        InitializeComponent();
        DataContext = ViewModel;
    }

    private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
        ViewModel.TypeOfWorkLoadedCommand?.Execute(null);
    }
}
