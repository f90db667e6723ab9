/*
 * Declares the callback type for drag-drop notifications and the argument object it carries. That
 * object holds a window handle and a drop point, which is converted from scaled screen coordinates
 * back to 96-DPI units when the object is built.
 */
namespace IXVEVO.ExternalDisplayControl.Interops
{
    public class EventHooks
    {
        public delegate void DragDropEventDelegate(DragDropEventArgs e);
    }

    /// <summary>
    /// DragDrop Event Argument class
    /// </summary>
    public class DragDropEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructor with arguments.
        /// </summary>
        /// <param name="hwnd">HWND</param>
        /// <param name="x">X-Coordinate</param>
        /// <param name="y">Y-Coordinate</param>
        public DragDropEventArgs(System.IntPtr hwnd, int x, int y)
        {
            HWND = hwnd;
            // The coordinates are scaled by 96/DisplayUtil.CurrentDPI with integer truncation. At
            // 144 DPI a drop at (300, 151) is stored as (200, 100); at the default 96 the point is
            // unchanged.
            var unScaledPoint = Helpers.DisplayUtil.GetUnScaledPoint(new IXVEVO.DesktopPartition.Interop.Structures.Point(x, y));
            X = unScaledPoint.x;
            Y = unScaledPoint.y;            
        }

        /// <summary>
        /// Gets the HWND.
        /// </summary>
        /// <value>The HWND.</value>
        public System.IntPtr HWND { get; private set; }
        /// <summary>
        /// Gets the X-COORD
        /// </summary>
        /// <value>The X-COORD.</value>
        public int X { get; private set; }
        /// <summary>
        /// Gets the Y-COORD.
        /// </summary>
        /// <value>The Y-COORD.</value>
        public int Y { get; private set; }

    }
}
