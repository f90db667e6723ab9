/*
 * Lets the user pick one simulated device from a list and reacts to the download status reported
 * by the calibration handler. Each status change shows or closes a modal progress dialog. Outcomes
 * rebuild the radio-button list from the view model's device names and show a status text and
 * image for five seconds. Checking a radio button writes the matching name to the view model's
 * SelectedDevice. Handlers attached in the constructor are detached when the window is closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;
using DisplayCenterResource = IXVEVO.DisplayCenter.UI.Resources.Resources;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
	/// <summary>
	/// Simulate Device Dialog.
	/// </summary>
	public partial class SimulateDeviceView : Window
	{
		/// <summary>
		/// Instantiate the logger.
		/// </summary>
		private readonly ILogger logger;
		/// <summary>
		/// Current progress dialog, or null when none is open; set and cleared only inside
		/// dispatcher callbacks.
		/// </summary>
		private ProgressRingView progressDialog;

		private ICalibrationHandler calibrationHandler;

		/// <summary>
		/// Initializes a new instance of the <see cref="SimulateDeviceView"/> class.
		/// </summary>
		/// <param name="loggerInstance">ILogger object.</param>
		/// <param name="calibHandler">ICalibrationHandler object.</param>
		/// <param name="previousWindow">Previous Window object.</param>
		public SimulateDeviceView(ILogger loggerInstance, ICalibrationHandler calibHandler, Window previousWindow = null)
		{
			this.InitializeComponent();
			this.calibrationHandler = calibHandler;
			// Owned by the main window regardless of previousWindow, which goes only to the view
			// model.
			this.Owner = Application.Current.MainWindow;
			this.logger = loggerInstance;
			this.ViewModel = new SimulateDeviceViewModel(previousWindow, calibHandler, loggerInstance);
			this.DataContext = this.ViewModel;
			// Both handlers are removed in OnSimulateDeviceWindowClosing; until then the
			// calibration handler's event keeps a reference to this window.
			this.calibrationHandler.SimDeviceDownloadHandlerStatusChanged += this.OnSimulatedDeviceDownloadStatusChanged;
			this.ViewModel.PopulateSimulatedDevices += this.OnPopulateSimulatedDevices;
		}

		/// <summary>
		/// Gets SimulateDevice ViewModel.
		/// </summary>
		public SimulateDeviceViewModel ViewModel { get; private set; }

		/// <summary>
		/// Populate Simulated devices on Source change event trigger.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Event Arguments.</param>
		private void OnPopulateSimulatedDevices(object sender, EventArgs e)
		{
			this.ReloadDevices();
		}

		/// <summary>
		/// Trigger the progress Dialog on Download Status and respond to the status changes.
		/// </summary>
		/// <param name="Status">Status of Current Download.</param>
		private void OnSimulatedDeviceDownloadStatusChanged(CalibrationEnums.DownloadStatus Status)
		{
			// Downloading opens the progress dialog and every other status closes it. The three
			// named outcomes also reload devices, directly or through the view model, and show a
			// status line.
			switch (Status)
			{
				case CalibrationEnums.DownloadStatus.Downloading:
					this.ShowProgressDialog();
					break;

				case CalibrationEnums.DownloadStatus.DownloadSuccessful:
					this.CloseProgressDialog();
					this.ShowSuccessStatus();
					// ReloadDevices is not called in this case, so the buttons are rebuilt here
					// only through PopulateSimulatedDevices.
					this.ViewModel.LoadSimulatedDevices();
					break;

				case CalibrationEnums.DownloadStatus.ConnectionError:
					this.ReloadDevices();
					this.CloseProgressDialog();
					this.ShowNetWorkNotConnectedError();
					break;
				case CalibrationEnums.DownloadStatus.CheckForDownload:
					this.ReloadDevices();
					this.CloseProgressDialog();
					this.ShowUnableToUpdateListError();
					break;

				// Any other status only closes a dialog that may be open.
				default:
					this.CloseProgressDialog();
					break;
			}
		}

		/// <summary>
		/// Reloads Available Simulated Devices.
		/// </summary>
		private void ReloadDevices()
		{
			// Reads the names at call time; a null list just leaves both columns empty.
			List<string> devices = this.ViewModel.SimulatedDevice;
			int index = 0;

			/* clear all previous ui view components*/
			this.DevicesStackPanel1.Children.Clear();
			this.DevicesStackPanel2.Children.Clear();

			devices?.ForEach(device =>
			{
				// FindResource throws if either style key cannot be found, while the 'as' cast
				// gives a null style for a resource of another type.
				Style textblockstyle = this.FindResource("CustomStyle") as Style;
				TextBlock customText = new TextBlock { Text = device, Style = textblockstyle };
				Style radiobuttonStyle = this.FindResource("RadioButtonStyle") as Style;

				// Name and Tag get the index before the increment below, so the first device is
				// RadioButton0 with Tag 0.
				RadioButton deviceButton = new RadioButton()
				{
					Content = customText,
					IsChecked = false,
					GroupName = "Devices",
					Name = string.Format("RadioButton{0}", index),
					Tag = index,
					Margin = new Thickness(0, 20, 0, 0),
					Style = radiobuttonStyle
				};

				deviceButton.Checked += this.DeviceRadioButtonChecked;
				// Alternates columns by position: for devices A, B, C, A (index 0) and C (index 2)
				// go to the left panel and B (index 1) to the right.
				if (index++ % 2 == 0)
				{
					this.DevicesStackPanel1.Children.Add(deviceButton);
					// Returns only from this lambda call, so ForEach moves on to the next device.
					return;
				}

				this.DevicesStackPanel2.Children.Add(deviceButton);
			});
		}

		/// <summary>
		/// Show Progress Dialog.
		/// </summary>
		private void ShowProgressDialog()
		{
			// Queuing the work on the dispatcher keeps it on the UI thread. Same-priority
			// callbacks run in order, so a close queued after this runs after the dialog is
			// created.
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				this.logger.WriteLog(EventLevel.Informational, "SimulatedDevicesView - Started ProgressWindow");
				// The owner is looked up by name; SimulateDeviceWin is this window's x:Name in its
				// XAML.
				this.progressDialog = new ProgressRingView(DisplayCenterResource.SimulateDevice, CommonDialogHandler.GetWindow("SimulateDeviceWin"), false);
				// ShowDialog blocks this callback until the dialog closes, but its nested message
				// loop still runs the queued CloseProgressDialog callback.
				this.progressDialog.ShowDialog();
			}));
		}

		/// <summary>
		/// Close Progress Dialog.
		/// </summary>
		private void CloseProgressDialog()
		{
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				// A close with no open dialog, as for a first status other than Downloading, does
				// nothing.
				this.progressDialog?.Close();
				this.progressDialog = null;
				this.logger.WriteLog(EventLevel.Informational, "SimulatedDevicesView - ProgressWindow Closed");
			}));
		}

		/// <summary>
		/// Target Device selection.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Event Arguments.</param>
		private void DeviceRadioButtonChecked(object sender, RoutedEventArgs e)
		{
			RadioButton radioButton = sender as RadioButton;
			TextBlock textBlock = radioButton?.Content as TextBlock;
			// Matches by exact, case-sensitive text; if no name matches, SelectedDevice becomes
			// null.
			this.ViewModel.SelectedDevice = this.ViewModel.SimulatedDevice?.FirstOrDefault(x => x.Equals(textBlock?.Text, StringComparison.Ordinal));
		}

		/// <summary>
		/// Show Success Status Text.
		/// </summary>
		private void ShowSuccessStatus()
		{
			// Runs on a pool thread so the five-second wait blocks neither the UI nor the event
			// source; UI changes are queued back to the dispatcher.
			Task.Factory.StartNew(() =>
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					Style style = this.FindResource("SimDeviceSuccessStatusTextStyle") as Style;
					this.statusTextBox.Style = style;
					this.statusTextBox.Text = DisplayCenterResource.SimulatedDeviceStatusSuccess;
					this.statusImage.Visibility = Visibility.Visible;
					string strImgPath = "/Assets/Calibration/SimDevicesDownloaded.png";
					this.ShowImage(strImgPath);
				}));
				Thread.Sleep(5000);
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					// Hidden rather than Collapsed, so the image keeps its layout space after the
					// first alert.
					this.statusImage.Visibility = Visibility.Hidden;
					this.statusTextBox.Text = string.Empty;
				}));
			}, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		/// <summary>
		/// Show Network Not Connected Error Text.
		/// </summary>
		private void ShowNetWorkNotConnectedError()
		{
			// Same show, wait and clear pattern as ShowSuccessStatus, with the network error text
			// and error image.
			Task.Factory.StartNew(() =>
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					Style style = this.FindResource("SimDeviceSuccessStatusTextStyle") as Style;
					this.statusTextBox.Style = style;
					this.statusTextBox.Text = DisplayCenterResource.SimulatedDeviceStatusNetworkError;
					this.statusImage.Visibility = Visibility.Visible;
					string strImgPath = "/Assets/Calibration/SimDevicesDownloadError.png";
					this.ShowImage(strImgPath);
				}));
				Thread.Sleep(5000);
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					this.statusImage.Visibility = Visibility.Hidden;
					this.statusTextBox.Text = string.Empty;
				}));
			}, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		/// <summary>
		/// Show Checking for downloads Network Not Connected Error Text.
		/// </summary>
		private void ShowUnableToUpdateListError()
		{
			// Same pattern again, with the unable-to-update text; it shares the error image with
			// the network error.
			Task.Factory.StartNew(() =>
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					Style style = this.FindResource("SimDeviceSuccessStatusTextStyle") as Style;
					this.statusTextBox.Style = style;
					this.statusTextBox.Text = DisplayCenterResource.SimulatedDeviceStatusUnableToUpdate;
					this.statusImage.Visibility = Visibility.Visible;
					string strImgPath = "/Assets/Calibration/SimDevicesDownloadError.png";
					this.ShowImage(strImgPath);
				}));

				Thread.Sleep(5000);
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					this.statusImage.Visibility = Visibility.Hidden;
					this.statusTextBox.Text = string.Empty;
				}));
			}, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
		}

		/// <summary>
		/// SimulateDevice Window is closing, detach from events.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">Data event arguments.</param>
		private void OnSimulateDeviceWindowClosing(object sender, CancelEventArgs e)
		{
			// Uses the same handler methods the constructor attached, so the removals match those
			// subscriptions.
			this.ViewModel.PopulateSimulatedDevices -= this.OnPopulateSimulatedDevices;
			this.calibrationHandler.SimDeviceDownloadHandlerStatusChanged -= this.OnSimulatedDeviceDownloadStatusChanged;
		}

		private void ShowImage(string strImgPath)
		{
			// A null or empty path leaves the current image unchanged.
			if (!string.IsNullOrEmpty(strImgPath))
			{
				BitmapImage bitmap = new BitmapImage();
				bitmap.BeginInit();
				bitmap.UriSource = new Uri(strImgPath, UriKind.Relative);
				bitmap.EndInit();
				this.statusImage.Source = bitmap;
			}
		}

		private void ViewLoaded(object sender, RoutedEventArgs e)
		{
			this.ViewModel.SimDevicesLoadedCommand?.Execute(null);
		}
	}
}
