/*
 * Backs the colour-accuracy report window. The header picks the HDR or the standard delta E text
 * and fills in the preset name. Done and Close both end the walkthrough, while Recalibrate ends it
 * and then broadcasts a recalibrate message to whoever is registered for it.
 */
using System.Globalization;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

public class CIEDeltaEReportViewModel : ObservableObject
{
    private string deltaEGrapghHeader;
    private Visibility recalibrationTextVisibility;

    public CIEDeltaEReportViewModel(bool isHdr)
        {
            DoneButtonCommand = new RelayCommand(ExecuteCloseWindow);
            CloseButtonCommand = new RelayCommand(ExecuteCloseWindow);
            RecalibrateButtonCommand = new RelayCommand(ExecuteRecalibrate);
            // The preset name is the single format argument and is formatted with the current
            // culture.
            DeltaEGrapghHeader = string.Format(CultureInfo.CurrentCulture, (isHdr ? Resources.Resources.DeltaEITPGrapghHeaderText : Resources.Resources.DeltaEGrapghHeader), CalibrationData.PresetName);
        }

    public RelayCommand DoneButtonCommand { get; private set; }

    public RelayCommand CloseButtonCommand { get; private set; }

    /// <summary>
    /// Gets or sets the RecalibrateButton command.
    /// </summary>
    public RelayCommand RecalibrateButtonCommand { get; set; }

    public string DeltaEGrapghHeader
    {
        get { return deltaEGrapghHeader; }
        set { SetProperty(ref deltaEGrapghHeader, value); }
    }

    /// <summary>
    /// This class never sets the value, so it starts as Visible, the enum's zero value.
    /// </summary>
    public Visibility RecalibrationTextVisibility
    {
        get { return recalibrationTextVisibility; }
        set { SetProperty(ref recalibrationTextVisibility, value); }
    }


    private static void ExecuteCloseWindow()
    {
        CommonDialogHandler.StopCalibrationWalkthrough();
    }

    /// <summary>
    /// Executes the RecalibrateButton command
    /// </summary>   
    private static void ExecuteRecalibrate()
    {
        // The walkthrough is stopped before the message is sent, so receivers handle it only after
        // the stop call has returned.
        CommonDialogHandler.StopCalibrationWalkthrough();
        WeakReferenceMessenger.Default.Send(new RecalibrateButtonEventArgs());
    }
}
