/*
 * Mirrors the Win32 RECT layout with four sequential 32-bit edges; right and bottom are edge
 * coordinates, so the width is right minus left.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace IXVEVO.DesktopPartition.Interop.Structures
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public Int32 left;
        public Int32 top;
        public Int32 right;
        public Int32 bottom;
        public Rect(Int32 left, Int32 top, Int32 right, Int32 bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }
}
