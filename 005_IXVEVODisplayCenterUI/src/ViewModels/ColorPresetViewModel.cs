/*
 * Builds and drives the color-preset choices for one connected monitor. InitializeViewModelAsync
 * asks the display handler which preset features and sub-feature values the monitor reports.
 * FillColor turns each reported value into a Color choice and records the pairing in one of two
 * maps, chosen by the monitor's legacy flag. Every later lookup depends on those maps: a user pick
 * goes from Color to sub-VCP and is written to the monitor, while readbacks after OSD changes or
 * calibration messages go from sub-VCP to Color and only move the selection. Calibration-name
 * messages rename factory presets and can add user-calibrated choices.
 */
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Color = IXVEVO.DisplayCenter.Enums.Color;
using Resources = IXVEVO.DisplayCenter.UI.Resources.Resources;


namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    /// <summary>
    /// View model for ColorPreset functionality.
    /// </summary>
    public class ColorPresetViewModel : ViewModelBase
    {
        /// <summary>
        /// Display names that select the first branch of UpdateFactoryCalibNames, where factory
        /// names arrive in the order SRGBD65, DisplayP3, BT709. The test is List.Contains on
        /// UserFriendlyName, so the whole name must match exactly and with the same case. A name
        /// with extra text or a different case falls through to the later branches.
        /// </summary>
        private readonly List<string> indiRockMonitorList = new()
        {
            "IXVEVO 727pq", "IXVEVO 727pm", "IXVEVO 727pk", "IXVEVO 738pu", "IXVEVO 734pm", "IXVEVO 727pu"
        };

        /// <summary>
        /// Display names for the second branch of UpdateFactoryCalibNames, tried only when the
        /// first list does not match. Names are applied by position to DesignForWeb,
        /// DesignForPrint, Photography and HDVideo. As with the first list, the match is exact and
        /// case-sensitive on UserFriendlyName.
        /// </summary>
        private readonly List<string> goyaMonitorList = new()
        {
            "IXVEVO Z25xs G3", "IXVEVO Z27xs G3"
        };

        /// <summary>
        /// Display names for the fourth branch of UpdateFactoryCalibNames, reached only when
        /// neither earlier list nor the regex test matches. Positions 0 to 3 of the message array
        /// rename DisplayP3, SRGBD65, AdobeRGBD65 and BT709D65.
        /// </summary>
        private readonly List<string> OSDGmonitors = new()
        {
            "IXVEVO 732xk", "OMEN 32 OLED"
        };

        /// <summary>
        /// Notification helper object.
        /// </summary>
        private OSDNotificationHelper notificationHelper;

        /// <summary>
        /// handler object.
        /// </summary>
        private readonly IDisplayHandler _displayHandler;

        /// <summary>
        /// Monitor detail object.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;

        /// <summary>
        /// Count of user defined presets.
        /// </summary>
        private const int USER_DEFINED_PRESET_COUNT = 3;

        /// <summary>
        /// loggger
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// contains the low blue light subvcp values for legacy.
        /// </summary>
        readonly List<SubVcpFunction> availableLegacyLowBlueLightColors = new() { SubVcpFunction.LegacyLowBlueLight, SubVcpFunction.PanelNative, SubVcpFunction.LegacyNight, SubVcpFunction.LegacyReading, SubVcpFunction.LegacyNightColor, SubVcpFunction.LegacyTradLowBlueLight };

        /// <summary>
        /// Contains the low blue light subvcp values for non-legacy.
        /// </summary>
        readonly List<SubVcpFunction> availableNonLegacyLowBlueLightColors = new() { SubVcpFunction.LowBlueLight, SubVcpFunction.DownloadColorPresetToLowBlueLight, SubVcpFunction.LegacyNightColor };

        /// <summary>
        /// Contains the list of user calibration  subvcp values for non-legacy.
        /// </summary>
        readonly List<SubVcpFunction> availableUserCalibColors = new() { SubVcpFunction.UserCalibrated1, SubVcpFunction.UserCalibrated2, SubVcpFunction.UserCalibrated3, SubVcpFunction.UserCalibrated4, SubVcpFunction.UserCalibrated5, SubVcpFunction.UserCalibrated6, SubVcpFunction.UserCalibrated7, SubVcpFunction.UserCalibrated8, SubVcpFunction.UserCalibrated9, SubVcpFunction.UserCalibrated10, SubVcpFunction.UserCalibrated11, SubVcpFunction.UserCalibrated12, SubVcpFunction.UserCalibrated13, SubVcpFunction.UserCalibrated14, SubVcpFunction.UserCalibrated15, SubVcpFunction.UserCalibrated16, SubVcpFunction.UserCalibrated17, SubVcpFunction.DesignForPrint, SubVcpFunction.DesignForWeb, SubVcpFunction.Photography, SubVcpFunction.HDVideo, SubVcpFunction.srgbD50, SubVcpFunction.DownloadColorPresetToTraditional, SubVcpFunction.BT601, SubVcpFunction.P3_D65, SubVcpFunction.adobeRGBD50, SubVcpFunction.ADBE_RGB_D65, SubVcpFunction.BT2020, SubVcpFunction.srgbD65, SubVcpFunction.DownloadColorPreset, SubVcpFunction.HPDCIM, SubVcpFunction.srgb, SubVcpFunction.adobeRGB, SubVcpFunction.DownloadColorPresetToTraditional };

        /// <summary>
        /// Sub-feature values that count as traditional presets on a non-legacy monitor.
        /// FillSupportedColorValueAsync intersects the monitor's AdditionalColorPresetsB01 values
        /// with this list and shows the white-point section when at least one value is shared. For
        /// example, a monitor reporting only FullNative and UserCalibrated1 shares FullNative, so
        /// EnableWhitePoint becomes Visible. Only membership matters for that test, not order.
        /// </summary>
        readonly List<SubVcpFunction> NonLegacyTraditionalColorList = new() { SubVcpFunction.FullNative, SubVcpFunction.snippetCustom, SubVcpFunction.Custom2Color, SubVcpFunction.Custom3Color, SubVcpFunction.Custom4Color, SubVcpFunction.Custom5, SubVcpFunction.TradWarm, SubVcpFunction.TradCool, SubVcpFunction.TradNeutral, SubVcpFunction.Movie, SubVcpFunction.Gaming, SubVcpFunction.Multimedia, SubVcpFunction.Photo, SubVcpFunction.HPSRGB, SubVcpFunction.HPEnhance, SubVcpFunction.snippetSrgb, SubVcpFunction.GameRemasterMode, SubVcpFunction.ColorMatch, SubVcpFunction.TraditionalPreset1, SubVcpFunction.TraditionalPreset2, SubVcpFunction.ECO, SubVcpFunction.FPS, SubVcpFunction.RPG, SubVcpFunction.RTS };

        /// <summary>
        /// List for the color Preset.
        /// </summary>
        private static List<string> ColorPresetList;

        /// <summary>
        /// Collection that holds color mapping for old monitors.
        /// </summary>
        private readonly Dictionary<Color, SubVcpFunction> legacyColorMapCollection;

        /// <summary>
        /// Collection that holds color mapping for new monitors.
        /// </summary>
        private readonly Dictionary<Color, SubVcpFunction> newMonitorColorMapCollection;

        /// <summary>
        /// Field which holds the is legacy.
        /// </summary>
        private bool isLegacy;

        /// <summary>
        /// Field which holds the visibility of blue light.
        /// </summary>
        private System.Windows.Visibility enableBlueLight = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Field which holds the visibility of user calib1 visibility.
        /// </summary>
        private System.Windows.Visibility userCalib1Visibility = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Field which holds the visibility of user calib2 visibility.
        /// </summary>
        private System.Windows.Visibility userCalib2Visibility = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Field which holds the visibility of user calib3 visibility.
        /// </summary>
        private System.Windows.Visibility userCalib3Visibility = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Field which holds the userCalib1.
        /// </summary>
        private string userCalib1 = "User Calibrated preset 1";

        /// <summary>
        /// Field which holds the userCalib2.
        /// </summary>
        private string userCalib2 = "User Calibrated preset 2";

        /// <summary>
        /// Field which holds the userCalib3.
        /// </summary>
        private string userCalib3 = "User Calibrated preset 3";

        /// <summary>
        /// Field which holds the userCalib4.
        /// </summary>
        private string userCalib4 = "User Calibrated preset 4";
        private string userCalib5 = "User Calibrated preset 5";

        /// <summary>
        /// Field which holds the DisplayP3.
        /// </summary>
        private string displayP3 = Resources.Resources.DisplayP3;

        /// <summary>
        /// Field which holds the SRGBD65.
        /// </summary>
        private string sRGBD65 = Resources.Resources.SRGBD65;

        /// <summary>
        /// Field which holds the BT709.
        /// </summary>
        private string bT709 = Resources.Resources.BT709;

        /// <summary>
        /// Field which holds the AdobeRGB.
        /// </summary>
        private string adobeRGB = Resources.Resources.AdobeRGB;

        /// <summary>
        /// Field which holds the sRGB.
        /// </summary>
        private string sRGB = Resources.Resources.sRGB;

        /// <summary>
        /// Field which holds the DesignForWeb.
        /// </summary>
        private string designForWeb = Resources.Resources.DesignForWeb;

        /// <summary>
        /// Field which holds the DesignForPrint.
        /// </summary>
        private string designForPrint = Resources.Resources.DesignForPrint;

        /// <summary>
        /// Field which holds the Photography.
        /// </summary>
        private string photography = Resources.Resources.Photography;

        /// <summary>
        /// Field which holds the HDVideo.
        /// </summary>
        private string hDVideo = Resources.Resources.HDVideo;

        /// <summary>
        /// Field which holds the bT709D65.
        /// </summary>
        private string bT709D65 = Resources.Resources.BT709D65;

        /// <summary>
        /// Field which holds the adobeRGBD65.
        /// </summary>
        private string adobeRGBD65 = Resources.Resources.AdobeRGBD65;

        /// <summary>
        /// Collection that holds the supported color list.
        /// </summary>
        private ObservableCollection<Color> supportedColorValues;

        /// <summary>
        /// Field that holds currently set color in enum.
        /// </summary>
        private Color selectedColorEnumPreset;

        /// <summary>
        /// Field which holds the visibility of color preset
        /// </summary>
        private System.Windows.Visibility enableColorPreset = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Field which holds the visibility of white point
        /// </summary>
        private System.Windows.Visibility enableWhitePoint = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Gets or sets the visibility of blue light
        /// </summary>
        public Visibility EnableBlueLight
        {
            get => enableBlueLight;
            // Each setter in this class raises its change notification on every assignment, even
            // when the new value equals the old one. Repeated writes, such as the several
            // EnableBlueLight assignments in FillSupportedColorValueAsync, therefore each notify
            // the view, and the last assignment decides what is shown.
            set
            {
                enableBlueLight = value;
                OnPropertyRaised(nameof(this.EnableBlueLight));
            }
        }

        /// <summary>
        /// Gets or sets the visibility of User Calib1 Visibility
        /// </summary>
        public Visibility UserCalib1Visibility
        {
            get => userCalib1Visibility;
            // Set to Visible only by UpdateUserCreatedCalibNames, the first time userCalib1 is
            // added to the non-legacy map. Nothing in this class sets it back to Collapsed, so
            // once shown the choice stays visible for the life of this instance; the second and
            // third user visibilities follow the same rule.
            set
            {
                userCalib1Visibility = value;
                OnPropertyRaised(nameof(UserCalib1Visibility));
            }
        }

        /// <summary>
        /// Gets or sets the visibility of User Calib2 Visibility
        /// </summary>
        public Visibility UserCalib2Visibility
        {
            get => userCalib2Visibility;
            set
            {
                userCalib2Visibility = value;
                OnPropertyRaised((nameof(UserCalib2Visibility)));
            }
        }
        /// <summary>
        /// Gets or sets the visibility of User Calib3 Visibility
        /// </summary>
        public Visibility UserCalib3Visibility
        {
            get => userCalib3Visibility;
            set
            {
                userCalib3Visibility = value;
                OnPropertyRaised(nameof(UserCalib3Visibility));
            }
        }

        /// <summary>
        /// Gets or sets the UserCalib1 color.
        /// </summary>
        public string UserCalib1
        {
            get => this.userCalib1;
            set
            {
                // Holds a fixed placeholder until a calibration message supplies user-created
                // names. UpdateUserCreatedCalibNames then assigns the first non-null name here on
                // every message, even when the entry is already mapped, so later messages can
                // rename it.
                this.userCalib1 = value;
                this.OnPropertyRaised("UserCalib1");
            }
        }

        /// <summary>
        /// Gets or sets the UserCalib2 color.
        /// </summary>
        public string UserCalib2
        {
            get => this.userCalib2;
            set
            {
                this.userCalib2 = value;
                this.OnPropertyRaised("UserCalib2");
            }
        }

        /// <summary>
        /// Gets or sets the userCalib3 color.
        /// </summary>
        public string UserCalib3
        {
            get => this.userCalib3;
            set
            {
                this.userCalib3 = value;
                this.OnPropertyRaised("UserCalib3");
            }
        }

        /// <summary>
        /// Gets or sets the UserCalib4 color.
        /// </summary>
        public string UserCalib4
        {
            get => this.userCalib4;
            set
            {
                // Unlike the first three user names, this one has no matching visibility property.
                // When UpdateUserCreatedCalibNames reaches a fourth non-null name, it sets this
                // text and maps userCalib4 but changes no visibility.
                this.userCalib4 = value;
                this.OnPropertyRaised("UserCalib4");
            }
        }
        public string UserCalib5
        {
            get => this.userCalib5;
            set
            {
                this.userCalib5 = value;
                this.OnPropertyRaised("UserCalib5");
            }
        }

        /// <summary>
        /// Gets or sets the displayP3 color.
        /// </summary>
        public string DisplayP3
        {
            get => displayP3;
            set
            {
                // The default comes from the resource class. UpdateFactoryCalibNames overwrites it
                // by the name's position in the message: index 1 for indiRockMonitorList, and
                // index 0 for the regex, OSDGmonitors and default branches. The goyaMonitorList
                // branch leaves it alone.
                displayP3 = value;
                OnPropertyRaised("DisplayP3");
            }
        }

        /// <summary>
        /// Gets or sets the sRGBD65 color.
        /// </summary>
        public string SRGBD65
        {
            get => this.sRGBD65;
            set
            {
                // Renamed from index 0 for indiRockMonitorList and from index 1 for OSDGmonitors;
                // every other branch of UpdateFactoryCalibNames keeps the resource default.
                this.sRGBD65 = value;
                this.OnPropertyRaised(nameof(SRGBD65));
            }
        }

        /// <summary>
        /// Gets or sets the bT709 color.
        /// </summary>
        public string BT709
        {
            get => this.bT709;
            set
            {
                // Renamed from index 2 for indiRockMonitorList, index 3 in the regex branch and
                // index 1 in the default branch of UpdateFactoryCalibNames.
                this.bT709 = value;
                this.OnPropertyRaised(nameof(BT709));
            }
        }

        /// <summary>
        /// Gets or sets the AdobeRGB color.
        /// </summary>
        public string AdobeRGB
        {
            get => this.adobeRGB;
            set
            {
                // Renamed from index 2 in the regex branch and index 3 in the default branch;
                // other monitor families keep the resource default.
                this.adobeRGB = value;
                this.OnPropertyRaised(nameof(AdobeRGB));
            }
        }

        /// <summary>
        /// Gets or sets the sRGB color.
        /// </summary>
        public string SRGB
        {
            get => sRGB;
            set
            {
                // Renamed from index 1 in the regex branch and index 2 in the default branch of
                // UpdateFactoryCalibNames.
                sRGB = value;
                OnPropertyRaised("SRGB");
            }
        }

        /// <summary>
        /// Gets or sets the DesignForWeb color.
        /// </summary>
        public string DesignForWeb
        {
            get => this.designForWeb;
            set
            {
                // DesignForWeb, DesignForPrint, Photography and HDVideo are renamed only for names
                // in goyaMonitorList, from positions 0 to 3 of the message array in that order.
                // Every other monitor keeps these resource defaults.
                this.designForWeb = value;
                this.OnPropertyRaised("DesignForWeb");
            }
        }

        /// <summary>
        /// Gets or sets the DesignForPrint color.
        /// </summary>
        public string DesignForPrint
        {
            get => this.designForPrint;
            set
            {
                this.designForPrint = value;
                this.OnPropertyRaised("DesignForPrint");
            }
        }

        /// <summary>
        /// Gets or sets the Photography color.
        /// </summary>
        public string Photography
        {
            get => this.photography;
            set
            {
                this.photography = value;
                this.OnPropertyRaised("Photography");
            }
        }

        /// <summary>
        /// Gets or sets the hdvideo  color.
        /// </summary>
        public string HDVideo
        {
            get => this.hDVideo;
            set
            {
                this.hDVideo = value;
                this.OnPropertyRaised(nameof(HDVideo));
            }
        }

        /// <summary>
        /// Gets or sets the bT709 D65 color.
        /// </summary>
        public string BT709D65
        {
            get => this.bT709D65;
            set
            {
                // BT709D65 and AdobeRGBD65 are renamed only in the OSDGmonitors branch, from
                // positions 3 and 2 of the message array.
                this.bT709D65 = value;
                this.OnPropertyRaised(nameof(BT709D65));
            }
        }

        /// <summary>
        /// Gets or sets the AdobeRGB D65 color.
        /// </summary>
        public string AdobeRGBD65
        {
            get => this.adobeRGBD65;
            set
            {
                this.adobeRGBD65 = value;
                this.OnPropertyRaised("AdobeRGBD65");
            }
        }

        /// <summary>
        /// Gets or sets the list of supported color values.
        /// </summary>
        public ObservableCollection<Color> SupprtedColorValues
        {
            // Returns the live collection rather than a copy. The map helpers and
            // UpdateUserCreatedCalibNames call Add through this getter, so the view learns of each
            // new choice through ObservableCollection's own notifications. Nothing in this class
            // removes entries; the collection only grows as features and calibration messages add
            // colors.
            get => supportedColorValues;
            set
            {
                // Replacing the collection raises a notification under the property's own name.
                // FillSupportedColorValueAsync raises the same name by hand once filling ends.
                supportedColorValues = value;
                OnPropertyRaised("SupprtedColorValues");
            }
        }

        /// <summary>
        /// Gets or sets the visibility of color preset
        /// </summary>
        public Visibility EnableColorPreset
        {
            get => enableColorPreset;
            set
            {
                // Visible on a legacy monitor when Color_Preset is supported. On a non-legacy
                // monitor it is Visible when the AdditionalColorPresetsB01 values share at least
                // one entry with availableUserCalibColors.
                enableColorPreset = value;
                OnPropertyRaised(nameof(this.EnableColorPreset));
            }
        }

        /// <summary>
        /// Gets or sets the visibility of white point
        /// </summary>
        public Visibility EnableWhitePoint
        {
            get => enableWhitePoint;
            set
            {
                // Set from several steps of FillSupportedColorValueAsync. It becomes Visible
                // through Selecting_Color_Preset or LowBlueMode support on legacy monitors, or
                // through traditional presets on non-legacy ones. It is forced back to Collapsed
                // when reading the current preset fails on a legacy monitor, and when
                // AdditionalColorPresetsB01 is unsupported on a non-legacy one.
                enableWhitePoint = value;
                OnPropertyRaised(nameof(this.EnableWhitePoint));
            }
        }

        /// <summary>
        /// Gets or sets the currently selected color .
        /// </summary>
        public Color SelectedColorEnumPreset
        {
            get => selectedColorEnumPreset;
            set
            {
                // The write happens before the field changes. defaultColor and colors with no
                // mapping are rejected outright; any other color is translated to its sub-VCP
                // value through the map for the monitor's kind and sent to the monitor. The field
                // changes only when SetColorPresetValue returns true, so a rejected write leaves
                // selectedColorEnumPreset and the notifications untouched. Values read back from
                // the monitor must go through SetSelectedColorEnum instead, which skips this
                // write.
                var subVcpFunction = GetSubVcpFromColorEnum(this.isLegacy, value);
                if (value != Color.defaultColor && (int)subVcpFunction != -1 && _displayHandler.SetColorPresetValue(this._monitorDetail.SerialNum, subVcpFunction))
                {
                    selectedColorEnumPreset = value;
                    OnPropertyRaised("SelectedColorEnumPreset");
                    // The sub-VCP value is looked up again in the same map, so it equals the value
                    // just written. It is sent as an int to every ColorPresetMessageModel
                    // recipient registered with the default WeakReferenceMessenger.
                    var colorValue = this.GetSubVcpFromColorEnum(this.isLegacy, value);

                    //update the app mode window.
                    WeakReferenceMessenger.Default.Send(new ColorPresetMessageModel()
                    {
                        ColorValue = (int)colorValue
                    });

                    // string.Format calls ToString on the enum, so the log shows the Color
                    // member's name rather than the sub-VCP number.
                    logger.WriteLog(EventLevel.Informational, string.Format("color changed: color enum {0}", selectedColorEnumPreset));
                }
            }

        }

        /// <summary>
        /// Initializes a new instance of the ColorPresetViewModel class.
        /// </summary>
        public ColorPresetViewModel(ILogger loggerInst, MonitorDetail monitorModel, IDisplayHandler handler, OSDNotificationHelper oSDNotification)
        {
            // The constructor only stores dependencies and creates empty maps and an empty choice
            // collection. Nothing is read from the monitor until InitializeViewModelAsync runs.
            this.logger = loggerInst;
            this._monitorDetail = monitorModel;
            this._displayHandler = handler;
            this.notificationHelper = oSDNotification;
            this.legacyColorMapCollection = new Dictionary<Color, SubVcpFunction>();
            this.newMonitorColorMapCollection = new Dictionary<Color, SubVcpFunction>();
            this.supportedColorValues = new ObservableCollection<Color>();
            // The legacy flag is read once here and used by every lookup afterwards. It picks
            // which map FillColor writes and which map the Color/sub-VCP conversions search, so
            // both directions stay consistent for the life of this instance.
            this.isLegacy = this._monitorDetail.IsLegacy;
            // WeakReferenceMessenger keeps only a weak reference to this instance, so the
            // registration alone does not keep the view model alive. Each UserCalibMsgModel sent
            // on the default messenger then runs UpdateUserCalibNames. If a message arrives before
            // initialization, the maps hold at most the user entries that message adds, so a
            // current preset outside them maps to defaultColor and the selection is left
            // unchanged.
            WeakReferenceMessenger.Default.Register<UserCalibMsgModel>(this, this.UpdateUserCalibNames);
        }

        /// <summary>
        /// Override method Initialize View Model async .
        /// </summary>
        /// <returns> Task . </returns>
        public override async Task InitializeViewModelAsync()
        {
            // ConfigureAwait(true) resumes on the captured context, normally the WPF UI thread, so
            // the collection adds and property notifications inside the fill run on the thread the
            // bindings use. The fill catches its own exceptions, so this task completes even when
            // a monitor query fails.
            await this.FillSupportedColorValueAsync(this.isLegacy).ConfigureAwait(true);
        }

        /// <summary>
        /// Return sub feature value of corresponding color enum.
        /// </summary>
        /// <param name="isLegacy">legacy or not.</param>
        /// <param name="colorEnum">target color enum.</param>
        /// <returns>The sub vcp value of color</returns>
        private SubVcpFunction GetSubVcpFromColorEnum(bool isLegacy, Color colorEnum)
        {
            // Casting -1 produces a sentinel that callers such as SetSelectedColorEnum compare as
            // an int to detect a color with no mapping. The isLegacy parameter, not the field,
            // picks the map, and every caller here passes the field's value. Example: with the
            // legacy map holding warm to Warm, (true, warm) returns Warm, while (false, warm)
            // searches the other map and returns the -1 sentinel.
            SubVcpFunction subVcpFunction = (SubVcpFunction)(-1);
            if (isLegacy)
            {
                // Checking ContainsKey first avoids the KeyNotFoundException that the dictionary
                // indexer throws for a missing key.
                if (this.legacyColorMapCollection.ContainsKey(colorEnum))
                {
                    subVcpFunction = this.legacyColorMapCollection[colorEnum];
                }
            }
            else
            {
                if (this.newMonitorColorMapCollection.ContainsKey(colorEnum))
                {
                    subVcpFunction = this.newMonitorColorMapCollection[colorEnum];
                }
            }

            // The result is never null or an exception; callers must test for the -1 sentinel
            // themselves.
            return subVcpFunction;
        }

        /// <summary>
        /// Returns parent vcp function from color enum.
        /// </summary>
        /// <param name="colorEnum">The enum</param>
        /// <returns>parent vcp</returns>
        private VcpFunction GetVcpOfColorEnum(Color colorEnum)
        {
            // default is the enum's zero value. It is returned for any Color the switch does not
            // list, for example defaultColor.
            VcpFunction vcpOfColor = default;
            switch (colorEnum)
            {
                // Colors in this first group belong to Color_Preset on both monitor kinds.
                case Color.full:
                case Color.calibSrgbD65:
                case Color.rec709:
                case Color.rec601:
                case Color.dcip3:
                case Color.custom1:
                case Color.custom2:
                case Color.custom3:
                case Color.custom4:
                case Color.custom5:
                case Color.custom6:
                case Color.custom7:
                case Color.dcim:
                    vcpOfColor = VcpFunction.Color_Preset;
                    break;
                case Color.adobeRGb:
                case Color.userCalib1:
                case Color.userCalib2:
                case Color.userCalib3:
                case Color.userCalib4:
                case Color.userCalib5:
                case Color.userCalib6:
                case Color.userCalib7:
                case Color.userCalib8:
                case Color.userCalib9:
                case Color.userCalib10:
                case Color.lowBlueLight:
                case Color.reading:
                case Color.night:
                case Color.cinema:
                case Color.gaming:
                case Color.text:
                case Color.lblcool:
                case Color.lblWarm:
                case Color.lblneutral:
                case Color.lblCustom:
                case Color.lblCinema:
                case Color.lblGaming:
                case Color.lblPhoto:
                case Color.lblHpEnhance:
                case Color.multimedia:
                case Color.technicolor:
                case Color.fullNative:
                case Color.bt709D65:
                case Color.adobeRGBD65:
                case Color.bt601:
                case Color.p3d65:
                case Color.bt2020:
                case Color.epd:
                case Color.srgbD50:
                case Color.adobeRgbD50:
                case Color.trcustom1:
                case Color.trcustom2:
                case Color.trcustom3:
                case Color.trcustom4:
                case Color.trcustom5:
                case Color.standard:
                case Color.Movie:
                case Color.customRgb:
                case Color.lblDicom:
                case Color.DesignWeb:
                case Color.DesignPrint:
                case Color.Photography:
                case Color.HDVideo:
                case Color.GameRemasterMode:
                case Color.ColorMatch:
                case Color.Eco:
                case Color.Fps:
                case Color.Rpg:
                case Color.Rts:
                case Color.userCalib11:
                case Color.userCalib12:
                case Color.userCalib13:
                case Color.userCalib14:
                case Color.userCalib15:
                case Color.userCalib16:
                case Color.displayP3:
                case Color.bt709:
                case Color.srgb:
                case Color.srgbD65:
                    // For this group the parent depends on the isLegacy field, not on a parameter:
                    // legacy monitors use AdditionalColorPresets and all others use
                    // AdditionalColorPresetsB01.
                    if (this.isLegacy)
                    {
                        vcpOfColor = VcpFunction.AdditionalColorPresets;
                    }
                    else
                    {
                        vcpOfColor = VcpFunction.AdditionalColorPresetsB01;
                    }

                    break;
                // Colors in this last group map to LowBlueMode on both monitor kinds.
                case Color.warm:
                case Color.cool:
                case Color.vivid:
                case Color.panelNative:
                case Color.hpEnhance:
                case Color.trdLowBlueLight:
                case Color.trdReading:
                case Color.trdNight:
                case Color.tradSrgb:
                case Color.dicom:
                case Color.dicom0:
                case Color.dicom2:
                case Color.neutral:
                case Color.customcolor:
                    vcpOfColor = VcpFunction.LowBlueMode;
                    break;
            }

            // The method only classifies a Color; it reads neither map, so it answers the same way
            // whether or not the color was reported by the monitor.
            return vcpOfColor;
        }

        /// <summary>
        /// Gets the color enum from sub vcp value.
        /// </summary>
        /// <param name="isLegacy">The is legacy</param>
        /// <param name="subVcpFunction">The sub vcp function</param>
        /// <returns>The corresponding color enum</returns>
        private Color GetColorEnumFromSubVcp(bool isLegacy, SubVcpFunction subVcpFunction)
        {
            // Reverse lookup: scans the chosen map for an entry whose value equals the sub-VCP and
            // returns its key, or defaultColor when none matches. Example: a legacy map holding
            // trdReading to LegacyReading turns LegacyReading into trdReading. A value the monitor
            // never reported yields defaultColor, which SetSelectedColorEnum then ignores because
            // no FillColor case maps defaultColor, so it converts back to -1.
            Color temp = Color.defaultColor;
            if (isLegacy)
            {
                // Where is lazy, so Any and FirstOrDefault each enumerate the filter again. The
                // Any check guarantees that FirstOrDefault finds an entry, so the empty default
                // pair never reaches temp. If several keys shared the value, the first in the
                // dictionary's enumeration order would win.
                var singleOrDefault = this.legacyColorMapCollection.Where(x => x.Value == subVcpFunction);
                if (singleOrDefault.Any())
                {
                    temp = singleOrDefault.FirstOrDefault().Key;
                }
            }
            else
            {
                var singleOrDefault = this.newMonitorColorMapCollection.Where(x => x.Value == subVcpFunction);
                if (singleOrDefault.Any())
                {
                    temp = singleOrDefault.FirstOrDefault().Key;
                }
            }

            // The method returns a Color even for unknown input, so callers cannot tell a genuine
            // defaultColor from a failed match except by mapping it back.
            return temp;
        }

        /// <summary>
        /// Given monitor is legacy or not, fill supported color list and the respective color maps.
        /// </summary>
        /// <param name="isLegacy">legacy or not.</param>
        /// <returns>Task</returns>
        private async Task FillSupportedColorValueAsync(bool isLegacy)
        {
            //---------------- Check monitor category and make corresponding color enum.-----------------
            try
            {
                // Legacy monitors spread their presets over three features, each queried and
                // filled in turn. All three FillColor calls write into the same legacy map and
                // SupprtedColorValues. Because an already mapped Color is skipped, the first
                // feature to report a given Color decides its sub-VCP value.
                if (isLegacy)
                {
                    // Color_Preset support alone decides EnableColorPreset on legacy monitors.
                    // When it is unsupported, its values are never read, so none of its colors
                    // become choices.
                    bool isColorPresetSupported = await this._displayHandler.IsFeatureSupportedAsync(this._monitorDetail.SerialNum, VcpFunction.Color_Preset).ConfigureAwait(true);
                    if (isColorPresetSupported)
                    {
                        this.EnableColorPreset = System.Windows.Visibility.Visible;
                        this.FillColor(VcpFunction.Color_Preset, isLegacy);
                    }
                    else
                    {
                        this.EnableColorPreset = System.Windows.Visibility.Collapsed;
                    }

                    // Selecting_Color_Preset support turns on the white-point section. The
                    // blue-light section is added only if its sub-features share a value with
                    // availableLegacyLowBlueLightColors. Example: sub-features {LegacyReading,
                    // Warm} share LegacyReading, so EnableBlueLight becomes Visible; {Warm, Cool}
                    // share nothing and leave it unchanged.
                    bool isComaptibleToWhitePointAlgo = await this._displayHandler.IsFeatureSupportedAsync(this._monitorDetail.SerialNum, VcpFunction.Selecting_Color_Preset).ConfigureAwait(true);
                    if (isComaptibleToWhitePointAlgo)
                    {
                        this.EnableWhitePoint = System.Windows.Visibility.Visible;
                        // The sub-feature values are fetched here for the overlap test, and
                        // FillColor fetches them again on its own, so the handler is asked twice
                        // for this feature.
                        var subVcpValues = this._displayHandler.GetSubFeatureValues(this._monitorDetail.SerialNum, VcpFunction.Selecting_Color_Preset);
                        if (subVcpValues.Intersect(this.availableLegacyLowBlueLightColors).Any())
                        {
                            this.EnableBlueLight = System.Windows.Visibility.Visible;
                        }
                        this.FillColor(VcpFunction.Selecting_Color_Preset, isLegacy);
                    }
                    else
                    {
                        // This Collapsed can be undone by the LowBlueMode step below, which sets
                        // EnableBlueLight to Visible again when its own sub-features overlap the
                        // same list.
                        this.EnableBlueLight = System.Windows.Visibility.Collapsed;
                    }

                    // LowBlueMode support also shows the white-point section, so either this
                    // feature or Selecting_Color_Preset is enough. Here the colors are mapped
                    // before the overlap test, and the test uses the same legacy low-blue-light
                    // list.
                    bool isWhitePointSupported = await this._displayHandler.IsFeatureSupportedAsync(this._monitorDetail.SerialNum, VcpFunction.LowBlueMode).ConfigureAwait(true);
                    if (isWhitePointSupported)
                    {
                        this.EnableWhitePoint = System.Windows.Visibility.Visible;
                        this.FillColor(VcpFunction.LowBlueMode, isLegacy);

                        var subVcpValues = this._displayHandler.GetSubFeatureValues(this._monitorDetail.SerialNum, VcpFunction.LowBlueMode);
                        if (subVcpValues.Intersect(this.availableLegacyLowBlueLightColors).Any())
                        {
                            this.EnableBlueLight = System.Windows.Visibility.Visible;
                        }
                    }

                    SubVcpFunction getPresetColor;
                    // The current preset is read only after all three features are mapped, because
                    // the reverse lookup needs the filled map; SetSelectedColorEnum then marks it
                    // without writing it back. When the read fails, EnableWhitePoint is collapsed
                    // even if an earlier step made it Visible, while the other two sections keep
                    // their state.
                    if (this._displayHandler.GetColorPresetValue(this._monitorDetail.SerialNum, out getPresetColor))
                    {
                        this.SetSelectedColorEnum(this.GetColorEnumFromSubVcp(isLegacy, getPresetColor));
                    }
                    else
                    {
                        this.EnableWhitePoint = System.Windows.Visibility.Collapsed;
                    }
                }
                else
                {
                    // Non-legacy monitors report all presets through AdditionalColorPresetsB01.
                    // Its values alone decide all three section visibilities, by overlap with the
                    // three lists declared above. A section with no overlap keeps its initial
                    // Collapsed value.
                    bool feature4b01Supported = await this._displayHandler.IsFeatureSupportedAsync(this._monitorDetail.SerialNum, VcpFunction.AdditionalColorPresetsB01).ConfigureAwait(true);
                    if (feature4b01Supported)
                    {
                        var subvcpValues = this._displayHandler.GetSubFeatureValues(this._monitorDetail.SerialNum, VcpFunction.AdditionalColorPresetsB01);

                        if (subvcpValues.Intersect(this.NonLegacyTraditionalColorList).Any())
                        {
                            this.logger.WriteLog(EventLevel.Informational, "Color card: Traditional section enabled ");
                            this.EnableWhitePoint = System.Windows.Visibility.Visible;
                        }
                        // The low-blue-light test uses availableNonLegacyLowBlueLightColors rather
                        // than the legacy list. Each of the three tests is independent, so any
                        // combination of sections can be shown.
                        if (subvcpValues.Intersect(this.availableNonLegacyLowBlueLightColors).Any())
                        {
                            this.logger.WriteLog(EventLevel.Informational, "Color card: lowBlueLight section enabled ");
                            this.EnableBlueLight = System.Windows.Visibility.Visible;
                        }
                        // Example: values {UserCalibrated2, LowBlueLight} overlap the
                        // user-calibration list and the low-blue-light list, so EnableColorPreset
                        // and EnableBlueLight become Visible and EnableWhitePoint stays Collapsed.
                        if (subvcpValues.Intersect(this.availableUserCalibColors).Any())
                        {
                            this.logger.WriteLog(EventLevel.Informational, "Color card: user calibrated section enabled ");
                            this.EnableColorPreset = System.Windows.Visibility.Visible;
                        }

                        // Mapping runs after the visibility tests and before the readback, so
                        // GetColorEnumFromSubVcp can find the current preset in the filled map.
                        this.FillColor(VcpFunction.AdditionalColorPresetsB01, isLegacy);

                        SubVcpFunction getPresetColor;
                        // Unlike the legacy path, a failed read here leaves EnableWhitePoint as
                        // set above and sends no message.
                        if (this._displayHandler.GetColorPresetValue(this._monitorDetail.SerialNum, out getPresetColor))
                        {
                            this.SetSelectedColorEnum(this.GetColorEnumFromSubVcp(isLegacy, getPresetColor));
                            // The value sent is rebuilt by converting sub-VCP to Color and back,
                            // so it equals getPresetColor whenever that value is mapped. An
                            // unmapped preset becomes defaultColor and then the -1 sentinel, and
                            // recipients receive -1.
                            var colorValue = this.GetSubVcpFromColorEnum(isLegacy, this.GetColorEnumFromSubVcp(isLegacy, getPresetColor));

                            //update the app mode window.
                            WeakReferenceMessenger.Default.Send(new ColorPresetMessageModel()
                            {
                                ColorValue = (int)colorValue
                            });
                        }
                    }
                    else
                    {
                        // Without AdditionalColorPresetsB01 no colors are mapped, the collection
                        // stays empty and the current preset is never read.
                        this.EnableWhitePoint = System.Windows.Visibility.Collapsed;
                    }
                }
                // Raised once after all filling, so any binding to the collection property reads
                // it again. On the legacy path this also runs when no feature was supported.
                this.OnPropertyRaised(nameof(this.SupprtedColorValues));
            }
            catch (Exception ex)
            {
                // An exception from the handler ends the fill early and is only logged. Sections
                // and colors set before the failure stay as they were, so the view can show a
                // partly filled card.
                this.logger.LogException(ex);
            }
        }

        /// <summary>
        /// Called when color changed in UI / color changed by OSD / color changed by windows mode switch , marking corresponding color button in UI to  selecetd.
        /// </summary>
        /// <param name="colorEnum">color enum to be set.</param>
        public void SetSelectedColorEnum(Color colorEnum)
        {
            // Unlike the SelectedColorEnumPreset setter, this method changes only the field and
            // its notification and never writes to the monitor, which suits values just read from
            // it. A Color is accepted only if the map for the monitor's kind holds it. For
            // example, defaultColor from a failed readback converts to -1 and is ignored, so the
            // previous selection stays marked.
            int result = (int)this.GetSubVcpFromColorEnum(this.isLegacy, colorEnum);
            if (result != -1)
            {

                // Writing the backing field directly bypasses the property setter, which would
                // send the same value back to the monitor and broadcast another
                // ColorPresetMessageModel.
                this.selectedColorEnumPreset = colorEnum;

                this.OnPropertyRaised(nameof(this.SelectedColorEnumPreset));
                // The logged number is the sub-VCP value as an int, not the Color member.
                this.logger.WriteLog(EventLevel.Informational, string.Format("SetSelectedColorEnum: color card ui updated: {0}", result));
            }
        }

        /// <summary>
        /// Fill the limited set of colors as per parent vcp function.
        /// </summary>
        /// <param name="feature">The parent vcp function.</param>
        /// <param name="isLegacy">The Is Legacy.</param>
        private void FillColor(VcpFunction feature, bool isLegacy)
        {
            // For each recognised value, FillColor registers a Color choice in the map for the
            // monitor's kind. For non-legacy monitors it also collects a display name in the
            // static ColorPresetList.
            var colorSubVcpValues = this._displayHandler.GetSubFeatureValues(this._monitorDetail.SerialNum, feature);
            // Names are looked up in the English culture from this assembly's resource table,
            // whatever the current UI culture. ResourceManager.GetString returns null for a
            // missing key, and such a null is added to the list as is.
            CultureInfo myculture = new("en");
            ResourceManager rm = new("IXVEVO.DisplayCenter.UI.Resources.Resources", Assembly.GetExecutingAssembly());
            // The static list is replaced, not appended to, on every call and is shared by all
            // instances. After several calls (the legacy path makes up to three, and other
            // instances make their own), GetCalibColorPresetList sees only the names from the most
            // recent call. Legacy branches add no names, so a legacy call leaves the list empty.
            ColorPresetList = new List<string>();
            // Values with no case below, or whose case does nothing for the current monitor kind,
            // are skipped without notice. The order of the returned values sets the order of
            // SupprtedColorValues and decides which value wins when two values map to one Color.
            foreach (var color in colorSubVcpValues)
            {
                switch (color)
                {
                    // Several sub-VCP values share one Color, and the map helpers keep only the
                    // first. Names are still added to ColorPresetList when the helper skipped a
                    // repeated Color, so the list can repeat a name; reporting both snippetGaming
                    // and Gaming adds the gaming name twice.
                    case SubVcpFunction.Full:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.full, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.full, color);
                            var full = rm.GetString("Full", myculture);
                            ColorPresetList.Add(full);
                        }
                        break;
                    // srgbD65, srgb, adobeRGB, custom1 to custom7 and a few later cases map a
                    // Color on both monitor kinds but add no name to ColorPresetList. They become
                    // choices without a listed name.
                    case SubVcpFunction.srgbD65:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.calibSrgbD65, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.calibSrgbD65, color);
                        }
                        break;
                    case SubVcpFunction.srgb:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.srgb, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.srgb, color);
                        }
                        break;
                    case SubVcpFunction.BT709:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.rec709, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.rec709, color);
                            var rec709 = rm.GetString("Rec709", myculture);
                            ColorPresetList.Add(rec709);
                        }
                        break;
                    case SubVcpFunction.adobeRGB:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.adobeRGb, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.adobeRGb, color);
                        }
                        break;
                    case SubVcpFunction.Bt601:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.rec601, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.rec601, color);
                            var rec601 = rm.GetString("Rec601", myculture);
                            ColorPresetList.Add(rec601);
                        }
                        break;
                    case SubVcpFunction.snippetDcip3:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.dcip3, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.dcip3, color);
                            var dcip3 = rm.GetString("DCIP3", myculture);
                            ColorPresetList.Add(dcip3);
                        }
                        break;
                    case SubVcpFunction.custom1:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom1, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom1, color);
                        }
                        break;
                    case SubVcpFunction.custom2:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom2, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom2, color);
                        }
                        break;
                    case SubVcpFunction.custom3:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom3, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom3, color);
                        }
                        break;
                    case SubVcpFunction.custom4:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom4, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom4, color);
                        }
                        break;
                    case SubVcpFunction.custom5:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom5, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom5, color);
                        }
                        break;
                    case SubVcpFunction.custom6:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom6, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom6, color);
                        }
                        break;
                    case SubVcpFunction.custom7:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.custom7, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.custom7, color);
                        }
                        break;
                    case SubVcpFunction.Dcim:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.dcim, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.dcim, color);
                            var dcim = rm.GetString("DCIM", myculture);
                            ColorPresetList.Add(dcim);
                        }
                        break;
                    // DownloadColorPreset is handled only for non-legacy monitors, where it maps
                    // to epd; a legacy monitor reporting it gets no choice.
                    case SubVcpFunction.DownloadColorPreset:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.epd, color);
                            var epd = rm.GetString("EPD", myculture);
                            ColorPresetList.Add(epd);
                        }
                        break;
                    // LegacyTradLowBlueLight and LegacyLowBlueLight are mapped only for legacy
                    // monitors. On a non-legacy monitor they produce no choice.
                    case SubVcpFunction.LegacyTradLowBlueLight:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.trdLowBlueLight, color);
                        }
                        break;

                    case SubVcpFunction.LegacyLowBlueLight:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lowBlueLight, color);
                        }
                        break;

                    // LowBlueLight is the non-legacy counterpart and maps to the same Color,
                    // lowBlueLight, that LegacyLowBlueLight uses on legacy monitors.
                    case SubVcpFunction.LowBlueLight:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lowBlueLight, color);
                            var lowBlueLight = rm.GetString("LowblueLight", myculture);
                            ColorPresetList.Add(lowBlueLight);
                        }
                        break;
                    // LegacyReading maps to a different Color by monitor kind: trdReading on
                    // legacy monitors and reading on all others.
                    case SubVcpFunction.LegacyReading:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.trdReading, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.reading, color);
                            var reading = rm.GetString("Reading", myculture);
                            ColorPresetList.Add(reading);
                        }
                        break;
                    // srgbD50, adobeRGBD50, FullNative and the BT values that follow are handled
                    // only for non-legacy monitors.
                    case SubVcpFunction.srgbD50:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.srgbD50, color);
                            var sRGBD50 = rm.GetString("SrgbD50", myculture);
                            ColorPresetList.Add(sRGBD50);
                        }
                        break;

                    // LegacyNight maps to reading on legacy monitors and is ignored on non-legacy
                    // ones.
                    case SubVcpFunction.LegacyNight:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.reading, color);
                        }
                        break;
                    // On non-legacy monitors both this value and LegacyReading map to reading.
                    // Whichever comes first keeps the map entry, yet both add the Reading name.
                    case SubVcpFunction.DownloadColorPresetToLowBlueLight:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.reading, color);
                            var reading = rm.GetString("Reading", myculture);
                            ColorPresetList.Add(reading);
                        }
                        break;
                    // TradNight maps to trdNight on both monitor kinds and adds the Night name,
                    // the same name LegacyNightColor adds for night, so two distinct choices share
                    // one string.
                    case SubVcpFunction.TradNight:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.trdNight, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.trdNight, color);
                            var night = rm.GetString("Night", myculture);
                            ColorPresetList.Add(night);
                        }
                        break;
                    case SubVcpFunction.adobeRGBD50:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.adobeRgbD50, color);

                            var adobeRGBD50 = rm.GetString("AdobeRGBD50", myculture);
                            ColorPresetList.Add(adobeRGBD50);
                        }
                        break;
                    // PanelNative and LegacyNightColor both map to night on legacy monitors. The
                    // one returned first by GetSubFeatureValues keeps the entry, and the other
                    // adds no choice.
                    case SubVcpFunction.PanelNative:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.night, color);
                        }
                        break;

                    case SubVcpFunction.LegacyNightColor:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.night, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.night, color);
                            var night = rm.GetString("Night", myculture);
                            ColorPresetList.Add(night);
                        }
                        break;
                    // LegacySrgb maps to tradSrgb on both kinds and, for non-legacy monitors, adds
                    // the sRGB name.
                    case SubVcpFunction.LegacySrgb:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.tradSrgb, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.tradSrgb, color);
                            var Srgb = rm.GetString("sRGB", myculture);
                            ColorPresetList.Add(Srgb);
                        }
                        break;
                    case SubVcpFunction.Warm:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.warm, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.warm, color);
                            var warm = rm.GetString("Warm", myculture);
                            ColorPresetList.Add(warm);
                        }
                        break;
                    case SubVcpFunction.Cool:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.cool, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.cool, color);
                            var cool = rm.GetString("Cool", myculture);
                            ColorPresetList.Add(cool);
                        }
                        break;
                    // Dicom and Dicom0 add the DCIM name, as do Dcim and HPDCIM, while mapping to
                    // distinct Colors, so several choices can share one display string.
                    case SubVcpFunction.Dicom:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.dicom, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.dicom, color);
                            var dicom = rm.GetString("DCIM", myculture);
                            ColorPresetList.Add(dicom);
                        }

                        break;
                    case SubVcpFunction.Dicom0:

                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.dicom0, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.dicom0, color);
                            var dicom = rm.GetString("DCIM", myculture);
                            ColorPresetList.Add(dicom);
                        }

                        break;
                    case SubVcpFunction.Dicom2:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.dicom2, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.dicom2, color);
                            var dicom = rm.GetString("Dicom2", myculture);
                            ColorPresetList.Add(dicom);
                        }
                        break;
                    case SubVcpFunction.Neutral:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.neutral, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.neutral, color);
                            var neutral = rm.GetString("Neutral", myculture);
                            ColorPresetList.Add(neutral);
                        }
                        break;
                    case SubVcpFunction.Vivid:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.vivid, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.vivid, color);
                            var vivid = rm.GetString("vivid", myculture);
                            ColorPresetList.Add(vivid);
                        }
                        break;
                    case SubVcpFunction.snippetCinema:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.cinema, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.cinema, color);
                            var cinema = rm.GetString("cinema", myculture);
                            ColorPresetList.Add(cinema);
                        }
                        break;
                    case SubVcpFunction.snippetGaming:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.gaming, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.gaming, color);
                            var gaming = rm.GetString("gaming", myculture);
                            ColorPresetList.Add(gaming);
                        }
                        break;
                    // snippetCustomRgb maps to customcolor, and snippetSrgb further down maps to
                    // customRgb; both add the CustomRGB name, so two choices can share it.
                    case SubVcpFunction.snippetCustomRgb:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.customcolor, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.customcolor, color);
                            var customcolor = rm.GetString("CustomRGB", myculture);
                            ColorPresetList.Add(customcolor);
                        }
                        break;
                    case SubVcpFunction.snippetPanelNative:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.panelNative, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.panelNative, color);
                            var panelNative = rm.GetString("PanelNative", myculture);
                            ColorPresetList.Add(panelNative);
                        }
                        break;
                    case SubVcpFunction.HpEnhance:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.hpEnhance, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.hpEnhance, color);
                        }
                        break;
                    case SubVcpFunction.FullNative:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.fullNative, color);
                            var fullNative = rm.GetString("FullNative", myculture);
                            ColorPresetList.Add(fullNative);
                        }
                        break;
                    // Technicolor maps to text on legacy monitors only; TechnicolorLocal further
                    // down maps to technicolor.
                    case SubVcpFunction.Technicolor:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.text, color);
                        }
                        else
                        {
                        }
                        break;
                    // The legacy-prefixed cool, warm, neutral, custom, cinema, gaming, photo and
                    // IXVEVO-enhance values map to the lbl Colors on legacy monitors only. On
                    // non-legacy monitors the Trad, HPSRGB and HPEnhance values fill the same
                    // Colors.
                    case SubVcpFunction.legacyCool:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblcool, color);
                        }
                        else
                        {
                        }
                        break;
                    // Custom2Color, Custom3Color, Custom4Color and snippetCustom map to trcustom2,
                    // trcustom3, trcustom4 and trcustom1 on non-legacy monitors only. Custom5 maps
                    // to trcustom5 on both kinds.
                    case SubVcpFunction.Custom4Color:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.trcustom4, color);
                            var custom4 = rm.GetString("Custom4", myculture);
                            ColorPresetList.Add(custom4);
                        }
                        break;
                    case SubVcpFunction.legacyWarm:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblWarm, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.Custom2Color:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.trcustom2, color);
                            var custom2 = rm.GetString("Custom2", myculture);
                            ColorPresetList.Add(custom2);
                        }
                        break;
                    case SubVcpFunction.legacyNeutral:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblneutral, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.Custom3Color:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.trcustom3, color);
                            var custom3 = rm.GetString("Custom3", myculture);
                            ColorPresetList.Add(custom3);
                        }
                        break;
                    case SubVcpFunction.BT709D65:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.bt709D65, color);
                            var bT709D65 = rm.GetString("BT709D65", myculture);
                            ColorPresetList.Add(bT709D65);
                        }
                        break;
                    // DownloadColorPresetToTraditional and UserCalibrated17 map to the Colors
                    // bt709 and displayP3 on non-legacy monitors and add no name to
                    // ColorPresetList.
                    case SubVcpFunction.DownloadColorPresetToTraditional:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.bt709, color);
                        }
                        break;
                    case SubVcpFunction.UserCalibrated17:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.displayP3, color);
                        }
                        break;
                    case SubVcpFunction.legacyCustom6:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblCustom, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.ADBE_RGB_D65:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.adobeRGBD65, color);
                            var adobeRGBD65 = rm.GetString("AdobeRGBD65", myculture);
                            ColorPresetList.Add(adobeRGBD65);
                        }
                        break;
                    case SubVcpFunction.legacyCinema:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblCinema, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.P3_D65:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.p3d65, color);
                            var p3d65 = rm.GetString("P3D65", myculture);
                            ColorPresetList.Add(p3d65);
                        }
                        break;
                    case SubVcpFunction.legacyGaming:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblGaming, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.BT601:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.bt601, color);
                            var bT601 = rm.GetString("BT601", myculture);
                            ColorPresetList.Add(bT601);
                        }
                        break;
                    case SubVcpFunction.legacyPhotoColor:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblPhoto, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.BT2020:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.bt2020, color);
                            var bT2020 = rm.GetString("BT2020", myculture);
                            ColorPresetList.Add(bT2020);
                        }
                        break;
                    case SubVcpFunction.legacyHpEnhance:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblHpEnhance, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.snippetCustom:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.trcustom1, color);
                            var custom = rm.GetString("Custom1", myculture);
                            ColorPresetList.Add(custom);
                        }
                        break;
                    case SubVcpFunction.legacyMultimediaLocal:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.multimedia, color);
                        }
                        else
                        {
                        }
                        break;
                    case SubVcpFunction.TechnicolorLocal:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.technicolor, color);
                        }
                        else
                        {
                        }
                        break;
                    // HPDCIM maps to lblDicom on non-legacy monitors only.
                    case SubVcpFunction.HPDCIM:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lblDicom, color);
                            var lblDicom = rm.GetString("DCIM", myculture);
                            ColorPresetList.Add(lblDicom);
                        }
                        break;
                    case SubVcpFunction.Custom5:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.trcustom5, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.trcustom5, color);
                            var custom5 = rm.GetString("Custom5", myculture);
                            ColorPresetList.Add(custom5);
                        }
                        break;
                    // In this group the Color member differs from the sub-VCP name: Movie maps to
                    // standard, Cinema to Movie, Multimedia to cinema, Photo to multimedia and
                    // Standard to vivid. Standard shares vivid with Vivid, so when both are
                    // reported only the first keeps the entry.
                    case SubVcpFunction.Movie:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.standard, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.standard, color);
                            var standard = rm.GetString("Standard", myculture);
                            ColorPresetList.Add(standard);
                        }
                        break;
                    // Gaming and snippetGaming both map to gaming, and Multimedia and
                    // snippetCinema both map to cinema; in each pair the first reported value
                    // keeps the entry.
                    case SubVcpFunction.Gaming:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.gaming, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.gaming, color);
                            var gaming = rm.GetString("gaming", myculture);
                            ColorPresetList.Add(gaming);
                        }
                        break;
                    case SubVcpFunction.Standard:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.vivid, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.vivid, color);
                            var vivid = rm.GetString("vivid", myculture);
                            ColorPresetList.Add(vivid);
                        }
                        break;
                    case SubVcpFunction.Cinema:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.Movie, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.Movie, color);
                            var movie = rm.GetString("Movie", myculture);
                            ColorPresetList.Add(movie);
                        }
                        break;
                    case SubVcpFunction.Multimedia:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.cinema, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.cinema, color);
                            var cinema = rm.GetString("cinema", myculture);
                            ColorPresetList.Add(cinema);
                        }
                        break;
                    case SubVcpFunction.Photo:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.multimedia, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.multimedia, color);
                            var Srgb = rm.GetString("Multimedia", myculture);
                            ColorPresetList.Add(Srgb);
                        }
                        break;
                    case SubVcpFunction.HPSRGB:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblPhoto, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lblPhoto, color);
                            var photo = rm.GetString("Photo", myculture);
                            ColorPresetList.Add(photo);
                        }
                        break;
                    case SubVcpFunction.HPEnhance:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.lblHpEnhance, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lblHpEnhance, color);
                            var hpenhance = rm.GetString("HPEnhance", myculture);
                            ColorPresetList.Add(hpenhance);
                        }
                        break;
                    // snippetSrgb maps to customRgb, not to an sRGB Color, and adds the CustomRGB
                    // name.
                    case SubVcpFunction.snippetSrgb:
                        if (isLegacy)
                        {
                            this.MapColorEnumInLegacy(Color.customRgb, color);
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.customRgb, color);
                            var customRgb = rm.GetString("CustomRGB", myculture);
                            ColorPresetList.Add(customRgb);
                        }
                        break;
                    // On non-legacy monitors TradCool, TradWarm and TradNeutral map to lblcool,
                    // lblWarm and lblneutral, the Colors legacyCool, legacyWarm and legacyNeutral
                    // use on legacy monitors. They add the same Cool, Warm and Neutral names as
                    // the plain cases, so those names can appear twice.
                    case SubVcpFunction.TradCool:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lblcool, color);
                            var cool = rm.GetString("Cool", myculture);
                            ColorPresetList.Add(cool);
                        }
                        break;
                    case SubVcpFunction.TradWarm:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lblWarm, color);
                            var warm = rm.GetString("Warm", myculture);
                            ColorPresetList.Add(warm);
                        }
                        break;
                    case SubVcpFunction.TradNeutral:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.lblneutral, color);
                            var neutral = rm.GetString("Neutral", myculture);
                            ColorPresetList.Add(neutral);
                        }
                        break;
                    // DesignForWeb, DesignForPrint, Photography and HDVideo map on non-legacy
                    // monitors only and add no name to ColorPresetList.
                    case SubVcpFunction.DesignForWeb:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.DesignWeb, color);
                        }
                        break;
                    case SubVcpFunction.DesignForPrint:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.DesignPrint, color);
                        }
                        break;
                    case SubVcpFunction.Photography:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.Photography, color);
                        }
                        break;
                    case SubVcpFunction.HDVideo:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.HDVideo, color);
                        }
                        break;
                    // GameRemasterMode, ECO, RTS, FPS, RPG and ColorMatch are handled only for
                    // non-legacy monitors, each with its own Color and name.
                    case SubVcpFunction.GameRemasterMode:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.GameRemasterMode, color);
                            var GameRemasterMode = rm.GetString("GameRemasterMode", myculture);
                            ColorPresetList.Add(GameRemasterMode);
                        }
                        break;
                    case SubVcpFunction.ECO:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.Eco, color);
                            var ECO = rm.GetString("ECO", myculture);
                            ColorPresetList.Add(ECO);
                        }
                        break;
                    case SubVcpFunction.RTS:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.Rts, color);
                            var RTS = rm.GetString("RTS", myculture);
                            ColorPresetList.Add(RTS);
                        }
                        break;
                    case SubVcpFunction.FPS:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.Fps, color);
                            var FPS = rm.GetString("FPS", myculture);
                            ColorPresetList.Add(FPS);
                        }
                        break;
                    case SubVcpFunction.RPG:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.Rpg, color);
                            var RPG = rm.GetString("RPG", myculture);
                            ColorPresetList.Add(RPG);
                        }
                        break;
                    case SubVcpFunction.ColorMatch:
                        if (isLegacy)
                        {
                        }
                        else
                        {
                            this.MapColorEnumInNewMonitor(Color.ColorMatch, color);
                            var ColorMatch = rm.GetString("ColorMatch", myculture);
                            ColorPresetList.Add(ColorMatch);
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// map subfeature color to enum incase of legacy .
        /// </summary>
        /// <param name="colorEnum">The enum .</param>
        /// <param name="subFeaturecolor">Sub feature color that supported by monitor.</param>
        private void MapColorEnumInLegacy(Color colorEnum, SubVcpFunction subFeaturecolor)
        {
            // First mapping wins: a Color already in the legacy map keeps its first sub-VCP value
            // and is not added to the choices again. This keeps the legacy entries in
            // SupprtedColorValues unique across the three legacy FillColor calls. Example: if
            // PanelNative is reported before LegacyNightColor, night maps to PanelNative and the
            // later value is dropped.
            if (!this.legacyColorMapCollection.ContainsKey(colorEnum))
            {
                this.legacyColorMapCollection.Add(colorEnum, subFeaturecolor);
                this.SupprtedColorValues.Add(colorEnum);
            }
        }

        /// <summary>
        ///  map sub feature color to enum incase of non-legacy .
        /// </summary>
        /// <param name="colorEnum"> The enum .</param>
        /// <param name="subFeaturecolor">Sub feature color that supported by monitor.</param>
        private void MapColorEnumInNewMonitor(Color colorEnum, SubVcpFunction subFeaturecolor)
        {
            // Same first-wins rule for the non-legacy map. UpdateUserCreatedCalibNames keeps it
            // too by checking the key before adding userCalib entries.
            if (!this.newMonitorColorMapCollection.ContainsKey(colorEnum))
            {
                this.newMonitorColorMapCollection.Add(colorEnum, subFeaturecolor);
                this.SupprtedColorValues.Add(colorEnum);
            }
        }

        /// <summary>
        /// Update the OSD function in application side .
        /// </summary>
        /// <param name="function">The function.</param>
        private void OsdSync(VcpFunction function)
        {
            // Callback handed to the notification helper for AdditionalColorPresetsB01. It reads
            // the current preset from the monitor, moves the selection without writing back, and
            // forwards the value to other recipients.
            SubVcpFunction getPresetColor;
            if (!this._displayHandler.GetColorPresetValue(this._monitorDetail.SerialNum, out getPresetColor))
            {
                return;
            }
            // Unlike the initialization path, the message below carries getPresetColor directly
            // rather than a value rebuilt through the map, so recipients get it even when no Color
            // matched.
            this.SetSelectedColorEnum(this.GetColorEnumFromSubVcp(this.isLegacy, getPresetColor));

            //update the app mode window.
            WeakReferenceMessenger.Default.Send(new ColorPresetMessageModel()
            {
                ColorValue = (int)getPresetColor
            });
        }

        /// <summary>
        /// Method Start OSD Sync async.
        /// </summary>
        /// <returns> Task. </returns>
        public override async Task StartOSDSync()
        {
            // Registers OsdSync for AdditionalColorPresetsB01, the same feature the non-legacy
            // fill reads. ConfigureAwait(true) resumes on the captured context once the
            // registration completes.
            await this.notificationHelper.RegisterOSDNotification(VcpFunction.AdditionalColorPresetsB01, this.OsdSync).ConfigureAwait(true);
        }

        /// <summary>
        /// update the user calib color names.
        /// </summary>
        /// <param name="recipient">instance </param>
        /// <param name="message">message contrains the user calib name</param>
        private void UpdateUserCalibNames(object recipient = null, UserCalibMsgModel message = null)
        {
            // Runs for each UserCalibMsgModel. The array is expected to list factory presets first
            // and user-created presets in its last three slots, positioned by the monitor's
            // maximum preset count. Factory names are applied before user names. The current
            // preset is read back last because the user names may have just added userCalib
            // choices that it needs to match.
            try
            {
                this.logger.WriteLog(EventLevel.Informational, "updating calibrated color name from monitor ");
                // A missing message or array leaves only the log line. The default parameter
                // values matter only for direct calls, since the messenger always passes both.
                if (message?.userCalibPrests != null)
                {
                    this.UpdateFactoryCalibNames(message.userCalibPrests);
                    // The maximum preset count comes from the calibration handler, not from the
                    // message, so it fixes where the user-created names start in the array.
                    var maxPresetCount = this._displayHandler.CalibrationHandler.GetMaximumPresetCount(this._monitorDetail.SerialNum);
                    string[] userCreatedCalibNames = null;
                    // User names are the last USER_DEFINED_PRESET_COUNT entries of an array
                    // maxPresetCount long. Example: a maxPresetCount of 8 skips 5 and copies
                    // entries 5, 6 and 7 into three slots. With a count of 3 or less no user names
                    // are taken. A shorter array copies fewer entries and leaves the rest null; a
                    // longer one makes Skip yield more than three, and CopyTo throws into the
                    // catch below.
                    if (maxPresetCount > USER_DEFINED_PRESET_COUNT)
                    {
                        userCreatedCalibNames = new string[USER_DEFINED_PRESET_COUNT];
                        message.userCalibPrests.Skip(maxPresetCount - USER_DEFINED_PRESET_COUNT).ToArray().CopyTo(userCreatedCalibNames, 0);
                    }
                    else
                    {
                        this.logger.WriteLog(EventLevel.Informational, string.Format(" Max Preset Count should be greater than {0} ", USER_DEFINED_PRESET_COUNT));
                    }

                    // Null entries are dropped only for this emptiness test. The full array, nulls
                    // included, is still passed on, and UpdateUserCreatedCalibNames skips the
                    // nulls itself.
                    List<string> userCalibColorStrings = userCreatedCalibNames?.Where(x => x != null).ToList() ?? new List<string>();
                    if (userCalibColorStrings.Count > 0)
                    {
                        this.logger.WriteLog(EventLevel.Informational, " updating user created calibrated colors  ");
                        // string.Join writes null entries as empty strings, so gaps show up as
                        // adjacent separators in the log.
                        this.logger.WriteLog(EventLevel.Informational, string.Join(", ", userCreatedCalibNames) ?? "");
                        this.UpdateUserCreatedCalibNames(userCreatedCalibNames);
                    }

                    SubVcpFunction getPresetColor;
                    // The readback follows the name updates so a preset on a freshly mapped user
                    // calibration can be matched. As in initialization, the message value is
                    // rebuilt through the map, so an unmatched preset sends -1.
                    if (this._displayHandler.GetColorPresetValue(this._monitorDetail.SerialNum, out getPresetColor))
                    {
                        this.SetSelectedColorEnum(this.GetColorEnumFromSubVcp(this.isLegacy, getPresetColor));
                        var colorValue = this.GetSubVcpFromColorEnum(this.isLegacy, this.GetColorEnumFromSubVcp(this.isLegacy, getPresetColor));

                        //update the app mode window.
                        WeakReferenceMessenger.Default.Send(new ColorPresetMessageModel()
                        {
                            ColorValue = (int)colorValue
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the array copy above, is logged and not rethrown, so it
                // does not propagate back into WeakReferenceMessenger.Send. Names applied before
                // the failure remain.
                this.logger.LogException(ex);
            }
        }

        /// <summary>
        /// Method to update the user created Calibrated names.
        /// </summary>
        /// <param name="userCreatedCalibNames">available userCalibrated names.</param>
        private void UpdateUserCreatedCalibNames(string[] userCreatedCalibNames)
        {
            // Slots are counted by non-null names, not by array index: ["A", null, "B"] sets
            // UserCalib1 to A and UserCalib2 to B. Each name is written on every call, but the map
            // entry, the choice and the visibility are added only the first time. The entries
            // always go into the non-legacy map, with fixed UserCalibrated sub-VCP values.
            if (userCreatedCalibNames != null)
            {
                int count = 0;
                foreach (var item in userCreatedCalibNames)
                {
                    if (item != null)
                    {
                        switch (count)
                        {
                            case 0:
                                this.UserCalib1 = item;
                                // The key check makes repeated messages idempotent for the map and
                                // the collection; only the displayed name changes.
                                if (!this.newMonitorColorMapCollection.ContainsKey(Color.userCalib1))
                                {
                                    this.newMonitorColorMapCollection.Add(Color.userCalib1, SubVcpFunction.UserCalibrated1);
                                    this.SupprtedColorValues.Add(Color.userCalib1);
                                    this.UserCalib1Visibility = System.Windows.Visibility.Visible;
                                }

                                break;
                            case 1:
                                this.UserCalib2 = item;
                                if (!this.newMonitorColorMapCollection.ContainsKey(Color.userCalib2))
                                {
                                    this.newMonitorColorMapCollection.Add(Color.userCalib2, SubVcpFunction.UserCalibrated2);
                                    this.SupprtedColorValues.Add(Color.userCalib2);
                                    this.UserCalib2Visibility = System.Windows.Visibility.Visible;
                                }

                                break;
                            case 2:
                                this.UserCalib3 = item;
                                if (!this.newMonitorColorMapCollection.ContainsKey(Color.userCalib3))
                                {
                                    this.newMonitorColorMapCollection.Add(Color.userCalib3, SubVcpFunction.UserCalibrated3);
                                    this.SupprtedColorValues.Add(Color.userCalib3);
                                    this.UserCalib3Visibility = System.Windows.Visibility.Visible;
                                }
                                break;
                            case 3:
                                // The caller passes at most three names, so this fourth slot is
                                // reached only through other callers that pass longer arrays.
                                this.UserCalib4 = item;
                                if (!this.newMonitorColorMapCollection.ContainsKey(Color.userCalib4))
                                {
                                    this.newMonitorColorMapCollection.Add(Color.userCalib4, SubVcpFunction.UserCalibrated4);
                                    this.SupprtedColorValues.Add(Color.userCalib4);
                                }
                                break;
                            default:
                                break;
                        }
                        // count advances only after a non-null item, which packs the names into
                        // consecutive slots.
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// update the user names of factory presets.
        /// </summary>
        /// <param name="userCalibColorNames"></param>
        private void UpdateFactoryCalibNames(string[] userCalibColorNames)
        {

            // string.Format has no placeholders to fill here, so the pattern passes through
            // unchanged. With IgnoreCase, the regex matches its fixed model name as whole words
            // anywhere inside UserFriendlyName, so extra text or a different case still matches,
            // unlike the list checks.
            string pattern = string.Format(CultureInfo.CurrentCulture, @"\bOMEN\s32\sOLED\b");
            Regex testRegEx = new Regex(pattern, RegexOptions.IgnoreCase);


            // get the CalibColor names here.
            try
            {
                this.logger.WriteLog(EventLevel.Informational, "updating user calib color name for factory presets from Goya ");
                // Branches are tried in order and only the first match runs: indiRockMonitorList,
                // goyaMonitorList, the regex, OSDGmonitors, then the default. Within a branch
                // names are applied by position; positions past the last case fall through the
                // switch with no effect.
                if (userCalibColorNames != null)
                {
                    int count = 0;

                    if (this.indiRockMonitorList.Contains(this._monitorDetail.UserFriendlyName))
                    {
                        // Example: names [a, b, c, d] on a monitor in this list set SRGBD65 to a,
                        // DisplayP3 to b and BT709 to c. d has no case and is ignored.
                        foreach (var userCalibColorName in userCalibColorNames)
                        {
                            switch (count++)
                            {
                                case 0:
                                    this.SRGBD65 = userCalibColorName;
                                    break;
                                case 1:
                                    this.DisplayP3 = userCalibColorName;
                                    break;
                                case 2:
                                    this.BT709 = userCalibColorName;
                                    break;
                            }
                        }
                    }
                    else if (this.goyaMonitorList.Contains(this._monitorDetail.UserFriendlyName))
                    {
                        // count starts at 0 for whichever branch runs, so positions always refer
                        // to the start of the full array, factory and user entries together.
                        foreach (var userCalibColorName in userCalibColorNames)
                        {
                            switch (count++)
                            {
                                case 0:
                                    this.DesignForWeb = userCalibColorName;
                                    break;

                                case 1:
                                    this.DesignForPrint = userCalibColorName;
                                    break;

                                case 2:
                                    this.Photography = userCalibColorName;
                                    break;

                                case 3:
                                    this.HDVideo = userCalibColorName;
                                    break;
                            }
                        }
                    }
                    else if (testRegEx.IsMatch(this._monitorDetail.UserFriendlyName))
                    {
                        // Positions in the regex branch: 0 renames DisplayP3, 1 SRGB, 2 AdobeRGB
                        // and 3 BT709.
                        foreach (var userCalibColorName in userCalibColorNames)
                        {
                            switch (count++)
                            {
                                case 0:
                                    this.DisplayP3 = userCalibColorName;
                                    break;

                                case 1:
                                    this.SRGB = userCalibColorName;
                                    break;

                                case 2:
                                    this.AdobeRGB = userCalibColorName;
                                    break;

                                case 3:
                                    this.BT709 = userCalibColorName;
                                    break;
                            }
                        }
                    }
                    else if (this.OSDGmonitors.Contains(this._monitorDetail.UserFriendlyName))
                    {
                        foreach (var userCalibColorName in userCalibColorNames)
                        {
                            switch (count++)
                            {
                                case 0:
                                    this.DisplayP3 = userCalibColorName;
                                    break;

                                case 1:
                                    this.SRGBD65 = userCalibColorName;
                                    break;

                                case 2:
                                    this.AdobeRGBD65 = userCalibColorName;
                                    break;

                                case 3:
                                    this.BT709D65 = userCalibColorName;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        foreach (var userCalibColorName in userCalibColorNames)
                        {
                            // The default branch stops the loop once four names are used, while
                            // the other branches keep iterating and ignore extra names through the
                            // switch. The effect on the properties is the same.
                            if (count > 3)
                            {
                                break;
                            }

                            switch (count++)
                            {
                                case 0:
                                    this.DisplayP3 = userCalibColorName;
                                    break;

                                case 1:
                                    this.BT709 = userCalibColorName;
                                    break;

                                case 2:
                                    this.SRGB = userCalibColorName;
                                    break;

                                case 3:
                                    this.AdobeRGB = userCalibColorName;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so UpdateUserCalibNames goes on to the
                // user names even if factory renaming failed part way.
                this.logger.LogException(ex);
            }
        }

        /// <summary>
        /// Method to get the Calib ColorPreset List
        /// </summary>
        public static List<string> GetCalibColorPresetList()
        {
            // Returns the shared static list itself, not a copy, holding the names from the latest
            // FillColor call in any instance. It is null until FillColor first runs and empty
            // after a legacy call.
            return ColorPresetList;
        }
    }
}
