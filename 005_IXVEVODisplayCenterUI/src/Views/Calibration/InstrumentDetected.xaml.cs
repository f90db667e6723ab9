/*
 * Sets up the detected measuring instrument. The window is its own binding source. For a Klein
 * meter it lists the instrument's channels and for a CRMeter its profiles, with the current or
 * first entry preselected. Each new selection is sent straight to the calibration handler. Next
 * opens the success window and passes this one in as its way back. Back stops data reading and
 * shows the previous window. Close stops the walkthrough. The header and description text are
 * chosen on Loaded from the meter type.
 */
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers.Calibration;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows;
using CalibrationEnums = IXVEVO.DisplayCenter.Common.Enums.CalibrationEnums;

namespace IXVEVO.DisplayCenter.UI.Views.Calibration
{
    /// <summary>
    /// Interaction logic for InstrumentDetected.xaml
    /// </summary>
    public partial class InstrumentDetected : Window, INotifyPropertyChanged
    {
        #region Variable Declaration
        /// <summary>
        /// Variable declaration
        /// </summary>
        private CalibrationEnums.ColoriMeterTypes meter;
        private readonly ILogger logger;
        private ICalibrationHandler calibrationHandler;
        private Window previousWindow;
        /// <summary>
        /// Its default is Key 0 with a null Value, which the SelectedChannel guard uses to let the
        /// first assignment through even when the key is 0.
        /// </summary>
        private KeyValuePair<int, string> selectedChannel;
        private string  meterHeader;
        #endregion
        
        #region Properties
        /// <summary>
        /// Public property defnition
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Has no change notification; it is filled by LoadProfiles during construction and stays
        /// null for other meter types or when no Klein channels are read.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> ProfileCollection { get; set; }
        public KeyValuePair<int, string> SelectedChannel
        {
            get { return selectedChannel; }
            set
            {
                // A new key, or a current Value of null, sends the selection to the handler;
                // re-picking the same key does nothing. For example, if GetCurrentChannel returns
                // a key missing from the list, FirstOrDefault yields {0, null}, the guard passes
                // and SetChannel sends 0. With a CRMeter and no numeric profiles it sends "0" the
                // same way. No PropertyChanged is raised here.
                if (value.Key != selectedChannel.Key || selectedChannel.Value == null)
                {
                    selectedChannel = value;
                    SetChannel(selectedChannel);
                }
            }
        }
        public RelayCommand BackButtonCommand { get; private set; }
        public RelayCommand NextButtonCommand { get; private set; }
        public RelayCommand CloseButtonCommand { get; private set; }
        public string MeterHeader
        {
            get => meterHeader;
            set
            {
                meterHeader = value;
                OnPropertyChanged(nameof(MeterHeader));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meter"></param>
        /// <param name="calibrationHandler"></param>
        /// <param name="loggerInstance"></param>
        /// <param name="prevWindow"></param>
        public InstrumentDetected(CalibrationEnums.ColoriMeterTypes meter, ICalibrationHandler calibrationHandler, ILogger loggerInstance, Window prevWindow)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // The window serves as its own data context, so XAML binds to MeterHeader,
            // ProfileCollection, SelectedChannel and the commands.
            this.DataContext = this;
            this.meter = meter;
            this.logger = loggerInstance;
            this.calibrationHandler = calibrationHandler;
            this.previousWindow = prevWindow;
            CloseButtonCommand = new RelayCommand(CloseButtonExecute);
            BackButtonCommand = new RelayCommand(BackButtonExecute);
            NextButtonCommand = new RelayCommand(NextButtonExecute);
            // Must run after meter, logger and calibrationHandler are assigned, because it reads
            // all three, and assigning SelectedChannel there already calls the handler.
            LoadProfiles();
            dialogHeader.Text = Utilities.GetWindowTitileBarText();
        }
        #endregion

        #region Private methods
        /// <summary>
        ///  Method to load save profiles list
        /// </summary>
        private void LoadProfiles()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, $"InstrumentDetected:LoadProfiles Meter: {meter} ");
                if (meter == CalibrationEnums.ColoriMeterTypes.Klein)
                {
                    var channel = calibrationHandler.ReadChannels(meter);
                    // The null-conditional makes a null result compare false, so neither a null
                    // nor an empty list creates a collection or sets a channel.
                    if (channel?.Count > 0)
                    {
                        ProfileCollection = new ObservableCollection<KeyValuePair<int, string>>(channel);
                        var currentProfile = calibrationHandler.GetCurrentChannel(meter);
                        // Preselects the channel the instrument reports as current, which also
                        // pushes it back through SetChannel.
                        SelectedChannel = channel.FirstOrDefault(x => x.Key == currentProfile);
                    }
                }
                else if (meter == CalibrationEnums.ColoriMeterTypes.CRMeter)
                {
                    // CR profiles are keyed by strings; only keys that parse as integers are kept,
                    // and the key is turned back into a string in SetChannel.
                    ProfileCollection = new ObservableCollection<KeyValuePair<int, string>>();
                    var channel = calibrationHandler.GetProfiles(meter);
                    // A null result from GetProfiles makes the foreach throw, which the catch
                    // below logs.
                    foreach (var kvp in channel)
                    {
                        if (int.TryParse(kvp.Key, out int key))
                        {
                            ProfileCollection.Add(new KeyValuePair<int, string>(key, kvp.Value));
                        }
                        else
                        {
                            // Handle the case where the conversion fails, if necessary.
                            System.Console.WriteLine($"Warning: Unable to convert key '{kvp.Key}' to an integer.");
                        }
                    }
                    SelectedChannel = ProfileCollection.FirstOrDefault();
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed, so the window still opens with whatever was
                // loaded before the failure.
                logger.LogException(ex);
            }
        }

