/*
 * Drives one monitor's brightness card, ambient light sensor toggle and estimated power draw.
 * InitializeViewModelAsync probes each of the three features and reads starting values. For a
 * monitor that supports luminance, it also creates the slider commands and subscribes to messenger
 * updates. UI slider values are scaled by brightnessRatio before they are written to the monitor.
 * Setting brightness first switches the ambient light sensor off. Changes made on the monitor side
 * arrive through the callbacks registered in StartOSDSync and end in UpdateUi, which updates
 * fields directly without writing back to the hardware. A shared static and
 * ApplicationSetter.CurrentBrightness hold the last brightness for other code.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using System;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Represents the ViewModel for managing the Brightness control and its interaction between the UI and display handler.
    /// </summary>
    public class BrightnessViewModel : ViewModelBase
    {
        /// <summary>
        /// SerialNum identifies the monitor in every handler call, and PowerConsumptionCollection
        /// supplies the table that GetPowerConception interpolates.
        /// </summary>
        private readonly MonitorDetail monitorDetail;
        /// <summary>
        /// Integer encoding for the ambient light sensor state in SelectedAmbientLight and
        /// UpdateUi. The setter treats only 1 as on.
        /// </summary>
        public const int True = 1;
        public const int False = 0;
        /// <summary>
        /// Used only by StartOSDSync, for the luminance and ambient light sensor callbacks.
        /// </summary>
        private OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Display handler for interacting with the display hardware.
        /// </summary>
        private readonly IDisplayHandler displayHandler;

        /// <summary>
        /// Logger instance for logging events.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Ratio of the current brightness value to the maximum brightness value.
        /// </summary>
        private double brightnessRatio;

        /// <summary>
        /// Visibility status of Brightness card.
        /// </summary>
        private Visibility cardVisibility;

        /// <summary>
        /// Flag indicating whether the brightness value is currently being changed.
        /// </summary>
        private bool valueChanging;

        /// <summary>
        /// Current display brightness value of the monitor
        /// </summary>
        public static int curBrightnessValue = 0;

        /// <summary>
        /// Maximum Brightness value of the monitor.
        /// </summary>
        private double maxBrightnessValue;

        /// <summary>
        /// Visibility of powerConception.
        /// </summary>
        private Visibility enablePowerCons;

        /// <summary>
        /// Currently selected brightness value
        /// </summary>
        private int selectedBrightness;

        /// <summary>
        /// Current power conception based on brightness
        /// </summary>
        private string powerConception;

        /// <summary>
        /// Holds Visibility.Visible, the enum's zero value, until CheckVisibilityAsync assigns it.
        /// </summary>
        private Visibility ambientLightVisibility;
        /// <summary>
        /// Holds True (1) or False (0). UpdateUi and OnAmbientLightChanged change it without
        /// writing to the hardware.
        /// </summary>
        private int selectedAmbientLight;

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="BrightnessViewModel"/> class.
        /// This constructor initializes the brightness ViewModel with the necessary display handler,
        /// logger, OSD notification helper and monitor details.
        /// </summary>
        public BrightnessViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;
            // Sets the UI scale to 0..100. brightnessRatio, computed later, maps between this
            // scale and the monitor's reported maximum.
            maxBrightnessValue = 100;
            logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "Inside Brightness View Model");
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Slider commands and messenger subscriptions exist only after this completes on a monitor
        /// that supports luminance. Before that, brightnessRatio is 0.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            await CheckVisibilityAsync();
        }

        /// <summary>
        /// Gets or sets the command to handle slider mouse button down events.
        /// </summary>
        public RelayCommand SliderMouseButtonDown { get; set; }

        /// <summary>
        /// Gets or sets the command to handle slider mouse button up events.
        /// </summary>
        public RelayCommand SliderMouseButtonUp { get; set; }

        /// <summary>
        /// Gets or sets the command to handle view loaded events.
        /// </summary>
        public RelayCommand ViewLoaded { get; set; }

        /// <summary>
        /// Gets or sets the command to handle view unloaded events.
        /// </summary>
        public RelayCommand ViewUnloaded { get; set; }

        /// <summary>
        /// Gets or sets the Maximum  of Brightness wrt monitor reported value
        /// </summary>
        public double MaxBrightnessValue
        {
            get
            {
                return maxBrightnessValue;
            }
            set
            {
                // Raises the notification unconditionally; CheckVisibilityAsync assigns the field
                // directly, without one.
                maxBrightnessValue = value;
                OnPropertyRaised(nameof(MaxBrightnessValue));
            }
        }

        /// <summary>
        /// Gets or sets the visibility of brightness card.
        /// </summary>
        public Visibility CardVisibility
        {
            get
            {
                return cardVisibility;
            }

            set
            {
                // Raises the notification even when the value is unchanged.
                cardVisibility = value;
                OnPropertyRaised(nameof(CardVisibility));
            }
        }

        /// <summary>
        /// Gets or sets the visibility of powerConception Card
        /// </summary>
        public Visibility EnablePowerCons
        {
            get
            {
                return enablePowerCons;
            }
            set
            {
                enablePowerCons = value;
                OnPropertyRaised(nameof(EnablePowerCons));
            }
        }

        /// <summary>
        /// Gets or sets the selected brightness value from a list of available brightness values.
        /// Update the UI to reflect the change in the brightness value and set the power conception value based on brightness
        /// </summary>
        public int SelectedBrightness
        {
            get
            {
                return selectedBrightness;
            }

            set
            {
                // Because of the short-circuit, SetBrightness runs only for a changed value. It
                // may switch the ambient light sensor off even if the brightness write then fails,
                // in which case nothing below runs.
                if (value != selectedBrightness && SetBrightness(value))
                {
                    // curBrightnessValue is static, so every instance (every monitor) shares it,
                    // and the last writer wins.
                    curBrightnessValue = selectedBrightness = value;
                    ApplicationSetter.CurrentBrightness = selectedBrightness;
                    // After notifying, a BrightnessMessageModel carrying the new value is
                    // broadcast to other listeners.
                    OnPropertyRaised(nameof(SelectedBrightness));
                    //Send message to change syncSlider value
                    WeakReferenceMessenger.Default.Send(new BrightnessMessageModel(value, null));
                    // The power estimate is refreshed only when the power card is shown.
                    if (EnablePowerCons == Visibility.Visible)
                    {
                        GetPowerConception(value);
                    }
                }
            }
        }

        /// <summary>
        /// -Describes current power conception value
        /// </summary>
        public string PowerConception
        {
            get
            {
                return powerConception;
            }
            set
            {
                if (value != powerConception)
                {
                    powerConception = value;
                    OnPropertyRaised(nameof(PowerConception));
                }
            }
        }

        public Visibility AmbientLightVisibility
        {
            get
            {
                return ambientLightVisibility;
            }
            set
            {
                ambientLightVisibility = value;
                OnPropertyRaised(nameof(AmbientLightVisibility));
            }
        }

        public int SelectedAmbientLight
        {
            get
            {
                return selectedAmbientLight;
            }
            set
            {
                // Assigning the current state again does nothing, including no hardware call.
                if (selectedAmbientLight != value)
                {
                    // Only exactly 1 takes the enable branch; any other integer disables the
                    // sensor.
                    if (value == True)
                    {
                        // The monitor is written first. The field, notification, ALS message and
                        // brightness refresh follow only if the write succeeds.
                        if (displayHandler.SetAmbientLightSensorStatus(monitorDetail.SerialNum, SubVcpFunction.AmbientLightSensor))
                        {
                            selectedAmbientLight = value;
                            OnPropertyRaised(nameof(SelectedAmbientLight));
                            WeakReferenceMessenger.Default.Send(new ALSMessageModel
                            {
                                ALSOnOff = true
                            });
                            // Only enabling the sensor triggers the refresh, because the monitor
                            // may then change brightness by itself.
                            OnAmbientLightChanged(value);
                        }
                    }
                    else
                    {
                        // On failure, neither the field nor the UI change, and no ALS message is
                        // sent.
                        if (displayHandler.SetAmbientLightSensorStatus(monitorDetail.SerialNum, SubVcpFunction.AmbientLightSensorDisable))
                        {
                            selectedAmbientLight = value;
                            OnPropertyRaised(nameof(SelectedAmbientLight));
                            WeakReferenceMessenger.Default.Send(new ALSMessageModel
                            {
                                ALSOnOff = false
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the change in ambient light sensor status and updates the brightness value accordingly.
        /// </summary>
        /// <param name="value">The new value of the ambient light sensor status (True or False).</param>
        /// <remarks>
        /// This method delays for 100ms before retrieving the brightness value from the display handler,
        /// and then updates the selected brightness value based on the brightness ratio.
        /// </remarks>
        private async void OnAmbientLightChanged(int value)
        {
            // async void, so the setter that calls this returns before the 100 ms wait and the
            // re-read finish.
            await Task.Delay(100);
            displayHandler.GetBrightness(monitorDetail.SerialNum, out var vcpCurrentValue, out var vcpMaxValue);
            // Assigning the field skips the setter, so the re-read brightness is not written back
            // and does not turn the sensor off again. Example: with a ratio of 0.5 and a monitor
            // value of 40, the field becomes 80.
            selectedBrightness = (int)(vcpCurrentValue / brightnessRatio);
            OnPropertyRaised(nameof(SelectedBrightness));
        }
       
        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Checks and updates the visibility of various UI elements based on the display handler's support for specific Feature.
        /// </summary>
        private async Task CheckVisibilityAsync()
        {
            // Because of ConfigureAwait(false), the remaining steps may continue on a thread-pool
            // thread.
            var isSupported= await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.Luminance).ConfigureAwait(false);
            if (isSupported)
            {
                logger.WriteLog(EventLevel.Informational, "BrightnessViewModel");
                CardVisibility = Visibility.Visible;
                // Set through the field, so no MaxBrightnessValue notification is raised here.
                maxBrightnessValue = 100;
                displayHandler.GetBrightness(monitorDetail.SerialNum, out var value, out var monitorMaxvalue);
                // Example: a monitor maximum of 50 gives a ratio of 50 / 100 = 0.5, and a maximum
                // of 100 gives 1.0.
                brightnessRatio = monitorMaxvalue / maxBrightnessValue;
                // A reported maximum of 0 would make the ratio 0 and every scaled value 0, so 1 is
                // used instead.
                if (brightnessRatio.AlmostEqualTo(0))
                {
                    brightnessRatio = 1;
                }

                // Both the static and the field are set without notification; the single raise at
                // the end of the method covers them.
                curBrightnessValue = selectedBrightness = (int)(value / brightnessRatio);
                ApplicationSetter.CurrentBrightness = selectedBrightness;
                // Subscribing only on this branch means an unsupported monitor never reacts to
                // FeatureValueChangedMessage or BrightnessMessageModel.
                SubscribeMsg();
                // These commands stay null when luminance is unsupported.
                SliderMouseButtonDown = new RelayCommand(SliderMouseDown);
                SliderMouseButtonUp = new RelayCommand(SliderMouseUp);
            }
            else
            {
                CardVisibility = Visibility.Collapsed;
            }

            var alscapability = await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.AmbientLightSensor).ConfigureAwait(false);
            if (alscapability)
            {
                AmbientLightVisibility = Visibility.Visible;
                displayHandler.GetAmbientLightSensorStatus(monitorDetail.SerialNum, out SubVcpFunction vcpSubFunction);
                // Any status other than AmbientLightSensor counts as off.
                selectedAmbientLight = vcpSubFunction == SubVcpFunction.AmbientLightSensor ? True : False;
                OnPropertyRaised(nameof(SelectedAmbientLight));
            }
            else
            {
                AmbientLightVisibility = Visibility.Collapsed;
            }
            var powerConCapability = await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.PowerConsumption).ConfigureAwait(false);
            if (powerConCapability)
            {
                EnablePowerCons = Visibility.Visible;
                // Uses the starting brightness just read, so the power card shows a value straight
                // away.
                GetPowerConception(selectedBrightness);
            }
            else
            {
                EnablePowerCons = Visibility.Collapsed;
            }
            // One notification at the end covers all assignments to selectedBrightness made
            // through the field earlier in the method.
            OnPropertyRaised(nameof(SelectedBrightness));
        }
        #endregion Private Methods

        #region internal Methods
        /// <summary>
        /// Subscribes to Brightness message
        /// </summary>
        internal void SubscribeMsg()
        {
            // ChangeFeatureVal goes through the SelectedBrightness property, so these messages
            // write to the hardware.
            WeakReferenceMessenger.Default.Register<FeatureValueChangedMessage>(this, ChangeFeatureVal);
            WeakReferenceMessenger.Default.Register<BrightnessMessageModel>(this, (recipient, message) =>
            {
                // Check if the message contains valid values.
                if (message.EnhanceLightBrightness.HasValue)
                {
                    // Assigning the field avoids a hardware write and avoids the setter
                    // broadcasting another BrightnessMessageModel. Messages without
                    // EnhanceLightBrightness are ignored.
                    selectedBrightness = message.EnhanceLightBrightness.Value;
                    OnPropertyRaised(nameof(SelectedBrightness));
                }
            });
        }
        #endregion

        /// <summary>
        /// Handles the slider mouse up event to update the brightness value.
        /// </summary>
        private void SliderMouseUp()
        {
            // Clearing the flag lets UpdateUi apply monitor-side luminance changes again.
            valueChanging = false;
        }

        /// <summary>
        /// Handles the slider mouse down event to prevent other processes from running during brightness adjustment.
        /// </summary>
        private void SliderMouseDown()
        {
            // While the flag is set, UpdateUi skips luminance updates, so monitor callbacks do not
            // move the slider during a drag.
            valueChanging = true;
        }

        /// <summary>
        /// Sets the brightness value for the primary monitor.
        /// </summary>
        /// <param name="selectBrightness">The brightness value to be set.</param>
        /// <returns>True if the brightness was successfully set, otherwise false.</returns>
        private bool SetBrightness(int selectBrightness)
        {
            // Goes through the property, so the sensor is disabled on the monitor and an ALS
            // message is sent before brightness changes. A failed disable leaves the sensor on,
            // but the brightness write still runs.
            if (SelectedAmbientLight == True)
            {
                SelectedAmbientLight = False;
            }
            // Example: a UI value of 60 with a ratio of 0.5 sends (int)30 to the monitor; a
            // fraction is truncated, not rounded.
            return displayHandler.SetBrightness(monitorDetail.SerialNum, (int)(selectBrightness * brightnessRatio));
        }

        /// <summary>
        /// Calculate the power conception value for the monitor.
        /// </summary>
        private void GetPowerConception(int brightness)
        {
            // With no table, PowerConception keeps whatever text it held before.
            if (monitorDetail.PowerConsumptionCollection == null || monitorDetail.PowerConsumptionCollection.Count == 0)
            {
                return;
            }
            // The band and the formulas both use the unscaled argument. In each shown caller that
            // argument equals selectedBrightness.
            var val = brightness;
            double power;
            // Example: with 10 stored under key 2 and 20 under key 3, the slope is (20 - 10) / 50
            // = 0.2, so brightness 25 gives 10 + 5 = "15 W".
            if (val <= 50)
            {
                // TryGetValue leaves 0 for a missing key, so an absent entry acts as zero power in
                // the interpolation.
                monitorDetail.PowerConsumptionCollection.TryGetValue(2, out double minBrightness);
                monitorDetail.PowerConsumptionCollection.TryGetValue(3, out double maxBrightness);
                var equation = maxBrightness - minBrightness;
                var slope = equation / 50;
                power = minBrightness + (brightness * slope);
                PowerConception = Math.Round(power, 1).ToString(CultureInfo.InvariantCulture) + " W";
            }
            else if (val <= 90)
            {
                // Interpolates over 50..90. Example: with 20 under key 3 and 40 under key 4,
                // brightness 70 gives 20 + 0.5 × 20 = "30 W".
                monitorDetail.PowerConsumptionCollection.TryGetValue(3, out double minBrightness);
                monitorDetail.PowerConsumptionCollection.TryGetValue(4, out double maxBrightness);
                var equation = maxBrightness - minBrightness;
                var slope = equation / 40;
                power = minBrightness + (slope * (brightness - 50));
                PowerConception = Math.Round(power, 1).ToString(CultureInfo.InvariantCulture) + " W";
            }
            else
            {
                // Interpolates over the last ten steps above 90, between the entries stored under
                // keys 4 and 5.
                monitorDetail.PowerConsumptionCollection.TryGetValue(4, out double minBrightness);
                monitorDetail.PowerConsumptionCollection.TryGetValue(5, out double maxBrightness);
                var equation = maxBrightness - minBrightness;
                var slope = equation / 10;
                power = minBrightness + (slope * (brightness - 90));
                PowerConception = Math.Round(power, 1).ToString(CultureInfo.InvariantCulture) + " W";
            }

            // An estimate the helper treats as zero, such as one from missing keys, replaces the
            // wattage text.
            if (power.AlmostEqualTo(0))
            {
                PowerConception = " Data not available ";
            }
        }

        /// <summary>
        /// Called when OSD or some other app changes the display feature.
        /// Updates the brightness value for all the monitors connected.
        /// </summary>
        /// <param name="msg">Contains the information about feature and their value i.e. received/to be set </param>
        public void ChangeFeatureVal(object recipient, FeatureValueChangedMessage msg)
        {
            if (msg.Feature == VcpFunction.Luminance)
            {
                // Goes through the property, so an unchanged value is ignored. A new value turns
                // the sensor off, writes the hardware and re-broadcasts.
                SelectedBrightness = msg.Value;
            }
        }

        public void UpdateUi(VcpFunction feature, int value)
        {
            // Luminance updates are dropped while the slider is held.
            if (feature == VcpFunction.Luminance && !valueChanging)
            {
                // -1 is ignored, so the card keeps its current value.
                if (value != -1)
                {
                    // Divides by the ratio, as CheckVisibilityAsync does, the inverse of the
                    // mapping SetBrightness uses.
                    curBrightnessValue = selectedBrightness = (int)(value / brightnessRatio);
                    if (EnablePowerCons == Visibility.Visible)
                    {
                        GetPowerConception(curBrightnessValue);
                    }

                    selectedBrightness = curBrightnessValue;
                    OnPropertyRaised(nameof(SelectedBrightness));
                    logger.WriteLog(EventLevel.Informational, $"Brightness card OSD sync: UI updated with value {selectedBrightness}");
                }
            }
            else if (feature == VcpFunction.AmbientLightSensor && selectedAmbientLight != value)
            {
                // Other listeners get the new sensor state before this card's field is updated.
                if (value == True)
                {
                    WeakReferenceMessenger.Default.Send(new ALSMessageModel
                    {
                        ALSOnOff = true
                    });
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new ALSMessageModel()
                    {
                        ALSOnOff = false
                    });
                }
                // Field assignment only; the state came from the monitor, so
                // SetAmbientLightSensorStatus is not called.
                selectedAmbientLight = value;
                OnPropertyRaised(nameof(SelectedAmbientLight));
                logger.WriteLog(EventLevel.Informational, $"Ambient Light  OSD sync: UI updated with value: {value.ToString()}");
            }
        }

        public override async Task StartOSDSync()
        {
           // Registered one after the other: luminance first, then the sensor status.
           await notificationHelper.RegisterOSDNotification(
                   VcpFunction.Luminance,
                   LuminanceChanged);
           await notificationHelper.RegisterOSDNotification(
               VcpFunction.AmbientLightSensor,
               AmbientSensorStatusChanged);
        }

        /// <summary>
        /// The argument is ignored; the value is re-read from the monitor.
        /// </summary>
        private void LuminanceChanged(VcpFunction function)
        {
            UpdateUILuminance();
        }

        /// <summary>
        /// The argument is ignored; the sensor status is re-read from the monitor.
        /// </summary>
        private void AmbientSensorStatusChanged(VcpFunction function)
        {
            UpdateUIAmbientLightSensor();
        }

        /// <summary>
        /// /// Call this methods when OSD triggers or some other app changes Luminance.
        /// Message will be triggered from the UIManager once it gets this notification
        /// </summary>
        private void UpdateUILuminance()
        {
            // The read happens on the callback's thread; maxvalue is not used afterwards.
            this.displayHandler.GetBrightness(this.monitorDetail.SerialNum, out int brightness, out int maxvalue);
            // Dispatcher.CurrentDispatcher is the dispatcher of whichever thread runs this
            // callback, so UpdateUi runs through that thread's dispatcher.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                UpdateUi(VcpFunction.Luminance, brightness);
            });
        }

        /// <summary>
        /// Method that will be called when OSD shows up
        /// </summary>
        private void UpdateUIAmbientLightSensor()
        {
            // Unlike the luminance path, this one dispatches to Application.Current's dispatcher
            // thread.
            this.displayHandler.GetAmbientLightSensorStatus(monitorDetail.SerialNum, out SubVcpFunction vcpSubFunction);
            //Modify UI on main thread
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Maps the sensor status to True only when it equals AmbientLightSensor; every
                // other status maps to False.
                UpdateUi(VcpFunction.AmbientLightSensor, (int)vcpSubFunction == (int)SubVcpFunction.AmbientLightSensor ? True : False);
            });
        }
    }
}
