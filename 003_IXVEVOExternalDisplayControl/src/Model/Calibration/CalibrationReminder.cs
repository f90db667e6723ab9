/*
 * Schedules and removes colour-calibration reminders per monitor serial number through a
 * CalibrationReminderHandler, and re-raises that handler's reminder event to its own subscribers.
 * It also listens to the shared EventWindowHandler. Each message there is split on '|', and its
 * first part is used as the serial number to read the monitor's display usage time through
 * MonitorHelper. The whole message and that reading then go back to the handler for processing.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.ColorCalibration.CalibrationReminder;
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Factory;
using IXVEVO.ExternalDisplayControl.Utilities;
using System;

namespace IXVEVO.ExternalDisplayControl.Model.Calibration
{
    public class CalibrationReminder
    {
        public delegate void CalibrationReminderEventHandler(string serialNumber);
        public event CalibrationReminderEventHandler CalibrationReminderEvent;
        public CalibrationReminderHandler CalibrationReminderHandler { get; set; }
        
        private ILogger _logger;

        private static readonly object _subscriptionLock = new object();
        private static CalibrationReminder _subscribedInstance;

        public CalibrationReminder()
        {
            _logger = CreatorFactory.loggerInstance;
            CalibrationReminderHandler = new CalibrationReminderHandler(_logger);
            CalibrationReminderHandler.CalibrationReminderEvent += CalibrationReminderHandler_CalibrationReminderEvent;
            // Only the most recently created instance stays subscribed to the singleton
            // EventWindowHandler, so each window message is processed once.
            lock (_subscriptionLock)
            {
                if (_subscribedInstance != null)
                {
                    EventWindowHandler.Instance.CalibrationReminderEvent -= _subscribedInstance.Instance_CalibrationReminderEvent;
                }
                _subscribedInstance = this;
                EventWindowHandler.Instance.CalibrationReminderEvent += Instance_CalibrationReminderEvent;
            }
        }

        public bool EnableCalibrationReminder(string serialNumber, ReminderType reminderType, Int32 occurrenceValue, NotificationType notificationType, DayOfWeek dayOfWeek = DayOfWeek.Sunday)
        {
            return CalibrationReminderHandler.EnableCalibrationReminder(serialNumber, (ColorCalibration.Common.ReminderType)reminderType, occurrenceValue, (ColorCalibration.Common.NotificationType)notificationType, dayOfWeek);
        }

        public void DeleteCalibrationReminderSchedule(string serialNumber)
        {
            CalibrationReminderHandler.DeleteCalibrationReminderSchedule(serialNumber);
        }

        private void CalibrationReminderHandler_CalibrationReminderEvent(string serialNumber)
        {
            CalibrationReminderEvent?.Invoke(serialNumber);
        }

        private void Instance_CalibrationReminderEvent(string message)
        {
            // A message with no '|' yields a single part, so the whole text is used as the serial
            // number.
            string[] parts = message.Split('|');
            MonitorHelper.Instance.GetContinuousVCPFeatureValue(parts[0], VCPMasterFunction.DisplayUsageTime, out var displayUsageHourssince2100);
            CalibrationReminderHandler.ProcessCalibrationReminderMessage(message, displayUsageHourssince2100);
        }
    }

}
