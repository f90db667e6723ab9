/*
 * Shows a status alert dialog owned by the main window; callers pick the screen with
 * StatusAlertScreen, which the view model handles.
 */
namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
	using System.Windows;
	using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

	/// <summary>
	/// Dialog box for calibration.
	/// </summary>
	public partial class StatusAlertDialogView : Window
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StatusAlertDialogView"/> class.
		/// </summary>
		/// <param name="previousWindow">Window object.</param>
		public StatusAlertDialogView(Window previousWindow = null)
		{
			this.InitializeComponent();
			this.Owner = Application.Current.MainWindow;
			this.ViewModel = new StatusAlertDialogViewViewModel(previousWindow);
			this.DataContext = this.ViewModel;
			// Must follow InitializeComponent, which creates the embedded statusScreen control, so
			// the dialog's view model can reach that control's view model.
			this.ViewModel.StatusScreen = this.statusScreen.ViewModel;
		}

		/// <summary>
		/// Gets a view model for this window.
		/// </summary>
		public StatusAlertDialogViewViewModel ViewModel { get; private set; }

		/// <summary>
		/// Specify Status Screen Id.
		/// </summary>
		/// <param name="StatusScreenID">Status Screen Id.</param>
		public void StatusAlertScreen(int StatusScreenID)
		{
			// Only forwards the ID; how it maps to a screen is up to the view model.
			this.ViewModel.StatusAlertScreen(StatusScreenID);
		}

		private void ViewLoaded(object sender, RoutedEventArgs e)
		{
			this.ViewModel.StatusAlertDialogLoadedCommand?.Execute(null);
		}
	}
}
