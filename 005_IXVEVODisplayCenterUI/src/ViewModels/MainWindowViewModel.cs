/*
 * Drives the main monitor screen. It fills DisplayDetails from the display handler with the
 * "Integrated" panel first, initializes each display's backlight tooltip in the background, and
 * picks a selection from the saved serial or the first entry. Selecting a display switches the
 * page to the progress screen and sets laptop or desktop list visibility;
 * InitializeSelectedDisplay then prepares it and copies it into the shared MonitorDetail. Device
 * and display-mode events from the handler close lighting overlays and return to the device view,
 * with repeated identical events within two seconds dropped. On the first load that finds
 * displays, a calibration toast appears when a supported display has gained at least 200 backlight
 * hours since its saved record, unless a snoozed toast is still pending.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.SDKBridge.Models.Calibration;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Views.EnhanceLight;
using IXVEVO.Displays.Log;
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DeviceType = IXVEVO.DisplayCenter.Common.Enums.DeviceEnums.DeviceType;
using ConnectionStatus = IXVEVO.DisplayCenter.Common.Enums.DeviceEnums.ConnectionStatus;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Serials still present in this list after a refresh are kept; FillDisplayDetails drops
        /// the serials of displays that are no longer connected.
        /// </summary>
        public List<string> PartitonRestoredList = new List<string>();
        /// <summary>
        /// Serializes the handling of device change events, which the handler may raise from other
        /// threads.
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// Starts at MinValue so the first device event is always more than two seconds after it
        /// and is never dropped.
        /// </summary>
        private DateTime lastDeviceChangeEventTime = DateTime.MinValue;
        /// <summary>
        /// Captured when the view model is constructed, so it is the dispatcher of the constructing
        /// thread; collection and overlay work is marshalled to it.
        /// </summary>
        private Dispatcher UIDispatcher = Dispatcher.CurrentDispatcher;

        #endregion fields
        /// <summary>
        /// True while DisplayDetails is rebuilt or the startup selection is made; the
        /// SelectedDisplayItem setter then records the previous serial instead of clearing it.
        /// </summary>
        private bool isDeviceLoading;

        private readonly IDisplayHandler displayHandler;
        private readonly ILogger _logger;

        private MonitorDetail selectedDisplayItem;
        private bool _firstTimeLoad = true;


        /// <summary>
        /// Injected instance shared with other views; it receives a copy of the selected display in
        /// InitializeSelectedDisplay and supplies the serial for the preview command.
        /// </summary>
        private MonitorDetail monitorDetail { get; set; }

        public ObservableCollection<MonitorDetail> DisplayDetails { get; set; }

        public RelayCommand LoadSettings { get; set; }

        public RelayCommand LoadSetUpPage { get; set; }
        public RelayCommand MonitorPreview { get; set; }
        public event MonitorErrorEventHandler MonitorError;
        public event PageChangeEventHandler PageChangeEvent;

        public delegate void MonitorErrorEventHandler(MonitorErrorTypes error);
        public delegate void PageChangeEventHandler(PageType page);

        public MonitorDetail SelectedDisplayItem
        {
            get => selectedDisplayItem;
            // The serial is written before the null and equality checks, so assigning null or the
            // current item still updates ApplicationSetter.SelectedDeviceSerial.
            set
            {
                if (!isDeviceLoading)
                {
                    ApplicationSetter.SelectedDeviceSerial = string.Empty;
                }
                else
                {
                    // Records the serial of the item being replaced, read before the new value is
                    // assigned below.
                    ApplicationSetter.SelectedDeviceSerial = selectedDisplayItem?.SerialNum;
                }

                if (value != null && value != selectedDisplayItem)
                {
                    PageChangeEvent?.Invoke(PageType.ProgressScreen);
                    if (selectedDisplayItem != null)
                    {
                        // Hides the highlight of the outgoing item; InitializeSelectedDisplay
                        // makes it visible again on the new one.
                        selectedDisplayItem.RectangleVisibility = Visibility.Collapsed;
                    }

                    selectedDisplayItem = value;
                    SetVisibility(value.UserFriendlyName);

                    OnPropertyRaised("SelectedDisplayItem");
                }
            }
        }

        /// <summary>
        /// Any exception is swallowed, so callers cannot tell a failure apart from success except
        /// through the error log.
        /// </summary>
        public async Task InitializeSelectedDisplay()
        {
            try
            {
                // Stops the camera before the newly selected display is initialized.
                displayHandler?.CameraHandler?.StopCamera();
                // The handler receives the backing field by ref, so a replacement instance it
                // assigns becomes the selected item directly.
                if (selectedDisplayItem != null && displayHandler.InitializeDisplay(ref selectedDisplayItem))
                {
                    selectedDisplayItem.RectangleVisibility = Visibility.Visible;
                    monitorDetail.UpdateInstance(selectedDisplayItem);
                    displayHandler.InitializeDesktopPartition();
                }
                else
                {
                    _logger.WriteLog(EventLevel.Error, "Error Initializing Display " + selectedDisplayItem?.SerialNum);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        #region properties

        /// <summary>
        /// Shown when a non-integrated display is selected; SetVisibility keeps it opposite to
        /// ListLaptopVisibility.
        /// </summary>
        public Visibility ListDesktopVisibility
        {
            get => listDesktopVisibility;
            set
            {
                if (listDesktopVisibility != value)
                {
                    listDesktopVisibility = value;
                    OnPropertyRaised(nameof(ListDesktopVisibility));
                }
            }
        }
        private Visibility listDesktopVisibility = Visibility.Hidden;

        public Visibility ListLaptopVisibility
        {
            get => listLaptopVisibility;
            set
            {
                if (listLaptopVisibility != value)
                {
                    listLaptopVisibility = value;
                    OnPropertyRaised(nameof(ListLaptopVisibility));
                }
            }
        }
        private Visibility listLaptopVisibility = Visibility.Hidden;

        #endregion properties

        // LastDeviceType and LastConnectionStatus; Used to filter identical events
        // that come in quick succession from the SDK.
        private DeviceType lastDeviceType;
        private ConnectionStatus lastConnectionStatus;

        /// <summary>
        /// With a null handler no events are subscribed and displayHandler stays null, so the
        /// methods that use it without a null check will fail.
        /// </summary>
        public MainWindowViewModel(IDisplayHandler displayHandle, ILogger logger, MonitorDetail monitor)
        {
            _logger = logger;
            if (displayHandle != null)
            {
                displayHandler = displayHandle;
                displayHandler.DeviceChanged += DeviceChangeEvent;
                displayHandler.DisplayModeChanged += DisplayModeChanged;
            }
            monitorDetail = monitor;
            LoadSettings = new RelayCommand(LoadSettingsPage);
            LoadSetUpPage = new RelayCommand(SetupPageClick);
            MonitorPreview = new RelayCommand(ShowMonitorPreview);
            DisplayDetails = new ObservableCollection<MonitorDetail>();
        }

        private void ShowMonitorPreview()
        {
            displayHandler.ShowMonitor(monitorDetail.SerialNum);
        }

        /// <summary>
        /// Handler for the display handler's DeviceChanged event and the target of
        /// DisplayModeChanged.
        /// </summary>
        private void DeviceChangeEvent(DeviceType deviceType, ConnectionStatus connectionStatus)
        {
            lock (lockObj)
            {
                // Ignore device change events if the time between them is less than 2 seconds and the event is identical to the last one.
                var TimeNow = DateTime.Now;
                // A dropped event does not move the timestamp, so it is measured from the last
                // accepted one: a monitor connect at 0 s, a repeat at 1.5 s (dropped) and another at
                // 2.5 s (accepted, 2.5 s after the first).
                if ((TimeNow - lastDeviceChangeEventTime).TotalSeconds < 2
                    && lastDeviceType == deviceType
                    && lastConnectionStatus == connectionStatus)
                {
                    _logger.WriteLog(EventLevel.Warning, "Device change event ignored due to less than 2 second gap and identical event.");
                    return;
                }

                lastDeviceChangeEventTime = TimeNow;
                lastDeviceType = deviceType;
                lastConnectionStatus = connectionStatus;
                // Any device change invalidates restored enhanced-light overlays, so the flag is
                // cleared before the overlays are closed.
                ApplicationSetter.IsRestoredEnhancedLightOverlay = false;

                if (deviceType == DeviceType.Monitor)
                {
                    _logger.WriteLog(EventLevel.Informational, $"Device Change event received for {deviceType} with status {connectionStatus}");
                    UpdateOverlayWindow();
                    // Only monitor events switch the page; other device types are forwarded as a
                    // camera change message.
                    PageChangeEvent.Invoke(PageType.DeviceView);
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new CameraDeviceChanged { CameraDeviceChange = true });
                }
            }
        }

        /// <summary>
        /// Runs only while ApplicationSetter.IsDisplayChangeTriggered is false and then sets it to
        /// true, so later mode changes are ignored until that flag is reset.
        /// </summary>
        private void DisplayModeChanged(ChangeEventType changeEventType)
        {
            if (ApplicationSetter.IsDisplayChangeTriggered == false)
            {
                ApplicationSetter.IsRestoredEnhancedLightOverlay = false;
                UpdateOverlayWindow();
                ApplicationSetter.IsDisplayChangeTriggered = true;
                // Saves the current selection so it can be restored when the list is reloaded.
                ApplicationSetter.SelectedDeviceSerial = selectedDisplayItem?.SerialNum;
                // Reuses the monitor-connected path, which is still subject to the two-second
                // duplicate filter.
                DeviceChangeEvent(DeviceType.Monitor, ConnectionStatus.Connected);
            }
        }

        public void InvokePageChangeEvent(PageType pageType)
        {
            PageChangeEvent.Invoke(pageType);
        }

        private void LoadSettingsPage()
        {
            PageChangeEvent.Invoke(PageType.SettingsPage);
        }

        private void SetupPageClick()
        {
            PageChangeEvent.Invoke(PageType.ErganomicsPage);
        }

        /// <summary>
        /// "Integrated" selects the laptop list; any other non-blank name selects the desktop list,
        /// and a blank name hides both.
        /// </summary>
        private void SetVisibility(string userFriendlyName)
        {
            if (string.IsNullOrWhiteSpace(userFriendlyName))
            {
                ListLaptopVisibility = Visibility.Hidden;
                ListDesktopVisibility = Visibility.Hidden;
                return;
            }
            ListLaptopVisibility = (userFriendlyName == "Integrated") ? Visibility.Visible : Visibility.Hidden;
            ListDesktopVisibility = (userFriendlyName == "Integrated") ? Visibility.Hidden : Visibility.Visible;
        }

        /// <summary>
        /// Expected flow: rebuild the list, choose a selection, show the reminder once per view
        /// model, then notify the view that DisplayDetails changed.
        /// </summary>
        public async override Task InitializeViewModelAsync()
        {
            await FillDisplayDetails();
            if (DisplayDetails.Any())
            {
                _logger.WriteLog(EventLevel.Informational, $"Display  count: {DisplayDetails.Count}");
                isDeviceLoading = true;
                try
                {
                    // Falls back to the first display when no serial was saved or the saved
                    // display is no longer listed; for example, a saved serial for an unplugged
                    // monitor selects entry 0.
                    if (string.IsNullOrEmpty(ApplicationSetter.SelectedDeviceSerial) || (DisplayDetails.FirstOrDefault(x => x.SerialNum.Equals(ApplicationSetter.SelectedDeviceSerial)) == null))
                    {
                        ApplicationSetter.SelectedDeviceSerial = string.Empty;
                        SelectedDisplayItem = DisplayDetails.FirstOrDefault();
                    }
                    else
                    {
                        SelectedDisplayItem = DisplayDetails.FirstOrDefault(x => x.SerialNum.Equals(ApplicationSetter.SelectedDeviceSerial));
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                }

                // The reminder check runs only on the first load that finds displays; a load with
                // no displays leaves the flag set.
                if (_firstTimeLoad)
                {
                    InitializeCalibrationReminderToast();
                    _firstTimeLoad = false;
                }
                isDeviceLoading = false;

                OnPropertyRaised(nameof(DisplayDetails));
            }
            else
            {
                _logger.WriteLog(EventLevel.Warning, "No monitor Connected");
                // Clears the backing field directly, bypassing the setter and its page-change
                // event, before reporting the missing monitor.
                selectedDisplayItem = null;
                MonitorError?.Invoke(MonitorErrorTypes.NoMonitor);
            }
        }

        private async Task FillDisplayDetails()
        {
            List<MonitorDetail> displays = displayHandler?.GetDisplays();
            _logger.WriteLog(EventLevel.Warning, $"Display Count : {displays?.Count}");
            // Moves the integrated panel to the front: [A, Integrated, B] becomes [Integrated, A,
            // B].
            MonitorDetail integratedDisplay = displays?.FirstOrDefault(x => x.UserFriendlyName.Equals("Integrated"));
            if (integratedDisplay != null)
            {
                displays.Remove(integratedDisplay);
                displays.Insert(0, integratedDisplay);
            }

            // The collection is bound to the UI, so it is changed on the UI dispatcher; the async
            // lambda's Task is returned by Invoke and awaited.
            await UIDispatcher.Invoke(async () =>
            {
                // Any selection pushed through SelectedDisplayItem while the list is cleared and
                // refilled keeps the previous serial.
                isDeviceLoading = true;
                DisplayDetails.Clear();
                displays?.ForEach(x => DisplayDetails.Add(x));
                isDeviceLoading = false;
                // Backlight details are loaded off the UI thread, and the removed-serial pruning
                // below waits for that pass to finish.
                await Task.Run(InitializeDisplayAsync);

                var currentSerialNums = DisplayDetails.Select(x => x.SerialNum);
                List<string> removedSerialNums = PartitonRestoredList.Where(serialNo => !currentSerialNums.Contains(serialNo)).ToList();
                foreach (var serialNo in removedSerialNums)
                {
                    PartitonRestoredList.Remove(serialNo);
                }
            });
        }

        /// <summary>
        /// Static, so every instance shares it and only one initialization pass runs at a time.
        /// </summary>
        private static readonly SemaphoreSlim initializeLock = new SemaphoreSlim(1, 1);

        public async Task InitializeDisplayAsync()
        {
            await Task.Run(InitializeDisplayDetailsAsync);
        }

        private async Task InitializeDisplayDetailsAsync()
        {
            await initializeLock.WaitAsync();
            try
            {
                // Count is read on every iteration, so the bound adapts if the collection changes
                // during the pass.
                for (int i = 0; i < DisplayDetails?.Count; i++)
                {
                    var display = DisplayDetails[i];
                    if (display is null) continue;

                    // Displays that already have a tooltip and are initialized are skipped, so
                    // repeated passes only handle new or failed entries.
                    if (display.TooltipValue == null || !display.IsInitialized)
                    {
                        // Passed by ref through a local, so a replacement instance reaches only
                        // the local and the tooltip below, not the DisplayDetails entry.
                        if (displayHandler.InitializeDisplay(ref display))
                        {
                            // Negative hours are shown as 0: a serial with -5 hours gets the
                            // tooltip serial, a new line, then the label ": 0".
                            display.TooltipValue = string.Format("{0} \n{1} : {2}", display.SerialNum, Resources.Resources.BackLightHour, display.BackLightHours < 0 ? 0 : display.BackLightHours);
                        }
                    }
                }
            }
            finally
            {
                initializeLock.Release();
            }
        }

        private void UpdateOverlayWindow()
        {
            // Runs synchronously on the UI thread because the overlays are windows owned by it.
            UIDispatcher.Invoke(() =>
            {
                foreach (var display in DisplayDetails)
                {
                    if (display.OverlayLighting != null)
                    {
                        ((OverlayLighting)display.OverlayLighting)?.Close();
                        // Clearing the reference keeps the next call from closing the same window
                        // again.
                        display.OverlayLighting = null;
                    }
                }
            });
        }

        private void InitializeCalibrationReminderToast()
        {
            // Saved data holds the backlight hours at each display's last recorded calibration,
            // keyed by serial number.
            List<CalibrationReminderData> CalibrationReminderDatalst = displayHandler.CalibrationHandler.CalibrationReminder.CalibrationReminderHandler.ReadSavedData();
            foreach (var monitorDetail in DisplayDetails)
            {
                if (displayHandler.IsCalibrationSupported(monitorDetail.SerialNum, false))
                {
                    var CalibrationReminderData = CalibrationReminderDatalst?.Where(x => x.SerialNumber == monitorDetail.SerialNum).FirstOrDefault();
                    int ActualSavedHour = 0;
                    if (CalibrationReminderData != null)
                    {
                        ActualSavedHour = CalibrationReminderData.BackLightHours;
                    }
                    // A display with no saved record is compared against 0: saved 1000 and current
                    // 1210 gives 210, which triggers; no record and 150 hours does not.
                    if (monitorDetail.BackLightHours - ActualSavedHour >= 200)
                    {
                        // Called once per qualifying display; the snooze check and the tag-based
                        // removal inside keep this to a single visible reminder.
                        ShowCalibrationReminder();
                    }
                }
            }
        }

        /// <summary>
        /// Treats any scheduled toast of the app with a future delivery time as an active snooze;
        /// errors are logged and count as not snoozed.
        /// </summary>
        private bool IsNotificationSnoozed()
        {
            bool IsSnoozedTime = false;
            try
            {
                //Getting Toast Scheduled
                List<Windows.UI.Notifications.ScheduledToastNotification> ScheduledToast = ToastNotificationManagerCompat.CreateToastNotifier().GetScheduledToastNotifications()?.ToList();
                if (ScheduledToast != null && ScheduledToast.Any())
                {
                    foreach (var Scheduledtoast in ScheduledToast.Where(x => x.DeliveryTime > DateTime.Now))
                    {
                        _logger.WriteLog(EventLevel.Informational, $"Snoozed Calibration Reminder Toast Time : {Scheduledtoast.DeliveryTime}");
                        IsSnoozedTime = true;
                    }
                    return IsSnoozedTime;
                }
                else
                {
                    _logger.WriteLog(EventLevel.Informational, $"IsNotificationSnoozed: No Snoozed calibration reminder found");
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
            return IsSnoozedTime;
        }

        /// <summary>
        /// Removes scheduled toasts whose delivery time has passed, or every scheduled toast when
        /// clearAll is true.
        /// </summary>
        private void RemoveExpiredToast(bool clearAll = false)
        {
            List<Windows.UI.Notifications.ScheduledToastNotification> ScheduledToast = ToastNotificationManagerCompat.CreateToastNotifier().GetScheduledToastNotifications()?.ToList();
            if (ScheduledToast != null && ScheduledToast.Any())
            {
                foreach (var Scheduledtoast in ScheduledToast)
                {
                    if(clearAll || Scheduledtoast.DeliveryTime< DateTime.Now)
                    {
                        ToastNotificationManagerCompat.CreateToastNotifier().RemoveFromSchedule(Scheduledtoast);
                        _logger.WriteLog(EventLevel.Informational, $"Removed expired calibration reminder. Toast time : {Scheduledtoast.DeliveryTime}");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a reminder-scenario toast with a launch button and a snooze button tied to the
        /// "snoozeTime" box, whose item IDs are snooze durations in minutes.
        /// </summary>
        public void ShowCalibrationReminder()
        {
            try
            {
                bool IsSnoozedTime = IsNotificationSnoozed();
                if (!IsSnoozedTime)
                {
                    _logger.WriteLog(EventLevel.Informational, "IsNotificationSnoozed Reminder.");
                    //creating toast notification windoow for backlighthour reminder popup
                    var toastContent = new ToastContentBuilder()
                        .SetToastScenario(ToastScenario.Reminder)
                        .AddText(Resources.Resources.CalReminder)
                        .AddText(Resources.Resources.CalReminderText).AddButton(new ToastButton()
                        .SetContent(Resources.Resources.StartColCal)
                        .AddArgument(Resources.Resources.Launch))
                        .AddToastInput(
                        new ToastSelectionBox("snoozeTime")
                        {
                            DefaultSelectionBoxItemId = "240",
                            Items =
                        {
                            new ToastSelectionBoxItem("240", "4 " + Resources.Resources.Hours),
                            new ToastSelectionBoxItem("480", "8 " + Resources.Resources.Hours),
                            new ToastSelectionBoxItem("1440", "1 " + Resources.Resources.Days),
                            new ToastSelectionBoxItem("10080", "1 " + Resources.Resources.Week)
                        }
                        });

                    toastContent.AddButton(new ToastButtonSnooze(Resources.Resources.Snooze) { SelectionBoxId = "snoozeTime" });

                    var toast = new Windows.UI.Notifications.ToastNotification(toastContent.GetXml());
                    toast.Tag = Resources.Resources.CalReminder;
                    toast.Group = "calibration_notifications";
                    // Removes an earlier reminder with the same tag from history so only the
                    // latest one is shown.
                    ToastNotificationManagerCompat.History.Remove(Resources.Resources.CalReminder);
                    ToastNotificationManagerCompat.CreateToastNotifier().Show(toast);
                    // Cleans up past snooze schedules after the new toast is shown; any exception
                    // here is logged and no toast state is rolled back.
                    RemoveExpiredToast();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
    }
}
