/*
 * A card with no logic of its own. The constructor stores the injected pixel refresh view model
 * and makes it the data context, so everything the card shows comes from XAML bindings to that
 * model.
 */
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Pixel Refresh Card View/UI
    /// </summary>
    public partial class PixelRefreshCard : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// get/set for pixelRefreshViewModel
        /// </summary>
        private PixelRefreshViewModel PixelRefreshViewModelObj { get; set; }

        public PixelRefreshCard(PixelRefreshViewModel pixelRefreshViewModelObj)
        {
            InitializeComponent();
            PixelRefreshViewModelObj = pixelRefreshViewModelObj;
            // Must follow the property assignment, because SetDataContext reads the property; in
            // the other order the context would be null.
            SetDataContext();

        }

        /// <summary>
        /// set data context for Pixel refresh card viewModel
        /// </summary>
        internal void SetDataContext()
        {
            this.DataContext = PixelRefreshViewModelObj;
        }



    }
}
