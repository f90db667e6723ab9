/*
 * Holds the four edge coordinates of one partition rectangle as doubles, with no checks on their
 * order or range.
 */
namespace IXVEVO.ExternalDisplayControl.Model.DesktopPartition
{
    public class PartitionRectModel
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }
}
