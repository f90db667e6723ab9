/*
 * Drives the colour calibration card for one monitor. It decides which panel shows: the driver
 * install panel, the HDR warning, the split-screen or pixel-refresh warning, or the calibration
 * content. It launches the calibration dialog in create, modify, validate, or SDR or HDR
 * recalibration mode, and keeps the calibration reminder in step with the user's choices. The
 * constructor reads the monitor's capabilities, collapses the panels, and lets HandleVisibility
 * and ColorCalibrationCardVisibility open the ones that apply. It then restores reminder settings
 * from the registry or from saved calibration data. Reminder setters write each choice into
 * ApplicationSetter.Reminder and, while the reminder is enabled, call ReminderON, which compares
 * backlight hours or elapsed days with the chosen threshold and then saves or deletes the
 * schedule.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Linq;
using IXVEVO.DisplayCenter.UI.Helpers;
using System.Windows;
using IXVEVO.DisplayCenter.UI.CalibrationEventArgs;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.Common.Enums;
using System.Windows.Controls;
using IXVEVO.DisplayCenter.UI.Model;
using Newtonsoft.Json;
using Application = System.Windows.Application;
using IXVEVO.DisplayCenter.UI.Model.Calibration;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using CommunityToolkit.Mvvm.Messaging;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Holds one MonitorDetail for its lifetime, and every handler call and saved reminder here is
    /// keyed by Monitor.SerialNum.
    /// </summary>
    public class ColorCalibrationViewModel : ViewModelBase
    {
        /// <summary>
        /// Remembers whether the last Recalibrate click was the HDR one, so RecalibrateExecute
        /// repeats that mode when a recalibrate message arrives; it starts false, so a message
        /// before any click runs SDR recalibration.
        /// </summary>
        private bool IsHDR = false;
        private Displays.Log.ILogger logger;
        SDKBridge.Models.MonitorDetail Monitor;
        private Helpers.OSDNotificationHelper notificationHelper;
        private SDKBridge.Interfaces.IDisplayHandler displayHandler;
        private SDKBridge.Interfaces.ICalibrationHandler calibrationHandler;
        private readonly MainWindowViewModel _mainWindowViewModel;
        private Visibility calibrationContentVisibility;

        public RelayCommand InstallDriver { get; set; }

        public RelayCommand ModifyCalibClick { get; set; }
        public RelayCommand CreateCalibClick { get; set; }
        /// <summary>
        /// Takes the clicked button's command parameter; only a parameter whose text equals
        /// HDRRecalibrate selects HDR recalibration.
        /// </summary>
        public RelayCommand<object> ReCalibClick { get; set; }
        public RelayCommand ValidateCalibClick { get; set; }
        public RelayCommand ReportViewButtonCommand { get; set; }

        /// <summary>
        /// Command parameter text that marks the HDR Recalibrate button; RecalibrationClick
        /// compares the parameter's ToString() result with it.
        /// </summary>
        public const string HDRRecalibrate = "HDRRecalibrate";

        /// <summary>
        /// Mode numbers carried in GoyaData to the calibration dialog; DoRecalibration picks 3 or 5
        /// from the SDR or HDR choice.
        /// </summary>
        private const uint CreatePresetMode = 1;
        private const uint ModifyPresetMode = 2;
        private const uint SdrRecalibrationMode = 3;
        private const uint ValidatePresetMode = 4;
        private const uint HdrRecalibrationMode = 5;

        /// <summary>
        /// Matched by exact, case-sensitive text against Monitor.UserFriendlyName; only these
        /// models must have the driver service before calibration content is shown.
        /// </summary>
        List<string> driverRequiredMonitorList = new List<string> { "IXVEVO Z25xs G3", "IXVEVO Z27xs G3" };
        private readonly string XmlFileDirectoryPath = (System.IO.Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"), "IXVEVO", "IXVEVO External Control"));
        private Visibility pixelRefreshWarningMsgVisibility;
        private Visibility driverDwnldPrgsVisibility;
        private Visibility hdrWarnigVisibility;
        private Visibility calibHDRVisibility;
        private Visibility calibrationReminderVisibility;
        private Visibility driverDownloadBtnVisibility;
        private Visibility hdrButtonVisibility;
        private Visibility calibrationReportButtonVisibility;
        private Visibility calibrationDriverVisibility;
        private Visibility driverFailVisibility;
        private string installStatusText;
        private const string CalibrationReminderDataXml = "CalibrationReminderData.xml";
        private const string CalibrationCompletionDataForValidationXml = "CalibrationCompletionDataForValidation.xml";
        /// <summary>
        /// Backlight hours and date from the monitor's last calibration record, filled by
        /// ReminderON or ReadExistingReminderData and read by BacklightHoursReminderSet; ReminderON
        /// sets the hours to 0 when no record is used, so the whole backlight count is measured
        /// against the threshold.
        /// </summary>
        private int lastCalibrationBacklightHours;
        private DateTime lastCalibrationDate;
        private bool createEnableStatus;
        private Visibility colorCalibVisibility;
        private Visibility calRecalibrateTooltipVisibility;
        private Visibility pbpWarningMsgVisibility;

        /// <summary>
        /// Starts true; SetCalibrationCardState turns it off while pixel refresh or split screen is
        /// active.
        /// </summary>
        bool enableColorCalibCardButtons = true;
        private bool validateButtonVisibility;
        private bool isEnableChecked;
        private bool isBackLightHoursChecked;
        private bool isDaysSinceLastCalibrationChecked;
        private bool immediatelyChecked;
        private bool specificDayChecked;
        private bool backlightSelectionEnabled;
        private bool sendNotificationEnabled;
        private string selectedDayofWeek;
        private bool daysSelectionEnabled;

        public bool EnableColorCalibCardButtons
        {
            get => enableColorCalibCardButtons;
            set
            {
                enableColorCalibCardButtons = value;
                OnPropertyRaised("EnableColorCalibCardButtons");
            }
        }

        public Visibility CalibContentVisibility
        {
            get { return calibrationContentVisibility; }
            set
            {
                calibrationContentVisibility = value;
                OnPropertyRaised("CalibContentVisibility");
            }
        }

        public bool CreateEnableStatus
        {
            get { return createEnableStatus; }
            set
            {
                createEnableStatus = value;
                OnPropertyRaised("CreateEnableStatus");
            }
        }

        /// <summary>
        /// Raises a change only when the value differs, while most other setters here raise on
        /// every assignment.
        /// </summary>
        public Visibility CalibrationReminderVisibility
        {
            get { return calibrationReminderVisibility; }
            set
            {
                if (value != calibrationReminderVisibility)
                {
                    calibrationReminderVisibility = value;
                    OnPropertyRaised("CalibrationReminderVisibility");
                }
            }
        }

        public Visibility DriverDownloadBtnVisibility
        {
            get { return driverDownloadBtnVisibility; }
            set
            {
                if (value != driverDownloadBtnVisibility)
                {
                    driverDownloadBtnVisibility = value;
                    OnPropertyRaised("DriverDownloadBtnVisibility");
                }
            }
        }

        public Visibility HDRButtonVisibility
        {
            get { return hdrButtonVisibility; }
            set
            {
                hdrButtonVisibility = value;
                OnPropertyRaised("HDRButtonVisibility");
            }
        }

        public Visibility CalibrationReportButtonVisibility
        {
            get { return calibrationReportButtonVisibility; }
            set
            {
                calibrationReportButtonVisibility = value;
                OnPropertyRaised("CalibrationReportButtonVisibility");
            }
        }

        public Visibility CalibDriverVisibility
        {
            get { return calibrationDriverVisibility; }
            set
            {
                if (value != calibrationDriverVisibility)
                {
                    calibrationDriverVisibility = value;
                    OnPropertyRaised("CalibDriverVisibility");
                }
            }
        }

        public Visibility ColorCalibVisibility
        {
            get { return colorCalibVisibility; }
            set
            {
                colorCalibVisibility = value;
                OnPropertyRaised("ColorCalibVisibility");
            }
        }

        public Visibility CalRecalibrateTooltipVisibility
        {
            get { return calRecalibrateTooltipVisibility; }
            set
            {
                calRecalibrateTooltipVisibility = value;
                OnPropertyRaised("CalRecalibrateTooltipVisibility");
            }
        }

        public Visibility PbpWarningMsgVisibility
        {
            get { return pbpWarningMsgVisibility; }
            set
            {
                pbpWarningMsgVisibility = value;
                OnPropertyRaised("PbpWarningMsgVisibility");
            }
        }

        public Visibility PixelRefreshWarningMsgVisibility
        {
            get { return pixelRefreshWarningMsgVisibility; }
            set
            {
                pixelRefreshWarningMsgVisibility = value;
                OnPropertyRaised("PixelRefreshWarningMsgVisibility");
            }
        }
        public Visibility DriverDwnldPrgsVisibility
        {
            get { return driverDwnldPrgsVisibility; }
            set
            {
                driverDwnldPrgsVisibility = value;
                OnPropertyRaised("DriverDwnldPrgsVisibility");
            }
        }

        public Visibility HDRWarnigVisibility
        {
            get { return hdrWarnigVisibility; }
            set
            {
                hdrWarnigVisibility = value;
                OnPropertyRaised("HDRWarnigVisibility");
            }
        }

        public Visibility CalibHDRVisibility
        {
            get { return calibHDRVisibility; }
            set
            {
                calibHDRVisibility = value;
                OnPropertyRaised("CalibHDRVisibility");
            }
        }


        public Visibility DriverFailVisibility
        {
            get { return driverFailVisibility; }
            set
            {
                driverFailVisibility = value;
                OnPropertyRaised("DriverFailVisibility");
            }
        }
        /// <summary>
        /// One status line reused for download progress, extraction progress, and the failure
        /// texts.
        /// </summary>
        public string InstallStatusText
        {
            get { return installStatusText; }
            set
            {
                installStatusText = value;
                OnPropertyRaised("InstallStatusText");
            }
        }

        /// <summary>
        /// True when the handler reports that validation can run for this serial; set only by
        /// HandleValidateButtonVisibility.
        /// </summary>
        public bool ValidateButtonVisibility
        {  
            get { return validateButtonVisibility; }
            set
            {
                validateButtonVisibility = value;
                OnPropertyRaised("ValidateButtonVisibility");
            }
        }

        /// <summary>
        /// ApplicationSetter.Reminder.IsReminderEnabled is updated only on a real change, but the
        /// rest of the setter runs on every assignment. Setting true recalculates the reminder and
        /// enables the list for the chosen condition. Setting false deletes this monitor's reminder
        /// schedule and disables every selector.
        /// </summary>
        public bool IsEnableChecked
        {
            get
            {
                return isEnableChecked;
            }
            set
            {
                if (isEnableChecked != value)
                {
                    isEnableChecked = value;
                    OnPropertyRaised("IsEnableChecked");
                    ApplicationSetter.Reminder.IsReminderEnabled = isEnableChecked;
                }
                if (isEnableChecked)
                {
                    ReminderON();
                    // The other threshold list was already disabled by the condition setter or by
                    // the false branch, so only one list ends up enabled.
                    if (IsBackLighthrsChecked)
                    {
                        BacklightSelectionEnabled = true;
                    }
                    else
                    {
                        DaysSelectionEnabled = true;
                    }
                    // The weekday selector is enabled only when notifications go out on a specific
                    // day.
                    if (SpecificDayChecked)
                    {
                        SendNotificationEnabled = true;
                    }
                }
                else if (!isEnableChecked)
                {
                    // Runs each time the reminder is off, including when the stored setting
                    // restored at start-up is off.
                    displayHandler.CalibrationHandler.CalibrationReminder.DeleteCalibrationReminderSchedule(Monitor.SerialNum);
                    SendNotificationEnabled = false;
                    BacklightSelectionEnabled = false;
                    DaysSelectionEnabled = false;
                }
            }
        }

        /// <summary>
        /// Acts only when the value turns true, so false assignments are ignored. It clears the
        /// days condition through its backing field, which skips that property's setter and change
        /// notification. It then enables the hours list, reschedules if the reminder is on, and
        /// stores ReminderCondition = true, which FillReminderOptions reads back to restore this
        /// choice.
        /// </summary>
        public bool IsBackLighthrsChecked
        {
            get
            {
                return isBackLightHoursChecked;
            }
            set
            {
                if (isBackLightHoursChecked != value & value == true)
                {
                    isDaysSinceLastCalibrationChecked = false;
                    isBackLightHoursChecked = value;
                    OnPropertyRaised("IsBackLighthrsChecked");
                    DaysSelectionEnabled = false;
                    BacklightSelectionEnabled = true;
                    if (IsEnableChecked)
                    {
                        ReminderON();
                    }
                    ApplicationSetter.Reminder.ReminderCondition = true;
                }
            }
        }

        /// <summary>
        /// Mirror of IsBackLighthrsChecked: only a change to true counts, the hours condition is
        /// cleared through its field, the days list is enabled, and ReminderCondition = false marks
        /// the days condition in the shared model.
        /// </summary>
        public bool IsDaysSinceLastCalibChecked
        {
            get
            {
                return isDaysSinceLastCalibrationChecked;
            }
            set
            {
                if (isDaysSinceLastCalibrationChecked != value & value == true)
                {
                    isBackLightHoursChecked = false;
                    isDaysSinceLastCalibrationChecked = value;
                    OnPropertyRaised("IsDaysSinceLastCalibChecked");
                    BacklightSelectionEnabled = false;
                    DaysSelectionEnabled = true;
                    if (IsEnableChecked)
                    {
                        ReminderON();
                    }
                    ApplicationSetter.Reminder.ReminderCondition = false;
                }
            }
        }

        /// <summary>
        /// Only a change to true counts; it clears specificDayChecked through the field and
        /// disables the weekday selector. It does not call ReminderON, so the new notification type
        /// is used the next time ReminderON runs.
        /// </summary>
        public bool ImmediatelyChecked
        {
            get
            {
                return immediatelyChecked;
            }
            set
            {
                if (immediatelyChecked != value & value == true)
                {
                    immediatelyChecked = value;
                    OnPropertyRaised("ImmediatelyChecked");
                    specificDayChecked = false;
                    SendNotificationEnabled = false;
                    ApplicationSetter.Reminder.ImmediatelyNotified = true;
                }
            }
        }

        /// <summary>
        /// Counterpart of ImmediatelyChecked: selecting it enables the weekday selector and stores
        /// ImmediatelyNotified = false.
        /// </summary>
        public bool SpecificDayChecked
        {
            get
            {
                return specificDayChecked;
            }
            set
            {
                if (specificDayChecked != value & value == true)
                {
                    specificDayChecked = value;
                    OnPropertyRaised("SpecificDayChecked");
                    immediatelyChecked = false;
                    SendNotificationEnabled = true;
                    ApplicationSetter.Reminder.ImmediatelyNotified = false;
                }
            }
        }

        public bool BacklightSelectionEnabled
        {
            get { return backlightSelectionEnabled; }
            set
            {
                backlightSelectionEnabled = value;
                OnPropertyRaised("BacklightSelectionEnabled");
            }
        }

        /// <summary>
        /// Holds an entry from CalibrationHours. The number is recovered as the text before the
        /// first space. For example, if Resources.Hours is 'Hours', '1500 Hours' becomes '1500'.
        /// </summary>
        private String selectedBacklightHours = string.Empty;
        public String SelectedBacklightHours
        {
            get { return selectedBacklightHours; }
            set
            {
                selectedBacklightHours = value;
                OnPropertyRaised("SelectedBacklightHours");
                // Each assignment reschedules while the reminder is enabled, and then stores the
                // text in the shared reminder model.
                if (IsEnableChecked)
                {
                    ReminderON();
                }
                ApplicationSetter.Reminder.BackLightHours = selectedBacklightHours;
            }
        }

        /// <summary>
        /// Holds an entry from CalibrationDays; the number is recovered as the text before the
        /// first space. For example, if Resources.Days is 'Days', '120 Days' becomes '120'.
        /// </summary>
        private String selectedDay = string.Empty;
        public String SelectedDay
        {
            get { return selectedDay; }
            set
            {
                selectedDay = value;
                OnPropertyRaised("SelectedDay");
                if (IsEnableChecked)
                {
                    ReminderON();
                }
                ApplicationSetter.Reminder.DaysSinceLastCalibration = selectedDay;
            }
        }

        public bool SendNotificationEnabled
        {
            get { return sendNotificationEnabled; }
            set
            {
                sendNotificationEnabled = value;
                OnPropertyRaised("SendNotificationEnabled");
            }
        }

        /// <summary>
        /// Does not reschedule; SaveSchedulerCheckTask reads this value the next time a schedule is
        /// saved.
        /// </summary>
        public String SelectedDayofWeek
        {
            get { return selectedDayofWeek; }
            set
            {
                selectedDayofWeek = value;
                OnPropertyRaised("SelectedDayofWeek");
                ApplicationSetter.Reminder.SpecificDay = selectedDayofWeek;
            }
        }

        public bool DaysSelectionEnabled
        {
            get { return daysSelectionEnabled; }
            set
            {
                daysSelectionEnabled = value;
                OnPropertyRaised("DaysSelectionEnabled");
            }
        }

        /// <summary>
        /// Filled once by FillReminderOptions; ReadExistingReminderData picks its defaults by
        /// index, so the order of the entries fixes those defaults.
        /// </summary>
        public ObservableCollection<string> CalibrationHours { get; set; }
        public ObservableCollection<string> CalibrationDays { get; set; }
        public ObservableCollection<string> DaysofWeek { get; set; }

        /// <summary>
        /// Order matters here. ApplicationSetter.Reminder is replaced before any reminder setter
        /// runs, because each setter writes into it. Every panel is collapsed before
        /// HandleVisibility and ColorCalibrationCardVisibility show the ones that apply. Reminder
        /// options are loaded after the handlers are stored, because loading can reach ReminderON,
        /// which uses them.
        /// </summary>
        public ColorCalibrationViewModel(Displays.Log.ILogger log, SDKBridge.Models.MonitorDetail monitorDetail, SDKBridge.Interfaces.IDisplayHandler handler,
            Helpers.OSDNotificationHelper oSDNotificationHelper, MainWindowViewModel mainWindowViewModel)
        {
            logger = log;
            Monitor = monitorDetail;
            displayHandler = handler;
            calibrationHandler = displayHandler.CalibrationHandler;
            notificationHelper = oSDNotificationHelper;
            _mainWindowViewModel = mainWindowViewModel;

            // A fresh model per view model; reminder setters write into it, and
            // FillReminderOptions may swap it for the one read from the registry.
            ApplicationSetter.Reminder = new CalibrationReminderModel();
            HandleCalibrationReportButtonVisibility();
            HandleHDRButtonVisibility();

            InstallDriver = new RelayCommand(OnInstallDriver);
            ReCalibClick = new RelayCommand<object>(RecalibrationClick);
            ModifyCalibClick = new RelayCommand(ModifyCalibrationPreset);
            CreateCalibClick = new RelayCommand(CreateNewCalibrationPreset);
            ValidateCalibClick = new RelayCommand(ValidateCalibration);
            ReportViewButtonCommand = new RelayCommand(ViewReport);

            CalibDriverVisibility = Visibility.Collapsed;
            DriverDwnldPrgsVisibility = Visibility.Collapsed;
            CalibContentVisibility = Visibility.Collapsed;
            HDRWarnigVisibility = Visibility.Collapsed;
            CalibHDRVisibility = Visibility.Collapsed;
            CalRecalibrateTooltipVisibility = Visibility.Collapsed;
            PixelRefreshWarningMsgVisibility = Visibility.Collapsed;
            PbpWarningMsgVisibility = Visibility.Collapsed;
            // Allows creating a preset until CalibrationComplete or a finished driver install
            // recounts presets against the maximum.
            CreateEnableStatus = true;
            HandleValidateButtonVisibility();
            HandleVisibility();

            ColorCalibrationCardVisibility();
            FillReminderOptions();
            SubscribeMsg();
            // The handler ignores which serial number raised the event and always asks the main
            // window to show its reminder.
            calibrationHandler.CalibrationReminder.CalibrationReminderEvent += new SDKBridge.Handlers.CalibrationReminder.CalibrationReminderEventHandler(CalibrationReminder_CalibrationReminderEvent);

        }

        /// <summary>
        /// Handles a UserCalibMsgModel message. Creating stays allowed only while the preset count
        /// is below the monitor's maximum: 4 of 5 enables Create, and 5 of 5 disables it. It then
        /// asks the handler again whether validation can run.
        /// </summary>
        private void CalibrationComplete(object recipient, UserCalibMsgModel message)
        {
            int presetCount = calibrationHandler.GetPresetCount();
            int maxPresetCount = calibrationHandler.GetMaximumPresetCount(Monitor.SerialNum);
            logger.WriteLog(EventLevel.Informational, string.Format("Max calibration preset count: {0} available calib preset count {1} ", maxPresetCount, presetCount));
            CreateEnableStatus = presetCount < maxPresetCount;
            HandleValidateButtonVisibility();
        }

        /// <summary>
        /// Monitors outside driverRequiredMonitorList go straight to the calibration content. For
        /// listed models the content stays hidden and the driver download panel shows until the
        /// driver service answers. The download and install events are removed before being added,
        /// so repeated calls leave a single subscription from this instance.
        /// </summary>
        private void HandleVisibility()
        {
            if (this.driverRequiredMonitorList.Contains(Monitor.UserFriendlyName))
            {
                logger.WriteLog(EventLevel.Informational, "Goya Monitor Detected ");
                if (!calibrationHandler.CheckWindowsServiceConnection(Monitor.SerialNum))
                {
                    logger.WriteLog(EventLevel.Warning, "Goya driver service not Detected ");
                    CalibContentVisibility = Visibility.Collapsed;
                    CalibHDRVisibility = Visibility.Collapsed;
                    DriverFailVisibility = Visibility.Collapsed;
                    DriverDownloadBtnVisibility = Visibility.Visible;
                    CalibDriverVisibility = Visibility.Visible;
                    CalibrationReminderVisibility = Visibility.Collapsed;
                    CalRecalibrateTooltipVisibility = Visibility.Collapsed;
                    calibrationHandler.GLHubDriverDownloadStatusChanged -= GlHubDriverDownloadStatusChanged;
                    calibrationHandler.GLHubDriverDownloadStatusChanged += GlHubDriverDownloadStatusChanged;
                    calibrationHandler.GLHubDriverInstallationStatusChanged -= GLHubDriverInstallStatusChanged;
                    calibrationHandler.GLHubDriverInstallationStatusChanged += GLHubDriverInstallStatusChanged;
                }
                else
                {
                    logger.WriteLog(EventLevel.Informational, "Goya driver service available ");
                    ShowCalibUi();
                }
            }
            else
            {
                CalibDriverVisibility = Visibility.Collapsed;
                CalibContentVisibility = Visibility.Visible;
            }
        }

        private void HandleHDRButtonVisibility()
        {
            logger.WriteLog(EventLevel.Informational, "Inside HandleHDRButtonVisibility: checking hdr button visibility");
            // Shows the HDR button only when calibration support is reported with the method's
            // second argument set to true.
            if (displayHandler.IsCalibrationSupported(Monitor.SerialNum, true))
            {
                HDRButtonVisibility = Visibility.Visible;
            }
            else
            {
                HDRButtonVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Switches from the driver or HDR panels to the calibration content, and also reveals the
        /// reminder and the recalibrate tooltip.
        /// </summary>
        private void ShowCalibUi()
        {
            CalibDriverVisibility = Visibility.Collapsed;
            DriverDwnldPrgsVisibility = Visibility.Collapsed;
            DriverFailVisibility = Visibility.Collapsed;
            CalibHDRVisibility = Visibility.Collapsed;
            CalibContentVisibility = Visibility.Visible;
            CalibrationReminderVisibility = Visibility.Visible;
            CalRecalibrateTooltipVisibility = Visibility.Visible;
        }

        internal void SubscribeMsg()
        {
            // Registrations use weak references, so they do not keep this view model alive; each
            // message type maps to one handler.
            WeakReferenceMessenger.Default.Register<DisableCalibrationMessageModel>(this, DisableColorCalibration);
            WeakReferenceMessenger.Default.Register<UserCalibMsgModel>(this, CalibrationComplete);
            WeakReferenceMessenger.Default.Register<RecalibrateButtonEventArgs>(this, RecalibrateExecute);
        }
        /// <summary>
        /// Repeats the mode of the last Recalibrate click through IsHDR; unlike RecalibrationClick,
        /// it does not run CheckHdr first.
        /// </summary>
        private void RecalibrateExecute(object recipient, RecalibrateButtonEventArgs message)
        {
            logger.WriteLog(EventLevel.Informational, $"ColorCalibrationViewModel:RecalibrateExecute:Message {IsHDR} ");
            DoRecalibration(IsHDR
                            ? HdrRecalibrationMode
                            : SdrRecalibrationMode);
        }

        /// <summary>
        /// Builds the three option lists, then restores the reminder settings. The registry value
        /// REMINDERSTATUS under the monitor's serial is used when present and non-empty; otherwise
        /// ReadExistingReminderData supplies defaults. Any exception is logged, and whatever was
        /// assigned before it stays as it is.
        /// </summary>
        private void FillReminderOptions()
        {
            try
            {
                CalibrationHours = new ObservableCollection<string>
                {
                    "200 " + UI.Resources.Resources.Hours,
                    "500 " + UI.Resources.Resources.Hours,
                    "1000 " +UI.Resources.Resources.Hours,
                    "1500 " + UI.Resources.Resources.Hours,
                    "2000 " + UI.Resources.Resources.Hours
                };
                CalibrationDays = new ObservableCollection<string>
                {
                    "60 "+ UI.Resources.Resources.Days,
                    "90 " + UI.Resources.Resources.Days,
                    "120 " + UI.Resources.Resources.Days,
                    "150 " + UI.Resources.Resources.Days,
                    "180 " + UI.Resources.Resources.Days
                };
                DaysofWeek = new ObservableCollection<string>
                {
                    UI.Resources.Resources.Monday,
                    UI.Resources.Resources.Tuesday,
                    UI.Resources.Resources.Wednesday,
                    UI.Resources.Resources.Thursday,
                    UI.Resources.Resources.Friday,
                    UI.Resources.Resources.Saturday,
                    UI.Resources.Resources.Sunday,
                };
                if (Displays.Utilities.RegistryHandler.CheckKeyNameExistance(Monitor.SerialNum, "REMINDERSTATUS", "SOFTWARE\\IXVEVO\\DisplayCenter"))
                {
                    logger.WriteLog(EventLevel.Informational, "Reading reminder data from registry");
                    string jsonString = Displays.Utilities.RegistryHandler.Read(Monitor.SerialNum, "REMINDERSTATUS", "SOFTWARE\\IXVEVO\\DisplayCenter");
                    if (!String.IsNullOrEmpty(jsonString))
                    {
                        // On a new instance IsEnableChecked is still false here, so none of the
                        // setters below reschedules; the single reschedule or delete happens when
                        // IsEnableChecked is assigned last.
                        var reminderObject = JsonConvert.DeserializeObject<CalibrationReminderModel>(jsonString);
                        SelectedBacklightHours = reminderObject.BackLightHours;
                        SelectedDay = reminderObject.DaysSinceLastCalibration;
                        SelectedDayofWeek = reminderObject.SpecificDay;
                        // The stored booleans choose which radio setter to call, because those
                        // setters ignore false assignments.
                        if (reminderObject.ReminderCondition)
                        {
                            IsBackLighthrsChecked = true;
                        }
                        else
                        {
                            IsDaysSinceLastCalibChecked = true;
                        }
                        if (reminderObject.ImmediatelyNotified)
                        {
                            ImmediatelyChecked = true;
                        }
                        else
                        {
                            SpecificDayChecked = true;
                        }
                        IsEnableChecked = reminderObject.IsReminderEnabled;
                        // Replaces the model the setters just wrote into, so the deserialized
                        // object itself becomes the shared reminder model.
                        ApplicationSetter.Reminder = reminderObject;
                    }
                    else
                    {
                        logger.WriteLog(EventLevel.Error, "Unable to read reminder data from Registry");
                        ReadExistingReminderData();
                    }
                }
                else
                {
                    logger.WriteLog(EventLevel.Error, "Unable to read reminder data from Registry");
                    ReadExistingReminderData();
                }
            }
            catch (Exception ex)
            {
                logger.LogException($"Exception occurred from {System.Reflection.MethodBase.GetCurrentMethod().Name}", ex);
            }
        }

        /// <summary>
        /// Supplies defaults when no saved reminder exists. A monitor with a calibration record
        /// gets the third hours entry (1000); otherwise it gets the first (200). The days default
        /// is the third entry (120) and the weekday is the first DaysofWeek entry. The condition is
        /// backlight hours, and notification is immediate. IsEnableChecked is set last, and its
        /// setter runs ReminderON when true, so scheduling happens once with every default in
        /// place.
        /// </summary>
        private void ReadExistingReminderData()
        {
            List<SDKBridge.Models.Calibration.CalibrationReminderData> data = calibrationHandler.CalibrationReminder.CalibrationReminderHandler.ReadSavedData();
            if (data != null && data.Count > 0)
            {
                logger.WriteLog(EventLevel.Informational, "Checking conditions for calibration reminder.");
                var serialData = data.Where(x => x.SerialNumber == Monitor.SerialNum).FirstOrDefault();
                if (serialData != null)
                {
                    // Fills the last-calibration fields, although ReminderON reads the saved data
                    // again when it runs.
                    lastCalibrationBacklightHours = Convert.ToInt32(serialData.BackLightHours);
                    lastCalibrationDate = Convert.ToDateTime(serialData.CalibrationDateTime);
                    SelectedBacklightHours = CalibrationHours[2];
                }
                else
                {
                    SelectedBacklightHours = CalibrationHours[0];
                }
            }
            else
            {
                SelectedBacklightHours = CalibrationHours[0];
            }
            SelectedDay = CalibrationDays[2];
            SelectedDayofWeek = DaysofWeek[0];
            IsBackLighthrsChecked = true;
            ImmediatelyChecked = true;
            IsEnableChecked = true;
        }

        private void DisableColorCalibration(object recipient, DisableCalibrationMessageModel message)
        {
            // A true DisableCalibration in the message means pixel refresh is running; false
            // re-evaluates split screen and normal mode.
            ColorCalibrationCardVisibility(message.DisableCalibration);
        }

        /// <summary>
        /// Checks in priority order: a running pixel refresh wins over split screen, which wins
        /// over normal mode, so at most one warning shows.
        /// </summary>
        private void ColorCalibrationCardVisibility(bool disablePixelRefresh = false)
        {
            if (disablePixelRefresh)
            {
                logger.WriteLog(EventLevel.Informational, "ColorCalibrationCardVisibility: Disabling calibration - pixel refresh in progress");
                SetCalibrationCardState(enabled: false, pixelRefreshWarn: true, pbpWarn: false);
                return;
            }

            if (IsPbPModeActive())
            {
                logger.WriteLog(EventLevel.Informational, "ColorCalibrationCardVisibility: Disabling calibration - split screen (PbP) is active");
                SetCalibrationCardState(enabled: false, pixelRefreshWarn: false, pbpWarn: true);
                return;
            }

            logger.WriteLog(EventLevel.Informational, "ColorCalibrationCardVisibility: Enabling calibration - normal mode");
            SetCalibrationCardState(enabled: true, pixelRefreshWarn: false, pbpWarn: false);
        }

        /// <summary>
        /// Returns true only when the split-screen mode is read successfully and equals one of the
        /// two PowerBySelfSplitScreen sub-modes. A missing handler, monitor or serial, a failed
        /// read, any other mode, or an exception each give false, which leaves calibration enabled.
        /// </summary>
        private bool IsPbPModeActive()
        {
            try
            {
                if (displayHandler == null || Monitor == null || string.IsNullOrEmpty(Monitor.SerialNum))
                {
                    return false;
                }

                var splitScreenSubVcp = default(SubVcpFunction);
                if (displayHandler.GetCurrentSplitScreenMode(Monitor.SerialNum, out splitScreenSubVcp))
                {
                    if (splitScreenSubVcp == SubVcpFunction.SubMode_PowerBySelfSplitScreen_1_1 ||
                        splitScreenSubVcp == SubVcpFunction.SubMode_PowerBySelfSplitScreen_2_1)
                    {
                        return true; // Either PbP Mode 1 or Mode 2 is active
                    }
                }
            }
            catch (Exception ex)
            {
                logger.WriteLog(EventLevel.Error, $"IsPbPModeActive: Exception evaluating PbP state - {ex.Message}");
            }

            return false;
        }

        /// <summary>
        /// Example: enabled false with pbpWarn true disables the buttons, shows the split-screen
        /// warning, hides the pixel-refresh warning, and hides the reminder, because the reminder
        /// needs enabled, no warning and no driver install panel.
        /// </summary>
        private void SetCalibrationCardState(bool enabled, bool pixelRefreshWarn, bool pbpWarn)
        {
            EnableColorCalibCardButtons = enabled;
            PixelRefreshWarningMsgVisibility = pixelRefreshWarn ? Visibility.Visible : Visibility.Collapsed;
            PbpWarningMsgVisibility = pbpWarn ? Visibility.Visible : Visibility.Collapsed;
            CalibrationReminderVisibility = (!pixelRefreshWarn && !pbpWarn) && enabled && CalibDriverVisibility != Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Follows installation status. On completion it shows the preset initialization dialog
        /// modally for all scalar types. It then recounts presets against the maximum before
        /// showing the calibration content, so Create is enabled only when a preset slot is free.
        /// Statuses other than Started, Completed and Failed change nothing.
        /// </summary>
        private void GLHubDriverInstallStatusChanged(CalibrationEnums.ExecutionStatus status)
        {
            if (status == CalibrationEnums.ExecutionStatus.Started)
            {
                InstallStatusText = UI.Resources.Resources.ColorCalibDriverExtractProgress;
            }
            else if (status == CalibrationEnums.ExecutionStatus.Completed)
            {
                logger.WriteLog(EventLevel.Informational, "Reading Goya preset values after successful installation of service.");
                PresetInitializeView preset = new PresetInitializeView(logger, Monitor.SerialNum, calibrationHandler,
                    CalibrationEnums.MonitorScalarTypes.ALL, fromDriverInstall: true);
                preset.ShowDialog();
                logger.WriteLog(EventLevel.Informational, "showing calibration UI");

                int presetCount = calibrationHandler.GetPresetCount();
                int maxPresetCount = calibrationHandler.GetMaximumPresetCount(Monitor.SerialNum);
                logger.WriteLog(EventLevel.Informational, string.Format("Max calibration preset count: {0} available calib preset count {1} ", maxPresetCount, presetCount));
                CreateEnableStatus = presetCount < maxPresetCount;
                ShowCalibUi();
            }
            else if (status == CalibrationEnums.ExecutionStatus.Failed)
            {
                logger.WriteLog(EventLevel.Warning, "Color Calibration Driver installation failed!!!");
                ShowInstallFailUi();
            }
        }

        /// <summary>
        /// Reuses the progress panel to show the failure text beside the download button, which is
        /// shown again.
        /// </summary>
        private void ShowInstallFailUi()
        {
            DriverDownloadBtnVisibility = Visibility.Visible;
            DriverFailVisibility = Visibility.Visible;
            InstallStatusText = UI.Resources.Resources.ColorCalDriverInstallFail;
            DriverDwnldPrgsVisibility = Visibility.Visible;
            CalibHDRVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Started hides the download button and shows progress; Failed brings the button back with
        /// the network error text. Any other status, completion included, is only logged.
        /// </summary>
        private void GlHubDriverDownloadStatusChanged(CalibrationEnums.ExecutionStatus status)
        {
            logger.WriteLog(EventLevel.Informational, String.Format("Goya Driver Download Status Changed: {0}", status));
            if (status == CalibrationEnums.ExecutionStatus.Started)
            {
                DriverDownloadBtnVisibility = Visibility.Collapsed;
                DriverFailVisibility = Visibility.Collapsed;
                InstallStatusText = UI.Resources.Resources.ColorCalibDriverDwnldProgress;
                DriverDwnldPrgsVisibility = Visibility.Visible;
            }
            else if (status == CalibrationEnums.ExecutionStatus.Failed)
            {
                logger.WriteLog(EventLevel.Error, "Unable to Download the Goya Driver package!!! Download Failure");
                DriverDownloadBtnVisibility = Visibility.Visible;
                DriverFailVisibility = Visibility.Visible;
                InstallStatusText = UI.Resources.Resources.ColorCalibNetworkError;
                DriverDwnldPrgsVisibility = Visibility.Visible;
                CalibHDRVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The report button shows only when the VCP read succeeds and returns
        /// CalibrationReportSupported; a failed read collapses it.
        /// </summary>
        private void HandleCalibrationReportButtonVisibility()
        {
            logger.WriteLog(EventLevel.Informational, "Checking calibration report button visibility");
            SubVcpFunction report = default(SubVcpFunction);
            if(displayHandler.GetVCPFeatureValue(this.Monitor.SerialNum, VcpFunction.CalibrationReportSupportStatus, out report)){
                logger.WriteLog(EventLevel.Informational, $"Calibration Report Support Status VCP value: {report}");
                CalibrationReportButtonVisibility = (report == SubVcpFunction.CalibrationReportSupported) ? Visibility.Visible : Visibility.Collapsed;
                return;
            }
            CalibrationReportButtonVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Ties the Validate button to CanExecuteValidation for this serial; ReminderON uses the
        /// same check to decide whether to read calibration data.
        /// </summary>
        private void HandleValidateButtonVisibility()
        {
            ValidateButtonVisibility = displayHandler.CalibrationHandler.CanExecuteValidation(serialNumber: this.Monitor.SerialNum);
        }

        /// <summary>
        /// Fills the shared CalibrationOptions serial and name only when they are empty, so values
        /// already there are kept; the report window opens modally over the main window.
        /// </summary>
        private void ViewReport()
        {
            if (string.IsNullOrEmpty(Helpers.Calibration.CalibrationOptions.serialNumber))
            {
                Helpers.Calibration.CalibrationOptions.serialNumber = Monitor.SerialNum;
            }
            if (string.IsNullOrEmpty(Helpers.Calibration.CalibrationOptions.UserFriendlyName))
            {
                Helpers.Calibration.CalibrationOptions.UserFriendlyName = Monitor.UserFriendlyName;
            }
            IXVEVO.DisplayCenter.UI.Views.Calibration.Report.ReportMainView customizationView = new UI.Views.Calibration.Report.ReportMainView();
            customizationView.Owner = Application.Current.MainWindow;
            customizationView.ShowDialog();
        }

        /// <summary>
        /// Does nothing when HDR is on, since CheckHdr then swaps in the HDR warning. Otherwise it
        /// shows the progress ring, stops the on-screen display notification, and hands the ring to
        /// GoyaStarterView. The local is then cleared, so the catch closes the ring only if the
        /// failure came before the handoff. The notification restarts after the modal dialog
        /// closes.
        /// </summary>
        private async void ValidateCalibration()
        {
            ProgressRingView progressRing = null;
            try
            {
                logger.WriteLog(EventLevel.Informational, "Validate Calibration button click");

                if (!CheckHdr())
                {
                    progressRing = new ProgressRingView(UI.Resources.Resources.InitializingGoya, null, false);
                    progressRing.Show();
                    await notificationHelper.StopOSDNotification(false);
                    GoyaStarterView goyaLaunchWindow = new GoyaStarterView(this.logger, Monitor, displayHandler.CalibrationHandler, this.GetGoyaData(ValidatePresetMode), progressRing);
                    progressRing = null;
                    goyaLaunchWindow.ShowDialog();

                    await notificationHelper.StartOSDNotification();
                }
            }
            catch (Exception ex)
            {
                progressRing?.Close();
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Same flow as ValidateCalibration, launched with CreatePresetMode.
        /// </summary>
        private async void CreateNewCalibrationPreset()
        {
            ProgressRingView progressRing = null;
            try
            {
                logger.WriteLog(EventLevel.Informational, "Calibration Create button click");

                if (!CheckHdr())
                {
                    progressRing = new ProgressRingView(UI.Resources.Resources.InitializingGoya, null, false);
                    progressRing.Show();
                    await notificationHelper.StopOSDNotification(false);
                    GoyaStarterView goyaLaunchWindow = new GoyaStarterView(this.logger, Monitor, displayHandler.CalibrationHandler, this.GetGoyaData(CreatePresetMode), progressRing);
                    progressRing = null;
                    goyaLaunchWindow.ShowDialog();
                    await notificationHelper.StartOSDNotification();
                }
            }
            catch (Exception ex)
            {
                progressRing?.Close();
                logger?.LogException(ex);
            }
        }
        /// <summary>
        /// Same flow as ValidateCalibration, launched with ModifyPresetMode.
        /// </summary>
        private async void ModifyCalibrationPreset()
        {
            ProgressRingView progressRing = null;
            try
            {
                logger.WriteLog(EventLevel.Informational, "---------Modify Calibration Preset---------");

                if (!CheckHdr())
                {
                    progressRing = new ProgressRingView(UI.Resources.Resources.InitializingGoya, null, false);
                    progressRing.Show();
                    await notificationHelper.StopOSDNotification(false);
                    GoyaStarterView goyaLaunchWindow = new GoyaStarterView(this.logger, Monitor, displayHandler.CalibrationHandler, this.GetGoyaData(ModifyPresetMode), progressRing);
                    progressRing = null;
                    goyaLaunchWindow.ShowDialog();
                    await notificationHelper.StartOSDNotification();
                }
            }
            catch (Exception ex)
            {
                progressRing?.Close();
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Returns without action when HDR is on. Otherwise it records IsHDR from the parameter: a
        /// null parameter or any text other than HDRRecalibrate means SDR, and later recalibrate
        /// messages reuse this choice.
        /// </summary>
        private void RecalibrationClick(object buttonName)
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "Calibration Recalibrate button click");

                if (!CheckHdr())
                {
                    IsHDR = (buttonName?.ToString() == HDRRecalibrate);
                    DoRecalibration(IsHDR
                                    ? HdrRecalibrationMode
                                    : SdrRecalibrationMode);
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// HDR recalibration first opens the pixel refresh card and stops if the card reports being
        /// closed. Both modes then show the progress ring, pause the on-screen display
        /// notification, run the calibration dialog modally, and resume the notification.
        /// </summary>
        private void DoRecalibration(uint reClibMode)
        {
            logger.WriteLog(EventLevel.Informational, "---------Starting Recalibration---------");
            if (reClibMode == HdrRecalibrationMode)
            {
                PixelRefreshViewModel pixelRefresh = new PixelRefreshViewModel(logger, displayHandler, Monitor, true);
                pixelRefresh.OpenPixelRefreshPopupCard();
                if (pixelRefresh.PixelRefreshClosed)
                {
                    return;
                }
            }

            ProgressRingView progressRing = new ProgressRingView(UI.Resources.Resources.InitializingGoya, null, false);
            progressRing.Show();
            notificationHelper.StopOSDNotification(false);
            GoyaStarterView goyaLaunchWindow = new GoyaStarterView(this.logger, Monitor, displayHandler.CalibrationHandler, this.GetGoyaData(reClibMode), progressRing);
            goyaLaunchWindow.ShowDialog();
            notificationHelper.StartOSDNotification();
        }

        /// <summary>
        /// Bundles the mode with the current theme and the calibration colour preset list for the
        /// dialog.
        /// </summary>
        private Model.Calibration.GoyaData GetGoyaData(uint reClibMode)
        {
            return new Model.Calibration.GoyaData(reClibMode, ApplicationSetter.IsLightTheme, ColorPresetViewModel.GetCalibColorPresetList());
        }

        /// <summary>
        /// Only starts the installation; the status handlers subscribed in HandleVisibility update
        /// the driver panel from then on.
        /// </summary>
        private void OnInstallDriver()
        {
            logger.WriteLog(EventLevel.Informational, "Installing Goya Driver service");
            calibrationHandler.InstallGLHubDriver(Monitor.SerialNum);
        }

        /// <summary>
        /// Returns true when HDR is enabled on this monitor, replacing the calibration and driver
        /// panels with the HDR warning; every caller then abandons its action.
        /// </summary>
        private bool CheckHdr()
        {
            if (displayHandler.IsHDREnabled(Monitor.SerialNum))
            {
                logger.WriteLog(EventLevel.Informational, "Calibration:CheckHdr HDR Enabled Display HDR warning");
                CalibContentVisibility = Visibility.Collapsed;
                HDRWarnigVisibility = Visibility.Visible;
                DriverDownloadBtnVisibility = Visibility.Collapsed;
                CalibDriverVisibility = Visibility.Collapsed;
                DriverFailVisibility = Visibility.Collapsed;
                CalibHDRVisibility = Visibility.Visible;
                return true;
            }
            return false;
        }

        #region [Calibration reminder methods]

        /// <summary>
        /// When validation can run, the saved record for this serial supplies the last backlight
        /// hours and date, and backlight mode compares hours while days mode compares elapsed days.
        /// Without a record, or when validation cannot run, the last hours are taken as 0 and only
        /// backlight mode is checked, so days mode leaves the schedule unchanged. A reached
        /// threshold goes to SpecificDayCheckTask; otherwise the schedule is saved.
        /// </summary>
        private void ReminderON()
        {
            try
            {
                if (displayHandler.CalibrationHandler.CanExecuteValidation(Monitor.SerialNum))
                {
                    logger.WriteLog(EventLevel.Informational, "Checking conditions for calibration reminder.");
                    var data = calibrationHandler.CalibrationReminder.CalibrationReminderHandler.ReadSavedData();
                    var serialData = data.Where(x => x.SerialNumber == Monitor.SerialNum).FirstOrDefault();
                    if (serialData != null)
                    {
                        lastCalibrationBacklightHours = Convert.ToInt32(serialData.BackLightHours);
                        lastCalibrationDate = Convert.ToDateTime(serialData.CalibrationDateTime);
                        if (IsBackLighthrsChecked)
                        {
                            BacklightHoursReminderSet();
                        }
                        else if (IsDaysSinceLastCalibChecked)
                        {
                            logger.WriteLog(EventLevel.Informational, "Checking conditions for Days since last calibration.");
                            // Example: a last calibration 100 days ago with '90 Days' selected
                            // gives 100 >= 90, so the threshold counts as reached; at 60 days the
                            // schedule is saved instead.
                            var diffDays = Convert.ToInt32(SelectedDay.Split(' ')[0]);
                            // Now is formatted and parsed back with the current culture, which
                            // drops fractions of a second before the subtraction.
                            var totalDays = DateTime.Parse(System.DateTime.Now.ToString(), System.Globalization.CultureInfo.CurrentCulture) - lastCalibrationDate;
                            if (Math.Abs((int)totalDays.TotalDays) >= diffDays)
                            {
                                SpecificDayCheckTask();
                            }
                            else
                            {
                                SaveSchedulerCheckTask();
                            }
                        }
                    }
                    else
                    {
                        logger.WriteLog(EventLevel.Informational, "This monitor is not calibrated.");
                        lastCalibrationBacklightHours = 0;
                        if (IsBackLighthrsChecked)
                        {
                            BacklightHoursReminderSet();
                        }
                    }
                }
                else
                {
                    logger.WriteLog(EventLevel.Informational, "This monitor is not calibrated.");
                    lastCalibrationBacklightHours = 0;
                    if (IsBackLighthrsChecked)
                    {
                        // Same comparison as BacklightHoursReminderSet against a last value of 0:
                        // 350 backlight hours with '500 Hours' gives 350 < 500, so the schedule is
                        // saved.
                        int monitorBackLightHrs = Convert.ToInt32(Monitor.BackLightHours);
                        int diff = Convert.ToInt32(SelectedBacklightHours.Split(' ')[0]);
                        if (monitorBackLightHrs - lastCalibrationBacklightHours >= diff)
                        {
                            SpecificDayCheckTask();
                        }
                        else
                        {
                            SaveSchedulerCheckTask();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Example: the monitor at 1700 hours, a last calibration at 1000, and '500 Hours' selected
        /// give 700 &gt;= 500, so the threshold counts as reached; with '1000 Hours' selected, 700
        /// falls short and the schedule is saved.
        /// </summary>
        private void BacklightHoursReminderSet()
        {
            logger.WriteLog(EventLevel.Informational, "Checking conditions for Back-light Hours.");
            int monitorBackLightHrs = Convert.ToInt32(Monitor.BackLightHours);
            int diff = Convert.ToInt32(SelectedBacklightHours.Split(' ')[0]);
            if (monitorBackLightHrs - lastCalibrationBacklightHours >= diff)
            {
                SpecificDayCheckTask();
            }
            else
            {
                SaveSchedulerCheckTask();
            }
        }

        /// <summary>
        /// Builds the schedule from the current selections. The reminder type and gap follow the
        /// condition radio, and the notification type follows the notification radio. The weekday
        /// starts as Sunday and changes only when SelectedDayofWeek matches a DaysofWeek entry or
        /// parses as a DayOfWeek name, so other weekday text leaves Sunday.
        /// </summary>
        private void SaveSchedulerCheckTask()
        {
            try
            {
                CalibrationEnums.ReminderType reminderType;
                CalibrationEnums.NotificationType notificationType;
                DayOfWeek specificDay = DayOfWeek.Sunday;
                int timeGap;
                if (IsBackLighthrsChecked)
                {
                    reminderType = CalibrationEnums.ReminderType.BackLightHours;
                    // If the cut text is not a number, the conversion throws; the catch logs it
                    // and no schedule is saved.
                    timeGap = Convert.ToInt32(this.SelectedBacklightHours.Split(' ')[0]);
                }
                else
                {
                    reminderType = CalibrationEnums.ReminderType.DaysSinceLastCalibration;
                    timeGap = Convert.ToInt32(this.SelectedDay.Split(' ')[0]);
                }
                if (ImmediatelyChecked)
                {
                    notificationType = CalibrationEnums.NotificationType.ImmediatelyNotified;
                    specificDay = DayOfWeek.Sunday;
                }
                else
                {
                    notificationType = CalibrationEnums.NotificationType.SpecificDay;
                    int dayIndex = DaysofWeek != null ? DaysofWeek.IndexOf(this.SelectedDayofWeek) : -1;
                    if (dayIndex >= 0)
                    {
                        // DaysofWeek starts with Monday, while DayOfWeek starts with Sunday.
                        specificDay = (DayOfWeek)((dayIndex + 1) % 7);
                    }
                    else if (Enum.TryParse<System.DayOfWeek>(this.SelectedDayofWeek, out var day))
                    {
                        specificDay = day;
                    }
                }
                // timeGap is in hours for the backlight condition and in days otherwise.
                calibrationHandler.CalibrationReminder.EnableCalibrationReminder(Monitor.SerialNum, reminderType, timeGap, notificationType, specificDay);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Called when the threshold is reached: with immediate notification the schedule for this
        /// serial is deleted; otherwise the schedule is saved with the chosen weekday.
        /// </summary>
        private void SpecificDayCheckTask()
        {
            try
            {
                if (ImmediatelyChecked)
                {
                    calibrationHandler.CalibrationReminder.DeleteCalibrationReminderSchedule(Monitor.SerialNum);
                }
                else
                {
                    SaveSchedulerCheckTask();
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// The serial number is not used, so an event for any monitor shows the main window's
        /// reminder.
        /// </summary>
        private void CalibrationReminder_CalibrationReminderEvent(string serialNumber)
        {
            _mainWindowViewModel.ShowCalibrationReminder();
        }

        #endregion
    }

}
