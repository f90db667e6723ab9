/*
 * Opens WPF windows for view model types by naming convention. CreateWindow turns the view model's
 * full type name into a view type name and creates that window by reflection. When arguments are
 * given, it also creates the view model and sets it as the DataContext. Show opens the window
 * without waiting, while ShowDialog can attach it to an open window found by name, blocks until it
 * closes and reads the result from IBaseView.
 */
using System;
using System.Windows;
using IXVEVO.DisplayCenter.UI.Enums.Calibration.Report;
using IXVEVO.DisplayCenter.UI.Interfaces;
using ReportEnum = IXVEVO.DisplayCenter.UI.Enums.Calibration.Report.ReportEnums;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

/// <summary>
/// Provides window service functionality for showing dialogs and windows with view models.
/// </summary>
public class WindowService : IWindowService
{
    /// <summary>
    /// Shows a window without waiting for a result.
    /// </summary>
    /// <typeparam name="TViewModel">The type of view model to use for the window.</typeparam>
    public void Show<TViewModel>() where TViewModel : class
    {
        Window window = CreateWindow<TViewModel>();

        window?.Show();
    }

    /// <summary>
    /// Shows a window as a modal dialog and returns the dialog result.
    /// </summary>
    /// <typeparam name="TViewModel">The type of view model to use for the window.</typeparam>
    /// <param name="args">Optional arguments to pass to the view model constructor.</param>
    /// <param name="ownerWindow">The name of the owner window, if any.</param>
    /// <returns>The dialog result after the window is closed.</returns>
    public ReportEnum.DialogResult ShowDialog<TViewModel>(Array args = null, string ownerWindow = "") where TViewModel : class
    {
        ReportEnum.DialogResult dialogResult = ReportEnum.DialogResult.None;

        Window window = CreateWindow<TViewModel>(args);

        if (window != null)
        {
            // The owner is the first open window whose Name matches; if none matches, the dialog
            // opens without an owner.
            if (!ownerWindow.Equals(""))
            {
                var Owner = Application.Current.Windows;

                foreach (Window item in Owner)
                {
                    if (item.Name.Equals(ownerWindow))
                    {
                     window.Owner = item;
                     break;
                     }
                }
            }

            window.ShowDialog();

            // A window that does not implement IBaseView gives 0 converted to the enum; if no view
            // type was found, the result stays None.
            dialogResult = window is IBaseView baseView ? baseView.DialogResult : 0;
        }

        return dialogResult;
    }

    /// <summary>
    /// Creates a window instance based on the specified view model type.
    /// </summary>
    /// <typeparam name="TViewModel">The type of view model to create the window for.</typeparam>
    /// <param name="args">Optional arguments to pass to the view model constructor.</param>
    /// <returns>The created window instance, or null if no matching view type is found.</returns>
    private Window CreateWindow<TViewModel>(Array args = null)
    {
        Window window = null;

        Type viewModelType = typeof(TViewModel);

        // Every occurrence of "ViewModel" is replaced, so "App.ViewModels.ReportViewModel" becomes
        // "App.Views.ReportView"; Type.GetType with this unqualified name searches only the
        // calling assembly and the core library.
        string viewName = viewModelType.FullName.Replace("ViewModel", "View");

        Type viewType = Type.GetType(viewName);

        if (viewType != null)
        {
            window = Activator.CreateInstance(viewType) as Window;
            if (args != null)
            {
                // The collection expression passes args as the single constructor argument, so the
                // view model needs a one-parameter constructor that accepts the whole array.
                window.DataContext = Activator.CreateInstance(viewModelType, [args]);
            }
        }

        return window;
    }
}
