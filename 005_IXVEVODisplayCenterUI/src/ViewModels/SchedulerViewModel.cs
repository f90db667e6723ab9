/*
 * Backs a monitor's power-schedule page. InitializeViewModelAsync fills the time and occurrence
 * lists and sets defaults. It then asks the display handler which optional features the monitor
 * supports and loads the stored schedule, writing some backing fields directly so that reading
 * state causes no device writes. Edits flag IsModified; Apply runs end-date, start-time and day
 * checks in that order, then SaveScheduler normalizes the start time, sends the schedule and, on
 * success, books a reminder one minute earlier. The auto sleep, power-on logo and no-signal
 * toggles skip Apply and write to the device on every set, while StartOSDSync's notifications
 * refresh them without writing back.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.Displays.Log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Represents the view model for managing power scheduler settings in the Display Center application.
    /// This class facilitates the interaction between the user interface and the underlying logic for
    /// configuring power-saving modes, notifications, and other feature settings for a specific display monitor.
    /// It provides properties and commands to handle UI updates and execute scheduler-related operations.
    /// </summary>
    /// <remarks>
    /// The SchedulerViewModel is designed to work with specific hardware and feature detection, configuring
    /// various scheduler settings and responding to user interactions in the application's UI. It encapsulates
    /// relevant logic, ensuring a separation of concerns between the view and application logic.
    /// </remarks>
    public class SchedulerViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by StartOSDSync to subscribe to device notifications for the three optional
        /// features; every subscription is routed to FeatureValueChanged.
        /// </summary>
        OSDNotificationHelper notificationHelper = null;
        /// <summary>
        /// Its SerialNum is the key passed to every display handler call and to every
        /// PowerScheduleReminder call, so all reads and writes here target this one monitor.
        /// </summary>
        private readonly MonitorDetail monitorDetail;
        /// <summary>
        /// Every device read and write in this class goes through this handler: feature support
        /// checks, status reads and writes, and enabling or disabling the schedule.
        /// </summary>
        private readonly IDisplayHandler displayHandler;
        /// <summary>
        /// Used only to show the success message after ExecuteApplyCommand saves; failures are
        /// reported through the validation flags or the log.
        /// </summary>
        private readonly CustomMessage customMessage;
        /// <summary>
        /// Called with the null-conditional operator almost everywhere, so most paths run without a
        /// logger.
        /// </summary>
        private readonly ILogger logger;
        #region ViewModel Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerViewModel"/> class with the provided dependencies
        /// for managing scheduler settings and communication with the display hardware.
        /// </summary>
        /// <param name="loggerInstance">An instance of the <see cref="ILogger"/> interface used for logging debug and error information within the view model.</param>
        /// <param name="displayHandlerInstance">An implementation of the <see cref="IDisplayHandler"/> interface used to interact with the specified display monitor for scheduling power settings.</param>
        /// <param name="monitor">The <see cref="MonitorDetail"/> object containing metadata about the target display monitor, such as its unique serial number used for identification.</param>
        /// <param name="customMessageInstance">An instance of the <see cref="CustomMessage"/> class utilized to display user-customized message boxes and notifications within the application interface.</param>
        /// <param name="oSDNotification">An instance of the <see cref="OSDNotificationHelper"/> class used to register and handle on-screen display (OSD) notification events from the display hardware.</param>
        /// <remarks>
        /// This constructor initializes the view model by injecting dependencies and setting up the commands
        /// (<see cref="ApplyCommand"/>, <see cref="PageLoaded"/>) used by the user interface.
        /// </remarks>
        public SchedulerViewModel(ILogger loggerInstance,
            IDisplayHandler displayHandlerInstance,
            MonitorDetail monitor, CustomMessage customMessageInstance,
            OSDNotificationHelper oSDNotification)
        {
            // Dependencies are only stored here; nothing talks to the device until
            // InitializeViewModelAsync, StartOSDSync or a property setter runs.
            logger = loggerInstance;
            displayHandler = displayHandlerInstance;
            monitorDetail = monitor;
            customMessage = customMessageInstance;
            notificationHelper = oSDNotification;
            // Neither command is given a CanExecute predicate, so Apply can always be invoked;
            // whether anything reaches the device is decided inside ExecuteApplyCommand by its
            // validation chain.
            ApplyCommand = new RelayCommand(ExecuteApplyCommand);
            PageLoaded = new RelayCommand(OnPageLoaded);
        }

        #endregion

        #region Public Commands

        /// <summary>
        /// Gets or sets the relay command used to initiate the process of applying the configured scheduler settings.
        /// </summary>
        /// <remarks>
        /// The <c>ApplyCommand</c> is executed when the user triggers the action to apply the scheduler configurations.
        /// Internally, it invokes <see cref="ExecuteApplyCommand"/>.
        /// This command connects user interface actions to the underlying scheduler operations.
        /// </remarks>
        /// <seealso cref="RelayCommand"/>
        /// <seealso cref="ExecuteApplyCommand"/>
        public RelayCommand ApplyCommand { get; set; }

        /// <summary>
        /// Gets or sets the RelayCommand instance that encapsulates the action to be executed
        /// when the associated page is loaded.
        /// </summary>
        /// <remarks>
        /// This command is designed to initiate tasks that need to run immediately when the page is loaded,
        /// such as initializing data or setting up user interface elements. 
        /// Typically, it triggers the <see cref="OnPageLoaded"/> method, which defines the expected behavior during
        /// the loading phase of the page.
        /// </remarks>
        public RelayCommand PageLoaded { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the collection of predefined time options for scheduler configuration.
        /// </summary>
        /// <remarks>
        /// This collection represents a list of time strings, which are populated based on the current culture settings.
        /// These entries are used to select specific start times for scheduling tasks.
        /// </remarks>
        public ObservableCollection<string> Times { get; set; }

        /// <summary>
        /// Gets or sets the collection of schedule occurrence options available for user selection.
        /// </summary>
        /// <remarks>
        /// This collection is populated with supported schedule occurrence values such as "Today", 
        /// "Tomorrow", "Everyday", "Weekdays", "Weekends", and "Custom". 
        /// These options are directly tied to the corresponding properties in VCP Set commands for configuring power schedules.
        /// </remarks>
        public ObservableCollection<string> OccursCollection { get; set; }

        /// <summary>
        /// The default is the 12-hour pattern; FillTimes replaces it with "H:mm" when the culture's
        /// short time pattern contains "H". The same value drives the regex in ValidateStartTime,
        /// both ParseExact calls and the text of the initial StartTime, so all of them follow the
        /// culture chosen in FillTimes.
        /// </summary>
        private string StartTimeFormat = "h:mmtt";

        /// <summary>
        /// Holds the start time as typed, chosen or read from the device, e.g. "9:30PM".
        /// SaveScheduler overwrites it with a normalized form without raising a change notice.
        /// </summary>
        private string startTime = string.Empty;
        /// <summary>
        /// Gets or sets the start time of the scheduler.
        /// </summary>
        /// <remarks>
        /// The value of <see cref="StartTime"/> represents the scheduled start time for the configured task in the
        /// format of a string. Changes to this property update the UI state and mark the object as modified.
        /// </remarks>
        public string StartTime
        {
            get { return startTime; }
            // Every assignment marks the page modified. That includes the current time written by
            // FillTimes and the upper-casing in ValidateStartTime. Only ApplyStartTime and
            // SaveScheduler, which write startTime directly, avoid it.
            set
            {
                startTime = value;
                OnPropertyRaised("StartTime");
                IsModified = true;
            }
        }

        /// <summary>
        /// Holds localized display text, not an enum. ValidateOccurs, ValidateEndDate,
        /// ValidateStartTime, SetEndDateLimit and MapSelectedOccursItem all compare it against the
        /// Resources strings used in FillOccurs, so any other text is treated as none of the six
        /// choices and saved as Today.
        /// </summary>
        private string selectedOccursItem = string.Empty;

        /// <summary>
        /// Represents the currently selected recurrence pattern for scheduling, such as "Today", "Tomorrow", "Everyday", 
        /// "Weekdays", "Weekends", or "Custom". This property encapsulates the logic for managing the selected option 
        /// and updates relevant UI elements dynamically based on the chosen value.
        /// </summary>
        /// <remarks>
        /// When the value is set, the attributes <see cref="RepeatDaysVisibility"/>, <see cref="IsModified"/>, 
        /// and scheduling constraints (e.g., end-date limits through <see cref="SetEndDateLimit"/>) are re-evaluated
        /// and updated to align with the new recurrence pattern. Custom recurrence patterns toggle the visibility
        /// of additional UI elements for custom day selection.
        /// </remarks>
        public string SelectedOccursItem
        {
            get { return selectedOccursItem; }
            set
            {
                // The equality guard keeps SetEndDateLimit from running again when the same entry
                // is re-selected, so picking the same occurrence does not reset the end date or
                // force the "On" option a second time.
                if (selectedOccursItem != value)
                {
                    selectedOccursItem = value;
                    OnPropertyRaised("SelectedOccursItem");
                    IsModified = true;
                    //show multi select days if Custom is selected else hide it
                    RepeatDaysVisibility = selectedOccursItem == Resources.Resources.SchedulerOccursCustom ? Visibility.Visible : Visibility.Collapsed;
                    // Runs after the field update because it reads selectedOccursItem. For Today
                    // or Tomorrow it pins SchedulerEndDate and its bounds and forces the "On" end
                    // option; for the others it reopens the date range.
                    SetEndDateLimit();
                }
            }
        }

        /// <summary>
        /// The seven day flags are read by ValidateOccurs and SaveScheduler only when the
        /// occurrence is Custom; otherwise they are kept but ignored. Each setter marks the page
        /// modified, including when ApplyCustomDays restores them from the device.
        /// </summary>
        private bool isCheckedSunday;

        /// <summary>
        /// Gets or sets a value indicating whether Sunday is checked.
        /// </summary>
        public bool IsCheckedSunday
        {
            get { return isCheckedSunday; }
            set
            {
                isCheckedSunday = value;
                OnPropertyRaised("IsCheckedSunday");
                IsModified = true;
            }
        }

        private bool isCheckedMonday;

        /// <summary>
        /// Gets or sets a value indicating whether Monday is checked.
        /// </summary>
        public bool IsCheckedMonday
        {
            get { return isCheckedMonday; }
            set
            {
                isCheckedMonday = value;
                OnPropertyRaised("IsCheckedMonday");
                IsModified = true;
            }
        }


        private bool isCheckedTuesday;

        /// <summary>
        /// Gets or sets a value indicating whether Tuesday is checked.
        /// </summary>
        public bool IsCheckedTuesday
        {
            get { return isCheckedTuesday; }
            set
            {
                isCheckedTuesday = value;
                OnPropertyRaised("IsCheckedTuesday");
                IsModified = true;
            }
        }
        private bool isCheckedWednesday;

        /// <summary>
        /// Gets or sets a value indicating whether Wednesday is checked.
        /// </summary>
        public bool IsCheckedWednesday
        {
            get { return isCheckedWednesday; }
            set
            {
                isCheckedWednesday = value;
                OnPropertyRaised("IsCheckedWednesday");
                IsModified = true;
            }
        }
        private bool isCheckedThursday;

        /// <summary>
        /// Gets or sets a value indicating whether Thursday is checked.
        /// </summary>
        public bool IsCheckedThursday
        {
            get { return isCheckedThursday; }
            set
            {
                isCheckedThursday = value;
                OnPropertyRaised("IsCheckedThursday");
                IsModified = true;
            }
        }
        private bool isCheckedFriday;

        /// <summary>
        /// Gets or sets a value indicating whether Friday is checked.
        /// </summary>
        public bool IsCheckedFriday
        {
            get { return isCheckedFriday; }
            set
            {
                isCheckedFriday = value;
                OnPropertyRaised("IsCheckedFriday");
                IsModified = true;
            }
        }

        private bool isCheckedSaturday;

        /// <summary>
        /// Gets or sets a value indicating whether Saturday is checked.
        /// </summary>
        public bool IsCheckedSaturday
        {
            get { return isCheckedSaturday; }
            set
            {
                isCheckedSaturday = value;
                OnPropertyRaised("IsCheckedSaturday");
                IsModified = true;
            }
        }

        /// <summary>
        /// Starts true so no error shows before the first Apply; each ValidateEndDate run sets it
        /// back to true before checking and clears it on failure.
        /// </summary>
        private bool endDateValidation = true;

        /// <summary>
        /// Gets or sets a value indicating whether the end date for the scheduler<br/>
        /// is valid according to the defined validation rules.
        /// </summary>
        /// <remarks>
        /// This property evaluates the validity of the end date based on its relationship
        /// with the current date, the selected occurrence, and the associated constraints.<br/>
        /// It is used in <see cref="ExecuteApplyCommand"/> to ensure that the schedule is configured correctly
        /// before applying changes to the device.
        /// </remarks>
        public bool EndDateValidation
        {
            get { return endDateValidation; }
            set
            {
                endDateValidation = value;
                OnPropertyRaised("EndDateValidation");
            }
        }

        /// <summary>
        /// Each ValidateStartTime run resets it before checking. When ValidateEndDate fails first
        /// in ExecuteApplyCommand, ValidateStartTime is not called and this flag keeps whatever
        /// value it had.
        /// </summary>
        private bool startTimeValidation = true;

        /// <summary>
        /// Gets or sets a value indicating whether the start time validation passes.
        /// </summary>
        /// <remarks>
        /// This property determines whether the start time entered by the user<br/>
        ///  is valid according to the predefined logic within the view model.
        /// It is used to execute validation checks, including examining the format, allowed range, 
        /// and consistency with other input values like the occurrence.
        /// </remarks>
        public bool StartTimeValidation
        {
            get { return startTimeValidation; }
            set
            {
                startTimeValidation = value;
                OnPropertyRaised("StartTimeValidation");
            }
        }

        /// <summary>
        /// Recomputed by ValidateOccurs. It is false only when Custom is selected with all seven
        /// day flags clear.
        /// </summary>
        private bool occursValidation = true;

        /// <summary>
        /// Gets or sets a value indicating whether the occurrence-related validation is performed.
        /// </summary>
        /// <remarks>
        /// The <see cref="OccursValidation"/> property determines if the input related to occurrence scheduling is valid.
        /// This includes checking rules such as ensuring that at least one day is selected when the occurrence type is set to "Custom."
        /// Utilized internally during scheduler setup to prevent invalid configurations.
        /// </remarks>
        public bool OccursValidation
        {
            get { return occursValidation; }
            set
            {
                occursValidation = value;
                OnPropertyRaised("OccursValidation");
            }
        }
        /// <summary>
        /// The default Visibility value is Visible, but FillOccurs selects Today during
        /// initialization, which collapses the day panel until Custom is chosen.
        /// </summary>
        private Visibility repeatDaysVisibility;

        /// <summary>
        /// Gets or sets the visibility state of the UI element responsible for displaying and selecting the repeat days.
        /// </summary>
        /// <remarks>
        /// This property determines whether the UI element for selecting repeat days (e.g., a combo box containing days of the week)
        /// is visible or hidden. The visibility is updated dynamically based on the user's occurrence selection, specifically when
        /// the occurrence type is set to "Custom".
        /// </remarks>
        /// <seealso cref="Visibility"/>
        /// <seealso cref="SelectedOccursItem"/>
        public Visibility RepeatDaysVisibility
        {
            get { return repeatDaysVisibility; }
            set
            {
                repeatDaysVisibility = value;
                OnPropertyRaised("RepeatDaysVisibility");
            }
        }

        /// <summary>
        /// Loading sets this flag through FillTimes, FillOccurs and the Apply* steps, so it stays
        /// true after initialization until OnPageLoaded or a successful Apply clears it. None of
        /// the input setters clears it.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Indicates whether the scheduler settings have been modified and not yet saved.
        /// </summary>
        /// <remarks>
        /// This property is automatically set to <c>true</c> when the user makes changes 
        /// such as updating the occurrence, start time, end date, or days. 
        /// It is reset to <c>false</c> upon successful save or page load.
        /// </remarks>
        public bool IsModified
        {
            get { return isModified; }
            set
            {
                isModified = value;
                OnPropertyRaised("IsModified");
            }
        }

        /// <summary>
        /// FillSchedulerDetails writes this field directly rather than the property, so reflecting
        /// the device state never calls DisableScheduler or marks the page modified.
        /// </summary>
        private bool isEnableChecked;

        /// <summary>
        /// Gets or sets a value indicating whether the Enable checkbox in the scheduler settings is checked.
        /// </summary>
        /// <remarks>
        /// This property determines whether a power-saving feature (e.g., Power Off or Sleep) is enabled.
        /// Changing the value updates related UI elements and notifies dependent components; unchecking it disables the scheduler
        /// and removes its reminder.
        /// </remarks>
        public bool IsEnableChecked
        {
            get { return isEnableChecked; }
            set
            {
                // Unchecking acts on the device at once, without waiting for Apply: the schedule
                // is disabled and its reminder deleted. Checking it only marks the page modified.
                // Nothing in this setter enables the device schedule; that happens only when Apply
                // reaches SaveScheduler.
                if (isEnableChecked != value)
                {
                    isEnableChecked = value;
                    OnPropertyRaised("IsEnableChecked");
                    if (!value)
                    {
                        displayHandler.DisableScheduler(monitorDetail.SerialNum);
                        PowerScheduleReminder.DeleteReminder(monitorDetail.SerialNum);
                    }
                    IsModified = true;
                }
            }
        }


        private bool isPowerOffChecked;

        /// <summary>
        /// Indicates whether the 'Power Off' mode is selected for the scheduler configuration.
        /// This value is bound to the corresponding checkbox in the user interface.
        /// </summary>
        /// <remarks>
        /// When set to true, this property ensures that the 'Sleep' mode, represented by <c>IsSleepChecked</c>,
        /// is disabled to maintain mutually exclusive selection. Changes to this property notify
        /// the UI layer and mark the view model as modified.
        /// </remarks>
        public bool IsPowerOffChecked
        {
            get { return isPowerOffChecked; }
            set
            {
                // Only a change to true is accepted and assigning false is ignored, so the pair
                // behaves like radio buttons and one of them stays checked. The other option is
                // cleared through its field with an explicit change notice because its own setter
                // would ignore false.
                if (isPowerOffChecked != value && value)
                {
                    isPowerOffChecked = value;
                    OnPropertyRaised("IsPowerOffChecked");
                    isSleepChecked = false;
                    OnPropertyRaised("IsSleepChecked");
                    IsModified = true;
                }
            }
        }

        private bool isSleepChecked;

        /// <summary>
        /// Indicates whether the "Sleep" option in the scheduler is checked.
        /// </summary>
        public bool IsSleepChecked
        {
            get { return isSleepChecked; }
            set
            {
                // Mirrors IsPowerOffChecked: false is ignored and Power Off is cleared through its
                // field. SaveScheduler treats any state in which Power Off is not checked as
                // Sleep.
                if (isSleepChecked != value && value)
                {
                    isSleepChecked = value;
                    OnPropertyRaised("IsSleepChecked");
                    isPowerOffChecked = false;
                    OnPropertyRaised("IsPowerOffChecked");
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Paired with isEndDateNeverChecked. Both start false; InitializeViewModelAsync and
        /// SetEndDateLimit (for Today and Tomorrow) set this one true.
        /// </summary>
        private bool isEndDateOnChecked = false;

        /// <summary>
        /// Gets or sets a value indicating whether the "On" radio button for the scheduler end date is checked.
        /// When set, toggles visibility and affects the associated scheduling behavior.
        /// </summary>
        /// <remarks>
        /// When this property is set to true, it disables the associated "Never" option by setting it to false,
        /// indicating that a scheduled end date has been chosen for the selected schedule. If set to false, no scheduling change occurs.
        /// </remarks>
        public bool IsEndDateOnChecked
        {
            get { return isEndDateOnChecked; }
            set
            {
                // Setting true clears Never through its setter, and the recursion stops because
                // Never's setter, given false, neither marks modified nor calls back. Setting
                // false touches nothing else, so both options can end up false. ValidateEndDate
                // then has no end date to check, and SaveScheduler sends the Never value.
                if (isEndDateOnChecked != value)
                {
                    isEndDateOnChecked = value;
                    OnPropertyRaised("IsEndDateOnChecked");
                    if (value == true)
                    {
                        IsEndDateNeverChecked = false;
                        IsModified = true;
                    }
                }
            }
        }

        private bool isEndDateNeverChecked = false;

        /// <summary>
        /// Indicates whether the "Never" option for the end date is checked in the scheduler user interface.
        /// Toggles between <c>true</c> and <c>false</c> to enable or disable the surrounding configuration options.
        /// </summary>
        /// <remarks>
        /// When this property is set to true, it ensures the "On" option for the scheduler's end date is unchecked.
        /// </remarks>
        public bool IsEndDateNeverChecked
        {
            get { return isEndDateNeverChecked; }
            set
            {
                if (isEndDateNeverChecked != value)
                {
                    isEndDateNeverChecked = value;
                    OnPropertyRaised("IsEndDateNeverChecked");
                    // Example: with On checked, choosing Never sets this true, then assigns
                    // IsEndDateOnChecked false. That setter sees a change, raises its notice and
                    // stops because the value is false.
                    if (value)
                    {
                        IsEndDateOnChecked = false;
                        IsModified = true;
                    }
                }
            }
        }

        /// <summary>
        /// Provides a formatted date-time string representing the scheduled date for a specific task.
        /// </summary>
        /// <remarks>
        /// This property allows the user to specify when a certain action should occur in a format
        /// that starts with the day of the week, abbreviated month name, day of the month, year, and time in the (hh:mm AM/PM) format.
        /// </remarks>
        public string DateTextValue { get; set; } = string.Empty;

        /// <summary>
        /// Starts at midnight today. ValidateEndDate compares only its Date part, while
        /// SetEndDateLimit may store a value that carries the current time of day, and
        /// SaveScheduler sends whichever value is held.
        /// </summary>
        private DateTime schedulerEndDate = DateTime.Now.Date;

        /// <summary>
        /// Gets or sets the end date for the scheduler.
        /// </summary>
        /// <remarks>
        /// The <c>SchedulerEndDate</c> property is used to define the final date until which the scheduler is active.
        /// Updating this property raises a notification to signal changes and marks the view model as modified.
        /// </remarks>
        public DateTime SchedulerEndDate
        {
            get { return schedulerEndDate; }
            set
            {
                // ApplyEndTime writes the field directly instead of this setter, so a date read
                // from the device does not mark the page modified.
                schedulerEndDate = value;
                OnPropertyRaised("SchedulerEndDate");
                IsModified = true;
            }
        }


        /// <summary>
        /// Lower bound for the end date. SetEndDateLimit sets it to now, or to now plus one day for
        /// Tomorrow. ValidateEndDate checks against today on its own and does not read this value.
        /// </summary>
        private DateTime minimumEndeDateValue = DateTime.Now;

        /// <summary>
        /// Gets or sets the minimum allowable date for the scheduler's end date.
        /// </summary>
        /// <remarks>
        /// This property is used to enforce constraints on the valid range of dates for the scheduler's end date,
        /// ensuring that the user cannot select a date earlier than the specified minimum.
        /// </remarks>
        public DateTime MinimumEndeDateValue
        {
            get { return minimumEndeDateValue; }
            set
            {
                minimumEndeDateValue = value;
                OnPropertyRaised("MinimumEndeDateValue");
            }
        }

        /// <summary>
        /// Also serves as the "never" end. SaveScheduler sends this value when On is not checked,
        /// and ApplyEndTime treats a stored end date whose year equals this value's year as Never.
        /// For Today and Tomorrow, SetEndDateLimit shrinks it to the single allowed day.
        /// </summary>
        private DateTime maximumEndDateValue = DateTime.Now.AddYears(50);

        /// <summary>
        /// Gets or sets the maximum allowable date for the scheduler's end date.
        /// </summary>
        /// <remarks>
        /// This property ensures that the end date of the scheduler cannot exceed the specified maximum value.
        /// It is used to enforce constraints on the end date while setting or updating the scheduler configuration.
        /// </remarks>
        public DateTime MaximumEndDateValue
        {
            get { return maximumEndDateValue; }
            set
            {
                maximumEndDateValue = value;
                OnPropertyRaised("MaximumEndDateValue");
            }
        }

        /// <summary>
        /// False only while Today or Tomorrow is selected, when the end date is pinned by
        /// SetEndDateLimit.
        /// </summary>
        private bool isEndDateEnabled = true;

        /// <summary>
        /// Indicates whether the end date for the scheduler is enabled for user interaction.
        /// </summary>
        /// <remarks>
        /// This property controls whether the end date field in the scheduler configuration
        /// is available for modification. When enabled, the user can select an end date.
        /// </remarks>
        public bool IsEndDateEnabled
        {
            get { return isEndDateEnabled; }
            set
            {
                isEndDateEnabled = value;
                OnPropertyRaised("IsEndDateEnabled");
            }
        }

        // validated start time
        private DateTime validatedStartTime = default;

        /// <summary>
        /// Gets or sets the current culture information used for managing date and time formatting and settings.
        /// </summary>
        private CultureInfo currentCultureInfo = CultureInfo.CurrentCulture;

        #endregion

        #region Power Saving Features related Properties

        /// <summary>
        /// Set by ConfigureAutoSleepFeatureAsync from the device's support for the SchedulerEnable
        /// function, so the auto sleep toggle is tied to that function code.
        /// </summary>
        private Visibility autoSleepVisibility;

        /// <summary>
        /// Gets or sets a value indicating whether the Auto Sleep feature is visible in the user interface.
        /// </summary>
        /// <remarks>
        /// This property determines whether the Auto Sleep-related UI elements should be shown or hidden.<br/>
        /// It is set based on the feature support status retrieved internally. A value of <c>Visible</c> indicates that the feature can be displayed,<br/>
        /// while <c>Collapsed</c> hides the feature from the user interface.
        /// </remarks>
        /// <seealso cref="Visibility"/>
        public Visibility AutoSleepVisibility
        {
            get { return autoSleepVisibility; }
            set
            {
                autoSleepVisibility = value;
                OnPropertyRaised("AutoSleepVisibility");
            }
        }

        /// <summary>
        /// ConfigureAutoSleepFeatureAsync and UpdateUI write this field directly, without the
        /// setter, so a state read from the device is not written straight back to it.
        /// </summary>
        private bool autoSleepChecked;

        /// <summary>
        /// Gets or sets a value indicating whether the Auto Sleep power-saving mode is enabled.
        /// </summary>
        /// <remarks>
        /// This property modifies the display's Auto Sleep.<br/>
        /// The state is applied via the SetAutoSleepModeStatus method of the associated <see cref="displayHandler"/>.
        /// </remarks>
        public bool AutoSleepChecked
        {
            get { return autoSleepChecked; }
            set
            {
                autoSleepChecked = value;
                OnPropertyRaised("AutoSleepChecked");
                // Every assignment writes to the device immediately, even when the value is
                // unchanged, and does not mark the page modified; auto sleep is outside the Apply
                // flow.
                SubVcpFunction stateChange = value ? SubVcpFunction.Enable : SubVcpFunction.Disable;
                displayHandler.SetAutoSleepModeStatus(monitorDetail.SerialNum, stateChange);
            }
        }

        private Visibility powerOnLogoVisibility;

        /// <summary>
        /// Gets or sets the visibility state for the Power On Logo feature in the UI.
        /// </summary>
        /// <remarks>
        /// This property determines whether the Power On Logo feature is displayed in the user interface.
        /// Setting this property raises a property changed notification to ensure proper UI updates.
        /// </remarks>
        public Visibility PowerOnLogoVisibility
        {
            get { return powerOnLogoVisibility; }
            set
            {
                powerOnLogoVisibility = value;
                OnPropertyRaised("PowerOnLogoVisibility");
            }
        }

        /// <summary>
        /// Written directly by ConfigurePowerOnLogoFeatureAsync and UpdateUI so that reading the
        /// device state does not trigger the setter's device write.
        /// </summary>
        private bool powerOnLogoChecked;
        /// <summary>
        /// Indicates whether the Power On Logo feature is enabled for the monitor.
        /// </summary>
        /// <remarks>
        /// This property determines whether the monitor shows a logo upon power-on.
        /// When updated, it notifies the system of the change and updates the display behavior accordingly.
        /// The status is propagated through the VCP Set command to the monitor.
        /// </remarks>
        public bool PowerOnLogoChecked
        {
            get { return powerOnLogoChecked; }
            set
            {
                powerOnLogoChecked = value;
                OnPropertyRaised("PowerOnLogoChecked");
                // The device write uses SetOSDMessageStatus with the PowerOnLogo function and its
                // own enable and disable sub-codes, not the generic Enable and Disable pair used
                // for auto sleep.
                SubVcpFunction value1 = value ? SubVcpFunction.PowerOnLogoEnable : SubVcpFunction.PowerOnLogoDisable;
                displayHandler.SetOSDMessageStatus(monitorDetail.SerialNum, VcpFunction.PowerOnLogo, value1);
            }
        }

        private Visibility noInputSignalWarningVisibility;

        /// <summary>
        /// Gets or sets the visibility state for the "No Input Signal Warning" feature in the powersaving user interface.
        /// </summary>
        /// <remarks>
        /// This property determines whether the "No Input Signal Warning" feature is visible in the user interface.
        /// </remarks>
        public Visibility NoInputSignalWarningVisibility
        {
            get { return noInputSignalWarningVisibility; }
            set
            {
                noInputSignalWarningVisibility = value;
                OnPropertyRaised("NoInputSignalWarningVisibility");
            }
        }

        /// <summary>
        /// Written directly by ConfigureNoInputSignalWarningFeatureAsync and UpdateUI to avoid the
        /// setter's device write.
        /// </summary>
        private bool noInputSignalWarningChecked;

        /// <summary>
        /// Gets or sets a value indicating whether the no input signal warning is enabled for the monitor.
        /// </summary>
        /// <remarks>
        /// This property controls the state of the no input signal warning. Setting this property updates
        /// the corresponding setting in the monitor through the displayHandler. No input signal warning 
        /// alerts the user when the device is powered on but no input is available from the PC.
        /// </remarks>
        public bool NoInputSignalWarningChecked
        {
            get { return noInputSignalWarningChecked; }
            set
            {
                noInputSignalWarningChecked = value;
                OnPropertyRaised("NoInputSignalWarningChecked");
                // Follows the same pattern as PowerOnLogoChecked with the NoInputSignalWarning
                // codes; every setter call reaches the device, outside the Apply flow.
                SubVcpFunction value1 = value ? SubVcpFunction.NoInputSignalWarningEnable : SubVcpFunction.NoInputSignalWarningDisable;
                displayHandler.SetOSDMessageStatus(monitorDetail.SerialNum, VcpFunction.NoInputSignalWarning, value1);
            }
        }

        /// <summary>
        /// Computed once in SetVisibilityAsync: visible when at least one of the three optional
        /// features is visible.
        /// </summary>
        private Visibility rectangleVisibility;

        /// <summary>
        /// Gets or sets the visibility of the rectangle element in the power-saving settings user interface.
        /// </summary>
        /// <remarks>
        /// This property determines whether the rectangle UI element is visible or hidden in the view.
        /// </remarks>
        public Visibility RectangleVisibility
        {
            get { return rectangleVisibility; }
            set
            {
                rectangleVisibility = value;
                OnPropertyRaised("RectangleVisibility");
            }
        }
        #endregion

        #region ViewModelBase Overrides

        /// <summary>
        /// Asynchronously initializes the data required for the view model.<br/>
        /// This method overrides the base implementation to configure the initial state of the view model.<br/>
        /// Ensure that any necessary resources or services are initialized before use.
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous operation.
        /// </returns>
        /// <remarks>
        /// This method is overridden to provide specific initialization logic for the instance.
        /// Developers should ensure that the method aligns with expected behavior in the context of the derived class.
        /// </remarks>
        public override async Task InitializeViewModelAsync()
        {
            // FillTimes must run before anything reads StartTimeFormat. FillOccurs must run before
            // FillSchedulerDetails so that OccursCollection exists and SetEndDateLimit has set the
            // end-date bounds that ApplyEndTime compares against.
            FillTimes();
            FillOccurs();
            // Defaults are set before the device schedule is read. A monitor with no stored
            // schedule therefore shows Power Off, end date On, Today and the current time, and
            // FillSchedulerDetails overrides whatever the device reports.
            IsPowerOffChecked = true;
            IsEndDateOnChecked = true;
            // Feature support is awaited before the schedule is read; the schedule read itself is
            // synchronous.
            await SetVisibilityAsync();
            FillSchedulerDetails();
            logger?.WriteLog(EventLevel.Informational, "Scheduler View model");
        }

        ///<inheritdoc/>
        public override async Task StartOSDSync()
        {
            // All three registrations share one callback, and UpdateUI tells them apart by the
            // VcpFunction argument. They are awaited one after another, so a failure in one stops
            // the ones after it.
            await notificationHelper.RegisterOSDNotification(VcpFunction.SchedulerEnable, FeatureValueChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.PowerOnLogo, FeatureValueChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.NoInputSignalWarning, FeatureValueChanged);
        }

        private void FeatureValueChanged(VcpFunction function)
        {
            UpdateUI(function);
        }


        private void UpdateUI(VcpFunction function)
        {
            try
            {
                SubVcpFunction result = default;
                // Each case re-reads the current state from the device instead of trusting the
                // notification. It then writes only the backing field and raises the change
                // itself, so the setter's device write is skipped and no set-notify-set loop
                // starts. Functions other than these three are ignored.
                switch (function)
                {
                    // A SchedulerEnable notification refreshes the auto sleep toggle, matching the
                    // function used for its support check in ConfigureAutoSleepFeatureAsync.
                    case VcpFunction.SchedulerEnable:
                        {
                            displayHandler.GetAutoSleepModeStatus(monitorDetail.SerialNum, out result);
                            bool enabled = result == SubVcpFunction.Enable;

                            // The change is raised and logged only when the value differs, so
                            // repeated notifications carrying the same state do nothing visible.
                            if (autoSleepChecked != enabled)
                            {
                                autoSleepChecked = enabled;
                                this.OnPropertyRaised("AutoSleepChecked");
                                logger?.WriteLog(EventLevel.Informational, $"AutoSleepMode UI updated -> {enabled}");
                            }
                            break;
                        }


                    case VcpFunction.PowerOnLogo:
                        {
                            displayHandler.GetOSDMessageStatus(monitorDetail.SerialNum, VcpFunction.PowerOnLogo, out result);
                            bool enabled = result == SubVcpFunction.PowerOnLogoEnable;

                            if (powerOnLogoChecked != enabled)
                            {
                                powerOnLogoChecked = enabled;
                                this.OnPropertyRaised("PowerOnLogoChecked");
                                logger?.WriteLog(EventLevel.Informational, $"PowerOnLogoStatus UI updated -> {enabled}");
                            }
                            break;
                        }
                    case VcpFunction.NoInputSignalWarning:
                        {
                            displayHandler.GetOSDMessageStatus(monitorDetail.SerialNum, VcpFunction.NoInputSignalWarning, out result);
                            bool enabled = result == SubVcpFunction.NoInputSignalWarningEnable;

                            if (noInputSignalWarningChecked != enabled)
                            {
                                noInputSignalWarningChecked = enabled;
                                this.OnPropertyRaised("NoInputSignalWarningChecked");
                                logger?.WriteLog(EventLevel.Informational, $"NoInputSignalWarningStatus UI updated -> {enabled}");
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, and the affected toggle keeps its last value.
                logger?.LogException(ex);
            }
        }


        #endregion

        #region Power Saving Related Private Methods

        /// <summary>
        /// Asynchronously configures visibility properties and feature states based on user preferences.
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous operation.
        /// </returns>
        private async Task SetVisibilityAsync()
        {
            try
            {
                // Each Configure method catches its own errors and collapses its feature, so all
                // three visibilities are set before RectangleVisibility is computed from them.
                await ConfigureAutoSleepFeatureAsync();
                await ConfigurePowerOnLogoFeatureAsync();
                await ConfigureNoInputSignalWarningFeatureAsync();
                // Example: only Power On Logo supported gives Visible; none supported, or all
                // three queries failing, gives Collapsed.
                RectangleVisibility = AutoSleepVisibility == Visibility.Visible ||

                                      PowerOnLogoVisibility == Visibility.Visible ||
                                      NoInputSignalWarningVisibility == Visibility.Visible
                    ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Configures Auto Sleep visibility and state.
        /// </summary>
        /// <returns>
        /// A task representing the asynchronous operation.
        /// </returns>
        private async Task ConfigureAutoSleepFeatureAsync()
        {
            try
            {
                // Support is queried first, and the current state is read only for a supported
                // feature. An unsupported or failing query hides the toggle and leaves
                // autoSleepChecked as it was.
                if (await this.displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.SchedulerEnable))
                {
                    AutoSleepVisibility = Visibility.Visible;
                    SubVcpFunction currentStatus = default;
                    displayHandler.GetAutoSleepModeStatus(monitorDetail.SerialNum, out currentStatus);
                    // The backing field is written so the value just read is not sent back to the
                    // device by the setter.
                    autoSleepChecked = currentStatus == SubVcpFunction.Enable;
                    this.OnPropertyRaised("AutoSleepChecked");
                    this.logger?.WriteLog(EventLevel.Informational, "Auto Sleep Feature Supported");
                }
                else
                {
                    AutoSleepVisibility = Visibility.Collapsed;
                    this.logger?.WriteLog(EventLevel.Informational, "Auto Sleep Feature Not Supported");
                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
                AutoSleepVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Configures Power On Logo visibility and state.
        /// </summary>
        /// <returns>
        /// A task representing the asynchronous operation.
        /// </returns>
        private async Task ConfigurePowerOnLogoFeatureAsync()
        {
            try
            {
                // Same shape as ConfigureAutoSleepFeatureAsync, but the state is read with
                // GetOSDMessageStatus for the PowerOnLogo function.
                if (await this.displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.PowerOnLogo))
                {
                    PowerOnLogoVisibility = Visibility.Visible;
                    SubVcpFunction currentStatus = default;
                    displayHandler.GetOSDMessageStatus(monitorDetail.SerialNum,
                        VcpFunction.PowerOnLogo,
                        out currentStatus);
                    powerOnLogoChecked = currentStatus == SubVcpFunction.PowerOnLogoEnable;
                    this.OnPropertyRaised("PowerOnLogoChecked");
                    logger?.WriteLog(EventLevel.Informational, "Power On Logo Feature Supported");
                }
                else
                {
                    PowerOnLogoVisibility = Visibility.Collapsed;
                    logger?.WriteLog(EventLevel.Informational, "Power On Logo Feature Not Supported");
                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
                PowerOnLogoVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Configures No Input Signal Warning visibility and state.
        /// </summary>
        /// <returns>
        /// A task representing the asynchronous operation.
        /// </returns>
        private async Task ConfigureNoInputSignalWarningFeatureAsync()
        {
            try
            {
                // Same shape again, for the NoInputSignalWarning function and its enable sub-code.
                if (await this.displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.NoInputSignalWarning))
                {
                    NoInputSignalWarningVisibility = Visibility.Visible;
                    SubVcpFunction currentStatus = default;
                    displayHandler.GetOSDMessageStatus(monitorDetail.SerialNum,
                        VcpFunction.NoInputSignalWarning,
                        out currentStatus);
                    noInputSignalWarningChecked = currentStatus == SubVcpFunction.NoInputSignalWarningEnable;
                    this.OnPropertyRaised("NoInputSignalWarningChecked");
                    logger?.WriteLog(EventLevel.Informational, "No Input Signal Warning Feature Supported");
                }
                else
                {
                    NoInputSignalWarningVisibility = Visibility.Collapsed;
                    logger?.WriteLog(EventLevel.Informational, "No Input Signal Warning Feature Not Supported");
                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
                NoInputSignalWarningVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Retrieves and synchronizes the configuration details of the display's scheduler.
        /// This method ensures that the UI accurately reflects the current scheduling state of the monitor
        /// by fetching, processing, and applying scheduler settings.
        /// </summary>
        /// <remarks>
        /// This method performs the following tasks:
        /// 1. Fetches scheduler details from the display using the provided serial number.
        /// 2. Updates the UI elements like "IsEnableChecked" to reflect whether scheduling is active.
        /// 3. Processes the fetched data to configure various scheduler properties, including:
        /// - Action: Power Off or Sleep.
        /// - Occurrence: Specific days or custom recurrence schedules.
        /// - Start and End Times: Determines when the actions are executed and when they end.
        /// Any exception that occurs during scheduler data retrieval or processing is logged.
        /// </remarks>
        private void FillSchedulerDetails()
        {
            try
            {
                // The handler fills data through ref, and the Apply* helpers choose indexes by its
                // length. With more than three items: 0 action, 1 start time, 2 occurrence, 3 end
                // date, 4 onward custom days. With exactly three: 0 action, 1 occurrence, and 2
                // read both as start time and as end date.
                ArrayList data = new ArrayList();
                bool status = displayHandler.GetSchedulerDetails(monitorDetail.SerialNum, ref data);
                // A failed read or a null list counts as no schedule. The Enable box is cleared
                // through its field so DisableScheduler is not called, and the form keeps the
                // defaults set by InitializeViewModelAsync.
                if (!status || data == null)
                {
                    isEnableChecked = false;
                    OnPropertyRaised("IsEnableChecked");
                    logger?.WriteLog(EventLevel.Informational,
                        "SchedulerViewModel::FillSchedulerDetails - No task found");
                    return;
                }

                // A successful read marks the schedule enabled even if the length check below then
                // stops loading. The steps that follow must keep their order: occurrence before
                // end time, so SetEndDateLimit has set MaximumEndDateValue before ApplyEndTime
                // compares against it.
                isEnableChecked = true;
                OnPropertyRaised("IsEnableChecked");

                //Minimum expected length of data=3
                if (data.Count < 3)
                {
                    // With fewer than three items the Enable box stays checked, but action,
                    // occurrence, times and dates keep their defaults.
                    logger?.WriteLog(EventLevel.Informational,
                        "SchedulerViewModel::FillSchedulerDetails - Insufficient data returned");
                    return;
                }

                //Step 1: Apply Scheduler Action
                ApplySchedulerAction(data);

                //Step 2: Apply Occurrence and Days
                ApplyOccurrenceAndDays(data);

                //Step 3: Apply Start Time
                ApplyStartTime(data);

                //Step 4: Apply End Time
                ApplyEndTime(data);
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the scheduler action (Power Off or Sleep) to the scheduler UI.
        /// </summary>
        /// <param name="data">
        /// A collection of scheduler data as an <see cref="IList"/>, where the first element is expected to contain the Scheduler action.
        /// </param>
        /// <remarks>
        /// This method determines the Scheduler action (Power Off or Sleep) by casting the first item in the provided collection
        /// and updates the UI properties accordingly. Any exceptions encountered during the process are logged for debugging purposes.
        /// </remarks>
        private void ApplySchedulerAction(IList data)
        {
            try
            {
                // data[0] is unboxed to SchedulerAction. A null entry or a value of another type
                // throws, which is logged here and leaves the Power Off default.
                SchedulerAction action = (SchedulerAction)(data?[0]);
                // Any action other than PowerOff shows as Sleep. Setting IsPowerOffChecked when it
                // is already true does nothing, because its setter ignores unchanged values.
                if (action == SchedulerAction.PowerOff)
                {
                    IsPowerOffChecked = true;
                }
                else
                {
                    IsSleepChecked = true;
                }

                logger?.WriteLog(EventLevel.Informational, $"Current Scheduler action: {action}");
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the occurrence schedule and corresponding days (if applicable) to the user interface.
        /// </summary>
        /// <param name="data">
        /// A collection of scheduler data as an <see cref="IList"/>, where the occurrence information is stored at index 1 or 2,
        /// depending on whether an 'OnWake' option is set. Days are stored in the subsequent indices for custom schedules.
        /// </param>
        /// <remarks>
        /// This method determines the schedule occurrence type (daily, weekdays, weekends, custom days, etc.)
        /// from the provided data list and updates the UI accordingly. If the occurrence is custom, the method 
        /// processes and applies the corresponding days. Exceptions encountered during processing are logged.
        /// </remarks>
        private void ApplyOccurrenceAndDays(IList data)
        {
            try
            {
                // The index is 2 for more than three items and 1 for exactly three. Setting
                // SelectedOccursItem runs SetEndDateLimit, so for Today or Tomorrow the end date,
                // its bounds and the On option are reset here before ApplyEndTime reads the stored
                // end date.
                SchedulerOccurrence occurrence = (SchedulerOccurrence)(data?[data.Count > 3 ? 2 : 1]);
                switch (occurrence)
                {
                    case SchedulerOccurrence.Today:
                        SelectedOccursItem = Resources.Resources.SchedulerOccursToday;
                        break;
                    case SchedulerOccurrence.Tomorrow:
                        SelectedOccursItem = Resources.Resources.SchedulerOccursTomorrow;
                        break;
                    case SchedulerOccurrence.Everyday:
                        SelectedOccursItem = Resources.Resources.SchedulerOccursEveryday;
                        break;
                    case SchedulerOccurrence.Weekdays:
                        SelectedOccursItem = Resources.Resources.SchedulerOccursWeekdays;
                        break;
                    case SchedulerOccurrence.Weekends:
                        SelectedOccursItem = Resources.Resources.SchedulerOccursWeekends;
                        break;
                    // Days are applied only for CustomDays; for the other occurrences the day
                    // flags keep their previous values.
                    case SchedulerOccurrence.CustomDays:
                        SelectedOccursItem = Resources.Resources.SchedulerOccursCustom;
                        ApplyCustomDays(data);
                        break;
                    default:
                        // An unknown code selects the first entry, Today. While Today is already
                        // selected, as after FillOccurs, the setter sees no change and
                        // SetEndDateLimit does not run again.
                        if (OccursCollection?.Count > 0)
                        {
                            SelectedOccursItem = OccursCollection[0];
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Applies custom days selection based on user-provided data. Specifically, it processes the data to determine
        /// the selected days and corresponding flags that would be set in the configuration.
        /// </summary>
        /// <param name="data">
        /// A list of days as an <see cref="IList"/>, where days can be represented as either <see cref="int"/> or <see cref="string"/>.
        /// Each day is compared against a predefined list of <see cref="SubVcpFunction"/> day constants.
        /// </param>
        /// <remarks>
        /// This method iterates through the provided data, matching entries against predefined day constants for Sunday through Saturday.
        /// Based on the results, it updates the respective day properties and then applies the end time contained in the data.
        /// Exceptions encountered during processing are logged.
        /// </remarks>
        private void ApplyCustomDays(IList data)
        {
            // A list of three or fewer items returns without touching the flags. A four-item list
            // has no entries from index 4, so every day flag is set false.
            if (data == null || data.Count < 4)
                return;

            try
            {
                List<SubVcpFunction> selectedDays = new List<SubVcpFunction>();
                for (int i = 4; i < data.Count; i++)
                {
                    // Entries are parsed from their string form, so a boxed enum value, its name
                    // or a numeric string all parse and other text is skipped. An undefined number
                    // parses but matches no day below, and duplicates just match the same day
                    // again.
                    if (Enum.TryParse(data[i].ToString(), out SubVcpFunction day))
                    {
                        selectedDays.Add(day);
                    }
                }

                // Every flag is assigned, so days absent from the list are cleared rather than
                // left as they were.
                IsCheckedSunday = selectedDays.Any(day => day == SubVcpFunction.Sunday);
                IsCheckedMonday = selectedDays.Any(day => day == SubVcpFunction.Monday);
                IsCheckedTuesday = selectedDays.Any(day => day == SubVcpFunction.Tuesday);
                IsCheckedWednesday = selectedDays.Any(day => day == SubVcpFunction.Wednesday);
                IsCheckedThursday = selectedDays.Any(day => day == SubVcpFunction.Thursday);
                IsCheckedFriday = selectedDays.Any(day => day == SubVcpFunction.Friday);
                IsCheckedSaturday = selectedDays.Any(day => day == SubVcpFunction.Saturday);
                // The end date is applied here as well. FillSchedulerDetails applies it again
                // afterwards with the same list, which repeats the same result.
                ApplyEndTime(data);
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the start time value to the scheduler user interface.
        /// </summary>
        /// <param name="data">
        /// A collection of data as an <see cref="IList"/>, where the start time is stored at index 1 or 2,
        /// depending on whether an 'OnWake' option is set.
        /// </param>
        /// <remarks>
        /// This method extracts the start time from the provided data and updates the UI property tied to the scheduler's start time.
        /// It assumes the relevant value exists at index 1 or 2, and appropriately handles cases where the value may be absent.
        /// Exceptions during processing are logged for debugging purposes.
        /// </remarks>
        private void ApplyStartTime(IList data)
        {
            // The start time is at index 1 in longer lists and index 2 in three-item lists. The
            // text is stored as the device returns it, without checking it against
            // StartTimeFormat; ValidateStartTime checks it only when Apply runs.
            if (data == null || data.Count < 3) return;

            try
            {
                object rawStartTime = data[data.Count > 3 ? 1 : 2];
                if (rawStartTime != null)
                {
                    // The field is written directly so loading does not mark the page modified.
                    startTime = rawStartTime.ToString();
                    OnPropertyRaised("StartTime");
                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the end time from the provided collection to the UI properties of the scheduler.
        /// Parses the supplied time value and determines whether it corresponds to an explicitly configured end date
        /// or to the "never" end date, updating the respective properties accordingly.
        /// </summary>
        /// <param name="data">
        /// A collection of values expected to contain the end time data at specific index positions.
        /// If the collection count exceeds 3, the end time is parsed from index 3; otherwise, it is parsed from index 2.
        /// </param>
        /// <remarks>
        /// This method is employed to synchronize the scheduler's end time state with the UI, ensuring user-facing options
        /// such as <see cref="SchedulerEndDate"/> and toggle states like <see cref="IsEndDateNeverChecked"/> and
        /// <see cref="IsEndDateOnChecked"/> are properly configured. Any exception during the process is logged
        /// and not propagated to the caller.
        /// </remarks>
        private void ApplyEndTime(IList data)
        {
            // The end date is at index 3 for longer lists and index 2 for three-item lists. A null
            // value, or one that fails DateTime.TryParse under the current culture, leaves the end
            // date as SetEndDateLimit or earlier steps set it.
            if (data == null || data.Count < 2) return;
            try
            {
                object rawEndTime = data[data.Count > 3 ? 3 : 2];
                if (rawEndTime != null && DateTime.TryParse(rawEndTime.ToString(), out DateTime endTime))
                {
                    // Only the year is compared with MaximumEndDateValue, which at this point
                    // holds whatever SetEndDateLimit set for the occurrence just applied. For
                    // Everyday, Weekdays, Weekends and Custom that is fifty years ahead, the same
                    // value SaveScheduler sends for Never. Example: saving with Never gives an end
                    // fifty years on, and reading it back within the same year matches, so Never
                    // is checked.
                    if (IsEndDateEnabled && endTime.Year == MaximumEndDateValue.Year)
                    {
                        IsEndDateNeverChecked = true;
                        // Setting Never true has already cleared On through its setter, so this
                        // assignment finds no change.
                        IsEndDateOnChecked = false;
                    }
                    else
                    {
                        // A real end date goes through the field to avoid marking the page
                        // modified, then On is checked, which clears Never through its setter.
                        schedulerEndDate = endTime;
                        OnPropertyRaised("SchedulerEndDate");
                        IsEndDateOnChecked = true;
                    }


                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Handles the logic to save the scheduler configuration to the display hardware.
        /// </summary>
        /// <returns>
        /// True if the scheduler was successfully saved (based on the underlying hardware response),
        /// otherwise false if an error occurs.
        /// </returns>
        /// <remarks>
        /// This method processes the user-modified scheduler settings and applies them to the display hardware via the configured display handler.
        /// If the end time or start time are included, they are adjusted accordingly. The method also ensures that valid days are chosen when the
        /// occurrence type is set as custom. Errors encountered during the process are logged within the application.
        /// </remarks>
        private bool SaveScheduler()
        {
            // Maps the localized display text back to the device enum by comparing it with the
            // same resource strings FillOccurs placed in the list. Any other text falls back to
            // Today and is logged.
            SchedulerOccurrence MapSelectedOccursItem(string value)
            {
                if (value == Resources.Resources.SchedulerOccursToday)
                    return SchedulerOccurrence.Today;
                if (value == Resources.Resources.SchedulerOccursTomorrow)
                    return SchedulerOccurrence.Tomorrow;
                if (value == Resources.Resources.SchedulerOccursEveryday)
                    return SchedulerOccurrence.Everyday;
                if (value == Resources.Resources.SchedulerOccursWeekdays)
                    return SchedulerOccurrence.Weekdays;
                if (value == Resources.Resources.SchedulerOccursWeekends)
                    return SchedulerOccurrence.Weekends;
                if (value == Resources.Resources.SchedulerOccursCustom)
                    return SchedulerOccurrence.CustomDays;

                logger?.WriteLog(EventLevel.Informational,
                    "SchedulerViewModel::SaveScheduler - Unrecognized occurrence selection, defaulting to Today.");
                return SchedulerOccurrence.Today; // Default fallback
            }

            try
            {
                // Power Off checked gives PowerOff; any other state gives Sleep.
                SchedulerAction action = IsPowerOffChecked
                    ? SchedulerAction.PowerOff
                    : SchedulerAction.Sleep;
                SchedulerOccurrence occurrence = MapSelectedOccursItem(selectedOccursItem);
                // Stays null for every occurrence other than CustomDays and is passed unchanged to
                // both EnableScheduler and ScheduleReminder.
                List<SubVcpFunction> selectedDays = null;

                if (occurrence == SchedulerOccurrence.CustomDays)
                {
                    // Days are collected from the backing fields in Sunday-to-Saturday order; for
                    // example, Monday and Friday checked gives [Monday, Friday].
                    selectedDays = new List<SubVcpFunction>();

                    (bool, SubVcpFunction)[] dayFlags =
                    {
                        (isCheckedSunday, SubVcpFunction.Sunday),
                        (isCheckedMonday, SubVcpFunction.Monday),
                        (isCheckedTuesday, SubVcpFunction.Tuesday),
                        (isCheckedWednesday, SubVcpFunction.Wednesday),
                        (isCheckedThursday, SubVcpFunction.Thursday),
                        (isCheckedFriday, SubVcpFunction.Friday),
                        (isCheckedSaturday, SubVcpFunction.Saturday)
                    };

                    foreach ((bool, SubVcpFunction) dayFlag in dayFlags)
                    {
                        if (dayFlag.Item1)
                        {
                            selectedDays.Add(dayFlag.Item2);
                        }
                    }

                    // In ExecuteApplyCommand, ValidateOccurs has already stopped this case. This
                    // check makes SaveScheduler fail without touching the device if it is reached
                    // with no days.
                    if (selectedDays.Count == 0)
                    {
                        logger?.WriteLog(EventLevel.Error,
                            "SchedulerViewModel::SaveScheduler - No days selected for custom occurrence.");
                        return false;
                    }
                }

                // The start time is reparsed with StartTimeFormat under the invariant culture and
                // rewritten with two-digit hours and AM/PM. For example, "9:30PM" becomes
                // "09:30PM", and in 24-hour mode "21:30" also becomes "09:30PM". The reminder time
                // is one minute earlier, "09:29PM"; for "0:00" the subtraction crosses midnight
                // and gives "11:59PM".
                string hhmmttTimeFormat = "hh:mmtt";
                string scehdulerEndTime = string.Empty;
                // If parsing fails, for instance when the culture's AM/PM designators differ from
                // the invariant ones, startTime goes to the device as it is and the reminder time
                // stays empty.
                if (DateTime.TryParseExact(
                        startTime,
                        StartTimeFormat,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out DateTime validStartTime))
                {
                    // startTime changes without a change notice, so the box keeps showing the
                    // user's text while the device receives the normalized form.
                    startTime = validStartTime.ToString(hhmmttTimeFormat, CultureInfo.InvariantCulture);
                    scehdulerEndTime = validStartTime.AddMinutes(-1).ToString(hhmmttTimeFormat, CultureInfo.InvariantCulture);
                }

                // With On checked the chosen date is sent; otherwise MaximumEndDateValue stands
                // for "never", which ApplyEndTime recognizes by its year. For Today and Tomorrow,
                // On is forced, so the pinned date is sent.
                DateTime? endTime = isEndDateOnChecked ?
                  SchedulerEndDate : MaximumEndDateValue;

                // The device call decides success. ScheduleReminder is called only when it returns
                // true.
                bool status = displayHandler.EnableScheduler(
                    monitorDetail.SerialNum,
                    action,
                    startTime,
                    occurrence,
                    endDateTime: endTime,
                    days: selectedDays);

                if (status)
                {
                    // The reminder receives the minute-earlier time, the same end date and days,
                    // and the action's enum name as text, e.g. "PowerOff".
                    PowerScheduleReminder.ScheduleReminder(
                        monitorDetail.SerialNum,
                        occurrence,
                        scheduleTime: scehdulerEndTime,
                        endDate: endTime,
                        days: selectedDays,
                        action: action.ToString()
                        );
                }

                if (!status)
                    logger?.WriteLog(EventLevel.Error,
                        "SchedulerViewModel::SaveScheduler - Failed to save scheduler.");

                return status;
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// Validates whether the selected occurrence (custom schedule) has at least one day selected.
        /// </summary>
        /// <remarks>
        /// This method checks if the selected occurrence type is set to "Custom" and ensures that at least
        /// one day of the week is selected. If no days are selected under the "Custom" occurrence,
        /// the <see cref="OccursValidation"/> property is set to <c>false</c>.
        /// </remarks>
        /// <returns>
        /// <c>true</c> if the occurrence validation passes; otherwise, <c>false</c>.
        /// </returns>
        private bool ValidateOccurs()
        {
            // The flag is reset first, so an earlier failure clears once the user checks a day or
            // leaves Custom.
            OccursValidation = true;
            // Example: Custom with only Wednesday checked passes, and Custom with no day fails.
            // Weekdays with no day passes because the flags are ignored for it.
            if (selectedOccursItem == Resources.Resources.SchedulerOccursCustom &&
                !isCheckedSunday && !isCheckedMonday && !isCheckedTuesday &&
                !isCheckedWednesday && !isCheckedThursday && !isCheckedFriday && !isCheckedSaturday)
            {
                OccursValidation = false;
            }
            return occursValidation;
        }

        /// <summary>
        /// Validates the end date of the scheduler based on the selected occurrence and end date settings.
        /// </summary>
        /// <remarks>
        /// This method ensures that the end date is valid according to rules specific to occurrences such as "Today" and "Tomorrow".
        /// It also checks if the end date is earlier than the current date, which is considered invalid.
        /// </remarks>
        /// <returns>
        /// True if the end date passes validation, otherwise false.
        /// </returns>
        private bool ValidateEndDate()
        {
            // The flag is reset first. When On is not checked, nothing is examined and the result
            // is true.
            EndDateValidation = true;
            try
            {
                if (isEndDateOnChecked)
                {
                    // DateTextValue must parse under the current culture, but only as a presence
                    // check; the comparison below uses schedulerEndDate, not the parsed text.
                    if (DateTime.TryParse(DateTextValue, out _))
                    {
                        // Dates are compared without the time of day. Example with today the 10th:
                        // an end date of the 9th fails for any occurrence, and the 10th passes for
                        // Today but fails for Tomorrow, which needs the 11th or later.
                        if (schedulerEndDate.Date < DateTime.Today.Date ||
                      (selectedOccursItem == Resources.Resources.SchedulerOccursToday && schedulerEndDate.Date < DateTime.Today.Date) ||
                      (selectedOccursItem == Resources.Resources.SchedulerOccursTomorrow && schedulerEndDate.Date < DateTime.Now.AddDays(1).Date))
                        {
                            EndDateValidation = false;
                        }
                    }
                    else
                    {
                        EndDateValidation = false;
                    }
                }
            }
            catch (InvalidCastException)
            {
                // Only InvalidCastException is caught here. Other exceptions reach the handler in
                // ExecuteApplyCommand, which logs them and skips the save.
                EndDateValidation = false;
            }
            return EndDateValidation;

        }

        /// <summary>
        /// Validates the start time based on the given constraints and format.
        /// </summary>
        /// <remarks>
        /// This method ensures that the start time matches the time format of the current culture (12-hour with AM/PM
        /// or 24-hour) and satisfies the logic that if the selected occurrence is "Today", the start time must be later 
        /// than the current time.
        /// </remarks>
        /// <returns>
        /// A Boolean value indicating whether the start time validation has passed.
        /// </returns>
        private bool ValidateStartTime()
        {
            try
            {
                // The flag is reset first; null or empty text then fails at once.
                StartTimeValidation = true;
                if (string.IsNullOrEmpty(startTime))
                {
                    StartTimeValidation = false;
                }
                else
                {
                    // Upper-casing goes through the StartTime setter, so the box updates and the
                    // page is marked modified even when validation then fails.
                    StartTime = startTime.ToUpper();
                    // The regex follows StartTimeFormat: the 24-hour "H:mm" accepts 0:00 to 23:59,
                    // and otherwise hours 1 to 12 with an optional space and AM/PM are accepted.
                    // It is only a pre-filter. "9:30 PM" and "9:30" both pass it, but ParseExact
                    // with "h:mmtt" rejects both because the pattern has no space and requires a
                    // designator, so they end in the FormatException handler.
                    string regex = StartTimeFormat == "H:mm"
                        ? @"^([01]?[0-9]|2[0-3]):[0-5][0-9]$"
                        : @"^(0?[1-9]|1[0-2]):[0-5][0-9](\s?[ap]m)?$";
                    bool valid = System.Text.RegularExpressions.Regex.IsMatch(StartTime, regex, RegexOptions.IgnoreCase);
                    if (!valid)
                    {
                        StartTimeValidation = false;
                        return StartTimeValidation;
                    }
                    // Parsing uses the current culture, so the designator must be the culture's
                    // own AM/PM text; only the time of day is used below.
                    validatedStartTime = DateTime.ParseExact(startTime, StartTimeFormat, currentCultureInfo);
                    // For Today the time must be strictly later than now; for example, at 14:00
                    // "2:00PM" fails and "2:30PM" passes. Other occurrences accept any time,
                    // including one already past today.
                    if (selectedOccursItem == Resources.Resources.SchedulerOccursToday)
                    {
                        if (validatedStartTime.TimeOfDay <= DateTime.Now.TimeOfDay)
                        {
                            StartTimeValidation = false;
                        }
                    }
                }
            }
            catch (FormatException)
            {
                StartTimeValidation = false;
            }
            return StartTimeValidation;
        }

        /// <summary>
        /// Populates the list of available time slots based on the system's current culture information.
        /// </summary>
        /// <remarks>
        /// This method determines the display format of times in the <see cref="Times"/> collection based on the culture's date and time format settings,
        /// supporting both 24-hour and 12-hour (AM/PM) formats. It also ensures that the current time is appropriately set in the <see cref="StartTime"/> property.
        /// </remarks>
        private void FillTimes()
        {
            // Builds half-hour choices, 48 entries in either format.
            Times = new ObservableCollection<string>();
            // A capital H in the culture's short time pattern, e.g. "HH:mm", selects 24-hour mode.
            // That choice also sets StartTimeFormat for validation and saving.
            if (currentCultureInfo.DateTimeFormat.ShortTimePattern.Contains("H"))
            {
                StartTimeFormat = "H:mm";
                for (int iHour = 00; iHour < 24; iHour++)
                {
                    for (int iMin = 00; iMin <= 30; iMin += 30)
                    {
                        // Minutes are padded but hours are not, giving "0:00", "0:30" … "23:30",
                        // which match the "H:mm" pattern.
                        Times.Add(string.Format("{0}:{1}", iHour, Convert.ToString(iMin).PadLeft(2, '0')));
                    }
                }
            }
            else
            {
                StartTimeFormat = "h:mmtt";
                // The AM block comes first, then PM, and each runs through hours 1 to 12, so
                // "12:00AM" and "12:30AM" follow "11:30AM". The designator is appended without a
                // space, matching "h:mmtt".
                for (int i = 0; i < 2; i++)
                {
                    string strTime = i == 0
                        ? currentCultureInfo.DateTimeFormat.AMDesignator
                        : currentCultureInfo.DateTimeFormat.PMDesignator;

                    for (int iHour = 01; iHour <= 12; iHour++)
                    {
                        for (int iMin = 00; iMin <= 30; iMin += 30)
                        {
                            Times.Add(string.Format("{0}:{1}{2}", iHour, Convert.ToString(iMin).PadLeft(2, '0'), strTime));
                        }
                    }
                }
            }
            // The default start is the current time to the minute, for example 14:07 gives
            // "2:07PM" in a 12-hour culture, so it need not match a half-hour entry. Going through
            // the setter marks the page modified.
            StartTime = DateTime.Now.ToString(StartTimeFormat, currentCultureInfo);
        }

        /// <summary>
        /// Populates the collection of scheduler options for defining occurrence values.
        /// </summary>
        /// <remarks>
        /// Each value corresponds to a recurrence interval such as Today, Tomorrow, Everyday, Weekdays, Weekends, or Custom.
        /// These options are directly related to the corresponding schedule behavior defined in the VCP Set commands for controlling
        /// power-saving mode. The method ensures that the defaults for both the intervals and the selected occurrence are initialized properly.
        /// </remarks>
        private void FillOccurs()
        {
            // This order is the list order shown, and the first entry is the default.
            // MapSelectedOccursItem and ApplyOccurrenceAndDays compare against these same resource
            // strings.
            OccursCollection = new ObservableCollection<string>()
            {
                Resources.Resources.SchedulerOccursToday,// Today
                Resources.Resources.SchedulerOccursTomorrow,// Tomorrow
                Resources.Resources.SchedulerOccursEveryday,// Everyday
                Resources.Resources.SchedulerOccursWeekdays,// Weekdays
                Resources.Resources.SchedulerOccursWeekends,// Weekends
                Resources.Resources.SchedulerOccursCustom// Custom
            };
            // Selecting Today here also runs SetEndDateLimit, so the end date starts pinned to now
            // with the date picker disabled and On checked.
            SelectedOccursItem = OccursCollection[0];
        }

        /// <summary>
        /// Sets the minimum and maximum allowable end dates based on the selected occurrence type for a scheduled action.
        /// </summary>
        /// <remarks>
        /// This method updates the end dates and date restrictions for the scheduler depending on whether the
        /// selected occurrence is "Today," "Tomorrow," or another type of schedule. Additionally, it controls the
        /// enabled state of the end date selector and adjusts the check state of the end date options accordingly.
        /// </remarks>
        private void SetEndDateLimit()
        {
            // Today and Tomorrow pin the minimum, the maximum and the end date to one instant and
            // disable the picker. The chained assignment evaluates DateTime.Now once, so all three
            // hold the same value, including its time of day.
            if (selectedOccursItem == Resources.Resources.SchedulerOccursToday)
            {
                MinimumEndeDateValue =
                    MaximumEndDateValue = SchedulerEndDate =
                    DateTime.Now;
                IsEndDateEnabled = false;
                // Forcing On means SaveScheduler sends the pinned date rather than the Never
                // value.
                IsEndDateOnChecked = true;
            }
            else if (selectedOccursItem == Resources.Resources.SchedulerOccursTomorrow)
            {
                MinimumEndeDateValue =
                    MaximumEndDateValue = SchedulerEndDate =
                    DateTime.Now.AddDays(1);
                IsEndDateEnabled = false;
                IsEndDateOnChecked = true;
            }
            else
            {
                // Other occurrences reopen a range from now to fifty years ahead. SchedulerEndDate
                // and the On/Never choice stay as they were, so an end date pinned by an earlier
                // Today selection remains until the user changes it.
                MinimumEndeDateValue = DateTime.Now;
                MaximumEndDateValue = DateTime.Now.AddYears(50);
                IsEndDateEnabled = true;
            }
        }
        #endregion

        #region PageLoad Unload Private Methods
        /// <summary>
        /// Executes the Apply Command logic, performing validations, saving the scheduler configuration, and updating the UI state.
        /// </summary>
        /// <remarks>
        /// This method validates the inputs including the end date, start time and occurrence. If all validations pass,
        /// it saves the scheduler configuration to the display handler. Afterwards, it displays a success message and resets the modified state.
        /// In case of any exceptions, the error is logged into the application's logging system.
        /// </remarks>
        private void ExecuteApplyCommand()
        {
            try
            {
                // The && chain stops at the first failure, so later validations and the save do
                // not run and their flags keep earlier values. ValidateStartTime also upper-cases
                // StartTime before SaveScheduler reparses it. IsModified is cleared only when the
                // device accepted the schedule.
                if (ValidateEndDate() && ValidateStartTime() && ValidateOccurs() && SaveScheduler())
                {
                    logger?.WriteLog(EventLevel.Informational, "SchedulerViewModel::ExecuteApplyCommand - Scheduler saved successfully.");
                    // Only the success path shows a message. Validation failures appear through
                    // the three flags, and a failed save appears only in the log.
                    customMessage.ShowMessage(Resources.Resources.SchedulerSuccessMessage);
                    IsModified = false;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Handles post-page-load tasks for the scheduler user interface.
        /// </summary>
        /// <remarks>
        /// This method resets the modification state of the active scheduler configuration
        /// after the page is fully loaded.
        /// </remarks>
        private void OnPageLoaded()
        {
            // Clears the modified flag that setters raised while the view model filled itself, so
            // the page reads as unchanged until the user edits it.
            IsModified = false;
        }

        #endregion
    }
}
