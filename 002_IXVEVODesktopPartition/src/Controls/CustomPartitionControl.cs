/*
 * Draws one custom layout, drawn by the user in the app at a given size. A layout's bytes are its
 * ID, that width and height as doubles, and one record per zone: its index as Int32 and its left,
 * top, width and height as doubles, in the machine's byte order, the layout that the app's own
 * custom partition editor writes. Placing the layout on a rectangle scales the zones from that
 * size to the rectangle.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DesktopPartition.Model;

namespace IXVEVO.DesktopPartition.Controls
{
    public class CustomPartitionControl : PartitionControl
    {
        /// <summary>
        /// The zones as drawn in the app, which every placement scales again.
        /// </summary>
        private readonly List<Rect> _drawnRects = new List<Rect>();

        public CustomPartitionControl(bool isLightTheme) : base(isLightTheme)
        {
        }

        public override bool IsCustom => true;

        /// <summary>
        /// The size of the app's drawing area that the zones' rectangles were drawn on.
        /// </summary>
        public double AppActualHeight { get; set; }
        public double AppActualWidth { get; set; }

        public override byte[] Serialize()
        {
            List<byte> bytes = new List<byte>(BitConverter.GetBytes(ID));
            bytes.AddRange(BitConverter.GetBytes(AppActualWidth));
            bytes.AddRange(BitConverter.GetBytes(AppActualHeight));
            foreach (IPartition partition in _partitions)
            {
                bytes.AddRange(BitConverter.GetBytes(partition.Index));
                bytes.AddRange(BitConverter.GetBytes(partition.Rect.Left));
                bytes.AddRange(BitConverter.GetBytes(partition.Rect.Top));
                bytes.AddRange(BitConverter.GetBytes(partition.Rect.Width));
                bytes.AddRange(BitConverter.GetBytes(partition.Rect.Height));
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// The zones keep the rectangles they were drawn with. Null or empty bytes leave the
        /// control as it is.
        /// </summary>
        public override void Deserialize(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            _partitions.Clear();
            _drawnRects.Clear();
            int offset = 0;
            ID = BitConverter.ToUInt64(bytes, offset);
            offset += PartitionUtils._sizeofUInt64;
            AppActualWidth = BitConverter.ToDouble(bytes, offset);
            offset += PartitionUtils._sizeofDouble;
            AppActualHeight = BitConverter.ToDouble(bytes, offset);
            offset += PartitionUtils._sizeofDouble;
            while (offset + PartitionUtils._sizeofInt32 + 4 * PartitionUtils._sizeofDouble <= bytes.Length)
            {
                Int32 index = BitConverter.ToInt32(bytes, offset);
                offset += PartitionUtils._sizeofInt32;
                double[] values = new double[4];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = BitConverter.ToDouble(bytes, offset);
                    offset += PartitionUtils._sizeofDouble;
                }
                Rect drawn = new Rect(values[0], values[1], values[2], values[3]);
                _drawnRects.Add(drawn);
                _partitions.Add(new Partition(index, 0, 0, 0, 0, 0, 0, 0) { Rect = drawn });
            }
        }

        /// <summary>
        /// Example: a zone drawn at x 100 on a 400 wide drawing area, placed on a 1920 wide rect
        /// at left 1920, gets X 1920 + 480.
        /// </summary>
        public override void SetPartitionCoordinates(Rect rect)
        {
            double scaleX = rect.Width / AppActualWidth;
            double scaleY = rect.Height / AppActualHeight;
            for (int i = 0; i < _partitions.Count && i < _drawnRects.Count; i++)
            {
                Rect drawn = _drawnRects[i];
                _partitions[i].Rect = new Rect(rect.Left + drawn.Left * scaleX, rect.Top + drawn.Top * scaleY, drawn.Width * scaleX, drawn.Height * scaleY);
            }
            ShowPartitions(rect);
        }
    }
}
