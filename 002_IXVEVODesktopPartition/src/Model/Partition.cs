/*
 * Describes one zone's grid placement (row, column and spans), several ID values, and a screen
 * Rect.
 */
using System;
using System.Windows;

namespace IXVEVO.DesktopPartition.Model
{
    public class Partition : IXVEVO.DesktopPartition.Interfaces.IPartition
    {
        public Partition() { }

        internal Partition(Int32 index, Int32 row, Int32 column, Int32 rowSpan, Int32 colSpan, Int32 categoryID, Int32 tileID, Int32 partitionID)
        {
            Index = index;
            Row = row;
            Column = column;
            RowSpan = rowSpan;
            ColSpan = colSpan;
            CategoryID = categoryID;
            TileID = tileID;
            PartitionID = partitionID;
        }

        /// <summary>
        /// Only the internal constructor sets these. The public parameterless one leaves all of
        /// them zero, and afterwards only Rect can change.
        /// </summary>
        public Int32 Index { get; private set; }
        public Int32 Row { get; private set; }
        public Int32 Column { get; private set; }
        public Int32 RowSpan { get; private set; }
        public Int32 ColSpan { get; private set; }
        public Int32 CategoryID { get; private set; }
        public Int32 TileID { get; private set; }
        public Int32 PartitionID { get; private set; }
        public Rect Rect { get; set; }
    }
}
