/*
 * Shows a failure page with a header, a message and a retry button, whose texts are localized
 * resource strings picked by the constructor used. The one-argument constructor shows the
 * monitor-load texts. The three-argument constructor logs the event, finds the open main window
 * and shows the on-screen-menu texts. Both keep the logger and the main view model, which the
 * retry handler uses to log and to request navigation back to the device page.
 */
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.ViewModels;
using System.Diagnostics.Tracing;
using System.Windows;
using System.Windows.Controls;
namespace IXVEVO.DisplayCenter.UI.Views
{
    /// <summary>
    /// MonitorCapabilityError View/UI
    /// </summary>
    public partial class MonitorCapabilityError : UserControl
    {
        private IXVEVO.Displays.Log.ILogger logger = null;
        private MainWindowViewModel mainWindowViewModel;
        /// <summary>
        /// Assigned only by the constructor that takes a status flag, and only if a MainWindow is
        /// open; otherwise it stays null.
        /// </summary>
        private readonly MainWindow mainWindow;

        /// <summary>
        /// Monitor capabilities load error constructor
        /// </summary>
        /// <param name="loggerInstance"></param>
        public MonitorCapabilityError(IXVEVO.Displays.Log.ILogger loggerInstance,MainWindowViewModel mainWindowViewModelinst)
        {
            // Must run first, because the named TextBlocks used below are created from the XAML
            // here.
            InitializeComponent();
            logger = loggerInstance;
            mainWindowViewModel = mainWindowViewModelinst;
            ErrorMessageHeader.Text = IXVEVO.DisplayCenter.UI.Resources.Resources.MonitorLoadErrorHeader;
            ErrorMessageText.Text = IXVEVO.DisplayCenter.UI.Resources.Resources.MonitorLoadErrorMessage;
        }


        /// <summary>
        /// Panel control error load constructor
        /// </summary>
        /// <param name="status">
        /// Is True when OSD capabilities load failed.
        /// Is False when monitor capabilities load failed.
        /// </param>
        /// <param name="loggerInstance"></param>
        /// <param name="mainWindowViewModelinst"></param>
        public MonitorCapabilityError(bool status, IXVEVO.Displays.Log.ILogger loggerInstance,MainWindowViewModel mainWindowViewModelinst)
        {
            InitializeComponent();

            logger = loggerInstance;
            mainWindowViewModel = mainWindowViewModelinst;
            logger.WriteLog(EventLevel.Informational, "Monitor OSD open Error window");
            // Scans the application's open windows and keeps the first MainWindow found.
            WindowCollection allWindows = Application.Current.Windows;
            foreach(Window window in allWindows)
            {
                if(window is MainWindow) 
                {
                    mainWindow = (MainWindow)window;
                    break;
                }
            }
            ErrorMessageHeader.Text = IXVEVO.DisplayCenter.UI.Resources.Resources.OSDOpenErrorHeader;
            ErrorMessageText.Text = IXVEVO.DisplayCenter.UI.Resources.Resources.OSDOpenErrorMessage;
        }

        /// <summary>
        /// Handles the retry button's Click from the XAML; it reloads nothing itself and leaves the
        /// page switch to the main view model's page-change event, passing the device view page
        /// type.
        /// </summary>
        private void DisplayRetry(object sender, RoutedEventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, "Re enumerating displays");
            mainWindowViewModel.InvokePageChangeEvent(PageType.DeviceView);
        }
    }
}
