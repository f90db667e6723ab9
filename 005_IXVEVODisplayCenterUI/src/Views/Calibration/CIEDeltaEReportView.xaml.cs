/*
 * Shows the validation report with a chromaticity graph and a colour-error graph. The window hides
 * itself and shows a modal progress ring. SetValidationData then builds the delta E graph for SDR
 * or the delta E ITP graph for HDR, and uses the error values to decide whether to offer
 * recalibration. Each graph's loaded event sets a flag, and the progress ring closes and the
 * report appears only once both flags are set; closing the window detaches these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using CommunityToolkit.Mvvm.Messaging;

using IXVEVO.Displays.Log;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.UI.Constants;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.DisplayCenter.UI.Views.Calibration.Graph;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for CIEDeltaEReportView.xaml
    /// </summary>
    public partial class CIEDeltaEReportView : Window
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger logger;

        private ProgressRingView progressDialog;
        /// <summary>
        /// Each flag only goes from false to true; CloseProgressDialog acts once both are true,
        /// whichever graph finishes last.
        /// </summary>
        private volatile bool deltaEGraphLoaded;
        private volatile bool cieGraphLoaded;
        /// <summary>
        /// Limit for SDR delta E. A pattern is flagged only when it is strictly above the limit, so
        /// 3.0 passes and 3.01 triggers the recalibration prompt.
        /// </summary>
        private const double maxDeltaEthreshhold = 3;
        /// <summary>
        /// Same rule for HDR delta E ITP values: 8.0 passes, and anything above it fails.
        /// </summary>
        private const double maxDeltaEITPthreshhold = 8;
        private bool isHdr;
        private DeltaEItpGraph deltaEItpGraph;
        private DeltaEGraph deltaEGraph;

        /// <summary>
        /// Initializes a new instance of the <see cref="CIEDeltaEReportView"/> class.
        /// </summary>
        /// <param name="loggerInstance"></param>
        /// <param name="isHdr"></param>
        public CIEDeltaEReportView(ILogger loggerInstance, bool isHdr)
        {
            InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            this.logger = loggerInstance;
            this.logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Initializing CIEDeltaEReportView");

            // Hide the main window while the progress window is shown
            Hide();

            // Queued on the dispatcher rather than shown directly, so the constructor returns
            // before the modal progress loop starts.
            ShowProgressDialog();

            ViewModel = new CIEDeltaEReportViewModel(isHdr);
            DataContext = ViewModel;
            cieGraph.CIEGraphLoaded += OnCIEGraphLoaded;

            this.isHdr = isHdr;
        }

        public CIEDeltaEReportViewModel ViewModel { get; private set; }

        public void SetValidationData(List<ValidationData> validationData)
        {
            // The chromaticity graph and the delta graph both receive the full list; only the
            // limit check uses the filtered copy.
            cieGraph.ValidationData = validationData;

            // Works on a copy, so removing the extra patterns changes neither the list the graphs
            // plot nor the caller's list.
            List<ValidationData> validationDataBasedOnPatterns = new(validationData);
            // Patterns named in additionalPatternsToRemove are still plotted but never trigger the
            // recalibration prompt.
            validationDataBasedOnPatterns.RemoveAll(x => CalibrationConstants.additionalPatternsToRemove.Contains(x.Name));

            bool maxDeltaEthreshholdExists = false;

            if (isHdr == true)
            {
                deltaEItpGraph = new();
                deltaEItpGraph.DeltaEItpGraphLoaded += OnDeltaEGraphLoaded;
                deltaEItpGraph.ValidationData = validationData;
                deltaGraph.Children.Add(deltaEItpGraph);
                // For HDR, a single pattern above 8 is enough to show the recalibration prompt.
                maxDeltaEthreshholdExists = validationDataBasedOnPatterns.Exists(x => x.DeltaEItp > maxDeltaEITPthreshhold);
            }
            else
            {
                deltaEGraph = new();
                deltaEGraph.DeltaEGraphLoaded += OnDeltaEGraphLoaded;
                deltaEGraph.ValidationData = validationData;
                deltaGraph.Children.Add(deltaEGraph);
                maxDeltaEthreshholdExists = validationDataBasedOnPatterns.Exists(x => x.DeltaE > maxDeltaEthreshhold);
            }

            // Any pattern above the limit swaps Done for Recalibrate and Cancel and shows the
            // alert icon along with the matching SDR or HDR explanation text.
            if (maxDeltaEthreshholdExists == true)
            {
                AlertInfoIcon.Visibility = Visibility.Visible;
                RecalibrationTextMain.Visibility = Visibility.Visible;
                GraphHeader.Text = IXVEVO.DisplayCenter.UI.Resources.Resources.Recalibwanted;
                DoneButton.Visibility = Visibility.Hidden;
                RecalibrateButton.Visibility = Visibility.Visible;
                if (isHdr == true)
                {
                    RecalibrationText.Visibility = Visibility.Hidden;
                    HDRRecalibrationErrorText.Visibility = Visibility.Visible;
                }
                else
                {
                    HDRRecalibrationErrorText.Visibility = Visibility.Hidden;
                    RecalibrationText.Visibility = Visibility.Visible;
                }
                CancelButton.Visibility = Visibility.Visible;
                // Picks the alert image for the current light or dark theme; the relative URI
                // resolves against the application's resources.
                var imgPath = CalibrationOptions.IsLightTheme ? "/Assets/Calibration/Light/alertlight.png" : "/Assets/Calibration/alertdark.png";
                var uriSource = new Uri(imgPath, UriKind.Relative);
                AlertInfoIcon.Source = new BitmapImage(uriSource);
            }
            else
            {
                AlertInfoIcon.Visibility = Visibility.Hidden;
                DoneButton.Visibility = Visibility.Visible;
                RecalibrateButton.Visibility = Visibility.Hidden;
                CancelButton.Visibility = Visibility.Hidden;
            }

            // Broadcast only after the visibilities are set, to any recipient registered for
            // ValidationDataBoundEventArgs.
            WeakReferenceMessenger.Default.Send(new ValidationDataBoundEventArgs());
        }

        private void OnDeltaEGraphLoaded(object sender, EventArgs e)
        {
            deltaEGraphLoaded = true;
            CloseProgressDialog();
        }

        private void OnCIEGraphLoaded(object sender, EventArgs e)
        {
            cieGraphLoaded = true;
            CloseProgressDialog();
        }

        private void ShowProgressDialog()
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.progressDialog = new ProgressRingView(IXVEVO.DisplayCenter.UI.Resources.Resources.InitializingCIEDeltaEReportScreen, null, false);
                this.progressDialog.ShowDialog();
            }), System.Array.Empty<object>());
        }

        private void CloseProgressDialog()
        {
            // Called from both loaded handlers; only the call that finds both flags set goes on,
            // so the first graph to finish does nothing here.
            if (this.cieGraphLoaded && this.deltaEGraphLoaded)
            {
                // Marshalled to the dispatcher so the window and the progress ring are always
                // touched on the UI thread, whichever thread raised the event.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Show();
                    this.progressDialog?.Close();
                    // Cleared so that a later close passes through the null-conditional call as a
                    // no-op.
                    this.progressDialog = null;
                    this.logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "CIEDeltaEReportView - ProgressWindow Closed");
                }), System.Array.Empty<object>());
            }
        }

        private void OnCIEDeltaEReportClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "CIEDeltaEReportVieModel - Unregistering events as part dialog close");
            // Detaches from whichever graph SetValidationData created for this mode, so that
            // method must have run before the window closes.
            if (isHdr == true)
            {
                deltaEItpGraph.DeltaEItpGraphLoaded -= OnDeltaEGraphLoaded;
            }
            else
            {
                deltaEGraph.DeltaEGraphLoaded -= OnDeltaEGraphLoaded;
            }
            cieGraph.CIEGraphLoaded -= OnCIEGraphLoaded;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
