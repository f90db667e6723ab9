/*
 * Tells the user that the measuring instrument was disconnected. Back hides this window and shows
 * again the colour instrument window it was created from. Close stops the whole calibration
 * walkthrough.
 */
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.Displays.Log;
using System.Diagnostics.Tracing;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for InstrumentDisconnectedWindow.xaml
    /// </summary>
    public partial class InstrumentDisconnectedWindow : Window
    {
        #region variable declaration
        /// <summary>
        /// Typed as Window, but the constructor accepts only a ColorInstrumentWindow, so it always
        /// holds one or null.
        /// </summary>
        Window PreviousWindow;
        private readonly ILogger logger;
        #endregion
        
        #region constructor
        /// <summary>
        /// Constructor for InstrumentDisconnectedWindow
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="prevWindow"></param>
        public InstrumentDisconnectedWindow(ILogger loggerInstance, ColorInstrumentWindow prevWindow)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            logger = loggerInstance;
            PreviousWindow = prevWindow;
            // The title bar text comes from the shared utility, so it matches the other
            // walkthrough dialogs.
            dialogHeader.Text = Utilities.GetWindowTitileBarText();
        }
        #endregion
        
        #region private methods
        private void Back_Click(object sender, RoutedEventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, $"{nameof(InstrumentDisconnectedWindow)}:Back_Click");
            // Hiding first and then showing the stored window keeps one walkthrough step on
            // screen; prevWindow must not be null, since it is used here without a check.
            this.Hide();
            PreviousWindow.Show();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, $"{nameof(InstrumentDisconnectedWindow)}:closeButton_Click");
            // Stops the walkthrough instead of closing only this window, so every step of the
            // walkthrough is ended together.
            CommonDialogHandler.StopCalibrationWalkthrough();
        }
        #endregion

    }
}
