/*
 * A saved custom layout: its id and its bytes as CustomPartitionControl.Serialize writes them.
 */
using System;

namespace IXVEVO.DesktopPartition.Interfaces
{
    public interface ICustomPartition
    {
        ulong ID { get; set; }
        Byte[] Partitions { get; set; }
    }
}
