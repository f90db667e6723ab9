/*
 * Drives the main window of the display companion app and ties together the tray, the title bar,
 * page switching and per-display layout and soft-light state. The view model raises page and error
 * events, and UpdateGridView and MonitorLoadError turn them into views inside fixed grids. The
 * monitor list selection drives LoadMonitorView, which builds feature cards, fetches calibration
 * presets and restores saved window layouts on the thread pool. Window drops are stored per
 * display as #title|exe|rectJson entries, keyed in the registry by a string built from all
 * connected serials. Timers re-send anti-theft PINs every two minutes and close the tray menu
 * after seven seconds, and power and toast callbacks restore state after sleep or activation.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Toolkit.Uwp.Notifications;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.SDKBridge.Utilities;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.ShortCut;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.DisplayCenter.UI.Views.EnhanceLight;
using IXVEVO.Displays.Common.Interop;
using IXVEVO.Displays.Common.Structures;
using IXVEVO.Displays.Crypto;
using IXVEVO.Displays.Log;
using IXVEVO.ExternalDisplayControl.Helpers;
using IXVEVO.Displays.Utilities;
using Application = System.Windows.Application;
using AppResources = IXVEVO.DisplayCenter.UI.Resources.Resources;
using LightType = IXVEVO.DisplayCenter.Enums.LightType;
using log = IXVEVO.Displays.Log;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using PowerStatus = IXVEVO.Displays.Common.PowerStatus;
using Window = System.Windows.Window;

namespace IXVEVO.DisplayCenter.UI
{
    public partial class MainWindow
    {
        /// <summary>
        /// Runs the empty StartDisplayLoad on a worker thread. Its completion is what starts the
        /// theft-PIN sync timer.
        /// </summary>
        private BackgroundWorker bgworker;
        /// <summary>
        /// Windows Forms tray icon. A right-click on it opens the WPF contextMenu below instead of
        /// a Forms menu. Its visibility follows the TrayKey registry value and the minimize-to-tray
        /// choice.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon;
        /// <summary>
        /// Tray menu built in InitializeSystemTray. DecideContextMenuItems walks its Items and
        /// expects each one to be either a MenuItem or a Separator.
        /// </summary>
        private ContextMenu contextMenu;
        private MenuItem closeMenuItem;
        private MenuItem openMenuItem;
        private MenuItem partitionItems;
        private MenuItem autorestoreItem;
        private MenuItem currentlayoutItem;
        private MenuItem savedlayoutItem;
        private MenuItem menuItemOn;
        private MenuItem menuItemOff;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each connected display's trimmed serial followed by '#', in DisplayDetails order, for
        /// example A1#B2#. SetAutoRestoreKey builds it. It is the dictionary key for auto-restore
        /// layouts and is compared with SaveRestoreKey, so a layout only applies to the same set
        /// and order of displays. It stays null until SetAutoRestoreKey first runs.
        /// </summary>
        private String autoRestoreKey;

        #region #Private Fields

        /// <summary>
        /// Registry path for every setting this window reads and writes. InitializeFWServerPath
        /// prefixes it with HKEY_CURRENT_USER. Per-monitor values are read and written with the
        /// monitor's serial number passed alongside this path.
        /// </summary>
        private const string RegistryRootKey = "SOFTWARE\\IXVEVO\\DisplayCenter";

        /// <summary>
        /// Windows power-broadcast event codes, compared with the type argument of
        /// DeviceNotifyCallback. Only the automatic-resume code triggers any action there; the
        /// others are only logged.
        /// </summary>
        private const int PBT_APMSUSPEND = 4;
        private const int PBT_APMRESUMESUSPEND = 7;
        private const int PBT_APMPOWERSTATUSCHANGE = 10;
        private const int PBT_APMRESUMEAUTOMATIC = 18;
        private const int PBT_POWERSETTINGCHANGE = 32787;

        /// <summary>
        /// Instance passed to the constructor and updated in place by LoadFeaturePage and
        /// LoadMonitorView. The rest of this class treats its SerialNum and OverlayLighting as
        /// those of the selected display.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// Held by ShowCommonPartitions so that only one partition layout change runs at a time.
        /// </summary>
        private readonly Object _lockObject = new Object();

        private Dispatcher UIDispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Flag to ensure that user accepted the EULA to launch the app
        /// </summary>
        private bool isEulaAccepted;

        /// <summary>
        /// Partition id that means no partition. ShowCommonPartitions disables partitioning for ids
        /// at or below it and applies a common layout for ids above it.
        /// </summary>
        private const int disablePartitionId = 1;

        private EulaView eula;

        private readonly ILogger _logger;

        /// <summary>
        /// Two-minute timer, started once the background worker completes. Each tick sends the
        /// stored anti-theft PINs to the monitors again.
        /// </summary>
        private System.Timers.Timer theftSyncTimer;

        /// <summary>
        /// Auto-close timer for the tray context menu. RunTimer sets it to seven seconds and
        /// TimerElapsed closes the menu. NotifyIconOnClick stops it before each new opening.
        /// </summary>
        private readonly System.Timers.Timer timer = new System.Timers.Timer();

        private ICalibrationHandler calibrationHandler;

        private readonly MainWindowViewModel mainWindowViewModel;

        private readonly IDisplayHandler _displayHandler;

        /// <summary>
        /// Kept in a field so the delegate handed to the native power registration stays reachable
        /// and is not garbage-collected while Windows can still call it.
        /// </summary>
        private PowerStatus.DeviceNotifyCallbackRoutine deviceNotifyCallbackRoutine;

        private readonly IAutoPivotHandler autoPivotHandler;

        private OSDNotificationHelper notificationHelper;

        /// <summary>
        /// Feature page taken from the service provider and set by CreateFeatureCardsAsync. When
        /// calibration data must be fetched first, the calibration completion handler shows it
        /// later.
        /// </summary>
        private Feature MonitorFeaturePanel;

        /// <summary>
        /// Task of the view-model initialization started by LoadDeviceView. It is stored here and
        /// not awaited.
        /// </summary>
        private Task loadingTask;
        #endregion

        #region #Public Fields

        /// <summary>
        /// The order of steps matters. All dependencies are stored before LoadView, which reads the
        /// registry and may start loading the device view through the view model and display
        /// handler. The tray is built next, and the firmware path and toast handler are set last.
        /// </summary>
        public MainWindow(MainWindowViewModel mainWindowViewModelInstance, MonitorDetail monitorDetail, ILogger loggerInsatnce,
            IDisplayHandler displayHandler, IAutoPivotHandler autoPivotHandlerInstance, OSDNotificationHelper oSDNotification)
        {
            // Must run first, because every later step touches named XAML elements such as
            // Titlebar and GridViewHolder.
            InitializeComponent();
            _logger = loggerInsatnce;
            calibrationHandler = displayHandler.CalibrationHandler;
            mainWindowViewModel = mainWindowViewModelInstance;
            _monitorDetail = monitorDetail;
            _displayHandler = displayHandler;
            autoPivotHandler = autoPivotHandlerInstance;
            notificationHelper = oSDNotification;

            LoadView();
            InitializeSystemTray();

            Titlebar.MiniScreen -= OnMinimizeWindowClicked;
            Titlebar.MiniScreen += OnMinimizeWindowClicked;
            Titlebar.CloseScreen -= OnCloseWindowClicked;
            Titlebar.CloseScreen += OnCloseWindowClicked;
            _displayHandler.OnWindowDropped += _displayHandler_OnWindowDropped;

            InitializeFWServerPath();
            ToastNotificationManagerCompat.OnActivated += ToastNotificationManagerCompat_OnActivated;
        }
        /// <summary>
        /// Records where a window was dropped so its layout can be restored later. The drop point
        /// picks the monitor by serial. The window's partition rectangle, title and exe path become
        /// one entry of the form #title|exe|rectJson. The title is first removed from every
        /// monitor's unsaved list. The entry then replaces any entry for the same exe on the target
        /// monitor, or is appended, and the result goes back into memory and the registry. Drops
        /// not on a known monitor, or with a null rectangle, change nothing.
        /// </summary>
        private void _displayHandler_OnWindowDropped(DragDropEventArgs e)
        {
            try
            {
                String serialNo = _displayHandler.CheckandGetMonitorSerialNo(e.X, e.Y);
                string partitonRectDetails;
                MonitorDetail selectedModal = mainWindowViewModel.DisplayDetails.Where(x => x.SerialNum == serialNo).FirstOrDefault();
                if (selectedModal != null)
                {
                    StringBuilder windowTitle;
                    string exePath;
                    // Fills windowTitle and exePath for the dropped window. When the returned
                    // rectangle is null, nothing is recorded.
                    var partitionRect = _displayHandler.RemovePartitionWindows(e.HWND, out windowTitle, out exePath);
                    if (partitionRect != null)
                    {
                        String rectModel = JsonConvert.SerializeObject(partitionRect);
                        // Example: title Notes, exe notepad.exe and rect JSON {..} give
                        // #Notes|notepad.exe|{..}. The leading # is the entry separator that every
                        // parser in this class splits on, so the title's separators are escaped.
                        windowTitle.Replace("%", "%25").Replace("#", "%23").Replace("|", "%7C");
                        partitonRectDetails = String.Format("#{0}|{1}|{2}", windowTitle, exePath, rectModel);

                        _logger.WriteLog(EventLevel.Informational, "WindowDropped: " + partitonRectDetails + " monitor: " + selectedModal.UserFriendlyName);
                        // Runs before the target monitor's list is read. An earlier entry with the
                        // same title, on this or any other monitor, is therefore already gone, and
                        // the window is held in only one place.
                        PartitionAppListCheck(partitonRectDetails);
                        String PartitonDetail = selectedModal.UnSavedPartitionIDDetails;
                        // Index 1 is the exe path. Index 0 still carries the leading #.
                        String appName = partitonRectDetails.Split('|')[1];
                        String appTitle = partitonRectDetails.Split('|')[0];

                        if (!String.IsNullOrEmpty(PartitonDetail))
                        {
                            // Splitting on # gives an empty first piece for the leading separator;
                            // the check below skips it.
                            String[] partitionDetails = PartitonDetail.Split('#');
                            if (partitionDetails != null)
                            {
                                Boolean isExistinPartition = false;
                                foreach (String partiton in partitionDetails)
                                {
                                    if (!String.IsNullOrEmpty(partiton) && partiton.Contains("|"))
                                    {
                                        String[] detail = partiton.Split('|');
                                        String partitonApp = "#" + detail[0];
                                        String previousPartitonDetail = "#" + partiton;
                                        // Entries are matched by exe path, so a second window of
                                        // the same program replaces the first instead of adding a
                                        // new entry. Replace swaps every occurrence of the old
                                        // text.
                                        if (detail[1] == appName)
                                        {
                                            PartitonDetail = PartitonDetail.Replace(previousPartitonDetail, partitonRectDetails);
                                            _logger.WriteLog(EventLevel.Informational, "updating existing partition: Partition ID: " + appName + " App name: " + detail[0]);
                                            isExistinPartition = true;
                                        }
                                    }
                                }

                                if (!isExistinPartition) //new app added to desktop should proceed adding to partition detail
                                {
                                    PartitonDetail += partitonRectDetails;
                                }
                            }
                        }
                        else
                        {
                            // No earlier entries exist, so the list starts with this one.
                            PartitonDetail = partitonRectDetails;
                        }
                        selectedModal.UnSavedPartitionIDDetails = PartitonDetail;
                        // Persists the list under the current display-set key; see
                        // UpdateAutoRestorRegistry.
                        UpdateAutoRestorRegistry(PartitonDetail, selectedModal);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Removes, from every monitor's unsaved list, each entry whose title equals the title in
        /// partitionData. The first field of partitionData keeps its leading #, and each stored
        /// entry is rebuilt with # before the comparison. With #Notes|a.exe|{..}, an entry
        /// #Notes|b.exe|{..} is removed and #Notes2|c.exe|{..} is kept. The Contains check is only
        /// a quick filter; the exact comparison decides.
        /// </summary>
        internal void PartitionAppListCheck(string partitionData)
        {
            try
            {

                string[] partition = partitionData.Split('|');
                string appTitle = partition[0] ?? "";
                foreach (var monitor in mainWindowViewModel.DisplayDetails)
                {
                    if (monitor.UnSavedPartitionIDDetails != null && monitor.UnSavedPartitionIDDetails.Contains(appTitle))
                    {
                        string[] partitionDetails = monitor.UnSavedPartitionIDDetails.Split('#');

                        if (partitionDetails != null)
                        {
                            foreach (string partition1 in partitionDetails)
                            {
                                if (partition1.Contains("|"))
                                {
                                    string[] detail = partition1.Split('|');
                                    string partitonApp = "#" + detail[0];
                                    string previousPartitonDetail = "#" + partition1;
                                    if (partitonApp == appTitle)
                                    {
                                        // The text is removed together with its leading #, so the
                                        // remaining entries stay correctly separated.
                                        monitor.UnSavedPartitionIDDetails = monitor.UnSavedPartitionIDDetails.Replace(previousPartitonDetail, string.Empty);
                                        _logger.WriteLog(EventLevel.Informational, "removing an existing app entry from monitor " + monitor.UserFriendlyName + " partition List: " + previousPartitonDetail);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Stores partitionData in the monitor's AutoRestoreCollection under autoRestoreKey, then
        /// writes the whole collection as JSON to the monitor's AutoRestoreAppList value. Layouts
        /// for other display sets stay in the registry beside this one. For example, with displays
        /// A1 and B2 the stored JSON holds {"A1#B2#":"#Notes|..."}. It needs autoRestoreKey and
        /// AutoRestoreCollection already set by ExecuteAutoRestorTask. Failures are logged and not
        /// rethrown.
        /// </summary>
        private void UpdateAutoRestorRegistry(string partitionData, MonitorDetail monitor)
        {
            try
            {
                monitor.AutoRestoreCollection[autoRestoreKey] = partitionData;
                String RestoreData = JsonConvert.SerializeObject(monitor.AutoRestoreCollection);
                RegistryHandler.Write(monitor.SerialNum, "AutoRestoreAppList", RestoreData, RegistryRootKey);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        #endregion

        #region #Private Methods

        /// <summary>
        /// Chooses the first screen from the EULA registry value. A missing or non-numeric value
        /// parses as 0 and shows the EULA. Any other number goes straight to the device view and
        /// marks the EULA accepted. Shortcut keys, the background load that starts PIN sync, and
        /// both power notification hooks are set up in either case.
        /// </summary>
        private void LoadView()
        {
            DataContext = mainWindowViewModel;

            int eulaAccepted;
            int.TryParse(RegistryHandler.ReadBaseKey("EULA", RegistryRootKey), out eulaAccepted);
            if (eulaAccepted == 0)
            {
                LoadEulaView();
            }
            else
            {
                LoadDeviceView();
                isEulaAccepted = true;
            }

            App.ServiceProvider.GetService<CommonShortCut>().ReadShortCutRegistry();
            LoadWindowDetails();

            RegisterPowerNotification();
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
        }

        /// <summary>
        /// Runs StartDisplayLoad on a worker thread. When it completes, StartDisplayLoadComplete
        /// starts the PIN sync timer.
        /// </summary>
        private void LoadWindowDetails()
        {
            bgworker = new BackgroundWorker { WorkerSupportsCancellation = true };
            bgworker.DoWork += StartDisplayLoad;
            bgworker.RunWorkerAsync();
            bgworker.RunWorkerCompleted += StartDisplayLoadComplete;
        }

        /// <summary>
        /// The work step does nothing, so the worker completes right away; its only effect is to
        /// start PIN sync.
        /// </summary>
        private void StartDisplayLoad(object sender, DoWorkEventArgs e)
        {
        }

        private void StartDisplayLoadComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            TheftPinsync();
        }

        /// <summary>
        /// Creates the timer with a 120000 ms interval (2 * 60 * 1000). System.Timers.Timer repeats
        /// by default and raises Elapsed on a thread-pool thread, so TheftPinSync runs off the UI
        /// thread every two minutes. The first sync comes two minutes after start, not at once.
        /// </summary>
        private void TheftPinsync()
        {
            theftSyncTimer = new System.Timers.Timer(2 * 60 * 1000);
            theftSyncTimer.Elapsed += new ElapsedEventHandler(TheftPinSync);
            theftSyncTimer.Start();
            _logger.WriteLog(EventLevel.Informational, "Theft Pin sync timer started");
        }

        /// <summary>
        /// For each display with registry data whose TheftStatus equals the description of
        /// TheftDeterrenceOn, reads the encrypted TheftPin and decrypts it. It splits the
        /// PIN into low and high parts and sends both to the monitor. Displays without that status
        /// are skipped silently. Missing registry data, an empty PIN or a PIN that will not split
        /// are only logged. An exception ends the pass for the remaining displays and is logged;
        /// the next tick tries again.
        /// </summary>
        private void TheftPinSync(Object sender, ElapsedEventArgs e)
        {
            try
            {
                var decrypt = new CipherHandler();
                var monitorList = new List<MonitorDetail>();
                // ToList takes a copy at the start of the tick, and the loop works on that copy.
                monitorList = mainWindowViewModel.DisplayDetails.ToList();
                foreach (var monitor in monitorList)
                {
                    if (RegistryHandler.CheckExistance(monitor.SerialNum, RegistryRootKey))
                    {
                        String TheftKey = RegistryHandler.Read(monitor.SerialNum, "TheftStatus", RegistryRootKey);
                        if (EnumHelper.GetDescription(SubVcpFunction.TheftDeterrenceOn) == TheftKey)
                        {
                            var Password = RegistryHandler.Read(monitor.SerialNum, "TheftPin", RegistryRootKey);
                            if (!string.IsNullOrEmpty(Password))
                            {
                                var descryptedPassword = decrypt?.DecryptData(Password);
                                if (SplitPassword(descryptedPassword, out var lowPass, out var highPass))
                                {
                                    var returnVal = _displayHandler.SetTheftLowPinAndHighPin(monitor.SerialNum, lowPass, highPass);
                                    if (returnVal)
                                    {
                                        _logger.WriteLog(EventLevel.Informational, "TheftPinSync: theft pin applied ");
                                    }
                                    else
                                    {
                                        _logger.WriteLog(EventLevel.Informational, "TheftPinSync: theft low/high pin failed ");
                                    }
                                }
                                else
                                {
                                    _logger.WriteLog(EventLevel.Warning, "TheftPinSync:password parsing failed!");
                                }
                            }
                            else
                            {
                                _logger.WriteLog(EventLevel.Warning, "TheftPinSync: Theft encrypted pin from registry is null/empty");
                            }
                        }
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Warning, "TheftPinSync:monitor serial number: " + monitor.SerialNum + " not found in registry");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Splits a decrypted numeric PIN by its length: 4 characters give 2+2, 5 give 2+3, and 6
        /// or more give 3+3, ignoring anything after the sixth character. So 1234 gives 12 and 34,
        /// 12345 gives 12 and 345, and 123456 gives 123 and 456. Fewer than 4 characters returns
        /// false with both parts 0. A null password or a non-numeric part throws inside the try, is
        /// logged, and also returns false with zeros.
        /// </summary>
        private bool SplitPassword(string password, out int lowPass, out int highPass)
        {
            try
            {
                int length = password.Length;
                if (length >= 4)
                {
                    if (length == 4)
                    {
                        lowPass = int.Parse(password.Substring(0, 2));
                        highPass = int.Parse(password.Substring(2, 2));
                    }
                    else if (length == 5)
                    {
                        lowPass = int.Parse(password.Substring(0, 2));
                        highPass = int.Parse(password.Substring(2, 3));
                    }
                    else
                    {
                        lowPass = int.Parse(password.Substring(0, 3));
                        highPass = int.Parse(password.Substring(3, 3));
                    }
                    return true;
                }
                lowPass = 0;
                highPass = 0;
                return false;
            }
            catch (Exception ex)
            {
                lowPass = 0;
                highPass = 0;
                _logger.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// Hides the device area, shows the EULA frame and clears isEulaAccepted, so
        /// minimize-to-tray is refused until the user accepts. EulaExecuteEvent later switches to
        /// the device view.
        /// </summary>
        private void LoadEulaView()
        {
            _logger.WriteLog(EventLevel.Informational, "Start HPDC First Time Displaying EULA screen");
            GridViewHolder.Visibility = Visibility.Collapsed;
            EulaViewGrid.Visibility = Visibility.Visible;
            isEulaAccepted = false;
            EulaNavigate();
        }

        /// <summary>
        /// Can run more than once: at start, after EULA acceptance, and for PageType.DeviceView.
        /// Each handler is therefore removed before it is added, which keeps exactly one
        /// subscription. The method then swaps the EULA area for the device area and starts
        /// view-model initialization. Whatever the view model raises through PageChangeEvent and
        /// MonitorError ends up in UpdateGridView and MonitorLoadError.
        /// </summary>
        private void LoadDeviceView()
        {
            mainWindowViewModel.MonitorError -= MonitorLoadError;
            Titlebar.MoveScreen -= TitlebarMoveScreen;
            Titlebar.MiniScreen -= OnMinimizeWindowClicked;
            Titlebar.CloseScreen -= OnCloseWindowClicked;
            mainWindowViewModel.PageChangeEvent -= UpdateGridView;

            mainWindowViewModel.MonitorError += MonitorLoadError;
            Titlebar.MoveScreen += TitlebarMoveScreen;
            Titlebar.MiniScreen += OnMinimizeWindowClicked;
            Titlebar.CloseScreen += OnCloseWindowClicked;
            mainWindowViewModel.PageChangeEvent += UpdateGridView;

            EulaViewGrid.Visibility = Visibility.Collapsed;
            GridViewHolder.Visibility = Visibility.Visible;

            // Task.Run starts the async initialization on the thread pool. The returned task is
            // kept in loadingTask.
            loadingTask = Task.Run(() => { return mainWindowViewModel.InitializeViewModelAsync(); });
        }

        /// <summary>
        /// Maps a page request from the view model to the matching view. The switch runs
        /// synchronously on the UI thread through Dispatcher.Invoke, so the event can be raised
        /// from any thread. The awaited empty Background-priority operation afterwards lets queued
        /// layout and render work run first. LoadFeaturePage is started inside the switch but not
        /// awaited, so its later steps run after Invoke returns. Unknown page types do nothing.
        /// </summary>
        private async void UpdateGridView(PageType page)
        {
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    switch (page)
                    {
                        case PageType.FeaturePage:
                            LoadFeaturePage();
                            break;
                        case PageType.ProgressScreen:
                            LoadingMonitor progressScreen = App.ServiceProvider.GetService<LoadingMonitor>();
                            UpdateGridView(progressScreen);
                            break;
                        // DeviceView is a full reload. Overlays and sub-pages are cleared, the
                        // loading screen is shown, and LoadDeviceView starts view-model
                        // initialization again.
                        case PageType.DeviceView:
                            LoadingMonitor monitorScreen = App.ServiceProvider.GetService<LoadingMonitor>();
                            HideGridPanelViews();
                            UpdateGridView(monitorScreen);
                            LoadDeviceView();
                            break;
                        case PageType.about:
                            AboutClick();
                            break;
                        case PageType.SettingsPage:
                            LoadSettingsPage();
                            break;
                        case PageType.feedback:
                            FeedBackClick();
                            break;
                        case PageType.ErganomicsPage:
                            ErgonomicClick();
                            break;
                        case PageType.audioPopup:
                            audioPopupClick();
                            break;
                        default:
                            break;
                    }
                });
                await this.Dispatcher.InvokeAsync(delegate () { }, DispatcherPriority.Background);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the window to its base state. It collapses the back button, settings area,
        /// scroll area and monitor list, then yields once at Background priority so those changes
        /// render. After that it collapses the About overlay, closes the tutorial and report
        /// windows found by name, and removes the blur from each MainWindow. Because it is async
        /// void, the caller continues as soon as the first await is reached.
        /// </summary>
        private async void HideGridPanelViews()
        {
            try
            {
                if (BackButton.Visibility == Visibility.Visible)
                {
                    BackButton.Visibility = Visibility.Collapsed;
                }

                if (SettingGridViewHolder.Visibility == Visibility.Visible)
                {
                    SettingGridViewHolder.Visibility = Visibility.Collapsed;
                }

                if (ScrollViewHolder.Visibility == Visibility.Visible)
                {
                    ScrollViewHolder.Visibility = Visibility.Collapsed;
                }

                if (MonitorListBox.Visibility == Visibility.Visible)
                {
                    MonitorListBox.Visibility = Visibility.Collapsed;
                }
                await this.Dispatcher.InvokeAsync(delegate () { }, DispatcherPriority.Background);
                if (AboutViewGrid.Visibility == Visibility.Visible)
                {
                    AboutViewGrid.Visibility = Visibility.Collapsed;
                }
                WindowCollection allWindows = Application.Current.Windows;
                // A zero-radius blur serves as the cleared state, as in RemoveBlurEffect. The
                // three elements share this one effect instance.
                BlurEffect bEffect = new BlurEffect();
                bEffect.Radius = 0;
                List<string> windowNames = new List<string> { "DeviceBridgeTutorialPage", "KVMTutorialPage", "ReportMainViewPage" };
                foreach (Window window in allWindows)
                {
                    if (windowNames.Contains(window.Name))
                    {
                        window.Close();
                    }

                    if (window is MainWindow mainWindow)
                    {
                        mainWindow.GridViewHolderMask.Visibility = Visibility.Collapsed;
                        mainWindow.GridViewHolder.Effect = bEffect;
                        mainWindow.SettingGridViewHolder.Effect = bEffect;
                        mainWindow.MenuBarGrid.Effect = bEffect;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Shows feedback as an overlay. The mask goes to z-index 1 above the content and the
        /// feedback grid to 2 above the mask, while the settings area and the menu bar get a
        /// radius-5 blur.
        /// </summary>
        private void FeedBackClick()
        {
            _logger.WriteLog(EventLevel.Informational, "FeedBack View click ");
            GridViewHolderMask.Visibility = Visibility.Visible;
            Panel.SetZIndex(GridViewHolderMask, 1);
            BlurEffect blur = new BlurEffect();
            blur.Radius = 5;
            SettingGridViewHolder.Effect = blur;
            MenuBarGrid.Effect = blur;
            Panel.SetZIndex(FeedbackViewGrid, 2);
            FeedbackViewGrid.Visibility = Visibility.Visible;

            FeedBack feedBack = App.ServiceProvider.GetService<FeedBack>();
            FeedbackCard.Navigate(feedBack, UriKind.Relative);
        }

        /// <summary>
        /// Swaps the main card area for the scrolling sub-page area with a back button;
        /// OnPerformBack reverses these visibility changes. Clearing the holder first leaves the
        /// ergonomics card as its only child.
        /// </summary>
        private void ErgonomicClick()
        {
            _logger.WriteLog(EventLevel.Informational, "Load Ergonomics page ");
            try
            {
                MonitorListBox.Visibility = Visibility.Collapsed;
                GridViewHolder.Visibility = Visibility.Collapsed;
                BackButton.Visibility = Visibility.Visible;
                ScrollViewHolder.Visibility = Visibility.Visible;
                SettingGridViewHolder.Visibility = Visibility.Visible;
                ErgonomicsCard _ergoControl = App.ServiceProvider.GetService<ErgonomicsCard>();
                SettingGridViewHolder.Children.Clear();
                SettingGridViewHolder.Children.Add(_ergoControl);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the same mask and radius-5 blur over the main area and menu bar as
        /// AddBlurEffect; RemoveBlurEffect clears it.
        /// </summary>
        private void audioPopupClick()
        {
            GridViewHolderMask.Visibility = Visibility.Visible;
            Panel.SetZIndex(GridViewHolderMask, 1);
            BlurEffect blur = new BlurEffect();
            blur.Radius = 5;
            GridViewHolder.Effect = blur;
            MenuBarGrid.Effect = blur;
        }

        /// <summary>
        /// Shows the monitor list. When a display is selected, copies its properties field by field
        /// into the shared _monitorDetail and then builds its cards. Copying in place keeps the
        /// same object that the rest of this class reads, instead of replacing the reference. With
        /// nothing selected, only the list visibility changes.
        /// </summary>
        private async Task LoadFeaturePage()
        {
            _logger.WriteLog(EventLevel.Informational, "Load feature page ");
            try
            {
                MonitorListBox.Visibility = Visibility.Visible;
                if (mainWindowViewModel.SelectedDisplayItem != null)
                {
                    var selectedModal = mainWindowViewModel.SelectedDisplayItem;

                    if (selectedModal != null)
                    {
                        _monitorDetail.SerialNum = selectedModal.SerialNum;
                        _monitorDetail.UserFriendlyName = selectedModal.UserFriendlyName;
                        _monitorDetail.BackLightHours = selectedModal.BackLightHours;
                        _monitorDetail.CapabilityString = selectedModal.CapabilityString;
                        _monitorDetail.IsInitialized = selectedModal.IsInitialized;
                        _monitorDetail.MonitorType = selectedModal.MonitorType;
                        _monitorDetail.IsLegacy = selectedModal.IsLegacy;
                        _monitorDetail.PowerConsumptionCollection = selectedModal.PowerConsumptionCollection;
                        _monitorDetail.Rect = selectedModal.Rect;
                        _monitorDetail.MonitorScalr = selectedModal.MonitorScalr;
                        _monitorDetail.DeviceName = selectedModal.DeviceName;
                        _monitorDetail.OverlayLighting = selectedModal.OverlayLighting;
                    }
                    await CreateFeatureCardsAsync(selectedModal);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Works like ErgonomicClick, but first starts the settings view-model initialization
        /// without awaiting it, so the card is added while it may still be loading. If the card's
        /// DataContext is not a ViewModelBase, the call throws, the error is logged, and the card
        /// is not shown.
        /// </summary>
        private void LoadSettingsPage()
        {
            _logger.WriteLog(EventLevel.Informational, "Load settings page ");
            try
            {
                MonitorListBox.Visibility = Visibility.Collapsed;
                GridViewHolder.Visibility = Visibility.Collapsed;
                BackButton.Visibility = Visibility.Visible;
                ScrollViewHolder.Visibility = Visibility.Visible;
                SettingGridViewHolder.Visibility = Visibility.Visible;
                SettingsCard settingsPanel = App.ServiceProvider.GetService<SettingsCard>();
                var settingViewModel = settingsPanel.DataContext as ViewModelBase;
                settingViewModel.InitializeViewModelAsync();
                SettingGridViewHolder.Children.Clear();
                SettingGridViewHolder.Children.Add(settingsPanel);

            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }


        /// <summary>
        /// Uses the same overlay pattern as FeedBackClick, with the mask at 1 and About at 2. The
        /// feedback grid is hidden first so only one overlay is up. HideGridPanelViews collapses
        /// the About grid again.
        /// </summary>
        private void AboutClick()
        {
            _logger.WriteLog(EventLevel.Informational, "About View click ");

            try
            {
                GridViewHolderMask.Visibility = Visibility.Visible;
                Panel.SetZIndex(GridViewHolderMask, 1);
                BlurEffect blur = new BlurEffect();
                blur.Radius = 5;
                SettingGridViewHolder.Effect = blur;
                MenuBarGrid.Effect = blur;
                FeedbackViewGrid.Visibility = Visibility.Hidden;
                Panel.SetZIndex(AboutViewGrid, 2);
                AboutViewGrid.Visibility = Visibility.Visible;

                AboutView aboutView = App.ServiceProvider.GetService<AboutView>();
                AboutCard.Navigate(aboutView, UriKind.Relative);

            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Replaces the main area with an ErrorView on the UI thread. Only ErrorInDisplayInfo has a
        /// title and message; any other error type shows the view with empty strings. Each call is
        /// logged at error level first.
        /// </summary>
        private void MonitorLoadError(MonitorErrorTypes error)
        {
            string header = string.Empty;
            string message = string.Empty;
            _logger.WriteLog(EventLevel.Error, string.Format("Monitor Load Error {0}", error));

            try
            {
                if (error == MonitorErrorTypes.ErrorInDisplayInfo)
                {
                    header = AppResources.MonitorLoadTitle;
                    message = AppResources.ErrorMessageDisplayinfo;
                }

                this.Dispatcher.Invoke(() =>
                {
                    GridViewHolder.Children.Clear();
                    ErrorView view = new ErrorView(header, message);
                    GridViewHolder.Children.Add(view);
                });
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        /// <summary>
        /// Decides between hiding to the tray and exiting, using two registry values read on each
        /// call. TrayKey 0 with MinimizeSystemTray 0 sets MinimizeTray to true. TrayKey 0 with any
        /// other MinimizeSystemTray leaves it as it was. A non-zero TrayKey sets it to whether
        /// MinimizeSystemTray is non-zero. Missing or non-numeric values count as 0. Hiding also
        /// needs the EULA accepted, so before acceptance the close always exits.
        /// </summary>
        private void TitleBarCloseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                int enabletrayoption;
                int.TryParse(RegistryHandler.ReadBaseKey("TrayKey", RegistryRootKey), out enabletrayoption);
                if (enabletrayoption == 0)
                {
                    int minsysteTray;
                    int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTray", RegistryRootKey), out minsysteTray);
                    if (minsysteTray == 0)
                    {
                        ApplicationSetter.MinimizeTray = true;
                    }
                }
                else
                {
                    int minsysteTray;
                    int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTray", RegistryRootKey), out minsysteTray);
                    if (minsysteTray == 0)
                    {
                        ApplicationSetter.MinimizeTray = false;
                    }
                    else { ApplicationSetter.MinimizeTray = true; }
                }
                // Determine close behavior: minimize to tray or shut down
                if (ApplicationSetter.MinimizeTray && isEulaAccepted)
                {
                    notifyIcon.Visible = true;
                    WindowState = WindowState.Minimized;
                    Hide();
                    ShowHideBalloonNotification();
                }
                else
                {
                    // The camera is stopped before shutdown. The null-conditional call skips this
                    // when there is no camera handler.
                    _displayHandler.CameraHandler?.StopCamera();
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        private void Titlebar_MinimizeScreen(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// DragMove throws unless the left mouse button is down, so it is only called while the
        /// button is pressed.
        /// </summary>
        private void TitlebarMoveScreen(object sender, EventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        /// <summary>
        /// Restores the design size from MainWindow.xaml, 1030 by 670, on the first MainWindow
        /// found among the app's windows, then stops.
        /// </summary>
        private void Titlebar_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            WindowCollection allWindows = Application.Current.Windows;
            foreach (Window window in allWindows)
            {
                if (window is MainWindow mainWindow)
                {
                    mainWindow.Height = 670;
                    mainWindow.Width = 1030;
                    return;
                }
            }

        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            OnPerformBack();
        }

        /// <summary>
        /// Undoes the sub-page layout set by ErgonomicClick and LoadSettingsPage and brings back
        /// the main card area and monitor list. It also runs on every tray left-click.
        /// </summary>
        private void OnPerformBack()
        {
            BackButton.Visibility = Visibility.Hidden;
            SettingGridViewHolder.Visibility = Visibility.Collapsed;
            ScrollViewHolder.Visibility = Visibility.Collapsed;
            GridViewHolder.Visibility = Visibility.Visible;
            MonitorListBox.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Handles a new display selection. It sends EnhanceLightSoftLight(true), and picks the
        /// display tab when no serial has been chosen yet. It initializes the chosen display on the
        /// thread pool, then asks the monitor for its OSD status. If the SDK reports not
        /// initialized, a capability error card goes into the main area. LoadMonitorView still runs
        /// afterwards and builds the cards for the selection. Being async void, it catches
        /// exceptions here.
        /// </summary>
        private async void MonitorListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (MonitorListBox.SelectedValue != null)
                {
                    WeakReferenceMessenger.Default.Send(new EnhanceLightSoftLight(true));
                    if (string.IsNullOrEmpty(ApplicationSetter.SelectedDeviceSerial))
                    {
                        ApplicationSetter.SelectedMenu = MenuTab.Display;
                    }

                    ApplicationSetter.IsDisplayChangeTriggered = false;
                    // The await resumes on the UI thread, so the controls below are touched from
                    // that thread.
                    await Task.Run(async () => { await mainWindowViewModel.InitializeSelectedDisplay(); });
                    // Reads the serial from _monitorDetail, so it uses whatever the shared detail
                    // holds at this point.
                    VCPErrorCode result = _displayHandler.GetOSDMessageStatus(_monitorDetail.SerialNum,
                        VcpFunction.OSD, out SubVcpFunction osdStatus);
                    if (result == VCPErrorCode.DisplayNotFound) //Added for local, not showing the OSD proper UI if the monitors are not connected physically.
                    {
                        _logger.WriteLog(EventLevel.Warning, "Monitor OSD open Error");
                        GridViewHolder.Children.Clear();
                        Dispatcher.Invoke(() =>
                        {
                            MonitorCapabilityError monitorCapability = new MonitorCapabilityError(true, _logger, mainWindowViewModel);
                            GridViewHolder.Children.Add(monitorCapability);
                        });
                    }

                    await LoadMonitorView();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Builds everything for the selected display. Red-amp support counts as present when the
        /// low-mode setting is supported or, failing that, ERCONTROL. The soft-light overlays are
        /// then created once per session, guarded by IsRestoredEnhancedLightOverlay, which a resume
        /// resets. After that come auto-pivot, feature cards, a settings refresh, the tray items
        /// and a thread-pool layout restore. With nothing selected, the list is hidden but the tray
        /// and restore steps still run.
        /// </summary>
        private async Task LoadMonitorView()
        {
            try
            {
                if (MonitorListBox.SelectedValue != null)
                {
                    MonitorDetail selectedModal = (MonitorDetail)MonitorListBox.SelectedItem;

                    if (selectedModal != null)
                    {
                        bool isSupportedLowModeSetting = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.RDRLOWMODESETTINGS);
                        bool isSupportedRedAmp = isSupportedLowModeSetting || await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.ERCONTROL);
                        if (isSupportedRedAmp && !ApplicationSetter.IsRestoredEnhancedLightOverlay)
                        {
                            FillEnhanceLightWindow();
                            ApplicationSetter.IsRestoredEnhancedLightOverlay = true;
                        }

                        MonitorListBox.Visibility = Visibility.Visible;
                        _monitorDetail.OverlayLighting = selectedModal.OverlayLighting;
                        autoPivotHandler.InitializeAutoPivotHandler();
                    }
                    await CreateFeatureCardsAsync(selectedModal);

                    var settingsCard = App.ServiceProvider.GetService<SettingsViewModel>();
                    if (settingsCard != null)
                    {
                        await settingsCard.RefreshSettings();
                    }
                }
                else
                {
                    MonitorListBox.Visibility = Visibility.Collapsed;
                }

                DecideContextMenuItems();

                // Runs off the UI thread, because it reads the registry and moves windows for each
                // display.
                await Task.Run(() => { ExecuteAutoRestorTask(); });
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Chooses the card for the display. Reset first unregisters every recipient of the default
        /// messenger, including RegisterEnhanceLightEvent's registration. An integrated Intel
        /// display named Integrated gets its own panel, and an empty capability string gets a
        /// capability error. Otherwise the Feature panel is initialized. With calibration support,
        /// OSD notifications stop, a five-second countdown is logged and presets are fetched; only
        /// the completion handler then shows the panel. Without it, the panel shows directly if a
        /// display is selected.
        /// </summary>
        private async Task CreateFeatureCardsAsync(MonitorDetail monitorDetail)
        {
            WeakReferenceMessenger.Default.Reset();
            await notificationHelper.StopOSDNotification(true);
            if (!string.IsNullOrEmpty(monitorDetail.UserFriendlyName) && monitorDetail.UserFriendlyName.Equals("Integrated") && monitorDetail.MonitorType == DeviceEnums.MonitorType.Intel)
            {
                FeatureIntegratedDisplays integratedFeaturePanel = App.ServiceProvider.GetService<FeatureIntegratedDisplays>();
                await Task.Yield();
                UpdateGridView(integratedFeaturePanel);
            }
            else if (string.IsNullOrEmpty(monitorDetail.CapabilityString)) //it possible that when calls to a monitor capability and not get the result
            {
                _logger.WriteLog(EventLevel.Error, "Capability string not found " + monitorDetail.UserFriendlyName);
                UpdateGridView(new MonitorCapabilityError(_logger, mainWindowViewModel));
            }
            else
            {
                MonitorFeaturePanel = App.ServiceProvider.GetService<Feature>();
                await this.Dispatcher.InvokeAsync(delegate () { }, DispatcherPriority.Background);
                await MonitorFeaturePanel.InitializeAsync();
                if (_displayHandler.IsCalibrationSupported(monitorDetail.SerialNum, false))
                {
                    // Each handler is removed before it is added, so repeated selections do not
                    // stack subscriptions. The completion handler detaches both again.
                    calibrationHandler.UserCalibrationDataFetchingCompleted -= CalibrationHandler_UserCalibrationDataFetchingCompleted;
                    calibrationHandler.UserCalibrationDataFetchingCompleted += CalibrationHandler_UserCalibrationDataFetchingCompleted;
                    calibrationHandler.UserCalibrationDataFetchingStarted -= CalibrationHandler_UserCalibrationDataFetchingStarted;
                    calibrationHandler.UserCalibrationDataFetchingStarted += CalibrationHandler_UserCalibrationDataFetchingStarted;
                    await notificationHelper.StopOSDNotification(false);
                    // Counts 5 down to 1 with a one-second delay each, so fetching starts about
                    // five seconds after OSD notifications are stopped.
                    for (int i = 5; i > 0; i--)
                    {
                        await Task.Delay(1000);
                        _logger.WriteLog(EventLevel.Error, string.Format("Preparing for calibration {0}",i));
                    }
                    calibrationHandler.FetchUserCalibrationPresets(monitorDetail.SerialNum);
                }
                else if (MonitorListBox.SelectedValue != null)
                {
                    UpdateGridView(MonitorFeaturePanel);
                }
            }
        }

        /// <summary>
        /// Runs once per fetch. It sends the preset names to listeners only if there are any, then
        /// shows the feature panel prepared earlier. It detaches both calibration handlers and
        /// restarts the OSD notifications that CreateFeatureCardsAsync stopped. Exceptions are
        /// logged here because async void cannot pass them to a caller.
        /// </summary>
        private async void CalibrationHandler_UserCalibrationDataFetchingCompleted(object sender, EventArgs e)
        {
            try
            {
                var userCalibrationPresetNames = calibrationHandler.GetPresetNames().ToArray();
                if (userCalibrationPresetNames.Any())
                {
                    WeakReferenceMessenger.Default.Send(new UserCalibMsgModel { userCalibPrests = userCalibrationPresetNames });
                }
                UpdateGridView(MonitorFeaturePanel);
                calibrationHandler.UserCalibrationDataFetchingStarted -= CalibrationHandler_UserCalibrationDataFetchingStarted;
                calibrationHandler.UserCalibrationDataFetchingCompleted -= CalibrationHandler_UserCalibrationDataFetchingCompleted;
                await notificationHelper.StartOSDNotification();

            }
            catch (Exception exp)
            {
                _logger.LogException(exp);
            }
        }

        /// <summary>
        /// Shows the shared loading screen with the calibration text while presets load. The
        /// completion handler replaces it with the feature panel.
        /// </summary>
        private void CalibrationHandler_UserCalibrationDataFetchingStarted(object sender, EventArgs e)
        {
            LoadingMonitor progressScreen = App.ServiceProvider.GetService<LoadingMonitor>();
            progressScreen.updateText(AppResources.LoadCalibrationDetails);
            UpdateGridView(progressScreen);
        }

        /// <summary>
        /// Resolves the EULA page and subscribes to its result before navigating the frame to it.
        /// Invoke makes the method callable from any thread.
        /// </summary>
        private void EulaNavigate()
        {
            this.Dispatcher.Invoke(() =>
            {
                eula = App.ServiceProvider.GetService<EulaView>();
                eula.EulaEvent += EulaExecuteEvent;
                EulaCard.Navigate(eula, UriKind.Relative);
            });
        }

        /// <summary>
        /// Only acceptance does anything beyond storing the flag: it loads the device view. A
        /// decline leaves the EULA page in place.
        /// </summary>
        private void EulaExecuteEvent(bool eulaAccepted)
        {
            isEulaAccepted = eulaAccepted;
            if (isEulaAccepted)
            {
                LoadDeviceView();
            }
        }

        /// <summary>
        /// Replaces the main area content with control on the UI thread. Invoke blocks the caller
        /// until this is done. A null control leaves the current content in place.
        /// </summary>
        internal void UpdateGridView(UIElement control)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (control != null)
                {
                    GridViewHolder.Children.Clear();
                    GridViewHolder.Children.Add(control);
                }
            });
        }

        /// <summary>
        /// With no selected serial, only Open and Exit stay visible, and items without a Tag and
        /// both separators are collapsed. With a serial, every item is shown. Any item that is not
        /// a MenuItem is cast to Separator, which matches how InitializeSystemTray fills the menu.
        /// </summary>
        private void DecideContextMenuItems()
        {
            MonitorDetail monitorDetail = _monitorDetail;
            if (monitorDetail.SerialNum == null)
            {
                foreach (var item in contextMenu.Items)
                {
                    if (item is MenuItem)
                    {
                        MenuItem _item = (MenuItem)item;
                        if (_item.Tag == null || (_item.Tag.ToString() != "EXIT" && _item.Tag.ToString() != "OPEN"))
                        {
                            _item.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        System.Windows.Controls.Separator _item = (System.Windows.Controls.Separator)item;
                        _item.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                foreach (var item in contextMenu.Items)
                {
                    if (item is MenuItem)
                    {
                        MenuItem _item = (MenuItem)item;
                        _item.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        System.Windows.Controls.Separator _item = (System.Windows.Controls.Separator)item;
                        _item.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Applies one partition layout to every display. Id 1 (full) disables partitioning on each
        /// monitor; 2 (half), 3 (right third) and 4 (left third) set the common layout. Only the
        /// tracked display is told of the change through PartitionMessageModel. An error is logged
        /// and stops the loop for the remaining displays.
        /// </summary>
        private void ShowCommonPartitions(Int32 partitionId)
        {
            lock (_lockObject)
            {
                try
                {
                    if (_monitorDetail != null)
                    {
                        foreach (var monitor in mainWindowViewModel.DisplayDetails)
                        {
                            if (partitionId > disablePartitionId)
                            {
                                _displayHandler.SetStandardDesktopPartitionCommon(monitor.SerialNum, partitionId);
                            }
                            else
                            {
                                _displayHandler.DisablePartition(monitor.SerialNum);
                            }

                            if (_monitorDetail.SerialNum == monitor.SerialNum)
                            {
                                WeakReferenceMessenger.Default.Send(new PartitionMessageModel { SerialNum = _monitorDetail.SerialNum, PartitionId = partitionId });
                            }
                        }
                        // After partitioning is disabled on every display, desktop partitioning is
                        // initialized again.
                        if (partitionId == 1)
                        {
                            _displayHandler.InitializeDesktopPartition();
                        }
                    }
                }
                catch (Exception exp)
                {
                    _logger.LogException(exp);
                }
            }
        }

        /// <summary>
        /// Tracks minimization in ApplicationSetter.IsMinimized and tells listeners through
        /// AppStateMessageModel. On the camera or enhance-light tab, minimizing while the camera
        /// streams sends IsCameraTabChanged true. Restoring to Normal while not streaming and not
        /// on settings sends false. Maximizing only clears the flag and sends no messages.
        /// </summary>
        private void WindowStateChanged(object sender, EventArgs e)
        {

            try
            {
                switch (WindowState)
                {
                    case WindowState.Maximized:
                        ApplicationSetter.IsMinimized = false;
                        break;
                    case WindowState.Minimized:
                        ApplicationSetter.IsMinimized = true;
                        if (ApplicationSetter.SelectedMenu == MenuTab.Camera || ApplicationSetter.SelectedMenu == MenuTab.EnhancedLight)
                        {
                            if (ApplicationSetter.IsCameraStreaming)
                            {
                                WeakReferenceMessenger.Default.Send(new CameraMessageModel { IsCameraTabChanged = true });
                            }
                        }
                        WeakReferenceMessenger.Default.Send(new AppStateMessageModel { AppState = WindowState.Minimized });
                        break;
                    case WindowState.Normal:
                        ApplicationSetter.IsMinimized = false;
                        if (ApplicationSetter.SelectedMenu == MenuTab.Camera || ApplicationSetter.SelectedMenu == MenuTab.EnhancedLight)
                        {
                            if (!ApplicationSetter.IsSettingTabSelected && !ApplicationSetter.IsCameraStreaming)
                            {
                                WeakReferenceMessenger.Default.Send(new CameraMessageModel { IsCameraTabChanged = false });
                            }
                        }
                        WeakReferenceMessenger.Default.Send(new AppStateMessageModel { AppState = WindowState.Normal });
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the tray icon and its WPF menu in this order: partition layouts, auto-restore
        /// on/off, a separator, save and restore layout, a separator, then Open and Exit. Open and
        /// Exit are tagged so DecideContextMenuItems can keep them when no display is selected.
        /// FindResource throws when a style key is missing. The icon file must sit beside the
        /// executing assembly. The icon starts visible only when TrayKey is non-zero; a missing
        /// value reads as 0.
        /// </summary>
        private void InitializeSystemTray()
        {
            components = new System.ComponentModel.Container();
            contextMenu = new ContextMenu();
            closeMenuItem = new MenuItem();
            closeMenuItem.Tag = "EXIT";
            openMenuItem = new MenuItem();
            openMenuItem.Tag = "OPEN";
            partitionItems = new MenuItem();
            autorestoreItem = new MenuItem();
            currentlayoutItem = new MenuItem();
            savedlayoutItem = new MenuItem();

            System.Windows.Style style = this.FindResource("ContextMenuStyle") as System.Windows.Style;
            contextMenu.Style = style;

            this.partitionItems.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            partitionItems.Height = 30;
            partitionItems.Header = AppResources.ContextPartitionLayout;
            FillCommonPartitionLayouts();

            this.autorestoreItem.Style = this.FindResource("MenuItemStyleVertical") as System.Windows.Style;

            autorestoreItem.Height = 30;
            autorestoreItem.Header = AppResources.ContextRestoreLayout;
            FillAutoRestoreSubMenu();

            System.Windows.Controls.Separator firstSeparator = new System.Windows.Controls.Separator();
            firstSeparator.Style = this.FindResource("SeparatorStyle") as System.Windows.Style;


            this.currentlayoutItem.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;

            currentlayoutItem.Height = 30;
            currentlayoutItem.Header = AppResources.ContextCurrentLayout;
            currentlayoutItem.Click += SaveCurrentlayoutItemClick;


            this.savedlayoutItem.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            savedlayoutItem.Height = 30;
            savedlayoutItem.Header = AppResources.ContextSavedLayout;
            savedlayoutItem.Click += RestoreSavedLayoutClick;

            System.Windows.Controls.Separator secondSeparator = new System.Windows.Controls.Separator();
            secondSeparator.Style = this.FindResource("SeparatorStyle") as System.Windows.Style;

            this.closeMenuItem.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;

            closeMenuItem.Height = 30;
            closeMenuItem.Header = AppResources.Exit;
            closeMenuItem.Click += CloseMenuItemClick;


            this.openMenuItem.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            openMenuItem.Height = 30;
            openMenuItem.Header = AppResources.Open;
            openMenuItem.Click += OpenMenuItemClick;

            contextMenu.Items.Add(partitionItems);
            contextMenu.Items.Add(autorestoreItem);
            contextMenu.Items.Add(firstSeparator);
            contextMenu.Items.Add(currentlayoutItem);
            contextMenu.Items.Add(savedlayoutItem);
            contextMenu.Items.Add(secondSeparator);
            contextMenu.Items.Add(openMenuItem);
            contextMenu.Items.Add(closeMenuItem);

            // Passing components adds the icon to that container.
            notifyIcon = new System.Windows.Forms.NotifyIcon(components);
            notifyIcon.Icon = new System.Drawing.Icon(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + "\\HPDCTrayicon.ico");

            int TrayKey;
            int.TryParse(RegistryHandler.ReadBaseKey("TrayKey", RegistryRootKey), out TrayKey);
            if (TrayKey == 0)
            {
                notifyIcon.Visible = false;
            }
            else
            {
                notifyIcon.Visible = true;
            }

            notifyIcon.Text = "IXVEVO Display Center";
            // Click fires for every mouse button; NotifyIconOnClick tells them apart.
            notifyIcon.Click += NotifyIconOnClick;
            notifyIcon.BalloonTipClicked += OnBalloonTipClicked;
            _logger.WriteLog(EventLevel.Informational, "System tray initialization completed..");
        }

        /// <summary>
        /// Passes null event args, which NotifyIconOnClick treats as a left click.
        /// </summary>
        private void OpenMenuItemClick(Object sender, EventArgs e)
        {
            NotifyIconOnClick(sender, null);
        }

        /// <summary>
        /// Exit always shuts down, whatever the minimize-to-tray settings; the camera is stopped
        /// first.
        /// </summary>
        private void CloseMenuItemClick(Object sender, EventArgs e)
        {
            try
            {
                _displayHandler.CameraHandler?.StopCamera();
                Application.Current.Shutdown();
            }
            catch (Exception exp)
            {
                _logger.LogException(exp);
            }
        }

        /// <summary>
        /// Applies the same MinimizeTray rules as TitleBarCloseClick. When tray mode applies and
        /// the EULA is accepted, the window hides to the tray with the optional balloon. Otherwise
        /// it minimizes to the taskbar and the tray icon is hidden.
        /// </summary>
        private void OnMinimizeWindowClicked(object sender, EventArgs e)
        {
            int enabletrayoption;
            int.TryParse(RegistryHandler.ReadBaseKey("TrayKey", RegistryRootKey), out enabletrayoption);
            if (enabletrayoption == 0)
            {
                int minsysteTray;
                int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTray", RegistryRootKey), out minsysteTray);
                if (minsysteTray == 0)
                {
                    ApplicationSetter.MinimizeTray = true;
                }
            }
            else
            {
                int minsysteTray;
                int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTray", RegistryRootKey), out minsysteTray);
                if (minsysteTray == 0)
                {
                    ApplicationSetter.MinimizeTray = false;
                }
                else { ApplicationSetter.MinimizeTray = true; }
            }
            if (ApplicationSetter.MinimizeTray && isEulaAccepted)
            {
                notifyIcon.Visible = true;
                WindowState = WindowState.Minimized;
                Hide();
                ShowHideBalloonNotification();

            }
            else
            {
                notifyIcon.Visible = false;
                WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Makes the same decision as TitleBarCloseClick: hide to the tray when MinimizeTray is set
        /// and the EULA is accepted, otherwise stop the camera and shut down.
        /// </summary>
        private void OnCloseWindowClicked(object sender, EventArgs e)
        {
            try
            {
                int enabletrayoption;
                int.TryParse(RegistryHandler.ReadBaseKey("TrayKey", RegistryRootKey), out enabletrayoption);
                if (enabletrayoption == 0)
                {
                    int minsysteTray;
                    int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTray", RegistryRootKey), out minsysteTray);
                    if (minsysteTray == 0)
                    {
                        ApplicationSetter.MinimizeTray = true;
                    }
                }
                else
                {
                    int minsysteTray;
                    int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTray", RegistryRootKey), out minsysteTray);
                    if (minsysteTray == 0)
                    {
                        ApplicationSetter.MinimizeTray = false;
                    }
                    else { ApplicationSetter.MinimizeTray = true; }
                }
                // Determine close behavior: minimize to tray or shut down
                if (ApplicationSetter.MinimizeTray && isEulaAccepted)
                {
                    notifyIcon.Visible = true;
                    WindowState = WindowState.Minimized;
                    Hide();
                    ShowHideBalloonNotification();
                }
                else
                {
                    _displayHandler.CameraHandler?.StopCamera();
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }


        /// <summary>
        /// Shows the balloon only when the in-memory flag allows it and the
        /// MinimizeSystemTrayNotification registry value is exactly 1; clicking the balloon turns
        /// both off. 1000 ms is the requested display time.
        /// </summary>
        private void ShowHideBalloonNotification()
        {
            if (ApplicationSetter.ShowMinimizeNotification)
            {
                int showballooon;
                int.TryParse(RegistryHandler.ReadBaseKey("MinimizeSystemTrayNotification", RegistryRootKey), out showballooon);
                if (showballooon == 1)
                {
                    notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                    notifyIcon.BalloonTipText = AppResources.SystemTrayToolTip;
                    notifyIcon.BalloonTipTitle = AppResources.AppTitleName;
                    notifyIcon.ShowBalloonTip(1000);
                }
            }
        }

        /// <summary>
        /// A left click, or null args from the Open item, shows and restores the window, brings it
        /// to the front and returns to the main view. Other buttons open the WPF context menu at
        /// the mouse if it is not already open, and start the seven-second auto-close timer from a
        /// background thread. The attribute lets the catch block also handle corrupted-state
        /// exceptions under .NET Framework. A non-null argument that is not a Forms MouseEventArgs
        /// throws in the cast and is logged.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        private void NotifyIconOnClick(object sender, EventArgs e)
        {
            try
            {
                var windowInteropHelper = new WindowInteropHelper(this);
                var windowHandle = windowInteropHelper.Handle;

                if (e == null || ((System.Windows.Forms.MouseEventArgs)e).Button == System.Windows.Forms.MouseButtons.Left)
                {
                    Show();
                    if (WindowState != WindowState.Normal)
                    {
                        WindowState = WindowState.Normal;
                    }
                    WinApi.SetForegroundWindow(windowHandle);
                    OnPerformBack();
                }
                else
                {
                    if (contextMenu.IsOpen == false)
                    {
                        contextMenu.Placement = PlacementMode.Mouse;
                        contextMenu.IsOpen = true;
                        // Stopping first discards the countdown of an earlier opening before
                        // StartBgThread starts the timer again.
                        timer.Stop();
                        StartBgThread();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Clicking the balloon turns it off for good: the registry value is set to 0 and the flag
        /// for this session is cleared.
        /// </summary>
        private void OnBalloonTipClicked(Object sender, EventArgs e)
        {
            RegistryHandler.WriteBaseKey("MinimizeSystemTrayNotification", 0, RegistryRootKey);
            ApplicationSetter.ShowMinimizeNotification = false;
        }

        /// <summary>
        /// Restores the explicitly saved layout on each display. SetAppPartition only acts when the
        /// saved display-set key equals the current one, and the per-display result is not used.
        /// </summary>
        private void RestoreSavedLayoutClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "Restore Saved partition Click");
                foreach (var monitor in mainWindowViewModel.DisplayDetails)
                {
                    bool returnResult = SetAppPartition(monitor);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Saves each display's current unsaved layout as its explicit saved layout, together with
        /// the current display-set key that RestoreSavedLayoutClick later checks.
        /// </summary>
        private void SaveCurrentlayoutItemClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "Save current lay out click");
                foreach (var monitor in mainWindowViewModel.DisplayDetails)
                {
                    SetPartitionAppList(monitor);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds autoRestoreKey from all displays: serials A1 and ' B2 ' give A1#B2#, and no
        /// displays give an empty key. A null serial throws, is logged, and leaves the key with
        /// only the serials before it.
        /// </summary>
        private void SetAutoRestoreKey()
        {
            autoRestoreKey = string.Empty;
            try
            {
                foreach (var monitor in mainWindowViewModel.DisplayDetails)
                {
                    autoRestoreKey = autoRestoreKey + (monitor.SerialNum.Trim() + "#");
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the monitor's unsaved layout to PARTITIONAPPLIST and the current display-set key
        /// to SaveRestoreKey. The key is written once per display, always with the same value.
        /// </summary>
        private void SetPartitionAppList(MonitorDetail monitorDetail)
        {
            RegistryHandler.Write(monitorDetail.SerialNum, "PARTITIONAPPLIST", monitorDetail.UnSavedPartitionIDDetails, RegistryRootKey);
            RegistryHandler.WriteBaseKey("SaveRestoreKey", autoRestoreKey, RegistryRootKey);
            _logger.WriteLog(EventLevel.Informational, "Saved Current Partition lay out :" + monitorDetail.UserFriendlyName + " -> : " + monitorDetail.UnSavedPartitionIDDetails);
        }

        /// <summary>
        /// Adds Off, then On, under the auto-restore item. GetAutoRestoreSubMenuStatus sets which
        /// one is checked.
        /// </summary>
        private void FillAutoRestoreSubMenu()
        {
            try
            {
                menuItemOn = new MenuItem();
                menuItemOn.Header = AppResources.On;
                menuItemOn.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
                menuItemOn.Height = 30;
                menuItemOn.Click += AutoRestoreItemOnClick;

                menuItemOff = new MenuItem();
                menuItemOff.Header = AppResources.Off;
                menuItemOff.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
                menuItemOff.Height = 30;
                menuItemOff.Click += AutoRestoreItemOffClick;

                autorestoreItem.Items.Add(menuItemOff);
                autorestoreItem.Items.Add(menuItemOn);

            }
            catch (Exception exp)
            {
                _logger.LogException(exp);
            }
        }

        /// <summary>
        /// Stores the choice, then reads it back from the registry to set the check marks, so the
        /// menu shows what was actually saved.
        /// </summary>
        private void AutoRestoreItemOnClick(Object sender, RoutedEventArgs e)
        {
            SetRestorePartitionStatus(true);
            GetAutoRestoreSubMenuStatus();
        }

        /// <summary>
        /// Writes True or False, the bool's ToString text, which GetRestorePartitionStatus reads
        /// back.
        /// </summary>
        internal void SetRestorePartitionStatus(Boolean IsAutoRestorePartitionEnabled)
        {
            RegistryHandler.WriteBaseKey("EnabledRestorPartition", IsAutoRestorePartitionEnabled.ToString(), RegistryRootKey);
            _logger.WriteLog(EventLevel.Informational, String.Format("Set Auto Restore Partition Status,Saving : -> : {0}", IsAutoRestorePartitionEnabled));
        }

        private void AutoRestoreItemOffClick(Object sender, RoutedEventArgs e)
        {
            SetRestorePartitionStatus(false);
            GetAutoRestoreSubMenuStatus();
        }

        /// <summary>
        /// A missing or empty value, or exactly False, means off; any other text means on. The
        /// comparison is case-sensitive.
        /// </summary>
        internal Boolean GetRestorePartitionStatus()
        {
            Boolean returnVal = false;
            String result = RegistryHandler.ReadBaseKey("EnabledRestorPartition", RegistryRootKey);
            if (string.IsNullOrEmpty(result) || result.Equals("False"))
            {
                returnVal = false;
            }
            else
            {
                returnVal = true;
            }
            _logger.WriteLog(EventLevel.Informational, String.Format("Inside GetRestorePartitionStatus : -> : {0}", returnVal));
            return returnVal;
        }

        private void GetAutoRestoreSubMenuStatus()
        {
            if (GetRestorePartitionStatus())
            {
                menuItemOn.IsChecked = true;
                menuItemOff.IsChecked = false;
            }
            else
            {
                menuItemOn.IsChecked = false;
                menuItemOff.IsChecked = true;
            }
        }

        /// <summary>
        /// Runs on the thread pool after a display loads. It rebuilds the display-set key and
        /// updates the menu check marks on the UI thread. For each display not yet restored this
        /// session, it loads the saved layouts from the registry and makes sure an entry for the
        /// current key exists. When auto-restore is on and that entry has data, it moves the
        /// windows back and marks the display restored. Clearing UnSavedPartitionIDDetails at the
        /// end means later drops start a fresh list. Displays already restored are skipped.
        /// </summary>
        private void ExecuteAutoRestorTask()
        {

            SetAutoRestoreKey();

            this.Dispatcher.InvokeAsync(() =>
            {
                GetAutoRestoreSubMenuStatus();
            });

            bool isEnabledAutoRestore = GetRestorePartitionStatus();//check where autorestore is enabled
            foreach (MonitorDetail monitor in mainWindowViewModel.DisplayDetails)
            {
                if (!mainWindowViewModel.PartitonRestoredList.Contains(monitor.SerialNum))
                {
                    String RestoreData = RegistryHandler.Read(monitor.SerialNum, "AutoRestoreAppList", RegistryRootKey);
                    if (!string.IsNullOrEmpty(RestoreData))
                    {
                        // When the registry has nothing, the display keeps its existing
                        // AutoRestoreCollection, which must already be non-null for the next line.
                        monitor.AutoRestoreCollection = JsonConvert.DeserializeObject<Dictionary<string, string>>(RestoreData);
                    }
                    // A display set seen for the first time gets an empty entry. Only a later drop
                    // writes it to the registry.
                    if (!monitor.AutoRestoreCollection.ContainsKey(autoRestoreKey))
                    {
                        monitor.AutoRestoreCollection.Add(autoRestoreKey, string.Empty);
                    }

                    monitor.UnSavedPartitionIDDetails = monitor.AutoRestoreCollection[autoRestoreKey];
                    if (isEnabledAutoRestore && !String.IsNullOrEmpty(monitor.UnSavedPartitionIDDetails))
                    {
                        _logger.WriteLog(EventLevel.Informational, "Monitor: " + monitor.UserFriendlyName + " AutoRestore data: " + monitor.UnSavedPartitionIDDetails + " ");
                        SetAppPartition(monitor, true);
                        // Recorded only when a restore ran, so a display with auto-restore off or
                        // no data is checked again on the next load.
                        mainWindowViewModel.PartitonRestoredList.Add(monitor.SerialNum);
                    }
                    monitor.UnSavedPartitionIDDetails = string.Empty;
                }
            }

        }

        /// <summary>
        /// Moves saved windows back into their partitions for one display. Auto-restore uses the
        /// layout already loaded into UnSavedPartitionIDDetails. A manual restore reads
        /// PARTITIONAPPLIST, but only when SaveRestoreKey equals the current key; otherwise it
        /// returns false. Each #title|exe|rectJson entry moves the window found by its title into
        /// the deserialized rectangle, after one fetch of the window list. The return value is the
        /// result of the last move. A bad entry throws, stops the remaining moves and returns
        /// false.
        /// </summary>
        private bool SetAppPartition(MonitorDetail model, Boolean isAutoRestore = false)
        {
            _logger.WriteLog(EventLevel.Informational, "Inside SetAppPartition of " + model.UserFriendlyName);
            bool returnval = false;
            String autoRestorePartitionDetails = String.Empty;
            try
            {
                if (isAutoRestore)
                {
                    autoRestorePartitionDetails = model.UnSavedPartitionIDDetails;
                }
                else
                {
                    // SaveRestoreKey is written by SetPartitionAppList when a layout is saved.
                    String saveRestore = RegistryHandler.ReadBaseKey("SaveRestoreKey", RegistryRootKey);
                    if (saveRestore == autoRestoreKey)
                    {
                        String savedPartitionIdLayoutDetails = RegistryHandler.Read(model.SerialNum, "PARTITIONAPPLIST", RegistryRootKey);
                        if (!string.IsNullOrEmpty(savedPartitionIdLayoutDetails))
                        {
                            autoRestorePartitionDetails = savedPartitionIdLayoutDetails;
                            _logger.WriteLog(EventLevel.Informational, "Monitor " + model.UserFriendlyName + " Restore App Data: " + autoRestorePartitionDetails);
                        }
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Informational, "saveRestoreKey not matching: " + saveRestore);
                        return returnval;
                    }
                }
                if (!String.IsNullOrEmpty(autoRestorePartitionDetails))
                {
                    string[] partitionApps = autoRestorePartitionDetails.Split('#');
                    if (partitionApps != null)
                    {
                        _displayHandler.GetDesktopWindowHandlesAndTitles();
                        foreach (string app in partitionApps)
                        {
                            // Skips the empty piece before the first # and any text without
                            // fields.
                            if ((app != "" || !String.IsNullOrEmpty(app)) && (app.Contains('|')))
                            {
                                string[] detail = app.Split('|');
                                // Field 0 is the window title. The exe path in field 1 is not used
                                // for the move.
                                string exeNameOrWindowTitle = Uri.UnescapeDataString(detail[0]);
                                // Field 2 is the rectangle JSON written by
                                // _displayHandler_OnWindowDropped.
                                PartitionRectModel partitionRect = JsonConvert.DeserializeObject<PartitionRectModel>(detail[2]);
                                _logger.WriteLog(EventLevel.Informational, "Calling MoveAppToPartition  " + exeNameOrWindowTitle);
                                returnval = _displayHandler.MoveAppToPartition(exeNameOrWindowTitle, partitionRect);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                returnval = false;
                _logger.LogException(ex);
            }

            return returnval;
        }

        /// <summary>
        /// Adds four icon-only items, each loading a PNG from Assets\ContextMenu beside the
        /// executing assembly. The click handlers below map them to partition ids: full 1, half 2,
        /// left third 4, right third 3.
        /// </summary>
        private void FillCommonPartitionLayouts()
        {
            MenuItem fullPartition = new MenuItem();
            fullPartition.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            fullPartition.Height = 30;
            string Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string fullPartitionImage = Path + "\\Assets\\ContextMenu\\desktop_partition_full.png";
            System.Windows.Controls.Image fullItem = new System.Windows.Controls.Image();
            fullItem.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(fullPartitionImage, UriKind.RelativeOrAbsolute));
            fullItem.Width = 20;
            fullPartition.Header = fullItem;
            fullPartition.Click += CommonPartitionFullClick;

            MenuItem halfPartiton = new MenuItem();
            halfPartiton.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            halfPartiton.Height = 30;
            string halfPartitionImage = Path + "\\Assets\\ContextMenu\\desktop_partition_vertical-half.png";
            System.Windows.Controls.Image halfItem = new System.Windows.Controls.Image();
            halfItem.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(halfPartitionImage, UriKind.RelativeOrAbsolute));
            halfItem.Width = 20;
            halfPartiton.Header = halfItem;
            halfPartiton.Click += CommonPartitionHalfClick;

            MenuItem leftPartition = new MenuItem();
            leftPartition.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            leftPartition.Height = 30;
            string leftPartitionImage = Path + "\\Assets\\ContextMenu\\desktop_partition_vertical-left-third.png";
            System.Windows.Controls.Image leftItem = new System.Windows.Controls.Image();
            leftItem.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(leftPartitionImage, UriKind.RelativeOrAbsolute));
            leftItem.Width = 20;
            leftPartition.Header = leftItem;
            leftPartition.Click += CommonPartitionLeftClick;

            MenuItem rightPartition = new MenuItem();
            rightPartition.Style = this.FindResource("MenuItemStyle") as System.Windows.Style;
            rightPartition.Height = 30;
            string rightPartitionImage = Path + "\\Assets\\ContextMenu\\desktop_partition_vertical-right-third.png";
            System.Windows.Controls.Image rightItem = new System.Windows.Controls.Image();
            rightItem.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(rightPartitionImage, UriKind.RelativeOrAbsolute));
            rightItem.Width = 20;
            rightPartition.Header = rightItem;
            rightPartition.Click += CommonPartitionRightClick;

            partitionItems.Items.Add(fullPartition);
            partitionItems.Items.Add(halfPartiton);
            partitionItems.Items.Add(leftPartition);
            partitionItems.Items.Add(rightPartition);
        }

        /// <summary>
        /// Right third maps to id 3 and left third to id 4.
        /// </summary>
        private void CommonPartitionRightClick(object sender, RoutedEventArgs e)
        {
            ShowCommonPartitions(3);
        }

        private void CommonPartitionLeftClick(object sender, RoutedEventArgs e)
        {
            ShowCommonPartitions(4);
        }

        private void CommonPartitionHalfClick(object sender, RoutedEventArgs e)
        {
            ShowCommonPartitions(2);
        }

        private void CommonPartitionFullClick(object sender, RoutedEventArgs e)
        {
            ShowCommonPartitions(1);
        }

        /// <summary>
        /// Cleans up in order. The calibration reminder is saved while _monitorDetail still holds
        /// the serial, soft-light is signalled, and the view model closes. The tray icon is hidden
        /// so it does not stay in the notification area, the static power event is released, and
        /// the display handler is deinitialized. Every other app window is then closed. Windows are
        /// compared by Name, so one with the same Name as this window is skipped. Exceptions are
        /// logged and never cancel the close.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                SaveCalibrationReminderState();
                WeakReferenceMessenger.Default.Send(new EnhanceLightSoftLight(true));
                mainWindowViewModel.OnMainWindowClosing();
                notifyIcon.Visible = false;
                // SystemEvents is static. Without this removal it would keep this window
                // referenced, and the handler would still be called after the close.
                SystemEvents.PowerModeChanged -= OnPowerModeChanged;
                _displayHandler.DeInitialize();
                foreach (Window window in Application.Current.Windows)
                {
                    if (!window.Name.Equals(this.Name))
                    {
                        window.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.LogException(exp);
            }
        }

        /// <summary>
        /// Sets the seven-second interval and starts the tray menu timer. System.Timers.Timer
        /// repeats, so TimerElapsed keeps firing every seven seconds and closes the menu whenever
        /// it is open, until NotifyIconOnClick stops the timer.
        /// </summary>
        private void RunTimer()
        {
            timer.Interval = 7000;
            timer.Elapsed -= TimerElapsed;
            timer.Elapsed += TimerElapsed;
            timer.Start();
        }

        /// <summary>
        /// Elapsed arrives on a thread-pool thread, so the WPF menu is closed through the
        /// dispatcher. Any exception here is ignored.
        /// </summary>
        private void TimerElapsed(Object sender, ElapsedEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(() =>
                 {
                     if (contextMenu.IsOpen == true)
                     {
                         contextMenu.IsOpen = false;
                     }
                 });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The thread only configures and starts the timer, then ends. IsBackground keeps it from
        /// holding the process open.
        /// </summary>
        private void StartBgThread()
        {
            Thread thread = new Thread(RunTimer);
            thread.IsBackground = true;
            thread.Name = "HPDCThread";
            thread.Start();
        }

        /// <summary>
        /// Masks and blurs the main area and the menu bar with radius 5. RemoveBlurEffect is its
        /// counterpart.
        /// </summary>
        internal void AddBlurEffect()
        {
            GridViewHolderMask.Visibility = Visibility.Visible;
            Panel.SetZIndex(GridViewHolderMask, 1);
            BlurEffect blur = new BlurEffect();
            blur.Radius = 5;
            GridViewHolder.Effect = blur;
            MenuBarGrid.Effect = blur;
        }

        /// <summary>
        /// Undoes AddBlurEffect: it hides the mask, lowers it to z-index 0, and sets a zero-radius
        /// blur rather than removing the effect.
        /// </summary>
        internal void RemoveBlurEffect()
        {
            GridViewHolderMask.Visibility = Visibility.Collapsed;
            Panel.SetZIndex(GridViewHolderMask, 0);
            BlurEffect blur = new BlurEffect();
            blur.Radius = 0;
            GridViewHolder.Effect = blur;
            MenuBarGrid.Effect = blur;
        }

        /// <summary>
        /// PreviewKeyDown tunnels from the window downward, so these shortcuts are seen before
        /// focused controls get the key, and Handled stops the key there. The soft-light toggle
        /// needs an overlay on the tracked display and sends that overlay's current visibility.
        /// Brightness keys change brightness by 5. The soft-light and brightness checks are
        /// independent, so a key that matches both runs both. RegisterEnhanceLightEvent also calls
        /// this with forwarded keys.
        /// </summary>
        private void MainWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == CommonShortCut.softLightShortCutkey && e.KeyboardDevice.Modifiers == CommonShortCut.softLightShortCutModifier &&
                   _monitorDetail.OverlayLighting != null)
                {
                    e.Handled = true;
                    WeakReferenceMessenger.Default.Send(new EnhanceLightMessageModel { EnhanceLightVisibility = ((OverlayLighting)(object)_monitorDetail.OverlayLighting)?.Visibility ?? Visibility.Hidden});
                }

                if (e.Key == CommonShortCut.DecreaseBrightnessKey && e.KeyboardDevice.Modifiers == CommonShortCut.DecreaseBrightnessModifier)
                {
                    AdjustBrightness(-5);
                    e.Handled = true;
                }
                else if (e.Key == CommonShortCut.IncreaseBrightnessKey && e.KeyboardDevice.Modifiers == CommonShortCut.IncreaseBrightnessModifier)
                {
                    AdjustBrightness(5);
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }
        /// <summary>
        /// Forwards key presses carried by EnhanceLightKeyDownMessage into the same shortcut
        /// handling. The messenger holds this window weakly. Reset in CreateFeatureCardsAsync
        /// removes the registration, so it has to be made again after that for forwarding to keep
        /// working.
        /// </summary>
        public void RegisterEnhanceLightEvent()
        {
            WeakReferenceMessenger.Default.Register<EnhanceLightKeyDownMessage>(this, (r, m) =>
              {
                  MainWindowPreviewKeyDown(m.Sender, m.PressedKey);
              });

        }

        /// <summary>
        /// Clamps the result to 0..100: a current value of 98 plus 5 sends 100, and 3 minus 5 sends
        /// 0. The new value is only sent as a message; curBrightnessValue is not updated here.
        /// </summary>
        private void AdjustBrightness(int increment)
        {
            var brightness = BrightnessViewModel.curBrightnessValue + increment;
            brightness = Math.Max(0, Math.Min(100, brightness));
            WeakReferenceMessenger.Default.Send(new FeatureValueChangedMessage { Feature = VcpFunction.LUMINANCE, Value = brightness });
        }

        /// <summary>
        /// Creates one soft-light overlay for each display that lacks one, locking DisplayDetails
        /// while it iterates. The device name is cut before \Monitor to find the matching screen;
        /// for example \\.\DISPLAY1\Monitor0 becomes \\.\DISPLAY1. Displays with a null device name
        /// get no overlay. If a display has a saved SOFTLIGHTSTRING, its overlay is restored and
        /// shown at once.
        /// </summary>
        public void FillEnhanceLightWindow() // Need to register for the application to trigger shortcut key
        {
            _logger.WriteLog(EventLevel.Informational, "FillEnhanceLightWindow");
            lock (mainWindowViewModel.DisplayDetails)
            {
                foreach (MonitorDetail monitorDetail in mainWindowViewModel.DisplayDetails)
                {
                    if (monitorDetail.OverlayLighting == null)
                    {
                        string deviceName = monitorDetail.DeviceName;
                        if (deviceName != null)
                        {
                            int index = deviceName.IndexOf("\\Monitor", System.StringComparison.Ordinal);
                            if (index != -1)
                            {
                                deviceName = deviceName.Substring(0, index);
                            }
                            monitorDetail.OverlayLighting = new OverlayLighting(Helpers.Utilities.GetMonitor(deviceName));
                            if (RegistryHandler.CheckKeyNameExistance(monitorDetail.SerialNum, "SOFTLIGHTSTRING", RegistryRootKey))
                            {
                                RestoreSoftLightWindow(monitorDetail);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses type|value|opacity|r|g|b and redraws the overlay. The first color byte is 255
        /// minus opacity, so opacity 55 gives 200, and results outside 0..255 wrap when cast to
        /// byte. Left also sets the right side and top also sets the bottom, with the same color
        /// and size. Each style sets its center opacity to 0. A bad number throws, is logged, and
        /// the overlay is not shown. An unparsable type leaves lightType at the enum's default
        /// value.
        /// </summary>
        private void RestoreSoftLightWindow(MonitorDetail monitorDetail)
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "Soft Light Window Restore on app start for " + monitorDetail.UserFriendlyName);
                var data = RegistryHandler.Read(monitorDetail.SerialNum, "SOFTLIGHTSTRING", RegistryRootKey);
                if (!String.IsNullOrEmpty(data))
                {
                    String[] parameters = data.Split('|');
                    int value = Int32.Parse(parameters[1]);
                    int opacity = Int32.Parse(parameters[2]);
                    byte r = Byte.Parse(parameters[3]);
                    byte g = Byte.Parse(parameters[4]);
                    byte b = Byte.Parse(parameters[5]);
                    int RedGreenBluePercentage = 255 - opacity;
                    Enum.TryParse(parameters[0], out LightType lightType);
                    _logger.WriteLog(EventLevel.Informational, $"Soft Light Window Restore Light type {lightType}");
                    switch (lightType)
                    {
                        case LightType.LeftRight:
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateLeftColor((byte)RedGreenBluePercentage, r, g, b);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateRightColor((byte)RedGreenBluePercentage, r, g, b);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateLightWidth(value, value);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateCenterOfLeftAndRightOpacity(0);
                            break;
                        case LightType.TopBottam:
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateTopColor((byte)RedGreenBluePercentage, r, g, b);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateBottomColor((byte)RedGreenBluePercentage, r, g, b);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateLightHeight(value, value);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateCenterOfTopAndBottomOpacity(0);
                            break;
                        case LightType.Border:
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateBorderColor((byte)RedGreenBluePercentage, r, g, b);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateBorderThickness(value);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateCenterOfBorderOpacity(0);
                            break;
                        case LightType.Ring:
                            // The ring diameter is three quarters of the larger working-area side,
                            // using integer division: 1920 by 1040 gives 1920 * 3 / 4 = 1440.
                            int? ringdiameter =  ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.Screen.WorkingArea.Height >
                                                 ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.Screen.WorkingArea.Width
                                ? ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.Screen.WorkingArea.Height * 3 / 4
                                : ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.Screen.WorkingArea.Width * 3 / 4;
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateRingColor((byte)RedGreenBluePercentage, r, g, b);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateRingThickness(value);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateRingDiameter(ringdiameter);
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateCenterOfRingOpacity(0);
                            break;
                    }

                    ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.UpdateOverLayVisibility(lightType);
                    ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.Show();
                    _logger.WriteLog(EventLevel.Informational, $"Soft Light Window Restore Completed");
                }
                else
                {
                    _logger.WriteLog(EventLevel.Warning, "Soft Light Window Restore string empty for " + monitorDetail.UserFriendlyName);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Registers DeviceNotifyCallback for suspend and resume through
        /// PowerRegisterSuspendResumeNotification. A non-zero result is logged, and the app goes on
        /// without these callbacks. The callback delegate is kept in a field for as long as the
        /// window lives.
        /// </summary>
        private void RegisterPowerNotification()
        {
            IntPtr devicePowerSettingHandle = new IntPtr();

            DeviceNotifySubscribeParameters notifySubscribeSettings = new DeviceNotifySubscribeParameters();
            deviceNotifyCallbackRoutine = new PowerStatus.DeviceNotifyCallbackRoutine(DeviceNotifyCallback);
            notifySubscribeSettings.Callback = deviceNotifyCallbackRoutine;
            notifySubscribeSettings.Context = IntPtr.Zero;
            IntPtr pointerToSettings = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                System.Runtime.InteropServices.Marshal.SizeOf(notifySubscribeSettings));
            System.Runtime.InteropServices.Marshal.StructureToPtr(notifySubscribeSettings, pointerToSettings, false);
            uint result = PowerStatus.PowerRegisterSuspendResumeNotification(PowerStatus.DeviceNotifyCallback, ref notifySubscribeSettings, ref devicePowerSettingHandle);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pointerToSettings);
            if (result != 0)
            {
                _logger.WriteLog(EventLevel.Informational, "Error registering for power notifications: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error());
                return;
            }
            _logger.WriteLog(EventLevel.Informational, "Successfully Registered for power notifications!");
        }

        /// <summary>
        /// Only automatic resume triggers an action. On the camera or enhance-light tab, with the
        /// window not minimized, it sets ResumeFromSleep and IsCameraTabSelected, then sends
        /// IsCameraTabChanged false and IsPivotChanged true. Every other type is only logged. The
        /// method returns 0 in all cases.
        /// </summary>
        int DeviceNotifyCallback(System.IntPtr context, int type, System.IntPtr setting)
        {
            _logger.WriteLog(EventLevel.Informational, "Device notify callback called: ");
            switch (type)
            {
                case PBT_APMPOWERSTATUSCHANGE:
                    _logger.WriteLog(EventLevel.Informational, "\tPower status has changed.");
                    break;
                case PBT_APMRESUMEAUTOMATIC:
                    try
                    {
                        if (ApplicationSetter.SelectedMenu == MenuTab.Camera || ApplicationSetter.SelectedMenu == MenuTab.EnhancedLight)
                        {
                            if (!ApplicationSetter.IsMinimized)
                            {
                                ApplicationSetter.ResumeFromSleep = true;
                                ApplicationSetter.IsCameraTabSelected = true;
                                WeakReferenceMessenger.Default.Send(new CameraMessageModel { IsCameraTabChanged = false });
                                WeakReferenceMessenger.Default.Send(new ModernStandbyMessageModel { IsPivotChanged = true });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogException(ex);
                    }
                    _logger.WriteLog(EventLevel.Informational, "\tOperation is resuming automatically from a low-power state." +
                        "This message is sent every time the system resumes.");
                    break;
                case PBT_APMRESUMESUSPEND:
                    _logger.WriteLog(EventLevel.Informational, "\tOperation is resuming from a low-power state." +
                        "This message is sent after PBT_APMRESUMEAUTOMATIC if the resume is triggered by user input, such as pressing a key.");
                    break;
                case PBT_APMSUSPEND:
                    _logger.WriteLog(EventLevel.Informational, "\tSystem is suspending operation at Device Notify Callback ");
                    break;
                case PBT_POWERSETTINGCHANGE:
                    _logger.WriteLog(EventLevel.Informational, "\tA power setting change event has been received. ");
                    break;
                default:
                    _logger.WriteLog(EventLevel.Informational, "unknown");
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Chooses the firmware download base from the FWUPDATETYPE value under HKEY_CURRENT_USER:
        /// 0 production, 1 development, 2 staging. The production base is set first, so a missing
        /// value (default -1) or any other number keeps it. If reading or casting the value fails,
        /// firmwaremode stays 0 and production is chosen again.
        /// </summary>
        private void InitializeFWServerPath()
        {
            ApplicationSetter.BaseFtpPath = new UriBuilder("https://firmware.example/displays/");

            try
            {
                var firmwaremode = 0;
                try
                {
                    firmwaremode = (int)RegistryHandler.GetRegistryValue("HKEY_CURRENT_USER\\" + RegistryRootKey, "FWUPDATETYPE", -1);
                }
                catch (Exception e)
                {
                    _logger.LogException(e);
                }
                switch (firmwaremode)
                {
                    case 0:
                        _logger.WriteLog(EventLevel.Informational, $"Prod mode values are using for FTP!");
                        ApplicationSetter.BaseFtpPath = new UriBuilder("https://firmware.example/displays/");
                        break;
                    case 1:
                        _logger.WriteLog(EventLevel.Informational, $"Dev mode values are using for FTP!");
                        ApplicationSetter.BaseFtpPath = new UriBuilder("https://firmware-dev.example/displays/");
                        break;
                    case 2:
                        _logger.WriteLog(EventLevel.Informational, $"Stage mode values are using for FTP!");
                        ApplicationSetter.BaseFtpPath = new UriBuilder("https://firmware-stg.example/displays/");
                        break;
                }
            }

            catch (Exception exp)
            {
                _logger.LogException(exp);
                _logger.WriteLog(EventLevel.Informational, "PRODUCTION mode values are using for FTP!");
            }
            _logger.WriteLog(EventLevel.Informational, $"FTP Base URL initialized as :{ApplicationSetter.BaseFtpPath}");
        }

        /// <summary>
        /// Follows the same restore steps as a tray left-click, but does not return from a
        /// sub-page.
        /// </summary>
        internal void ShowMainWindow()
        {
            try
            {
                var windowInteropHelper = new WindowInteropHelper(this);
                var windowHandle = windowInteropHelper.Handle;
                Show();
                if (WindowState != WindowState.Normal)
                {
                    WindowState = WindowState.Normal;
                }
                WinApi.SetForegroundWindow(windowHandle);
            }

            catch (Exception exp)
            {
                _logger.LogException(exp);
            }
        }

        /// <summary>
        /// Restores the window only when it is minimized or hidden. Activating it and toggling
        /// Topmost then raise it above other windows.
        /// </summary>
        public void BringToForeground()
        {
            if (WindowState == WindowState.Minimized || Visibility == Visibility.Hidden)
            {
                Show();
                WindowState = WindowState.Normal;
            }
            // According to some sources these steps gurantee that an app will be brought to foreground.
            Activate();
            Topmost = true;
            Topmost = false;
            Focus();
        }

        /// <summary>
        /// Saves the calibration reminder as JSON in the tracked display's REMINDERSTATUS value.
        /// Nothing is written when there is no reminder.
        /// </summary>
        private void SaveCalibrationReminderState()
        {
            try
            {
                if (ApplicationSetter.Reminder != null)
                {
                    _logger.WriteLog(EventLevel.Informational, "Writing reminder data to registry");
                    string rminderData = JsonConvert.SerializeObject(ApplicationSetter.Reminder);
                    RegistryHandler.Write(_monitorDetail.SerialNum, "REMINDERSTATUS", rminderData, RegistryRootKey);
                }
            }
            catch (Exception ex)
            {
                _logger.LogException("Exception occured from " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// On resume, clears IsRestoredEnhancedLightOverlay so the next LoadMonitorView runs
        /// FillEnhanceLightWindow again, and closes each visible overlay on the UI thread. Suspend
        /// is only logged, and other modes are ignored.
        /// </summary>
        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            PowerModes mode = e.Mode;
            if (mode == PowerModes.Resume)
            {
                _logger.WriteLog(EventLevel.Warning, "Resume From Sleep Detected!!!!!!");
                ApplicationSetter.IsRestoredEnhancedLightOverlay = false;
                foreach (MonitorDetail monitorDetail in mainWindowViewModel.DisplayDetails)
                {
                    if (((OverlayLighting)monitorDetail.OverlayLighting)?.Visibility == Visibility.Visible)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _logger.WriteLog(EventLevel.Informational, "Monitor Reenumeration closing enhance light window");
                            ((OverlayLighting)(object)monitorDetail.OverlayLighting)?.Close();
                        });
                    }
                }
            }
            else if (mode == PowerModes.Suspend)
            {
                _logger.WriteLog(EventLevel.Warning, "System going to Sleep mode!!!!!!");
            }

        }
        /// <summary>
        /// Only a toast whose argument is exactly Launch brings the window back. BeginInvoke moves
        /// the work to the UI thread. Topmost is set and then cleared around the restore to raise
        /// the window.
        /// </summary>
        private void ToastNotificationManagerCompat_OnActivated(ToastNotificationActivatedEventArgsCompat e)
        {
            string Argument = e.Argument;
            if (Argument == "Launch")
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        Show();
                        Topmost = true;
                        if (WindowState != WindowState.Normal)
                        {
                            WindowState = WindowState.Normal;
                        }

                        Topmost = false;
                    }
                    catch (Exception exp)
                    {
                        _logger.LogException(exp);
                    }
                }), null);
            }
        }
        #endregion
    }
}
