/*
 * Places a partition on a grid by row, column and spans; only Rect is settable, and since
 * Rectangle is a struct it must be reassigned whole.
 */
using System.Drawing;

namespace IXVEVO.DisplayCenter.Common.Interfaces
{
    public interface IPartition
    {
        int Index { get; }
        int Row { get; }
        int Column { get; }
        int RowSpan { get; }
        int ColSpan { get; }
        int CategoryID { get; }
        int TileID { get; }
        int PartitionID { get; }
        Rectangle Rect { get; set; }
    }
}
