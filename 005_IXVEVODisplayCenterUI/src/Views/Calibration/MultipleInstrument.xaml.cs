/*
 * Warns that several instruments are attached and lets the user go back or quit. Back hides this
 * window and re-shows the colour-instrument window given to the constructor. The close button ends
 * the whole walkthrough through CommonDialogHandler.
 */
using System.Diagnostics.Tracing;
using System.Windows;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for MultipleInstrument.xaml
    /// </summary>
    public partial class MultipleInstrument : Window
    {
        private readonly ILogger logger = null;
        /// <summary>
        /// Holds the ColorInstrumentWindow as a plain Window, because Back only needs to call Show
        /// on it.
        /// </summary>
        Window PreviousWindow;
        public MultipleInstrument(ILogger loggerInstance, ColorInstrumentWindow colorInstrumentWindow)
        {
            this.InitializeComponent();
            this.Owner = App.Current.MainWindow;
            this.logger = loggerInstance;
            this.PreviousWindow = colorInstrumentWindow;
            this.dialogHeader.Text = Utilities.GetWindowTitileBarText();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            this.logger.WriteLog(EventLevel.Informational, "MultipleInstrument:Back_Click");
            // Hidden rather than closed, so it can be shown again later.
            this.Hide();
            this.PreviousWindow.Show();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.logger.WriteLog(EventLevel.Informational, "MultipleInstrument:closeButton_Click");
            CommonDialogHandler.StopCalibrationWalkthrough();
        }
    }
}
