/*
 * Turns input on the title bar into three events (move, minimize and close) that a hosting window
 * can subscribe to; the control itself does none of these actions. Each handler raises its event
 * only when a listener is attached, so a title bar with no subscribers does nothing.
 */
using IXVEVO.DisplayCenter.UI.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// Interaction logic for TitleBar.xaml
    /// </summary>
    public partial class TitleBar : UserControl
    {
        /// <summary>
        /// Event handler for MoveScreen
        /// </summary>
        public event EventHandler MoveScreen;

        /// <summary>
        /// Event handler for MiniScreen
        /// </summary>
        public event RoutedEventHandler MiniScreen;

        /// <summary>
        /// Event handler for CloseScreen
        /// </summary>
        public event RoutedEventHandler CloseScreen;

        public TitleBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method to move Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveWindow(object sender, MouseButtonEventArgs e)
        {
            // Passes a fresh empty EventArgs instead of the mouse arguments, so subscribers cannot
            // tell which button was pressed or where.
            MoveScreen?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Mimnimize button Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinimizeClick(object sender, RoutedEventArgs e)
        {
            // Raised as a direct delegate call rather than routed through the element tree, so
            // only code subscribed to MiniScreen itself receives it.
            MiniScreen?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Close button Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            CloseScreen?.Invoke(this, new RoutedEventArgs());
        }
    }
}
