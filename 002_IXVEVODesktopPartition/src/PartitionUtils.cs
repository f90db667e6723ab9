/*
 * Builds and removes the WPF grid layout behind one split line, and makes numeric zone IDs from
 * the clock. Each Add method appends three tracks to a grid: a fixed pixel track of the given
 * offset, an Auto track that holds the GridSplitter, and a star track that takes the rest.
 * Dragging the splitter therefore trades size between the first and third tracks. A non-permanent
 * splitter is disabled, cannot take focus and gets no brush, while a permanent one can be dragged
 * and is painted gray. The Remove methods empty the grid.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace IXVEVO.DesktopPartition
{
    internal static class PartitionUtils
    {
        /// <summary>
        /// Byte sizes of Int32, UInt64 and double: 4, 8 and 8.
        /// </summary>
        internal const Int32 _sizeofInt32 = sizeof(Int32);
        internal const Int32 _sizeofUInt64 = sizeof(UInt64);
        internal const Int32 _sizeofDouble = sizeof(double);
        /// <summary>
        /// PartitionThickness sets the splitter's width or height in WPF units; both values are
        /// mutable static state shared across the process.
        /// </summary>
        internal static Int32 PartitionThickness { get; set; } = 3;
        internal static Int32 PartitionMinSize { get; set; } = 50;

        private static readonly Brush _splitterColor = Brushes.Gray;

        private static readonly object _partitionIDLock = new();
        private static ulong _lastPartitionID;

        internal static GridSplitter AddPartitionSplitterColumns(Grid grid, double offset, bool permanent)
        {
            // The Auto column sizes to the splitter, so it is PartitionThickness wide: with offset
            // 200 and thickness 3, the star column starts at 203.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new System.Windows.GridLength(offset, System.Windows.GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            GridSplitter gridSplitter =
                new()
                {
                    Width = PartitionThickness,
                    ResizeDirection = GridResizeDirection.Columns,
                    ResizeBehavior = GridResizeBehavior.PreviousAndNext,
                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                    KeyboardIncrement = 1,
                    IsEnabled = permanent,
                    Focusable = permanent
                };
            if (permanent)
            {
                gridSplitter.Background = _splitterColor;
            }
            // Putting the splitter in the Auto column with PreviousAndNext makes it resize columns
            // 0 and 2.
            System.Windows.Controls.Grid.SetColumn(gridSplitter, 1);
            grid.Children.Add(gridSplitter);
            return gridSplitter;
        }

        internal static void RemovePartitionSplitterColumns(Grid grid)
        {
            // Clears every child of the grid, not just the splitter, along with all column
            // definitions; row definitions are left as they are.
            grid.Children.Clear();
            grid.ColumnDefinitions.Clear();
        }

        internal static GridSplitter AddPartitionSplitterRows(Grid grid, double offset, bool permanent)
        {
            grid.RowDefinitions.Add(new RowDefinition() { Height = new System.Windows.GridLength(offset, System.Windows.GridUnitType.Pixel) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            GridSplitter gridSplitter =
                new()
                {
                    Height = PartitionThickness,
                    ResizeDirection = GridResizeDirection.Rows,
                    ResizeBehavior = GridResizeBehavior.PreviousAndNext,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                    KeyboardIncrement = 1,
                    IsEnabled = permanent,
                    Focusable = permanent
                };
            if (permanent)
            {
                gridSplitter.Background = _splitterColor;
            }
            System.Windows.Controls.Grid.SetRow(gridSplitter, 1);
            grid.Children.Add(gridSplitter);
            return gridSplitter;
        }

        internal static void RemovePartitionSplitterRows(Grid grid)
        {
            // Clears every child of the grid along with all row definitions; column definitions
            // are left as they are.
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
        }

        internal static ulong CreatePartitionID()
        {
            DateTime time = DateTime.Now;
            // Year, month, day, hour, minute, second and millisecond are written as zero-padded
            // decimals and joined, giving 17 digits, which Convert.ToUInt64 parses without
            // overflow. Each ID is kept above the previous one so repeated calls stay distinct.
            lock (_partitionIDLock)
            {
                ulong id = Convert.ToUInt64(string.Format(@"{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Millisecond));
                if (id <= _lastPartitionID)
                {
                    id = _lastPartitionID + 1;
                }
                _lastPartitionID = id;
                return id;
            }
        }
    }
}
