/*
 * Watches system-wide window moves and turns them into drag start, dragging, drop and cancel
 * events for one window at a time. InstallWinEventHook sets out-of-context move/size start and end
 * hooks for every process, all routed to WinEventHookProc. A start on a window's caption or client
 * area, with Shift held when required, records that window, sets _windowMoving_ and adds a
 * location-change hook that raises WindowDragging on each move. The matching end raises
 * WindowDropped and removes that hook, and releasing Shift mid-drag raises WindowDragCancelled
 * instead. UninstallWinEventHook, also run by Dispose and the finalizer, removes all hooks and
 * resets drag state.
 */
using System;
using System.Diagnostics.Tracing;
using System.Runtime.ExceptionServices;
using System.Security;

using IXVEVO.DesktopPartition.Interop.Structures;
using IXVEVO.DesktopPartition.Interop.NativeMethod;
using IXVEVO.ExternalControl.Log;

namespace IXVEVO.DesktopPartition.Interop
{
    public class EventHooks : IDisposable
    {
        // Delegate to trigger when window drag start and completed
        public delegate void DragDropEventDelegate(DragDropEventArgs e);

        // Define window drag and drop events.
        public event DragDropEventDelegate WindowDragStart;
        /// <summary>
        /// All four events are raised from inside WinEventHookProc, on the thread that installed
        /// the out-of-context hooks.
        /// </summary>
        public event DragDropEventDelegate WindowDragging;
        public event DragDropEventDelegate WindowDropped;
        /// <summary>
        /// WindowDragCancelled carries the tracked handle with a zero point, since the cancel path
        /// passes new Point().
        /// </summary>
        public event DragDropEventDelegate WindowDragCancelled;

        /// <summary>
        /// A null logger is tolerated, because every log call goes through ?. and messages are
        /// simply dropped.
        /// </summary>
        private readonly ILogger _logger = null;

        // reference to Callback method delegate. This reference *must* be kept alive as long as you want to get callbacks
        private WinApi.WinEventHookDelegate? _winEventHookProc_;

        // Flag that user has placed a wineventhook
        private bool _winEventHookInstalled_;

        // handles to the installed window event hooks
        private nint _winEventHookMoveSizeStart_ = IntPtr.Zero;
        /// <summary>
        /// Each handle is compared with zero to tell whether its hook is live; zero means never set
        /// or already removed.
        /// </summary>
        private nint _winEventHookMoveSizeEnd_ = IntPtr.Zero;
        private nint _winEventHookLocationChange_ = IntPtr.Zero;
        /// <summary>
        /// Window whose drag is being tracked. End and location-change events from any other window
        /// are ignored, and uninstall resets this to zero.
        /// </summary>
        private nint _hwnd_;

        // Window state.
        private bool _windowMoving_;
        /// <summary>
        /// True only between a successful InstallLocationChangeHook and the matching removal, so
        /// repeated install or uninstall calls return true without touching the hook.
        /// </summary>
        private bool _winEventHookLocationChangeInstalled_;

        // PartitionFramework activation based on shift key function
        internal bool _shiftKeyActivated = true;

