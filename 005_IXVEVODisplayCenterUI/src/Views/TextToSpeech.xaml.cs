/*
 * Hosts the text-to-speech card (the monitor's speech volume) and binds it to the text-to-speech
 * view model passed in, which it keeps in step with the monitor's menu.
 */
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class TextToSpeech : UserControl
    {
        public TextToSpeech(TextToSpeechViewModel textToSpeechViewModel)
        {
            InitializeComponent();
            DataContext = textToSpeechViewModel;
            textToSpeechViewModel.InitializeViewModelAsync();
            textToSpeechViewModel.StartOSDSync();
        }
    }
}
