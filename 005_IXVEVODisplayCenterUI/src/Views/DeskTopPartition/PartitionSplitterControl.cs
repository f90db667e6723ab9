/*
 * Shows a splitter line inside an area while the mouse hovers over it and reports where the user
 * clicked. On enter it picks the orientation from the Shift key, captures the grid size and has
 * PartitionUtils add splitter columns or rows at the pointer. Each move reads Shift again and
 * sizes the first column or row to the pointer. FitPoint clamps every position so each side keeps
 * at least PartitionMinSize. A click stores the clamped point in FromLeft and FromTop and raises
 * Clicked, and leaving clears the grid.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IXVEVO.DisplayCenter.UI.Helpers;
using static IXVEVO.Displays.Common.Interop.WinApi;

namespace IXVEVO.DisplayCenter.UI.Views.DeskTopPartition
{
    public partial class PartitionSplitterControl : UserControl
    {
        internal event EventHandler Clicked;

        /// <summary>
        /// True only while a splitter is shown; the setter, move and click handlers do their work
        /// only when it is set.
        /// </summary>
        private bool mouseInWindow_;
        /// <summary>
        /// Captured on enter and used by FitPoint, so a resize during a hover isn't picked up until
        /// the next enter.
        /// </summary>
        private Size gridSize_;

        [Category("DeskTopPartition Splitter Control")]
        internal double FromLeft { get; private set; }
        [Category("DeskTopPartition Splitter Control")]
        internal double FromTop { get; private set; }

        private Orientation orientation_ = Orientation.Vertical;

        [Category("DeskTopPartition Splitter Control")]
        internal Orientation Orientation
        {
            get => orientation_;
            // Assigning while a splitter is shown swaps the layout: the other axis's splitter
            // definitions are removed and new ones are added at the clamped pointer. If the area
            // is too small on the new axis to hold the splitter plus PartitionMinSize on both
            // sides, the splitter is torn down instead.
            set
            {
                orientation_ = value;
                if (mouseInWindow_)
                {
                    double gridRect = Orientation == Orientation.Vertical ? grid_.ActualWidth : grid_.ActualHeight;
                    if (gridRect < PartitionUtils.PartitionThickness + PartitionUtils.PartitionMinSize * 2)
                    {
                        Grid_MouseLeave(grid_, null);
                        return;
                    }
                    Point pt = Mouse.GetPosition(this);
                    var fit = FitPoint(pt); 
                    if (orientation_ == Orientation.Vertical)
                    {
                        PartitionUtils.RemovePartitionSplitterRows(grid_);
                        PartitionUtils.AddPartitionSplitterColumns(grid_, fit.Item1.X, false);
                    }
                    else
                    {
                        PartitionUtils.RemovePartitionSplitterColumns(grid_);
                        PartitionUtils.AddPartitionSplitterRows(grid_, fit.Item1.Y, false);
                    }
                }
            }
        }

        public PartitionSplitterControl()
        {
            InitializeComponent();
            grid_.MouseEnter += Grid_MouseEnter;
            grid_.MouseMove += Grid_MouseMove;
            grid_.MouseLeave += Grid_MouseLeave;
            grid_.MouseLeftButtonDown += Grid_MouseLeftButtonDown;
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering while the left button is held shows no splitter.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }
            // Orientation is set before mouseInWindow_, so its setter builds nothing here and the
            // add below builds the layout once.
            Orientation = IsShiftKeyPressed() ? Orientation.Horizontal : Orientation.Vertical;
            double gridRect = Orientation == Orientation.Vertical ? grid_.ActualWidth : grid_.ActualHeight;
            if (gridRect < PartitionUtils.PartitionThickness + PartitionUtils.PartitionMinSize * 2)
            {
                return;
            }
            mouseInWindow_ = true;
            Point pt = e.GetPosition(this);
            gridSize_ = new Size(grid_.ActualWidth, grid_.ActualHeight);
            var fit = FitPoint(pt).Item1; 
            if (Orientation != Orientation.Vertical)
            {
                PartitionUtils.AddPartitionSplitterRows(grid_, fit.Y, false);
            }
            else
            {
                PartitionUtils.AddPartitionSplitterColumns(grid_, fit.X, false);
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (!mouseInWindow_)
            {
                return;
            }

            // Reassigned on every move so that pressing or releasing Shift mid-hover switches
            // axes. The setter also re-adds the splitter definitions at the clamped point on each
            // move.
            Orientation = IsShiftKeyPressed() ? Orientation.Horizontal : Orientation.Vertical;
            if (!mouseInWindow_)
            {
                return;
            }

            Point p = e.GetPosition(this);
            var fit = FitPoint(p);
            Point pt = fit.Fitted;
            bool isFittedX = fit.FittedX;
            bool isFittedY = fit.FittedY;

            // The first column or row follows the raw pointer only when that axis needed no
            // clamping.
            if (Orientation == Orientation.Vertical)
            {
                if (!isFittedX)
                {
                    grid_.ColumnDefinitions[0].Width = new GridLength(pt.X, GridUnitType.Pixel);
                }
            }
            else
            {
                if (!isFittedY)
                {
                    grid_.RowDefinitions[0].Height = new GridLength(pt.Y, GridUnitType.Pixel);
                }
            }
        }

        /// <summary>
        /// Removes all splitter content and definitions; it does nothing when no splitter is shown.
        /// </summary>
        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!mouseInWindow_)
            {
                return;
            }

            mouseInWindow_ = false;
            grid_.Children.Clear();
            grid_.RowDefinitions.Clear();
            grid_.ColumnDefinitions.Clear();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!mouseInWindow_)
            {
                return;
            }
            Point pt = e.GetPosition(this);
            // Both coordinates are clamped whatever the orientation, and both are stored before
            // Clicked fires so handlers can read them.
            var fit = FitPoint(pt).Item1;
            FromLeft = fit.X;
            FromTop = fit.Y;
            Clicked?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Clamps each axis on its own into the range from PartitionMinSize to the captured size
        /// minus PartitionMinSize, and flags which axes moved. With a captured width of 400, an X
        /// below PartitionMinSize becomes PartitionMinSize, and an X above 400 - PartitionMinSize
        /// becomes 400 - PartitionMinSize.
        /// </summary>
        private (Point Fitted, bool FittedX, bool FittedY) FitPoint(Point pt)
        {
            Point fitted = new Point(pt.X, pt.Y);
            bool fittedX = false;
            bool fittedY = false;
            if (fitted.X < PartitionUtils.PartitionMinSize)
            {
                fittedX = true;
                fitted.X = PartitionUtils.PartitionMinSize;
            }
            else if (fitted.X > gridSize_.Width - PartitionUtils.PartitionMinSize)
            {
                fittedX = true;
                fitted.X = gridSize_.Width - PartitionUtils.PartitionMinSize;
            }
            if (fitted.Y < PartitionUtils.PartitionMinSize)
            {
                fittedY = true;
                fitted.Y = PartitionUtils.PartitionMinSize;
            }
            else if (fitted.Y > gridSize_.Height - PartitionUtils.PartitionMinSize)
            {
                fittedY = true;
                fitted.Y = gridSize_.Height - PartitionUtils.PartitionMinSize;
            }
            return (fitted, fittedX, fittedY);
        }

        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private static bool IsShiftKeyPressed()
        {
            // GetAsyncKeyState sets its high bit (32768) while a key is down, so either Shift key
            // counts. The state comes from the physical keyboard rather than from WPF input.
            return (GetAsyncKeyState((int)VirtualKeyCode.VK_LSHIFT) & 32768) != 0 || (GetAsyncKeyState((int)VirtualKeyCode.VK_RSHIFT) & 32768) != 0;
        }
    }
}
