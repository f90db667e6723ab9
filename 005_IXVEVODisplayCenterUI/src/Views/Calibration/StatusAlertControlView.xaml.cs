/*
 * Hosts a status alert whose view model is created with the control and used as its data context;
 * the containing dialog reads that view model through ViewModel.
 */
namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
	using System.Windows;
	using System.Windows.Controls;
	using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;

	/// <summary>
	/// Status Alert User Control.
	/// </summary>
	public partial class StatusAlertControlView : UserControl
	{
		/// <summary>
		/// Gets the View Model for this StatusAlertControlView.
		/// </summary>
		public StatusAlertControlViewModel ViewModel { get; } = new StatusAlertControlViewModel();

		/// <summary>
		/// Initializes a new instance of the <see cref="StatusAlertControlView"/> class.
		/// </summary>
		public StatusAlertControlView()
		{
			this.InitializeComponent();
			this.DataContext = this.ViewModel;
		}
	}
}
