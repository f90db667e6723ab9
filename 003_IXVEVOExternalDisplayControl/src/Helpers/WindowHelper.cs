/*
 * Adjusts native window styles and z-order through user32. It can give a window non-activating,
 * topmost tool-window styles for on-screen display, push it to the bottom of the z-order, or turn
 * its topmost state on or off. Extended styles are read, combined with new flags and written back
 * through a SetWindowLong wrapper. That wrapper picks the 32- or 64-bit entry point by pointer
 * size and throws Win32Exception only on a real failure.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using IXVEVO.ExternalDisplayControl.Interops;

namespace IXVEVO.ExternalDisplayControl.Helpers
{
    public static class WindowHelper
    {
        /// <summary>
        /// These are the insert-after values for SetWindowPos: 1 puts the window at the bottom, -1
        /// makes it topmost and -2 removes the topmost state.
        /// </summary>
        private const int HWND_BOTTOM = 1;
        private const int HWND_TOPMOST = -1;
        private const int HWND_NOTOPMOST = -2;

        /// <summary>
        /// SetWindowPos flags that keep the current size, keep the current position and skip
        /// activation.
        /// </summary>
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOACTIVATE = 0x0010;

        /// <summary>
        /// Lets the wrapper reset the thread's last-error value to 0 before calling SetWindowLong.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetLastError")]
        static extern void SetLastError(int errorCode);

        [Flags]
        public enum ExtendedWindowStyles : int
        {
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_NOACTIVATE = 0x08000000,
            WS_EX_TRANSPARENT = 0x00000020,
            WS_EX_LAYERED = 0x00080000,
            WS_EX_APPWINDOW = 0x00040000,
            WS_EX_TOPMOST = 0x00000008,
        }
        /// <summary>
        /// ShowMaximized and Maximize share the value 3, so turning 3 back into a name may give
        /// either.
        /// </summary>
        public enum WindowShowStyle : uint
        {
            /// <summary>Hides the window and activates another window.</summary>
            /// <remarks>See SW_HIDE</remarks>
            Hide = 0,

            /// <summary>Activates and displays a window. If the window is minimized or 
            /// maximized, the system restores it to its original size and position.
            /// An application should specify this flag when displaying the window 
            /// for the first time.</summary>
            /// <remarks>See SW_SHOWNORMAL</remarks>
            ShowNormal = 1,

            /// <summary>Activates the window and displays it as a minimized window.</summary>
            /// <remarks>See SW_SHOWMINIMIZED</remarks>
            ShowMinimized = 2,

            /// <summary>Activates the window and displays it as a maximized window.</summary>       
            /// <remarks>See SW_SHOWMAXIMIZED</remarks>
            ShowMaximized = 3,

            /// <summary>Maximizes the specified window.</summary>
            /// <remarks>See SW_MAXIMIZE</remarks>
            Maximize = 3,

            /// <summary>Displays a window in its most recent size and position. This value 
            /// is similar to <see cref="ShowNormal"/>, except the 
            /// window is not actived.</summary>
            /// <remarks>See SW_SHOWNOACTIVATE</remarks>
            ShowNormalNoActivate = 4,

            /// <summary>Activates the window and displays it in its current size and position. 
            /// </summary>
            /// <remarks>See SW_SHOW</remarks>
            Show = 5,

            /// <summary>Minimizes the specified window and activates the next top-level 
            /// window in the Z order.</summary>
            /// <remarks>See SW_MINIMIZE</remarks>
            Minimize = 6,

            /// <summary>Displays the window as a minimized window. This value is similar to
            /// <see cref="ShowMinimized"/>, except the 
            /// window is not activated.</summary>
            /// <remarks>See SW_SHOWMINNOACTIVE</remarks>
            ShowMinNoActivate = 7,

            /// <summary>Displays the window in its current size and position. This value is 
            /// similar to <see cref="Show"/>, except the 
            /// window is not activated.</summary>
            /// <remarks>See SW_SHOWNA</remarks>
            ShowNoActivate = 8,

            /// <summary>Activates and displays the window. If the window is minimized or 
            /// maximized, the system restores it to its original size and position. 
            /// An application should specify this flag when restoring a minimized window.</summary>
            /// <remarks>See SW_RESTORE</remarks>
            Restore = 9,

            /// <summary>Sets the show state based on the SW_* value specified in the 
            /// STARTUPINFO structure passed to the CreateProcess function by the program 
            /// that started the application.</summary>
            /// <remarks>See SW_SHOWDEFAULT</remarks>
            ShowDefault = 10,

            /// <summary>Windows 2000/XP: Minimizes a window, even if the thread 
            /// that owns the window is hung. This flag should only be used when 
            /// minimizing windows from a different thread.</summary>
            /// <remarks>See SW_FORCEMINIMIZE</remarks>
            ForceMinimized = 11
        }
        /// <summary>
        /// These indexes select either the window style or the extended window style for
        /// GetWindowLong and SetWindowLong.
        /// </summary>
        public enum GetWindowLongFields : int
        {
            GWL_STYLE = -16,
            GWL_EXSTYLE = -20,
        }

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        static extern int IntSetWindowLong(IntPtr hwnd, int index, int newLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        static extern IntPtr IntSetWindowLongPtr(IntPtr hwnd, int index, IntPtr newLong);

        /// <summary>
        /// Existing style bits are kept, because the new flags are ORed into the current value. The
        /// return is the previous extended style, as given back by SetWindowLong.
        /// </summary>
        public static IntPtr SetAsOSDStyle(IntPtr windowHandle)
        {
            int extendedWindowStyleValue = (int)NativeMethods.GetWindowLong(windowHandle, (int)GetWindowLongFields.GWL_EXSTYLE);

            // WS_EX_TOOLWINDOW keeps the window off the taskbar.
            extendedWindowStyleValue |= (int)(
                ExtendedWindowStyles.WS_EX_LAYERED |
                ExtendedWindowStyles.WS_EX_NOACTIVATE |
                ExtendedWindowStyles.WS_EX_TRANSPARENT |
                ExtendedWindowStyles.WS_EX_TOOLWINDOW |
                ExtendedWindowStyles.WS_EX_TOPMOST);

            return SetWindowLong(windowHandle, (int)GetWindowLongFields.GWL_EXSTYLE, (IntPtr)extendedWindowStyleValue);
        }


        public static IntPtr SetWindowBottommost(IntPtr windowHandle)
        {
            // Moves the window beneath all others without moving, resizing or activating it. The
            // zero coordinates and sizes are ignored because of those flags.
            return WinApi.SetWindowPos(windowHandle, HWND_BOTTOM, 0, 0, 0, 0, SWP_NOACTIVATE | SWP_NOMOVE | SWP_NOSIZE);
        }


        public static IntPtr SetWindowTopmost(IntPtr windowHandle, bool topmost)
        {
            // Unlike SetWindowBottommost, this call does not pass SWP_NOACTIVATE, so SetWindowPos
            // may activate the window as it changes the topmost state.
            return WinApi.SetWindowPos(windowHandle, topmost ? HWND_TOPMOST : HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
        }


        public static IntPtr SetWindowLong(IntPtr hwnd, int index, IntPtr newLong)
        {
            int error = 0;
            IntPtr result = IntPtr.Zero;
            // Win32 SetWindowLong doesn't clear error on success
            SetLastError(0);

            // In a 32-bit process IntPtr.Size is 4 and only SetWindowLong is exported. A 64-bit
            // process uses SetWindowLongPtr.
            if (IntPtr.Size == 4)
            {
                // use SetWindowLong
                int tempResult = IntSetWindowLong(hwnd, index, IntPtrToInt32(newLong));
                // The error is read right after the native call, before any other call can
                // overwrite it. SetLastError = true on the import makes the value available.
                error = Marshal.GetLastWin32Error();
                result = new IntPtr(tempResult);
            }
            else
            {
                // use SetWindowLongPtr
                result = IntSetWindowLongPtr(hwnd, index, newLong);
                error = Marshal.GetLastWin32Error();
            }

            // A zero return is also a valid previous value, so it counts as failure only with a
            // nonzero error. For example, a window whose previous style was 0 returns zero with
            // error 0, and no exception is thrown.
            if ((result == IntPtr.Zero) && (error != 0))
            {
                throw new System.ComponentModel.Win32Exception(error);
            }

            return result;
        }
        private static int IntPtrToInt32(IntPtr intPtr)
        {
            // Keeps only the low 32 bits: 0x1_0000_0005 becomes 5, and a value with bit 31 set
            // becomes negative.
            return unchecked((int)intPtr.ToInt64());
        }

    }
}
