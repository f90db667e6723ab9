using IXVEVO.DesktopPartition.Helper;
using IXVEVO.DesktopPartition.Interop;
using IXVEVO.DesktopPartition.Interop.Structures;
using System;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    /// <summary>
    /// The part of the desktop partition that runs without WPF's runtime: the zones are laid out in
    /// 96-DPI units (README, part 002), so a dropped window's cursor point is taken to them.
    /// </summary>
    public class DesktopPartitionTests
    {
        [Fact]
        public void DroppedWindow_CursorPointIsTakenTo96DpiUnits()
        {
            DisplayUtil.SetDPIofPrimaryMonitor(144);
            try
            {
                var dropped = new DragDropEventArgs(new IntPtr(7), new Point(300, 151));

                Assert.Equal(new IntPtr(7), dropped.HWND);
                Assert.Equal(200, dropped.Pt.x);
                Assert.Equal(100, dropped.Pt.y);
            }
            finally
            {
                DisplayUtil.SetDPIofPrimaryMonitor(96);
            }
        }
    }
}
