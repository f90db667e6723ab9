/*
 * Pairs a 64-bit ID with a raw byte array of partitions.
 */
namespace IXVEVO.DisplayCenter.Common.Interfaces
{
    public interface ICustomPartition
    {
        ulong ID { get; set; }
        byte[] Partitions { get; set; }
    }
}
