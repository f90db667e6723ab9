/*
 * Shows the use-case calibration summary, with the same in-place preset-name editing as the
 * standard summary. Clicking Edit records the current name, unlocks the box, focuses it and
 * selects all its text. Escape puts the recorded name back, and Enter, leaving the box or clicking
 * the grid locks it. The handlers push the TextBox text to its binding, and an
 * UpdatePresetNameEventArgs message pushes it too.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration;

public partial class UseCaseSummaryView : UserControl
{
    private string curPresetName;
    public UseCaseSummaryViewModel ViewModel { get; } = new UseCaseSummaryViewModel();

    public UseCaseSummaryView()
    {
        InitializeComponent();
        DataContext = ViewModel;
        WeakReferenceMessenger.Default.Register<UpdatePresetNameEventArgs>(this, OnUpdateSourceProperty);
    }
    private void OnUpdateSourceProperty(object recipient, UpdatePresetNameEventArgs obj)
    {
        UseCasePresetName?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
    }
    private void EditButtonClicked(object sender, RoutedEventArgs e)
    {
        curPresetName = UseCasePresetName.Text;
        UseCasePresetName.IsReadOnly = false;
        UseCasePresetName.Focus();
        UseCasePresetName.SelectAll();
        UpdateSourceProperty(UseCasePresetName);
    }
    private void UseCasePresetNameLostFocus(object sender, RoutedEventArgs e)
    {
        UpdateSourceProperty(sender);
        UseCasePresetName.IsReadOnly = true;
    }
    private void UseCasePresetNameKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape && !UseCasePresetName.IsReadOnly)
        {
            UseCasePresetName.Text = curPresetName;
            UseCasePresetName.Select(0, 0);
            UseCasePresetName.IsReadOnly = true;
        }
        if (e.Key == Key.Return)
        {
            UseCasePresetName.IsReadOnly = true;
            UseCasePresetName.Select(0, 0);
        }
        CalibrationData.PresetName = UseCasePresetName.Text;
        UpdateSourceProperty(sender);
    }
    /// <summary>
    /// Pushes again after the key is released, when the typed character is in Text. Escape is
    /// skipped because KeyDown already pushed the restored name.
    /// </summary>
    private void UseCasePresetNameKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Escape)
        {
            UpdateSourceProperty(sender);
        }
    }
    /// <summary>
    /// Does nothing when the sender is not a TextBox or has no Text binding.
    /// </summary>
    private void UpdateSourceProperty(object sender)
    {
        (sender as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
    }

    /// <summary>
    /// Locks the box and stores the name but, unlike the key and focus handlers, does not push the
    /// binding.
    /// </summary>
    private void GridMouseDown(object sender, MouseButtonEventArgs e)
    {
        UseCasePresetName.IsReadOnly = true;
        UseCasePresetName.Select(0, 0);
        CalibrationData.PresetName = UseCasePresetName.Text;
    }

    private void ViewLoaded(object sender, RoutedEventArgs e)
    {
        ViewModel.UseCaseSummaryLoadedCommand?.Execute(null);
    }
}
