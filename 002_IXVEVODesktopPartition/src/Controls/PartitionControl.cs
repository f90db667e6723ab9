/*
 * Draws one built-in layout on an overlay or preview window: one outlined rectangle per zone,
 * placed by the zone's grid cell on the window's rectangle, with the zone under the cursor
 * highlighted. A layout's bytes are its ID followed by one record of eight Int32 values per zone
 * (index, row, column, row span, column span, category, tile and partition id), in the machine's
 * byte order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DesktopPartition.Model;

namespace IXVEVO.DesktopPartition.Controls
{
    public class PartitionControl : UserControl, IPartitionControl
    {
        private readonly Canvas _canvas = new Canvas();
        private readonly List<Rectangle> _rectangles = new List<Rectangle>();
        private readonly Brush _separatorColor;
        private readonly Brush _highlightColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF007DD6");
        private const int SeparatorThickness = 1;
        private const int HighlightThickness = 5;

        /// <summary>
        /// The zones in layout order; SelectPartition's index is a position in this list.
        /// </summary>
        protected readonly List<IPartition> _partitions = new List<IPartition>();

        public PartitionControl(bool isLightTheme)
        {
            _separatorColor = (SolidColorBrush)new BrushConverter().ConvertFromString(isLightTheme ? "#333333" : "#EEEEEE");
            Content = _canvas;
        }

        public ulong ID { get; set; }

        public virtual bool IsCustom => false;

        /// <summary>
        /// Setting it replaces the zones with the given ones; the list handed in is not kept.
        /// </summary>
        public List<IPartition> Partitions
        {
            get => _partitions;
            set
            {
                _partitions.Clear();
                _partitions.AddRange(value);
            }
        }

        public virtual byte[] Serialize()
        {
            List<byte> bytes = new List<byte>(BitConverter.GetBytes(ID));
            foreach (IPartition partition in _partitions)
            {
                foreach (Int32 value in new[] { partition.Index, partition.Row, partition.Column, partition.RowSpan, partition.ColSpan, partition.CategoryID, partition.TileID, partition.PartitionID })
                {
                    bytes.AddRange(BitConverter.GetBytes(value));
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Null or empty bytes leave the control as it is.
        /// </summary>
        public virtual void Deserialize(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            _partitions.Clear();
            ID = BitConverter.ToUInt64(bytes, 0);
            const int recordSize = 8 * PartitionUtils._sizeofInt32;
            for (int offset = PartitionUtils._sizeofUInt64; offset + recordSize <= bytes.Length; offset += recordSize)
            {
                Int32[] values = new Int32[8];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = BitConverter.ToInt32(bytes, offset + i * PartitionUtils._sizeofInt32);
                }
                _partitions.Add(new Partition(values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7]));
            }
        }

        /// <summary>
        /// Splits rect into equal rows and columns, as many as the zones reach, and gives each zone
        /// the cells it covers. Example: on a 1920 by 1080 rect at (0, 0), a zone at column 2 of a
        /// three-column layout gets X 1280 and Width 640.
        /// </summary>
        public virtual void SetPartitionCoordinates(Rect rect)
        {
            int rows = 0;
            int columns = 0;
            foreach (IPartition partition in _partitions)
            {
                rows = Math.Max(rows, partition.Row + partition.RowSpan);
                columns = Math.Max(columns, partition.Column + partition.ColSpan);
            }

            double eachWidth = rect.Width / columns;
            double eachHeight = rect.Height / rows;
            foreach (IPartition partition in _partitions)
            {
                partition.Rect = new Rect(rect.Left + partition.Column * eachWidth, rect.Top + partition.Row * eachHeight, partition.ColSpan * eachWidth, partition.RowSpan * eachHeight);
            }
            ShowPartitions(rect);
        }

        public void SelectPartition(int index, bool select)
        {
            if (index >= 0 && index < _rectangles.Count)
            {
                _rectangles[index].Stroke = select ? _highlightColor : _separatorColor;
                _rectangles[index].StrokeThickness = select ? HighlightThickness : SeparatorThickness;
            }
        }

        public void Clear()
        {
            _partitions.Clear();
            _rectangles.Clear();
            _canvas.Children.Clear();
        }

        /// <summary>
        /// Draws the zones relative to rect's top-left corner, where the window stands.
        /// </summary>
        protected void ShowPartitions(Rect rect)
        {
            _canvas.Children.Clear();
            _rectangles.Clear();
            foreach (IPartition partition in _partitions)
            {
                Rectangle rectangle = new Rectangle
                {
                    Width = partition.Rect.Width,
                    Height = partition.Rect.Height,
                    Stroke = _separatorColor,
                    StrokeThickness = SeparatorThickness
                };
                Canvas.SetLeft(rectangle, partition.Rect.Left - rect.Left);
                Canvas.SetTop(rectangle, partition.Rect.Top - rect.Top);
                _canvas.Children.Add(rectangle);
                _rectangles.Add(rectangle);
            }
        }
    }
}
