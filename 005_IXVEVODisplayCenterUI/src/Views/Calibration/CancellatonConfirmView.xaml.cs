/*
 * Asks the user to confirm cancelling the calibration wizard. The constructor hides the calling
 * wizard window and picks a header from the current calibration mode and type. OK closes the
 * dialog with a true result, while Cancel and the close button show the calling window again.
 */
using System.Windows;
using System.Windows.Input;

using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for CancellatonConfirmView.xaml
    /// </summary>
    public partial class CancellatonConfirmView : Window
    {
        /// <summary>
        /// The wizard window that stays hidden while this dialog is up; it may be null, hence the
        /// null-conditional calls.
        /// </summary>
        private Window parentWindow;

        public CancellatonConfirmView(Window parentWindow = null, bool topMost = false)
        {
            this.InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            this.parentWindow = parentWindow;

            // Topmost is only raised here and never cleared, so passing false leaves Topmost at
            // whatever InitializeComponent set.
            if (topMost)
            {
                this.Topmost = topMost;
            }

            // Default header for creating a new calibration; it is kept when the mode is neither
            // Recalibrate nor Modify.
            string wlcomeHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.CreateNewWelcomeHeader;

            if (CalibrationOptions.CalibrationMode == (uint)CalibrationMode.Recalibrate)
            {
                wlcomeHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.RecalibrateInstrument;
            }
            else if (CalibrationOptions.CalibrationMode == (uint)CalibrationMode.Modify)
            {
                // The type string is matched case-sensitively, so "std" or any unknown type falls
                // through to the generic modify header.
                switch (CalibrationData.CalibrationType)
                {
                    case "STD":
                        {
                            wlcomeHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.ModifyColorCalibrationHeader;
                            break;
                        }

                    case "USECASE":
                        {
                            wlcomeHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.ModifyUsecaseProfileHeader;
                            break;
                        }

                    case "SIMULATE":
                        {
                            wlcomeHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.SimulateDeviceHeader;
                            break;
                        }

                    default:
                        {
                            wlcomeHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.ModifyWelcomeHeader;
                            break;
                        }
                }
            }

            Header.Text = wlcomeHeader;
            this.parentWindow?.Hide();
        }

        /// <summary>
        /// Ok Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog and makes ShowDialog return true, which
            // requires the window to have been opened with ShowDialog; the parent window is not
            // shown again on this path.
            DialogResult = true;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Cancel Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Brings back the wizard window that the constructor hid.
            this.parentWindow?.Show();
        }

        /// <summary>
        /// Close Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.parentWindow?.Show();
        }
    }
}
