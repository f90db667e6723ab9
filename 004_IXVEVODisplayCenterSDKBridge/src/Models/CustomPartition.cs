/*
 * Implements ICustomPartition as a plain holder of an identifier and raw partition bytes.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;
namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class CustomPartition : ICustomPartition
    {
        public ulong ID { get; set; }
        public byte[] Partitions { get; set; }
    }
}
