/*
 * Draws a layout preview tile as a grid of outlined rectangles, one per partition, that change
 * colour on hover and toggle a selected state on click. The Partitions setter stores partitions in
 * partitions_ while rows_ and columns_ track the grid extent. ShowPartitions then rebuilds grid_
 * with equal star-sized rows and columns and appends one Rectangle per partition to rectangles_.
 * The hover, selection and SelectPartition code look up rectangles_ by each partition's Index, so
 * an Index has to equal that partition's position in rectangles_. CustomPartition carries only an
 * index and a pixel rectangle.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace IXVEVO.DisplayCenter.UI.Views.DeskTopPartition
{
    /// <summary>
    /// A partition described only by an index and a rectangle. Its grid placement and ID properties
    /// throw NotSupportedException when read, so it can't go anywhere those are read, such as the
    /// Partitions setter or AddRectangle.
    /// </summary>
    public class CustomPartition : IPartition
    {
        internal CustomPartition(int index, Rect rect)
        {
            Index = index;
            Rectangle = rect;
            // The int casts truncate toward zero, so X 10.7 becomes 10 and a width of 99.9 becomes
            // 99, while Rectangle keeps the exact values.
            Rect = new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }

        public int Index
        {
            get;
            private set;
        }

        /// <summary>
        /// Writable so layout code such as SetPartitionCoordinates can replace it; assigning it
        /// doesn't update Rectangle.
        /// </summary>
        public System.Drawing.Rectangle Rect
        {
            get;
            set;
        }

        public Rect Rectangle
        {
            get;
            set;
        }

        /// <summary>
        /// Every grid placement and ID member from here down throws on read.
        /// </summary>
        public int Row
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int Column
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int RowSpan
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int ColSpan
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int CategoryID
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int TileID
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public int PartitionID
        {
            get
            {
                throw new NotSupportedException();
            }
        }
    }

    public partial class PartitionControl : UserControl, IPartitionControl
    {
        private readonly ILogger _logger;
        /// <summary>
        /// The partition of the last rectangle that raised enter or leave while IsHeighlightCell
        /// was on, read from that rectangle's Tag.
        /// </summary>
        private IPartition partition_;

        /// <summary>
        /// Applied to the border only by ShowPartitions; the constructor replaces this default with
        /// the theme colour.
        /// </summary>
        [Category("DeskTopPartition Control")]
        public Brush OuterColor { get; set; } = Brushes.White;

        [Category("DeskTopPartition Control")]
        public int OuterThickness { get; set; } = 1;

        [Category("DeskTopPartition Control")]
        public int SeparatorThickness { get; set; } = 1;

        /// <summary>
        /// Stroke of a hovered cell when IsHeighlightCell is on, and of a cell chosen through
        /// SelectPartition.
        /// </summary>
        [Category("DeskTopPartition Control")]
        public Brush HighlightColor { get; set; } = new SolidColorBrush(Color.FromRgb(0, 125, 214));

        [Category("DeskTopPartition Control")]
        public int HighlightThickness { get; set; } = 5;

        /// <summary>
        /// When false, assignments to IsSelected are ignored and no SelectionChanged is raised.
        /// </summary>
        [Category("DeskTopPartition Control")]
        public bool IsSelectable { get; set; } = true;
        [Category("DeskTopPartition Control")]
        public Brush SelectedColor { get; set; } = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF007DD6");

        /// <summary>
        /// rectangles_ is filled in the same order as partitions_ by ShowPartitions, and is indexed
        /// by partition Index.
        /// </summary>
        private readonly List<IPartition> partitions_ = new List<IPartition>();
        private readonly List<Rectangle> rectangles_ = new List<Rectangle>();
        /// <summary>
        /// Grid extent: the largest Row + RowSpan and Column + ColSpan among stored partitions,
        /// which sets how many star rows and columns ShowPartitions creates.
        /// </summary>
        private int rows_;
        private int columns_;
        private bool isSelected_;
        /// <summary>
        /// True only between a left press on the grid and the next release or leave.
        /// </summary>
        private bool mouseDown_;
        internal int partitionRow;
        internal int partitionColumn;

        public event EventHandler<SelectionEventArgs> SelectionChanged;
        public event EventHandler<PartitionEventArgs> PartitionEnter;
        public event EventHandler<PartitionEventArgs> PartitionLeave;

        /// <summary>
        /// The theme is read once here, so a later theme change doesn't recolour separators or the
        /// outer border of an existing control. A failure anywhere in the try, including
        /// InitializeComponent, is logged and leaves the control without its grid mouse handlers.
        /// </summary>
        public PartitionControl(ILogger logger)
        {
            _logger = logger;
            try
            {
                InitializeComponent();
                if (ApplicationSetter.IsLightTheme)
                {
                    SeparatorColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333")!;
                    OuterColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333")!;
                }
                else
                {
                    SeparatorColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE")!;
                    OuterColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE")!;
                }
                grid_.MouseLeftButtonDown += Grid_MouseLeftButtonDown;
                grid_.MouseLeftButtonUp += Grid_MouseLeftButtonUp;
                grid_.MouseLeave += Grid_MouseLeave;
            }
            catch (Exception exception)
            {
                logger?.LogException(exception);
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDown_ = true;
        }

        /// <summary>
        /// A click toggles selection only if the press also began on the grid. Leaving the grid in
        /// between clears mouseDown_, so pressing, dragging out and releasing does nothing.
        /// </summary>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mouseDown_)
            {
                IsSelected = !IsSelected;
            }
            mouseDown_ = false;
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            mouseDown_ = false;
        }

        [Category("DeskTopPartition Control")]
        public ulong ID { get; set; }

        [Category("DeskTopPartition Control")]
        public int Count
        {
            get => partitions_.Count;
        }

        [Category("DeskTopPartition Control")]
        public ImageSource Image
        {
            // Write-only; sets the picture drawn over the partition grid.
            set => image_.Source = value;
        }

        [Category("DeskTopPartition Control")]
        public Brush SeparatorColor { get; set; }

        [Category("DeskTopPartition Control")]
        public bool IsCustom
        {
            get => false;
        }

        /// <summary>
        /// Always reports false, and assignments are discarded.
        /// </summary>
        [Category("DeskTopPartition Control")]
        public bool IsEditable
        {
            get => false;
            set { }
        }

        /// <summary>
        /// When true, hovering a cell also highlights that single cell and raises PartitionEnter
        /// and PartitionLeave for it.
        /// </summary>
        [Category("DeskTopPartition Control")]
        public bool IsHeighlightCell { get; set; }

        [Category("DeskTopPartition Control")]
        public bool IsSelected
        {
            get => isSelected_;
            // Every accepted assignment, even of the current value, restyles the border and all
            // rectangles and raises SelectionChanged.
            set
            {
                if (!IsSelectable)
                {
                    return;
                }
                isSelected_ = value;
                if (isSelected_)
                {
                    border_.BorderBrush = SelectedColor;
                    foreach (var rect in partitions_)
                    {
                        rectangles_[rect.Index].Stroke = SelectedColor;
                        rectangles_[rect.Index].StrokeThickness = 1;
                    }
                }
                else
                {
                    // The deselected colours are the same theme colours the constructor picks,
                    // written as fixed strings here rather than read from OuterColor or
                    // SeparatorColor.
                    if (ApplicationSetter.IsLightTheme)
                    {
                        border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333")!;
                        foreach (var rect in partitions_)
                        {
                            rectangles_[rect.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333")!;
                            rectangles_[rect.Index].StrokeThickness = 1;
                        }
                    }
                    else
                    {
                        border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE")!;
                        foreach (var rect in partitions_)
                        {
                            rectangles_[rect.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE")!;
                            rectangles_[rect.Index].StrokeThickness = 1;
                        }
                    }
                }
                OnSelectionChanged();
            }
        }

        [Category("DeskTopPartition Control")]
        public List<IPartition> Partitions
        {
            get => partitions_;
            // Entries are appended to the stored partitions, and rectangles_ is only appended to,
            // so call Clear first when loading a new layout. ShowPartitions then rebuilds the grid
            // from everything stored. A null value leaves the control unchanged. Each entry
            // becomes a new Partition built from its values, so later changes to the passed
            // objects aren't seen here.
            set
            {
                if (value == null)
                {
                    return;
                }
                foreach (var rect in value)
                {
                    AddPartition(rect.Index, rect.Row, rect.Column, rect.RowSpan, rect.ColSpan, rect.CategoryID, rect.TileID, rect.PartitionID, rect.Rect);
                }
                ShowPartitions();
            }
        }

        /// <summary>
        /// Looks for a partition whose Index equals index and restyles rectangles_[index].
        /// Selecting gives it HighlightColor at HighlightThickness, and deselecting gives it
        /// SeparatorColor at SeparatorThickness. No match does nothing, and an exception such as an
        /// index beyond rectangles_ is logged.
        /// </summary>
        public void SelectPartition(int index, bool select)
        {
            try
            {
                foreach (var partition in partitions_)
                {
                    if (partition.Index == index)
                    {
                        rectangles_[index].Stroke = select ? HighlightColor : SeparatorColor;
                        rectangles_[index].StrokeThickness = select ? HighlightThickness : SeparatorThickness;
                        return;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger?.LogException(exception);
            }
        }

        /// <summary>
        /// Empties both lists and resets the extent to 0 by 0, but grid_ keeps its children on
        /// screen until ShowPartitions runs again. Always returns 0.
        /// </summary>
        public int Clear()
        {
            partitions_?.Clear();
            rectangles_?.Clear();
            rows_ = 0;
            columns_ = 0;
            return 0;
        }

        /// <summary>
        /// Maps each partition's grid cell onto rect in pixels, with each column rect.Width /
        /// columns_ wide and each row rect.Height / rows_ tall. For a 1920 by 1080 rect with 2
        /// columns and 1 row, a partition at column 1 with ColSpan 1 gets X = Left + 960, Width 960
        /// and Height 1080. Convert.ToInt32 rounds to the nearest integer, with halves going to
        /// even. With no partitions the loop doesn't run; a failed conversion is logged and stops
        /// the remaining updates.
        /// </summary>
        public void SetPartitionCoordinates(Rect rect)
        {
            try
            {
                double eachWidth = rect.Width / columns_;
                double eachHeight = rect.Height / rows_;
                foreach (var partition in partitions_)
                {
                    partition.Rect = new System.Drawing.Rectangle(Convert.ToInt32(rect.Left + partition.Column * eachWidth), Convert.ToInt32(rect.Top + partition.Row * eachHeight), Convert.ToInt32(partition.ColSpan * eachWidth), Convert.ToInt32(partition.RowSpan * eachHeight));
                }
            }
            catch (Exception exception)
            {
                _logger?.LogException(exception);
            }
        }

        /// <summary>
        /// Stores a new Partition and widens rows_ and columns_ to cover it, so a partition at row
        /// 1 with RowSpan 2 makes rows_ at least 3. Returns the new count. Grid rows and rectangles
        /// appear only after ShowPartitions.
        /// </summary>
        private int AddPartition(int index, int row, int column, int rowSpan, int colSpan, int categoryId, int tileId, int partitionId, System.Drawing.Rectangle rectangle)
        {
            var partition = new Partition(index, row, column, rowSpan, colSpan, categoryId, tileId, partitionId, rectangle);
            partitions_.Add(partition);
            if (rows_ < row + rowSpan)
            {
                rows_ = row + rowSpan;
            }
            if (columns_ < column + colSpan)
            {
                columns_ = column + colSpan;
            }
            return partitions_.Count;
        }

        /// <summary>
        /// Removes every partition whose top-left cell matches, then recomputes rows_ and columns_
        /// from the partitions left; both become 0 if none remain. grid_ and rectangles_ are left
        /// as they were.
        /// </summary>
        private int RemovePartition(int row, int column)
        {
            partitions_.RemoveAll(item => item.Row == row && item.Column == column);
            rows_ = 0;
            columns_ = 0;
            foreach (var item in partitions_)
            {
                if (rows_ < item.Row + item.RowSpan)
                {
                    rows_ = item.Row + item.RowSpan;
                }
                if (columns_ < item.Column + item.ColSpan)
                {
                    columns_ = item.Column + item.ColSpan;
                }
            }
            return partitions_.Count;
        }

        /// <summary>
        /// Rebuilds grid_ from scratch: rows_ star rows and columns_ star columns so every cell
        /// gets an equal share, then one rectangle per partition in list order. Because rectangles_
        /// is only appended to here, the Index lookups find these rectangles only if Clear ran
        /// first.
        /// </summary>
        private void ShowPartitions()
        {
            grid_.Children.Clear();
            grid_.RowDefinitions.Clear();
            grid_.ColumnDefinitions.Clear();
            for (int row = 0; row < rows_; row++)
            {
                AddRow();
            }
            for (int column = 0; column < columns_; column++)
            {
                AddColumn();
            }
            foreach (var partition in partitions_)
            {
                AddRectangle(partition);
            }
            border_.BorderThickness = new Thickness(OuterThickness);
            border_.BorderBrush = OuterColor;
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new SelectionEventArgs(IsSelected));
        }

        private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering any cell gives the border and every rectangle a hover blue at thickness 1,
            // whether or not the tile is selected.
            border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF027aae")!;
            foreach (var rect in partitions_)
            {
                rectangles_[rect.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF027aae")!;
                rectangles_[rect.Index].StrokeThickness = 1;
            }
            // The entered rectangle's Tag, set in AddRectangle, identifies the partition that
            // PartitionEnter reports.
            if (IsHeighlightCell)
            {
                Rectangle rectangle = (Rectangle)sender;
                rectangle.Stroke = HighlightColor;
                rectangle.StrokeThickness = HighlightThickness;
                partition_ = (IPartition)rectangle.Tag;
                OnPartitionEnter(partition_.Index);
            }
        }

        private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the selected colour or the theme colour, depending on the selection state,
            // to the border and every rectangle.
            if (!isSelected_)
            {
                if (ApplicationSetter.IsLightTheme)
                {
                    border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333")!;
                    foreach (var rect in partitions_)
                    {
                        rectangles_[rect.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333")!;
                        rectangles_[rect.Index].StrokeThickness = 1;
                    }
                }
                else
                {
                    border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE")!;
                    foreach (var rect in partitions_)
                    {
                        rectangles_[rect.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE")!;
                        rectangles_[rect.Index].StrokeThickness = 1;
                    }
                }
            }
            else
            {
                border_.BorderBrush = SelectedColor;
                foreach (var rect in partitions_)
                {
                    rectangles_[rect.Index].Stroke = SelectedColor;
                    rectangles_[rect.Index].StrokeThickness = 1;
                }
            }

            // The left rectangle returns to SeparatorColor at SeparatorThickness, and
            // PartitionLeave reports its partition.
            if (IsHeighlightCell)
            {
                Rectangle rectangle = (Rectangle)sender;
                rectangle.Stroke = SeparatorColor;
                rectangle.StrokeThickness = SeparatorThickness;
                partition_ = (IPartition)rectangle.Tag;
                OnPartitionLeave(partition_.Index);
            }
        }

        private void OnPartitionEnter(int index)
        {
            PartitionEnter?.Invoke(this, new PartitionEventArgs(index));
        }

        private void OnPartitionLeave(int index)
        {
            PartitionLeave?.Invoke(this, new PartitionEventArgs(index));
        }

        private void AddRow()
        {
            // Star-sized rows share the height equally, so every row in a layout is the same
            // height.
            RowDefinition row = new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Star)
            };
            grid_.RowDefinitions.Add(row);
        }

        private void AddColumn()
        {
            ColumnDefinition column = new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            };
            grid_.ColumnDefinitions.Add(column);
        }

        /// <summary>
        /// The transparent fill makes the whole cell hit-testable, so enter and leave fire anywhere
        /// inside it and not just on the stroke. Tag keeps the partition for the hover handlers.
        /// </summary>
        private void AddRectangle(IPartition partition)
        {
            Rectangle rectangle = new Rectangle
            {
                Tag = partition,
                Fill = Brushes.Transparent,
                Stroke = SeparatorColor,
                StrokeThickness = SeparatorThickness
            };
            rectangle.MouseEnter += Rectangle_MouseEnter;
            rectangle.MouseLeave += Rectangle_MouseLeave;
            Grid.SetRow(rectangle, partition.Row);
            Grid.SetRowSpan(rectangle, partition.RowSpan);
            Grid.SetColumn(rectangle, partition.Column);
            Grid.SetColumnSpan(rectangle, partition.ColSpan);
            grid_.Children.Add(rectangle);
            rectangles_.Add(rectangle);
        }
    }
}
