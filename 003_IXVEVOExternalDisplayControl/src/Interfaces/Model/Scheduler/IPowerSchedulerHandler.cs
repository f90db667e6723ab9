using IXVEVO.ExternalDisplayControl.Enumerations;
using System;
using System.Collections;
using System.Collections.Generic;

namespace IXVEVO.ExternalDisplayControl.Interfaces.Model.Scheduler
{
    /// <summary>
    /// Schedules the monitor to power off or sleep at a time, once or on repeating days.
    /// </summary>
    public interface IPowerSchedulerHandler
    {
        bool EnableScheduler(string serialNumber, SchedulerAction schedulerAction, string scheduleTime, SchedulerOccurrence occurrence, DateTime? endDateTime = null, List<VCPSubFunction> days = null);
        bool DisableScheduler(string serialNumber);
        bool GetSchedulerDetails(string serialNumber, ref ArrayList data);
    }
}
