/*
 * Backs the KVM-switch card: it keeps the display handler, logger and monitor it is given, and it
 * exposes a command that opens the KVM tutorial window as a modal dialog.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class KvmSwitchViewModel : ViewModelBase
    {
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        private ILogger _logger;
        public RelayCommand TutorialButton { get; set; }
        /// <summary>
        /// KVM switch viewmodel
        /// </summary>
        /// <param name="displayHandler"></param>
        /// <param name="logger"></param>
        /// <param name="monitorDetail"></param>
        public KvmSwitchViewModel(
            IDisplayHandler displayHandler,
            ILogger logger,
            MonitorDetail monitorDetail)
        {
            _displayHandler = displayHandler;

            _logger = logger;

            _monitorDetail = monitorDetail;

            // Tutorial_click is static and uses none of the stored fields.
            TutorialButton = new RelayCommand(Tutorial_click);
        }

        private static void Tutorial_click()
        {
            // The window is resolved from the application's service provider, so KVMTutorial must
            // be registered there; the main window becomes its owner, and ShowDialog blocks until
            // the tutorial closes.
            KVMTutorial kVMTutorial = App.ServiceProvider.GetService<KVMTutorial>();
            kVMTutorial.Owner = Application.Current.MainWindow;
            kVMTutorial.ShowDialog();
        }
    }
}
