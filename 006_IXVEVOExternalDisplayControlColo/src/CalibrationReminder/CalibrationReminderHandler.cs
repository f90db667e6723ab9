/*
 * Keeps the calibration reminders of the monitors in CalibrationReminderData.xml (in the user's
 * local application data, IXVEVO\IXVEVO Display Center) and decides, when a reminder message comes
 * for a monitor, whether its next calibration is due: by the backlight hours since the last
 * calibration or by the days since it, at once or only on the chosen weekday.
 */
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.CalibrationReminder
{
    public class CalibrationReminderHandler
    {
        private const string DataFileName = "CalibrationReminderData.xml";

        private readonly ILogger _logger;

        private readonly XmlSerializer serializer = new XmlSerializer(typeof(List<CalibrationReminderData>));

        public delegate void CalibrationReminderEventHandler(string serialNumber);

        /// <summary>
        /// Raised with the serial number of a monitor whose calibration is due.
        /// </summary>
        public event CalibrationReminderEventHandler CalibrationReminderEvent;

        public CalibrationReminderHandler(ILogger logger)
        {
            _logger = logger;
        }

        private static string DataFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IXVEVO", "IXVEVO Display Center", DataFileName); }
        }

        public bool EnableCalibrationReminder(string serialNumber, ReminderType reminderType, int occurrenceValue, NotificationType notificationType, DayOfWeek? dayOfWeek)
        {
            try
            {
                List<CalibrationReminderData> reminders = ReadSavedData();
                CalibrationReminderData reminder = reminders.FirstOrDefault(item => item.SerialNumber == serialNumber);
                if (reminder == null)
                {
                    reminder = new CalibrationReminderData { SerialNumber = serialNumber, CalibrationDateTime = DateTime.Now };
                    reminders.Add(reminder);
                }
                reminder.IsReminderEnabled = true;
                reminder.ReminderBasedOn = reminderType;
                reminder.OccurrenceValue = occurrenceValue;
                reminder.NotificationType = notificationType;
                reminder.DayOfWeek = dayOfWeek ?? DayOfWeek.Sunday;
                Save(reminders);
                _logger?.WriteLog(EventLevel.Informational, $"CalibrationReminderHandler : reminder enabled for {serialNumber}: {reminderType} {occurrenceValue}, {notificationType}");
                return true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }

        public List<CalibrationReminderData> ReadSavedData()
        {
            if (!File.Exists(DataFilePath))
            {
                return new List<CalibrationReminderData>();
            }
            using (FileStream stream = File.OpenRead(DataFilePath))
            {
                return (List<CalibrationReminderData>)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// A reminder message starts with the monitor's serial number ("serial|..."); backLightHours
        /// is the monitor's backlight usage now.
        /// </summary>
        public void ProcessCalibrationReminderMessage(string message, int backLightHours)
        {
            string serialNumber = message.Split('|')[0];
            CalibrationReminderData reminder = ReadSavedData().FirstOrDefault(item => item.SerialNumber == serialNumber && item.IsReminderEnabled);
            if (reminder == null)
            {
                return;
            }
            bool isDue = reminder.ReminderBasedOn == ReminderType.BackLightHours
                ? backLightHours - reminder.BackLightHours >= reminder.OccurrenceValue
                : (DateTime.Now - reminder.CalibrationDateTime).TotalDays >= reminder.OccurrenceValue;
            if (isDue && (reminder.NotificationType == NotificationType.ImmediatelyNotified || DateTime.Now.DayOfWeek == reminder.DayOfWeek))
            {
                _logger?.WriteLog(EventLevel.Informational, $"CalibrationReminderHandler : calibration due for {serialNumber}");
                CalibrationReminderEvent?.Invoke(serialNumber);
            }
        }

        /// <summary>
        /// Turns the monitor's reminder off; its last calibration stays saved.
        /// </summary>
        public void DeleteCalibrationReminderSchedule(string serialNumber)
        {
            List<CalibrationReminderData> reminders = ReadSavedData();
            foreach (CalibrationReminderData reminder in reminders.Where(item => item.SerialNumber == serialNumber))
            {
                reminder.IsReminderEnabled = false;
            }
            Save(reminders);
        }

        /// <summary>
        /// Records a calibration of the monitor just made, at the backlight usage backLightHours:
        /// the reminder counts from here.
        /// </summary>
        public void UpdateCalibrationData(string serialNumber, int backLightHours)
        {
            List<CalibrationReminderData> reminders = ReadSavedData();
            CalibrationReminderData reminder = reminders.FirstOrDefault(item => item.SerialNumber == serialNumber);
            if (reminder == null)
            {
                reminders.Add(reminder = new CalibrationReminderData { SerialNumber = serialNumber });
            }
            reminder.CalibrationDateTime = DateTime.Now;
            reminder.BackLightHours = backLightHours;
            Save(reminders);
        }

        /// <summary>
        /// A full Windows path (drive letter, no invalid characters) that does not climb with "..".
        /// </summary>
        public bool ValidateFilePath(string filePath)
        {
            return filePath != null && Regex.IsMatch(filePath, @"^[a-zA-Z]:\\(((?![<>:""/\\|?*]).)+((?<![.])\\)?)*$") && !filePath.Contains("..");
        }

        private void Save(List<CalibrationReminderData> reminders)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DataFilePath));
            using (FileStream stream = File.Create(DataFilePath))
            {
                serializer.Serialize(stream, reminders);
            }
        }
    }
}
