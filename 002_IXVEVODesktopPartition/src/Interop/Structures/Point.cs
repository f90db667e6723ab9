/*
 * Mirrors the Win32 POINT layout with two sequential 32-bit ints, so GetCursorPos can fill it
 * directly.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace IXVEVO.DesktopPartition.Interop.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Point
    {
        public int x;
        public int y;

        public Point(Int32 x, Int32 y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
