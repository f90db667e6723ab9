/*
 * Exercises the bridge's display service and calibration handler against the simulated monitor and
 * calibration channel, which the environment variable selects before the service is built. Each
 * test gets a new service and a calibration handler that wraps it. The constructor checks that
 * discovery finds exactly the simulated monitor and initializes it, so every test starts from an
 * initialized display. Settings go through the service's typed setters and through the generic
 * continuous and non-continuous feature calls, with the app's enum names mapped to the service's
 * by name. Calibration and validation finish asynchronously and report through events, which the
 * helpers turn into awaited tasks limited to 30 seconds. The shared collection keeps these tests
 * from running alongside the colour calibration tests that use the same simulated devices.
 */
using SubVcpFunction = IXVEVO.DisplayCenter.Common.Enums.SubVcpFunction;
using VcpFunction = IXVEVO.DisplayCenter.Common.Enums.VcpFunction;
using IXVEVO.DisplayCenter.Common.Struct;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Mappers;
using IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
using IXVEVO.DisplayCenter.SDKBridge.Services;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Model.Scheduler;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Interop;
using IXVEVO.Stubs.SimulatedCalibration;
using IXVEVO.Stubs.SimulatedMonitor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    /// <summary>
    /// The monitor jobs through the SDK bridge's display service and calibration handler, as its
    /// DisplayHandler builds them, down to the simulated monitor. DisplayHandler itself holds WPF
    /// types, which do not load on Linux.
    /// </summary>
    [Collection("Simulated monitor")]
    public class DisplayServiceTests
    {
        private const string Serial = SimulatedMonitorDevice.SerialNumber;
        private readonly DisplayService service;
        /// <summary>
        /// Built over the same service instance, so calibration reaches the monitor that the
        /// service initialized.
        /// </summary>
        private readonly ICalibrationHandler calibration;

        public DisplayServiceTests()
        {
            Environment.SetEnvironmentVariable("IXVEVO_MONITOR_DEVICE", "simulated");
            service = new DisplayService(new LogMapper(new NullLogger()));
            calibration = new CalibrationHandler(service);
            // Discovery must list exactly one display before initialization; Single throws if it
            // lists none or several.
            Assert.Equal(Serial, service.GetDisplays().Single().SerialNumber);
            Assert.True(service.InitializeDisplay(Serial));
        }

        [Fact]
        public void Discovery_ListsTheMonitorWithItsParsedFeatures_AndARepeatKeepsThem()
        {
            // DisplayHandler.GetDisplays lists monitors only when one carries the manufacturer flag.
            var monitor = service.GetDisplays().Single();
            Assert.True(monitor.IsHPManufactured);
            Assert.Contains(monitor.VCPMasterFeatures, feature => feature.MasterFeature == VCPMasterFunction.Brightness);

            // A second discovery must keep the parsed features, which the support check right
            // after shows.
            service.GetDisplays();
            Assert.True(service.IsFeatureSupported(Serial, VCPMasterFunction.Brightness));
        }

        [Fact]
        public void Settings_AreSetAndReadBack_WithTheAppsValues()
        {
            Assert.True(service.SetBrightness(Serial, 65));
            Assert.True(service.GetBrightness(Serial, out int brightness));
            Assert.Equal(65, brightness);

            Assert.True(service.SetContrast(Serial, 40));
            Assert.True(service.GetContrast(Serial, out int contrast));
            Assert.Equal(40, contrast);

            Assert.True(service.SetColorPresetValue(Serial, VCPSubFunction.Talor5000k));
            Assert.True(service.GetColorPresetValue(Serial, out VCPSubFunction preset));
            Assert.Equal(VCPSubFunction.Talor5000k, preset);
            // The card's legacy lists: a colour space lands on E4, a white point on E5, and each reads back as the preset.
            foreach (var (choice, list) in new[] { (VCPSubFunction.srgbD65, VCPMasterFunction.ColorGamut), (VCPSubFunction.Warm, VCPMasterFunction.ViewingModes) })
            {
                Assert.True(service.SetColorPresetValue(Serial, choice));
                Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.GetNonContinuousVCPFeatureValue(Serial, list, out VCPSubFunction held));
                Assert.Equal(choice, held);
                Assert.True(service.GetColorPresetValue(Serial, out preset));
                Assert.Equal(choice, preset);
            }

            Assert.True(service.SetInputSelect(Serial, VCPSubFunction.HDMI1));
            Assert.True(service.GetInputSelect(Serial, out VCPSubFunction input));
            // The input read back is mapped by name onto the app's enum, so it must carry the same
            // HDMI1 name on both sides.
            Assert.Equal(SubVcpFunction.HDMI1, VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(input));

            Assert.True(service.SetDisplaySpeakerVolume(Serial, 30));
            Assert.True(service.GetDisplaySpeakerVolume(Serial, out int volume));
            Assert.Equal(30, volume);
        }

        [Fact]
        public void Cards_FindTheirFeaturesUnderTheAppsNames_AndSetAndResetThem()
        {
            // The names the cards ask 004 with, mapped as DisplayHandler maps them.
            VCPMasterFunction Map(VcpFunction function) => VCPFunctionMapper.MapEnumByName<VcpFunction, VCPMasterFunction>(function);
            // The feature panel opens the cards by the VESA code names, the cards ask by their own.
            foreach (var card in new[] { VcpFunction.DP_V1_4_VESA_CODE_BACKLIGHT_LEVEL_WHITE, VcpFunction.DP_V1_4_VESA_CODE_SHARPNESS, VcpFunction.DP_V1_4_VESA_CODE_RED_VIDEO_GAIN_DRIVE,
                VcpFunction.DP_V1_4_VESA_CODE_AUDIO_MUTE, VcpFunction.DP_V1_4_VESA_CODE_VCP_VERSION, VcpFunction.Luminance, VcpFunction.SDK_VESA_PICTURE_CONTRAST, VcpFunction.SHARPNESS, VcpFunction.VCP_FEATURE_RED_GAIN,
                VcpFunction.INPUT_SOURCE_SELECT, VcpFunction.AUDIO_SPEAKER_VOLUME, VcpFunction.SpeakerVolume, VcpFunction.AUDIO_MUTE, VcpFunction.RestoreColorFactoryrGBDefaults,
                VcpFunction.DP_V1_4_VESA_CODE_BLACK_LEVEL, VcpFunction.NativeColorValueMonitor, VcpFunction.DP_V1_4_HP_CODE_VIDEO_LEVEL, VcpFunction.SetVideoLevel, VcpFunction.DP_V1_4_HP_CODE_HDR_MODE,
                VcpFunction.HDR_MODE, VcpFunction.HDR_EETF_PRESET, VcpFunction.HotPlugInitiate, VcpFunction.ShowBlueChannelValue, VcpFunction.macOSColorSynCompatibility, VcpFunction.DP_V1_4_HP_CODE_USBC_ALT_MODE,
                VcpFunction.DP_V1_4_HP_CODE_DP_V14_CONFIGURATION_SELECT, VcpFunction.DP_V1_4_HP_CODE_POWER_MODE_SELECTIONS, VcpFunction.DP_V1_4_HP_CODE_PRESENCE_DETECTION, VcpFunction.DP_V1_4_HP_CODE_PIP,
                VcpFunction.DP_V1_4_HP_CODE_PIXEL_REFRESH, VcpFunction.DP_V1_4_HP_CODE_TTS, VcpFunction.DP_V1_4_HP_CODE_THEFT_DETERRENCE, VcpFunction.CrPTheftControl, VcpFunction.DP_V1_4_HP_CODE_MARKERS,
                VcpFunction.DP_V14_HP_CODE_KVM_SWITCH, VcpFunction.ConferenceMode, VcpFunction.MicrophoneMode, VcpFunction.MicrophoneNoiseCancellation, VcpFunction.AINoiseCancellation, VcpFunction.DTXVirtualX,
                VcpFunction.AudioPreset, VcpFunction.ResponseTime, VcpFunction.Color_Preset, VcpFunction.Selecting_Color_Preset })
            {
                // The card's name is the assertion message, so a failure names the card whose
                // mapped feature is not supported.
                Assert.True(service.IsFeatureSupported(Serial, Map(card)), card.ToString());
            }
            Assert.True(service.GetSupportedVCPSubFunction(Serial, Map(VcpFunction.INPUT_SOURCE_SELECT), out var inputs));
            // The simulated monitor lists exactly these three inputs, in this order.
            Assert.Equal(new[] { VCPSubFunction.DP1, VCPSubFunction.HDMI1, VCPSubFunction.HDMI2 }, inputs);

            // The save card exports and imports its settings by the same names.
            Assert.True(service.SetContinuousVCPFeatureValue(Serial, Map(VcpFunction.Luminance), 42));
            // Luminance maps to the feature the brightness getter reads, so a value set under the
            // card's name reads back as brightness.
            Assert.True(service.GetBrightness(Serial, out int brightness));
            Assert.Equal(42, brightness);
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.SetNonContinuousVCPFeatureValue(Serial, Map(VcpFunction.InputSelect), VCPSubFunction.HDMI2));
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.GetNonContinuousVCPFeatureValue(Serial, Map(VcpFunction.InputSelect), out VCPSubFunction input));
            Assert.Equal(VCPSubFunction.HDMI2, input);

            // The save card exports sharpness as the sharpness card's SHARPNESS_ choice and imports it back.
            Assert.True(service.SetSharpness(Serial, 7));
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.GetNonContinuousVCPFeatureValue(Serial, Map(VcpFunction.Sharpness), out VCPSubFunction exported));
            // The exported choice is kept as the app enum's integer and mapped back by name to the
            // service's choice on import, which must restore 7 after sharpness was moved to 2.
            int saved = (int)VCPFunctionMapper.MapEnumByName<VCPSubFunction, SubVcpFunction>(exported);
            Assert.True(service.SetSharpness(Serial, 2));
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.SetNonContinuousVCPFeatureValue(Serial, Map(VcpFunction.Sharpness), VCPFunctionMapper.MapEnumByName<SubVcpFunction, VCPSubFunction>((SubVcpFunction)saved)));
            Assert.True(service.GetSharpness(Serial, out int sharpness));
            Assert.Equal(7, sharpness);

            Assert.True(service.SetSpeakerMute(Serial, VCPSubFunction.SPEAKER_MUTE));
            Assert.True(service.GetSpeakerMuteStatus(Serial, out bool muted));
            Assert.True(muted);

            Assert.True(service.SetRGBGainValue(Serial, Map(VcpFunction.VCP_FEATURE_RED_GAIN), 80));
            Assert.True(service.GetRGBGainValue(Serial, Map(VcpFunction.VCP_FEATURE_RED_GAIN), out int red, out int maxRed));
            Assert.Equal((80, 100), (red, maxRed));
            // Red gain reads back with its maximum of 100, and the colour reset must return it to
            // 100 from 80.
            Assert.True(service.ExecuteColorReset(Serial));
            Assert.True(service.GetRGBGainValue(Serial, Map(VcpFunction.VCP_FEATURE_RED_GAIN), out red, out _));
            Assert.Equal(100, red);
        }

        [Fact]
        public void VendorFeatures_AreSetAndReadBack_OnTheirCodes_AndAValueOrFeatureTheMonitorLacksIsRefused()
        {
            // A choice on a primary code, an on/off choice and a continuous value on sub codes of F8.
            Assert.True(service.SetBlackStretch(Serial, VCPSubFunction.BlackStretchHigh));
            // Presence detection returns an error code rather than a bool, so it is compared with
            // Success.
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.SetPresenceDetection(Serial, VCPSubFunction.PRESENCE_DETECTION_ON));
            Assert.True(service.SetTheftTimeOut(Serial, 30));
            Assert.True(service.GetBlackStretch(Serial, out VCPSubFunction blackStretch));
            Assert.Equal(VCPSubFunction.BlackStretchHigh, blackStretch);
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.GetPresenceDetection(Serial, out VCPSubFunction presence));
            Assert.Equal(VCPSubFunction.PRESENCE_DETECTION_ON, presence);
            Assert.True(service.GetTheftTimeOut(Serial, out int timeOut));
            Assert.Equal(30, timeOut);

            // The contrast card's dynamic contrast, found by the name the card asks for it by.
            Assert.True(service.IsFeatureSupported(Serial, VCPMasterFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE));
            Assert.True(service.SetDynamicContrast(Serial, VCPSubFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_ON));
            Assert.True(service.GetDynamicContrast(Serial, out VCPSubFunction dynamicContrast));
            Assert.Equal(VCPSubFunction.SDK_VESA_PICTURE_DISPLAY_PERFORMANCE_ON, dynamicContrast);

            // The audio reset puts the speaker volume and mute back to their factory values.
            Assert.True(service.SetDisplaySpeakerVolume(Serial, 77));
            Assert.True(service.SetSpeakerMute(Serial, VCPSubFunction.SPEAKER_MUTE));
            Assert.True(service.ExecuteAudioReset(Serial));
            Assert.True(service.GetDisplaySpeakerVolume(Serial, out int volume));
            Assert.True(service.GetSpeakerMuteStatus(Serial, out bool muted));
            // The reset must give 30 and unmuted even though 77 and muted were set just before.
            Assert.Equal((30, false), (volume, muted));

            // The monitor lists DisplayPort modes up to DP 1.4, and not the PIP/PBP/QPIP feature.
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.SetDisplayPortMode(Serial, VCPSubFunction.DisplayPortModeDP14));
            // DP 2.0 is outside the listed modes, so any code other than Success passes here, and
            // the mode read next must still be DP 1.4.
            Assert.NotEqual(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.SetDisplayPortMode(Serial, VCPSubFunction.DisplayPortModeDP20));
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.Success, service.GetCurrentDisplayPortMode(Serial, out VCPSubFunction mode));
            Assert.Equal(VCPSubFunction.DisplayPortModeDP14, mode);
            // A feature the monitor does not list reads back as ReadingError rather than Success.
            Assert.Equal(ExternalDisplayControl.Enumerations.VCPErrorCode.ReadingError, service.GetNonContinuousVCPFeatureValue(Serial, VCPMasterFunction.PIPPBPQPIPStatus, out _));
            // USB-C 1 is not among the three listed inputs, so the setter refuses it.
            Assert.False(service.SetInputSelect(Serial, VCPSubFunction.USBC1));
        }

        [Fact]
        public void PowerSchedule_IsSaved_AndPowersTheMonitorOffOnItsDaysOnly()
        {
            // Sleep on custom days is refused, while power off on weekdays is accepted and saved.
            Assert.False(service.EnableScheduler(Serial, SchedulerAction.Sleep, "22:30", SchedulerOccurrence.CustomDays));
            Assert.True(service.EnableScheduler(Serial, SchedulerAction.PowerOff, "22:30", SchedulerOccurrence.Weekdays));
            var data = new ArrayList();
            Assert.True(service.GetSchedulerDetails(Serial, ref data));
            // The details come back in the ArrayList as action, time, occurrence and an empty
            // string, in that order.
            Assert.Equal(new object[] { SchedulerAction.PowerOff, "22:30", SchedulerOccurrence.Weekdays, string.Empty }, data.ToArray());

            // A second scheduler is built over the settings folder under local application data
            // and must find the schedule the service saved there.
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IXVEVO", "IXVEVO External Control", "Settings");
            var scheduler = new PowerSchedulerHandler(MonitorHelper.Instance, settings);
            // The monitor is powered on first, so an off state later can only come from the
            // schedule.
            Assert.True(MonitorHelper.Instance.SetNonContinuousVCPFeatureValue(VCPMasterFunction.PowerMode, Serial, VCPSubFunction.On));
            // The first poll falls on a Saturday after 22:30 and the second on a Monday before it,
            // so neither may power the monitor off.
            scheduler.Poll(new DateTime(2026, 12, 26, 23, 0, 0));
            scheduler.Poll(new DateTime(2026, 12, 28, 22, 0, 0));
            Assert.True(MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(Serial, VCPMasterFunction.PowerMode, out VCPSubFunction mode));
            Assert.Equal(VCPSubFunction.On, mode);
            // The poll on the same Monday, one minute past 22:30, turns the monitor off.
            scheduler.Poll(new DateTime(2026, 12, 28, 22, 31, 0));
            Assert.True(MonitorHelper.Instance.GetNonContinuousVCPFeatureValue(Serial, VCPMasterFunction.PowerMode, out mode));
            Assert.Equal(VCPSubFunction.Off, mode);

            Assert.True(service.DisableScheduler(Serial));
            // Once the schedule is disabled, no details are returned.
            Assert.False(service.GetSchedulerDetails(Serial, ref data));
        }

        [Fact]
        public void CameraSettings_AreSetWithinTheirRange_TheFieldOfViewFollowsTheZoom_AndResetRestoresThem()
        {
            // The simulated setup lists exactly one camera, and its device path keys each camera
            // call.
            var camera = service.CameraHandler;
            string deviceID = camera.GetAllCameraDevices().Single().DevicePath;

            Assert.True(camera.SetBrightnessStatus(deviceID, 200));
            // 300 is outside the 0 to 255 range, so the set fails and 200 stays current.
            Assert.False(camera.SetBrightnessStatus(deviceID, 300));
            Assert.True(camera.GetBrightnessStatus(deviceID, out var brightness));
            Assert.Equal((0, 255, 200), (brightness.Minimum, brightness.Maximum, brightness.CurrentValue));

            // The narrow field of view sets the zoom to 400 and returns it; a zoom of 260 then
            // reads back as medium.
            Assert.True(camera.SetFOVValue(deviceID, FOVType.NARROW, out var zoom));
            Assert.Equal(400, zoom.CurrentValue);
            Assert.True(camera.SetZoomStatus(deviceID, 260));
            Assert.True(camera.GetFOVValue(deviceID, out FOVType fov));
            Assert.Equal(FOVType.MEDIUM, fov);

            // The reset returns brightness to 128 and the field of view to wide.
            Assert.True(camera.ExecuteCameraReset(deviceID));
            Assert.True(camera.GetBrightnessStatus(deviceID, out brightness));
            Assert.Equal(128, brightness.CurrentValue);
            Assert.True(camera.GetFOVValue(deviceID, out fov));
            Assert.Equal(FOVType.WIDE, fov);
        }

        [Fact]
        public async Task Calibration_MeasuresThePatches_SavesItsReport_AndRestartsTheReminder()
        {
            // Calibration must be reported as supported on the simulated monitor before the values
            // are chosen.
            Assert.True(calibration.IsCalibrationSupported(Serial));
            calibration.ResetCalibrationValues();
            calibration.SetGamutType("P3");
            calibration.SetWhitePoint("D65");
            calibration.SetGammaValue("2.2");
            calibration.SetCalibrationPresetName("Studio P3");
            List<ValidationData> patches = await Calibrate();

            // Seven patches: three colour checker patches and four greys, in the order the report
            // lists them.
            Assert.Equal(7, patches.Count);
            Assert.All(patches, patch => Assert.True(patch.DeltaE < 1, $"{patch.Name}: {patch.DeltaE}"));
            Assert.True(service.GetColorPresets(Serial, out Dictionary<int, string> reportPresets));
            // The report's preset is listed under Display P3's integer key, with the enum's name
            // as its text.
            Assert.Equal(nameof(Presets.DisplayP3), reportPresets[(int)Presets.DisplayP3]);
            Assert.True(service.GetCalibrationReport(Serial, Presets.DisplayP3, out string json));
            var report = Newtonsoft.Json.JsonConvert.DeserializeObject<Common.Models.CalibrationReportData>(json);
            Assert.Equal("Studio P3", report.PresetName);
            Assert.Equal(patches.Select(patch => patch.Name), report.PatternData.Select(pattern => pattern.PatternName));
            Assert.Equal(new[] { "ColorChecker", "ColorChecker", "ColorChecker", "Grayscale", "Grayscale", "Grayscale", "Grayscale" }, report.PatternData.Select(pattern => pattern.CategoryName));
            Assert.Equal((int)Common.Enums.GammaGamutIndex.Power22, report.GamutIndex);
            // Gray 50 is level 128 of 255 on a 2.2 power curve, about 0.220, compared to three
            // decimals.
            Assert.Equal(Math.Pow(128 / 255.0, 2.2), report.PatternData.Single(pattern => pattern.PatternName == "Gray 50").EOTFPatternData.NormalizedLuminanceValue, 3);
            Assert.True(calibration.CreateIccProfile());
            // After calibration, the saved reminder must hold the monitor's current usage hours as
            // its backlight hours.
            MonitorHelper.Instance.GetContinuousVCPFeatureValue(Serial, ExternalDisplayControl.Enumerations.VCPMasterFunction.DisplayUsageTime, out int hours);
            Assert.Equal(hours, calibration.CalibrationReminder.CalibrationReminderHandler.ReadSavedData().Single(item => item.SerialNumber == Serial).BackLightHours);
        }

        [Fact]
        public async Task Calibration_ToBT2020AndAnotherToneCurve_TakesTheGraysToThatCurve_AndIsListed()
        {
            calibration.ResetCalibrationValues();
            calibration.SetGamutType("BT.2020");
            // Gamma26 selects the tone curve, and the report's gamut index must follow it as
            // Power26.
            calibration.SetGammaType("Gamma26");
            List<ValidationData> patches = await Calibrate();

            // The panel's own 2.2 gamma is more than 3 from a 2.6 curve at Gray 25.
            Assert.True(patches.Single(patch => patch.Name == "Gray 25").DeltaE < 1);
            Assert.True(service.GetColorPresets(Serial, out Dictionary<int, string> reportPresets));
            Assert.Equal(nameof(Presets.BT2020), reportPresets[(int)Presets.BT2020]);
            Assert.True(service.GetCalibrationReport(Serial, Presets.BT2020, out string json));
            Assert.Equal((int)Common.Enums.GammaGamutIndex.Power26, Newtonsoft.Json.JsonConvert.DeserializeObject<Common.Models.CalibrationReportData>(json).GamutIndex);
        }

        [Fact]
        public void InstrumentAndPresetChecks_GiveTheStatusesTheWalkthroughGoesOnWith()
        {
            var statuses = new List<int>();
            // All three events append to one list, and the list is checked right after the calls,
            // so the events must fire before the calls return and in this order.
            calibration.MeterDetectionSucceeded += meter => statuses.Add(meter);
            calibration.Xritei1ProMeterCheckStatusChanged += status => statuses.Add(status);
            calibration.CalibrationPresetReadCompleted += status => statuses.Add(status);

            calibration.DetectColoriMeter();
            calibration.ExecuteXritei1Pro();
            calibration.ReadMonitorData(Serial, Common.Enums.CalibrationEnums.CalibrationMode.CALIBRATION_2NDCHANNELMODE);
            calibration.ExecutePresetReadOnReCalibrate();

            Assert.Equal(new[] { (int)Common.Enums.CalibrationEnums.ColoriMeterTypes.X_Rite_i1Pro, 0, 1 }, statuses);
        }

        [Fact]
        public async Task HDRCalibration_ReportsTheDifferencesInITP()
        {
            calibration.ResetCalibrationValues();
            var read = new TaskCompletionSource<int>();
            // ReadMonitorData completes asynchronously, so the count from its completion event is
            // awaited before the gamut is set.
            calibration.CalibrationInitializationCompleted += (names, count) => read.TrySetResult(count);
            calibration.ReadMonitorData(Serial, Common.Enums.CalibrationEnums.CalibrationMode.CALIBRATION_2NDCHANNELMODE_FORHDR);
            await read.Task.WaitAsync(TimeSpan.FromSeconds(30));
            calibration.SetGamutType("BT.2020");
            List<ValidationData> patches = await Calibrate();

            Assert.All(patches, patch => Assert.True(patch.IsHDR));
            // The BT.2020 green lies outside the panel's gamut.
            Assert.True(patches.Single(patch => patch.Name == "Green 100").DeltaEItp > 8);
            // White lies within the panel, so its ITP difference stays below 1.
            Assert.True(patches.Single(patch => patch.Name == "White 100").DeltaEItp < 1);
        }

        [Fact]
        public async Task Validation_BeforeAndAfterACalibrationToSRGB_ShowsTheDifferenceGone_OnTheCallersContext()
        {
            // A monitor that holds no calibration yet.
            ((SimulatedCalibrationChannel)GLHubDevice.Instance).PanelGamma.Clear();
            calibration.ResetCalibrationValues();
            calibration.SetGamutType("sRGB/BT.709");
            var caller = new CallerContext();
            async Task<List<ValidationData>> Validate()
            {
                var done = new TaskCompletionSource<List<ValidationData>>();
                // The handler hands over null when the event does not run with the caller's
                // context current, so the type check below then fails.
                calibration.ValidationSucceeded += results => done.TrySetResult(SynchronizationContext.Current == caller ? results : null);
                SynchronizationContext previous = SynchronizationContext.Current;
                // The caller's context is current only around the ValidateCalibration call and is
                // restored right after, so the event must run on the context captured during that
                // call.
                SynchronizationContext.SetSynchronizationContext(caller);
                calibration.ValidateCalibration(Serial);
                SynchronizationContext.SetSynchronizationContext(previous);
                return Assert.IsType<List<ValidationData>>(await done.Task.WaitAsync(TimeSpan.FromSeconds(30)));
            }

            // The CIEDE2000 difference of the panel's P3 green to the sRGB green.
            Assert.Equal(5.48, (await Validate()).Single(patch => patch.Name == "Green 100").DeltaE, 2);
            // Calibrating to sRGB between the two validations must bring every patch in the second
            // one below 1.
            await Calibrate();
            Assert.All(await Validate(), patch => Assert.True(patch.DeltaE < 1, $"{patch.Name}: {patch.DeltaE}"));
        }

        private async Task<List<ValidationData>> Calibrate()
        {
            var done = new TaskCompletionSource<List<ValidationData>>();
            // The handler is never removed, so a later run raises the event on this source again;
            // TrySetResult ignores the result once it is set.
            calibration.CalibrationSucceeded += results => done.TrySetResult(results);
            Assert.Equal(Common.Enums.ErrorCode.Success, calibration.StartCalibration(Serial));
            // WaitAsync throws a TimeoutException if the event has not fired within 30 seconds.
            return await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// A caller's context, as the UI thread has one: what is posted to it runs with it current.
        /// </summary>
        private sealed class CallerContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                // Each posted callback runs on a pool thread with this context set current first,
                // so SynchronizationContext.Current inside the callback is this context.
                ThreadPool.QueueUserWorkItem(_ => { SetSynchronizationContext(this); callback(state); });
            }
        }
    }
}
