/*
 * Hosts the speaker card (volume and mute) and binds it to the speaker view model passed in,
 * which it starts and keeps in step with the monitor's menu.
 */
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class Speaker : UserControl
    {
        public Speaker(SpeakerViewModel speakerViewModel)
        {
            InitializeComponent();
            DataContext = speakerViewModel;
            speakerViewModel.InitializeViewModelAsync();
            speakerViewModel.StartOSDSync();
        }

        private void SliderDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            ((SpeakerViewModel)DataContext).SliderMouseButtonDown?.Execute(null);
        }

        private void SliderDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            ((SpeakerViewModel)DataContext).SliderMouseButtonUP?.Execute(null);
        }
    }
}
