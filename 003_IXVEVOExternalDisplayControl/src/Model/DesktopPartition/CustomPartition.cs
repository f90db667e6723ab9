/*
 * Carries a custom desktop partition layout, given as a numeric ID and its raw partition bytes,
 * behind ICustomPartition.
 */
using IXVEVO.DisplayCenter.Common.Interfaces;
using Newtonsoft.Json;

namespace IXVEVO.ExternalDisplayControl.Model.DesktopPartition
{
    public class CustomPartition : Interfaces.ICustomPartition
    {
        public ulong ID { get; set; }
        public byte[] Partitions { get; set; }
    }
}
