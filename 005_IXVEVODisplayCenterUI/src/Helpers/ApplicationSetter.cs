/*
 * Static auto-properties hold the run-time flags, selections and values that many parts of the app
 * read and write. Each is a plain get and set with no change event or locking, so a reader sees
 * only the latest assignment and must read again to notice a later one. Every value starts at its
 * type's default until it is first set.
 */
using IXVEVO.DisplayCenter.Enums;
using IXVEVO.DisplayCenter.UI.Model;
using System;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    /// <summary>
    /// The app's state that its windows, cards and view models share while it runs.
    /// </summary>
    public static class ApplicationSetter
    {
        /// <summary>
        /// Null until assigned; it holds a reference to a mutable UriBuilder, so edits made through
        /// it reach every later reader.
        /// </summary>
        public static UriBuilder BaseFtpPath { get; set; }

        public static bool CBFirstImageVisibilty { get; set; }

        public static int CurrentBrightness { get; set; }

        public static bool IsAutoframingOn { get; set; }

        public static bool IsCameraResetClicked { get; set; }

        public static bool IsCameraStreaming { get; set; }

        public static bool IsCameraTabSelected { get; set; }

        public static bool IsDisplayChangeTriggered { get; set; }

        public static bool IsELWidgetClosed { get; set; }

        public static bool IsHPSystemMissing { get; set; }

        public static bool IsLightTheme { get; set; }

        public static bool IsMinimized { get; set; }

        public static bool IsRestoredEnhancedLightOverlay { get; set; }

        public static bool IsSettingTabSelected { get; set; }

        public static bool IsToolTipClicked { get; set; }

        public static bool MaximumZoomReached { get; set; }

        public static bool MinimizeTray { get; set; }

        public static CalibrationReminderModel Reminder { get; set; }

        public static bool ResumeFromSleep { get; set; }

        public static string SelectedDeviceSerial { get; set; }

        public static MenuTab SelectedMenu { get; set; }

        public static bool SessionLock { get; set; }

        public static bool ShowMinimizeNotification { get; set; }

        public static DownloadStatus SmartcamDownloadStatus { get; set; }

        public static int ThemeValue { get; set; }
    }

    /// <summary>
    /// Where the download of the camera app stands.
    /// </summary>
    public enum DownloadStatus
    {
        /// <summary>
        /// The first member has value 0, so SmartcamDownloadStatus reads NONE until a download
        /// status is set.
        /// </summary>
        NONE,
        STARTED,
        SUCCESS,
        FAILED
    }
}
