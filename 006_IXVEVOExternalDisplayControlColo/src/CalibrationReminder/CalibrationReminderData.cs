using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using System;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.CalibrationReminder
{
    /// <summary>
    /// The saved reminder of one monitor: when it was last calibrated (date and backlight hours)
    /// and what makes the next calibration due.
    /// </summary>
    public class CalibrationReminderData
    {
        public string SerialNumber { get; set; }

        public DateTime CalibrationDateTime { get; set; }

        public int BackLightHours { get; set; }

        public bool IsReminderEnabled { get; set; }

        public ReminderType ReminderBasedOn { get; set; }

        public int OccurrenceValue { get; set; }

        public NotificationType NotificationType { get; set; }

        public DayOfWeek DayOfWeek { get; set; }
    }
}