        /// <summary>
        /// Only stores the logger; no hook exists until InstallWinEventHook is called.
        /// </summary>
        public EventHooks(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Function to install the window event hooks to monitor drag and drop operations of application window
        /// </summary>
        /// <returns></returns>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public bool InstallWinEventHook()
        {
            // The two attributes let this catch block receive corrupted-state exceptions such as
            // access violations on .NET Framework, so they are logged and reported as false here.
            try
            {
                // A second install while hooks are live returns false, the same result as a
                // failure, and leaves the existing hooks in place.
                if (_winEventHookInstalled_)
                {
                    _logger?.WriteLog(EventLevel.Warning, @"EventHooks: WinEventHooks already installed");
                    return false;
                }

                // The delegate is stored before any hook is set. This one field-held instance
                // backs all three hooks and stays reachable while native code may call it.
                _winEventHookProc_ = WinEventHookProc;

                // hook: handle window move or resize start
                _winEventHookMoveSizeStart_ = WinApi.SetWinEventHook((uint)WinApi.EventProc.EVENT_SYSTEM_MOVESIZESTART,
                                           (uint)WinApi.EventProc.EVENT_SYSTEM_MOVESIZESTART,
                                           IntPtr.Zero,
                                           _winEventHookProc_,
                                           0, 0,
                                           0u);
                // Process and thread 0 with flags 0 watch every process out of context; a zero
                // handle means the hook was not set.
                if (_winEventHookMoveSizeStart_ == (int)IntPtr.Zero)
                {
                    _logger?.WriteLog(EventLevel.Error, @"EventHooks: Failed to install MOVESIZESTART hook");
                    return false;
                }

                // hook: handle window move or resize end
                _winEventHookMoveSizeEnd_ = WinApi.SetWinEventHook((uint)WinApi.EventProc.EVENT_SYSTEM_MOVESIZEEND,
                                           (uint)WinApi.EventProc.EVENT_SYSTEM_MOVESIZEEND,
                                           IntPtr.Zero,
                                           _winEventHookProc_,
                                           0, 0,
                                           0u);
                if (_winEventHookMoveSizeEnd_ == (int)IntPtr.Zero)
                {
                    _logger?.WriteLog(EventLevel.Error, @"EventHooks: Failed to install MOVESIZEEND hook");
                    // Clean up the first hook if second fails
                    WinApi.UnhookWinEvent(_winEventHookMoveSizeStart_);
                    _winEventHookMoveSizeStart_ = IntPtr.Zero;
                    return false;
                }

                // Mark installed
                _winEventHookInstalled_ = true;
                _logger?.WriteLog(EventLevel.Informational, @"EventHooks: Hooks 1 and 2 installed successfully (MOVESIZESTART, MOVESIZEEND). Hook 3 (LOCATIONCHANGE) will be installed on MOVESIZESTART event");
                return true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Function to install a window event hook to monitor drag and drop operation of application window during EVENT_OBJECT_LOCATIONCHANGE
        /// </summary>
        /// <returns></returns>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        private bool InstallLocationChangeHook()
        {
            // Called only from the move/size start branch of the callback, which can run only
            // after InstallWinEventHook has set _winEventHookProc_; the null-forgiving use of the
            // delegate relies on that order.
            try
            {
                if (_winEventHookLocationChangeInstalled_)
                {
                    return true; // Already installed
                }

                // hook : received to handle window location change
                _winEventHookLocationChange_ = WinApi.SetWinEventHook((uint)WinApi.EventProc.EVENT_OBJECT_LOCATIONCHANGE,
                                           (uint)WinApi.EventProc.EVENT_OBJECT_LOCATIONCHANGE,
                                           IntPtr.Zero,
                                           _winEventHookProc_!,
                                           0, 0,
                                           0u);
                // On failure the caller only logs a warning and the drag still starts, but no
                // WindowDragging events arrive for it.
                if (_winEventHookLocationChange_ == (int)IntPtr.Zero)
                {
                    _logger?.WriteLog(EventLevel.Error, @"EventHooks: Failed to install LOCATIONCHANGE hook");
                    return false;
                }

                _winEventHookLocationChangeInstalled_ = true;
                _logger?.WriteLog(EventLevel.Informational, @"EventHooks: Hook 3 (LOCATIONCHANGE) installed successfully");
                return true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Function to uninstall the location change window event hook to monitor drag and drop operation of application window
        /// </summary>
        /// <returns></returns>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        private bool UninstallLocationChangeHook()
        {
            try
            {
                // Returns true when nothing is installed, so it can run unconditionally both at
                // drag end and during a full uninstall.
                if (!_winEventHookLocationChangeInstalled_)
                {
                    return true; // Already uninstalled
                }

                // Uninstall hook : 3
                if (_winEventHookLocationChange_ != (int)IntPtr.Zero)
                {
                    // If unhooking fails, the handle and flag are kept, so a later call retries
                    // the same handle.
                    if (!WinApi.UnhookWinEvent(_winEventHookLocationChange_))
                    {
                        _logger?.WriteLog(EventLevel.Error, @"EventHooks: Failed to uninstall LOCATIONCHANGE hook");
                        return false;
                    }
                    _winEventHookLocationChange_ = IntPtr.Zero;
                }

                _winEventHookLocationChangeInstalled_ = false;
                _logger?.WriteLog(EventLevel.Informational, @"EventHooks: Hook 3 (LOCATIONCHANGE) uninstalled successfully");
                return true;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Function to uninstall all window event hooks to monitor drag and drop operation of application window
        /// </summary>
        /// <returns></returns>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public bool UninstallWinEventHook()
        {
            try
            {
                // Calling this when nothing is installed, including a second explicit Dispose,
                // logs a warning and returns false.
                if (!_winEventHookInstalled_)
                {
                    _logger?.WriteLog(EventLevel.Warning, @"EventHooks: WinEventHooks not installed");
                    return false;
                }

                // Every hook removal is attempted even after an earlier one fails; the result is
                // false if any single removal failed.
                bool allUninstalled = true;

                // Uninstall hook 1
                if (_winEventHookMoveSizeStart_ != (int)IntPtr.Zero)
                {
                    if (!WinApi.UnhookWinEvent(_winEventHookMoveSizeStart_))
                    {
                        _logger?.WriteLog(EventLevel.Error, @"EventHooks: Failed to uninstall MOVESIZESTART hook");
                        allUninstalled = false;
                    }
                    // The handle is cleared even when UnhookWinEvent failed, so that hook is not
                    // attempted again.
                    _winEventHookMoveSizeStart_ = IntPtr.Zero;
                }

                // Uninstall hook 2
                if (_winEventHookMoveSizeEnd_ != (int)IntPtr.Zero)
                {
                    if (!WinApi.UnhookWinEvent(_winEventHookMoveSizeEnd_))
                    {
                        _logger?.WriteLog(EventLevel.Error, @"EventHooks: Failed to uninstall MOVESIZEEND hook");
                        allUninstalled = false;
                    }
                    _winEventHookMoveSizeEnd_ = IntPtr.Zero;
                }

                // Uninstall hook 3 if still installed
                if (!UninstallLocationChangeHook())
                {
                    allUninstalled = false;
                }

                // Clear callback reference after all hooks uninstalled
                _winEventHookProc_ = null;
                
                // Reset state
                _windowMoving_ = false;
                _hwnd_ = IntPtr.Zero;
                // With the flag cleared, InstallWinEventHook can set up a fresh set of hooks.
                _winEventHookInstalled_ = false;

                if (allUninstalled)
                {
                    _logger?.WriteLog(EventLevel.Informational, @"EventHooks: All WinEventHooks uninstalled successfully");
                }

                return allUninstalled;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Hook procedure to process Windows drag and drop events
        /// </summary>
        /// <param name="hook"></param>
        /// <param name="eventType"></param>
        /// <param name="hwnd"></param>
        /// <param name="idObject"></param>
        /// <param name="idChild"></param>
        /// <param name="dwEventThread"></param>
        /// <param name="dwmsEventTime"></param>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        private void WinEventHookProc(nint hook, uint eventType, nint hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
        {
            try
            {
                // True when Shift is not required or is currently held.
                bool isLocationChangeAllowed = !_shiftKeyActivated || IsShiftKeyPressed();

                // With Shift required but not held, every event type stops here. A drag in
                // progress becomes a cancel, so releasing Shift before the mouse raises
                // WindowDragCancelled and never WindowDropped.
                if (_shiftKeyActivated && !IsShiftKeyPressed())
                {
                    if (_windowMoving_)
                    {
                        _windowMoving_ = false;
                        OnWindowDragCancelled(_hwnd_, new Point());
                        _logger?.WriteLog(EventLevel.Informational, @"EventHooks: Drag cancelled - Shift key released");
                    }
                    return;
                }

                switch (eventType)
                {
                    case (uint)WinApi.EventProc.EVENT_SYSTEM_MOVESIZESTART:
                        // A new start is ignored while a drag is already being tracked.
                        if (!_windowMoving_ && isLocationChangeAllowed)
                        {
                            // Install location change hook to mark the title bar region for drag action
                            if (!InstallLocationChangeHook())
                            {
                                _logger?.WriteLog(EventLevel.Warning, @"EventHooks: Could not install LOCATIONCHANGE hook on MOVESIZESTART");
                            }

                            // The same cursor point feeds both the hit test and WindowDragStart.
                            WinApi.GetCursorPos(out Point p);
                            // Ignore the drag if it started in a region other than the title bar or the client area
                            int hit = WinApi.SendMessage(hwnd, WinApi.WM_NCHITTEST, 0, (IntPtr)(((p.y & 0xFFFF) << 16) | (p.x & 0xFFFF)));
                            // Border hits used for resizing return other codes, so resizes never
                            // start a drag. The location hook set above stays installed until a
                            // tracked drag ends or all hooks are removed.
                            if (hit != WinApi.HTCAPTION && hit != WinApi.HTCLIENT)
                            {
                                _logger?.WriteLog(EventLevel.Informational, $"EventHooks: MOVESIZESTART ignored - not on caption/client (hit={hit})");
                                break;
                            }

                            // From here on, end and location-change events for this hwnd count as
                            // part of the drag.
                            _windowMoving_ = true;
                            _hwnd_ = hwnd;
                            _logger?.WriteLog(EventLevel.Informational, $"EventHooks: Drag started on window {hwnd:X} (ShiftRequired={_shiftKeyActivated})");
                            OnWindowDragStart(hwnd, p);
                        }
                        break;

                    case (uint)WinApi.EventProc.EVENT_SYSTEM_MOVESIZEEND:
                        // The end event must come from the same window recorded at start; the flag
                        // is cleared before WindowDropped is raised.
                        if (_windowMoving_ && (nint)_hwnd_ == hwnd)
                        {
                            _windowMoving_ = false;

                            // WindowDropped carries the cursor position at the moment the end
                            // event is handled.
                            WinApi.GetCursorPos(out Point p);
                            _logger?.WriteLog(EventLevel.Informational, $"EventHooks: Drag ended on window {hwnd:X}");
                            OnWindowDropped(_hwnd_, p);

                            // Uninstall location change hook on drag end to optimize performance
                            if (!UninstallLocationChangeHook())
                            {
                                _logger?.WriteLog(EventLevel.Warning, @"EventHooks: Could not uninstall LOCATIONCHANGE hook on MOVESIZEEND");
                            }
                        }
                        break;

                    case (uint)WinApi.EventProc.EVENT_OBJECT_LOCATIONCHANGE:
                        // EVENT_OBJECT_LOCATIONCHANGE reports moves of any object system-wide, so
                        // only events from the tracked window during a drag raise WindowDragging,
                        // which can fire many times per drag.
                        if (_windowMoving_ && (nint)_hwnd_ == hwnd && isLocationChangeAllowed)
                        {
                            WinApi.GetCursorPos(out Point p);
                            OnWindowDragging(_hwnd_, p);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so none propagates back into the native
                // hook dispatch.
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Raise event to inform window drag operation started
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="pt"></param>
        private void OnWindowDragStart(IntPtr hwnd, Point pt)
        {
            try
            {
                // A throwing subscriber is logged and does not break the callback, but later
                // handlers in the same invocation list are skipped for that raise.
                WindowDragStart?.Invoke(new DragDropEventArgs(hwnd, pt));
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Raise event to inform window drag operation occuring
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="pt"></param>
        private void OnWindowDragging(IntPtr hwnd, Point pt)
        {
            try
            {
                WindowDragging?.Invoke(new DragDropEventArgs(hwnd, pt));
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Raise event to inform window drag and drop operation completed
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="pt"></param>
        private void OnWindowDropped(IntPtr hwnd, Point pt)
        {
            try
            {
                // Raised before the location-change hook is removed, so handlers run while that
                // hook is still set.
                WindowDropped?.Invoke(new DragDropEventArgs(hwnd, pt));
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// This method invokes WindowDragCancelled event of PartitionFramework core to handle cancellation of drag and drop operation 
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="pt"></param>
        private void OnWindowDragCancelled(IntPtr hwnd, Point pt)
        {
            try
            {
                WindowDragCancelled?.Invoke(new DragDropEventArgs(hwnd, pt));
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Check if Shift Key Pressed
        /// </summary>
        /// <returns></returns>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        private static bool IsShiftKeyPressed()
        {
            // Check if either Left SHIFT (160) or Right SHIFT (161) is currently pressed
            return (WinApi.GetAsyncKeyState(160) & 0x8000) != 0 ||
                   (WinApi.GetAsyncKeyState(161) & 0x8000) != 0;
        }
        
        /// <summary>
        /// Dispose and the finalizer both run UninstallWinEventHook; SuppressFinalize after an
        /// explicit Dispose keeps the finalizer from running it again.
        /// </summary>
        public void Dispose()
        {
            UninstallWinEventHook();
            GC.SuppressFinalize(this);
        }

        ~EventHooks()
        {
            // Runs only when Dispose was not called.
            Dispose();
        }
    }

    /// <summary>
    /// Context class of delegate which is used to raise the Partition framework events
    /// </summary>
    public class DragDropEventArgs : EventArgs
    {
        public DragDropEventArgs(IntPtr hwnd, Point pt)
        {
            HWND = hwnd;
            // The stored point is the result of DisplayUtil.GetUnScaledPoint, so subscribers
            // receive the converted point rather than the raw GetCursorPos value.
            Pt = DesktopPartition.Helper.DisplayUtil.GetUnScaledPoint(pt);
        }

        public IntPtr HWND { get; private set; }

        public Point Pt { get; private set; }
    }
}
