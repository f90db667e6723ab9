/*
 * Registers and deletes one Windows Task Scheduler task per monitor serial number, which runs
 * explorer.exe with a power-scheduler URI argument at a chosen time. ScheduleReminder parses the
 * time, returns early when the schedule is already over, builds a one-shot or weekly trigger from
 * the occurrence, and registers the task under the serial number plus a fixed suffix.
 * DeleteReminder finds tasks by that name and removes them. GetDaysOfTheWeek turns custom day
 * choices into trigger flags.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge;
using IXVEVO.DisplayCenter.UI.Enums;
using IXVEVO.DisplayCenter.UI.Helpers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IXVEVO.DisplayCenter.UI
{
    static class PowerScheduleReminder
    {

        /// <summary>
        /// 12-hour time followed directly by the AM/PM designator, for example "07:30PM". The
        /// designator is matched against the current culture.
        /// </summary>
        static string _dateTimeFormat = "hh:mmtt";
        /// <summary>
        /// Returns false without touching Task Scheduler when the schedule is already over, and
        /// true after registering. Parse and scheduler errors propagate to the caller.
        /// </summary>
        internal static bool ScheduleReminder(string serialNumber, SchedulerOccurrence occurrence, string scheduleTime, DateTime? endDate, List<SubVcpFunction> days, string action)
        {
            bool setSuccess = false;
            //set the schedule time to the current date
            CultureInfo culture = CultureInfo.CurrentCulture;
            // With only time fields parsed, the result is today's date at that time: "07:30PM"
            // becomes today at 19:30.
            DateTime scheduleDateTime = DateTime.ParseExact(scheduleTime, _dateTimeFormat, culture);
            //validate to see if end date is set, if not then date is set to max end date
            DateTime _endDate = endDate ?? DateTime.MaxValue; 
            // An explicit end date is moved to the last tick of its day, so the schedule runs
            // through that whole day. MaxValue is left alone because adding a day to it would
            // overflow.
            if (_endDate != DateTime.MaxValue)
                _endDate = _endDate.Date.AddDays(1).AddTicks(-1);

            //if its once compare if date time and end date are in past, else compare end date only
            if (occurrence != SchedulerOccurrence.Once)
            {
                // Repeating schedules check only the end date. A time earlier today is still
                // accepted, since the trigger can fire on later days.
                if (_endDate <= DateTime.Now)
                    return setSuccess; 
            }
            else
            {
                // A one-time schedule must still lie ahead today.
                if (scheduleDateTime <= DateTime.Now || _endDate <= DateTime.Now)
                    return setSuccess;
            }
            using (TaskService ts = new TaskService())
            {
                TaskDefinition td = ts.NewTask();
                // The same text becomes the task name that DeleteReminder matches.
                td.RegistrationInfo.Description = serialNumber + "_PowerScheduler";
                if (occurrence == SchedulerOccurrence.Once)
                {
                    // Fires once today at the parsed time. The end boundary at today's last tick
                    // keeps it from running on any later day.
                    TimeTrigger onceSchedule = new TimeTrigger()
                    {
                        StartBoundary = scheduleDateTime,
                        EndBoundary = DateTime.Now.Date.AddDays(1).AddTicks(-1), //ending before current date 11:59.59
                    };
                    td.Triggers.Add(onceSchedule);
                }
                else if (occurrence == SchedulerOccurrence.Today)
                {

                    // Starts tomorrow at the parsed time and ends at tomorrow's last tick. For
                    // example, a parse of today 19:30 gives a start of tomorrow 19:30 and an end
                    // of tomorrow 23:59:59.9999999.
                    TimeTrigger todaysSchedle = new TimeTrigger()
                    {
                        StartBoundary = scheduleDateTime.AddDays(1),
                        EndBoundary = DateTime.Now.Date.AddDays(2).AddTicks(-1),    //ending after current date 11:59.59
                    };

                    td.Triggers.Add(todaysSchedle);
                }

                else
                {

                    // Repeats every week. The Sunday passed to the constructor is replaced below,
                    // and it stays only for an occurrence that none of the branches match.
                    WeeklyTrigger schedule = new WeeklyTrigger(DaysOfTheWeek.Sunday, 1)
                    {
                        StartBoundary = scheduleDateTime,
                    };
                    if(occurrence == SchedulerOccurrence.Everyday)
                    {
                        schedule.DaysOfWeek = DaysOfTheWeek.AllDays;
                    }
                    else if (occurrence == SchedulerOccurrence.Weekdays)
                    {
                        schedule.DaysOfWeek = DaysOfTheWeek.Monday | DaysOfTheWeek.Tuesday | DaysOfTheWeek.Wednesday | DaysOfTheWeek.Thursday | DaysOfTheWeek.Friday;
                    }
                    else if (occurrence == SchedulerOccurrence.Weekends)
                    {
                        schedule.DaysOfWeek = DaysOfTheWeek.Sunday | DaysOfTheWeek.Saturday;
                    }
                    else if(occurrence == SchedulerOccurrence.CustomDays)
                    {
                        schedule.DaysOfWeek = GetDaysOfTheWeek(days);
                    }

                    // Only the weekly trigger uses _endDate. The one-day triggers above set their
                    // own end boundaries.
                    schedule.EndBoundary = _endDate;
                    td.Triggers.Add(schedule);
                }
                // StripQuotes removes double quotes from the action and the serial number so
                // neither can end the quoted argument early.
                td.Actions.Add(new ExecAction("explorer.exe", "\"hpdc://t//powerscheduler//" + StripQuotes(action) + "//" + StripQuotes(serialNumber) + "//\"", null));
                td.Settings.Enabled = true;
                // The task may start on battery power and is not stopped when the machine switches
                // to battery.
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;

                ts.RootFolder.RegisterTaskDefinition(serialNumber + "_PowerScheduler", td);
                
                  
                setSuccess = true;
            }

            return setSuccess;
        }

        static string StripQuotes(string value)
        {
            return value?.Replace("\"", string.Empty);
        }

       /// <summary>
       /// Builds the regex from the serial number plus the suffix and deletes each root-folder task
       /// whose name it matches. Returns true if at least one task was deleted and false if none
       /// matched.
       /// </summary>
       internal static bool DeleteReminder(string serialNumber)
        {
            bool taskDeleted = false;
            using (TaskService ts = new TaskService())
            {

                Regex taskRegex = new Regex("(" + serialNumber + "_PowerScheduler" + ")");
                TaskCollection reminders = ts.RootFolder.GetTasks(taskRegex);
                foreach (var reminder in reminders)
                {
                    ts.RootFolder.DeleteTask(reminder.Name);
                    taskDeleted = true;
                }

            }
             return taskDeleted;
        }
        /// <summary>
        /// ORs one flag into the result for each weekday value and ignores all other values. For
        /// example, [Monday, Friday] gives Monday | Friday. An empty list, or one with no weekday,
        /// falls back to AllDays.
        /// </summary>
        static DaysOfTheWeek GetDaysOfTheWeek(List<SubVcpFunction> days)
        {
            DaysOfTheWeek? daysOfTheWeek = null;
            days.ForEach(day =>
            {
                switch (day)
                {
                    default: break;
                    case SubVcpFunction.Monday:
                        // Starting from null tells "no day yet" apart from a flag value: the first
                        // day is assigned and later days are ORed in.
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Monday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Monday;
                        break;
                    case SubVcpFunction.Tuesday:
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Tuesday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Tuesday;
                        break;
                    case SubVcpFunction.Wednesday:
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Wednesday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Wednesday;
                        break;
                    case SubVcpFunction.Thursday:
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Thursday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Thursday;
                        break;
                    case SubVcpFunction.Friday:
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Friday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Friday;
                        break;
                    case SubVcpFunction.Saturday:
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Saturday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Saturday;
                        break;
                    case SubVcpFunction.Sunday:
                        if (daysOfTheWeek == null)
                            daysOfTheWeek = DaysOfTheWeek.Sunday;
                        else
                            daysOfTheWeek = daysOfTheWeek | DaysOfTheWeek.Sunday;
                        break;
                }
            });
            return daysOfTheWeek ?? DaysOfTheWeek.AllDays;
        }

    }
}
