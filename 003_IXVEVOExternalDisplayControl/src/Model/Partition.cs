/*
 * One zone of a custom desktop partition as a client hands it in: its index and its rectangle on
 * the monitor (Rectangle, also read as Rect), with the grid placement and ids of a standard layout.
 */
using IXVEVO.ExternalDisplayControl.Interfaces;
using System.Drawing;

namespace IXVEVO.ExternalDisplayControl.Model
{
    public class Partition : IPartition
    {
        public int Index { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }
        public int CategoryID { get; set; }
        public int TileID { get; set; }
        public int PartitionID { get; set; }
        public Rectangle Rectangle { get; set; }

        public Rectangle Rect
        {
            get { return Rectangle; }
            set { Rectangle = value; }
        }
    }
}
