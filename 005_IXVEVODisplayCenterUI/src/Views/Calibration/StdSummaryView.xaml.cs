/*
 * Shows the standard calibration summary, with a preset name edited in place in a TextBox that is
 * otherwise read-only. The Edit button saves the current name and unlocks the box. Escape restores
 * the saved name, while Enter, leaving the box or clicking the grid locks it again. The handlers
 * push the TextBox text to its binding source, and a messenger message triggers the same push.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration;

public partial class StdSummaryView : UserControl
{
    /// <summary>
    /// Holds the name from the last Edit click; Escape writes it back into the box.
    /// </summary>
    private string curPresetName;
    private readonly ILogger _logger;
    public StdSummaryView(ILogger loggerInstance, ICalibrationHandler calibrationHandler)
    {
        InitializeComponent();
        _logger = loggerInstance;
        DataContext = new StdSummaryViewModel(_logger, calibrationHandler);
        // The registration is weak, so this subscription does not keep the view alive.
        WeakReferenceMessenger.Default.Register<UpdatePresetNameEventArgs>(this, OnUpdateSourceProperty);
    }

    private void OnUpdateSourceProperty(object recipient, UpdatePresetNameEventArgs obj)
    {
        StdSumPresetName?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
    }

    private void EditButtonClick(object sender, RoutedEventArgs e)
    {
        curPresetName = StdSumPresetName.Text;
        StdSumPresetName.IsReadOnly = false;
        StdSumPresetName.Focus();
        StdSumPresetName.SelectAll();
        UpdateSourceProperty(StdSumPresetName);
    }

    private void StdSumPresetNameLostFocus(object sender, RoutedEventArgs e)
    {
        UpdateSourceProperty(sender);
        StdSumPresetName.IsReadOnly = true;
    }

    /// <summary>
    /// Runs for every key, so the name is copied to CalibrationData and pushed on each press. In
    /// WPF, KeyDown comes before the typed character reaches Text.
    /// </summary>
    private void StdSumPresetNameKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape && !StdSumPresetName.IsReadOnly)
        {
            StdSumPresetName.Text = curPresetName;
            StdSumPresetName.Select(0, 0);
            StdSumPresetName.IsReadOnly = true;
        }
        if (e.Key == Key.Return)
        {
            StdSumPresetName.IsReadOnly = true;
            StdSumPresetName.Select(0, 0);
        }
        CalibrationData.PresetName = StdSumPresetName.Text;
        UpdateSourceProperty(sender);
    }

    private void StdSumPresetNameKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Escape)
        {
            UpdateSourceProperty(sender);
        }
    }

    private void UpdateSourceProperty(object sender)
    {
        (sender as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
    }
    private void GridMouseDown(object sender, MouseButtonEventArgs e)
    {
        StdSumPresetName.IsReadOnly = true;
        StdSumPresetName.Select(0, 0);
        CalibrationData.PresetName = StdSumPresetName.Text;
    }

    private void ViewLoaded(object sender, RoutedEventArgs e)
    {
        (DataContext as StdSummaryViewModel)?.StdSummaryLoadedCommand?.Execute(null);
    }
}
