/*
 * Shows the finished report. It closes on a monitor-disconnect message or when its view model
 * raises CloseView.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs.Report;
using IXVEVO.DisplayCenter.UI.Interfaces;
using System;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration.Report
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : Window
    {
        public ReportView()
        {
            InitializeComponent();
            WeakReferenceMessenger.Default.Register<MonitorDisconnectEventArgs>(this, OnMonitorDisconnect);
        }
        private void OnMonitorDisconnect(object recipient, MonitorDisconnectEventArgs message)
        {
            // The close goes through the dispatcher so it runs on the UI thread.
            Dispatcher.Invoke(() => { Close(); });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When the window loads, it is stretched to the full height of the desktop work area
            // and aligned to its top, so it does not cover the taskbar.
            Height = SystemParameters.WorkArea.Height;
            Top = SystemParameters.WorkArea.Top;
            (DataContext as IBaseViewModel).CloseView += new EventHandler(ReportView_CloseView);
        }

        private void ReportView_CloseView(object sender, EventArgs e)
        {
            Close();
        }
    }
}
