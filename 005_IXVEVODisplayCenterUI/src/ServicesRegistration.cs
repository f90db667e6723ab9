/*
 * Registers the app's WPF views, their view models and supporting services with a
 * Microsoft.Extensions.DependencyInjection collection, and builds the shared file logger. Most
 * views and view models are transient. The main window, the settings and ergonomics cards and
 * their view models, the monitor detail, the display handler, the logger and the OSD helper are
 * singletons, shared by every consumer. The logger factory reads an optional log level from the
 * registry, writes a version header into a log file under local application data, and routes
 * unhandled UI-thread exceptions into that log.
 */
using IXVEVO.DisplayCenter.Common;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.DisplayCenter.UI.ShortCut;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.DisplayCenter.UI.ViewModels.Calibration;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.DisplayCenter.UI.Views.Calibration;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics.Tracing;

namespace IXVEVO.DisplayCenter.UI
{
    public static class ServicesRegistration
    {
        public static IServiceScope Scope { get; set; }
        /// <summary>
        /// Registrations only add descriptors, and instances are built when the provider resolves a
        /// type. The order of these calls therefore does not need to follow constructor
        /// dependencies between distinct types.
        /// </summary>
        public static void RegisterServices(IServiceCollection services)
        {
            services.AddTransient<FeatureIntegratedDisplays>();
            services.AddTransient<Feature>();
            services.AddSingleton<MainWindow>();
            services.AddTransient<Brightness>();
            services.AddTransient<Contrast>();
            services.AddTransient<BlackStretch>();
            services.AddTransient<EulaView>();
            services.AddTransient<Sharpness>();
            services.AddTransient<AboutView>();
            services.AddTransient<LoadingMonitor>();
            services.AddSingleton<SettingsCard>();
            services.AddTransient<FeedBack>();
            services.AddTransient<Pivot>();
            services.AddSingleton<ErgonomicsCard>();
            services.AddTransient<Scheduler>();
            services.AddTransient<CustomMessage>();
            services.AddTransient<Resolution>();
            services.AddTransient<SaveSettingsCard>();
            services.AddTransient<UsbcConfiguration>();
            services.AddTransient<ColorPreset>();
            services.AddTransient<InputSource>();
            services.AddTransient<TextToSpeech>();
            services.AddTransient<Camera>();
            services.AddTransient<CameraPreview>();
            services.AddTransient<InputSource>();
            services.AddTransient<KVMTutorial>();
            services.AddTransient<KVMSwitch>();
            services.AddTransient<Markers>();
            services.AddTransient<VideoLevelControl>();
            services.AddTransient<Views.DesktopPartition>();
            services.AddTransient<AudioControl>();
            // Transient, so each resolution builds a new popup window; a WPF Window that has been
            // closed cannot be shown again.
            services.AddTransient<AudioDisablePopup>();
            services.AddTransient<PowerModeControl>();
            services.AddTransient<ColorBlindPreset>();
            services.AddTransient<ColorCalibration>();
            services.AddTransient<EnhanceLightSettings>();
            services.AddTransient<DeviceBridgeCard>();
            services.AddTransient<DeviceBridgeTutorial>();
            services.AddTransient<Speaker>();
            services.AddTransient<TheftDeterrence>();
            services.AddTransient<StartColorCalibrationView>();
            services.AddTransient<StartValidateCalibrationView>();
            services.AddTransient<Firmware>();
            services.AddTransient<DisplayPortMode>();
            services.AddTransient<PixelRefreshCard>();
            services.AddTransient<ScreenLayout>();
            services.AddTransient<HDR>();
            services.AddTransient<Firmware>();
            services.AddTransient<RgbGain>();
            services.AddTransient<PresenceDetection>();
            services.AddTransient<ColorManagement>();
            services.AddSingleton<MainWindowViewModel>();
            services.AddTransient<ContrastViewModel>();
            services.AddTransient<BrightnessViewModel>();
            services.AddTransient<BlackStretchViewModel>();
            services.AddTransient<SharpnessViewModel>();
            services.AddTransient<AboutViewModel>();
            services.AddSingleton<SettingsViewModel>();
            services.AddTransient<FeedBackViewModel>();
            services.AddTransient<PivotViewModel>();
            services.AddSingleton<ErgonomicsViewModel>();
            services.AddTransient<SchedulerViewModel>();
            services.AddTransient<ResolutionViewModel>();
            services.AddTransient<SaveSettingsViewModel>();
            services.AddTransient<UsbcConfigurationViewModel>();
            services.AddTransient<ColorPresetViewModel>();
            services.AddTransient<InputSourceViewModel>();
            services.AddTransient<TextToSpeechViewModel>();
            services.AddTransient<AudioControlViewModel>();
            services.AddTransient<KVMTutorialViewModel>();
            services.AddTransient<KvmSwitchViewModel>();
            services.AddTransient<MarkersViewModel>();
            services.AddTransient<CameraViewModel>();
            services.AddTransient<VideoLevelControlViewModel>();
            services.AddTransient<DesktopPartitionViewModel>();
            services.AddTransient<PowerModeControlViewModel>();
            services.AddTransient<ViewModels.ColorCalibrationViewModel>();
            services.AddTransient<EnhanceLightSettingsViewModel>();
            services.AddTransient<ColorBlindPresetViewModel>();
            services.AddTransient<PresenceDetectionViewModel>();
            services.AddTransient<SpeakerViewModel>();
            services.AddTransient<TheftControlViewModel>();
            services.AddTransient<DeviceBridgeViewModel>();
            services.AddTransient<DeviceBridgeTutorialViewModel>();
            services.AddTransient<FirmwareViewModel>();
            services.AddTransient<RgbGainViewModel>();
            services.AddTransient<StartColorCalibrationViewModel>();
            services.AddTransient<StartValidateCalibrationViewModel>();
            services.AddTransient<DisplayPortModeViewModel>();
            services.AddTransient<PixelRefreshViewModel>();
            services.AddTransient<DisplayPortModeViewModel>();
            services.AddTransient<ScreenLayoutViewModel>();
            services.AddTransient<HDRViewModel>();
            services.AddTransient<ColorManagementViewModel>();
            // As a singleton, this is the same MonitorDetail object that every view model and
            // popup receives, including the one whose serial number AudioDisablePopup uses.
            services.AddSingleton<MonitorDetail>();
            services.AddSingleton<IDisplayHandler, IXVEVO.DisplayCenter.SDKBridge.Handlers.DisplayHandler>();
            // The calibration views take the display handler's own calibration handler.
            services.AddSingleton(provider => provider.GetRequiredService<IDisplayHandler>().CalibrationHandler);
            // The factory ignores its provider argument, which is named logger here, and calls
            // GetLogger. As a singleton, it runs when ILogger is first resolved, and that is also
            // when the dispatcher exception handler gets attached.
            services.AddSingleton<ILogger>((logger) =>
            {
                return GetLogger();
            });
            services.AddSingleton<OSDNotificationHelper>();
            services.AddTransient<IAutoPivotHandler, AutoPivotHandler>();
            services.AddTransient<AutoSettingsHelper>();
            services.AddTransient<CommonShortCut>();
            services.AddTransient<ColorCalibrationSimDevicesView>();
        }
        /// <summary>
        /// Returns null if anything inside the try throws, because the catch discards the exception
        /// and logger keeps its initial null. The dispatcher handler is attached either way.
        /// </summary>
        private static ILogger? GetLogger()
        {
            NLogFileLogger? logger = null;
            try
            {
                // These defaults hold when no LogLevel registry value is found: level LogAlways
                // with debug mode off.
                var debugLevel = EventLevel.LogAlways;
                var isDebugMode = false;

                //Fetch Debug level

                if (RegistryHandler.CheckKeyNameExistance("DisplayCenter", "LogLevel", "SOFTWARE\\IXVEVO"))
                {
                    // Debug mode turns on whenever the value exists, even if its text is empty or
                    // fails to parse.
                    isDebugMode = true;
                    var level = RegistryHandler.ReadBaseKey("LogLevel", "SOFTWARE\\IXVEVO\\DisplayCenter");
                    // The text is parsed as an EventLevel name or number: "Verbose" or "5" gives
                    // Verbose, and "2" gives Error. On a failed parse, TryParse writes
                    // default(EventLevel), which is LogAlways.
                    if (!string.IsNullOrEmpty(level))
                        Enum.TryParse(level, out debugLevel);
                }
                string folder = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\IXVEVO\\IXVEVO Display Center";
                logger = new NLogFileLogger(folder, "HPDCLog.log", debugLevel, isDebugMode, GetLogHeader());
            }
            catch
            {

            }
            // Subscribed outside the try, so it runs even when logger is null. Setting Handled
            // stops WPF from terminating the app on an unhandled UI-thread exception, whether or
            // not the exception was logged.
            App.Current.DispatcherUnhandledException += (s, e) =>
            {
                logger?.LogException(e.Exception);
                e.Handled = true;
            };
            return logger;
        }
        /// <summary>
        /// Builds a four-line banner: the separator, the application version, the OS version and
        /// the separator again, each line ending in CRLF.
        /// </summary>
        private static string GetLogHeader()
        {

            // PadLeft counts the trailing \r\n and adds leading spaces until the string is 100
            // characters long. The version lines pad to 80, so their text ends 20 columns left of
            // where the separator ends. A line already longer than its width is left unchanged.
            string SEPERATOR = "------------------------------------------------------------------------\r\n".PadLeft(100);

            string header = SEPERATOR +
                            $"        Application Version {Utilities.GetApplicationVersion()}\r\n".PadLeft(80) +
                            $"        OS Version {Utilities.GetOsVersion()}\r\n".PadLeft(80) +
                            SEPERATOR;

            return header;
        }
    }
}
