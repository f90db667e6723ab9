/*
 * Builds split layouts in a WPF Grid. Each add call appends a fixed-size pane, an auto-sized track
 * holding a GridSplitter, and a star-sized pane, so dragging the splitter trades size between the
 * two panes. The matching remove call clears the grid's children and definitions so the grid can
 * be split again. CreatePartitionID derives a numeric id from the local clock.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IXVEVO.DisplayCenter.UI
{
    static class PartitionUtils
    {


        internal const int sizeofInt32_ = 4;
        internal const int sizeofUInt64_ = 8;
        internal const int sizeofDouble_ = 8;
        internal static int PartitionThickness { get; set; } = 3;
        internal static int PartitionMinSize { get; set; } = 50;

        /// <summary>
        /// Expects a grid with no columns, because the splitter always goes in column 1, which is
        /// the middle track only then. offset is the first pane's width in pixels, and the star
        /// pane takes the rest. A non-permanent splitter is disabled and unfocusable, so it shows
        /// the split without allowing a drag.
        /// </summary>
        internal static GridSplitter AddPartitionSplitterColumns(Grid grid, double offset, bool permanent)
        {
            // add a new column at the end of the grid
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(offset, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            // create a new splitter

            GridSplitter splitter = new GridSplitter()
            {
                Width = PartitionThickness,
                ResizeDirection = GridResizeDirection.Columns,
                ResizeBehavior = GridResizeBehavior.PreviousAndNext,
                VerticalAlignment = VerticalAlignment.Stretch,
                KeyboardIncrement = 1,
                IsEnabled = permanent,
                Focusable = permanent
            };

            // Only permanent splitters get the gray background.
            if (permanent)
                splitter.Background = splitterColor_;

            // set the grid attributes
            Grid.SetColumn(splitter, 1);

            // add the splitter to the grid
            grid.Children.Add(splitter);

            return splitter;
        }
        /// <summary>
        /// Removes every child, not just the splitter, along with all columns.
        /// </summary>
        internal static void RemovePartitionSplitterColumns(Grid grid)
        {
            grid.Children.Clear();
            grid.ColumnDefinitions.Clear();
        }

        /// <summary>
        /// Row counterpart of the column version: offset is the top pane's height in pixels. The
        /// same empty-grid rule applies, because the splitter always goes in row 1.
        /// </summary>
        internal static GridSplitter AddPartitionSplitterRows(Grid grid, double offset, bool permanent)
        {
            // add a new row at the end of the grid
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(offset, GridUnitType.Pixel) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            // create a new splitter
            GridSplitter splitter = new GridSplitter()
            {
                Height = PartitionThickness,
                ResizeDirection = GridResizeDirection.Rows,
                ResizeBehavior = GridResizeBehavior.PreviousAndNext,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                KeyboardIncrement = 1,
                IsEnabled =  permanent,
                Focusable = permanent
            };

            if(permanent)
                splitter.Background = splitterColor_;

            // set the grid attributes
            Grid.SetRow(splitter, 1);

            // add the splitter to the grid
            grid.Children.Add(splitter);

            return splitter;
        }
        /// <summary>
        /// Also removes every child along with all rows.
        /// </summary>
        internal static void RemovePartitionSplitterRows(Grid grid)
        {
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
        }

        /// <summary>
        /// Joins year, month, day, hour, minute, second and millisecond as zero-padded decimal text
        /// and parses the result as ulong. That is at most 17 digits, within the ulong range. Two
        /// calls in the same millisecond return the same id.
        /// </summary>
        internal static ulong CreatePartitionID()
        {
            DateTime dt = DateTime.Now;
            string strTemp = string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}", dt.Year, dt.Month, dt.Day, dt.Hour,
              dt.Minute, dt.Second, dt.Millisecond);  // get the current time information
            return  Convert.ToUInt64(strTemp);   // generate a partition id from the current time
        }

        readonly static Brush splitterColor_ = Brushes.Gray;
    }
}
