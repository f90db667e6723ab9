/*
 * Runs the start-up step for the calibration device. A progress ring stays on screen until the
 * view model reports that start-up is finished. The caller can hand over a ring that is already
 * showing, and this window then keeps it. Otherwise the window creates its own ring once it has
 * loaded, using the initializing text from resources. When the view model raises its completion
 * event, the ring is closed on the window's dispatcher and the handler unsubscribes, so it reacts
 * only once.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.Displays.Log;
using System;
using System.Windows;
using IXVEVO.DisplayCenter.UI.Resources;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for GoyaStarterView.xaml
    /// </summary>
    public partial class GoyaStarterView : Window
    {
        #region Variable Declaration
        /// <summary>
        /// Holds the ring this window will close, whether it was passed in or created in the Loaded
        /// handler; it is null again after completion.
        /// </summary>
        private ProgressRingView progressRing;
        private ILogger logger;
        private string progressMsg;
        #endregion

        #region properties
        /// <summary>
        /// Built in the constructor from the logger, monitor, handler and device data, then used as
        /// the data context.
        /// </summary>
        public GoyaStarterViewModel ViewModel { get; private set; }
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="monitor"></param>
        /// <param name="calibrationHandler"></param>
        /// <param name="goyadata"></param>
        /// <param name="existingProgressRing"></param>
        
        public GoyaStarterView(ILogger logger, MonitorDetail monitor, ICalibrationHandler calibrationHandler, GoyaData goyadata, ProgressRingView existingProgressRing = null)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.logger = logger;
            ViewModel = new GoyaStarterViewModel(logger, monitor, calibrationHandler, goyadata);
            DataContext = ViewModel;
            progressMsg = IXVEVO.DisplayCenter.UI.Resources.Resources.InitializingGoya;

            // A supplied ring is reused as is, so no Loaded handler is attached and no second ring
            // is created.
            if (existingProgressRing != null)
            {
                // Use the existing ProgressRingView if it's provided
                progressRing = existingProgressRing;
            }
            else
            {
                // Show the progress ring when the window is loaded if no existing one is provided
                this.Loaded += GoyaStarterView_Loaded;
            }

            // Subscribe to the initialization completion event
            ViewModel.GoyaStarterInitializationCompleted += OnGoyaStarterInitilizationCompleted;
        }

        /// <summary>
        /// GoyaStarterView_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GoyaStarterView_Loaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the ring's creation after the Loaded processing, so the ring
            // appears once this window is on screen.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                progressRing = new ProgressRingView(progressMsg, null, false);
                progressRing.Show();
            }));
        }

        /// <summary>
        /// Event raised when Goya starter initialization is completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGoyaStarterInitilizationCompleted(object sender, EventArgs e)
        {
            // The close is marshalled onto this window's dispatcher, so it works from whichever
            // thread raises the event.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The null check covers a completion that arrives before a ring exists or after it
                // was already closed.
                if (progressRing != null)
                {
                    progressRing.Close();
                    progressRing = null;
                }
            }));

            // Unsubscribing runs at once, before the queued close executes, so a second completion
            // event is not handled.
            ViewModel.GoyaStarterInitializationCompleted -= OnGoyaStarterInitilizationCompleted;
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.GoyaStarterLoadedCommand?.Execute(null);
        }

        private void ViewClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ViewModel.GoyaStarterClosingCommand?.Execute(null);
        }
    }
}
