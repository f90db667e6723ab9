/*
 * Holds a native window handle with its application name and window class.
 */
using System;

namespace IXVEVO.DesktopPartition
{
    class PartitionRestoreModel
    {
        public IntPtr Handle { get; set; }
        public string AppName { get; set; }
        public string WindowClass { get; set; }
    }
}
