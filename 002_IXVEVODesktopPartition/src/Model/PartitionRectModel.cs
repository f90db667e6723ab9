/*
 * Holds the four edges of a zone as doubles, without checks between them.
 */
namespace IXVEVO.DesktopPartition.Model
{
    public class PartitionRectModel
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }
}
