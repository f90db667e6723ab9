/*
 * Asks whether monitor audio should be turned off and broadcasts the answer as an
 * AudioDisableMessage on the default WeakReferenceMessenger. A disable answer with the check box
 * ticked is stored in the registry under the shared MonitorDetail's serial number. The main
 * window's mask and blur are then cleared and the popup closes.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace IXVEVO.DisplayCenter.UI
{
    public partial class AudioDisablePopup : Window
    {
        private readonly MonitorDetail _monitorDetail;
        private readonly ILogger _logger;
        public AudioDisablePopup(MonitorDetail monitorDetail, ILogger logger)
        {
            InitializeComponent();
            _monitorDetail = monitorDetail;
            _logger = logger;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // One handler serves all three buttons. Only the button named DisableButton sends
                // IsDisabled true; any other button, including the unnamed ones, sends false.
                string name = ((ContentControl)sender).Name;
                if (name.Equals("DisableButton"))
                {
                    WeakReferenceMessenger.Default.Send(new AudioDisableMessage { IsDisabled = true });
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new AudioDisableMessage { IsDisabled = false });               
                }
                if (MessageCheckBox.IsChecked.Value && name.Equals("DisableButton") && _monitorDetail != null)
                {
                    RegistryHandler.Write(_monitorDetail.SerialNum, "IsAudioPopupNeedToShow", true, "SOFTWARE\\IXVEVO\\DisplayCenter");
                }
                var windows = Application.Current.Windows;
                // A blur with Radius 0 blurs nothing, so assigning this one effect clears the blur
                // on the three main window areas.
                BlurEffect blurEffect = new BlurEffect();
                blurEffect.Radius = 0.0;
                foreach (var item in windows)
                {
                    if (item is MainWindow mainWindow)
                    {
                        mainWindow.GridViewHolderMask.Visibility = Visibility.Collapsed;
                        mainWindow.GridViewHolder.Effect = blurEffect;
                        mainWindow.SettingGridViewHolder.Effect = blurEffect;
                        mainWindow.MenuBarGrid.Effect = blurEffect;
                    }
                }
                Close();
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a sender that is not a ContentControl, is logged and skips
                // Close, leaving the popup open.
                _logger.LogException(ex);
            }
        }
    }
}
