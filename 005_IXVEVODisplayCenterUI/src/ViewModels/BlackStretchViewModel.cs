/*
 * Keeps one monitor's black stretch setting and a settings card in step with each other.
 * InitializeViewModelAsync checks support and reads the monitor's current value. A user selection
 * is written to the monitor first and is kept only if that write succeeds. After StartOSDSync,
 * changes made from the monitor's on-screen menu arrive as callbacks; the value is re-read and
 * pushed to the card on the UI thread. Colour preset messages, subscribed from the constructor,
 * disable and dim the card while a calibrated preset is active.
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
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Represents the ViewModel for managing Black Stretch control and its interaction between the UI and display handler.
    /// </summary>
    public class BlackStretchViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by StartOSDSync, to register for black stretch changes made on the monitor
        /// side.
        /// </summary>
        private OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Logger instance for logging events
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Handler instance for interacting with the display hardware.
        /// </summary>
        private readonly IDisplayHandler _displayHandler;

        /// <summary>
        /// Monitor details for the display being controlled.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;

        /// <summary>
        /// Visibility of the blackstretch card based on support.
        /// </summary>
        private Visibility blackStretchVisibility;

        /// <summary>
        /// Selected blackstretch setting.
        /// </summary>
        private SubVcpFunction selectedBlackStretch;

        /// <summary>
        /// Determines whether enable black stretch card or not
        /// </summary>
        private bool enableBlackStretchCard = true;

        /// <summary>
        /// Represents black stretch card opacity
        /// Default value is 100%.
        /// </summary>
        private double blackStretchCardOpacity = 1.0;

        /// <summary>
        /// Visibility for calibration disabled message.
        /// </summary>
        private Visibility disableMessageVisibility = Visibility.Collapsed;

        /// <summary>
        /// Membership list checked by HandleBlackStretchVisibility. A preset message whose
        /// ColorValue, cast to SubVcpFunction, matches any entry disables the card in the same way
        /// as ColorTemperature.UserCalibrated.
        /// </summary>
        private readonly List<SubVcpFunction> availableUserCalibColors = new List<SubVcpFunction>
        {
            SubVcpFunction.NativeWhitePointPassOne,
            SubVcpFunction.NativeWhitePointPassTwo,
            SubVcpFunction.NativeWhitePointPassThree,
            SubVcpFunction.NativeWhitePointPassFour,
            SubVcpFunction.NativeWhitePointPassFive,
            SubVcpFunction.NativeWhitePointPassSix,
            SubVcpFunction.NativeWhitePointPassSeven,
            SubVcpFunction.NativeWhitePointPassEight,
            SubVcpFunction.NativeWhitePointPassNine,
            SubVcpFunction.NativeWhitePointPassTen,
            SubVcpFunction.NativeWhitePointPassEleven,
            SubVcpFunction.NativeWhitePointPassTwelve,
            SubVcpFunction.NativeWhitePointPassThirteen,
            SubVcpFunction.NativeWhitePointPassFourteen,
            SubVcpFunction.NativeWhitePointPassFifteen,
            SubVcpFunction.NativeWhitePointPassSixteen,
            SubVcpFunction.NativeWhitePointPassSeventeen,
            SubVcpFunction.NativeWhitepointPassEighteen,
            SubVcpFunction.NativeColorScreenValue5134,
            SubVcpFunction.NativeColorScreenValue5134P3,
            SubVcpFunction.NativeColorScreenValue5134AdobeRGB,
            SubVcpFunction.NativeColorScreenValue50784,
            SubVcpFunction.NativeColorScreenValue50786,
            SubVcpFunction.NativeColorScreenValue50788,
            SubVcpFunction.NativeColorScreenValue50789,
            SubVcpFunction.NativeColorScreenValue50783,
            SubVcpFunction.NativeColorScreenValue50787,
            SubVcpFunction.NativeColorScreenValue50790,
            SubVcpFunction.NativeColorScreenValue50778,
            SubVcpFunction.NativeColorScreenValue50785,
            SubVcpFunction.NativeColorScreenValue50791,
            SubVcpFunction.NativeColorScreenValue50860,
            SubVcpFunction.NativeColorScreenValueSRGB,
            SubVcpFunction.NativeColorScreenValue50861,
        };

        /// <summary>
        /// Initializes an instance of the <see cref="BlackStretchViewModel"/> class. This constructor initializes the Black Stretch ViewModel
        /// with the necessary display handler, logger, OSD notification helper and monitor details.
        /// </summary>
        public BlackStretchViewModel(
            IDisplayHandler displayHandler,
            ILogger logger,
            MonitorDetail monitorDetail,
            OSDNotificationHelper oSDNotification)
        {
            _displayHandler = displayHandler;
            _logger = logger;
            _monitorDetail = monitorDetail;
            notificationHelper = oSDNotification;
            // Subscribing here means preset messages are handled from construction onward. Until
            // CheckVisibilityAsync runs, blackStretchVisibility holds Visibility.Visible, the
            // enum's zero value, so the early return in HandleBlackStretchVisibility does not yet
            // block them.
            SubscribeMsg();
        }


        /// <summary>
        /// Initializes the ViewModel asynchronously by checking the visibility of UI components.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
           // Only the support check and the initial read happen here. The OSD callback is
           // registered separately through StartOSDSync.
           await CheckVisibilityAsync();
        }

        #region public properties

        /// <summary>
        /// Gets or sets whether black stretch card visible or not
        /// </summary>
        public Visibility BlackStretchVisibility
        {
            get
            {
                return blackStretchVisibility;
            }

            set
            {
                // Raises the notification even when the value is unchanged.
                blackStretchVisibility = value;
                OnPropertyRaised(nameof(BlackStretchVisibility));
            }
        }

        /// <summary>
        /// Gets or sets the selected blackstretch value from a list of available blackstretch values.
        /// If not matching then nothing happen
        /// </summary>
        public SubVcpFunction SelectedBlackStretch
        {

            get
            {
                return selectedBlackStretch;
            }

            set
            {
                // Repeating the current value or passing Skip leads to no hardware write and no
                // notification.
                if (value != selectedBlackStretch && value != SubVcpFunction.Skip)
                {
                    // The monitor is written before the field changes. If the write fails, the
                    // backing field keeps the previous value and no change notification is raised;
                    // only a log entry is written.
                    if (_displayHandler.SetBlackStretch(_monitorDetail.SerialNum, value))
                    {
                        selectedBlackStretch = value;
                        OnPropertyRaised(nameof(SelectedBlackStretch));
                    }
                    else
                    {
                        _logger.WriteLog(EventLevel.Informational, "Setting of blackStetch value failed ");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the black stretch card is enabled.
        /// </summary>
        public bool EnableBlackStretchCard
        {
            get
            {
                return enableBlackStretchCard;
            }

            set
            {
                if (value != enableBlackStretchCard)
                {
                    enableBlackStretchCard = value;
                    OnPropertyRaised(nameof(EnableBlackStretchCard));
                }
            }
        }

        /// <summary>
        /// Gets or sets the opacity of black stretch card .
        /// Default value is 100%.
        /// </summary>
        public double BlackStretchCardOpacity
        {
            get
            {
                return blackStretchCardOpacity;
            }

            set
            {
                // Compared with the AlmostEqualTo helper rather than ==, so a value it treats as
                // equal raises no notification.
                if (!value.AlmostEqualTo(blackStretchCardOpacity))
                {
                    blackStretchCardOpacity = value;
                    OnPropertyRaised(nameof(BlackStretchCardOpacity));
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility of calibration disabled message.
        /// </summary>
        public Visibility DisableMessageVisibility
        {
            get
            {
                return disableMessageVisibility;
            }

            set
            {
                if (value != disableMessageVisibility)
                {
                    disableMessageVisibility = value;
                    OnPropertyRaised(nameof(DisableMessageVisibility));
                }
            }
        }

        #endregion public properties

        #region private methods

        private async Task CheckVisibilityAsync()
        {
            // Support is judged from NativeColorValueMonitor. Because of ConfigureAwait(false),
            // the property updates below may run on a thread-pool thread rather than on the
            // caller's thread.
            var isSupported = await _displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.NativeColorValueMonitor).ConfigureAwait(false);
            if (isSupported)
            {
                _logger.WriteLog(EventLevel.Informational, "Black Stretch ViewModel");
                BlackStretchVisibility = Visibility.Visible;
                // The out argument writes straight into the backing field and bypasses the
                // SelectedBlackStretch setter, so the value just read is not written back to the
                // monitor. That is also why the notification is raised by hand on the next line.
                _displayHandler.GetBlackStretch(_monitorDetail.SerialNum, out selectedBlackStretch );
                OnPropertyRaised(nameof(SelectedBlackStretch));
            }
            else
            {
                // For an unsupported monitor, no value is read and selectedBlackStretch keeps its
                // default.
                BlackStretchVisibility = Visibility.Collapsed;
            }
        }

        #endregion private methods

        #region Internal methods
        /// <summary>
        /// Subscribes to the colorpreset message
        /// </summary>
        internal void SubscribeMsg()
        {
            // WeakReferenceMessenger holds this recipient weakly and throws if the same recipient
            // registers twice for the same message type. The constructor is the only place that
            // calls this.
            WeakReferenceMessenger.Default.Register<ColorPresetMessageModel>(this, HandleBlackStretchVisibility);
        }
        #endregion Internal methods

        #region public methods

        /// <summary>
        /// /// Call this methods when OSD triggers or some other app changes Black Stretch.
        /// Message will be triggered from the UIManager once it gets this notification
        /// </summary>
        public void UpdateUi(SubVcpFunction blackStretchValue)
        {
            // Modify if only changed
            if (blackStretchValue != SubVcpFunction.Skip)
            {
                // Assigns the field instead of the property, because the value came from the
                // monitor and must not trigger SetBlackStretch again.
                selectedBlackStretch = blackStretchValue;
                OnPropertyRaised(nameof(SelectedBlackStretch));
                _logger.WriteLog(EventLevel.Informational, $"Black stretch card OSD sync: UI updated with value {blackStretchValue}");
            }
        }

        public override async Task StartOSDSync()
        {
            // Until this is awaited, changes made from the monitor's menu do not reach this view
            // model.
            await notificationHelper.RegisterOSDNotification(
                   VcpFunction.BlackStretch,
                   BlackstretchChanged);
        }

        #endregion public methods

        #region Private region
        private void BlackstretchChanged(VcpFunction function)
        {
            // The VcpFunction argument is ignored; the current value is always re-read from the
            // monitor.
            UpdateUIBlackstretch();
        }

        /// <summary>
        /// Method that will be called when OSD shows up
        /// </summary>
        private void UpdateUIBlackstretch()
        {
            // The read runs on the callback's thread into a local before the dispatch. The field
            // is assigned only by UpdateUi on the UI thread, which ignores Skip.
            SubVcpFunction blackStretchValue;
            _displayHandler.GetBlackStretch(_monitorDetail.SerialNum, out blackStretchValue);

            //Modify UI on main thread
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Dispatcher.Invoke runs this synchronously on the application's dispatcher
                // thread, so the callback thread waits until the UI has been updated.
                UpdateUi(blackStretchValue);
            });
        }

        #endregion

        /// <summary>
        /// Handles the visibility of the Black Stretch control based on the color preset.
        /// </summary>
        private void HandleBlackStretchVisibility(object recipient, ColorPresetMessageModel colorPresetMessageModel)
        {
            // Preset messages change nothing once the card has been collapsed as unsupported.
            if (!BlackStretchVisibility.Equals(Visibility.Visible))
            {
                return;
            }
           
                // Either condition is enough. For example, a message with Color == HP_UNIQUE_FEATURE_EMPTY
                // disables the card whatever its ColorValue is.
                if (colorPresetMessageModel.Color == VcpFunction.HP_UNIQUE_FEATURE_EMPTY ||
                    availableUserCalibColors.Contains((SubVcpFunction)colorPresetMessageModel.ColorValue))
                {
                    EnableBlackStretchCard = false;
                    DisableMessageVisibility = Visibility.Visible;
                    // The dimming depends on the theme: 0.6 opacity for the light theme and 0.3
                    // for the dark one. The card itself is disabled, not collapsed.
                    BlackStretchCardOpacity = ApplicationSetter.IsLightTheme ? 0.6 : 0.3;
                    _logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational,
                        $"Calibrated color {(SubVcpFunction)colorPresetMessageModel.ColorValue} selected hiding contrast card");
                }
                else
                {
                    // Any preset that is not calibrated restores the card to full opacity and
                    // hides the message.
                    EnableBlackStretchCard = true;
                    DisableMessageVisibility = Visibility.Collapsed;
                    BlackStretchCardOpacity = 1.0;
                }

        }
    }
}
