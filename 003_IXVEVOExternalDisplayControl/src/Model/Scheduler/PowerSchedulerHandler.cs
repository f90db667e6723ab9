/*
 * Powers a monitor off or puts it to sleep at a set time (HH:mm): once, today, tomorrow, every
 * day, on weekdays, at weekends or on chosen days, until an optional end date. Each monitor's
 * schedule is kept with its saved settings (LocalAppData\IXVEVO\IXVEVO External Control\Settings)
 * and checked every half minute while the program runs; the action is the MCCS power mode (D6).
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using IXVEVO.ExternalDisplayControl.Interfaces.Model.Scheduler;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace IXVEVO.ExternalDisplayControl.Model.Scheduler
{
    /// <summary>
    /// EnableScheduler validates a schedule and writes it as one JSON file per monitor, replacing
    /// any earlier one. DisableScheduler deletes that file, and GetSchedulerDetails reads it back.
    /// The timer made in the constructor calls Poll with the clock. Poll reads the file of each
    /// connected monitor, asks IsDue, sends the power mode through monitorHelper, and then deletes
    /// a one-time schedule or saves a repeating one with LastRun. The files are the only state
    /// shared between calls, and every call reads them from disk again.
    /// </summary>
    public class PowerSchedulerHandler : IPowerSchedulerHandler
    {
        private readonly IMonitorHelper monitorHelper;
        private readonly string folder;
        private readonly Timer timer;

        public PowerSchedulerHandler(IMonitorHelper monitorHelper, string folder)
        {
            this.monitorHelper = monitorHelper;
            this.folder = folder;
            // The first check comes 30 seconds after construction. Because IsDue accepts any time
            // at or after the set time on that day, a tick up to 30 seconds late still fires.
            timer = new Timer(state => Poll(DateTime.Now), null, 30000, 30000);
        }

        /// <summary>
        /// The JSON shape of a schedule file. Created anchors the once, today and tomorrow
        /// occurrences, and LastRun holds the date of the last run.
        /// </summary>
        private class Schedule
        {
            public SchedulerAction Action { get; set; }
            public string Time { get; set; }
            public SchedulerOccurrence Occurrence { get; set; }
            public DateTime? EndDate { get; set; }
            public List<VCPSubFunction> Days { get; set; }
            public DateTime Created { get; set; }
            public DateTime? LastRun { get; set; }
        }

        public bool EnableScheduler(string serialNumber, SchedulerAction schedulerAction, string scheduleTime, SchedulerOccurrence occurrence, DateTime? endDateTime = null, List<VCPSubFunction> days = null)
        {
            // The time must match hh:mm with a colon, so "07:30" is taken and "7.30" is refused.
            // CustomDays with no day listed is refused as well.
            if (!TimeSpan.TryParseExact(scheduleTime, "hh\\:mm", CultureInfo.InvariantCulture, out _)
                || (occurrence == SchedulerOccurrence.CustomDays && (days == null || days.Count == 0)))
            {
                return false;
            }
            // A new schedule starts with no LastRun, so it can run on the same day an older one
            // already ran. A null day list is stored as empty.
            Save(serialNumber, new Schedule { Action = schedulerAction, Time = scheduleTime, Occurrence = occurrence, EndDate = endDateTime, Days = days ?? new List<VCPSubFunction>(), Created = DateTime.Now });
            return true;
        }

        public bool DisableScheduler(string serialNumber)
        {
            // A monitor without a schedule is no error here, because File.Delete does nothing when
            // the file is missing; the method gives true either way.
            File.Delete(ScheduleFile(serialNumber));
            return true;
        }

        /// <summary>
        /// data becomes: 0 action, 1 start time, 2 occurrence, 3 end date (empty for never),
        /// 4 onward the custom days; false when the monitor has no schedule.
        /// </summary>
        public bool GetSchedulerDetails(string serialNumber, ref ArrayList data)
        {
            Schedule schedule = Read(serialNumber);
            if (schedule == null)
            {
                return false;
            }
            // The end date is written in the current culture. A Weekdays schedule with no end date
            // gives four items: action, "22:00", Weekdays and "". data is replaced only on
            // success.
            data = new ArrayList { schedule.Action, schedule.Time, schedule.Occurrence, schedule.EndDate?.ToString(CultureInfo.CurrentCulture) ?? string.Empty };
            data.AddRange(schedule.Days);
            return true;
        }

        /// <summary>
        /// Runs each known monitor's schedule that is due at now and has not run on that day.
        /// </summary>
        internal void Poll(DateTime now)
        {
            // Only monitors connected now are checked, so the schedule of an absent monitor waits.
            // A null monitor list checks nothing.
            foreach (string serialNumber in monitorHelper.MonitorListDetails?.Select(monitor => monitor.SerialNumber).ToList() ?? new List<string>())
            {
                Schedule schedule = Read(serialNumber);
                if (schedule == null || !IsDue(schedule, now))
                {
                    continue;
                }
                // A PowerOff action sends the D6 value Off. Every other action sends Standby.
                monitorHelper.SetNonContinuousVCPFeatureValue(VCPMasterFunction.PowerMode, serialNumber, schedule.Action == SchedulerAction.PowerOff ? VCPSubFunction.Off : VCPSubFunction.Standby);
                // Only the day is stored, so the LastRun check in IsDue blocks further runs until
                // midnight.
                schedule.LastRun = now.Date;
                // A once, today or tomorrow schedule has its file deleted after it fires. Other
                // occurrences are saved with the new LastRun.
                bool once = schedule.Occurrence == SchedulerOccurrence.Once || schedule.Occurrence == SchedulerOccurrence.Today || schedule.Occurrence == SchedulerOccurrence.Tomorrow;
                if (once)
                {
                    DisableScheduler(serialNumber);
                }
                else
                {
                    Save(serialNumber, schedule);
                }
            }
        }

        private static bool IsDue(Schedule schedule, DateTime now)
        {
            TimeSpan time = TimeSpan.ParseExact(schedule.Time, "hh\\:mm", CultureInfo.InvariantCulture);
            // The end date is compared by day, so the end day itself still runs. With the time set
            // to 22:00, a tick at 21:59:45 returns false and one at 22:00:10 returns true.
            if (now.TimeOfDay < time || schedule.LastRun == now.Date || (schedule.EndDate != null && now.Date > schedule.EndDate.Value.Date))
            {
                return false;
            }
            bool weekend = now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday;
            switch (schedule.Occurrence)
            {
                case SchedulerOccurrence.Once:
                case SchedulerOccurrence.Today:
                    // A once or today schedule created at 22:05 for 22:00 fires at the next tick
                    // that day.
                    return now.Date == schedule.Created.Date;
                case SchedulerOccurrence.Tomorrow:
                    return now.Date == schedule.Created.Date.AddDays(1);
                case SchedulerOccurrence.Everyday:
                    return true;
                case SchedulerOccurrence.Weekdays:
                    return !weekend;
                case SchedulerOccurrence.Weekends:
                    return weekend;
                default:
                    // CustomDays and any other occurrence match by name: a day matches only when
                    // its VCPSubFunction name equals the DayOfWeek name.
                    return schedule.Days.Any(day => day.ToString() == now.DayOfWeek.ToString());
            }
        }

        private string ScheduleFile(string serialNumber)
        {
            // Characters not allowed in file names are dropped, so the serial "AB/12" becomes
            // "AB12.schedule.json". Serials that differ only in such characters share one file.
            return Path.Combine(folder, string.Concat(serialNumber.Split(Path.GetInvalidFileNameChars())) + ".schedule.json");
        }

        private Schedule Read(string serialNumber)
        {
            string file = ScheduleFile(serialNumber);
            return File.Exists(file) ? JsonConvert.DeserializeObject<Schedule>(File.ReadAllText(file)) : null;
        }

        private void Save(string serialNumber, Schedule schedule)
        {
            // Creates the folder before the first write. WriteAllText replaces an existing
            // schedule.
            Directory.CreateDirectory(folder);
            File.WriteAllText(ScheduleFile(serialNumber), JsonConvert.SerializeObject(schedule));
        }
    }
}
