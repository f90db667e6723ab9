/*
 * Hosts the contrast card and binds it to the contrast view model passed in. The constructor
 * starts that model's initialization and calls StartOSDSync, so each new card does both again. The
 * help tooltip is opened and closed by hand: click or focus opens it, while lost focus, a mouse
 * wheel over its button, or a call to CloseContrastToolTip closes it. Each open and close is
 * copied into the shared ApplicationSetter.IsToolTipClicked flag. The ReducedSize property lowers
 * the card's minimum height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views
{
    public partial class Contrast : UserControl
    {
        /// <summary>
        /// Defaults to false; every change runs ReducedSizeChanged, so setting it from XAML or a
        /// binding resizes the card.
        /// </summary>
        public static readonly DependencyProperty ReducedSizeProperty = DependencyProperty.Register(
                "ReducedSize", typeof(bool), typeof(Contrast), new PropertyMetadata(false, new PropertyChangedCallback(ReducedSizeChanged)));

        static void ReducedSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                Contrast control = (Contrast)d;
                // Example: ReducedSize true gives a minimum height of 212, false restores 250.
                control.Card.MinHeight = (bool)e.NewValue == true ? 212 : 250;
            }
            catch (Exception) { }
        }

        ContrastViewModel _contrastViewModel
        {
            get;
            set;
        }

        public bool ReducedSize
        {
            get { return (bool)GetValue(ReducedSizeProperty); }
            set { SetValue(ReducedSizeProperty, value); }
        }
        public Contrast(ContrastViewModel contrastViewModel)
        {
            InitializeComponent();
            _contrastViewModel = contrastViewModel;
            DataContext = _contrastViewModel;
            // Registers the shared placement callback used when the tooltip is positioned against
            // its button.
            ContrastToolTip.CustomPopupPlacementCallback = ToolTipPositioning.PositionTooltip;
            _contrastViewModel.InitializeViewModelAsync();
            _contrastViewModel.StartOSDSync();
        }
        private void ShowToolTip(object sender, RoutedEventArgs e)
        {
            // Applied as a resource reference, so a later change to the ToolTipStyle resource
            // restyles the tooltip.
            ContrastToolTip.SetResourceReference(FrameworkElement.StyleProperty, "ToolTipStyle");
            ContrastToolTip.PlacementTarget = ContrastToolTipButton;
            ContrastToolTip.IsOpen = true;
            ApplicationSetter.IsToolTipClicked = true;
        }
        private void HideToolTip(object sender, RoutedEventArgs e)
        {
            ContrastToolTip.IsOpen = false;
            ApplicationSetter.IsToolTipClicked = false;
        }
        public void CloseContrastToolTip()
        {
            // The guard leaves the shared flag alone when this tooltip is already closed, so an
            // open tooltip on another card keeps its flag set.
            if (ContrastToolTip.IsOpen)
            {
                ContrastToolTip.IsOpen = false;
                ApplicationSetter.IsToolTipClicked = false;
            }
        }
        /// <summary>
        /// Scrolling over the button closes an open tooltip.
        /// </summary>
        private void ContrastToolTipButton_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (ContrastToolTip.IsOpen)
            {
                CloseContrastToolTip();
            }
        }

        private void SliderDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            _contrastViewModel.SliderMouseButtonDown?.Execute(null);
        }

        private void SliderDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            _contrastViewModel.SliderMouseButtonUP?.Execute(null);
        }
    }
}
