/*
 * Drives a monitor's resolution, refresh-rate and response-time controls by reading current values
 * from IDisplayHandler, keyed by the monitor's serial number, and writing the user's choices back.
 * InitializeViewModelAsync first loads the frequency-to-resolutions table and the current settings
 * straight into fields. It then checks whether response time is supported and fills the level list
 * and its enabled state. Setting SelectedResolution rebuilds the Frequency list, picks a frequency
 * the resolution supports and applies both. SelectedFrequency and PreferredResolution lead to the
 * same device call, and the preferred flag tracks whether the current resolution equals the
 * monitor's preferred one. After StartOSDSync registers its callback, response-time changes made
 * on the monitor's menu refresh the shown value and its enabled state.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.Displays.Log;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// Property setters act on the monitor at once. Where a value is read back from the monitor,
    /// the backing field is written directly and the change is raised by hand, so no device write
    /// is triggered.
    /// </summary>
    public class ResolutionViewModel : ViewModelBase
    {
        private readonly ILogger logger;
        private List<string> resolution;
        private OSDNotificationHelper notificationHelper;
        private List<int> frequency;
        private string selectedResolution;
        private int selectedFrequency;
        private readonly MonitorDetail monitorDetail;
        private readonly IDisplayHandler displayHandler;
        private bool preferredResolution;
        private string prefRes;
        /// <summary>
        /// Maps each refresh rate to the resolutions supported at it, in compact "WxH" form. A
        /// resolution supported at several rates appears under each of those keys.
        /// </summary>
        private Dictionary<int, List<string>> ResolutionCollection { get; set; }
        /// <summary>
        /// Holds the dispatcher of the thread that constructs the view model;
        /// Dispatcher.CurrentDispatcher creates one if that thread has none.
        /// </summary>
        private Dispatcher UIDispatcher = Dispatcher.CurrentDispatcher;
        private Visibility responseTimeVisibility;
        /// <summary>
        /// Written directly when the value comes from the monitor, so the property setter's device
        /// write runs only for values assigned through the property.
        /// </summary>
        private SubVcpFunction selectedResponseTimeValue;
        private List<ComboboxSourceModel> responseTimeValues;
        /// <summary>
        /// Starts true and stays true when the monitor supports neither split-screen feature.
        /// </summary>
        private bool responseTimeEnabled = true;

        public ResolutionViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            displayHandler = handler;
            logger = loggerInstance;
            monitorDetail = monitor;
            notificationHelper = oSDNotification;
            logger.WriteLog(EventLevel.Informational, "Inside Resolution View Model");
        }

        // This property is called when user clicks a Resolution from a group of similar Resolutions
        public string SelectedResolution
        {
            get
            {
                return selectedResolution;
            }

            set
            {
                // Null, empty or unchanged values return before any device call.
                if (string.IsNullOrEmpty(value) || value.Equals(selectedResolution))
                {
                    return;
                }

                var checkFreq = selectedFrequency;

                // The display form is normalized before lookup, e.g. "1920 X 1080" becomes "1920 x
                // 1080" and then "1920x1080". Frequency then holds every key whose list contains
                // that string.
                Frequency = ResolutionCollection.Keys.Where(x => ResolutionCollection[x].Contains(value.Replace("X", "x").Replace(" ", ""))).ToList();

                // The current frequency is kept if the new resolution supports it. Otherwise the
                // first listed key is used: at 144 Hz, a resolution listed only under 60 and 75
                // gets 60. If no key matches, the current frequency is sent unchanged.
                if (!Frequency.Contains(selectedFrequency))
                {
                    if (Frequency?.Count > 0)
                    {
                        checkFreq = Frequency[0];
                    }
                }

                var result = displayHandler.SetResolutionAndFrequency(monitorDetail.SerialNum, value, checkFreq);
                if (result == ErrorCode.Success)
                {
                    // Both fields are written directly, since the monitor already holds the new
                    // resolution and frequency.
                    selectedResolution = value;
                    selectedFrequency = checkFreq;
                    OnPropertyRaised("SelectedFrequency");
                    OnPropertyRaised("SelectedResolution");
                }

                // Runs whether or not the apply succeeded, so the flag reflects the resolution
                // actually held. The comparison ignores case. Setting false re-enters the
                // PreferredResolution setter, which recomputes the flag from selectedResolution.
                if (displayHandler.GetPrefferedResolution(monitorDetail.SerialNum, out prefRes))
                {
                    if (selectedResolution.Equals(prefRes, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!this.PreferredResolution)
                        {
                            this.PreferredResolution = true;
                        }
                    }
                    else
                    {
                        if (this.PreferredResolution)
                        {
                            this.PreferredResolution = false;
                        }
                    }
                }
            }
        }

        // This property is called when user clicks on Preferred resolution checkbox
        public bool PreferredResolution
        {
            get
            {
                return preferredResolution;
            }

            set
            {
                if (preferredResolution == value)
                {
                    return;
                }

                preferredResolution = value;

                // Checking the box while another resolution is active switches the monitor to the
                // preferred resolution.
                if (preferredResolution && selectedResolution != prefRes)
                {
                    // set potentially new frequency based on selected resolution
                    var currentFrequency = selectedFrequency;
                    selectedFrequency = ResolutionCollection.FirstOrDefault(x => x.Value.Contains(prefRes.Replace("X", "x").Replace(" ", ""))).Key;

                    // The field is already true here, so the nested preferred check inside
                    // SelectedResolution changes nothing on success. If the apply fails, that
                    // check sets the flag back to false.
                    SelectedResolution = prefRes;
                    if (selectedResolution != prefRes)
                    {
                        selectedFrequency = currentFrequency;
                    }
                }
                else if (preferredResolution && selectedResolution == prefRes)
                {
                    preferredResolution = true;
                }
                else
                {
                    // Clearing the box cannot take effect while the preferred resolution is
                    // active. With selected and preferred both "3840 X 2160", unchecking leaves
                    // the field true, and the raise below puts the check back.
                    preferredResolution = selectedResolution == prefRes;
                }

                OnPropertyRaised("PreferredResolution");
            }
        }

        // This property is called when user selects a new frequency in UI
        public int SelectedFrequency
        {
            get
            {
                return selectedFrequency;
            }

            set
            {
                // Zero is skipped, so a failed parse or lookup never reaches the device. The field
                // and notification change only when the monitor reports success.
                if (selectedFrequency != value && value != 0)
                {
                    var result = displayHandler.SetResolutionAndFrequency(monitorDetail.SerialNum, selectedResolution, value);
                    if (result == ErrorCode.Success)
                    {
                        selectedFrequency = value;
                        OnPropertyRaised("SelectedFrequency");
                    }
                }
            }
        }

        /// <summary>
        /// Distinct resolutions in display form, e.g. "2560 X 1440", for the resolution picker.
        /// </summary>
        public List<string> Resolution
        {
            get
            {
                return resolution;
            }

            set
            {
                resolution = value;
                OnPropertyRaised("Resolution");
            }
        }

        /// <summary>
        /// Refresh rates supported by the selected resolution, rebuilt whenever the resolution
        /// changes.
        /// </summary>
        public List<int> Frequency
        {
            get
            {
                return frequency;
            }

            set
            {
                frequency = value;
                OnPropertyRaised("Frequency");
            }
        }

        public Visibility ResponseTimeVisibility
        {
            get { return responseTimeVisibility; }
            set
            {
                responseTimeVisibility = value;
                OnPropertyRaised("ResponseTimeVisibility");
            }
        }

        public SubVcpFunction SelectedResponseTimeValue
        {
            get { return selectedResponseTimeValue; }
            set
            {
                // The field takes the new value and the change is raised only when the monitor
                // accepts it.
                if (displayHandler.SetResponseTime(monitorDetail.SerialNum, value) == VCPErrorCode.Success)
                {
                    selectedResponseTimeValue = value;
                    OnPropertyRaised("SelectedResponseTimeValue");
                }
            }
        }

        public List<ComboboxSourceModel> ResponseTimeValues
        {
            get { return responseTimeValues; }
            set
            {
                responseTimeValues = value;
                OnPropertyRaised("ResponseTimeValues");
            }
        }

        public bool ResponseTimeEnabled
        {
            get { return responseTimeEnabled; }
            set
            {
                responseTimeEnabled = value;
                OnPropertyRaised("ResponseTimeEnabled");
            }
        }

        public async override Task InitializeViewModelAsync()
        {
            // Resolution data is loaded synchronously before the response-time checks are awaited.
            LoadResolution();
            await SetVisibilityAsync();
        }

        private async Task SetVisibilityAsync()
        {
            try
            {
                if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.ResponseTime))
                {
                    ResponseTimeVisibility = Visibility.Visible;
                    // The list is built before the current value is read, so the selection has
                    // entries to match.
                    SetResponseTimeValues();
                    // Reads into the field through out, bypassing the setter so the value is not
                    // written back, then raises the change by hand.
                    displayHandler.GetResponseTime(monitorDetail.SerialNum, out selectedResponseTimeValue);
                    OnPropertyRaised(nameof(SelectedResponseTimeValue));
                    if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.CurrentSplitScreenMode))
                    {
                        SubVcpFunction value = default;
                        displayHandler.GetCurrentSplitScreenMode(monitorDetail.SerialNum, out value);
                        // Response time is enabled only when split screen reports on or semi-on.
                        ResponseTimeEnabled = value == SubVcpFunction.SplitScreenModeOn
                            || value == SubVcpFunction.SplitScreenModeSemiOn;
                    }

                    // When both split features are supported, this result overrides the one above;
                    // it applies only if the read succeeds.
                    if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.SplitMode))
                    {
                        SubVcpFunction value = default;
                        if (displayHandler.GetVCPFeatureValue(monitorDetail.SerialNum, VcpFunction.SplitMode, out value))
                        {
                            ResponseTimeEnabled = value == SubVcpFunction.On;
                        }
                    }
                }
                else
                {
                    ResponseTimeVisibility = Visibility.Collapsed;
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private void SetResponseTimeValues()
        {
            // Filled through the field and raised once at the end, not once per added item.
            responseTimeValues = new List<ComboboxSourceModel>();
            var responseTimes = displayHandler.GetSubFeatureValues(monitorDetail.SerialNum, VcpFunction.ResponseTime);
            // Entries keep the order the device returns. Values outside the seven mapped levels
            // are skipped, and Fast through UltraFast are labelled Level 1 to Level 6.
            foreach (var time in responseTimes)
            {
                switch (time)
                {
                    case SubVcpFunction.Off:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Off, SubVcpFunction = SubVcpFunction.Off });
                        break;
                    case SubVcpFunction.Fast:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Level + " 1", SubVcpFunction = SubVcpFunction.Fast });
                        break;
                    case SubVcpFunction.Faster:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Level + " 2", SubVcpFunction = SubVcpFunction.Faster });
                        break;
                    case SubVcpFunction.Fastest:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Level + " 3", SubVcpFunction = SubVcpFunction.Fastest });
                        break;
                    case SubVcpFunction.FastestPlus:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Level + " 4", SubVcpFunction = SubVcpFunction.FastestPlus });
                        break;
                    case SubVcpFunction.ImprovedMotionOn:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Level + " 5", SubVcpFunction = SubVcpFunction.ImprovedMotionOn });
                        break;
                    case SubVcpFunction.UltraFast:
                        responseTimeValues.Add(new ComboboxSourceModel { ComboboxSelectionString = Resources.Resources.Level + " 6", SubVcpFunction = SubVcpFunction.UltraFast });
                        break;
                    default:
                        break;
                }
            }
            OnPropertyRaised("ResponseTimeValues");
        }

        private void LoadResolution()
        {
            try
            {
                // Both reads must succeed. If the frequency read fails, Resolution stays unset and
                // only an error is logged.
                if (displayHandler.GetFrequency(monitorDetail.SerialNum, out string getFrequency))
                {
                    if (displayHandler.GetSupportedResolutionFrequencyCollection(monitorDetail.SerialNum, out Dictionary<int, List<string>> resolutionColl))
                    {
                        ResolutionCollection = resolutionColl;

                        // Distinct removes repeats from resolutions listed under several
                        // frequencies. The regex turns each lowercase x into " X ", e.g.
                        // "2560x1440" into "2560 X 1440".
                        Resolution = ResolutionCollection?.SelectMany(x => x.Value).Distinct().Select(res => Regex.Replace(res, "[x]", " X ")).ToList();
                        selectedResolution = displayHandler.GetResolution(monitorDetail.SerialNum, out string getResolution) ? getResolution : string.Empty;

                        // Reverses the display spacing, " X " to "x", to match the dictionary's
                        // compact form.
                        Frequency = ResolutionCollection.Keys.Where(x => ResolutionCollection[x].Contains(selectedResolution.Replace(" X ", "x"))).ToList();
                        displayHandler.GetPrefferedResolution(monitorDetail.SerialNum, out prefRes);
                        // Written to the field rather than the setter so loading makes no device
                        // call; becomes 0 when the text is not an integer.
                        selectedFrequency = int.TryParse(getFrequency, out int freq) ? freq : 0;

                        // With the field false, as on a fresh instance, true takes the setter's
                        // equal-resolution branch and only raises, while false returns at once.
                        // Neither path touches the monitor.
                        if (prefRes == selectedResolution)
                        {
                            PreferredResolution = true;
                        }
                        else
                        {
                            PreferredResolution = false;
                        }
                        // Raised by hand because both values were written to fields directly.
                        OnPropertyRaised("SelectedFrequency");
                        OnPropertyRaised("SelectedResolution");
                    }
                    else
                    {
                        Resolution = new List<string>();
                        logger.WriteLog(EventLevel.Error, "Failed to get resolution frequency collection from monitor");
                    }
                }
                else
                {
                    logger.WriteLog(EventLevel.Error, "Failed to get frequency from monitor");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private bool IsPrefResolution()
        {
            return selectedResolution == prefRes;
        }

        public async override Task StartOSDSync()
        {
            // Subscribes ResponseTimeChanged to response-time changes reported by the monitor.
            await notificationHelper.RegisterOSDNotification(VcpFunction.ResponseTime, ResponseTimeChanged);
        }

        /// <summary>
        /// The catch keeps exceptions from escaping this async void callback, where no caller could
        /// observe them.
        /// </summary>
        private async void ResponseTimeChanged(VcpFunction function)
        {
            try
            {
                await UpdateResponseTime();
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        private async Task UpdateResponseTime()
        {
            try
            {
                SubVcpFunction responseTime = default;
                if (displayHandler.GetResponseTime(monitorDetail.SerialNum, out responseTime) == VCPErrorCode.Success)
                {
                    // Nothing, including the split-screen state, is refreshed unless the monitor's
                    // value differs from the shown one.
                    if (responseTime != SelectedResponseTimeValue)
                    {
                        // Field write bypasses the setter's SetResponseTime call.
                        selectedResponseTimeValue = responseTime;
                        OnPropertyRaised(nameof(SelectedResponseTimeValue));
                        // Writes the value just read back to the monitor through the generic VCP
                        // call.
                        displayHandler.SetVCPFeatureValue(monitorDetail.SerialNum, VcpFunction.ResponseTime, responseTime);

                        if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.CurrentSplitScreenMode))
                        {
                            // Integer form of the rule in SetVisibilityAsync: enabled only for
                            // split screen on or semi-on.
                            displayHandler.GetVCPFeatureValue(monitorDetail.SerialNum, VcpFunction.CurrentSplitScreenMode, out int value);
                            int currentSplitScreenModeValue = value;
                            ResponseTimeEnabled = currentSplitScreenModeValue == (int)SubVcpFunction.SplitScreenModeOn
                                || currentSplitScreenModeValue == (int)SubVcpFunction.SplitScreenModeSemiOn;
                        }

                        if (await displayHandler.IsFeatureSupportedAsync(monitorDetail.SerialNum, VcpFunction.SplitMode))
                        {
                            // As at load time, when SplitMode is supported it decides last,
                            // overriding the split-screen result above.
                            displayHandler.GetVCPFeatureValue(monitorDetail.SerialNum, VcpFunction.SplitMode, out int value);
                            int splitMode = value;
                            ResponseTimeEnabled = splitMode == (int)SubVcpFunction.On;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
    }
}
