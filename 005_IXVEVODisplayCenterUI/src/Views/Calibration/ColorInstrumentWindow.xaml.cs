/*
 * First step of instrument calibration: this window binds to itself and picks its description from
 * the shared CalibrationOptions. Connect hides the window, queues a modal progress ring and asks
 * the calibration handler to detect a colorimeter. The handler answers through
 * MeterDetectionSucceeded or MeterDetectionFailed. Either answer closes the ring and opens the
 * next dialog, passing this window along as the previous one. The Without Instrument button opens
 * an instrument-less path for modes 1 and 2. The supported-instrument list is an overlay shown
 * over a blurred, disabled grid.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.Displays.Log;
using System;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using ColoriMeterTypes = IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.ColoriMeterTypes;
using MonitorScalarTypes = IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums.MonitorScalarTypes;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for ColorInstrumentWindow.xaml
    /// </summary>
    public partial class ColorInstrumentWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The ring is created in a queued dispatcher call in ConnectInstrument_ButtonClick and
        /// closed and nulled by either detection handler, so a later result finds it null and skips
        /// closing.
        /// </summary>
        private ProgressRingView progressView;
        private readonly ILogger logger;
        private ICalibrationHandler calibrationHandler;
        private MonitorDetail monitorDetail;
        /// <summary>
        /// This is created on the first detection failure and reused on later failures, so the same
        /// window is shown each time.
        /// </summary>
        private InstrumentDisconnectedWindow noInstrumentDetected;

        /// <summary>
        /// Binding property for close button command
        /// </summary>
        public CommunityToolkit.Mvvm.Input.RelayCommand CloseButtonCommand { get; private set; }

        private string instrumentDescription;
        /// <summary>
        /// Binding property for instrument description
        /// </summary>
        public string InstrumentDescription
        {
            get
            {
                return instrumentDescription;
            }
            set
            {
                instrumentDescription = value;
                // The name must match the property so the bound description text refreshes.
                OnPropertyChanged("InstrumentDescription");
            }
        }


        /// <summary>
        /// Constructor for initializing ColorInstrumentWindow
        /// </summary>
        public ColorInstrumentWindow(ILogger loggerInstance, ICalibrationHandler calibrationHandler, MonitorDetail monitor)
        {
            InitializeComponent();
            this.Owner = App.Current.MainWindow;
            logger = loggerInstance;
            this.calibrationHandler = calibrationHandler;
            monitorDetail = monitor;
            dialogHeader.Text = Utilities.GetWindowTitileBarText();
            // The XAML binds to this window itself, for InstrumentDescription and
            // CloseButtonCommand.
            DataContext = this;
            CloseButtonCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(CloseButtonExecute);
            GetInstrumentDescription();
            // Detection results arrive only through these two events, raised by the handler after
            // DetectColoriMeter.
            calibrationHandler.MeterDetectionFailed += MeterDetectionFailed;
            calibrationHandler.MeterDetectionSucceeded += MeterDetectionSucceed;
            // Unsubscribing on Closing stops later detection events from reaching this window.
            Closing += (s, e) =>
            {
                calibrationHandler.MeterDetectionSucceeded -= MeterDetectionSucceed;
                calibrationHandler.MeterDetectionFailed -= MeterDetectionFailed;
            };
        }

        /// <summary>
        /// Executes on Color Meter Detection Succeed
        /// </summary>
        /// <param name="meterCode">MeterCode</param>
        private void MeterDetectionSucceed(int meterCode)
        {
            // A code with no named member still casts, matches none of the tests below and ends in
            // the final else branch.
            ColoriMeterTypes meterName = (ColoriMeterTypes)meterCode;
            logger.WriteLog(EventLevel.Informational, string.Format("Calibration Event: Meter Detection Succeed Meter: {0}", meterName));
            // BeginInvoke queues the ring's closing on the UI thread instead of waiting for it, so
            // the next dialog below is created without waiting for the ring to close.
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (progressView != null)
                {
                    progressView.Close();
                    progressView = null;
                }
            }));
            // The i1Pro opens I1ProInstrumentDetectedView; a UDP sensor or Spyder opens
            // InstrumentDetected with the meter type; Unknown opens MultipleInstrument, without
            // the calibration handler; any other value opens InstrumentSuccessful. Each receives
            // this window.
            if (ColoriMeterTypes.X_Rite_i1Pro == meterName)
            {
                I1ProInstrumentDetectedView i1ProDetectedInstrumentView = new I1ProInstrumentDetectedView(logger, calibrationHandler, this);
                i1ProDetectedInstrumentView.Show();
                return;
            }
            else if (ColoriMeterTypes.UDP_Enabled_Sensor == meterName || ColoriMeterTypes.Datacolor_Spyder == meterName)
            {
                InstrumentDetected instrumentDetectedView = new InstrumentDetected(meterName, calibrationHandler, logger, this); 
                instrumentDetectedView.Show();
            }
            else if (ColoriMeterTypes.Unknown == meterName)
            {
                MultipleInstrument multipleInstrument = new MultipleInstrument(logger, this);
                multipleInstrument.Show();
                return;
            }
            else
            {
                InstrumentSuccessful instrumentSuccessfulView = new InstrumentSuccessful(logger, calibrationHandler, this);
                instrumentSuccessfulView.Show();
            }
        }

        /// <summary>
        /// Executes on Color Meter Detection Failed
        /// </summary>
        /// <param name="meterCode">MeterCode</param>
        private void MeterDetectionFailed(int meterCode)
        {
            // The meter code is not used on failure; only the fact of failure is logged.
            logger.WriteLog(EventLevel.Error, "Calibration Event: Meter Detection Failed ");
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (progressView != null)
                {
                    progressView.Close();
                    progressView = null;
                }
                // This window stays hidden while the disconnected window shows, and that window
                // receives this one as the window to go back to.
                Hide();
                if (noInstrumentDetected == null)
                {
                    noInstrumentDetected = new InstrumentDisconnectedWindow(logger, this);
                }
                noInstrumentDetected.Show();
            }));
        }

        /// <summary>
        /// Method to set Instrument Description
        /// </summary>
        private void GetInstrumentDescription()
        {
            // Mode 4 gives the validate text. The next test reads as (mode 3 and not 4) or mode 5,
            // so modes 3 and 5 give the recalibrate text. Any other mode, such as 1, gives the
            // default text.
            if (CalibrationOptions.CalibrationMode == 4)
            {
                InstrumentDescription = IXVEVO.DisplayCenter.UI.Resources.Resources.InstrumentValidateDescription;
            }
            else if (4 != CalibrationOptions.CalibrationMode && 3 == CalibrationOptions.CalibrationMode || 5 == CalibrationOptions.CalibrationMode)
            {
                InstrumentDescription = IXVEVO.DisplayCenter.UI.Resources.Resources.InstrumentRecalibrateDescription;
            }
            else
            {
                InstrumentDescription = IXVEVO.DisplayCenter.UI.Resources.Resources.InstrumentDescription;
            }
        }

        /// <summary>
        /// Executes on Without Instrument button Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void WithoutInstrument_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "############# Instrument less calibration start ##############");
                Window calibrationStart = null;
                // Only modes 1 and 2 open a window. Mode 1 opens CalibrationTypeView and mode 2
                // opens CalibColorPresetView. In any other mode the click only logs the start
                // line.
                if (1 == CalibrationOptions.CalibrationMode)
                {
                    calibrationStart = new CalibrationTypeView(logger, calibrationHandler,this);
                    Hide();
                    calibrationStart.Show();
                    // Execute Instrument less calibration scenario
                    CalibrationOptions.InstrumentLessCalibration = true;
                }
                else if (2 == CalibrationOptions.CalibrationMode)
                {
                    calibrationStart = new CalibColorPresetView(logger, calibrationHandler, this);
                    Hide();
                    calibrationStart.Show();
                    // Execute Instrument less calibration scenario
                    CalibrationOptions.InstrumentLessCalibration = true;
                }
            }
            catch (Exception ex)
            {
                // Failures in creating or showing the next window are logged and not rethrown.
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Connect Instrument button Click
        /// </summary>
        private void ConnectInstrument_ButtonClick(object sender, RoutedEventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, "ColorInstrumentWindow:ConnectInstrument_ButtonClick: check for calorimeters");
            // BeginInvoke queues the hide and the modal ring until after this handler returns, so
            // DetectColoriMeter below is called first and ShowDialog does not block it.
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Hide();
                progressView = new ProgressRingView(IXVEVO.DisplayCenter.UI.Resources.Resources.CheckingColoriMeter, null, false);
                progressView.ShowDialog();
            }));
            calibrationHandler.DetectColoriMeter();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The instrument-less button is hidden for modes 3, 4 and 5 and for all-in-one
            // displays.
            if (CalibrationOptions.CalibrationMode == 4 || CalibrationOptions.CalibrationMode == 3 || CalibrationOptions.CalibrationMode == 5 || CalibrationOptions.Scalar == MonitorScalarTypes.ALL_IN_ONE_DISPLAY)
            {
                InstrumentLessBtn.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// On Close Button Click
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // A blur radius of 0 removes the blur. This handler undoes each step of
            // SupportedInstrumentListButtonClick.
            BlurEffect blurEffect = new BlurEffect();
            blurEffect.Radius = 0;
            instrGrid.Effect = blurEffect;
            instrGrid.IsEnabled = true;
            instrListGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Executes on Close button click
        /// </summary>
        private void CloseButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, "ColorInstrumentWindow:CloseButtonExecute ");
             // The window does not close itself here; ending the walkthrough is left to
             // CommonDialogHandler.
             CommonDialogHandler.StopCalibrationWalkthrough();
        }


        /// <summary>
        /// Supported Instrument list button Click
        /// </summary>
        private void SupportedInstrumentListButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "ColorInstrumentWindow:SupportedInstrumentListButtonClick ");
                // The main grid is disabled and blurred with radius 5 behind the list overlay,
                // which CloseBtn_Click removes again.
                instrGrid.IsEnabled = false;
                DevicesList.ItemsSource = calibrationHandler.GetSupportedInstrumentList();
                BlurEffect blurEffect = new BlurEffect();                
                blurEffect.Radius = 5;
                instrGrid.Effect = blurEffect;
                instrListGrid.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Event handler for Raising OnPropertyChanged Event
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional makes raising with no subscribers a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Event handler for PropertyChange
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
