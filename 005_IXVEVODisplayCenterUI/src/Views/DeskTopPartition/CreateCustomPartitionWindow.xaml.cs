/*
 * Hosts a partition-drawing control in a borderless dialog. Save removes the splitter, serializes
 * the layout, closes the window and sets IsSaved. Close just closes the window.
 */
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Enums;

namespace IXVEVO.DisplayCenter.UI.Views.DeskTopPartition
{
    /// <summary>
    /// CreateCustomPartitionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CreateCustomPartitionWindow : Window
    {
        private readonly ILogger _logger;
        public bool IsSaved { get; set; } = false;
        public CreateCustomPartitionWindow(ILogger logger)
        {
            InitializeComponent();
            _logger = logger;
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
           try
            {
                // If any step here throws, the exception is logged, the window stays open and
                // IsSaved stays false.
                partitionControl_.RemovePartitionSplitter();
                byte[] updateBuffer = partitionControl_.Serialize();
                this.Close();
                IsSaved = true;
            }
            catch (Exception exception)
            {
                _logger.LogException(exception);
            }
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
