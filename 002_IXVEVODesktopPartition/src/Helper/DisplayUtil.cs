/*
 * Converts between the screen's pixels at the current DPI and 96-DPI units, in which the zones
 * are laid out: a cursor point from the window hooks to 96-DPI units, and a zone back to pixels
 * where a window is moved into it. Integer arithmetic multiplies before it divides and truncates.
 */
using IXVEVO.DesktopPartition.Interop.Structures;

namespace IXVEVO.DesktopPartition.Helper
{
    internal static class DisplayUtil
    {
        /// <summary>
        /// 96 until DesktopPartitionHandler.CurrentDPI sets it, which leaves points unchanged.
        /// </summary>
        private static int _currentDpi = 96;

        internal static void SetDPIofPrimaryMonitor(int dpi)
        {
            _currentDpi = dpi;
        }

        /// <summary>
        /// Example at 144 DPI: (300, 151) becomes (200, 100).
        /// </summary>
        internal static Point GetUnScaledPoint(Point pt)
        {
            return new Point(pt.x * 96 / _currentDpi, pt.y * 96 / _currentDpi);
        }

        /// <summary>
        /// The edges come in left, right, top, bottom order, while Rect is built as left, top,
        /// right, bottom.
        /// </summary>
        internal static Rect GetScaledRect(int dpi, int left, int right, int top, int bottom)
        {
            return new Rect(left * dpi / 96, top * dpi / 96, right * dpi / 96, bottom * dpi / 96);
        }
    }
}
