/*
 * Fans out on-screen-display value changes from one display handler to callbacks registered per
 * VCP function, and keeps the handler's auto-sync running for the functions that have
 * registrations. Register and Unregister edit the callback table under a lock, then call
 * StartOSDNotification, which schedules a background restart of auto-sync. StopOSDNotification
 * cancels that work and keeps syncing off until a start or a full reset. Change events arrive
 * through DisplayHandler_OSDValueChanged, and OsdUpdateTrigger replays every registered callback
 * on demand. The semaphore around a restart is static, so all instances share it.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IDisplayHandler = IXVEVO.DisplayCenter.SDKBridge.Interfaces.IDisplayHandler;

namespace IXVEVO.DisplayCenter.UI.Helpers
{
    public class OSDNotificationHelper
    {

        /// <summary>
        /// isStarting and isWaiting are guarded by _lock. While one StartOSDNotification call is
        /// starting and another is already waiting, any further call returns at once.
        /// </summary>
        private bool isStarting = false;
        private bool isWaiting = false;
        public delegate void OSDNotificationHandler(VcpFunction function);
        private IDisplayHandler displayHandler { get; set; }
        private MonitorDetail monitorDetail { get; set; }

        private object _lock = new object(); // Lock object for thread safety
        private object _importLock = new object(); // Lock object for thread safety
        private Task currentTask = null;
        /// <summary>
        /// These are the functions passed to StartOSDAutoSync. Its Count is compared with
        /// lastRegisteredCount to decide whether auto-sync must restart.
        /// </summary>
        private List<VcpFunction> registeredFunctions = new List<VcpFunction>(); // Store registered functions
        /// <summary>
        /// Callbacks keyed by function. Register never adds the same delegate twice to one list,
        /// and Unregister drops a key once its list is empty.
        /// </summary>
        private Dictionary<VcpFunction, List<OSDNotificationHandler>> EventRegister =
           new Dictionary<VcpFunction, List<OSDNotificationHandler>>();
        private ILogger logger;
        /// <summary>
        /// Set by StopOSDNotification to block the automatic restart after register and unregister.
        /// Cleared by StartOSDNotification or by StopOSDNotification(resetAll: true).
        /// </summary>
        private bool liveUpdateStop = false;
        private CancellationTokenSource cancellationTokenSource;
        public OSDNotificationHelper(IDisplayHandler displayHandle, MonitorDetail monitor, ILogger log)
        {
            displayHandler = displayHandle;
            monitorDetail = monitor;
            logger = log;
            // Handler events reach DisplayHandler_OSDValueChanged from here on, even before any
            // callback is registered. Such early events find no table entry and are dropped.
            displayHandler.OSDValueChanged += DisplayHandler_OSDValueChanged;
        }
        /// <summary>
        /// Invokes, in list order, every callback registered for each changed function. It runs
        /// synchronously on the raising thread under _importLock, so another change batch or
        /// OsdUpdateTrigger waits until all callbacks return. Example: for changes [A, B] with two
        /// callbacks on A and none on B, exactly two calls are made, both with A.
        /// </summary>
        private void DisplayHandler_OSDValueChanged(List<VcpFunction> functions)
        {
            lock (_importLock)
            {
                logger.WriteLog(EventLevel.Informational, "Inside DisplayHandler_OSDValueChanged");
                foreach (var item in functions)
                {
                    logger.WriteLog(EventLevel.Informational, "Inside DisplayHandler_OSDValueChanged " + item.ToString());
                    List<OSDNotificationHandler> existingCallback = CopyCallbacks(item);
                    if (existingCallback != null)
                    {
                        foreach (var updateMethod in existingCallback)
                        {
                            if (updateMethod != null)
                            {
                                updateMethod(item);
                            }
                            logger.WriteLog(EventLevel.Informational, "Inside DisplayHandler_OSDValueChanged. Callback trigger " + updateMethod.ToString());
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Adds the callback, then calls StartOSDNotification unless stopped. That call only
        /// schedules the sync work, so awaiting this method does not wait for sync to restart.
        /// Exceptions are logged, not rethrown.
        /// </summary>
        public async Task RegisterOSDNotification(VcpFunction vcpFunction, OSDNotificationHandler callBackEvent)
        {

            try
            {
                lock (_lock)
                {
                    logger.WriteLog(EventLevel.Informational, "Inside RegisterOSDNotification " + vcpFunction.ToString() + " - " + callBackEvent.ToString());

                    // The first callback for a function adds the function to both
                    // registeredFunctions and the table. Later callbacks only extend its list.
                    if (!EventRegister.ContainsKey(vcpFunction))
                    {
                        registeredFunctions.Add(vcpFunction);
                        EventRegister.Add(vcpFunction, new List<OSDNotificationHandler>() { callBackEvent });
                    }
                    else
                    {
                        List<OSDNotificationHandler> existingCallback;
                        EventRegister.TryGetValue(vcpFunction, out existingCallback);
                        if (existingCallback != null)
                        {
                            if (existingCallback.Contains(callBackEvent) == false)
                            {
                                existingCallback.Add(callBackEvent);
                            }
                        }
                    }

                }
                // Read outside the lock. After StopOSDNotification, registrations still update the
                // table but sync stays off.
                if (liveUpdateStop == false)
                {
                    await StartOSDNotification();
                }
            }
            catch (Exception ex)
            {

                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Removes the callback and, if it was the last one, the table entry, then restarts sync
        /// unless stopped. An unknown function or callback changes nothing but still triggers the
        /// start.
        /// </summary>
        public async Task UnregisterOSDNotification(VcpFunction vcpFunction, OSDNotificationHandler callBackEvent)
        {
            lock (_lock)
            {
                logger.WriteLog(EventLevel.Informational, "Inside UnRegisterOSDNotification " + vcpFunction.ToString() + " - " + callBackEvent.ToString());

                if (EventRegister.ContainsKey(vcpFunction))
                {
                    List<OSDNotificationHandler> existingCallback;
                    EventRegister.TryGetValue(vcpFunction, out existingCallback);
                    if (existingCallback != null)
                    {
                        if (existingCallback.Contains(callBackEvent))
                        {
                            existingCallback.Remove(callBackEvent);
                            if (existingCallback.Count == 0)
                            {
                                registeredFunctions.Remove(vcpFunction);
                                EventRegister.Remove(vcpFunction);
                            }
                        }
                    }
                }
            }

            if (liveUpdateStop == false)
            {
                await StartOSDNotification();
                logger.WriteLog(EventLevel.Informational, "Inside RegisterOSDNotification - OSDSyncStarted");
            }

        }


        /// <summary>
        /// Sets the stop flag and cancels the pending token under the lock. It then awaits the last
        /// scheduled task outside the lock, because await cannot appear inside lock, and finally
        /// stops handler auto-sync.
        /// </summary>
        public async Task StopOSDNotification(bool resetAll = false)
        {
            try
            {
                Task previousTask;

                lock (_lock)
                {
                    liveUpdateStop = true;
                    cancellationTokenSource?.Cancel();
                    previousTask = currentTask;
                }

                if (previousTask != null)
                {
                    // A start task already past its cancellation check can still call
                    // StartOSDAutoSync. Waiting for it first makes the StopOSDAutoSync below the
                    // last call made.
                    await previousTask; // Wait for the previous task to finish
                }

                lock (_lock)
                {
                    logger.WriteLog(EventLevel.Informational, "Inside StopOSDNotification");
                    displayHandler.StopOSDAutoSync();
                    // Zeroing the count makes the next returnResult see a difference. It
                    // then calls StartOSDAutoSync again even if the registrations are unchanged.
                    lastRegisteredCount = 0;

                    // resetAll drops every registration and clears the stop flag, so the next
                    // Register restarts sync from an empty set.
                    if (resetAll)
                    {
                        EventRegister.Clear();
                        registeredFunctions.Clear();
                        liveUpdateStop = false;
                    }
                }
            }
            catch (Exception ex)
            {

                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Coalesces overlapping calls, replaces the cancellation source and hands returnResult to
        /// the thread pool. The returned task completes once the work is scheduled, not when sync
        /// has started. currentTask keeps that work so StopOSDNotification can await it.
        /// </summary>
        public async Task StartOSDNotification()
        {
            try
            {
                lock (_lock)
                {
                    if (isStarting)
                    {
                        if (isWaiting)
                        {
                            return;
                        }
                        isWaiting = true;
                    }
                    else
                    {
                        isStarting = true;
                    }

                    liveUpdateStop = false;
                    cancellationTokenSource = new CancellationTokenSource();
                }

                currentTask = Task.Run(returnResult);

                lock (_lock)
                {
                    // The first caller to reach this point while another waits clears isWaiting
                    // and leaves isStarting set. The next caller to arrive clears isStarting.
                    if (isWaiting)
                    {
                        // find another call starting, go ahead with that one instead
                        isWaiting = false;
                    }
                    else
                    {
                        isStarting = false;
                    }
                }
            }
            catch (Exception ex)
            {

                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Number of functions this instance last started auto-sync with.
        /// </summary>
        private int lastRegisteredCount = 0;
        private static readonly SemaphoreSlim registerLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The static semaphore allows one restart at a time across all instances. A restart
        /// happens only when the registered count differs from the count at the last start.
        /// Example: registering a second function moves the count from 1 to 2 and restarts sync
        /// with both. Adding another callback to an already registered function keeps the count at
        /// 2 and does nothing.
        /// </summary>
        private async Task returnResult()
        {
            await registerLock.WaitAsync();
            try
            {
                // Cancellation is checked once on entry. A stop issued after this point is handled
                // by StopOSDNotification awaiting this task.
                if (cancellationTokenSource.IsCancellationRequested == false)
                {
                    List<VcpFunction> functions = CopyRegisteredFunctions();
                    if (lastRegisteredCount != functions.Count)
                    {
                        logger.WriteLog(EventLevel.Informational, "Inside StartOSDNotification");
                        displayHandler.StopOSDAutoSync();
                        lastRegisteredCount = functions.Count;
                        displayHandler.StartOSDAutoSync(monitorDetail.SerialNum, functions);
                    }
                }
            }
            finally
            {
                registerLock.Release();
            }
        }
        /// <summary>
        /// Callbacks wait on the UI thread, so they are called from a copy, outside _lock.
        /// </summary>
        private List<OSDNotificationHandler> CopyCallbacks(VcpFunction function)
        {
            lock (_lock)
            {
                return EventRegister.GetValueOrDefault(function)?.ToList();
            }
        }
        private List<VcpFunction> CopyRegisteredFunctions()
        {
            lock (_lock)
            {
                return registeredFunctions.ToList();
            }
        }
        /// <summary>
        /// Calls every callback of every registered function once, without a change event, so all
        /// listeners refresh. It shares _importLock with the event path, so the two never
        /// interleave. An exception is logged and skips the remaining callbacks.
        /// </summary>
        public void OsdUpdateTrigger()
        {
            try
            {
                lock (_importLock)
                {

                    foreach (var item in CopyRegisteredFunctions())
                    {
                        logger.WriteLog(EventLevel.Informational, "Inside import operation OsdUpdateTrigger " + item.ToString());

                        List<OSDNotificationHandler> existingCallback = CopyCallbacks(item);
                        if (existingCallback != null)
                        {
                            foreach (var updateMethod in existingCallback)
                            {
                                if (updateMethod != null)
                                {
                                    updateMethod(item);
                                }
                                logger.WriteLog(EventLevel.Informational, "Inside OsdUpdateTrigger. Callback trigger " + updateMethod.ToString());
                            }
                        }

                    }
                }
            }
            catch (Exception e) { logger?.LogException(e); }

        }
    }
}
