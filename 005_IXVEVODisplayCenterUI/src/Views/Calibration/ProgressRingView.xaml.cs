/*
 * A borderless progress window whose Label text comes from the constructor, from
 * UpdateProgressViewText, or from ProgressWindowMessageEventArg messages sent through
 * WeakReferenceMessenger. It hides any parent window on construction. On Closing it unregisters
 * from the messenger and shows the parent again. When full screen it is maximized; otherwise it
 * can be dragged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ProgressRingView.xaml
    /// </summary>
    public partial class ProgressRingView : Window
    {
        private Window parentWindow = null;

        public ProgressRingView(Window parentWindow = null, bool fullScreen = false)
        {
            InitializeComponent();
            this.Owner = App.Current.MainWindow;
            this.parentWindow = parentWindow;

            if (fullScreen)
            {
                this.Height = SystemParameters.PrimaryScreenHeight;
                this.Width = SystemParameters.PrimaryScreenWidth;

                this.AllowsTransparency = true;
                this.Opacity = 0.99;
                // Maximized after the explicit primary-screen size has been set, so it ends up
                // covering the whole screen.
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.MouseLeftButtonDown += this.OnMouseLeftButtonDown;
            }


            // A weak registration keyed on this window. Nothing else keeps the window alive, and
            // ProgressWindowClosing removes the registration.
            WeakReferenceMessenger.Default.Register<ProgressWindowMessageEventArg>(this, OnNewProgressWindowMessage);

            this.parentWindow?.Hide();
        }

        public ProgressRingView(string errorText, Window parentWindow = null, bool fullScreen = false)
            : this(parentWindow, fullScreen)
        {
            this.ErrorText.Content = errorText;
        }

        public void UpdateProgressViewText(string message)
        {
            // Null or empty messages are ignored, so the current text stays. Updates are queued to
            // the UI thread, so this can be called from any thread.
            if (!string.IsNullOrEmpty(message))
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.ErrorText.Content = message;
                }));
            }
        }

        void OnNewProgressWindowMessage(Object recipient, ProgressWindowMessageEventArg obj)
        {
            //We need to dispatch it to the UI thread as the message is invoked from SDK thread
            if (obj != null)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.ErrorText.Content = obj.Message;
                }));

            }
        }

        private void ProgressWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Unregister to avoid receiving any messages
            WeakReferenceMessenger.Default.Unregister<ProgressWindowMessageEventArg>(this);

            // Pairs with the Hide in the constructor, so the parent comes back whenever this
            // window closes.
            this.parentWindow?.Show();
        }

        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }      
    }
}
