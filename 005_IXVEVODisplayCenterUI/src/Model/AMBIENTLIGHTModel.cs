/*
 * Defines small data-carrier classes, most named as messages, covering ambient light, window
 * state, audio, auto-pivot, brightness, calibration reminders, camera, colour presets, combo box
 * items, device-bridge install and tutorial, calibration disabling and enhanced light. None has
 * behaviour beyond holding values: they are public get/set auto-properties, except
 * AutoPivotHandleData.IsAutoPivotEnabled, which is a public field. Anything not set keeps its
 * type's default: false for bools, 0 for ints, null for strings and nullable ints, Visible for
 * Visibility and Normal for WindowState. AudioDisableMessage is the only class that starts a
 * property at a non-default value.
 */
using System.Windows;

namespace IXVEVO.DisplayCenter.UI.Model
{
    /// <summary>
    /// Class ALSMessageModel.
    /// </summary>
    public class ALSMessageModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether [als on off].
        /// </summary>
        /// <value><c>true</c> if [als on off]; otherwise, <c>false</c>.</value>
        #pragma warning disable CS8618
        public bool ALSOnOff { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// An unset AppState is WindowState.Normal, the enum's zero value, so a receiver can't tell an
    /// unset state from a real Normal state.
    /// </summary>
    internal class AppStateMessageModel
    {
        /// <summary>
        /// Gets or sets Application state.
        /// </summary>
        /// <value>Application state.</value>
        #pragma warning disable CS8618
        public WindowState AppState { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// A new instance means "disabled" unless the sender sets IsDisabled to false.
    /// </summary>
    internal class AudioDisableMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether disabled.
        /// </summary>
        /// <value><c>true</c> if disabled; otherwise, <c>false</c>.</value>
        public bool IsDisabled { get; set; } = true;
    }


    /// <summary>
    /// AudioReset starts as false.
    /// </summary>
    internal class AudioMessageModel
    {
        /// <summary>
        /// Gets and sets AudioReset
        /// </summary>
        #pragma warning disable CS8618
        public bool AudioReset { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// Data class for the handle pivot
    /// </summary>
    public class AutoPivotHandleData
    {

        /// <summary>
        /// Serial number of monitor for which we have to handle the orientation change
        /// </summary>
        #pragma warning disable CS8618
        public string SerialNumber { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Monitor device name
        /// </summary>
        #pragma warning disable CS8618
        public string DeviceName { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Monitor orientation changed to
        /// </summary>
        #pragma warning disable CS8618
        public IXVEVO.DisplayCenter.Common.Enums.DisplayOrientation DisplayOrientation { get; set; }
        #pragma warning restore CS8618
        
        /// <summary>
        /// Bool value to check for the Auto-pivot as Rotate/Cloning
        /// </summary>
        public bool IsAutoPivotEnabled;
    }

    /// <summary>
    /// Both levels are nullable, so null means "not supplied" and stays distinct from a real 0; for
    /// example, new BrightnessMessageModel(enhanceLightBrightness: 40) sets only
    /// EnhanceLightBrightness and leaves Brightness null.
    /// </summary>
    internal class BrightnessMessageModel
    {
        /// <summary>
        /// Gets or sets the enhance light brightness.
        /// </summary>
        public int? EnhanceLightBrightness { get; set; }

        /// <summary>
        /// Gets or sets the brightness.
        /// </summary>
        public int? Brightness { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrightnessMessageModel" /> class.
        /// </summary>
        /// <param name="brightness">The brightness.</param>
        /// <param name="enhanceLightBrightness">The enhance light brightness.</param>
        public BrightnessMessageModel(int? brightness = null, int? enhanceLightBrightness = null)
        {
            // Values are copied as given with no clamping, so 150 or -5 reaches the receiver
            // unchanged.
            Brightness = brightness;
            EnhanceLightBrightness = enhanceLightBrightness;
        }
    }

    /// <summary>
    /// Calibration reminder model
    /// </summary>
    public class CalibrationReminderModel
    {
        /// <summary>
        /// Is Enabled
        /// </summary>
        #pragma warning disable CS8618
        public bool IsReminderEnabled { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Reminder conditions from calibration reminder
        /// </summary>
        #pragma warning disable CS8618
        public bool ReminderCondition { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Backlight hours
        /// </summary>
        #pragma warning disable CS8618
        public string BackLightHours { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// DaysSince Last Calibration
        /// </summary>
        #pragma warning disable CS8618
        public string DaysSinceLastCalibration { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Indicates whether reminder notified earlier
        /// </summary>
        #pragma warning disable CS8618
        public bool ImmediatelyNotified { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Specific schedule days
        /// </summary>
        #pragma warning disable CS8618
        public string SpecificDay { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// The two flags are independent, so both can be true in one message.
    /// </summary>
    internal class CameraDeviceChanged
    {
        /// <summary>
        /// Gets and sets device changed
        /// </summary>
        #pragma warning disable CS8618
        public bool CameraDeviceChange { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Gets and sets whether the selected camera changed
        /// </summary>
        #pragma warning disable CS8618
        public bool SelectedCameraChange { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// All three flags are independent and start as false.
    /// </summary>
    internal class CameraMessageModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether is Camera tab opened.
        /// </summary>
        #pragma warning disable CS8618
        public bool IsCameraTabChanged { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Gets or sets a value indicating whether is Smart Cam Opened.
        /// </summary>
        #pragma warning disable
        public bool IsSmartCamOpen { get; set; }
        #pragma warning restore CS8618
        /// <summary>
        /// Smart Cam Install/Close status
        /// </summary>
        #pragma warning disable CS8618
        public bool SmartCamInstallStatus { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// Carries an int ColorValue next to a VcpFunction in Color, plus IsImport; the values are not
    /// checked against each other here.
    /// </summary>
    internal class ColorPresetMessageModel
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        #pragma warning disable CS8618
        public int ColorValue { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        #pragma warning disable CS8618
        public IXVEVO.DisplayCenter.Common.Enums.VcpFunction Color { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is import.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is import; otherwise, <c>false</c>.
        /// </value>
        public bool IsImport { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// Combo Box Source Model
    /// </summary>
    public class ComboboxSourceModel
    {
        /// <summary>
        /// The Selected item Name
        /// </summary>
        #pragma warning disable CS8618
        public string ComboboxSelectionString { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Sub Function of Select VCP
        /// </summary>
        #pragma warning disable CS8618
        public IXVEVO.DisplayCenter.Common.Enums.SubVcpFunction SubVcpFunction { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// Model for Device Bridge Installed
    /// </summary>
    public class DeviceBridgeInstalledModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is Installed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is Installed; otherwise, <c>false</c>.
        /// </value>
        #pragma warning disable CS8618
        public bool Installed { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// SkipTutorial and DoneTutorial are separate bools, so nothing here stops both from being true
    /// at once.
    /// </summary>
    internal class DeviceBridgeTutorialMessage
    {
        /// <summary>
        /// Gets or sets a value indicating whether tutorial.
        /// </summary>
        /// <value><c>true</c> if [Tutorial]; otherwise, <c>false</c>.</value>
        #pragma warning disable CS8618
        public bool SkipTutorial { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether done tutorial.
        /// </summary>
        /// <value><c>true</c> if done tutorial; otherwise, <c>false</c>.</value>
        public bool DoneTutorial { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// Model for Disable Calibration
    /// </summary>
    public class DisableCalibrationMessageModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether calibration is disabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if calibration is disabled; otherwise, <c>false</c>.
        /// </value>
        #pragma warning disable CS8618
        public bool DisableCalibration { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// StyleKey is held as a plain string, and Index starts at 0 unless set.
    /// </summary>
    internal class EnhancedLightWidgetLightModel
    {
        /// <summary>
        /// Gets or sets the style key.
        /// </summary>
        /// <value>
        /// The style key.
        /// </value>
        #pragma warning disable CS8618
        public string StyleKey { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        #pragma warning disable CS8618
        public int Index { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Gets or sets the type of the light.
        /// </summary>
        /// <value>
        /// The type of the light.
        /// </value>
        #pragma warning disable CS8618
        public IXVEVO.DisplayCenter.Enums.LightType LightMode { get; set; }
        #pragma warning restore CS8618
    }

    /// <summary>
    /// The EnhanceLightKeyDownMessage class to send the key board down event to enhanceLight to close
    /// </summary>
    public class EnhanceLightKeyDownMessage
    {
        /// <summary>
        /// Gets or sets who sends this keydown event
        /// </summary>
        public object Sender { get; set; }

        /// <summary>
        /// Gets and Sets the EnhanceLightKeyDownMessage
        /// </summary>
        #pragma warning disable CS8618
        public System.Windows.Input.KeyEventArgs PressedKey { get; set; }

        #pragma warning restore CS8618
    }
    /// <summary>
    /// An unset EnhanceLightVisibility is Visible and FromWidget is false, so a sender that wants
    /// the light hidden has to set the visibility explicitly.
    /// </summary>
    internal class EnhanceLightMessageModel
    {
        /// <summary>
        /// Gets or sets the enhance light visibility.
        /// </summary>
        /// <value>
        /// The enhance light visibility.
        /// </value>
        #pragma warning disable CS8618
        public Visibility EnhanceLightVisibility { get; set; }
        #pragma warning restore CS8618

        /// <summary>
        /// Gets sets From Widget or Not
        /// </summary>
        #pragma warning disable CS8618
        public bool FromWidget { get; set; }
        #pragma warning restore CS8618
    }
}
