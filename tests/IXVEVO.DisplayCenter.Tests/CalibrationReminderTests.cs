/*
 * Exercises the bridge's calibration reminder handler as the calibration view sets it. Each test
 * builds a fresh handler over the reminder utility with a null logger and records every serial
 * number the handler raises through its reminder event. A test then enables a reminder, feeds the
 * handler check messages carrying an hours value and asserts whether the event fired.
 * ReadSavedData reads back what was stored, including the disabled flag left after a delete.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Handlers;
using IXVEVO.DisplayCenter.SDKBridge.Models.Calibration;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ReminderUtility = IXVEVO.ExternalDisplayControl.ColorCalibration.CalibrationReminder.CalibrationReminderHandler;

namespace IXVEVO.DisplayCenter.Tests
{
    /// <summary>
    /// Calibration reminders through the SDK bridge's handler, as the calibration view sets them.
    /// </summary>
    public class CalibrationReminderTests
    {
        private const string Serial = "CNK1230ABC";
        private readonly CalibrationReminderHandler handler;
        /// <summary>
        /// Collects the serial number of each raised reminder in order, so a test can assert that
        /// nothing fired or exactly how many times it fired.
        /// </summary>
        private readonly List<string> reminded = new List<string>();

        public CalibrationReminderTests()
        {
            handler = new CalibrationReminderHandler(new ReminderUtility(new NullLogger()));
            handler.CalibrationReminderEvent += serial => reminded.Add(serial);
        }

        [Fact]
        public void BacklightReminder_IsSaved_AndRaisedOnceTheHoursAreReached()
        {
            Assert.True(handler.EnableCalibrationReminder(Serial, CalibrationEnums.ReminderType.BackLightHours, 200, CalibrationEnums.NotificationType.ImmediatelyNotified, null));

            CalibrationReminderData saved = handler.ReadSavedData().Single();
            Assert.Equal(Serial, saved.SerialNumber);
            Assert.Equal(CalibrationEnums.ReminderType.BackLightHours, saved.ReminderBasedOn);
            Assert.True(saved.IsReminderEnabled);

            // 150 hours is below the 200-hour threshold, so no reminder is expected; the next
            // message carries exactly 200 and must raise it, so reaching the value counts as due.
            handler.ProcessCalibrationReminderMessage(Serial + "|check", 150);
            Assert.Empty(reminded);
            handler.ProcessCalibrationReminderMessage(Serial + "|check", 200);
            Assert.Equal(new[] { Serial }, reminded);
        }

        [Fact]
        public void DueReminder_WaitsForItsWeekday_AndStopsWhenDeleted()
        {
            // Tomorrow's weekday, wrapping Saturday (6) to Sunday (0) through the modulo, so it
            // never matches today and the reminder must hold back.
            DayOfWeek otherDay = (DayOfWeek)(((int)DateTime.Now.DayOfWeek + 1) % 7);
            handler.EnableCalibrationReminder(Serial, CalibrationEnums.ReminderType.DaysSinceLastCalibration, 0, CalibrationEnums.NotificationType.SpecificDay, otherDay);
            handler.ProcessCalibrationReminderMessage(Serial, 0);
            Assert.Empty(reminded);

            handler.EnableCalibrationReminder(Serial, CalibrationEnums.ReminderType.DaysSinceLastCalibration, 0, CalibrationEnums.NotificationType.SpecificDay, DateTime.Now.DayOfWeek);
            handler.ProcessCalibrationReminderMessage(Serial, 0);
            Assert.Single(reminded);

            // After the delete the same message raises nothing more, yet the saved entry remains
            // with its reminder disabled rather than being removed.
            handler.DeleteCalibrationReminderSchedule(Serial);
            handler.ProcessCalibrationReminderMessage(Serial, 0);
            Assert.Single(reminded);
            Assert.False(handler.ReadSavedData().Single().IsReminderEnabled);
        }
    }
}
