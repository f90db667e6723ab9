/*
 * One zone of a layout: its place on the layout's grid (row, column and spans), its ids, and its
 * rectangle once the layout has been placed on a monitor.
 */
using System;
using System.Windows;

namespace IXVEVO.DesktopPartition.Interfaces
{
    public interface IPartition
    {
        Int32 Index { get; }
        Int32 Row { get; }
        Int32 Column { get; }
        Int32 RowSpan { get; }
        Int32 ColSpan { get; }
        Int32 CategoryID { get; }
        Int32 TileID { get; }
        Int32 PartitionID { get; }
        Rect Rect { get; set; }
    }
}
