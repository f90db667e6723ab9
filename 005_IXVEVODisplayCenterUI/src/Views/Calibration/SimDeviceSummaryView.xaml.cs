/*
 * Shows a preset name in a read-only text box that the user can switch into editing with a button.
 * Editing ends with Enter, Escape, losing focus or a click on the surrounding grid. Each way out
 * makes the box read-only again, and most of them push the typed text to its binding source.
 * Escape restores the name saved when editing began. Typed names are also written to
 * CalibrationData.PresetName, and a messenger message lets other code force the binding to update,
 * for example on save.
 */
namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using CommunityToolkit.Mvvm.Messaging;
	using IXVEVO.DisplayCenter.Common.Enums;
	using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
	using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
	using IXVEVO.DisplayCenter.UI.Model.Calibration;
	using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
	using IXVEVO.Displays.Log;

	/// <summary>
	/// Simulated Device Summary View.
	/// </summary>
	public partial class SimDeviceSummaryView : UserControl
	{
		/// <summary>
		/// Instantiate the logger.
		/// </summary>
		private readonly ILogger _logger;
		/// <summary>
		/// Name as it stood when the edit button was clicked; Escape puts it back.
		/// </summary>
		private string curPresetName;

		/// <summary>
		/// Initializes a new instance of the <see cref="SimDeviceSummaryView"/> class.
		/// </summary>
		/// <param name="logger">ILogger object.</param>
		/// <param name="calibrationHandler">Calibration Handler object.</param>
		public SimDeviceSummaryView(ILogger logger, ICalibrationHandler calibrationHandler)
		{
			this.InitializeComponent();
			this._logger = logger;
			this.DataContext = new StdSummaryViewModel(logger, calibrationHandler);
			// The weak messenger does not keep this view alive, so the registration ends with the
			// view without an explicit unregister.
			WeakReferenceMessenger.Default.Register<UpdatePresetNameEventArgs>(this, this.OnUpdateSourceProperty);
		}

		/// <summary>
		/// Updates PresetName Values on Save.
		/// </summary>
		/// <param name="recipient">recipient</param>
		/// <param name="obj">UpdatePresetNameEventArgs.</param>
		private void OnUpdateSourceProperty(object recipient, UpdatePresetNameEventArgs obj)
		{
			// If the Text property has no binding, GetBindingExpression returns null and nothing
			// is pushed.
			this.StdSumPresetName?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
		}

		/// <summary>
		/// Triggered when Device name in Edit mode
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Routed Args.</param>
		public void EditButtonClick(object sender, RoutedEventArgs e)
		{
			// Saved before the box becomes editable so that Escape can undo the whole edit.
			this.curPresetName = this.StdSumPresetName.Text;
			this.StdSumPresetName.IsReadOnly = false;
			this.StdSumPresetName.Focus();
			this.StdSumPresetName.SelectAll();

			this.UpdateSourceProperty(this.StdSumPresetName);
		}

		/// <summary>
		/// Triggered when Device name loses focus
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Routed Args.</param>
		private void StdSumPresetNameLostFocus(object sender, RoutedEventArgs e)
		{
			this.UpdateSourceProperty(sender);
			this.StdSumPresetName.IsReadOnly = true;
			CalibrationData.PresetName = this.StdSumPresetName.Text;
		}

		/// <summary>
		/// Triggered when Device name is in Edit mode
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Key Event Args.</param>
		private void StdSumPresetNameKeyDown(object sender, KeyEventArgs e)
		{
			// Escape the key down
			if (e.Key == Key.Escape)
			{
				this.StdSumPresetName.Text = this.curPresetName;
				this.StdSumPresetName.Select(0, 0);
				this.StdSumPresetName.IsReadOnly = true;
			}

			// Get out of edit mode Once user hits enter
			if (e.Key == Key.Return)
			{
				this.StdSumPresetName.IsReadOnly = true;
				this.StdSumPresetName.Select(0, 0);
			}

			// KeyDown fires before a typed character reaches Text, so while typing this value lags
			// one keystroke behind. Enter and Escape add no character, so after them it matches
			// the box.
			CalibrationData.PresetName = this.StdSumPresetName.Text;

			this.UpdateSourceProperty(sender);
		}

		/// <summary>
		/// Triggered when Device name key Up
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Key Event.</param>
		private void StdSumPresetNameKeyUp(object sender, KeyEventArgs e)
		{
			// Escape is skipped because KeyDown already restored the text and pushed it.
			if (e.Key != Key.Escape)
			{
				this.UpdateSourceProperty(sender);
			}
		}

		/// <summary>
		/// Update binding source.
		/// </summary>
		/// <param name="sender">sender.</param>
		private void UpdateSourceProperty(object sender)
		{
			((TextBox)sender)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
		}

		/// <summary>
		/// Dragging mouse down.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Mouse Event.</param>
		private void GridMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Ends editing like Enter but without pushing to the binding source; the text still
			// goes to CalibrationData.
			this.StdSumPresetName.IsReadOnly = true;
			this.StdSumPresetName.Select(0, 0);
			CalibrationData.PresetName = this.StdSumPresetName.Text;
		}

		private void ViewLoaded(object sender, RoutedEventArgs e)
		{
			(this.DataContext as StdSummaryViewModel)?.StdSummaryLoadedCommand?.Execute(null);
		}
	}
}
