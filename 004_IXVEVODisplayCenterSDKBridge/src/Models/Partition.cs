/*
 * Describes one region of a desktop layout: either a grid cell with position, span and
 * identifiers, or a custom region known only by index and rectangle. All values are fixed at
 * construction except Rect, which stays settable.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;

namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class Partition : IPartition
    {
        [Description("Constructor for creating a standard desktop partition with all properties specified.")]
        public Partition(int index, int row, int column, int rowSpan, int colSpan, int categoryID, int tileID, int partitionID, Rectangle rect)
        {
            Index = index;
            Row = row;
            Column = column;
            RowSpan = rowSpan;
            ColSpan = colSpan;
            CategoryID = categoryID;
            TileID = tileID;
            PartitionID = partitionID;
            Rect = rect;
        }

        [Description("Constructor for creating a custom partition with only index and rectangle.")]
        public Partition(int index, Rectangle rect)
        {
            Index = index;
            Rect = rect;
        }

        public int Index { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowSpan { get; private set; }
        public int ColSpan { get; private set; }
        public int CategoryID { get; private set; }
        public int TileID { get; private set; }
        public int PartitionID { get; private set; }
        public Rectangle Rect { get; set; }
    }
}
