/*
 * Hosts the sharpness card and binds it to the sharpness view model passed in, which it starts
 * and keeps in step with the monitor's menu, as the other display cards do. The ReducedSize
 * property lowers the card's minimum height.
 */
using System.Windows;
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class Sharpness : UserControl
    {
        public static readonly DependencyProperty ReducedSizeProperty = DependencyProperty.Register(
                "ReducedSize", typeof(bool), typeof(Sharpness), new PropertyMetadata(false, ReducedSizeChanged));

        static void ReducedSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Sharpness)d).Card.MinHeight = (bool)e.NewValue ? 212 : 250;
        }

        public bool ReducedSize
        {
            get { return (bool)GetValue(ReducedSizeProperty); }
            set { SetValue(ReducedSizeProperty, value); }
        }

        public Sharpness(SharpnessViewModel sharpnessViewModel)
        {
            InitializeComponent();
            DataContext = sharpnessViewModel;
            sharpnessViewModel.InitializeViewModelAsync();
            sharpnessViewModel.StartOSDSync();
        }

        private void SliderDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            ((SharpnessViewModel)DataContext).SliderMouseButtonDown?.Execute(null);
        }

        private void SliderDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            ((SharpnessViewModel)DataContext).SliderMouseButtonUP?.Execute(null);
        }
    }
}
