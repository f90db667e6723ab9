/*
 * Shows the calibration error dialog above the main window and can show a supplied message, which
 * it also logs. Closing it with its button stops the whole calibration walkthrough before the
 * dialog closes. Pressing the left mouse button anywhere on the window lets the user drag it.
 */
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Input;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ErrorWindowView.xaml
    /// </summary>
    public partial class ErrorWindowView : Window
    {
        private readonly ILogger logger;
        /// <summary>
        /// Leaves messageText as defined in XAML, so the dialog shows its default wording.
        /// </summary>
        public ErrorWindowView(ILogger loggerInstance)
        {
            InitializeComponent();
            // Setting the main window as owner keeps the dialog above it and ties its lifetime to
            // it.
            Owner = Application.Current.MainWindow;
            logger = loggerInstance;
        }

        public ErrorWindowView(ILogger loggerInstance, string message)
        {
            InitializeComponent();
            logger = loggerInstance;
            Owner = Application.Current.MainWindow;
            messageText.Text = message;
            logger.WriteLog(EventLevel.Informational, "Displaying ErrorWindow with " + message);
        }

        /// <summary>
        /// Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, "ErrorWondow closed");
            // The walkthrough is stopped before Close, so the rest of the walkthrough is shut down
            // whenever the user dismisses the error.
            CommonDialogHandler.StopCalibrationWalkthrough();
            this.Close();
        }

        /// <summary>
        /// Mouse Event For Window Moving
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, which holds because it runs from
            // the left-button-down handler.
            this.DragMove();
        }
    }
}
