/*
 * Backs the step where the user picks a simulated device to match. On load it sets the header by
 * calibration mode, fills the public SimulatedDevice list from the calibration handler, raises
 * PopulateSimulatedDevices so the view can rebuild its list from that field, and hides the
 * previous wizard window. Each change to SelectedDevice is forwarded to the handler and re-checks
 * the Next command, which is enabled only while a device is selected. Next records the choice as
 * the preset name and shows the next view. Back resets calibration data and reopens the previous
 * window.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Windows;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration
{
    public class SimulateDeviceViewModel : ObservableRecipient
    {
        private readonly ILogger logger;
        /// <summary>
        /// This is the wizard window that came before this one. It is hidden once this view loads
        /// and shown again by Back.
        /// </summary>
        public Window PreviousWindow { get; private set; }

        public RelayCommand SimDevicesLoadedCommand { get; private set; }
        public RelayCommand HyperLinkCommand { get; private set; }
        public RelayCommand NextButtonCommand { get; private set; }
        public RelayCommand BackButtonCommand { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }

        /// <summary>
        /// The list is replaced, not edited, both on load and in LoadSimulatedDevices. Listeners to
        /// PopulateSimulatedDevices read it right after the event is raised.
        /// </summary>
        public List<string> SimulatedDevice;

        public event EventHandler PopulateSimulatedDevices;

        private Visibility statusImageVisibility;
        private string selectedDevice;
        private string dialogHeader;
        private readonly ICalibrationHandler calibrationHandler;

        public SimulateDeviceViewModel(Window previousWindow, ICalibrationHandler calibHandler, ILogger loggerInstance)
        {
            this.logger = loggerInstance;
            PreviousWindow = previousWindow;
            calibrationHandler = calibHandler;
            this.logger.WriteLog(EventLevel.Informational, "Initializing SimulateDeviceViewModel ");
            StatusImageVisibility = Visibility.Hidden;
            SimDevicesLoadedCommand = new RelayCommand(ExecuteSimDevicesLoadedCommand);
            HyperLinkCommand = new RelayCommand(ExecuteHyperLinkCommand);
            // Next is the only command with a can-execute check, and that check depends on
            // SelectedDevice.
            NextButtonCommand = new RelayCommand(ExecuteNextButtonCommand, CanExecuteNextButtonCommand);
            BackButtonCommand = new RelayCommand(ExecuteBackButtonCommand);
            CloseButtonCommand = new RelayCommand(ExecuteCloseButtonCommand);

        }
        /// <summary>
        /// Both setters raise the change notice even when the value is unchanged.
        /// </summary>
        public Visibility StatusImageVisibility { get { return statusImageVisibility; } set { statusImageVisibility = value; OnPropertyChanged(nameof(StatusImageVisibility)); } }
        public string DialogHeader { get { return dialogHeader; } set { dialogHeader = value; OnPropertyChanged(nameof(DialogHeader)); } }
        public string SelectedDevice
        {
            get { return selectedDevice; }
            // No change notice is raised for SelectedDevice itself. Every value, null included, is
            // passed straight to the handler, and the Next button's enabled state is refreshed to
            // match.
            set
            {
                selectedDevice = value;
                calibrationHandler.SetSelectedSimulateDevice(selectedDevice);
                this.NextButtonCommand.NotifyCanExecuteChanged();
            }
        }
        private void ExecuteSimDevicesLoadedCommand()
        {
            string Header = Resources.Resources.SimulateDeviceHeader;
            // The general header is the default, and mode 1 replaces it with the new-preset
            // header.
            if (1u == CalibrationOptions.CalibrationMode)
            {
                Header = Resources.Resources.NewSimulateDeviceHeader;
            }
            DialogHeader = Header;
            // The list is replaced before the event is raised, so handlers of the event see the
            // new device names.
            SimulatedDevice = calibrationHandler.GetSimulatedDevices();
            this.PopulateSimulatedDevices?.Invoke(this, EventArgs.Empty);
            this.PreviousWindow?.Hide();
        }

        private void ExecuteHyperLinkCommand()
        {
            this.logger.WriteLog(EventLevel.Informational, "ExecuteHyperLinkCommand - Starting async method");
            // Clearing the selection also sends null to the handler and disables Next before the
            // download starts.
            SelectedDevice = null;
            calibrationHandler.StartDownloadSimulatedDeviceFile();
        }
        private bool CanExecuteNextButtonCommand()
        {
            return ((this.SelectedDevice != null) ? true : false);
        }

        private void ExecuteNextButtonCommand()
        {
            // The name of the chosen device becomes the preset name kept in the shared
            // CalibrationData.
            CalibrationData.PresetName = this.SelectedDevice;
            App.ServiceProvider.GetService<ColorCalibrationSimDevicesView>().Show();
        }

        private void ExecuteBackButtonCommand()
        {
            // Calibration values are cleared before the earlier window is shown again, so any
            // choice made up to this point is dropped.
            CalibrationData.ResetCalibrationValues();
            this.PreviousWindow?.Show();
            CommonDialogHandler.CloseWindow("SimulateDeviceWin");
        }

        private static void ExecuteCloseButtonCommand()
        {
            Window window = CommonDialogHandler.GetWindow("SimulateDeviceWin");
            if (CommonDialogHandler.ConfirmCancellation(window, false) == false)
            {
                return;
            }
            CommonDialogHandler.StopCalibrationWalkthrough();
        }

        /// <summary>
        /// Repeats the list refresh from the load step without touching the header or the previous
        /// window, for callers inside this assembly.
        /// </summary>
        internal void LoadSimulatedDevices()
        {
            SimulatedDevice = calibrationHandler.GetSimulatedDevices();
            this.PopulateSimulatedDevices?.Invoke(this, EventArgs.Empty);
        }
    }
}
