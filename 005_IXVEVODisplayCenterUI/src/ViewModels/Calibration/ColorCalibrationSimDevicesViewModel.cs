/*
 * Runs the summary step of the simulate-device path inside a shared ColorCalibrationViewModel host
 * held in Calibration. On load, the host gets the summary title and header text, a new
 * SimDeviceSummaryView, and visible Back and Next buttons, and this class subscribes to the host's
 * button clicks. Messenger messages turn Next on when a setting is confirmed or finished and off
 * when the summary data is invalid. Advancing sends the preset name and the simulated-device
 * values to the calibration handler, then starts either instrument-less calibration or the start
 * screen. Calibration must be assigned before load or any message, since the handlers dereference
 * it.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views.Calibration;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

public class ColorCalibrationSimDevicesViewModel : ObservableObject
{
    private ColorCalibrationViewModel calibration;
    private readonly ILogger _logger;
    private readonly ICalibrationHandler _calibrationHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorCalibrationSimDevicesViewModel"/> class.
    /// </summary>
    public ColorCalibrationSimDevicesViewModel()
    {
        ColorCalibrationSimDeviceLoadedCommand = new RelayCommand(ExecuteColorCalibrationSimDeviceLoaded);
        ColorCalibrationSimDevicesClosingCommand = new RelayCommand(ColorCalibrationSimDeviceClosing);
        // Registered in the parameterless constructor so that the overload gets them too through
        // its chained call. The closing command and CloseSimDevicesCalibrationWindow remove them
        // again.
        WeakReferenceMessenger.Default.Register<SettingConfirmedEventArgs>(this, OnSettingConfirmed);
        WeakReferenceMessenger.Default.Register<SettingFinishEventArgs>(this, OnEnableNextButton);
        WeakReferenceMessenger.Default.Register<InvalidSummaryDataEventArgs>(this, OnDisableNextButton);
    }

    public ColorCalibrationSimDevicesViewModel(Window previousWindow, ILogger logger, ICalibrationHandler calibHandler) : this()
    {
        PreviousWindow = previousWindow;
        this._logger = logger;
        this._calibrationHandler = calibHandler;
    }

    /// <summary>
    /// Gets the current window.
    /// </summary>
    public Window PreviousWindow { get; private set; }

    /// <summary>
    /// Gets or sets the calibration view model.
    /// </summary>
    public ColorCalibrationViewModel Calibration
    {
        get => calibration;
        set => SetProperty(ref calibration, value);
    }

    /// <summary>
    /// Gets the color calibration SimDevice Loaded command.
    /// </summary>
    public RelayCommand ColorCalibrationSimDeviceLoadedCommand { get; private set; }

    /// <summary>
    /// Gets the color calibration SimDevice Closing command.
    /// </summary>
    public RelayCommand ColorCalibrationSimDevicesClosingCommand { get; private set; }

    /// <summary>
    /// Releases the same three registrations as the closing command, but leaves the summary view's
    /// own registrations in place.
    /// </summary>
    public void CloseSimDevicesCalibrationWindow()
    {
        WeakReferenceMessenger.Default.Unregister<SettingConfirmedEventArgs>(this);
        WeakReferenceMessenger.Default.Unregister<SettingFinishEventArgs>(this);
        WeakReferenceMessenger.Default.Unregister<InvalidSummaryDataEventArgs>(this);
    }

    /// <summary>
    /// Color calibration closing method.
    /// </summary>
    private void ColorCalibrationSimDeviceClosing()
    {
        WeakReferenceMessenger.Default.Unregister<SettingConfirmedEventArgs>(this);
        WeakReferenceMessenger.Default.Unregister<SettingFinishEventArgs>(this);
        WeakReferenceMessenger.Default.Unregister<InvalidSummaryDataEventArgs>(this);

        this.Calibration.ButtonClicked -= new ColorCalibrationViewModel.ButtonClickEventHandler(ButtonClicked);

        // The summary view and its data context registered their own messages. They are released
        // here because this class reaches the view only through the host's control.
        var view = this.Calibration.CalibrationControl as SimDeviceSummaryView;
        WeakReferenceMessenger.Default.Unregister<UpdatePresetNameEventArgs>(view);
        WeakReferenceMessenger.Default.Unregister<StandardSummaryFinishConfirmedEventArgs>(view?.DataContext);
    }

    /// <summary>
    /// Allows user to proceed further.
    /// </summary>
    /// <param name="recepient">The recepient.</param>
    /// <param name="obj">The <see cref="SettingFinishEventArgs"/> instance containing the event data.</param>
    private void OnEnableNextButton(object recepient, SettingFinishEventArgs obj)
    {
        // Both a finished setting and a confirmed setting enable Next, and only an invalid-summary
        // message disables it again.
        this.Calibration.NextIsEnabled = true;
    }

    /// <summary>
    /// Restrict user to proceed.
    /// </summary>
    /// <param name="recepient">The recepient.</param>
    /// <param name="obj">The <see cref="InvalidSummaryDataEventArgs"/> instance containing the event data.</param>
    private void OnDisableNextButton(object recepient, InvalidSummaryDataEventArgs obj)
    {
        this.Calibration.NextIsEnabled = false;
    }

    /// <summary>
    /// Called when the setting confirmed.
    /// </summary>
    private void OnSettingConfirmed(object recepient, SettingConfirmedEventArgs obj)
    {
        this.Calibration.NextIsEnabled = true;
    }
    /// <summary>
    /// Color calibration loaded method.
    /// </summary>
    private void ExecuteColorCalibrationSimDeviceLoaded()
    {
        this.Calibration.ScreenID = 0;
        this.Calibration.Header = Resources.Resources.SummaryTitle;
        this.Calibration.HeaderText = Resources.Resources.SummaryHeader;
        this.Calibration.CalibrationControl = new SimDeviceSummaryView(this._logger, this._calibrationHandler);
        this.Calibration.BackVisibility = Visibility.Visible;
        this.Calibration.NextVisibility = Visibility.Visible;
        // Button presses from the host arrive in ButtonClicked below as numeric IDs.
        this.Calibration.ButtonClicked -= new ColorCalibrationViewModel.ButtonClickEventHandler(ButtonClicked);
        this.Calibration.ButtonClicked += new ColorCalibrationViewModel.ButtonClickEventHandler(ButtonClicked);
        // The earlier window is hidden rather than closed, so going back can show it again.
        this.PreviousWindow?.Hide();
    }
    private void ButtonClicked(ButtonClickEventArgs e)
    {
        switch (e.ButtonID)
        {
            // ID 2 moves forward, ID 1 goes back, and any other ID falls through without effect.
            case 2:
                // The preset name is sent to the handler and logged before the final
                // simulated-device values are set.
                this._calibrationHandler.SetCalibrationPresetName(CalibrationData.PresetName);
                this._logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Preset Name set to " + (CalibrationData.PresetName));
                this._calibrationHandler.SetCalibrationSimDataFinalValues();
                // The instrument-less branch returns early, so the start screen opens only on the
                // other path.
                if (CalibrationOptions.InstrumentLessCalibration)
                {
                    var instrumentLessCalibration = new InstrumentLessCalibration(this._calibrationHandler, this._logger);
                    instrumentLessCalibration.StartInstrumentLessCalibration();
                    return;
                }

                // The sim-device window is passed to the start screen as the window it is opened
                // from.
                CommonDialogHandler.ShowStartCalibrationScreen(this._calibrationHandler, this._logger, CommonDialogHandler.GetWindow("ColorCalibrationSimDeviceWin"));
                break;
            case 1:
                // The earlier window is shown before the sim-device window is closed.
                this.PreviousWindow?.Show();
                CommonDialogHandler.CloseWindow("ColorCalibrationSimDeviceWin");
                break;

        }
    }
}