        /// <summary>
        ///  Method to set channel slected by user
        /// </summary>
        /// <param name="selecetdChannel"></param>
        private void SetChannel(KeyValuePair<int, string> selecetdChannel)
        {
            logger.WriteLog(EventLevel.Informational, $"InstrumentDetected:SetChannel channel id {selecetdChannel.Key} Value {selecetdChannel.Value}");
            // CRMeter goes through the profile API with a string key; every other meter, Klein
            // included, goes through the channel API with the int key.
            if (meter == CalibrationEnums.ColoriMeterTypes.CRMeter)
            {
                calibrationHandler.SetProfile(meter, selecetdChannel.Key.ToString());
            }
            else
            {
                calibrationHandler.SetChannel(meter, selecetdChannel.Key);
            }
        }

        /// <summary>
        /// Next Button Event
        /// </summary>
        private void NextButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, $"InstrumentDetected:NextButtonExecute ");
            // Passing this lets the next window come back here; hiding rather than closing keeps
            // the selection and loaded list.
            var nextWindow = new InstrumentSuccessful(logger, calibrationHandler, this);
            nextWindow.Show();
            this.Hide();

        }

        /// <summary>
        /// Back Button Event
        /// </summary>
        private void BackButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, $"InstrumentDetected:BackButtonExecute ");
            // Reading is stopped before returning, so the instrument is not left streaming data
            // while the previous step is shown.
            calibrationHandler.StopReadingData();
            // When no previous window was given, this window only hides.
            previousWindow?.Show();
            this.Hide();
        }

        /// <summary>
        /// Close Button Event
        /// </summary>
        private void CloseButtonExecute()
        {
            logger.WriteLog(EventLevel.Informational, $"InstrumentDetected:CloseButtonExecute ");
            CommonDialogHandler.StopCalibrationWalkthrough();
        }

        /// <summary>
        ///  Event raised when InstrumentDetected window is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Meter types other than CRMeter and Klein leave the header and both descriptions as
            // defined in XAML.
            if (meter == CalibrationEnums.ColoriMeterTypes.CRMeter)
            {
                MeterHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.CRdetected;
                KlenDesc.Visibility = Visibility.Collapsed;
                CrDesc.Visibility = Visibility.Visible;
            }
            else if (meter == CalibrationEnums.ColoriMeterTypes.Klein)
            {
                MeterHeader = IXVEVO.DisplayCenter.UI.Resources.Resources.KleinDetected;
                KlenDesc.Visibility = Visibility.Visible;
                CrDesc.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged for the named property; in the code shown only the MeterHeader
        /// setter calls it.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
