/*
 * Shows and edits the colour-blindness filter settings of one monitor (on/off, deficiency type,
 * strength), reading and writing them through the display handler keyed by the monitor's serial
 * number. Edits go to the device first, and each bound property keeps a new value only when that
 * write succeeds. UpdateUIVisibility is the shared hub: it reads the platform status and
 * recomputes the page's status-driven flags. It runs after each accepted edit, after the install,
 * update and restart buttons, and from background update checks. The update and restart prompts
 * each move from Inactive to Active to Closed, so a dismissed grid gives way to a smaller button
 * or message. The constructor loads the current settings; InitializeViewModelAsync refreshes them,
 * starts the update check and lays out the page.
 */
using CommunityToolkit.Mvvm.Input;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.SDKBridge.Services;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using EventLevel = System.Diagnostics.Tracing.EventLevel;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class ColorBlindPresetViewModel : ViewModelBase
    {
        #region Member Variables
        /// <summary>
        /// Supplies the serial number passed to every handler call; several calls dereference it
        /// without a null check, so it must not be null.
        /// </summary>
        private readonly MonitorDetail monitorDetail;
        private readonly ILogger logger;
        private readonly IDisplayHandler displayHandler;
        private readonly ColorFilterInstallerService installerService;

        private List<string> types;
        private bool isCFFunctional;
        /// <summary>
        /// Written by background tasks after asking the installer service, and read by
        /// UpdateUIVisibility to decide between the update grid and the update button.
        /// </summary>
        private bool isUpdateAvailable;
        private Visibility serviceVisibility;
        private Visibility restartGridVisibility;
        private Visibility updateButtonVisibility;
        private Visibility updateGridVisibility;
        private Visibility driverGridVisibility;
        /// <summary>
        /// Prompt state for the restart message: Inactive until a restart is first required, Active
        /// while the grid shows, Closed once the user picks restart or later.
        /// </summary>
        private ColorBlindMessageState restartMessagePopup;
        /// <summary>
        /// Same three-step state for the update prompt, driven by isUpdateAvailable instead of the
        /// platform status.
        /// </summary>
        private ColorBlindMessageState updateMessagePopup;
        private readonly object visibilityLock = new object();
        private ColorBlindImage filterImage;
        private Visibility colorShiftStrengthControlVisibility;
        private bool preferredColorShift;
        private bool isColorFilterSubParamsModifiable;
        private string selectedBlindList;
        private int selectedFilterStrength;
        private Visibility restartMessageVisibility;
        #endregion

        #region Public Properties

        public RelayCommand PrevCommand { get; set; }
        public RelayCommand NextCommand { get; set; }
        public RelayCommand InstallClickCommand { get; set; }
        public RelayCommand UpdateClickCommand { get; set; }
        public RelayCommand UpdateLaterButtonCommand { get; set; }
        public RelayCommand RestartButtonCommand { get; set; }
        public RelayCommand RestartLaterButtonCommand { get; set; }

        /// <summary>
        /// Localized type names; SelectedBlindList must hold one of these exact strings for
        /// SetColorBlindFilterType to map it to a filter type.
        /// </summary>
        public List<string> TYPEs
        {
            get { return types; }
            set
            {
                types = value;
                OnPropertyRaised("TYPEs");
            }
        }

        public bool IsCFFunctional
        {
            get { return isCFFunctional; }
            set
            {
                isCFFunctional = value;
                OnPropertyRaised("IsCFFunctional");
            }
        }

        /// <summary>
        /// The image switch and dot indicators have no setters of their own, so this setter raises
        /// their change events itself and mirrors the Image1 choice into ApplicationSetter; setting
        /// the current value again does nothing.
        /// </summary>
        public ColorBlindImage FilterImage
        {
            get => filterImage;
            set
            {
                if (filterImage != value)
                {
                    filterImage = value;
                    ApplicationSetter.CBFirstImageVisibilty = filterImage == ColorBlindImage.Image1;
                    OnPropertyRaised("EnableCircle1");
                    OnPropertyRaised("EnableCircle2");
                    OnPropertyRaised("ColorBlindImageOneVisibility");
                    OnPropertyRaised("ColorBlindImageTwoVisibility");
                }
            }
        }

        public bool EnableCircle1
        {
            get => FilterImage == ColorBlindImage.Image1;
        }

        public bool EnableCircle2
        {
            get => FilterImage == ColorBlindImage.Image2;
        }

        /// <summary>
        /// Inverse of ServiceVisibility; Hidden rather than Collapsed keeps the control's layout
        /// space while the service-missing panel shows.
        /// </summary>
        public Visibility ColorShiftUIControlVisibility
        {
            get => ServiceVisibility != Visibility.Visible ? Visibility.Visible : Visibility.Hidden;
        }

        public Visibility ServiceVisibility
        {
            get { return serviceVisibility; }
            set
            {
                serviceVisibility = value;
                OnPropertyRaised("ServiceVisibility");
                OnPropertyRaised("ColorShiftUIControlVisibility");
            }
        }

        /// <summary>
        /// Shown while the strength control is hidden, which UpdateUIVisibility does when no filter
        /// type is selected.
        /// </summary>
        public Visibility CBSelectPreInfoVisibility
        {
            get => ColorShiftStrengthControlVisibility != Visibility.Visible ? Visibility.Visible : Visibility.Hidden;
        }

        public Visibility ColorShiftStrengthControlVisibility
        {
            get { return colorShiftStrengthControlVisibility; }
            set
            {
                colorShiftStrengthControlVisibility = value;
                OnPropertyRaised("ColorShiftStrengthControlVisibility");
                OnPropertyRaised("CBSelectPreInfoVisibility");
            }
        }


        public Visibility RestartGridVisibility
        {
            get { return restartGridVisibility; }
            set
            {
                restartGridVisibility = value;
                OnPropertyRaised("RestartGridVisibility");
            }
        }

        public Visibility UpdateButtonVisibility
        {
            get { return updateButtonVisibility; }
            set
            {
                updateButtonVisibility = value;
                OnPropertyRaised("UpdateButtonVisibility");
            }
        }

        public Visibility UpdateGridVisibility
        {
            get { return updateGridVisibility; }
            set
            {
                updateGridVisibility = value;
                OnPropertyRaised("UpdateGridVisibility");
            }
        }

        /// <summary>
        /// Inverse of DriverGridVisibility, so the filter controls and the driver-not-ready panel
        /// never show together.
        /// </summary>
        public Visibility ColorFilterControlGridVisibility
        {
            get { return DriverGridVisibility != Visibility.Visible ? Visibility.Visible : Visibility.Hidden; }
        }

        public Visibility DriverGridVisibility
        {
            get { return driverGridVisibility; }
            set
            {
                driverGridVisibility = value;                
                OnPropertyRaised("DriverGridVisibility");
                OnPropertyRaised("ColorFilterControlGridVisibility");
            }
        }

        /// <summary>
        /// The device write happens before the field changes; if it fails or throws, the field
        /// keeps its old value and no change event is raised. UpdateUIVisibility then re-derives
        /// IsColorFilterSubParamsModifiable, which depends on this value.
        /// </summary>
        public bool PreferredColorShift
        {
            get { return preferredColorShift; }
            set
            {
                if (value != preferredColorShift && SetColorBlindFilterStatus(value))
                {
                    preferredColorShift = value;
                    OnPropertyRaised("PreferredColorShift");
                    UpdateUIVisibility();
                }
            }
        }

        public bool IsColorFilterSubParamsModifiable
        {
            get { return isColorFilterSubParamsModifiable; }
            set
            {
                isColorFilterSubParamsModifiable = value;
                OnPropertyRaised("IsColorFilterSubParamsModifiable");
            }
        }

        /// <summary>
        /// Same write-then-commit rule as PreferredColorShift; the localized name is turned into a
        /// filter type inside SetColorBlindFilterType.
        /// </summary>
        public string SelectedBlindList
        {
            get { return selectedBlindList; }
            set
            {
                if (value != selectedBlindList && SetColorBlindFilterType(value))
                {
                    selectedBlindList = value;
                    OnPropertyRaised("SelectedBlindList");
                    UpdateUIVisibility();
                }
            }
        }

        /// <summary>
        /// Same write-then-commit rule; no range check is made here, so the value reaches the
        /// handler unchanged.
        /// </summary>
        public int SelectedFilterStrength
        {
            get { return selectedFilterStrength; }
            set
            {
                if (value != selectedFilterStrength && SetColorBlindFilterStrength(value))
                {
                    selectedFilterStrength = value;
                    OnPropertyRaised("SelectedFilterStrength");
                    UpdateUIVisibility();
                }
            }
        }

        /// <summary>
        /// Visible only for Image1; Image2 and any other value hide it.
        /// </summary>
        public Visibility ColorBlindImageOneVisibility
        {
            get 
            {
                if (FilterImage != ColorBlindImage.Image1)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }


        public Visibility ColorBlindImageTwoVisibility
        {
            get
            {
                if (FilterImage != ColorBlindImage.Image2)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }


        public Visibility RestartMessageVisibility
        {
            get { return restartMessageVisibility; }
            set
            {
                restartMessageVisibility = value;
                OnPropertyRaised("RestartMessageVisibility");
            }
        }

        #endregion

        /// <summary>
        /// Reads the current filter state from the device into backing fields, so no setter runs
        /// and no device write is made while building the view model.
        /// </summary>
        public ColorBlindPresetViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor)
        {
            // Order of this list sets the order of entries offered to the user.
            types = new List<string>
            {
                Resources.Resources.Deuteranopia, 
                Resources.Resources.Protanopia, 
                Resources.Resources.Tritanopia
            };
            serviceVisibility = Visibility.Hidden;
            restartGridVisibility = Visibility.Hidden;
            updateButtonVisibility = Visibility.Hidden;
            updateGridVisibility = Visibility.Hidden;
            driverGridVisibility = Visibility.Hidden;
            // Placeholder strength that the device reading below replaces.
            selectedFilterStrength = 100;
            restartMessageVisibility = Visibility.Hidden;

            logger = loggerInstance;
            displayHandler = handler;
            monitorDetail = monitor;
            logger.WriteLog(EventLevel.Informational, "Color Blind Preset ViewModel");

            PrevCommand = new RelayCommand(PrevExecute);
            NextCommand = new RelayCommand(NextExecute);
            InstallClickCommand = new RelayCommand(InstallService);
            UpdateClickCommand = new RelayCommand(UpdateService);
            UpdateLaterButtonCommand = new RelayCommand(UpdateLaterButtonExecute);
            RestartButtonCommand = new RelayCommand(RestartButtonExecute);
            RestartLaterButtonCommand = new RelayCommand(RestartLaterButtonExecute);

            // Shared with the handler; used from thread-pool tasks by the install, update and
            // update-check paths.
            installerService = handler.ColorFilterInstallerService;

            displayHandler.GetColorBlindFilterStatus(monitorDetail?.SerialNum, out bool isColorblindFilterEnabled);
            displayHandler.GetColorBlindFilterStrength(monitorDetail?.SerialNum, out int shiftStrength);
            // Passed as an out argument, which the handler fills.
            ColorBlindFilterType selectedType = default;
            displayHandler.GetColorBlindFilterType(monitorDetail.SerialNum, out selectedType);
            preferredColorShift = isColorblindFilterEnabled;
            selectedBlindList = CBTypetoResourceString(selectedType);
            selectedFilterStrength = shiftStrength;

            // Both prompts start Inactive so UpdateUIVisibility can promote them to Active the
            // first time their condition holds.
            restartMessagePopup = ColorBlindMessageState.Inactive;
            updateMessagePopup = ColorBlindMessageState.Inactive;
        }

        /// <summary>
        /// Contains no await, so it runs synchronously. CheckForServiceUpdate only starts a
        /// background task, so the UpdateUIVisibility call here sees the old isUpdateAvailable; the
        /// update grid appears when that task calls UpdateUIVisibility again.
        /// </summary>
        public async override Task InitializeViewModelAsync()
        {
            CheckVisibility();
            CheckForServiceUpdate();
            UpdateUIVisibility();
        }

        /// <summary>
        /// Assigning through the property raises the indicator and image visibility changes.
        /// </summary>
        private void NextExecute()
        {
            FilterImage = FilterImage.Next();
        }

        private void PrevExecute()
        {
            FilterImage = FilterImage.Previous();
        }

        /// <summary>
        /// Runs the download and install on the thread pool so the UI thread is not blocked; the
        /// page is refreshed only on success, and a failed install leaves it as it was.
        /// </summary>
        private void InstallService()
        {
            Task.Run(() =>
            {
                if (installerService.DownloadAndInstall())
                {
                    UpdateUIVisibility();
                }
            });
        }

        /// <summary>
        /// After a successful install, asks again whether an update is still available, then closes
        /// the update prompt. If one remains, the Closed state shows the update button instead of
        /// the grid.
        /// </summary>
        private void UpdateService()
        {
            Task.Run(() =>
            {
                if (installerService.DownloadAndInstall())
                {
                    isUpdateAvailable = installerService.IsUpdateAvailable();
                    UpdateLaterButtonExecute();
                }
            });
        }

        /// <summary>
        /// Marks the update prompt Closed. With an update still available, UpdateUIVisibility then
        /// shows UpdateButtonVisibility and hides UpdateGridVisibility; Closed is never reset, so
        /// the grid does not come back.
        /// </summary>
        private void UpdateLaterButtonExecute()
        {
            lock (visibilityLock)
            {
                updateMessagePopup = ColorBlindMessageState.Closed;
                UpdateUIVisibility();
            }
        }

        /// <summary>
        /// Closes the restart prompt first so the page updates, then runs shutdown through a hidden
        /// cmd window: /C runs one command, -r reboots, -f forces applications closed and -t 5
        /// waits five seconds.
        /// </summary>
        private void RestartButtonExecute()
        {
            RestartLaterButtonExecute();

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "cmd";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.Arguments = @"/C shutdown -f -r -t 5";
            Process.Start(startInfo);
        }

        /// <summary>
        /// Marks the restart prompt Closed, so while the status stays RESTART_REQUIRED the smaller
        /// restart message shows in place of the grid.
        /// </summary>
        private void RestartLaterButtonExecute()
        {
            lock (visibilityLock)
            {
                restartMessagePopup = ColorBlindMessageState.Closed;
                UpdateUIVisibility();
            }
        }

        /// <summary>
        /// Re-reads the enable state, type and strength into the backing fields. This bypasses the
        /// setters, so nothing is written back to the device; change events are then raised for
        /// these three values.
        /// </summary>
        private void CheckVisibility()
        {
            ColorBlindFilterPlatformStatus colorFilterPlatformStatus = default;
            displayHandler.GetColorBlindFilterPlatformStatus(monitorDetail.SerialNum, out colorFilterPlatformStatus);
            displayHandler.GetColorBlindFilterStatus(monitorDetail.SerialNum, out bool isColorblindFilterEnabled);
            ColorBlindFilterType selectedType = default;
            displayHandler.GetColorBlindFilterType(monitorDetail.SerialNum, out selectedType);
            displayHandler.GetColorBlindFilterStrength(monitorDetail.SerialNum, out int shiftStrength);

            preferredColorShift = isColorblindFilterEnabled;
            selectedFilterStrength = shiftStrength;
            selectedBlindList = CBTypetoResourceString(selectedType);
            OnPropertyRaised("PreferredColorShift");
            OnPropertyRaised("SelectedFilterStrength");
            OnPropertyRaised("SelectedBlindList");
        }

        /// <summary>
        /// The installer query runs off the UI thread; its result is stored and applied by calling
        /// UpdateUIVisibility from the same task.
        /// </summary>
        private void CheckForServiceUpdate()
        {
            Task.Run(() =>
            {
                isUpdateAvailable = installerService.IsUpdateAvailable();
                UpdateUIVisibility();
            });
        }

        /// <summary>
        /// Maps a filter type to the same localized strings used in TYPEs. Any other value,
        /// including NONE, gives null, which UpdateUIVisibility treats as no type chosen and uses
        /// to hide the strength control.
        /// </summary>
        private static string CBTypetoResourceString(ColorBlindFilterType type)
        {
            string selectedType;

            switch(type)
            {
                case ColorBlindFilterType.DEUTERANOPIA:
                    selectedType = Resources.Resources.Deuteranopia;
                    break;
                case ColorBlindFilterType.PROTANOPIA:
                    selectedType = Resources.Resources.Protanopia;
                    break;
                case ColorBlindFilterType.TRITANOPIA:
                    selectedType = Resources.Resources.Tritanopia;
                    break;
                default:
                    selectedType = null;
                    break;
            }

            return selectedType;
        }

        /// <summary>
        /// Reads the platform status once, then derives every status flag from that single value,
        /// so the driver, service and restart panels follow one status at a time. Example: status
        /// RESTART_REQUIRED with the restart prompt Inactive makes it Active, so
        /// RestartGridVisibility is Visible. After the user picks later it is Closed, so the grid
        /// hides and RestartMessageVisibility turns Visible.
        /// </summary>
        private void UpdateUIVisibility()
        {
            lock (visibilityLock)
            {
            ColorBlindFilterPlatformStatus colorFilterPlatformStatus = default;
            displayHandler.GetColorBlindFilterPlatformStatus(monitorDetail.SerialNum, out colorFilterPlatformStatus);

            // Only Inactive is promoted here; a Closed prompt stays Closed for the life of the
            // view model.
            if ((restartMessagePopup == ColorBlindMessageState.Inactive) &&
                (colorFilterPlatformStatus == ColorBlindFilterPlatformStatus.RESTART_REQUIRED))
            {
                restartMessagePopup = ColorBlindMessageState.Active;
            }

            if ((updateMessagePopup == ColorBlindMessageState.Inactive) &&
                (isUpdateAvailable == true))
            {
                updateMessagePopup = ColorBlindMessageState.Active;
            }

            // The filter counts as working only for status OK; every other status disables the
            // controls.
            IsCFFunctional = colorFilterPlatformStatus == ColorBlindFilterPlatformStatus.OK;
            // Type and strength can be changed only while the platform works and the filter is
            // switched on.
            IsColorFilterSubParamsModifiable = IsCFFunctional && PreferredColorShift;

            DriverGridVisibility = colorFilterPlatformStatus == ColorBlindFilterPlatformStatus.DRIVER_NOT_READY ? Visibility.Visible : Visibility.Hidden;
            ServiceVisibility = colorFilterPlatformStatus == ColorBlindFilterPlatformStatus.SERVICE_MISSING ? Visibility.Visible : Visibility.Hidden;
            // A null selection, from an unknown or NONE device type, hides the strength control
            // and shows the pre-selection hint.
            ColorShiftStrengthControlVisibility = SelectedBlindList == null ? Visibility.Hidden : Visibility.Visible;
            RestartMessageVisibility = (restartMessagePopup == ColorBlindMessageState.Closed) &&
                (colorFilterPlatformStatus == ColorBlindFilterPlatformStatus.RESTART_REQUIRED) ? Visibility.Visible : Visibility.Hidden;
            RestartGridVisibility = (restartMessagePopup == ColorBlindMessageState.Active) &&
                (colorFilterPlatformStatus == ColorBlindFilterPlatformStatus.RESTART_REQUIRED) ? Visibility.Visible : Visibility.Hidden;
            UpdateButtonVisibility = (updateMessagePopup == ColorBlindMessageState.Closed) &&
                             (isUpdateAvailable == true) ? Visibility.Visible : Visibility.Hidden;
            UpdateGridVisibility = (updateMessagePopup == ColorBlindMessageState.Active) &&
                             (isUpdateAvailable == true) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Returns the handler's result, or false when it throws. A false result is logged as a
        /// warning, and an exception is logged through LogException. The caller uses the result to
        /// decide whether to commit the new value.
        /// </summary>
        private bool SetColorBlindFilterStatus(bool enableColorBlindFilter)
        {
            try
            {
                bool success = displayHandler.SetColorBlindFilterStatus(monitorDetail.SerialNum, enableColorBlindFilter);
                if (!success)
                {
                    logger?.WriteLog(
                            EventLevel.Warning,
                            $"Failed to set color filter status '{enableColorBlindFilter}' for monitor '{monitorDetail?.SerialNum}'.");
                }

                return success;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Compares the given string with the three localized names; anything unmatched, including
        /// null, is sent to the device as NONE.
        /// </summary>
        private bool SetColorBlindFilterType(string filterType)
        {
            try
            {
                ColorBlindFilterType colorBlindFilterType = ColorBlindFilterType.None;
                if (filterType == Resources.Resources.Deuteranopia) { colorBlindFilterType = ColorBlindFilterType.DEUTERANOPIA; }
                else if (filterType == Resources.Resources.Protanopia) { colorBlindFilterType = ColorBlindFilterType.PROTANOPIA; }
                else if (filterType == Resources.Resources.Tritanopia) { colorBlindFilterType = ColorBlindFilterType.TRITANOPIA; }

                bool success = displayHandler.SetColorBlindFilterType(monitorDetail.SerialNum, colorBlindFilterType);
                if (!success)
                {
                    logger?.WriteLog(
                            EventLevel.Warning,
                            $"Failed to set color filter type '{filterType}' for monitor '{monitorDetail?.SerialNum}'.");
                }

                return success;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Same contract as SetColorBlindFilterStatus: returns false on a failed or throwing write,
        /// so the property keeps its old strength.
        /// </summary>
        private bool SetColorBlindFilterStrength(int filterStrength)
        {
            try
            {
                bool success = displayHandler.SetColorBlindFilterStrength(monitorDetail.SerialNum, filterStrength);
                if (!success)
                {
                    logger?.WriteLog(
                            EventLevel.Warning,
                            $"Failed to set color filter strength '{filterStrength}' for monitor '{monitorDetail?.SerialNum}'.");
                }

                return success;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            return false;
        }
    }
}
