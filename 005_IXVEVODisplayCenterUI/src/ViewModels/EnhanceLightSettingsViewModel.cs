/*
 * Drives the soft-light settings for one monitor by keeping one EnhanceLightModel per LightType
 * and exposing the selected one as EnhanceLightModel. On construction it restores a pipe-separated
 * settings string, read from the registry under the monitor's serial number or taken from the
 * visible overlay, into the matching model and selects that type. Switching the light on or off
 * shows or hides the overlay, sets the monitor brightness, broadcasts it, and adds or removes the
 * save handler on the main window's closing event. Messenger handlers build the settings string,
 * react to the shortcut, track brightness, and open or close the mini widget as the app is
 * minimised or restored.
 */
#region

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Views.EnhanceLight;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

#endregion

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class EnhanceLightSettingsViewModel : ViewModelBase
    {
        #region Member Variables

        private readonly ILogger _logger;
        private readonly IDisplayHandler _displayHandler;
        private readonly MonitorDetail _monitorDetail;
        private readonly MainWindowViewModel _mainWindowViewModel;
        /// <summary>
        /// Used only by StartOSDSync, which registers OsdSync for brightness notifications.
        /// </summary>
        private OSDNotificationHelper _notificationHelper;

        #endregion

        /// <summary>
        /// Seeded in the constructor from whether a saved registry value exists, or from an already
        /// visible overlay.
        /// </summary>
        private bool softLightOnOff;
        private bool widgetEnable;
        private EnhanceLightModel enhanceLightModel;
        private LightType isLightingTypeSelected;
        /// <summary>
        /// Set to 0.3 while the light is off and to 1 while it is on.
        /// </summary>
        private double itemOpacity = 0.3;

        /// <summary>
        /// Holds one model per LightType so that each type keeps its own colour, size and
        /// transparency while the user switches between types; EnhanceLightModel always points at
        /// one of these entries.
        /// </summary>
        private readonly Dictionary<LightType, EnhanceLightModel> lightTypeModelCollection =
            new Dictionary<LightType, EnhanceLightModel>();

        /// <summary>
        /// A new window is created on each qualifying minimise and closed on restore.
        /// </summary>
        public EnhancedLightMiniWindow EnhancedLightMiniWindow { get; set; }
        public RelayCommand<object> LightingTypeCommand { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="displayHandler"></param>
        /// <param name="monitorDetail"></param>
        /// <param name="mainWindowViewModel"></param>
        /// <param name="logger"></param>
        /// <param name="notificationHelper"></param>
        public EnhanceLightSettingsViewModel(IDisplayHandler displayHandler, MonitorDetail monitorDetail, MainWindowViewModel mainWindowViewModel, ILogger logger, OSDNotificationHelper notificationHelper)
        {
            _displayHandler = displayHandler;
            _monitorDetail = monitorDetail;
            _mainWindowViewModel = mainWindowViewModel;
            _logger = logger;
            _notificationHelper = notificationHelper;
            logger.WriteLog(EventLevel.Informational, "EnhanceLightSettingsViewModel");
            LightingTypeCommand = new RelayCommand<object>(OnLightingTypeCommand);
            SubScribeEvent();
            // Sets EnhanceLightModel through IsLightingTypeSelected and WidgetEnable from the
            // saved string, so the SoftLightOnOff setter can later read SelectedBrightness.
            FillLightModelCollection();

            //Soft Light On/Off Flag persistence
            softLightOnOff = RegistryHandler.CheckKeyNameExistance(_monitorDetail.SerialNum, "SOFTLIGHTSTRING", "SOFTWARE\\IXVEVO\\DisplayCenter");

            // The field is written directly rather than through SoftLightOnOff, so restoring the
            // on state here neither sets brightness nor shows the overlay nor sends a message.
            if (!softLightOnOff && _monitorDetail.OverlayLighting as OverlayLighting is OverlayLighting overlayLighting && overlayLighting.IsVisible)
            {
                softLightOnOff = true;
            }
            if (softLightOnOff)
            {
                itemOpacity = 1;
                // Saves every monitor's settings string when the main window closes, while the
                // light stays on.
                _mainWindowViewModel.MainWindowClosing += SoftLightModelRegSave!;
            }
        }

        /// <summary>
        /// SoftLight On/Off details
        /// </summary>
        public bool SoftLightOnOff
        {
            get { return softLightOnOff; }
            set
            {
                // Turning off hides the overlay, restores ApplicationSetter.CurrentBrightness,
                // deletes the saved value so that a later constructor starts with the light off,
                // and stops saving on close.
                if (!value)
                {
                    ((OverlayLighting)_monitorDetail.OverlayLighting)?.Hide();
                    _displayHandler.SetBrightness(_monitorDetail.SerialNum, ApplicationSetter.CurrentBrightness);
                    // WeakReferenceMessenger also delivers this message to the handler registered
                    // in SubScribeEvent, so the current model's brightness is updated to the same
                    // value.
                    WeakReferenceMessenger.Default.Send(new BrightnessMessageModel(brightness: ApplicationSetter.CurrentBrightness));
                    RegistryHandler.DeleteKey(_monitorDetail.SerialNum, "SOFTLIGHTSTRING", "SOFTWARE\\IXVEVO\\DisplayCenter");
                    _mainWindowViewModel.MainWindowClosing -= SoftLightModelRegSave!;
                    ItemOpacity = 0.3;
                }
                else
                {
                    // Turning on applies the selected model's brightness before the overlay is
                    // shown.
                    _displayHandler.SetBrightness(_monitorDetail.SerialNum, enhanceLightModel.SelectedBrightness);
                    WeakReferenceMessenger.Default.Send(new BrightnessMessageModel(brightness: enhanceLightModel.SelectedBrightness));
                    _mainWindowViewModel.MainWindowClosing += SoftLightModelRegSave!;
                    ((OverlayLighting)_monitorDetail.OverlayLighting)?.Show();
                    ItemOpacity = 1;
                }
                // The field changes only after the side effects, so the getter still returns the
                // old value while they run.
                softLightOnOff = value;
                OnPropertyRaised(nameof(SoftLightOnOff));
            }
        }

        /// <summary>
        /// Item Opacity
        /// </summary>
        public double ItemOpacity
        {
            get { return itemOpacity; }
            set
            {
                itemOpacity = value;
                OnPropertyRaised(nameof(ItemOpacity));
            }
        }
        /// <summary>
        /// Widget Enable
        /// </summary>
        public bool WidgetEnable
        {
            get { return widgetEnable; }
            set
            {
                widgetEnable = value;
                OnPropertyRaised(nameof(WidgetEnable));
            }
        }

        /// <summary>
        /// EnhanceLightModel
        /// </summary>
        public EnhanceLightModel EnhanceLightModel
        {
            get
            {
                return enhanceLightModel;
            }
            set
            {
                enhanceLightModel = value;
                OnPropertyRaised(nameof(EnhanceLightModel));
            }
        }

        /// <summary>
        /// LightingType Selected
        /// </summary>
        public LightType IsLightingTypeSelected
        {
            get { return isLightingTypeSelected; }
            set
            {
                // Bindings are notified twice, first with null and then with the entry for the new
                // type.
                EnhanceLightModel = null;
                // The dictionary has an entry for every defined LightType, so only an undefined
                // value throws KeyNotFoundException here.
                EnhanceLightModel = lightTypeModelCollection[value];
                isLightingTypeSelected = value;
                OnPropertyRaised(nameof(IsLightingTypeSelected));
                // Pushes the newly selected model's settings to the overlay at once.
                EnhanceLightModel.ApplyToScreen();
            }
        }

        /// <summary>
        /// Subscribe EnhanceLight Events
        /// </summary>
        internal void SubScribeEvent()
        {
            // WeakReferenceMessenger throws if the same recipient registers twice for one message
            // type, so this runs once, from the constructor.
            WeakReferenceMessenger.Default.Register<AppStateMessageModel>(this, EnhanceLightWidgetCreation);

            WeakReferenceMessenger.Default.Register<EnhanceLightMessageModel>(this, OnEnhanceLightShortcutReceived);

            WeakReferenceMessenger.Default.Register<EnhanceLightSoftLight>(this, OnGenerateSoftLightText);

            WeakReferenceMessenger.Default.Register<BrightnessMessageModel>(this, (recipient, message) =>
            {
                // Messages without a brightness value are ignored.
                if (message.Brightness is { } brightness)
                {
                    EnhanceLightModel.UpdateBrightess(brightness);
                }
            });
        }

        public override async Task StartOSDSync()
        {
            // When the monitor reports a brightness change, OsdSync refreshes the slider of the
            // selected model.
            await _notificationHelper.RegisterOSDNotification(IXVEVO.DisplayCenter.Common.Enums.VcpFunction.Brightness, OsdSync);
        }

        /// <summary>
        /// Save SoftLight Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SoftLightModelRegSave(object? sender, EventArgs e)
        {
            if (_monitorDetail.OverlayLighting as OverlayLighting is OverlayLighting overlayLighting)
            {
                // If the overlay is shown but its settings string has not been built yet, the
                // closing thread is blocked for one second so the messenger handler can fill it
                // in; the text is not checked again afterwards.
                if (string.IsNullOrEmpty(overlayLighting.SoftLightText) && overlayLighting.IsVisible)
                {
                    Thread.Sleep(1000);
                }
            }

            // Writes the string of every monitor in DisplayDetails, not just this one; a monitor
            // with empty text keeps whatever value it already has in the registry.
            foreach (var monitor in _mainWindowViewModel.DisplayDetails)
            {
                if (monitor.OverlayLighting as OverlayLighting is OverlayLighting data && !String.IsNullOrEmpty(data.SoftLightText))
                {
                    _logger.WriteLog(EventLevel.Informational, "Saving SoftLight Data To Registry: " + monitor.UserFriendlyName);
                    RegistryHandler.Write(monitor.SerialNum, "SOFTLIGHTSTRING",
                                          data.SoftLightText, "SOFTWARE\\IXVEVO\\DisplayCenter");
                }
            }
        }

        /// <summary>
        /// Create softLight Info for regitry save
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="enhanceLightSoftLight"></param>
        private void OnGenerateSoftLightText(object recipient, EnhanceLightSoftLight enhanceLightSoftLight)
        {
            _logger.WriteLog(EventLevel.Informational, string.Format("OnGenerateSoftLightText GenerateSoftLight: {0}", enhanceLightSoftLight.IsGenerateSoftLight));

            if (_monitorDetail.OverlayLighting as OverlayLighting is OverlayLighting data)
            {
                var softLightData = new StringBuilder();

                if (data.IsVisible)
                {
                    // Produces fields in the order FillLightModelCollection reads them:
                    // type|size|transparency|R|G|B|widget|colour-mode|slider|, for example
                    // "Border|50|20|255|200|150|True|True|0.5|", whose trailing separator yields
                    // a tenth, empty field on split.
                    softLightData.Append($"{isLightingTypeSelected}|{enhanceLightModel.LightSize}|{enhanceLightModel.Transparency}|{enhanceLightModel.Red}|{enhanceLightModel.Green}|{enhanceLightModel.Blue}|{widgetEnable}|");
                    if (enhanceLightModel.ColorIsChecked)
                    {
                        // The slider is written with the invariant culture, so 0.5 is stored as
                        // "0.5" on every locale and parses back the same way.
                        softLightData.Append($"{enhanceLightModel.ColorIsChecked}|{Convert.ToString(enhanceLightModel.ColorSlider, CultureInfo.InvariantCulture)}|");
                    }
                    else
                    {
                        softLightData.Append($"{enhanceLightModel.ColorIsChecked}|{Convert.ToString(enhanceLightModel.CustomColorSlider, CultureInfo.InvariantCulture)}|");
                    }
                }

                // An overlay that is not visible gets an empty string, which SoftLightModelRegSave
                // skips.
                data.SoftLightText = softLightData.ToString();
            }
        }

        #region Event Handler

        /// <summary>
        /// EnhanceLightWidget Creation - Launch SoftLight MiniWidget
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="message"></param>
        private void EnhanceLightWidgetCreation(object recipient, AppStateMessageModel message)
        {
            try
            {
                if (message.AppState == WindowState.Minimized)
                {
                    if (CanEnableWidget())
                    {
                        _logger.WriteLog(EventLevel.Informational, "Application Minimized Message received, Enabling Enhance Light Widget");

                        // Requires the monitor's overlay to be an OverlayLighting; any exception
                        // is logged by the catch below.
                        EnhancedLightMiniWindow = new(this, _displayHandler, (OverlayLighting)_monitorDetail.OverlayLighting, _logger);
                        EnhancedLightMiniWindow.Show();
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Informational, "Application Minimized Message received, Widget Enable conditions not available");
                    }
                }
                else if (message.AppState == WindowState.Normal)
                {
                    _logger.WriteLog(EventLevel.Informational, "Application Restored Message received, Closing Enhance Light Widget");
                    EnhancedLightMiniWindow?.Close();
                }
            }
            catch (Exception exception)
            {
                _logger.LogException(exception);
            }
        }

        /// <summary>
        /// OnEnhanceLightSoftcutReceived
        /// </summary>
        /// <param name="recipient"></param>
        /// <param name="enhanceLightMessageModel"></param>
        private void OnEnhanceLightShortcutReceived(object recipient, EnhanceLightMessageModel enhanceLightMessageModel)
        {
            _logger.WriteLog(EventLevel.Informational, string.Format("OnEnhanceLightShortcutReceived visibility: {0}", enhanceLightMessageModel.EnhanceLightVisibility));

            // A visible overlay turns the light off and any other visibility turns it on, so each
            // shortcut toggles the current state.
            SoftLightOnOff = (enhanceLightMessageModel.EnhanceLightVisibility != Visibility.Visible);
        }

        #endregion

        /// <summary>
        /// CanEnableWidget
        /// </summary>
        /// <returns></returns>
        private bool CanEnableWidget()
        {
            bool canEnable = false;

            // The widget opens only when the overlay is actually visible and the saved or bound
            // WidgetEnable flag is set.
            if ((OverlayLighting)_monitorDetail.OverlayLighting is OverlayLighting data && data.Visibility == Visibility.Visible && widgetEnable)
            {
                canEnable = true;
            }

            return canEnable;

        }

        /// <summary>
        /// OnLightingTypeCommand
        /// </summary>
        /// <param name="lightType"></param>
        private void OnLightingTypeCommand(object lightType)
        {
            // The parameter is matched by its text, for example "Border"; text that does not
            // parse leaves the selection unchanged.
            if (Enum.TryParse(lightType.ToString(), out LightType newType))
            {
                IsLightingTypeSelected = newType;
            }
        }

        /// <summary>
        /// Fill lightModel Collection for every available Lighting Type
        /// </summary>
        private void FillLightModelCollection()
        {
            try
            {
                _logger.WriteLog(EventLevel.Informational, "FillLightModelCollection");
                // Each LightType gets a fresh model, and the saved values below go only to the one
                // the string names, so the other types keep their defaults.
                foreach (LightType lightType in Enum.GetValues(typeof(LightType)))
                {
                    lightTypeModelCollection.Add(lightType, new EnhanceLightModel(_monitorDetail, _displayHandler, _logger, lightType));
                }

                var softLightData = RegistryHandler.Read(_monitorDetail.SerialNum, "SOFTLIGHTSTRING", "SOFTWARE\\IXVEVO\\DisplayCenter");

                // With nothing in the registry, a visible overlay's in-memory string is used
                // instead.
                if (string.IsNullOrEmpty(softLightData))
                {
                    if (_monitorDetail.OverlayLighting as OverlayLighting is OverlayLighting data && data.IsVisible)
                    {
                        softLightData = data.SoftLightText;
                    }
                }

                if (!string.IsNullOrEmpty(softLightData))
                {
                    _logger.WriteLog(EventLevel.Informational, "Applying Soft Light data From Registry");
                    string[] eachValue = softLightData.Split('|');
                    // The parse result is not checked; when parsing fails, type is the default
                    // LightType value.
                    Enum.TryParse(eachValue[0], out LightType type);
                    lightTypeModelCollection[type].Red = byte.Parse(eachValue[3]);
                    lightTypeModelCollection[type].Green = byte.Parse(eachValue[4]);
                    lightTypeModelCollection[type].Blue = byte.Parse(eachValue[5]);
                    lightTypeModelCollection[type].LightSize = int.Parse(eachValue[1]);
                    lightTypeModelCollection[type].Transparency = int.Parse(eachValue[2]);
                    WidgetEnable = bool.Parse(eachValue[6]);

                    // Index 7 chooses whether index 8 becomes ColorSlider or CustomColorSlider and
                    // which of the two modes is checked.
                    if (bool.Parse(eachValue[7]))
                    {
                        lightTypeModelCollection[type].ColorIsChecked = true;
                        lightTypeModelCollection[type].ColorSlider = double.Parse(Convert.ToString(eachValue[8])!, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        lightTypeModelCollection[type].CustomColorIsChecked = true;
                        lightTypeModelCollection[type].CustomColorSlider = double.Parse(Convert.ToString(eachValue[8])!, CultureInfo.InvariantCulture);
                    }

                    // Selecting the restored type makes it current and applies it to the screen.
                    IsLightingTypeSelected = type;
                }
                else
                {
                    // With no saved or in-memory settings, the border light is selected.
                    IsLightingTypeSelected = LightType.Border;
                }
            }
            catch (Exception exception)
            {
                // A short or malformed string stops parsing here; models changed before the
                // failure keep those values, and if the failure comes before a type is selected,
                // EnhanceLightModel stays null.
                _logger.LogException(exception);
            }
        }

        private void OsdSync(IXVEVO.DisplayCenter.Common.Enums.VcpFunction function)
        {
            // The dictionary entry for the selected type is the same instance as
            // EnhanceLightModel.
            lightTypeModelCollection[isLightingTypeSelected].SyncBrightnessSlider();
        }
    }
}
