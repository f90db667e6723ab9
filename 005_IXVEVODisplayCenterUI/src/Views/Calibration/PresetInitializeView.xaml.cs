/*
 * A host window with an empty grid that drives preset-detail loading through a
 * PresetInitializeViewModel. It subscribes to the view model's start and completed events. On
 * start it opens a modal wait window with the LoadCalibrationDetails text. On completion it closes
 * that wait window and then closes itself. The fromDriverInstall flag chooses which of the two
 * wait-window types is used. Every handler goes through Dispatcher.BeginInvoke, so the work runs
 * on this window's UI thread whichever thread raises the event.
 */
using System;
using System.Windows;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.Displays.Log;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for PresetInitializeView.xaml
    /// </summary>
    public partial class PresetInitializeView : Window
    {
        #region Fields

        private PresetInitializeProgressRing progressRing = null;

        private readonly ILogger _logger;

        private PresetInitializeAfterDriverInstall progressRingAfterDriverInstall = null;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the view model.
        /// </summary>
        public PresetInitializeViewModel ViewModel { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PresetInitializeView"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="serialNum">The serial number.</param>
        /// <param name="calibHandler">The calibration handler.</param>
        /// <param name="scalarManufacture">The scalar manufacture.</param>
        public PresetInitializeView(ILogger logger, string serialNum, ICalibrationHandler calibHandler, CalibrationEnums.MonitorScalarTypes scalarManufacture, bool fromDriverInstall)
        {
            this.InitializeComponent();
            _logger = logger;
            this.ViewModel = new PresetInitializeViewModel(logger, calibHandler, serialNum, scalarManufacture);
            this.DataContext = this.ViewModel;

            // Only one pair of handlers is attached, so each event creates or closes exactly one
            // kind of wait window.
            if (fromDriverInstall)
            {
                ViewModel.PresetViewInitializationStarted += PresetNameInitilizationAfterDriverStarted;
                ViewModel.PresetViewInitializationCompleted += PresetNameInitilizationAfterDriverCompleted;
            }
            else
            {
                ViewModel.PresetViewInitializationStarted += PresetNameInitilizationStarted;
                ViewModel.PresetViewInitializationCompleted += PresetNameInitilizationCompleted;
            }
        }

        /// <summary>
        /// This overload only loads the XAML. ViewModel stays null and no events are subscribed, so
        /// this instance never opens a wait window or closes itself.
        /// </summary>
        public PresetInitializeView(ILogger logger, string serialNum, CalibrationEnums.MonitorScalarTypes scalarManufacture)
        {
            this.InitializeComponent();
        }
        #endregion

        private void PresetNameInitilizationAfterDriverStarted(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // A null parent means no window is hidden, and false means the window can be
                // dragged rather than filling the screen.
                progressRingAfterDriverInstall = new PresetInitializeAfterDriverInstall(UI.Resources.Resources.LoadCalibrationDetails, null, false);
                if (Helpers.Calibration.GoyaSetterValue.GetHideUiStatus())
                {
                    // With the hide-UI status on, the size is set to 0 by 0. The modal loop still
                    // runs, but nothing visible appears.
                    progressRingAfterDriverInstall.Width = 0;
                    progressRingAfterDriverInstall.Height = 0;
                }
                // ShowDialog runs a nested message loop, so the queued completion callback can
                // still run during it and close this dialog.
                progressRingAfterDriverInstall.ShowDialog();
            }));
        }
        private void PresetNameInitilizationAfterDriverCompleted(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // This is null when no start callback has created a wait window, for example when
                // completion is raised without a start.
                if (progressRingAfterDriverInstall != null)
                {
                    progressRingAfterDriverInstall.Close();
                    progressRingAfterDriverInstall = null;
                }

                // Closes this host window as well, once loading has finished.
                Close();
            }));
        }


        private void PresetNameInitilizationStarted(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                progressRing = new PresetInitializeProgressRing(UI.Resources.Resources.LoadCalibrationDetails, null, false);
                if (Helpers.Calibration.GoyaSetterValue.GetHideUiStatus())
                {
                    progressRing.Width = 0;
                    progressRing.Height = 0;
                }
                // Blocks this dispatched callback until PresetNameInitilizationCompleted closes
                // the ring and sets the field back to null.
                progressRing.ShowDialog();
            }));
        }
        private void PresetNameInitilizationCompleted(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The field is cleared after closing, so a second completion does not close the
                // same window again.
                if (progressRing != null)
                {
                    progressRing.Close();
                    progressRing = null;
                }

                Close();
            }));
        }

        private void ViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.PresetInitializeViewLoadedCommand?.Execute(null);
        }
    }
}
