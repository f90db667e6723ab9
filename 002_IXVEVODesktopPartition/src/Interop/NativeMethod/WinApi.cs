/*
 * The Windows calls of the desktop partition: the window event hooks that report a window's drag,
 * the cursor and Shift key, and finding, measuring, moving and restoring other programs' windows.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using IXVEVO.DesktopPartition.Interop.Structures;

namespace IXVEVO.DesktopPartition.Interop.NativeMethod
{
    /// <summary>
    /// The attribute id for DwmGetWindowAttribute; extended frame bounds are the window's visible
    /// rectangle, without the invisible resize borders that GetWindowRect includes.
    /// </summary>
    internal enum DwmWindowAttribute
    {
        ExtendedFrameBounds = 9
    }

    internal static class WinApi
    {
        /// <summary>
        /// The callback that SetWinEventHook calls; the delegate instance passed in must stay
        /// referenced for as long as the hook is set, or it can be collected while Windows still
        /// calls it.
        /// </summary>
        internal delegate void WinEventHookDelegate(nint hWinEventHook, uint eventType, nint hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

        /// <summary>
        /// The callback that EnumDesktopWindows calls once per window; returning false stops the
        /// enumeration.
        /// </summary>
        internal delegate bool EnumDelegate(IntPtr hWnd, int lParam);

        /// <summary>
        /// Passed as eventMin and eventMax of SetWinEventHook: the move/size pair marks the start
        /// and end of a drag, and a location change fires on each step of the move.
        /// </summary>
        internal enum EventProc : uint
        {
            EVENT_SYSTEM_MOVESIZESTART = 0x000A,
            EVENT_SYSTEM_MOVESIZEEND = 0x000B,
            EVENT_OBJECT_LOCATIONCHANGE = 0x800B
        }

        /// <summary>
        /// WM_NCHITTEST asks a window what lies under a point; HTCLIENT and HTCAPTION are two of
        /// its results, the client area and the title bar.
        /// </summary>
        internal const uint WM_NCHITTEST = 0x0084;
        internal const int HTCLIENT = 1;
        internal const int HTCAPTION = 2;

        /// <summary>
        /// Index of the extended window styles for GetWindowLongPtr and SetWindowLongPtr.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const long WS_EX_TRANSPARENT = 0x00000020;
        private const long WS_EX_TOOLWINDOW = 0x00000080;
        private const long WS_EX_NOACTIVATE = 0x08000000;

        [DllImport("user32.dll")]
        internal static extern nint SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, WinEventHookDelegate lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);

        [DllImport("user32.dll")]
        internal static extern bool UnhookWinEvent(nint hWinEventHook);

        [DllImport("user32.dll")]
        internal static extern bool GetCursorPos(out Point lpPoint);

        /// <summary>
        /// The returned short is negative, its high bit set, while the key is down at the time of
        /// the call.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern short GetAsyncKeyState(int vKey);

        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// cbAttribute must be the byte size of Rect; the result is an HRESULT, 0 on success.
        /// </summary>
        [DllImport("dwmapi.dll")]
        internal static extern int DwmGetWindowAttribute(IntPtr hwnd, DwmWindowAttribute dwAttribute, out Rect pvAttribute, int cbAttribute);

        [DllImport("user32.dll")]
        internal static extern bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        internal static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool EnumDesktopWindows(IntPtr hDesktop, EnumDelegate lpfn, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, out Rect lpRect);

        [DllImport("user32.dll")]
        internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        /// <summary>
        /// These W entry points are exported by 64-bit user32 only, so the process must run as
        /// 64-bit.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
        private static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
        private static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Makes an overlay window an on-screen display: it takes no focus, has no taskbar button
        /// and lets the mouse through to the window being dragged.
        /// </summary>
        internal static void SetAsOsdStyle(IntPtr hwnd)
        {
            // Reads the current extended style first, so that the OR below keeps every bit already
            // set.
            long style = GetWindowLongPtr(hwnd, GWL_EXSTYLE).ToInt64();
            // The three flags add 0x080000A0 to the style; an old style of 0x100 becomes
            // 0x080001A0.
            SetWindowLongPtr(hwnd, GWL_EXSTYLE, new IntPtr(style | WS_EX_TRANSPARENT | WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE));
        }
    }
}
