/*
 * Lets the user carve the control's surface into zones by nesting two-cell WPF grids, and turns
 * that tree into a flat list of rectangles that it saves to and loads from a byte array. While
 * IsEditable is set, hovering a cell puts the single shared splitter control into it. Clicking
 * that splitter divides the cell into two child grids with a draggable GridSplitter between them,
 * and shrinking a cell below the minimum size pushes the split back. Serialize walks the grid tree
 * (or, for a loaded layout, the drawn rectangles) into partitions_, trims the oversized cell
 * rectangles against each other, and writes the ID, the control size and one record per zone.
 * Deserialize reads that format back, scales it to the control's Width and Height, and draws one
 * outlined Rectangle per zone, keeping the bytes so SetPartitionCoordinates can later map the same
 * zones onto a screen rectangle.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Interfaces;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IXVEVO.DisplayCenter.UI.Views.DeskTopPartition
{
    /// <summary>
    /// Interaction logic for CustomPartitionControl.xaml
    /// </summary>
    public partial class CustomPartitionControl : UserControl, IPartitionControl
    {        
        /// <summary>
        /// The grid the pointer last entered while the control was editable; it hosts the hover
        /// splitter, it is the grid Grid_MouseLeave clears, and it is the cell
        /// PartitionSplitter_Clicked splits.
        /// </summary>
        private Grid grid_;        
        /// <summary>
        /// Partition of the rectangle last entered or left while IsHeighlightCell was set, taken
        /// from that rectangle's Tag.
        /// </summary>
        private CustomPartition partition_;

        /// <summary>
        /// Running counter that GetGridCellRect uses to number leaf cells; Serialize resets it to 0
        /// before each walk, so indices start at 0 and follow depth-first order, first cell's
        /// subtree before the second's.
        /// </summary>
        private int index_;
    
        private bool isSelected_;
        /// <summary>
        /// Set on a left press inside the main grid and cleared on release or on leaving, so a
        /// press and a release both inside the grid are needed to toggle selection.
        /// </summary>
        private bool mouseDown_;

        /// <summary>
        /// True between DragStarted and DragCompleted of a GridSplitter; while set, width and
        /// height changes don't raise PartitionChanged, so one drag raises it once, at the end.
        /// </summary>
        private bool splitterDragging_;
        /// <summary>
        /// Re-entrancy guard for the SizeChanged handler, because AdjustGridSize sets column and
        /// row sizes, and those raise SizeChanged again on the same cells.
        /// </summary>
        private bool processSizeChange_;
        /// <summary>
        /// Copy of the last bytes given to Deserialize, read again by SetPartitionCoordinates; it
        /// stays null until Deserialize gets a non-empty array.
        /// </summary>
        private byte[] partitionBytes_;        

        /// <summary>
        /// One splitter control shared by every cell. WPF gives an element only one parent, so it
        /// has to leave one cell before it joins the next, which Grid_MouseLeave does by clearing
        /// grid_.
        /// </summary>
        private readonly PartitionSplitterControl partitionSplitter_ = new PartitionSplitterControl();        
        /// <summary>
        /// Zones in index order. The stroke code uses each partition's Index as a position in
        /// rectangles_, so indices must run from 0 upward in the same order the rectangles were
        /// added.
        /// </summary>
        private readonly List<CustomPartition> partitions_ = new List<CustomPartition>();
        /// <summary>
        /// Drawn outlines, one per partition, in the order ShowPartitions created them.
        /// </summary>
        private readonly List<Rectangle> rectangles_ = new List<Rectangle>();

        /// <summary>
        /// Bindable flag that PartitionSplitter_Clicked sets to true; nothing in this class sets it
        /// back to false.
        /// </summary>
        public static readonly DependencyProperty IsChangedProperty = DependencyProperty.Register("IsChanged",
            typeof(bool), typeof(CustomPartitionControl), new PropertyMetadata(false));

        /// <summary>
        /// Resolved from App.ServiceProvider and may be null; most catch blocks call it with ?., so
        /// a missing registration leaves those errors unlogged.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Field initializers run before this body, so the theme colours chosen here replace the
        /// default OuterColor and SeparatorColor.
        /// </summary>
        public CustomPartitionControl()
        {
            try
            {
                // Must run first, because mainGrid_, border_ and image_ are created by it and used
                // by the wiring below.
                InitializeComponent();
                _logger = App.ServiceProvider.GetService<ILogger>();

                if (ApplicationSetter.IsLightTheme)
                {
                    SeparatorColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                    OuterColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                }
                else
                {
                    SeparatorColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
                    OuterColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
                }
                mainGrid_.MouseLeftButtonDown += Grid_MouseLeftButtonDown;
                mainGrid_.MouseLeftButtonUp += Grid_MouseLeftButtonUp;
                mainGrid_.MouseEnter += Grid_MouseEnter;
                mainGrid_.MouseLeave += Grid_MouseLeave;

                // Subscribed once; since the same splitter instance serves every cell, this one
                // handler splits whichever cell grid_ refers to at click time.
                partitionSplitter_.Clicked += PartitionSplitter_Clicked;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDown_ = true;
        }

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A press that started outside the grid, or one followed by leaving it, leaves
            // mouseDown_ false, and the release then does not toggle selection.
            if (mouseDown_)
            {
                IsSelected = !IsSelected;
            }           
            mouseDown_ = false;
        }

        /// <summary>
        /// The sender is the main grid or a child grid made by AddGridToGrid, since both carry this
        /// handler.
        /// </summary>
        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (IsEditable)
                {                    
                    // Stored because Grid_MouseLeave and PartitionSplitter_Clicked act on grid_
                    // rather than on their own sender.
                    grid_ = (Grid)sender;
                    grid_.Children.Add(partitionSplitter_);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {                
                mouseDown_ = false;
                if (IsEditable)
                {
                    // Clearing the children takes the shared splitter out of this cell so that the
                    // next hovered cell can receive it.
                    grid_.Children.Clear();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Turns the hovered cell into a split cell. The splitter is taken out, the cell stops
        /// reacting to hover so it can't be split again directly, and PartitionUtils builds the
        /// definitions and the GridSplitter that goes between the two new child cells.
        /// </summary>
        private void PartitionSplitter_Clicked(object sender, EventArgs e)
        {
            try
            {                
                grid_.Children.Clear();
                grid_.MouseEnter -= Grid_MouseEnter;
                grid_.MouseLeave -= Grid_MouseLeave;
                IsChanged = true;

                // The splitter's Orientation chooses columns or rows, and its FromLeft or FromTop
                // value is passed on to the helper.
                if (partitionSplitter_.Orientation == Orientation.Vertical)
                {
                    GridSplitter splitter = PartitionUtils.AddPartitionSplitterColumns(grid_, partitionSplitter_.FromLeft, true);
                    splitter.DragStarted += Splitter_DragStarted;
                    splitter.DragCompleted += Splitter_DragCompleted;
                    // The two child grids go into positions 0 and 2 with Tag 0 and 2.
                    // GetGridCellRect and RemovePartitionSplitter later read them as Children[1]
                    // and Children[2] and treat definition 1 as the splitter's, so they are added
                    // after the helper call, first cell then second.
                    AddGridToGrid(grid_, true, 0);
                    AddGridToGrid(grid_, true, 2);     
                    // Watches the first column's Width, which a drag changes, and reports it
                    // through the EventArgs overload of Grid_SizeChanged.
                    DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(ColumnDefinition.WidthProperty, typeof(Grid));                                   
                    dpd.AddValueChanged(grid_.ColumnDefinitions[0], Grid_SizeChanged);
                }
                else
                {
                    GridSplitter splitter = PartitionUtils.AddPartitionSplitterRows(grid_, partitionSplitter_.FromTop, true);
                    splitter.DragStarted += Splitter_DragStarted;
                    splitter.DragCompleted += Splitter_DragCompleted;
                    AddGridToGrid(grid_, false, 0);
                    AddGridToGrid(grid_, false, 2);
                    // Same as the column branch: the first row's Height changes while dragging,
                    // and its callback raises PartitionChanged.
                    DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(RowDefinition.HeightProperty, typeof(Grid));
                    dpd.AddValueChanged(grid_.RowDefinitions[0], Grid_SizeChanged);
                }
                OnPartitionEvent(PartitionAdded);                
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Value-changed callback for the first width or height. It is skipped while dragging, so
        /// Splitter_DragCompleted raises a single PartitionChanged for the whole drag.
        /// </summary>
        private void Grid_SizeChanged(object sender, EventArgs e)
        {
            if (splitterDragging_)
            {
                return;
            }
            OnPartitionEvent(PartitionChanged);
        }

        private void Splitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            splitterDragging_ = true;
        }

        /// <summary>
        /// SizeChanged handler on each child cell. When the side that changed drops under
        /// PartitionMinSize, it ends the drag and moves the split back so that this cell keeps the
        /// minimum size.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Grid grid = (Grid)sender;
            // WidthChanged picks the side that matters; a row split changes height, and a column
            // split changes width.
            double size = e.WidthChanged ? grid.ActualWidth : grid.ActualHeight;

            if ((size < PartitionUtils.PartitionMinSize) && !processSizeChange_)
            {
                processSizeChange_ = true;
                // Releasing the capture held by the dragging GridSplitter ends the drag in
                // progress, so further mouse moves stop shrinking the cell.
                var capture = Mouse.Captured;
                if(capture != null)
                {
                    capture.ReleaseMouseCapture();
                }                
                AdjustGridSize(grid, 1, e.WidthChanged);
                processSizeChange_ = false;
            }
        }

        /// <summary>
        /// Resizes the first definition of grid's parent so that grid gets at least
        /// PartitionMinSize. It reads the column or row set by AddGridToGrid: 0 for the first
        /// cell, 2 for the second. level counts how many splits deep the fix has climbed, and each
        /// level adds room for one more minimum cell and one splitter.
        /// </summary>
        private void AdjustGridSize(Grid grid, int level, bool widthChanged)
        {            
            Grid parent = (Grid)grid.Parent;
            double size = widthChanged ? parent.ActualWidth : parent.ActualHeight;
            // Worked example, assuming for illustration a minimum of 50 and a thickness of 4 at
            // level 1 with a parent 300 wide. A first cell gets 50. A second cell gets 300 − 54 =
            // 246 for the first column, which leaves 4 for the splitter and 50 for itself.
            double gridSize = (Grid.GetColumn(grid) == 0 && Grid.GetRow(grid) == 0) ? 
                PartitionUtils.PartitionMinSize*level + PartitionUtils.PartitionThickness*(level-1) :
                size - (PartitionUtils.PartitionThickness + PartitionUtils.PartitionMinSize)*level;
            // Smallest parent that fits this many cells and splitters; with the example values at
            // level 1 that is 4 + 100 = 104.
            double limitSize = (PartitionUtils.PartitionThickness + PartitionUtils.PartitionMinSize * 2) * level;

            // A parent too small to hold both minimum cells is fixed one level up first, by
            // growing it inside its own parent.
            if(size < limitSize && parent != mainGrid_)
            {
                AdjustGridSize(parent, level + 1, widthChanged);
            }

            // A negative or too small result, which happens when the parent is itself tiny, leaves
            // the definition unchanged.
            if(gridSize >= PartitionUtils.PartitionMinSize)
            {
                if (widthChanged)
                {
                    parent.ColumnDefinitions[0].Width = new GridLength(gridSize);
                }
                else
                {
                    parent.RowDefinitions[0].Height = new GridLength(gridSize);
                }
            }
        }

        private void Splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Clearing the flag before raising lets later width changes report PartitionChanged
            // again.
            splitterDragging_ = false;        
            OnPartitionEvent(PartitionChanged);
        }

        /// <summary>
        /// Identifier written at the start of the byte layout and restored by Deserialize and
        /// SetPartitionCoordinates.
        /// </summary>
        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public ulong ID
        {
            get;
            set;
        }

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public int Count
        {
            // Counts the stored partitions, which Serialize rebuilds and Deserialize replaces; it
            // is not the number of visible cells while editing.
            get { return partitions_.Count; }
        }

        /// <summary>
        /// Write-only; the image is drawn above the zones, and because it isn't hit-test visible,
        /// mouse input still reaches the grid beneath it.
        /// </summary>
        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public ImageSource Image
        {
            set
            {
                image_.Source = value;
            }
        }

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public bool IsCustom => true;

        /// <summary>
        /// Read on every hover; when false, entering a cell adds no splitter, so the layout can't
        /// be split.
        /// </summary>
        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public bool IsEditable { get; set; }

        /// <summary>
        /// When true, hovering a zone rectangle draws it with HighlightColor and raises
        /// PartitionEnter or PartitionLeave with its index.
        /// </summary>
        [System.ComponentModel.Category("DeskTopPartition Control")]
        public bool IsHeighlightCell { get; set; }

        /// <summary>
        /// Forwarded to the shared splitter, so it decides the direction of the next split made
        /// from any cell.
        /// </summary>
        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public Orientation SplitterOrientation
        {
            get 
            {
                return partitionSplitter_.Orientation;
            }
            set
            {
                partitionSplitter_.Orientation = value;
            }
        }

        /// <summary>
        /// Setting it recolours the border and every zone outline: SelectedColor when selected, the
        /// theme colour otherwise. It then raises SelectionChanged.
        /// </summary>
        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public bool IsSelected
        {
            get
            {
                return isSelected_;
            }
            set
            {
                // When IsSelectable is false the value is kept as it was and no event is raised.
                if (!IsSelectable)
                {
                    return;
                }

                isSelected_ = value;
                if (isSelected_)
                {   
                    border_.BorderBrush = SelectedColor;
                    foreach (var rectangle in rectangles_)
                    {
                        // Recolours every outline that ShowPartitions drew.
                        rectangle.Stroke = SelectedColor;
                        rectangle.StrokeThickness = 1;
                    }
                }
                else
                {
                    if (ApplicationSetter.IsLightTheme)
                    {
                        border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                        foreach (var rectangle in rectangles_)
                        {
                            rectangle.Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                            rectangle.StrokeThickness = 1;
                        }
                    }
                    else
                    {
                        border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
                        foreach (var rectangle in rectangles_)
                        {
                            rectangle.Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
                            rectangle.StrokeThickness = 1;
                        }
                    }
                }

                // Raised on every accepted set, even if the value did not change.
                OnSelectionChanged();                
            }
        }

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public bool IsSelectable { get; set; } = true;

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public Brush SelectedColor { get; set; } = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF007DD6");

        /// <summary>
        /// The getter returns the live list itself. The setter appends each given zone, leaving
        /// those already stored in place, and then redraws every stored zone; Deserialize clears
        /// partitions_ first to get a replacement. A null value is ignored without redrawing.
        /// </summary>
        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public List<CustomPartition> LegacyPartitions
        {
            get
            {
                return partitions_;
            }
            set
            {
                if(value == null)
                {
                    return;
                }
                foreach (CustomPartition partition in value)
                {
                    AddPartition(partition.Index, partition.Rectangle);
                }
                ShowPartitions();
            }
        }

        /// <summary>
        /// Highlights or restores the outline of the zone whose Index equals index; if no stored
        /// partition has that index, nothing changes.
        /// </summary>
        public void SelectPartition(int index, bool select)
        {
            try
            {
                foreach (CustomPartition partition in partitions_)
                {
                    if (partition.Index == index)
                    {
                        // index goes straight into rectangles_, so the zone's Index must equal its
                        // rectangle's position.
                        rectangles_[index].Stroke = select ? HighlightColor : SeparatorColor;
                        rectangles_[index].StrokeThickness = select ? HighlightThickness : SeparatorThickness;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public int OuterThickness { get; set; } = 1;

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public Brush OuterColor { get; set; } = Brushes.White;

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public int SeparatorThickness { get; set; } = 1;

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public Brush SeparatorColor { get; set; } = Brushes.LightGray;

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public int HighlightThickness { get; set; } = 5;

        [System.ComponentModel.Category("Custom DeskTopPartition Control")]
        public Brush HighlightColor { get; set; } = new SolidColorBrush(Color.FromRgb(0, 125, 214));

        /// <summary>
        /// Empties both lists but leaves the drawn rectangles in mainGrid_; the result is always 0.
        /// </summary>
        public int Clear()
        {
            partitions_?.Clear();
            rectangles_?.Clear();
            return 0;
        }

        /// <summary>
        /// Re-reads the bytes kept by Deserialize and places each zone inside rect, scaled from the
        /// saved control size to rect's size and offset by rect.Left and rect.Top. For example,
        /// saved width 1920 and rect width 960 give a factor of 0.5, so a zone at x 100 lands at 50
        /// + rect.Left.
        /// </summary>
        public void SetPartitionCoordinates(Rect rect)
        {
            try
            {
                int offset = 0;
                ID = BitConverter.ToUInt64(partitionBytes_, offset);
                offset += sizeof(ulong);
                double width = BitConverter.ToDouble(partitionBytes_, offset);
                offset += sizeof(double);
                double height = BitConverter.ToDouble(partitionBytes_, offset);
                offset += sizeof(double);

                // Scaling happens only when the control has an explicit Width; otherwise the saved
                // coordinates are used as they are, plus the offset.
                if (!double.IsNaN(Width))
                {
                    width = rect.Width / width;
                    height = rect.Height / height;
                }

                int index = 0;
                // After the 24-byte header (ID, width, height), each record is 36 bytes: a 4-byte
                // index, then left, top, width and height as doubles.
                while (offset < partitionBytes_.Length)
                {
                    int myIndex = BitConverter.ToInt32(partitionBytes_, offset);
                    offset += sizeof(int);

                    double x = BitConverter.ToDouble(partitionBytes_, offset);
                    offset += sizeof(double);
                    double y = BitConverter.ToDouble(partitionBytes_, offset);
                    offset += sizeof(double);
                    double w = BitConverter.ToDouble(partitionBytes_, offset);
                    offset += sizeof(double);
                    double h = BitConverter.ToDouble(partitionBytes_, offset);
                    offset += sizeof(double);

                    if (!double.IsNaN(Width))
                    {
                        x *= width;
                        y *= height;
                        w *= width;
                        h *= height;
                    }

                    // Records update existing partitions by position, with the stored index read
                    // but not used, so partitions_ must hold at least as many entries as there are
                    // records, as it does after Deserialize of the same bytes.
                    partitions_[index++].Rectangle = new Rect(x + rect.Left, y + rect.Top, w, h);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Rebuilds partitions_ from the current visuals and returns the ID, ActualWidth,
        /// ActualHeight and one 36-byte record per zone, encoded with BitConverter in the machine's
        /// byte order. If an exception occurs, the bytes built so far are returned.
        /// </summary>
        public byte[] Serialize()
        {
            var bytes = new List<byte>();
            try
            {               
                // Side effect: partitions_ is replaced by what the visuals show, so calling
                // Serialize, or IsEqual which calls it, changes Count and LegacyPartitions.
                partitions_.Clear();
                index_ = 0;
                // No definitions means either nothing was split or mainGrid_ holds rectangles
                // drawn from a loaded layout, so the drawn rectangles are read instead of a grid
                // tree.
                if (mainGrid_.ColumnDefinitions.Count == 0 && mainGrid_.RowDefinitions.Count == 0)
                {
                    LinearSerialize(); 
                }
                else
                {
                    GetGridCellRect(mainGrid_, 0, 0, 1);
                    try
                    {
                        // Trimming errors are logged here so that the bytes are still written with
                        // the untrimmed rectangles.
                        AdjustPartitions();
                    }
                    catch (Exception ex)
                    {
                        _logger?.LogException(ex);
                    }                    
                }

                bytes.AddRange(BitConverter.GetBytes(ID));
                bytes.AddRange(BitConverter.GetBytes(ActualWidth));
                bytes.AddRange(BitConverter.GetBytes(ActualHeight));
                foreach (CustomPartition partition in partitions_)
                {
                    bytes.AddRange(BitConverter.GetBytes(partition.Index));
                    bytes.AddRange(BitConverter.GetBytes(partition.Rectangle.Left));
                    bytes.AddRange(BitConverter.GetBytes(partition.Rectangle.Top));
                    bytes.AddRange(BitConverter.GetBytes(partition.Rectangle.Width));
                    bytes.AddRange(BitConverter.GetBytes(partition.Rectangle.Height));
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
            return bytes.ToArray();
        }
                
        /// <summary>
        /// Loads a layout written by Serialize. It scales every zone by the control's Width and
        /// Height over the saved size, then redraws. For example, saved 1920×1080 into Width 960
        /// and Height 540 halves each coordinate. Null or empty input changes nothing.
        /// </summary>
        public void Deserialize(byte[] bytes)
        {
            try
            {
                if (bytes == null || bytes.Length == 0)
                {
                    return;
                }

                // Kept so that SetPartitionCoordinates can later re-place the same zones in screen
                // coordinates.
                partitionBytes_ = new byte[bytes.Length];
                Array.Copy(bytes, 0, partitionBytes_, 0, bytes.Length);

                int offset = 0;
                ID = BitConverter.ToUInt64(bytes, offset);
                offset += sizeof(ulong);
                double width = BitConverter.ToDouble(bytes, offset);
                offset += sizeof(double);
                double height = BitConverter.ToDouble(bytes, offset);
                offset += sizeof(double);

                // Without an explicit Width, the saved coordinates are used unscaled.
                if (!double.IsNaN(Width))
                {
                    width = Width / width;
                    height = Height / height;                    
                }

                List<CustomPartition> partitions = new List<CustomPartition>();
                while (offset < bytes.Length)
                {
                    int index = BitConverter.ToInt32(bytes, offset);
                    offset += sizeof(int);

                    double x = BitConverter.ToDouble(bytes, offset);
                    offset += sizeof(double);
                    double y = BitConverter.ToDouble(bytes, offset);
                    offset += sizeof(double);
                    double w = BitConverter.ToDouble(bytes, offset);
                    offset += sizeof(double);
                    double h = BitConverter.ToDouble(bytes, offset);
                    offset += sizeof(double);

                    if (!double.IsNaN(Width))
                    {
                        x *= width;
                        y *= height;
                        w *= width;
                        h *= height;
                    }
                    partitions.Add(new CustomPartition(index, new Rect(x, y, w, h)));
                }
                // Cleared before assigning because the LegacyPartitions setter appends instead of
                // replacing.
                partitions_.Clear();
                LegacyPartitions = partitions;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Serializes the current state and compares it byte for byte, so layouts that differ only
        /// in ID or control size compare unequal; a length mismatch returns false at once.
        /// </summary>
        public bool IsEqual(byte[] bytes)
        {
            try
            {
                var serialized_ = Serialize();
                int length = serialized_.Length;
                if (bytes.Length != length)
                {
                    return false;
                }

                for (int i = 0; i < length; i++)
                {
                    if (bytes[i] != serialized_[i])
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
                return false;
            }
            return true;
        }

        private void AddPartition(int index, Rect rect)
        {
            try
            {
                CustomPartition partition = new CustomPartition(index, rect);
                partitions_.Add(partition);
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Redraws from partitions_. Clearing mainGrid_ also discards any split grid tree, leaving
        /// only margin-positioned rectangles, which is why Serialize later takes the
        /// LinearSerialize path.
        /// </summary>
        private void ShowPartitions()
        {
            try
            {
                rectangles_.Clear();
                mainGrid_.Children.Clear();
                foreach (CustomPartition partition in partitions_)
                {
                    AddRectangle(partition);
                }

                border_.BorderThickness = new Thickness(OuterThickness);
                border_.BorderBrush = OuterColor;
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Trims the oversized rectangles from GetGridCellRect so that neighbours meet instead of
        /// overlapping, and keeps them inside the control. Example in a 400×300 control whose first
        /// column is 198: the first cell starts as (0,0,1198,1300), and the second cell at left 198
        /// contains its top-right corner, so its width becomes 198 and its height is clipped to
        /// 299. The second cell is clipped to width 201, then gets +1, ending at 400.
        /// </summary>
        private void AdjustPartitions()
        {   
            try
            {
                int count = partitions_.Count;
                bool bLoop = true;

                // Passes repeat until one finds no overlap, since shrinking one rectangle can
                // change which corners the next comparisons see.
                while (bLoop)
                {
                    bLoop = false;

                    for (int i = 0; i < count - 1; i++)
                    {
                        // Shrunk by 1 so that rectangles that only touch along an edge don't count
                        // as intersecting.
                        var rect = new Rect(partitions_[i].Rectangle.Left, partitions_[i].Rectangle.Top,
                            partitions_[i].Rectangle.Width - 1.0, partitions_[i].Rectangle.Height - 1.0);
                        {
                            for (int j = i + 1; j < count; j++)
                            {
                                double newWidth = partitions_[i].Rectangle.Width;
                                double newHeight = partitions_[i].Rectangle.Height;

                                if (rect.IntersectsWith(partitions_[j].Rectangle))
                                {
                                    bLoop = true;
                                    // A later zone holding this zone's top-right corner lies to
                                    // its right, so the width is cut to end at that zone's left
                                    // edge.
                                    if (partitions_[j].Rectangle.Contains(partitions_[i].Rectangle.TopRight))
                                    {
                                        newWidth = partitions_[j].Rectangle.Left - partitions_[i].Rectangle.Left;
                                    }

                                    // A later zone holding the bottom-left corner lies below, so
                                    // the height is cut to end at that zone's top edge.
                                    if (partitions_[j].Rectangle.Contains(partitions_[i].Rectangle.BottomLeft))
                                    {
                                        newHeight = partitions_[j].Rectangle.Top - partitions_[i].Rectangle.Top;
                                    }
                                }

                                // Keeps the right edge one unit inside ActualWidth; the +1 pass at
                                // the end restores the last unit.
                                if (partitions_[i].Rectangle.Left + newWidth > ActualWidth)
                                {
                                    newWidth = ActualWidth - partitions_[i].Rectangle.Left - 1.0;
                                }

                                if (partitions_[i].Rectangle.Top + newHeight > ActualHeight)
                                {
                                    newHeight = ActualHeight - partitions_[i].Rectangle.Top - 1.0;
                                }

                                partitions_[i].Rectangle = new Rect(partitions_[i].Rectangle.Left, partitions_[i].Rectangle.Top,
                                    newWidth, newHeight);
                            }
                        }
                    }
                }

                // The loop above trims only indices before count − 1, so the last zone is clipped
                // to the control on its own here.
                double width = partitions_[count - 1].Rectangle.Width;
                double height = partitions_[count - 1].Rectangle.Height;

                if (partitions_[count - 1].Rectangle.Right > ActualWidth)
                {
                    width = ActualWidth - partitions_[count - 1].Rectangle.Left - 1.0;
                }

                if (partitions_[count - 1].Rectangle.Bottom > ActualHeight)
                {
                    height = ActualHeight - partitions_[count - 1].Rectangle.Top - 1.0;
                }

                partitions_[count - 1].Rectangle = new Rect(partitions_[count - 1].Rectangle.Left, partitions_[count - 1].Rectangle.Top, width, height);

                foreach (CustomPartition partition in partitions_)
                {
                    Rect rect = partition.Rectangle;
                    // Zones ending one unit short of the right side are widened to reach
                    // ActualWidth exactly; the test is exact floating-point equality with the
                    // value produced by the clipping above.
                    if ((partition.Rectangle.Left + partition.Rectangle.Width) == (ActualWidth - 1.0))
                    {
                        partition.Rectangle = new Rect(rect.Left, rect.Top, rect.Width + 1.0, rect.Height);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Walks the split grid tree depth-first, appending a partition for each leaf cell with
        /// left and top accumulated from the first cells' sizes. A leaf is marked through Tag,
        /// which is set by the recursive call before the parent checks it.
        /// </summary>
        private void GetGridCellRect(Grid grid, double left, double top, int level)
        {
            try
            {
                grid.Tag = null;        // reset to null to indicate used grid
                if (grid.Children.Count == 0)
                {
                    grid.Tag = new object();    // not null to indicate unused grid
                    return;
                }

                // Column splits are measured along the width; row splits, in the else branch,
                // along the height.
                if (grid.ColumnDefinitions.Count > 0)
                {
                    Grid grid1 = (Grid)grid.Children[1];
                    ColumnDefinition column1 = grid.ColumnDefinitions[0];
                    GetGridCellRect(grid1, left, top, level);
                    double width = column1.ActualWidth;
                    if (grid1.Tag != null)
                    {
                        // The extra 1000 makes each rectangle overlap its neighbours on purpose;
                        // AdjustPartitions then cuts it back to the neighbour's edge or to the
                        // control bounds.
                        partitions_.Add(new CustomPartition(index_++, new Rect(left, top, width + 1000, grid1.ActualHeight + 1000)));
                    }
                    // The second cell's left is the first cell's left plus the first column's
                    // width; the splitter column between them is not added.
                    width += left;

                    Grid grid2 = (Grid)grid.Children[2];
                    ColumnDefinition column2 = grid.ColumnDefinitions[2];
                    GetGridCellRect(grid2, width, top, level + 1);
                    if (grid2.Tag != null)
                    {
                        partitions_.Add(new CustomPartition(index_++, new Rect(width, top, column2.ActualWidth + 1000, grid2.ActualHeight + 1000)));
                    }
                }
                else
                {
                    Grid grid1 = (Grid)grid.Children[1];
                    RowDefinition row1 = grid.RowDefinitions[0];
                    GetGridCellRect(grid1, left, top, level);
                    double height = row1.ActualHeight;
                    if (grid1.Tag != null)
                    {
                        partitions_.Add(new CustomPartition(index_++, new Rect(left, top, grid1.ActualWidth + 1000, height + 1000)));
                    }
                    // The second cell's top is the first cell's top plus the first row's height.
                    height += top;

                    Grid grid2 = (Grid)grid.Children[2];
                    RowDefinition row2 = grid.RowDefinitions[2];
                    GetGridCellRect(grid2, left, height, level + 1);
                    if (grid2.Tag != null)
                    {
                        partitions_.Add(new CustomPartition(index_++, new Rect(left, height, grid2.ActualWidth + 1000, row2.ActualHeight + 1000)));
                    }
                }                
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }

        /// <summary>
        /// Reads the drawn outlines back as partitions, numbered by child order. Each child of
        /// mainGrid_ is cast to Rectangle, which holds when ShowPartitions drew them and nothing
        /// else was added.
        /// </summary>
        private void LinearSerialize()
        {
            int index = 0;
            foreach (Rectangle rectangle in mainGrid_.Children)
            {
                partitions_?.Add(new CustomPartition(index, new Rect(rectangle.Margin.Left, rectangle.Margin.Top, rectangle.Width, rectangle.Height)));
                index++;
            }
        }

        /// <summary>
        /// Creates an empty transparent cell that can itself be hovered, split and size-checked.
        /// Tag records its position (0 or 2); AdjustGridSize reads the column or row to tell the first cell from
        /// the second.
        /// </summary>
        private void AddGridToGrid(Grid parent, bool column, int index)
        {
            try
            {
                Grid grid = new Grid
                {
                    Background = Brushes.Transparent,
                    Tag = index
                };
                grid.MouseEnter += Grid_MouseEnter;
                grid.MouseLeave += Grid_MouseLeave;
                grid.SizeChanged += Grid_SizeChanged;

                if (column)
                {
                    Grid.SetColumn(grid, index);
                }
                else
                {
                    Grid.SetRow(grid, index);
                }
                parent.Children.Add(grid);
            }
            catch (Exception ex)
            {
                _logger.LogException(ex);
            }
        }

        /// <summary>
        /// Draws one zone as a top-left aligned rectangle placed by its margin. Tag keeps the
        /// partition so the hover handlers can report its Index, and adding to rectangles_ right
        /// after keeps both lists in the same order.
        /// </summary>
        private void AddRectangle(CustomPartition partition)
        {
            Rectangle rectangle = new Rectangle()
            {
                Margin = new Thickness(partition.Rectangle.Left, partition.Rectangle.Top, 0, 0),
                Width = partition.Rectangle.Width,
                Height = partition.Rectangle.Height,
                Tag = partition,
                Fill = Brushes.Transparent,
                Stroke = SeparatorColor,
                StrokeThickness = (double)SeparatorThickness,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };

            rectangle.MouseEnter += Rectangle_MouseEnter;
            rectangle.MouseLeave += Rectangle_MouseLeave;
            mainGrid_.Children.Add(rectangle);
            rectangles_.Add(rectangle);
        }

        /// <summary>
        /// Paints the whole control in the hover colour and, when IsHeighlightCell is set, also
        /// paints this zone in HighlightColor and reports its index through PartitionEnter.
        /// </summary>
        private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
        {
            border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF027aae");
            foreach (var partition in partitions_)
            {
                rectangles_[partition.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF027aae");
                rectangles_[partition.Index].StrokeThickness = 1;
            }

            if (!IsHeighlightCell)
            {
                return;
            }

            var rectangle = (Rectangle)sender;              
            rectangle.Stroke = HighlightColor;
            rectangle.StrokeThickness = HighlightThickness;

            partition_ = (CustomPartition)rectangle.Tag;
            OnPartitionMouseEvent(PartitionEnter, partition_.Index);
        }

        /// <summary>
        /// Restores the colours that match the selection state and theme, then, when
        /// IsHeighlightCell is set, resets this zone's outline and reports its index through
        /// PartitionLeave.
        /// </summary>
        private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!isSelected_)
            {
                if (ApplicationSetter.IsLightTheme)
                {
                    border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                    foreach (var partition in partitions_)
                    {
                        rectangles_[partition.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#333333");
                        rectangles_[partition.Index].StrokeThickness = 1;
                    }
                }
                else
                {
                    border_.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
                    foreach (var partition in partitions_)
                    {
                        rectangles_[partition.Index].Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#EEEEEE");
                        rectangles_[partition.Index].StrokeThickness = 1;
                    }
                }
            }
            else
            {
                border_.BorderBrush = SelectedColor;
                foreach (var partition in partitions_)
                {
                    rectangles_[partition.Index].Stroke = SelectedColor;
                    rectangles_[partition.Index].StrokeThickness = 1;
                }
            }

            if (!IsHeighlightCell)
            {
                return;
            }

            var rectangle = (Rectangle)sender;
            // Overrides the colour just applied by the loop for this one rectangle, using
            // SeparatorColor and SeparatorThickness.
            rectangle.Stroke = SeparatorColor;
            rectangle.StrokeThickness = SeparatorThickness;

            partition_ = (CustomPartition)rectangle.Tag;
            OnPartitionMouseEvent(PartitionLeave, partition_.Index);
        }

        private void OnPartitionEvent(EventHandler partitionEvent)
        {
            partitionEvent?.Invoke(this, new EventArgs());
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new SelectionEventArgs(IsSelected));
        }

        private void OnPartitionMouseEvent(EventHandler<PartitionEventArgs> partitionEvent, int index)
        {
            partitionEvent?.Invoke(this, new PartitionEventArgs(index));
        }

        public event EventHandler PartitionAdded, PartitionChanged;
        public event EventHandler<SelectionEventArgs> SelectionChanged;
        public event EventHandler<PartitionEventArgs> PartitionEnter, PartitionLeave;

        /// <summary>
        /// Hides every GridSplitter in the tree by collapsing the middle definition of each split
        /// grid to zero; the cells keep their current sizes.
        /// </summary>
        public void RemovePartitionSplitter()
        {
            RemovePartitionSplitter(mainGrid_);
        }

        /// <summary>
        /// Recurses into both child cells before collapsing this grid's own splitter definition,
        /// and stops at grids with no children.
        /// </summary>
        private void RemovePartitionSplitter(Grid grid)
        {
            try
            {
                if (grid.Children.Count == 0)
                {
                    return;
                }

                RemovePartitionSplitter((Grid)grid.Children[1]);
                RemovePartitionSplitter((Grid)grid.Children[2]);

                if (grid.ColumnDefinitions.Count > 0)
                {
                    grid.ColumnDefinitions[1].Width = new GridLength(0);
                }
                else
                {
                    grid.RowDefinitions[1].Height = new GridLength(0);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(ex);
            }
        }
      
        /// <summary>
        /// CLR wrapper for IsChangedProperty, so the flag can take part in WPF bindings.
        /// </summary>
        public bool IsChanged
        {
            get { return (bool)GetValue(IsChangedProperty); }
            set { SetValue(IsChangedProperty, value); }
        }

        /// <summary>
        /// Returns a new list of copies built from LegacyPartitions, so changing the returned items
        /// leaves partitions_ untouched; assigning always throws NotSupportedException.
        /// </summary>
        public List<IPartition> Partitions
        {
            get
            {
                List<IPartition> partitionBidgePartitions = new List<IPartition>();
                LegacyPartitions.ForEach(p => partitionBidgePartitions.Add(new CustomPartition(p.Index, p.Rectangle)));
                return partitionBidgePartitions; 
            }
            set { throw new NotSupportedException(); }
        }
    }
}
