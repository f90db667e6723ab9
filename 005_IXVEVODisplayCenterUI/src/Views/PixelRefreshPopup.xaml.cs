/*
 * A popup window with no logic of its own: the constructor builds the XAML tree and makes the
 * passed pixel refresh view model its data context, so all content comes from bindings.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Pixel Refresh pop up
    /// </summary>
    public partial class PixelRefreshPopup : Window
    {
        public PixelRefreshPopup(PixelRefreshViewModel pixelRefreshViewModel)
        {
            InitializeComponent();           
            this.DataContext = pixelRefreshViewModel;
        }
    }
}
