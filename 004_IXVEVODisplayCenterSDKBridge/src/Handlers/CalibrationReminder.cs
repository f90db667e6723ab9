/*
 * Wraps the SDK calibration-reminder model so the UI works with the app's own enums and event
 * type. The constructor stores the model, wraps the handler it holds, and subscribes to its
 * reminder event; each serial number the model raises is raised again through this class's event.
 * Enabling a reminder converts the reminder and notification types before calling the model, while
 * deleting passes the serial number straight through.
 */
using IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
using System;
using static IXVEVO.ExternalDisplayControl.Model.Calibration.CalibrationReminder;

using CalibrationReminderModel = IXVEVO.ExternalDisplayControl.Model.Calibration.CalibrationReminder;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    /// <summary>
    /// Calibration reminder handler
    /// </summary>
    public class CalibrationReminder
    {
        private readonly CalibrationReminderModel proxy;

        /// <summary>
        /// Calibration Reminder Handler
        /// </summary>
        public CalibrationReminderHandler CalibrationReminderHandler { get; set; }

        /// <summary>
        /// CalibrationReminder event handler.
        /// </summary>
        /// <param name="serialNumber">The SerialNumber.</param>
        public delegate void CalibrationReminderEventHandler(string serialNumber);

        /// <summary>
        /// CalibrationReminder event.
        /// </summary>
        public event CalibrationReminderEventHandler CalibrationReminderEvent;
        public CalibrationReminder(CalibrationReminderModel calibrationReminder)
        { 
            proxy = calibrationReminder;
            // Built once from the handler the model holds at this point; the property has a public
            // setter, so it can be replaced later.
            CalibrationReminderHandler = new CalibrationReminderHandler(proxy.CalibrationReminderHandler);
            // The subscription is never removed, so the model keeps this wrapper reachable for as
            // long as the model itself lives.
            proxy.CalibrationReminderEvent += Proxy_CalibrationReminderEvent;
        }

        private void Proxy_CalibrationReminderEvent(string serialNumber)
        {
            // The null-conditional call skips raising when nothing is subscribed, so a reminder
            // that arrives before the UI attaches is dropped.
            CalibrationReminderEvent?.Invoke(serialNumber);
        }

        /// <summary>
        /// Enable calibration reminder.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="reminderType">Reminder type.</param>
        /// <param name="occurrenceValue">Occurrence value.</param>
        /// <param name="notificationType">Notification Type.</param>
        /// <param name="dayOfWeek">Day of week</param>
        /// <returns>Enabled or not.</returns>
        public bool EnableCalibrationReminder(string serialNumber, DisplayCenter.Common.Enums.CalibrationEnums.ReminderType reminderType, int occurrenceValue, DisplayCenter.Common.Enums.CalibrationEnums.NotificationType notificationType, DayOfWeek dayOfWeek = DayOfWeek.Sunday)
        {
            // Both enums go from the common type to the SDK enumeration; dayOfWeek needs no
            // conversion because both sides use System.DayOfWeek, and it defaults to Sunday.
            var mappedReminderType = VCPFunctionMapper.MapEnumByName<DisplayCenter.Common.Enums.CalibrationEnums.ReminderType, ExternalDisplayControl.Enumerations.ReminderType>(reminderType);
            var mappedNotificationType = VCPFunctionMapper.MapEnumByName<DisplayCenter.Common.Enums.CalibrationEnums.NotificationType, ExternalDisplayControl.Enumerations.NotificationType>(notificationType);
            return proxy.EnableCalibrationReminder(serialNumber, mappedReminderType, occurrenceValue, mappedNotificationType, dayOfWeek);

        }

        /// <summary>
        /// Delete calibration reminder.
        /// </summary>
        /// <param name="serialNumber">Serial Number.</param>
        public void DeleteCalibrationReminderSchedule(string serialNumber)
        {
            proxy.DeleteCalibrationReminderSchedule(serialNumber);
        }
    }
}
