/*
 * Runs DisplayControls and its MonitorHelper against the simulated monitor, covering continuous
 * and non-continuous features, input, speaker, firmware, reset, saved settings, OSD auto sync,
 * capability parsing, error codes and colour filter bounds. The constructor runs before each test:
 * it selects the simulated device through an environment variable, initializes DisplayControls and
 * enumerates displays, so every call can find the monitor by its serial. The simulated monitor
 * keeps its values across tests, so tests set the values they check. The "Simulated monitor"
 * collection keeps these tests from running alongside DownloadTests, which uses the same variable
 * and device.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl;
using IXVEVO.ExternalDisplayControl.CapabilityString;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Model;
using IXVEVO.ExternalDisplayControl.Utilities;
using IXVEVO.Stubs.SimulatedMonitor;
using System;
using System.Diagnostics.Tracing;
using System.Linq;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    [Collection("Simulated monitor")]
    public class SimulatedMonitorTests
    {
        private const string Serial = SimulatedMonitorDevice.SerialNumber;
        private readonly DisplayControls displayControls;

        public SimulatedMonitorTests()
        {
            // This has to come before DisplayControls is built, or the real device layer would be
            // chosen.
            Environment.SetEnvironmentVariable("IXVEVO_MONITOR_DEVICE", "simulated");
            displayControls = new DisplayControls(new NullLogger());
            displayControls.Initialize();
            displayControls.GetDisplaysWithDetails();
        }

        [Fact]
        public void Brightness_SetOnTheEnumeratedMonitor_ReadsBack()
        {
            Assert.Equal(Serial, displayControls.GetAllDisplays().Single().SerialNumber);
            // The test fills the VCP details first and only then asks whether Brightness is
            // supported.
            displayControls.FillVCPBasedDetails(Serial);
            Assert.True(displayControls.IsFeatureSupported(Serial, VCPMasterFunction.Brightness));

            Assert.True(displayControls.SetBrightness(Serial, 40));
            Assert.True(displayControls.GetBrightness(Serial, out int value, out int maxValue));
            Assert.Equal(40, value);
            Assert.Equal(100, maxValue);
        }

        [Fact]
        public void InputSpeakerAndFirmware_UseTheMccsValues_AndTheRestoreCommandPutsBackTheFactoryBrightness()
        {
            Assert.True(displayControls.GetSupportedInputSourceValues(Serial, out var inputs));
            // Only these three inputs are supported, so selecting USBC1 below is refused.
            Assert.Equal(new[] { VCPSubFunction.DP1, VCPSubFunction.HDMI1, VCPSubFunction.HDMI2 }, inputs);
            Assert.True(displayControls.SetInputSelect(Serial, VCPSubFunction.HDMI2));
            Assert.True(displayControls.GetInputSelect(Serial, out VCPSubFunction input));
            Assert.Equal(VCPSubFunction.HDMI2, input);
            Assert.False(displayControls.SetInputSelect(Serial, VCPSubFunction.USBC1));

            Assert.True(displayControls.SetSpeakerMute(Serial, VCPSubFunction.SPEAKER_MUTE));
            Assert.True(displayControls.GetSpeakerMuteStatus(Serial, out bool muted) && muted);
            Assert.True(displayControls.GetFirmwareVersion(Serial, out string firmware));
            // DownloadTests' "current" manifest lists this same version to get its up-to-date
            // result.
            Assert.Equal("1.02", firmware);

            Assert.True(displayControls.SetBrightness(Serial, 10));
            Assert.True(displayControls.ExecuteBrightnessContrastReset(Serial));
            Assert.True(displayControls.GetBrightness(Serial, out int brightness));
            // The reset puts back the factory brightness of 50 over the 10 set just before.
            Assert.Equal(50, brightness);
        }

        [Fact]
        public void SavedSettings_AreWrittenBackToTheMonitor()
        {
            Assert.True(displayControls.SetContrast(Serial, 60));
            Assert.True(displayControls.SetInputSelect(Serial, VCPSubFunction.DP1));
            // Only Contrast and InputSelect are saved; RestoreSettings writes those values back
            // over the later changes.
            Assert.True(displayControls.SaveSettings(Serial, new System.Collections.Generic.List<VCPMasterFunction> { VCPMasterFunction.Contrast, VCPMasterFunction.InputSelect }));

            Assert.True(displayControls.SetContrast(Serial, 20));
            Assert.True(displayControls.SetInputSelect(Serial, VCPSubFunction.HDMI1));
            Assert.True(displayControls.RestoreSettings(Serial));

            Assert.True(displayControls.GetContrast(Serial, out int contrast));
            Assert.Equal(60, contrast);
            Assert.True(displayControls.GetInputSelect(Serial, out VCPSubFunction input));
            Assert.Equal(VCPSubFunction.DP1, input);
            displayControls.ClearSettingsOnUnInstalling();
            // After the saved settings are cleared there is nothing to restore, so RestoreSettings
            // returns false.
            Assert.False(displayControls.RestoreSettings(Serial));
        }

        [Fact]
        public void OsdAutoSync_ReportsAFeatureChangedOnTheMonitorItself()
        {
            var changed = new System.Threading.Tasks.TaskCompletionSource<System.Collections.Generic.List<VCPMasterFunction>>();
            // The handler is attached before the sync starts, so a change seen by the first poll
            // is not missed.
            displayControls.OSDAutoSync.OSDValueChanged += functions => changed.TrySetResult(functions);
            displayControls.OSDAutoSync.StartOSDAutoSync(Serial, new System.Collections.Generic.List<VCPMasterFunction> { VCPMasterFunction.Contrast, VCPMasterFunction.Sharpness });
            try
            {
                Assert.True(displayControls.MonitorHelperInstance.GetMonitorInfo(Serial, out MonitorInfo monitor));
                displayControls.GetSharpness(Serial, out int sharpness);
                // The value goes straight to the device through its handle, past DisplayControls.
                // Choosing 8 when the sharpness is 7 and 7 otherwise makes sure the stored value
                // really changes.
                Assert.True(ExternalDisplayControl.Factory.CreatorFactory.DeviceInstance.SetVCPFeature(monitor.MonitorHandle, 0x87, sharpness == 7 ? 8 : 7));

                Assert.True(changed.Task.Wait(TimeSpan.FromSeconds(10)));
                // Only Sharpness changed, so Contrast, though watched, is not reported.
                Assert.Equal(new[] { VCPMasterFunction.Sharpness }, changed.Task.Result);
            }
            finally
            {
                // Stopping in finally keeps a failed assert from leaving the sync running into the
                // next test.
                displayControls.OSDAutoSync.StopOSDAutoSync();
            }
        }

        [Theory]
        [InlineData("10 12 14(04 05 08) 60(0F 11) C0")]
        [InlineData("(10 12)(14(04 05 08) 60(0F 11))(C0)")]
        public void CapabilityParser_FillsFeaturesAndTheirValues_UpToTheLastCode(string vcp)
        {
            // Builds a capability string around the vcp list; the parenthesised hex values after a
            // code become that feature's sub features.
            var monitor = new MonitorInfo { SerialNumber = "A", CapabilityString = $"(prot(monitor)type(LCD)vcp({vcp})mccs_ver(2.2))" };

            new CapabilityParser(new NullLogger()).FillCapabilityBasedFeatures(monitor);

            // Each feature also stands under the app's other names for it, with the same values.
            Assert.Equal(new[] { VCPMasterFunction.Brightness, VCPMasterFunction.Luminance, VCPMasterFunction.LUMINANCE, VCPMasterFunction.Contrast,
                VCPMasterFunction.DP_V1_4_VESA_CODE_CONTRAST, VCPMasterFunction.SDK_VESA_PICTURE_CONTRAST, VCPMasterFunction.SelectColorPreset, VCPMasterFunction.DP_V1_4_VESA_CODE_SELECT_COLOR_PRESET, VCPMasterFunction.VCP_FEATURE_COLOR_PRESET,
                VCPMasterFunction.InputSelect, VCPMasterFunction.INPUT_SOURCE_SELECT, VCPMasterFunction.DP_V1_4_VESA_CODE_INPUT_SELECT, VCPMasterFunction.DisplayUsageTime },
                monitor.VCPMasterFeatures.Select(feature => feature.MasterFeature));
            // Index 6 is SelectColorPreset in the order above, and its values 04, 05 and 08 give
            // these three presets.
            Assert.Equal(new[] { VCPSubFunction.Talor5000k, VCPSubFunction.Talor6500k, VCPSubFunction.Talor9300k },
                monitor.VCPMasterFeatures[6].SubFeatures);
        }

        [Fact]
        public void NonContinuousFeature_IsReadAndSetAsItsSubFunction()
        {
            var helper = displayControls.MonitorHelperInstance;

            // The colour preset is set and read back as a sub function, not as a number.
            Assert.Equal(VCPErrorCode.Success, helper.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.SelectColorPreset, Serial, VCPSubFunction.Talor9300k));
            Assert.Equal(VCPErrorCode.Success, helper.GetNonContinuousVCPFeatureWithErrorCode(Serial, VCPMasterFunction.SelectColorPreset, out VCPSubFunction preset));
            Assert.Equal(VCPSubFunction.Talor9300k, preset);
            Assert.True(helper.GetSupportedVCPSubFunction(Serial, VCPMasterFunction.SelectColorPreset, out var presets));
            Assert.Contains(VCPSubFunction.Talor6500k, presets);
        }

        [Fact]
        public void UnsupportedFeatureOrMonitor_GivesItsErrorCode()
        {
            var helper = displayControls.MonitorHelperInstance;

            // SplitMode is missing from the simulated monitor, so reading it gives ReadingError
            // and setting it gives ApplyChangeError. A preset the monitor lacks is also refused,
            // an unknown serial gives DisplayNotFound, and asking for SplitMode's value list gives
            // Timeout.
            Assert.False(displayControls.IsFeatureSupported(Serial, VCPMasterFunction.SplitMode));
            Assert.Equal(VCPErrorCode.ReadingError, helper.GetContinuousVCPFeatureWithErrorCode(Serial, VCPMasterFunction.SplitMode, out _));
            Assert.Equal(VCPErrorCode.ApplyChangeError, helper.SetContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.SplitMode, Serial, 1));
            Assert.Equal(VCPErrorCode.ApplyChangeError, helper.SetNonContinuousVCPFeatureValueWithErrorCode(VCPMasterFunction.SelectColorPreset, Serial, VCPSubFunction.AdobeRGB));
            Assert.Equal(VCPErrorCode.DisplayNotFound, helper.GetContinuousVCPFeatureWithErrorCode("NOSUCH", VCPMasterFunction.Brightness, out _));
            Assert.Equal(VCPErrorCode.Timeout, helper.GetNonContinuousVCPFeatureListWithErrorCode(Serial, VCPMasterFunction.SplitMode, out _));
        }

        [Fact]
        public void ColorPreset_ThatNoListOfTheMonitorHolds_IsRefusedBeforeAWrite()
        {
            // The set and read back of a listed preset run through DisplayServiceTests.
            Assert.Equal(VCPErrorCode.Failure, ((IColorPresetHandlerV2)displayControls.ColorPreset).SetColorPresetValue(Serial, VCPSubFunction.AdobeRGB));
        }

        [Fact]
        public void ColorFilterStrength_OutsideZeroTo255_IsRefusedAndKeepsTheLastValue()
        {
            Assert.True(displayControls.ColorFilter.SetColorFilterStrength(128));
            // 256 and -1 lie outside 0 to 255, so both are refused and the 128 set first stays.
            Assert.False(displayControls.ColorFilter.SetColorFilterStrength(256));
            Assert.False(displayControls.ColorFilter.SetColorFilterStrength(-1));
            Assert.Equal(128, displayControls.ColorFilter.GetColorFilterStrength());
        }
    }
}
