/*
 * Hosts the colour-blind preset card. The constructor builds the XAML content and sets the
 * injected view model as the DataContext, so bindings resolve against it. It then starts the view
 * model's initialization. Unlike the other settings cards, this one starts no OSD sync and has no
 * tooltips.
 */
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// CBPreset class
    /// </summary>
    public partial class ColorBlindPreset : UserControl
    {
        private readonly ColorBlindPresetViewModel colorBlindPresetViewobj;

        /// <summary>
        /// Constructor for CBPreset class
        /// </summary>
        /// <param name="colorBlindPresetViewModelInstance"></param>
        public ColorBlindPreset(ColorBlindPresetViewModel colorBlindPresetViewModelInstance)
        {
            InitializeComponent();
            colorBlindPresetViewobj = colorBlindPresetViewModelInstance;
            DataContext = colorBlindPresetViewobj;

            colorBlindPresetViewobj.InitializeViewModelAsync();
        }
    }
}
