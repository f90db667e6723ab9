/*
 * Hosts report selection and report creation. It closes itself when a MonitorDisconnectEventArgs
 * message arrives on the shared messenger. When the view model raises CloseView, it either closes
 * only the creation pane or closes the selection pane and then the window.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs.Report;
using IXVEVO.DisplayCenter.UI.Interfaces;
using System;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportMainView.xaml
    /// </summary>
    public partial class ReportMainView : Window
    {
        public ReportMainView()
        {
            InitializeComponent();
            Loaded += ReportMainView_Loaded;
            WeakReferenceMessenger.Default.Register<MonitorDisconnectEventArgs>(this, OnMonitorDisconnect);
        }
        private void OnMonitorDisconnect(object recipient, MonitorDisconnectEventArgs message)
        {
            // Dispatcher.Invoke moves the close onto the UI thread, since the message may arrive
            // on another thread.
            Dispatcher.Invoke(() => { Close(); });
        }

        private void ReportMainView_Loaded(object sender, RoutedEventArgs e)
        {
            // If DataContext is null or not an IBaseViewModel, the exception is swallowed, and the
            // window then never reacts to CloseView.
            try
            {
                ((IBaseViewModel)DataContext).CloseView += new EventHandler(ReportMainView_CloseView);
            }
            catch { }
        }

        private void ReportMainView_CloseView(object sender, EventArgs e)
        {
            // While the creation pane is showing, CloseView only closes that pane and the window
            // stays open.
            if (ReportCreate.IsVisible)
            {
                ReportCreate.RequestCloseView();
            }
            else
            {
                ReportSelect.RequestCloseView();
                Close();
            }
        }
    }
}
