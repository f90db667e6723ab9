/*
 * A welcome window for the preset flow. It is owned by the main window, and its behaviour comes
 * from a PresetWelcomeViewModel. That view model is built from the logger, the calibration handler
 * and the chosen monitor, and set as the DataContext.
 */
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;
using IXVEVO.DisplayCenter.Common;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for PresetWelcomeView.xaml
    /// </summary>
    public partial class PresetWelcomeView : Window
    {
        private readonly ILogger logger = null;

        public PresetWelcomeView(ILogger loggerInstance, ICalibrationHandler calibrationHandler, MonitorDetail monitor)
        {
            this.InitializeComponent();
            this.Owner = App.Current.MainWindow;
            this.logger = loggerInstance;

            this.DataContext = new PresetWelcomeViewModel(logger, calibrationHandler, monitor);
            
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            (DataContext as PresetWelcomeViewModel)?.PresetWelcomeLoadedCommand?.Execute(null);
        }
    }
}
