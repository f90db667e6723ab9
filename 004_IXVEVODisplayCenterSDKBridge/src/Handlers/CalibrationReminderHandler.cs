/*
 * Relays calibration reminders between the app and the SDK reminder handler, which is imported
 * under the alias Utility. The constructor stores that handler and subscribes once, so each SDK
 * reminder is raised again as CalibrationReminderEvent with the same serial number. The other
 * methods forward calls, mapping app reminder and notification enums to SDK enums and wrapping
 * saved SDK records in app-side CalibrationReminderData.
 */
using IXVEVO.ExternalDisplayControl.ColorCalibration.CalibrationReminder;
using System;
using System.Collections.Generic;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers;
using IXVEVO.DisplayCenter.SDKBridge.Models.Calibration;
using Utility = IXVEVO.ExternalDisplayControl.ColorCalibration.CalibrationReminder.CalibrationReminderHandler;

namespace IXVEVO.DisplayCenter.SDKBridge.Handlers
{
    public class CalibrationReminderHandler
    {
        #region Private Property

        /// <summary>
        /// The SDK handler receives every call. Through the constructor's subscription, it also
        /// holds a reference to this instance.
        /// </summary>
        private readonly Utility proxy;

        #endregion

        #region Delegate

        public delegate void CalibrationReminderEventHandler(string serialNumber);

        #endregion

        #region Event

        /// <summary>
        /// Event to raise once calibration reminder message is received
        /// </summary>
        public event CalibrationReminderEventHandler CalibrationReminderEvent;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationReminderHandler"/> class.
        /// </summary>
        /// <param name="calibrationReminder"></param>
        public CalibrationReminderHandler(Utility calibrationReminder)
        {
            this.proxy = calibrationReminder;
            // Only reminders raised after this subscription are forwarded. A null argument throws
            // here.
            this.proxy.CalibrationReminderEvent += Proxy_CalibrationReminderEvent;
        }

        private void Proxy_CalibrationReminderEvent(string serialNumber)
        {
            // With no subscribers, the reminder is dropped.
            this.CalibrationReminderEvent?.Invoke(serialNumber);
        }

        /// <summary>
        /// Method to set calibration reminder
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="reminderType"></param>
        /// <param name="occurrenceValue"></param>
        /// <param name="notificationType"></param>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public bool EnableCalibrationReminder(string serialNumber, CalibrationEnums.ReminderType reminderType, int occurrenceValue, CalibrationEnums.NotificationType notificationType, DayOfWeek? dayOfWeek)
        {
            // Both app enums are converted to SDK enums first. dayOfWeek is the nullable system
            // DayOfWeek and is passed through unmapped, null included.
            var remindertype = VCPFunctionMapper.MapEnumByName<CalibrationEnums.ReminderType, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.ReminderType>(reminderType);
            var notification = VCPFunctionMapper.MapEnumByName<CalibrationEnums.NotificationType, IXVEVO.ExternalDisplayControl.ColorCalibration.Common.NotificationType>(notificationType);
            return this.proxy.EnableCalibrationReminder(serialNumber, remindertype, occurrenceValue, notification, dayOfWeek);
        }

        /// <summary>
        /// Method to read the calibration reminder
        /// </summary>
        public List<IXVEVO.DisplayCenter.SDKBridge.Models.Calibration.CalibrationReminderData> ReadSavedData()
        {
            var reminderDataList = new List<IXVEVO.DisplayCenter.SDKBridge.Models.Calibration.CalibrationReminderData>();
            // An empty SDK result gives an empty list, while a null result throws in the foreach.
            var calibrationReminderData = this.proxy.ReadSavedData();
            foreach (var data in calibrationReminderData)
            {
                // Each SDK record is wrapped one to one, so order and count match the SDK result.
                reminderDataList.Add(new IXVEVO.DisplayCenter.SDKBridge.Models.Calibration.CalibrationReminderData(data));
            }
            return reminderDataList;
        }

        /// <summary>
        /// Method to process calibration reminder message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="backLightHours"></param>
        public void ProcessCalibrationReminderMessage(string message, int backLightHours)
        {
            // Both arguments go to the SDK unchanged. Any reminder this triggers comes back
            // through the subscribed event.
            this.proxy.ProcessCalibrationReminderMessage(message, backLightHours);
        }

        /// <summary>
        /// Method to delete the CalibrationReminder
        /// </summary>
        /// <param name="serialNumber"></param>
        public void DeleteCalibrationReminderSchedule(string serialNumber)
        {
            this.proxy.DeleteCalibrationReminderSchedule(serialNumber);
        }

        /// <summary>
        /// Validation of path
        /// </summary>
        /// <param name="filePath"></param>
        public bool ValidateFilePath(string filePath)
        {
            return this.proxy.ValidateFilePath(filePath);
        }
    }
}
