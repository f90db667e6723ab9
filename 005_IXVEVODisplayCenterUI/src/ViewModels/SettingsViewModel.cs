/*
 * Backs the settings page: the theme choice, the start-up and tray options, and whether the soft
 * light card is shown. The constructor fills the backing fields from the AutoSettingsHelper and
 * the current theme without going through the setters, so nothing is written back at start-up. It
 * then checks monitor support on a background task. InitializeViewModelAsync later reloads the
 * tray notification value from the registry, and the auto-start state from the helper, through the
 * setters. From then on, the AutoStart and tray setters write a changed value to the
 * AutoSettingsHelper, and the theme setter applies the theme, each before raising its change
 * notification.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// View model for the settings page.
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        #region Private Variables
        /// <summary>
        /// selected theme value.
        /// </summary>
        int selectedTheme;

        /// <summary>
        /// Instance of the display handler interface.
        /// </summary>
        private readonly IDisplayHandler _displayHandler;

        /// <summary>
        /// Monitor detail selected.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;
        /// <summary>
        /// opacity level of system tray notification slider
        /// </summary>
        private double notifyOpacity = 1.0;

        /// <summary>
        /// soft light visibility
        /// </summary>
        private Visibility softLightVisibility = Visibility.Collapsed;
        #endregion

        #region Syetem Tray Notification Settings
        /// <summary>
        /// checkbox value for notification
        /// </summary>
        private int autoStart;
        /// <summary>
        /// Both tray values are read from AutoSettingsHelper in the constructor and written back to
        /// it by their setters.
        /// </summary>
        private int systemTrayNotification;
        /// <summary>
        /// A value of 0 forces the notification value to 0 and dims its control to 0.3 opacity,
        /// both at construction and whenever the setter receives 0.
        /// </summary>
        private  int systemTrayMinimize;
        #endregion

        #region Instance Class
        /// <summary>
        /// Instance of the class that handles user settings.
        /// </summary>
        private IXVEVO.DisplayCenter.UI.Helpers.AutoSettingsHelper AutoSetting
        {
            get;
            set;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// System Tray Notification checkbox value
        /// </summary>
        /// 
        public int AutoStart
        {
            get
            {
                return autoStart;
            }
            set
            {
                // The equality check means that when InitializeViewModelAsync assigns the
                // refreshed status, the helper is written only if the value differs from the
                // field.
                if (value != autoStart)
                {
                    autoStart = value;
                    AutoSetting.AutoStart = value;
                    OnPropertyRaised("AutoStart");
                }
            }
        }
        /// <summary>
        /// Selected theme value.
        /// </summary>
        public int SelectedTheme
        {
            get
            {
                return selectedTheme;
            }

            set
            {
                // -1 is ignored, so a cleared selection keeps the current theme instead of casting
                // -1 to a ThemeType.
                if ((value != selectedTheme) && (value != -1))
                {
                    selectedTheme = value;
                    // The theme is applied and the message sent before the notification, so
                    // anything reacting to SelectedTheme finds the new theme already active.
                    SetTheme(value);
                    OnPropertyRaised("SelectedTheme");
                }
            }
        }
        /// <summary>
        /// Selected system tray notification interval.
        /// </summary>
        public int SystemTrayNotification
        {
            get
            {
                return systemTrayNotification;
            }

            set
            {
                // The guard also keeps the forced 0 from SystemTrayMinimize from writing the
                // helper again when the value is already 0.
                if (systemTrayNotification != value)
                {
                    systemTrayNotification = value;
                    AutoSetting.SelectedSystemTray = value;
                    OnPropertyRaised("SystemTrayNotification");
                }
            }
        }
        /// <summary>
        /// notification opacity value
        /// </summary>
        public double NotifyOpacity
        {
            get
            {
                return notifyOpacity;
            }

            set
            {
                notifyOpacity = value;
                OnPropertyRaised("NotifyOpacity");
            }
        }
        /// <summary>
        /// Selected system tray minimize interval.
        /// </summary>
        public int SystemTrayMinimize
        {
            get
            {
                return systemTrayMinimize;
            }

            set
            {
                if (systemTrayMinimize != value)
                {
                    systemTrayMinimize = value;
                    AutoSetting.SystemTrayMinimize = value;
                    OnPropertyRaised("SystemTrayMinimize");

                    // Auto adjust system tray notification interval based on when minimize to tray is selected
                    if (systemTrayMinimize == 0)
                    {
                        // Goes through the property, not the field, so the forced 0 is also
                        // written to AutoSetting.SelectedSystemTray and raised to the view.
                        // Example: SystemTrayMinimize changes from 1 to 0 while
                        // SystemTrayNotification is 2; the notification becomes 0 and its control
                        // dims to 0.3.
                        SystemTrayNotification = 0;
                        NotifyOpacity = 0.3;
                    }
                    else
                    {
                        // Any non-zero value restores full opacity but leaves the notification
                        // value as it is.
                        NotifyOpacity = 1.0;
                    }
                }
            }
        }

        /// <summary>
        /// Made visible only when CheckVisibility finds either colour feature supported; it stays
        /// Collapsed otherwise, including when the check throws.
        /// </summary>
        public Visibility SoftLightVisibility
        {
            get { return softLightVisibility; }
            set
            {
                softLightVisibility = value;
                OnPropertyRaised("SoftLightVisibility");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SettingsViewModel(AutoSettingsHelper autoSettingsHelper, IDisplayHandler displayHandler, MonitorDetail monitorDetail)
        {
            selectedTheme = ApplicationSetter.ThemeValue;
            _displayHandler = displayHandler;
            _monitorDetail = monitorDetail;
            AutoSetting = autoSettingsHelper;
            // Fields are assigned directly, so these start-up values are not written back to
            // AutoSettingsHelper and raise no notifications.
            systemTrayNotification = AutoSetting.SelectedSystemTray;
            systemTrayMinimize = AutoSetting.SystemTrayMinimize;
            autoStart = AutoSetting.AutoStart;

            // Only the dimmed case is set here; otherwise the field keeps its 1.0 initializer.
            if (systemTrayMinimize == 0)
            {
                NotifyOpacity = 0.3;
            }
            selectedTheme = ApplicationSetter.ThemeValue;
            // Started without being awaited, so the constructor returns before the monitor answers
            // and SoftLightVisibility changes later. CheckVisibility catches its own exceptions,
            // so none escape the task.
            Task.Run(async () => { await CheckVisibility(); });
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            // The registry value replaces the SelectedSystemTray value the constructor took from
            // the helper.
            string restoreTrayInterval = RegistryHandler.ReadBaseKey("MinimizeSystemTrayNotification", "SOFTWARE\\IXVEVO\\DisplayCenter");
            // A missing or non-numeric value fails to parse and leaves value at 0, so the
            // notification setting falls back to 0.
            _ = Int32.TryParse(restoreTrayInterval, out int value);
            SystemTrayNotification = value;
            // Called before AutoSetting.AutoStart is read, so the property is set from the
            // helper's refreshed status.
            AutoSetting.RefreshAutoStartStatus();
            // Through the setter: if the refreshed value differs from the field, it is stored,
            // written back to the helper and raised to the view.
            AutoStart = AutoSetting.AutoStart;
               

        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Changes the theme when a new theme is selected.
        /// </summary>
        private void SetTheme(int themeValue)
        {
            // The int is cast straight to ThemeType, so the selection value must line up with the
            // enum's values.
            ThemeChanger.ChangeTheme((DisplayCenter.Enums.ThemeType)themeValue);
            // Sent after the switch, so receivers of ThemeChangeMessageModel act on the new theme.
            // WeakReferenceMessenger holds its recipients weakly and does not keep them alive.
            WeakReferenceMessenger.Default.Send(new Model.ThemeChangeMessageModel() { ThemeChange = true });
        }
        /// <summary>
        /// refresh settings card
        /// </summary>
        /// <returns></returns>
        public async Task RefreshSettings()
        {
          try {
                // The check is queued onto the UI dispatcher. Exceptions raised while queuing are
                // swallowed without logging.
                await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    await CheckVisibility();
                }));
            }catch (Exception) 
            {
                // Dont log
            }
          
        }
        /// <summary>
        /// Method to check visibility
        /// </summary>
        /// <returns></returns>
        private async Task CheckVisibility()
        {
            try {
                bool isHWKPlusSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.PREMIUM_COLOUR);
                // The second query is skipped when PREMIUM_COLOUR is supported, since either
                // feature is enough to show the soft light card.
                bool isHWKClassicSupported = isHWKPlusSupported ? true : await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.CLASSIC_COLOUR);
                SoftLightVisibility = isHWKClassicSupported ? Visibility.Visible : Visibility.Collapsed;
            }catch(Exception) {
               // Dont log in console
            }
        }
        #endregion
    }
}
