/*
 * Follows the monitor's own menu: while started, it reads the chosen features of one monitor every
 * two seconds and raises OSDValueChanged with those whose value differs from the last reading.
 */
using IXVEVO.ExternalDisplayControl.Enumerations;
using IXVEVO.ExternalDisplayControl.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace IXVEVO.ExternalDisplayControl.Model
{
    /// <summary>
    /// StartOSDAutoSync takes a first reading of each requested feature into lastValues and starts
    /// a timer whose callback is Poll. Only features whose first reading succeeded become keys, and
    /// Poll only ever reads those keys. Poll updates lastValues under syncLock and then raises the
    /// event outside it. StopOSDAutoSync disposes the timer and drops the readings. serialNumber,
    /// lastValues and timer are shared between the caller's thread and the timer thread, and
    /// syncLock guards all three.
    /// </summary>
    public class OSDAutoSyncHandler : IOSDAutoSyncHandler
    {
        private const int PollingIntervalMilliseconds = 2000;

        private readonly IMonitorHelper monitorHelper;
        private readonly object syncLock = new object();
        private readonly Dictionary<VCPMasterFunction, int> lastValues = new Dictionary<VCPMasterFunction, int>();
        private Timer timer;
        private string serialNumber;

        /// <summary>
        /// Invoked on a timer thread with the list of features whose value changed since the last
        /// reading.
        /// </summary>
        public event IOSDAutoSyncHandler.OSDValueChangedHandler OSDValueChanged;

        public OSDAutoSyncHandler(IMonitorHelper monitorHelper)
        {
            this.monitorHelper = monitorHelper;
        }

        public void StartOSDAutoSync(string serialNumber, List<VCPMasterFunction> vCPMasterFunctions)
        {
            lock (syncLock)
            {
                // Disposing any earlier timer means a second start replaces the followed monitor
                // and features instead of adding another poller.
                timer?.Dispose();
                this.serialNumber = serialNumber;
                lastValues.Clear();
                // A null list still starts the timer, which then polls nothing. A function given
                // twice is stored once, because the indexer overwrites.
                foreach (VCPMasterFunction function in vCPMasterFunctions ?? new List<VCPMasterFunction>())
                {
                    // A feature whose first read fails is never followed. For example, with
                    // Brightness and HDR requested and only Brightness answering, only Brightness
                    // is polled.
                    if (ReadValue(function, out int value))
                    {
                        lastValues[function] = value;
                    }
                }
                // The first tick comes two seconds after start, and later ticks follow every two
                // seconds.
                timer = new Timer(state => Poll(), null, PollingIntervalMilliseconds, PollingIntervalMilliseconds);
            }
        }

        /// <summary>
        /// The monitor the sync follows while it runs.
        /// </summary>
        internal string FollowedSerialNumber => timer != null ? serialNumber : null;

        public void StopOSDAutoSync()
        {
            lock (syncLock)
            {
                timer?.Dispose();
                // Setting the timer to null makes FollowedSerialNumber report null after a stop.
                timer = null;
                lastValues.Clear();
            }
        }

        /// <summary>
        /// One reading of the followed features; raises OSDValueChanged when any has changed.
        /// </summary>
        internal void Poll()
        {
            List<VCPMasterFunction> changed = new List<VCPMasterFunction>();
            lock (syncLock)
            {
                // Iterating a copy of the keys lets the loop overwrite values in the dictionary it
                // walks.
                foreach (VCPMasterFunction function in lastValues.Keys.ToList())
                {
                    // A failed read keeps the old value and reports nothing. For example, with a
                    // baseline of 50 and a reading of 70, 70 is stored and reported once; a later
                    // 70 is not reported again.
                    if (ReadValue(function, out int value) && value != lastValues[function])
                    {
                        lastValues[function] = value;
                        changed.Add(function);
                    }
                }
            }
            if (changed.Count > 0)
            {
                // Raised after the lock is released, so a slow handler does not hold up Start,
                // Stop or the next tick.
                OSDValueChanged?.Invoke(changed);
            }
        }

        private bool ReadValue(VCPMasterFunction function, out int value)
        {
            value = 0;
            // The monitor is looked up by serial on every read, so the current handle is used, and
            // a monitor that is gone simply fails the read. The out value is set first because
            // short-circuiting can skip GetVCPFeatureValue.
            return monitorHelper.GetMonitorInfo(serialNumber, out MonitorInfo monitorInfo) && monitorHelper.GetVCPFeatureValue(function, monitorInfo.MonitorHandle, out value);
        }
    }
}
