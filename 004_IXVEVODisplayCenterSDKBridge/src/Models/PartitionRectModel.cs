/*
 * Plain holder for four rectangle edges as doubles; no ordering between the edges is enforced.
 */
namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class PartitionRectModel
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }
}
